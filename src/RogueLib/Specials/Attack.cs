/*
 * Deals damage. Optional effect and sound parameters play on each target, then basic damage is
 * applied. Two parameters change that: one drops the target to one hit point, the other forbids
 * instant death.
 */
using UnityEngine;
using PellevoLib.CS;

namespace RogueLib.Specials
{
    /// <summary>
    /// アタッククラス
    /// </summary>
    [SpecialID("attack")]
    internal class Attack : Special
    {
        public Attack()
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
            // Either parameter alone triggers the call, and a missing one is passed as null. The
            // delay defaults to 0 seconds.
            if (param["effect"] != null || param["sound"] != null)
            {
                float delay = param.GetOrDefault("delay", 0f);
                SpecialUtil.ShowEffect(target.position, (string)param["effect"], (string)param["sound"], delay);
            }
            DamageInfo dmg = CalcBasicDamage(target);
            if (param.GetOrDefault("critical", false))
            {
                // critical ignores the computed damage and deals hitPoint - 1, so a target at 30
                // hit points takes 29.
                target.AddDamage(fromCharacter, target.hitPoint - 1);
            }
            else if (param.GetOrDefault("not_dead", false))
            {
                // not_dead keeps the computed damage but clears its instant-death flag before
                // applying it.
                dmg.InstantDeathFlag = false;
                target.AddDamage(fromCharacter, dmg);
            }
            else
            {
                target.AddDamage(fromCharacter, dmg);
            }
        }
    }
}
