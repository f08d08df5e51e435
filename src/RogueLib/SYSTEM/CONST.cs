/*
 * Upper limits for counts, items, event variables, step counters and play time, used by the SYSTEM
 * play data.
 */
namespace RogueLib.SYSTEM
{
    public class CONST
    {
        // 最大価値
        public const int MAX_COUNT = 65535;

        public const int MAX_ITEM = 255;

        public const int MAX_EVENT_VARIABLE = 19;

        // ｽﾃｯﾌﾟｶｳﾝﾄ
        public const int MAX_STEPCOUNT = 65535;
        // プレイ時間
        public const float MAX_PLAYTIME = 359999.0f;
    }
}
