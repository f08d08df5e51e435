/*
 * Forced bind. It works like the plain bind, but a successful roll with the rate parameter
 * (default 50) applies the bind even through BIND protection. A sleeping player is not skipped.
 */
using PellevoLib.CS;

namespace RogueLib.Specials
{
    /// <summary>
    /// 束縛フォースクラス
    /// </summary>
    [SpecialID("bind_force")]
    internal class bind_force : Special
    {
        public bind_force()
        {
        }

        /// <summary>
        /// 当たり判定が発生する場所にエフェクトを表示する
        /// </summary>
        public override void ShowEffect()
        {
            Delay = SpecialUtil.TestEffect(Scope, "23_EffectFloorFlashWood", -1.0f, "23_EffectFloorFlash");
        }

        /// <summary>
        /// ターゲットキャラクタに技を発動させる
        /// </summary>
        /// <param name="target">ターゲット</param>
        public override void EffectToCharacter(CharacterData target)
        {
            // The roll is drawn for every target, and protection is consulted only when the roll
            // fails.
            if (RogueDataManager.Random.Probability(param.GetOrDefault("rate", 50)) || !target.IsProtected("BIND"))
            {
                string msg = StringManager.Format("P161", target.Name);
                SpecialUtil.ShowEffect(target.position, GetEffectName("21_EffectBind"), GetSoundName("bindAttack"), 0.2f, msg);
                // The status icon is refreshed after the bind update so it shows the new state.
                target.UpdateBind(turn);
                target.UpdateStatusIcon();
            }
        }
    }
}
