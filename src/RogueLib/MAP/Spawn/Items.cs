/*
 * Turns every TMX item point into a floor item of durability taken from its Excel row and a stack
 * of one. Each Excel item that lands on the floor at least once is listed once in
 * floorAvailableItems.
 */
namespace RogueLib.MAP.Spawn
{
    /// <summary>
    /// ステージのアイテム配置。TMX の itemType がアイテムの ID
    /// </summary>
    public class Items
    {
        public void generate()
        {
            MapManager mapManager = MapManager.Instance;
            foreach (var room in mapManager.itemPointDictList)
            {
                foreach (POINTINT p in room.Value)
                {
                    ExcelItems.Item item = ExcelDataManager.Instance.GetItemData(p.Value);
                    if (item == null)
                    {
                        // An itemType with no Excel row places nothing.
                        continue;
                    }
                    ITEM.DATA data = new ITEM.DATA();
                    data.excelId = item.id;
                    data.durability = item.durability;
                    data.stackCount = 1;
                    data.IsFloor = true;
                    // The item is recorded only when dropItem reports success, and the Contains
                    // check keeps the list free of duplicates.
                    if (mapManager.dropItem(p.x, p.y, data) && !mapManager.floorAvailableItems.Contains(item))
                    {
                        mapManager.floorAvailableItems.Add(item);
                    }
                }
            }
        }
    }
}
