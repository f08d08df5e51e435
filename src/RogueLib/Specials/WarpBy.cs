/*
 * Moves the target to a random tile within "range" of the player rather than of the target. The
 * tile must be movable for the target's WalkFlyType. Its isBossHouseBit must also equal the value
 * at the target's current tile, so the target never crosses between tiles with different values of
 * that bit.
 */
using System;
using System.Linq;
using PellevoLib.CS;

namespace RogueLib.Specials
{
    [SpecialID("warp_by")]
    class WarpBy : Special
    {
        public WarpBy()
        {
        }

        public override void EffectToCharacter(CharacterData target)
        {
            var playerClass = PlayerManager.Instance.playerClass;
            // The bit is read before the move so the predicate can compare each candidate tile
            // against the starting tile.
            var houseBit = map.mapArray[target.position.x, target.position.y].isBossHouseBit;
            var points = map.PathFinder.FindAround(playerClass.position, (int)param["range"],
                predicate: p => (map.FloorIsMovableNow(target.WalkFlyType)(p) && map.mapArray[p.x, p.y].isBossHouseBit == houseBit));
            // If no tile qualifies, nothing happens and no effect plays.
            if (points.Count == 0) { return; }

            var pos = points[RogueDataManager.Random.RangeInt(0, points.Count)];

            SpecialUtil.ShowEffect(target.position, GetEffectName("44_EffectSwap"), GetSoundName("effectTeleport"));
            SpecialUtil.ShowEffect(pos, GetEffectName("44_EffectSwap"), GetSoundName("effectTeleport"));
            target.MoveTo(pos);
        }
    }
}
