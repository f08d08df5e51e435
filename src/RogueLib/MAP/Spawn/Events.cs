/*
 * Copies each TMX event point's command into the map cell at that point, leaving out points that
 * MapManager reports as goal commands.
 */
namespace RogueLib.MAP.Spawn
{
    /// <summary>
    /// ステージの床イベント配置（TMX の eventCommand）。ゴールのマスには置かない
    /// </summary>
    public class Events
    {
        public void generate(Goals goals)
        {
            MapManager mapManager = MapManager.Instance;
            foreach (var room in mapManager.eventPointDictList)
            {
                foreach (POINTSTRING p in room.Value)
                {
                    if (!mapManager.IsGoalCommand(p))
                    {
                        // Overwrites whatever command the cell already held.
                        mapManager.mapArray[p.x, p.y].eventCommand = p.Value;
                    }
                }
            }
        }
    }
}
