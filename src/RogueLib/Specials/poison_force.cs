/*
 * Forced poison. A successful roll with the rate parameter (default 50) applies it even through
 * POISON protection. Players are poisoned if they are not already. Other targets have their hit
 * points halved at once, never below one. A sleeping player is not skipped.
 */
using UnityEngine;
using PellevoLib.CS;

namespace RogueLib.Specials
{
    /// <summary>
    /// 毒フォースクラス
    /// </summary>
    [SpecialID("poison_force")]
    internal class poison_force : Special
    {
        public poison_force()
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
            // The roll is drawn for every target, and protection is checked only when the roll
            // fails.
            if (RogueDataManager.Random.Probability(param.GetOrDefault("rate", 50)) || !target.IsProtected("POISON"))
            {
                SpecialUtil.ShowEffect(target.position, GetEffectName("05_EffectDamagePoison"), GetSoundName("trapPitfall"), 0.2f);
                if (target.Type == CharacterType.Player)
                {
                    // An existing poison keeps its turn count and is not refreshed.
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
                    // BeforeWasAttacked runs before the change, and OnAfterDamaged runs after it
                    // with the target as its own source.
                    target.BeforeWasAttacked();
                    // Halved and floored: 9 becomes 4, and 1 becomes 0 and is then raised back to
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
