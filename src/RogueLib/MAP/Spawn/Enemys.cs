/*
 * Builds a stage's enemies from its enemy set, which is either a JSON object keyed A to J or a
 * list of CSV strings for types A to G. Each CSV is an upper limit followed by pairs of enemy id
 * (optionally "id:magnification") and weight. Generate calls CreatSpawnList to record the ids that
 * can appear, turns each CSV into a weighted EnemyLotsTable, places enemies on each room's enemy
 * points, and then gives drop-fang upgrades to enemies it has already created. GeneratePVP does
 * the placement for the PVP enemy manager, and the RespawnGenerate overloads add one enemy later
 * from a filtered table.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;
using RogueLib.MAP;

namespace RogueLib.MAP.Spawn
{
    /// <summary>
    /// ステージの敵配置
    /// </summary>
    public class Enemys
    {
        /// <summary>
        /// Point values 1 to 10 on the map's enemy points select a lottery table, at index value
        /// minus one, and match the JSON keys A to J. Type G (7) is also the number of CSV entries
        /// read when the set is not JSON.
        /// </summary>
        public const int ENEMY_TYPE_A = 1;
        public const int ENEMY_TYPE_B = 2;
        public const int ENEMY_TYPE_C = 3;
        public const int ENEMY_TYPE_D = 4;
        public const int ENEMY_TYPE_E = 5;
        public const int ENEMY_TYPE_F = 6;
        public const int ENEMY_TYPE_G = 7;
        public const int ENEMY_TYPE_H = 8;
        public const int ENEMY_TYPE_I = 9;
        public const int ENEMY_TYPE_J = 10;
        /// <summary>
        /// Enemy point values at or above this are fixed placements rather than lotteries. The
        /// enemy id is the value minus 10, so 11 places id 1 and 15 places id 5.
        /// </summary>
        public const int ENEMY_START = 11;

        /// <summary>
        /// Maps each enemy id from the drop-fang data to the numbers of created enemies of that id
        /// that have not yet received a fang. It is rebuilt in each Generate call and consumed by
        /// LotsAddFang.
        /// </summary>
        private Dictionary<int, List<int>> lotsFangList;

        /// <summary>
        /// 敵の発生リストを作る
        /// </summary>
        public void CreatSpawnList()
        {
            // Fills EnemyManager.spawnList with each enemy id found in the stage's set, and
            // rebirthList with the raw CSV tokens of the non-MIMETIC ones, without reading weights
            // or placing anything.
            EnemyManager enemyManager = EnemyManager.Instance;
            MapManager rmm = MapManager.Instance;

            // rebirthList is rebuilt from scratch, while spawnList is only appended to, skipping
            // ids it already holds.
            enemyManager.ClearRebirthList();

            // 敵リストを作っておく
			int enemyType = ENEMY_TYPE_G;
			// enemyType stays 7 for the list format and becomes 10 when entry 0 is a JSON object.
			// obj stays null for the list format, and that decides below how each type's CSV is
			// read.
			JObject obj = null;
			// A missing set id only logs under the Dev condition and returns, leaving spawnList
			// untouched and rebirthList already cleared.
			if (!StageDataManager.Instance.enemySetDataDict.ContainsKey(rmm.StageData.enemySetId))
			{
				Configure.Condition<string>("Dev", delegate()
				{
					Debug.Log("敵のsetidが見つからない:"+rmm.StageData.enemySetId+" dungeonId:"+rmm.StageData.dungeonId);
				});
				return;
			}
            // Entry 0 doubles as the format probe: a string starting with '{' is the whole set as
            // JSON, and anything else is the CSV for type A.
            string enemySetsJson = StageDataManager.Instance.enemySetDataDict[rmm.StageData.enemySetId][0];
            try
            {
            	// Any exception from this check or from the parse is swallowed.
            	if(enemySetsJson != string.Empty && enemySetsJson[0] == '{')
            	{
                	enemyType = ENEMY_TYPE_J;
                	obj = JsonConvert.DeserializeObject<JObject>( enemySetsJson );
                }
            }
            catch
            {
            }
            
            // i starts at 1 so that Substring(i, 1) on "ZABCDEFGHIJ" yields A for 1 through J for
            // 10. The leading Z is never selected.
            for (int i = 1; i <= enemyType; i++ )
            {
				// With the list format, entry i-1 holds the CSV for type i.
				if(obj == null)
                	enemySetsJson = StageDataManager.Instance.enemySetDataDict[rmm.StageData.enemySetId][i-1];
                else{
                	try{
                    	// string.Empty is passed as the default for this lookup, and any exception
                    	// also falls back to an empty string; either way that type is skipped.
                    	enemySetsJson = obj.GetOrDefault<string>("ZABCDEFGHIJ".Substring(i, 1), string.Empty);
                	}catch{
                    	enemySetsJson = string.Empty;
                	}
                }

                if (enemySetsJson == string.Empty)
                {
                    continue;
                }
                // Field 0 is the upper limit and is not used here. Odd fields are enemy tokens and
                // even fields are their weights, so for "100,12,30,15:2,20" the loop visits "12"
                // and "15:2".
                string[] enemys_csv = enemySetsJson.Split(',');
                for (int j = 1; j < enemys_csv.Length; j += 2)
                {
                    int enemyId;
                    string[] magneList;
                    // A token such as "15:2" carries a magnification after the colon; only the id
                    // part is needed for the spawn list.
                    if (enemys_csv[j].Contains(":"))
                    {
                        magneList = enemys_csv[j].Split(':');
                        enemyId = int.Parse(magneList[0]);
                    }
                    else
                    {
                        enemyId = int.Parse(enemys_csv[j]);
                    }

                    // Ids with no enemy data are left out of both lists.
                    ExcelEnemys.Enemy enemy = ExcelDataManager.Instance.GetEnemyData(enemyId);
                    if (enemy == null)
                    {
                        continue;
                    }
					if(!enemyManager.spawnList.Contains(enemyId))
						enemyManager.spawnList.Add(enemyId);
                    // rebirthList keeps the whole token, so "15:2" and "15" become separate
                    // entries. Enemies where StringToDictionary.FindString finds MIMETIC in
                    // driverParam, using a comma separator, are left out.
                    if (!StringToDictionary.FindString(enemy.driverParam, "MIMETIC", ",") && !enemyManager.rebirthList.Contains(enemys_csv[j]))
                    	enemyManager.rebirthList.Add(enemys_csv[j]);
                }
            }
        }

        /// <summary>
        /// PVP敵の発生リストを作る
        /// </summary>
        public void GeneratePVP()
        {
            // テーブルの作成
            List<EnemyLotsTable> enemyLotsTables = new List<EnemyLotsTable>();
            // Builds the same weighted tables as Generate but creates enemies through
            // PVPEngine.enemyManager. It has no fixed-placement pass, no separate type G pass and
            // no per-room draw count.
            int enemyType = ENEMY_TYPE_G;
            JObject obj = null;
            string enemySetsJson = StageDataManager.Instance.enemySetDataDict[MapManager.Instance.StageData.enemySetId][0]; 
            try
            {
            	if(enemySetsJson != string.Empty && enemySetsJson[0] == '{')
            	{
                	enemyType = ENEMY_TYPE_J;
                	obj = JsonConvert.DeserializeObject<JObject>( enemySetsJson );
                }
            }
            catch
            {
            }

            for (int i = 1; i <= enemyType; i++)
            {
                EnemyLotsTable enemyLotsTable = new EnemyLotsTable();
                if(obj == null)
                	enemySetsJson = StageDataManager.Instance.enemySetDataDict[MapManager.Instance.StageData.enemySetId][i-1];
                else{
                	try{
                    	enemySetsJson = obj.GetOrDefault<string>("ZABCDEFGHIJ".Substring(i, 1), string.Empty);
                	}catch{
                    	enemySetsJson = string.Empty;
                	}
                }

                if (enemySetsJson == string.Empty)
                {
                    // An empty table is still added so that list indexes stay aligned with point
                    // values. Drawing from it returns null because its lotsMax is 0.
                    enemyLotsTables.Add(enemyLotsTable);
                    continue;
                }

                string[] enemys_csv = enemySetsJson.Split(',');
                // Field 0 is the total weight the table should reach; any shortfall becomes a
                // chance of placing nothing.
                int upperLimit = int.Parse(enemys_csv[0]);
                for (int j = 1; j < enemys_csv.Length; j += 2)
                {
                    string magnification = string.Empty;
                    int enemyId;
                    if (enemys_csv[j].Contains(":"))
                    {
                        string[] magneList = enemys_csv[j].Split(':');
                        enemyId = int.Parse(magneList[0]);
                        // Text after the colon is the magnification passed to UpdateMagnification;
                        // tokens without a colon pass an empty string.
                        magnification = magneList[1].Trim();
                    }
                    else
                    {
                        enemyId = int.Parse(enemys_csv[j]);
                    }
                    ExcelEnemys.Enemy enemy = ExcelDataManager.Instance.GetEnemyData(enemyId);

                    // エネミー情報がない場合には作成しない
                    if (enemy == null)
                    {
                        // A skipped id also skips its weight, so that weight does not count toward
                        // lotsMax.
                        continue;
                    }

                    // 倍率変更
                    enemy = enemy.UpdateMagnification(magnification);

                    enemyLotsTable.lotsEnemy.Add(enemy);
                    // Each kept weight is added to lotsMax, so lotsMax ends as the sum of the kept
                    // weights.
                    int data = int.Parse(enemys_csv[j + 1]);
                    enemyLotsTable.lotsTable.Add(data);
                    enemyLotsTable.lotsMax += data;
                }
                // Pads the table with a null entry. With a limit of 100 and kept weights 30 and
                // 20, lotsMax is 50, so a null entry of weight 50 is added and lotsMax becomes
                // 100, giving each draw a 50 in 100 chance of no enemy. No padding is added when
                // the weights already reach the limit.
                if (enemyLotsTable.lotsMax < upperLimit)
                {
                    enemyLotsTable.lotsEnemy.Add(null);
                    enemyLotsTable.lotsTable.Add(upperLimit - enemyLotsTable.lotsMax);
                    enemyLotsTable.lotsMax = upperLimit;
                }
                enemyLotsTables.Add(enemyLotsTable);
            }

            // 敵配置
            List<POINTINT> EnemyList = MapManager.Instance.enemyPointDictList[1];
            // Room 1's point list serves as a presence check for the whole stage; if it is empty,
            // nothing is placed.
            if (EnemyList.Count == 0)
            {
                Debug.Log("not found Stage Enemy Point");
                return;
            }

            // 今回の対象の部屋から
            int[] rooms = new int[MapManager.Instance.roomDict.Keys.Count];
            // The room keys are copied to an array so that rooms can be visited by index.
            MapManager.Instance.roomDict.Keys.CopyTo(rooms, 0);

            for (int rc = 0; rc < rooms.Length; rc++)
            {
                // The room's enemy count only acts as a gate: any nonzero count lets every
                // eligible point in the room draw once.
                int enemyCount = MapManager.Instance.roomLotsCountDict[rooms[rc]].enemy;
                if (enemyCount == 0) continue;
                if (!MapManager.Instance.enemyPointDictList.ContainsKey(rooms[rc])) continue;

                List<POINTINT> enemyList = MapManager.Instance.enemyPointDictList[rooms[rc]];

                // データで指定された敵を指定された数配置する
                for (int i = 0; i < enemyList.Count; i++)
                {
                    // 1は主人公位置なので飛ばす
                    if (enemyList[i].Value >= ENEMY_START)
                    {
                        // Points valued 11 or more are fixed placements, and this PVP pass does
                        // not create them.
                        continue;
                    }
                    // その位置が床でなければ次
                    FLOOR mapArray = MapManager.Instance.mapArray[enemyList[i].x, enemyList[i].y];
                    // Door cells and cells whose floorBit is 0, 16 or 48 are not used for
                    // placement.
                    if (mapArray.isDoorBit != 0)
                    {
                        continue;
                    }
                    if (mapArray.floorBit == 16 || mapArray.floorBit == 48 || mapArray.floorBit == 0)
                    {
                        continue;
                    }

                    // エネミーの抽選
                    ExcelEnemys.Enemy enemy = enemyLotsTables[enemyList[i].Value - 1].Lots();
                    // A null draw, from an empty table or from the padding entry, leaves the point
                    // empty.
                    if (enemy != null)
                    {
                        POINT point = new POINT(enemyList[i].x, enemyList[i].y);
                        // Create signals failure by returning false, and the point is then
                        // skipped. On success, the map cell's enemyNo is the index of the new
                        // enemy in enemyClasses.
                        if (!PVPEngine.enemyManager.Create(point, enemy))
                            continue;
                        // A direction stored on the cell is applied first. A FIX_DIR driver
                        // parameter then overrides it with a random pick from its directions.
                        if (MapManager.Instance.mapArray[point.x, point.y].enemyDirection != DIRECTION.NONE)
                        {
                            // 指定あり
                            PVPEngine.enemyManager.enemyClasses[MapManager.Instance.mapArray[point.x, point.y].enemyNo].direction =
                                MapManager.Instance.mapArray[point.x, point.y].enemyDirection;
                        }
                        // 配置時に向きを決める
                        if (PVPEngine.enemyManager.enemyClasses[MapManager.Instance.mapArray[point.x, point.y].enemyNo].IsDriverParam("FIX_DIR"))
                        {
                            // If Conv10KeyStringToDirections returns no directions, the enemy
                            // keeps the direction it already has.
                            DIRECTION[] directions = DirectionHelper.Conv10KeyStringToDirections(PVPEngine.enemyManager.enemyClasses[MapManager.Instance.mapArray[point.x, point.y].enemyNo].GetDriverParam("FIX_DIR")["FIX_DIR"]);
                            if (directions.Length > 0)
                            {
                                PVPEngine.enemyManager.enemyClasses[MapManager.Instance.mapArray[point.x, point.y].enemyNo].direction =
                                directions[RogueDataManager.Random.RangeInt(0, directions.Length)];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 敵を発生させる
        /// </summary>
        public void Generate()
        {
            // Runs in this order: spawn lists, lottery tables, fixed and type G points in every
            // room, then the remaining lottery points, and finally drop-fang assignment. For
            // MapTypeA the lottery pass uses all remaining points; for other drivers it uses a
            // counted random subset. Fangs come last because they are picked from enemies already
            // created.
            RogueEngine engine = RogueEngine.Instance;
            EnemyManager enemyManager = EnemyManager.Instance;
            MapManager mapManager = MapManager.Instance;
            ExcelDataManager excelDataManager = ExcelDataManager.Instance;

            // CreatSpawnList performs the same set-id check, so a missing set logs in both places
            // and nothing is placed.
            CreatSpawnList();

            // 出現データが不正
            if (!StageDataManager.Instance.enemySetDataDict.ContainsKey(mapManager.StageData.enemySetId))
            {
				Configure.Condition<string>("Dev", delegate()
				{
		            Debug.LogWarning("enemySetIdに対応するデータが無い : dungeonId=" + mapManager.StageData.dungeonId + " enemySetId=" + mapManager.StageData.enemySetId);
				});
                return;
            }

            // 今回の対象の部屋から
            int[] rooms = new int[mapManager.roomDict.Keys.Count];
            mapManager.roomDict.Keys.CopyTo(rooms, 0);

            // テーブルの作成
            List<EnemyLotsTable> enemyLotsTables = new List<EnemyLotsTable>();
            int enemyType = ENEMY_TYPE_G;
            JObject obj = null;
            // Table construction matches GeneratePVP, including empty tables for empty types and
            // null padding up to the limit.
            string enemySetsJson = StageDataManager.Instance.enemySetDataDict[mapManager.StageData.enemySetId][0]; 
            try
            {
            	if(enemySetsJson != string.Empty && enemySetsJson[0] == '{')
            	{
                	enemyType = ENEMY_TYPE_J;
                	obj = JsonConvert.DeserializeObject<JObject>( enemySetsJson );
                }
            }
            catch
            {
            }
            
            for (int i = 1; i <= enemyType; i++)
            {
                EnemyLotsTable enemyLotsTable = new EnemyLotsTable();
                if(obj == null)
                	enemySetsJson = StageDataManager.Instance.enemySetDataDict[mapManager.StageData.enemySetId][i-1];
                else{
                	try{
                    	enemySetsJson = obj.GetOrDefault<string>("ZABCDEFGHIJ".Substring(i, 1), string.Empty);
                	}catch{
                    	enemySetsJson = string.Empty;
                	}
                }

                if (enemySetsJson == string.Empty)
                {
                    enemyLotsTables.Add(enemyLotsTable);
                    continue;
                }

                string[] enemys_csv = enemySetsJson.Split(',');
                int upperLimit = int.Parse(enemys_csv[0]);
                for (int j = 1; j < enemys_csv.Length; j += 2)
                {
                    string magnification = string.Empty;
                    int enemyId;
                    if (enemys_csv[j].Contains(":"))
                    {
                        string[] magneList = enemys_csv[j].Split(':');
                        enemyId = int.Parse(magneList[0]);
                        magnification = magneList[1].Trim();
                    }
                    else
                    {
                        enemyId = int.Parse(enemys_csv[j]);
                    }
                    ExcelEnemys.Enemy enemy = excelDataManager.GetEnemyData(enemyId);

                    // エネミー情報がない場合には作成しない
                    if (enemy == null)
                    {
                        continue;
                    }

                    // 倍率変更
                    enemy = enemy.UpdateMagnification(magnification);

                    enemyLotsTable.lotsEnemy.Add(enemy);
                    int data = int.Parse(enemys_csv[j + 1]);
                    enemyLotsTable.lotsTable.Add(data);
                    enemyLotsTable.lotsMax += data;
                }
                if (enemyLotsTable.lotsMax < upperLimit)
                {
                    enemyLotsTable.lotsEnemy.Add(null);
                    enemyLotsTable.lotsTable.Add(upperLimit - enemyLotsTable.lotsMax);
                    enemyLotsTable.lotsMax = upperLimit;
                }
                enemyLotsTables.Add(enemyLotsTable);
            }

            // 部屋内の配置
            for (int rc = 0; rc < rooms.Length; rc++)
            {
                // This pass handles only fixed placements (value 11 and up) and type G points, and
                // ignores the room's enemy count.
                if (!mapManager.enemyPointDictList.ContainsKey(rooms[rc])) continue;
                List<POINTINT> enemyList = mapManager.enemyPointDictList[rooms[rc]];

                // データで指定された敵を指定された数配置する
                for (int i = 0; i < enemyList.Count; i++)
                {
                    // 主人公と場所が重複している場合には処理しない
                    if (PlayerManager.Instance.playerClass.position.Equals(enemyList[i].x, enemyList[i].y))
                    {
                        // A point on the player's current position is skipped in this pass.
                        continue;
                    }

                    // Fixed placements skip the door and floor checks used by the lottery passes.
                    if (enemyList[i].Value >= ENEMY_START)
                    {
                        // ボスが居る場合も対応
                        ExcelEnemys.Enemy enemy = excelDataManager.GetEnemyData(enemyList[i].Value - ENEMY_START + 1);
                        // With value 11 the id is 1, and with 20 it is 10. The enemy data is used
                        // as looked up, with no magnification.
                        POINT point = new POINT(enemyList[i].x, enemyList[i].y);

                        if (!enemyManager.Create(point, enemy))
                            continue;
                        if (mapManager.mapArray[point.x, point.y].enemyDirection != DIRECTION.NONE)
                        {
                            // 指定あり
                            enemyManager.enemyClasses[mapManager.mapArray[point.x, point.y].enemyNo].direction =
                                mapManager.mapArray[point.x, point.y].enemyDirection;
                        }
                        if (enemyManager.enemyClasses[mapManager.mapArray[point.x, point.y].enemyNo].IsDriverParam("FIX_DIR"))
                        {
                            DIRECTION[] directions = DirectionHelper.Conv10KeyStringToDirections(enemyManager.enemyClasses[mapManager.mapArray[point.x, point.y].enemyNo].GetDriverParam("FIX_DIR")["FIX_DIR"]);
                            if (directions.Length > 0)
                            {
                                enemyManager.enemyClasses[mapManager.mapArray[point.x, point.y].enemyNo].direction =
                                directions[RogueDataManager.Random.RangeInt(0, directions.Length)];
                            }
                        }
                        // Only fixed placements get this sleep update; enemies placed by lottery
                        // in the later passes do not.
                        enemyManager.enemyClasses[mapManager.mapArray[point.x, point.y].enemyNo].UpdateSleep(Calculation.ContinuousState);
                    }
                    // 点数に応じて配置
                    else if (enemyList[i].Value == ENEMY_TYPE_G)
                    {
                        // Each type G point draws once from table G, with no door, floor or count
                        // check. How many appear therefore depends only on the number of such
                        // points and the chance of a null draw.
                        ExcelEnemys.Enemy fang = enemyLotsTables[enemyList[i].Value - 1].Lots();
                        if (fang != null)
                        {
                            POINT point = new POINT(enemyList[i].x, enemyList[i].y);
                            if (!enemyManager.Create(point, fang))
                                continue;
                            if (mapManager.mapArray[point.x, point.y].enemyDirection != DIRECTION.NONE)
                            {
                                // 指定あり
                                enemyManager.enemyClasses[mapManager.mapArray[point.x, point.y].enemyNo].direction =
                                    mapManager.mapArray[point.x, point.y].enemyDirection;
                            }
                            // 配置時に向きを決める
                            if (enemyManager.enemyClasses[mapManager.mapArray[point.x, point.y].enemyNo].IsDriverParam("FIX_DIR"))
                            {
                                DIRECTION[] directions = DirectionHelper.Conv10KeyStringToDirections(enemyManager.enemyClasses[mapManager.mapArray[point.x, point.y].enemyNo].GetDriverParam("FIX_DIR")["FIX_DIR"]);
                                if (directions.Length > 0)
                                {
                                    enemyManager.enemyClasses[mapManager.mapArray[point.x, point.y].enemyNo].direction =
                                    directions[RogueDataManager.Random.RangeInt(0, directions.Length)];
                                }
                            }
                        }
                    }
                }
            }

			// MapTypeA places at every eligible point of a room whose count is nonzero. Other
			// drivers treat the count as the number of draws over randomly chosen eligible points.
			if(mapManager.StageData.driverName == "MapTypeA")
			{
	            // データで指定された敵を指定された数配置する
	            for (int rc = 0; rc < rooms.Length; rc++)
	            {
	            	MapManager.LotsCount lc = mapManager.roomLotsCountDict[rooms[rc]];
	                int enemyCount = lc.enemy;
	                if (enemyCount == 0) continue;
	                if (!mapManager.enemyPointDictList.ContainsKey(rooms[rc])) continue;

	                List<POINTINT> enemyList = mapManager.enemyPointDictList[rooms[rc]];
		            // Each point that is not fixed and not type G, not a door, not floorBit 0, 16
		            // or 48, and not the player's cell draws once from the table at its value
		            // minus one.
		            for (int en = 0; en < enemyList.Count; en++)
		            {
		                // 敵キャラの配置では無ければ次
		                if (enemyList[en].Value >= ENEMY_START || enemyList[en].Value == ENEMY_TYPE_G)
		                {
		                    continue;
		                }
		                // 床でなければ次
		                FLOOR mapArray = mapManager.mapArray[enemyList[en].x, enemyList[en].y];
		                if (mapArray.isDoorBit != 0)
		                {
		                    continue;
		                }
		                if (mapArray.floorBit == 16 || mapArray.floorBit == 48 || mapArray.floorBit == 0)
		                {
		                    continue;
		                }
		               	// 主人公が居るなら次
		                if (PlayerManager.Instance.playerClass.position.Equals(enemyList[en].x, enemyList[en].y))
		                {
		                    continue;
		                }

		                // エネミーの抽選
		                ExcelEnemys.Enemy enemy = enemyLotsTables[enemyList[en].Value - 1].Lots();
		                if (enemy != null)
		                {
		                    POINT point = new POINT(enemyList[en].x, enemyList[en].y);
		                    if (!enemyManager.Create(point, enemy))
		                        continue;
		                    if (mapManager.mapArray[point.x, point.y].enemyDirection != DIRECTION.NONE)
		                    {
		                        // 指定あり
		                        enemyManager.enemyClasses[mapManager.mapArray[point.x, point.y].enemyNo].direction =
		                            mapManager.mapArray[point.x, point.y].enemyDirection;
		                    }
		                    // 配置時に向きを決める
		                    if (enemyManager.enemyClasses[mapManager.mapArray[point.x, point.y].enemyNo].IsDriverParam("FIX_DIR"))
		                    {
		                        DIRECTION[] directions = DirectionHelper.Conv10KeyStringToDirections(enemyManager.enemyClasses[mapManager.mapArray[point.x, point.y].enemyNo].GetDriverParam("FIX_DIR")["FIX_DIR"]);
		                        if (directions.Length > 0)
		                        {
		                            enemyManager.enemyClasses[mapManager.mapArray[point.x, point.y].enemyNo].direction =
		                            directions[RogueDataManager.Random.RangeInt(0, directions.Length)];
		                        }
		                    }
		                }
		            }
	            }
			}else{

	            // データで指定された敵を指定された数配置する(Drunkard部屋抽選)
	            for (int rc = 0; rc < rooms.Length; rc++)
	            {
	                // Rooms without an entry in roomLotsCountDict are skipped before it is read.
	                if (!mapManager.roomLotsCountDict.ContainsKey(rooms[rc])) continue;
	            	
	            	MapManager.LotsCount lc = mapManager.roomLotsCountDict[rooms[rc]];
	                int enemyCount = lc.enemy;
	                if (enemyCount == 0) continue;
	                if (!mapManager.enemyPointDictList.ContainsKey(rooms[rc])) continue;

	                List<POINTINT> enemyList = mapManager.enemyPointDictList[rooms[rc]];
	                // 抽選用に抜き出しておく
	                List<POINTINT> lots = new List<POINTINT>(enemyList.Count);
		            // The eligible points are collected first (not fixed, not type G, not a door,
		            // floorBit not 0, 16 or 48), so the draws below only pick from these cells.
		            for (int i = 0; i < enemyList.Count; i++)
		            {
		            	// NGCのものは無視
		                if (enemyList[i].Value >= ENEMY_START || enemyList[i].Value == ENEMY_TYPE_G)
		                {
		                    continue;
		                }
		                FLOOR mapArray = mapManager.mapArray[enemyList[i].x, enemyList[i].y];
		                if (mapArray.isDoorBit != 0)
		                {
		                    continue;
		                }
		                if (mapArray.floorBit == 16 || mapArray.floorBit == 48 || mapArray.floorBit == 0)
		                {
		                    continue;
		                }
		                lots.Add(enemyList[i]);
		            }
		            // A room with no eligible point places nothing, even if its count is positive.
		            if(lots.Count == 0)
		            	continue;

		            // Each pass spends one unit of the room's count whether or not an enemy
		            // appears. With a count of 3 and two eligible points, at most two enemies are
		            // placed, because the loop stops when the list runs out.
		            while (enemyCount > 0)
		            {
		                enemyCount--;

		                // エネミーの抽選
		                POINTINT pos = RogueDataManager.Random.Lots(ref lots);
		                ExcelEnemys.Enemy enemy = enemyLotsTables[pos.Value - 1].Lots();
		                if (enemy != null)
		                {
		                    POINT point = new POINT(pos.x, pos.y);
		                    // A failed Create or a null draw spends a unit of the count but leaves
		                    // the point in the list, so it can be chosen again.
		                    if (!enemyManager.Create(point, enemy))
		                        continue;
		                    if (mapManager.mapArray[point.x, point.y].enemyDirection != DIRECTION.NONE)
		                    {
		                        // 指定あり
		                        enemyManager.enemyClasses[mapManager.mapArray[point.x, point.y].enemyNo].direction =
		                            mapManager.mapArray[point.x, point.y].enemyDirection;
		                    }
		                    // 配置時に向きを決める
		                    if (enemyManager.enemyClasses[mapManager.mapArray[point.x, point.y].enemyNo].IsDriverParam("FIX_DIR"))
		                    {
		                        DIRECTION[] directions = DirectionHelper.Conv10KeyStringToDirections(enemyManager.enemyClasses[mapManager.mapArray[point.x, point.y].enemyNo].GetDriverParam("FIX_DIR")["FIX_DIR"]);
		                        if (directions.Length > 0)
		                        {
		                            enemyManager.enemyClasses[mapManager.mapArray[point.x, point.y].enemyNo].direction =
		                            directions[RogueDataManager.Random.RangeInt(0, directions.Length)];
		                        }
		                    }

		                    // 生成した場所は削除
		                    lots.Remove(pos);

		                    // 無くなったら抜ける
		                    if(lots.Count == 0)
		                    	break;
		                }
		            }
	            }

	        }



            // 撃破点数で出現するエネミー
            lotsFangList = new Dictionary<int, List<int>>();
            // stageDropFangs is a JSON array of StageDropFang. For the current stage, each entry
            // with a nonzero EnemyId and Level upgrades one created enemy of that id through
            // LotsAddFang. lotsFangList is reset just before, so picks from an earlier Generate do
            // not carry over.
            if (engine.SystemData.stageDropFangs != string.Empty)
            {
                StageDropFang[] drops = JsonConvert.DeserializeObject<StageDropFang[]>(engine.SystemData.stageDropFangs);
                for (int i = 0; i < drops.Length; i++)
                {
                    if (drops[i].StageId == engine.Stage.stageId)
                    {
                        for (int j = 0; j < drops[i].DropFangs.Length; j++)
                        {
                            if (drops[i].DropFangs[j].EnemyId != 0 && drops[i].DropFangs[j].Level != 0)
                            {
                                LotsAddFang(drops[i].DropFangs[j]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 撃破点数のエネミー選出
        /// </summary>
        /// <param name="drop"></param>
        private void LotsAddFang(DropFangs drop)
        {
            // Gives a fang to one created enemy of drop.EnemyId that has not been picked yet,
            // using the drop's level and bonuses. Repeated drops for the same id pick different
            // enemies until none are left; after that, further drops for that id do nothing.
            EnemyManager enemyManager = EnemyManager.Instance;

            // 初期化
            List<int> enemyIds;
            if (!lotsFangList.ContainsKey(drop.EnemyId))
            {
                enemyIds = new List<int>();

                // Index 0 of enemyClasses is skipped. The candidate list is built only on the
                // first drop for an id and then cached in lotsFangList.
                for (int i = 1; i < enemyManager.enemyClasses.Length; i++)
                {
                    if (enemyManager.enemyClasses[i].excelId == drop.EnemyId)
                    {
                        enemyIds.Add(enemyManager.enemyClasses[i].enemyNo);
                    }
                }
                lotsFangList.Add(drop.EnemyId, enemyIds);
            }
            // Returns without a fang when no created enemy has this id or every one has already
            // been picked.
            if (lotsFangList[drop.EnemyId].Count == 0)
            {
                return;
            }

            // 抽選の実体を作る
            List<int> idList = new List<int>(lotsFangList[drop.EnemyId]);
            // The lottery runs on a copy, so the cached list changes only through the Remove
            // below, which keeps the chosen enemy from being picked again for this id.
            int id = RogueDataManager.Random.Lots(ref idList);

            // 削除
            lotsFangList[drop.EnemyId].Remove(id);
            enemyManager.AddFang(id, drop.Level, drop.PlusHp, drop.PlusAttack, drop.PlusDefense);
        }


        /// <summary>
        /// 再発生(画面外から)
        /// </summary>
        /// <returns></returns>
        public int RespawnGenerate()
        {
            // プレイヤーの要素的な辺
            RECT playerRect = new RECT(PlayerManager.Instance.playerClass.position);
            // The rectangle starts at the player's position and is enlarged by 6 and by
            // ENEMY_TYPE_J, which serves here as the number 10. Points inside the result are
            // rejected below.
            playerRect.Enlarge(6, ENEMY_TYPE_J);

            // The player's current room is never used for the spawn.
            int roomNo = PlayerManager.Instance.playerClass.inRoomNo;

            // 今回の対象の部屋から
            int[] rooms = new int[MapManager.Instance.roomDict.Keys.Count];
            MapManager.Instance.roomDict.Keys.CopyTo(rooms, 0);

            // テーブルの作成
            List<EnemyLotsTable> enemyLotsTables = new List<EnemyLotsTable>();
            // These tables differ from Generate's in two ways. There is no null padding up to the
            // limit, so only an empty table draws null. Enemies with ROCK, TRAPGOLD, INVISIBLE,
            // MIMETIC or NotRESPAWN in driverParam, or with an id from 5000 to 5999, are excluded.
            int enemyType = ENEMY_TYPE_G;
	       	JObject obj = null;
			string enemySetsJson = StageDataManager.Instance.enemySetDataDict[MapManager.Instance.StageData.enemySetId][0];
            try
            {
            	if(enemySetsJson != string.Empty && enemySetsJson[0] == '{')
            	{
                	enemyType = ENEMY_TYPE_J;
                	obj = JsonConvert.DeserializeObject<JObject>( enemySetsJson );
                }
            }
            catch
            {
            }
            
            for (int i = 1; i <= enemyType; i++)
            {
                EnemyLotsTable enemyLotsTable = new EnemyLotsTable();

                if(obj == null)
                	enemySetsJson = StageDataManager.Instance.enemySetDataDict[MapManager.Instance.StageData.enemySetId][i-1];
                else{
                	try{
                    	enemySetsJson = obj.GetOrDefault<string>("ZABCDEFGHIJ".Substring(i, 1), string.Empty);
                	}catch{
                    	enemySetsJson = string.Empty;
                	}
                }

                if (enemySetsJson == string.Empty)
                {
                    enemyLotsTables.Add(enemyLotsTable);
                    continue;
                }

                string[] enemys_csv = enemySetsJson.Split(',');
                for (int j = 1; j < enemys_csv.Length; j += 2)
                {
                    string magnification = string.Empty;
                    int enemyId;
                    if (enemys_csv[j].Contains(":"))
                    {
                        string[] magneList = enemys_csv[j].Split(':');
                        enemyId = int.Parse(magneList[0]);
                        magnification = magneList[1].Trim();
                    }
                    else
                    {
                        enemyId = int.Parse(enemys_csv[j]);
                    }
                    ExcelEnemys.Enemy enemy = ExcelDataManager.Instance.GetEnemyData(enemyId);
                    // エネミー情報がない場合には作成しない
                    if (enemy == null)
                    {
                        continue;
                    }

                    // 倍率変更
                    enemy = enemy.UpdateMagnification(magnification);

                    // 出現しないエネミーの場合作成しない
                    if (enemy.driverParam.Contains("ROCK"))
                    {
                        // The driverParam tests are substring matches, so any parameter text
                        // containing one of these words excludes the enemy.
                        continue;
                    }
                    if (5000 <= enemy.id && enemy.id < 6000)
                    {
                        continue;
                    }
                    if (enemy.driverParam.Contains("TRAPGOLD"))
                    {
                        continue;
                    }
                    if (enemy.driverParam.Contains("INVISIBLE"))
                    {
                        continue;
                    }
                    if (enemy.driverParam.Contains("MIMETIC"))
                    {
                        continue;
                    }
                    if (enemy.driverParam.Contains("NotRESPAWN"))
                    {
                        continue;
                    }

                    enemyLotsTable.lotsEnemy.Add(enemy);
                    int data = int.Parse(enemys_csv[j + 1]);
                    enemyLotsTable.lotsTable.Add(data);
                    enemyLotsTable.lotsMax += data;
                }

                enemyLotsTables.Add(enemyLotsTable);
            }

            // Makes up to 10 attempts. rc is decremented at the top of each pass and every
            // continue jumps to the while check, so a rejected attempt still counts; after 10
            // failures the method returns 0.
            int rc = ENEMY_TYPE_J;
            do
            {
                rc--;
                // The room is chosen uniformly from all rooms. Picking the player's room, or a
                // room without enemy points, uses up an attempt.
                int idx = RogueDataManager.Random.RangeInt(0, rooms.Length);
                // 主人公の部屋だったら再抽選
                if (rooms[idx] == roomNo)
                {
                    continue;
                }

                if (!MapManager.Instance.enemyPointDictList.ContainsKey(rooms[idx])) continue;
                List<POINTINT> enemyList = MapManager.Instance.enemyPointDictList[rooms[idx]];
                // A random point of the chosen room is drawn. The checks below reject it if it is
                // near the player, fixed or type G, occupied, a door, or on floorBit 0, 16 or 48.
                POINTINT pos = RogueDataManager.Random.Lots(ref enemyList);

                // プレイヤー要素的な辺にいる場合も再抽選
                if (playerRect.InRect(pos.Point))
                {
                    continue;
                }

                // 1は主人公位置なので飛ばす
                if (pos.Value >= ENEMY_START || pos.Value == ENEMY_TYPE_G)
                {
                    continue;
                }

                // 誰かがいたら抑制
                if (MapManager.Instance.mapArray[pos.x, pos.y].enemyNo != 0)
                {
                    continue;
                }

                // その位置が床でなければ次
                FLOOR mapArray = MapManager.Instance.mapArray[pos.x, pos.y];
                if (mapArray.isDoorBit != 0)
                {
                    continue;
                }
                if (mapArray.floorBit == 16 || mapArray.floorBit == 48 || mapArray.floorBit == 0)
                {
                    continue;
                }

                // エネミーの抽選
                ExcelEnemys.Enemy enemy = enemyLotsTables[pos.Value - 1].Lots();
                if (enemy == null)
                {
                    continue;
                }
                // Cells with floorBit 2 accept only enemies whose driverParam contains FLY.
                if (!enemy.driverParam.Contains("FLY") && mapArray.floorBit == 2)
                {
                    continue;
                }

                POINT point = new POINT(pos.x, pos.y);

                // 発生成功ならNoを返す
                if (EnemyManager.Instance.Create(point, enemy))
                {
                    // Returns the new enemy's number from the cell; a return of 0 means nothing
                    // was created.
                    return MapManager.Instance.mapArray[point.x, point.y].enemyNo;
                }
            } while (rc > 0);

            return 0;
        }

        /// <summary>
        /// 再発生(すり抜け復活で出すエネミー)
        /// </summary>
        /// <param name="basePosition"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public int RespawnGenerate(POINT basePosition, string type)
        {
            // リスト
            List<POINT> points = new List<POINT>();

            // 8方にConsider
            for (int dc = 0; dc < 8; dc++)
            {
                // Checks the 8 neighbours given by DirectionHelper.vec8 and keeps those that are
                // unoccupied, not the player's cell, not floorBit 0, 16 or 48, inside a room
                // (roomNo not 0) and not a door.
                int x = basePosition.x + DirectionHelper.vec8[dc, 0];
                int y = basePosition.y + DirectionHelper.vec8[dc, 1];

                // 誰かがいたら抑制
                if (MapManager.Instance.mapArray[x, y].enemyNo != 0)
                {
                    continue;
                }

                // プレイヤーなら抑制
                if (PlayerManager.Instance.playerClass.position.Equals(x, y))
                {
                    continue;
                }

                // 床でなければ抑制
                if (MapManager.Instance.mapArray[x, y].floorBit == 16 || MapManager.Instance.mapArray[x, y].floorBit == 48 || MapManager.Instance.mapArray[x, y].floorBit == 0)
                {
                    continue;
                }

                // 部屋であること
                if (MapManager.Instance.mapArray[x, y].roomNo == 0)
                {
                    continue;
                }

                // 通路に出ない
                if (MapManager.Instance.mapArray[x, y].isDoorBit != 0)
                {
                    continue;
                }

                points.Add(new POINT(x, y));
            }

            // 候補無し
            if (points.Count == 0)
            {
                return 0;
            }

            // からランダムで選択
            POINT point = RogueDataManager.Random.Lots(ref points);

            // 発生させるキャラクターの種類を抽選
            int roomLevel = 1;
            // type selects the table letter: "B" to "J" map to 2 to 10, and any other string,
            // including "A", falls back to 1.
            if (type == "B")
            {
                roomLevel = ENEMY_TYPE_B;
            }
            else if (type == "C")
            {
                roomLevel = ENEMY_TYPE_C;
            }
            else if (type == "D")
            {
                roomLevel = ENEMY_TYPE_D;
            }
            else if (type == "E")
            {
                roomLevel = ENEMY_TYPE_E;
            }
            else if (type == "F")
            {
                roomLevel = ENEMY_TYPE_F;
            }
            else if (type == "G")
            {
                roomLevel = ENEMY_TYPE_G;
            }
            else if (type == "H")
            {
                roomLevel = ENEMY_TYPE_H;
            }
            else if (type == "I")
            {
                roomLevel = ENEMY_TYPE_I;
            }
            else if (type == "J")
            {
                roomLevel = ENEMY_TYPE_J;
            }

            // テーブルの作成
            EnemyLotsTable enemyLotsTable = new EnemyLotsTable();
            // Only the one table for roomLevel is built, from the JSON key for that letter or from
            // list entry roomLevel - 1. Any exception while parsing or indexing gives an empty CSV
            // and a return of 0.
            string enemySetsJson = StageDataManager.Instance.enemySetDataDict[MapManager.Instance.StageData.enemySetId][0];
            try
            {
            	if(enemySetsJson != string.Empty && enemySetsJson[0] == '{')
            	{
                	JObject obj = JsonConvert.DeserializeObject<JObject>( enemySetsJson );
                    enemySetsJson = obj.GetOrDefault<string>("ZABCDEFGHIJ".Substring(roomLevel, 1), string.Empty);
                }
            	else{
                    enemySetsJson = StageDataManager.Instance.enemySetDataDict[MapManager.Instance.StageData.enemySetId][roomLevel - 1];
                }
            }
            catch
            {
                enemySetsJson = string.Empty;
            }

            if (enemySetsJson == string.Empty)
            {
                return 0;
            }

            // Field 0 is ignored here and no null padding is added, so the draw fails only when
            // every entry has been filtered out.
            string[] enemys_csv = enemySetsJson.Split(',');

            for (int j = 1; j < enemys_csv.Length; j += 2)
            {
                // キャラクター
                string magnification = string.Empty;
                int enemyId;
                if (enemys_csv[j].Contains(":"))
                {
                    string[] magneList = enemys_csv[j].Split(':');
                    enemyId = int.Parse(magneList[0]);
                    magnification = magneList[1].Trim();
                }
                else
                {
                    enemyId = int.Parse(enemys_csv[j]);
                }
                ExcelEnemys.Enemy enemy = ExcelDataManager.Instance.GetEnemyData(enemyId);
                // エネミー情報がない場合には作成しない
                if (enemy == null)
                {
                    continue;
                }

                // 倍率変更
                enemy = enemy.UpdateMagnification(magnification);

                // 出現しないエネミーの場合作成しない
                if (enemy.driverParam.Contains("ROCK"))
                {
                    continue;
                }
                if (5000 <= enemy.id && enemy.id < 6000)
                {
                    continue;
                }
                if (enemy.driverParam.Contains("TRAPGOLD"))
                {
                    continue;
                }
                if (enemy.driverParam.Contains("INVISIBLE"))
                {
                    continue;
                }
                if (enemy.driverParam.Contains("MIMETIC"))
                {
                    continue;
                }
                if (enemy.driverParam.Contains("NotRESPAWN"))
                {
                    continue;
                }
                // The FLY rule is applied while building the table, against the cell already
                // chosen, so a cell with floorBit 2 offers only enemies that can fly.
                if (!enemy.driverParam.Contains("FLY") && MapManager.Instance.mapArray[point.x, point.y].floorBit == 2)
                {
                    continue;
                }
                enemyLotsTable.lotsEnemy.Add(enemy);
                int data = int.Parse(enemys_csv[j + 1]);
                enemyLotsTable.lotsTable.Add(data);
                enemyLotsTable.lotsMax += data;
            }

            // A lotsMax of 0 after filtering makes Lots return null, and the method then returns
            // 0.
            ExcelEnemys.Enemy lotsEnemy = enemyLotsTable.Lots();
            if (lotsEnemy == null)
            {
                return 0;
            }

            POINT pnt = new POINT(point.x, point.y);
            if (EnemyManager.Instance.Create(pnt, lotsEnemy))
            {
                return MapManager.Instance.mapArray[pnt.x, pnt.y].enemyNo;
            }
            return 0;
        }

        #region Table

        /// <summary>
        /// 抽選テーブル
        /// </summary>
        public class EnemyLotsTable
        {
            /// <summary>
            /// Sum of the lotsTable weights, including any null padding; Lots passes it with
            /// lotsTable to ListLots.
            /// </summary>
            public int lotsMax;
            /// <summary>
            /// lotsTable and lotsEnemy are parallel lists: the weight at index k belongs to the
            /// enemy at index k, and a null enemy means no spawn.
            /// </summary>
            public List<int> lotsTable = new List<int>();
            public List<ExcelEnemys.Enemy> lotsEnemy = new List<ExcelEnemys.Enemy>();

            /// <summary>
            /// Returns null for an empty table without calling the random source. Otherwise the
            /// index returned by ListLots selects the enemy, which may be the null padding entry.
            /// </summary>
            public ExcelEnemys.Enemy Lots()
            {
                if (lotsMax == 0)
                {
                    return null;
                }

                int selectId = RogueDataManager.Random.ListLots(ref lotsTable, ref lotsMax);
                return lotsEnemy[selectId];
            }
        }

        /// <summary>
        /// { StageId , DropFang => { EnemyId , Level } }
        /// </summary>
        public class StageDropFang
        {
            /// <summary>
            /// Shape of one element of the stageDropFangs JSON array: the stage it applies to and
            /// that stage's drops.
            /// </summary>
            public int StageId;
            public DropFangs[] DropFangs;
        }

        /// <summary>
        /// { EnemyId , Level }
        /// </summary>
        public class DropFangs
        {
            /// <summary>
            /// EnemyId is matched against the excelId of created enemies, and Generate ignores
            /// entries where EnemyId or Level is 0. Level and the three Plus values are passed
            /// unchanged to AddFang.
            /// </summary>
            public int EnemyId;
            public int Level;
            public int PlusHp;
            public int PlusAttack;
            public int PlusDefense;
        }

        #endregion
    }
}
