/*
 * A special whose effect on a character does nothing.
 */
using UnityEngine;


namespace RogueLib
{
    [SpecialID("none")]
    class None : Special
    {
        public None()
        {
        }

        public override void EffectToCharacter(CharacterData target)
        {
        }
    }
}
