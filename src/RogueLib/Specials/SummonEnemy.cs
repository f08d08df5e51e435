/*
 * Moves up to `num` living enemies whose excelId is listed in the "target_id" parameter so that
 * they stand next to the target. Candidates are ranked by distance from the target, farthest
 * first. For example, with num 2 and matching enemies at distances 3, 7 and 5, the enemies at 7
 * and 5 are moved. Each chosen enemy lands on a random walkable tile within "range" of the target,
 * then SkipTurn(0) is called on it.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using PellevoLib.CS;

namespace RogueLib.Specials
{
    [SpecialID("summon_enemy")]
    class SummonEnemy : Special
    {
        public SummonEnemy()
        {
        }

        public override void EffectToCharacter(CharacterData target)
        {
            var targetIds = param["target_id"].ToJArray().Select(e => (int)e).ToList();

            // 召喚する数
            int num = (int)param["num"];

            var range = (int)param["range"];

            List<EnemyClass> enemyClasses = EnemyManager.Instance.enemyClasses.ToList()
                .Where(e =>
                {
                    // Null entries, entries with excelId 0 and defeated enemies (hitPoint at or
                    // below 0) are never chosen.
                    if (e == null || e.excelId == 0 || e.hitPoint <= 0) { return false; }
                    return targetIds.Exists(id => id == e.excelId);
                })
                .OrderBy(e => -(e.position - target.position).Length())
                .Take(num).ToList();
            if (enemyClasses.Count == 0)
            {
                SpecialUtil.ShowMessage("P164");
                return;
            }

            foreach (var enemyClass in enemyClasses)
            {
                // The tile search is repeated for each enemy, after the previous enemy has already
                // moved.
                var points = map.PathFinder.FindAround(target.position, range, predicate: map.FloorIsWalkableNow);
                if (points.Count == 0)
                {
                    SpecialUtil.ShowMessage("P164");
                    // Enemies moved earlier in the loop stay where they are, and the rest are left
                    // in place.
                    break;
                }
                var pos = points[RogueDataManager.Random.RangeInt(0, points.Count)];

                SpecialUtil.ShowEffect(pos, GetEffectName("44_EffectSwap"), GetSoundName("effectTeleport"));

                enemyClass.MoveTo(pos);

                enemyClass.SkipTurn(0);
            }
        }
    }
}
