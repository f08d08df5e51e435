/*
 * Poisons targets. A player target is poisoned if it is not already, and a P42 command is queued.
 * Any other target loses half its hit points at once, never dropping below one, wrapped in the
 * before and after damage hooks. A sleeping player is ignored.
 */
using UnityEngine;

namespace RogueLib.Specials
{
    /// <summary>
    /// 毒クラス
    /// </summary>
    [SpecialID("poison")]
    internal class Poison : Special
    {
        public Poison()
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
            if (!target.IsProtected("POISON"))
            {
                SpecialUtil.ShowEffect(target.position, GetEffectName("05_EffectDamagePoison"), GetSoundName("trapPitfall"), 0.2f);
                if (target.Type == CharacterType.Player)
                {
                    // An existing poison is kept as is, and its turn count is not refreshed.
                    if (!target.IsPoison)
                    {
                        target.UpdatePoison(turn);
                    }
                    COMMAND.DATA dmg = new COMMAND.DATA("P42", "{\"0\":\"" + target.Name + "\"}");
                    dmg.FromDirection(target.position, target.direction);
                    COMMAND.Helper.Add(dmg);
                }
                else
                {
                    // BeforeWasAttacked runs before hitPoint changes, and OnAfterDamaged runs
                    // after, with the target as its own source.
                    target.BeforeWasAttacked();
                    // Halved and floored: 15 becomes 7, and 1 becomes 0 and is then raised back to
                    // 1.
                    target.hitPoint = Mathf.FloorToInt((float)target.hitPoint / 2f);
                    if (target.hitPoint <= 0)
                    {
                        target.hitPoint = 1;
                    }
                    COMMAND.DATA dmg = new COMMAND.DATA("P98", "{\"0\":\"" + target.Name + "\"}");
                    dmg.FromToDirection(target.position, target.position, target.direction);
                    COMMAND.Helper.Add(dmg);
                    target.OnAfterDamaged(target);
                }
            }
        }
    }
}
