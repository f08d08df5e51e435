/*
 * Blinds targets. Each target not protected against BLIND gets its blind status updated with the
 * special's turn value, with an effect and a message. A sleeping player is ignored.
 */
using UnityEngine;

namespace RogueLib.Specials
{
    /// <summary>
    /// 暗闇クラス
    /// </summary>
    [SpecialID("blind")]
    internal class Blind : Special
    {
        public Blind()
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
            CharacterData targetInstance = target;
            // A sleeping player returns here, before protection is checked.
            if (target is PlayerClass && target.IsSleep)
            {
                return;
            }
            if (!target.IsProtected("BLIND"))
            {
                // The visual is the 33_EffectSilence effect, with the P128 message naming the
                // target.
                SpecialUtil.ShowEffect(targetInstance.position, GetEffectName("33_EffectSilence"), GetSoundName("enemySkill2"), 0.2f, StringManager.Format("P128", target.Name));
                targetInstance.UpdateBlind(turn);
                return;
            }
        }
    }
}
