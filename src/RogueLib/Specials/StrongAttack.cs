/*
 * Queues command "P144" at the target's position, then deals the special's basic damage from the
 * attacking character.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace RogueLib.Specials
{
    [SpecialID("strong_attack")]
    class StrongAttack : Special
    {
        public  StrongAttack()
        {
        }

        /// <summary>
        /// This override is left empty, so no effect is shown here.
        /// </summary>
        public override void ShowEffect()
        {
            // do nothing about effect
        }

        public override void EffectToCharacter(CharacterData target)
        {
            var d = new COMMAND.DATA("P144");
            d.fromPosition = new POINT(target.position);
            COMMAND.Helper.Add(d);

            target.AddDamage(fromCharacter, CalcBasicDamage(target));
        }
    }


}
