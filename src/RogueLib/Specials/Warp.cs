/*
 * Moves the target to a random walkable tile within the "range" parameter of its own position. A
 * swap effect plays at both the old and the new tile. The opening light effect is placed at `from`
 * with a 0.2 delay.
 */
using System;
using System.Linq;
using PellevoLib.CS;

namespace RogueLib.Specials
{
    // "warp"
    [SpecialID("warp")]
    class Warp : Special
    {
        public Warp()
        {
        }

        public override void ShowEffect()
        {
            effect.CreateEffectOnMapRoot(GetEffectName("54_EffectLight"), from.x, from.y);
            Delay = 0.2f;
        }

        public override void EffectToCharacter(CharacterData target)
        {
            var range = (int)param["range"];
            var points = map.PathFinder.FindAround(target.position, range, predicate: map.FloorIsWalkableNow);
            // When no tile qualifies, the target stays put and no effect or message is shown.
            if (points.Count == 0) { return; }
            var pos = points[RogueDataManager.Random.RangeInt(0, points.Count)];
            SpecialUtil.ShowEffect(target.position, GetEffectName("44_EffectSwap"), GetSoundName("effectTeleport"));
            SpecialUtil.ShowEffect(pos, GetEffectName("44_EffectSwap"), GetSoundName("effectTeleport"));
            target.MoveTo(pos);
        }
    }
}
