/*
 * Forced silence. A successful roll with the rate parameter (default 50) applies it even through
 * SILENCE protection, with the skill-seal effect and the P123 message. A sleeping player is not
 * skipped.
 */
using PellevoLib.CS;

namespace RogueLib.Specials
{
    /// <summary>
    /// 沈黙フォースクラス
    /// </summary>
    [SpecialID("silence_force")]
    internal class silence_force : Special
    {
        public silence_force()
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
            // The roll is drawn first for every target, and protection matters only when it fails.
            if (RogueDataManager.Random.Probability(param.GetOrDefault("rate", 50)) || !target.IsProtected("SILENCE"))
            {
                string msg = StringManager.Format("P123", target.Name);
                SpecialUtil.ShowEffect(target.position, GetEffectName("86_EffectSkillSeal"), GetSoundName("bindAttack"), 0.2f, msg);
                // The silence status is updated with the special's turn value.
                target.UpdateSilence(turn);
            }
        }
    }
}
