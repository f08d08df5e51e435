/*
 * Builds the PVP stage's placed objects from the base TMX. The TMX is decoded first, because
 * idxValueDataList only exists in tmxDataDict after DecodeTmx. Each idxValue string is parsed as
 * JSON. Entries whose type is not "object" are skipped; the rest become EXOBJECT records appended
 * to MapManager.exObjectList.
 */
using System.Collections.Generic;

namespace RogueLib.MAP.Spawn
{
    /// <summary>
    /// PVP ステージの置き物。ベース TMX の idxValue で type が "object" のもの
    /// ({"type":"object","id":1,"x":10,"y":20,"adjx":0,"adjy":0,"name":"..."})
    /// </summary>
    public class Objects
    {
        public void generatePVP()
        {
            MapManager mapManager = MapManager.Instance;
            StageDataManager stageDataManager = StageDataManager.Instance;
            string baseName = mapManager.StageData.baseName;
            stageDataManager.DecodeTmx(baseName);
            foreach (string s in stageDataManager.tmxDataDict[baseName].idxValueDataList)
            {
                Dictionary<string, object> dictionary = MiniJSON.Json.Deserialize(s) as Dictionary<string, object>;
                if ((string)dictionary["type"] != "object")
                {
                    continue;
                }
                MapManager.EXOBJECT exObject = new MapManager.EXOBJECT();
                // Unboxing needs the exact boxed type, so these casts rely on the parser returning
                // whole numbers as long. A missing id, x, y or name key throws.
                exObject.id = (int)(long)dictionary["id"];
                exObject.x = (int)(long)dictionary["x"];
                exObject.y = (int)(long)dictionary["y"];
                // adjx and adjy are optional and default to 0.
                exObject.adjx = dictionary.ContainsKey("adjx") ? (int)(long)dictionary["adjx"] : 0;
                exObject.adjy = dictionary.ContainsKey("adjy") ? (int)(long)dictionary["adjy"] : 0;
                exObject.genType = "object";
                exObject.objName = (string)dictionary["name"];
                // The raw JSON string is kept next to the parsed fields.
                exObject.json = s;
                mapManager.exObjectList.Add(exObject);
            }
        }
    }
}
