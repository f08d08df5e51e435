/*
 * Places one staircase on the floor and records which room holds it. Candidates are the TMX goal
 * points numbered 1; only when there are none does it fall back to every room cell that is plain
 * floor, not a door and not a start point. One candidate is drawn at random, and its cell gets a
 * stairs command whose stageId comes from NextStage(1). With no candidate at all, nothing is
 * placed.
 */
using System.Collections.Generic;

namespace RogueLib.MAP.Spawn
{
    /// <summary>
    /// ステージのゴール（階段）配置
    /// </summary>
    public class Goals
    {
        /// <summary>
        /// 階段を一つ置く。TMX のゴール 1 番の点があればその中から、無ければ開始位置を除く部屋の床から
        /// </summary>
        public void generate()
        {
            MapManager mapManager = MapManager.Instance;
            List<POINT> points = new List<POINT>();
            foreach (POINTINT p in mapManager.goalPointList)
            {
                // Only goal number 1 counts here; points for other goal numbers are ignored.
                if (p.Value == 1)
                {
                    points.Add(p.Point);
                }
            }
            if (points.Count == 0)
            {
                foreach (var room in mapManager.roomDict)
                {
                    foreach (POINT p in room.Value.position)
                    {
                        FLOOR cell = mapManager.mapArray[p.x, p.y];
                        // Exact equality with FLOOR means cells of any other floor type, such as
                        // water, never take the stairs.
                        if (cell.floorBit == (byte)RogueLib.FLOOR.TYPE.FLOOR && cell.isDoorBit == 0 && !mapManager.startPointList.Contains(p))
                        {
                            points.Add(p);
                        }
                    }
                }
            }
            // No goal points and no usable room floor: the stage gets no stairs.
            if (points.Count == 0)
            {
                return;
            }
            POINT goal = RogueDataManager.Random.Lots(ref points);
            mapManager.mapArray[goal.x, goal.y].goalCommand = "{\"type\":\"stairs\",\"stageId\":" + NextStage(1) + "}";
            // The goal's room number is added to spawnGoalRoom so other spawn steps can look it
            // up.
            mapManager.spawnGoalRoom.Add(mapManager.mapArray[goal.x, goal.y].roomNo);
        }

        /// <summary>
        /// goalNo 番目のゴールの行き先。StageData.nextStageParam（, 区切り）に無ければ 0（ダンジョンクリア）
        /// </summary>
        public int NextStage(int goalNo)
        {
            string param = MapManager.Instance.StageData.nextStageParam;
            if (string.IsNullOrEmpty(param))
            {
                return 0;
            }
            string[] ids = param.Split(',');
            // goalNo counts from 1. With "12,15", goal 1 gives 12, goal 2 gives 15 and goal 3
            // gives 0.
            return goalNo <= ids.Length ? int.Parse(ids[goalNo - 1]) : 0;
        }
    }
}
