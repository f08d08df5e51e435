/*
 * Plays the special's effect at its origin cell, scaled by pow percent, then reads an optional
 * delay from its parameters.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace RogueLib
{
    [SpecialID("effect_only")]
    class EffectOnly : Special
    {
        public override void ShowEffect()
        {
            // A pow of zero is treated as 100, giving scale 1.
            if (pow == 0)
            {
                pow = 100;
            }
            effect.CreateEffectOnMapRoot(effectName, from.x, from.y, new Vector3(pow / 100f, pow / 100f), null);
            if (param["delay"] != null)
            {
                Delay = (int)param["delay"];
            }
        }
    }
}
