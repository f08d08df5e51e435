/*
 * Forced confusion. A successful roll with the rate parameter (default 50) confuses the target
 * even through CONFUSE protection. The effect and message are chosen as in the plain version, and
 * a sleeping player is not skipped.
 */
using PellevoLib.CS;

namespace RogueLib.Specials
{
    /// <summary>
    /// 混乱フォースクラス
    /// </summary>
    [SpecialID("confuse_force")]
    internal class confuse_force : Special
    {
        public confuse_force()
        {
        }

        /// <summary>
        /// 当たり判定が発生する場所にエフェクトを表示する
        /// </summary>
        public override void ShowEffect()
        {
            Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1.0f, "23_EffectFloorFlashWood");
        }

        /// <summary>
        /// ターゲットキャラクタに技を発動させる
        /// </summary>
        /// <param name="target">ターゲット</param>
        public override void EffectToCharacter(CharacterData target)
        {
            // The roll is drawn for every target, and protection matters only when it fails.
            if (RogueDataManager.Random.Probability(param.GetOrDefault("rate", 50)) || !target.IsProtected("CONFUSE"))
            {
                string effect;
                // The value "strong" picks a fixed effect name that bypasses GetEffectName.
                if (param["effect"] != null && (string)param["effect"] == "strong")
                {
                    effect = "78_EffectConfuseStrong";
                }
                else
                {
                    effect = GetEffectName("37_EffectConfuse");
                }
                string msg;
                // IsUnity chooses between the P179 and P62 templates.
                if (MonoSingleton<GameManager>.instance.IsUnity)
                {
                    msg = StringManager.Format("P179", target.Name);
                }
                else
                {
                    msg = StringManager.Format("P62", target.Name);
                }
                SpecialUtil.ShowEffect(target.position, effect, GetSoundName("trapPitfall"), 0.2f, msg);
                // Only the player gets SkipTurn(0), which is called before the confuse status is
                // updated.
                if (target is PlayerClass)
                {
                    target.SkipTurn(0);
                }
                // The icon is refreshed after the status update so it shows the new state.
                target.UpdateConfuse(turn);
                target.UpdateStatusIcon();
            }
        }
    }
}
