/*
 * Handles the "antidote" special. It flashes the tiles in scope, then treats each character hit in
 * one of three ways, depending on the target's state: it damages the character, cures its poison,
 * or only queues a message.
 */
using UnityEngine;

namespace RogueLib.Specials
{
    /// <summary>
    /// 解毒クラス
    /// </summary>
    [SpecialID("antidote")]
    internal class Antidote : Special
    {
        public Antidote()
        {
        }

        /// <summary>
        /// 当たり判定が発生する場所にエフェクトを表示する
        /// </summary>
        public override void ShowEffect()
        {
            Delay = SpecialUtil.TestEffect(Scope, "24_EffectAntidote", -1.0f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target)
        {
            // Targets with the POISON_DAMAGE driver parameter take the special's flat amount as
            // damage instead of being cured. This check runs first, so it wins even when the
            // target is poisoned.
            if (target.IsDriverParam("POISON_DAMAGE"))
            {
                target.AddDamage(fromCharacter, amount);
            }
            else if (target.IsPoison)
            {
                target.ClearPoison();
                // The cure message is queued as a command whose JSON argument holds the target's
                // name.
                COMMAND.Helper.Add("P66", "{\"0\":\"" + target.Name + "\"}");
            }
            else
            {
                // A target that is neither flagged nor poisoned is left unchanged; only the P133
                // message is queued.
                COMMAND.Helper.Add("P133", "{\"0\":\"" + target.Name + "\"}");
            }
        }
    }
}
