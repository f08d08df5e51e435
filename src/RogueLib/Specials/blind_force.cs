/*
 * Forced blind. It works like the plain blind, but a successful roll with the rate parameter
 * (default 50) applies it even through BLIND protection. A sleeping player is not skipped.
 */
using UnityEngine;
using PellevoLib.CS;

namespace RogueLib.Specials
{
    /// <summary>
    /// 暗闇フォースクラス
    /// </summary>
    [SpecialID("blind_force")]
    internal class blind_force : Special
    {
        public blind_force()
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
            // Applies when the roll succeeds or when the target lacks BLIND protection. The roll
            // is drawn first for every target.
            if (RogueDataManager.Random.Probability(param.GetOrDefault("rate", 50)) || !target.IsProtected("BLIND"))
            {
                // The visual is the 33_EffectSilence effect, with P128 naming the target.
                SpecialUtil.ShowEffect(targetInstance.position, GetEffectName("33_EffectSilence"), GetSoundName("enemySkill2"), 0.2f, StringManager.Format("P128", target.Name));
                targetInstance.UpdateBlind(turn);
                return;
            }
        }
    }
}
