/*
 * Silences targets. Except for a sleeping player, each target not protected against SILENCE gets
 * its silence status updated with the special's turn value, shown with the skill-seal effect and
 * the P123 message.
 */
namespace RogueLib.Specials
{
    /// <summary>
    /// 沈黙クラス
    /// </summary>
    [SpecialID("silence")]
    internal class Silence : Special
    {
        public Silence()
        {
        }

        /// <summary>
        /// 当たり判定が発生する場所にエフェクトを表示する
        /// </summary>
        public override void ShowEffect()
        {
            Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1.0f, "23_EffectFloorFlash");
        }
        public override void EffectToCharacter(CharacterData target)
        {
            // A sleeping player returns before the protection check.
            if (target is PlayerClass && target.IsSleep)
            {
                return;
            }
            if (!target.IsProtected("SILENCE"))
            {
                string msg = StringManager.Format("P123", target.Name);
                SpecialUtil.ShowEffect(target.position, GetEffectName("86_EffectSkillSeal"), GetSoundName("bindAttack"), 0.2f, msg);
                target.UpdateSilence(turn);
            }
        }
    }
}
