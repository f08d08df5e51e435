/*
 * Forced hallucination. A successful roll with the rate parameter (default 50) applies the status
 * even through HALLUCINATORY protection. Unlike the plain version, there is no player branch, so
 * the player can receive the status too.
 */
using PellevoLib.CS;

namespace RogueLib.Specials
{
    /// <summary>
    /// 幻惑フォースクラス
    /// </summary>
    [SpecialID("hallucinatory_force")]
    internal class hallucinatory_force : Special
    {
        public hallucinatory_force()
        {
        }

        /// <summary>
        /// 当たり判定が発生する場所にエフェクトを表示する
        /// </summary>
        public override void ShowEffect()
        {
            Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1.0f, "23_EffectFloorFlash");
        }

        /// <summary>
        /// ターゲットキャラクタに技を発動させる
        /// </summary>
        /// <param name="target">ターゲット</param>
        public override void EffectToCharacter(CharacterData target)
        {
            // The roll is drawn first for every target, and protection decides only when it fails.
            if (RogueDataManager.Random.Probability(param.GetOrDefault("rate", 50)) || !target.IsProtected("HALLUCINATORY"))
            {
                string msg = StringManager.Format("P162", target.Name);
                SpecialUtil.ShowEffect(target.position, GetEffectName("25_EffectHallucinatory"), GetSoundName("trapPitfall"), 0.2f, msg);
                // The status is updated first and the icon refreshed after, so the icon shows the
                // new state.
                target.UpdateHallucinatory(turn);
                target.UpdateStatusIcon();
            }
        }
    }
}
