/*
 * Writes each TMX trap id into its map cell and hides the trap by clearing its view bit.
 */
namespace RogueLib.MAP.Spawn
{
    /// <summary>
    /// ステージの罠配置。TMX の trapType が罠の ID、置いた罠は見えない
    /// </summary>
    public class Traps
    {
        public void generate()
        {
            MapManager mapManager = MapManager.Instance;
            foreach (var room in mapManager.trapPointDictList)
            {
                foreach (POINTINT p in room.Value)
                {
                    // The id is cut to a byte, so only ids 0 to 255 keep their value.
                    mapManager.mapArray[p.x, p.y].trapExcelId = (byte)p.Value;
                    mapManager.mapArray[p.x, p.y].isViewTrapBit = 0;
                }
            }
        }
    }
}
