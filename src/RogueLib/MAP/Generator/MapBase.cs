/*
 * Builds one floor into the shared MapManager grid from TMX tile data, keeping per-cell scratch
 * flags in mapTempArray until CopyTempData moves the obstacle and slant flags into mapArray.
 * MapTypeA.GenerateMap runs the main sequence. First FillBase lays down the base TMX. Then the
 * driver TMX writes floor classes, room numbers, chip layers, spawn points and placement
 * candidates. Next, each "random" entry in the driver's index data stamps a size-matched stock
 * room at its offset. Last, WriteMapchipId draws wall chips around walkable cells and records each
 * room's border mask. Chip choice depends on isMapChipFix: FillBase sets it on every cell it
 * covers, and only cells that GenerateMap unfixes around door seams get their walls redrawn.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace RogueLib.MAP.Generator {
	/// <summary>
	/// マップ生成抽象クラス.
	/// </summary>
	internal abstract class MapBase {
		// テンポラリ格納用
		protected MapChipData[,] mapTempArray;
		/// <summary>
		/// Per-cell copy of the base TMX's mapchipBase, indexed [x, y] like mapArray, kept apart
		/// from mapArray so later passes may overwrite baseMapChipId freely.
		/// </summary>
		public int[,] keepBaseMapChipId;
		/// <summary>
		/// Allocates both grids at the full MAX_WIDTH by MAX_HEIGHT size with x as the first index,
		/// and gives every cell its own MapChipData so later code can set flags without null
		/// checks.
		/// </summary>
		public MapBase() {
			mapTempArray = new MapChipData[ MAP.CONST.MAX_WIDTH, MAP.CONST.MAX_HEIGHT];
			for( int y = 0; y < MAP.CONST.MAX_HEIGHT; y++) {
				for( int x = 0; x < MAP.CONST.MAX_WIDTH; x++) {
					mapTempArray[ x, y] = new MapChipData();
				}
			}
			keepBaseMapChipId = new int[ MAP.CONST.MAX_WIDTH, MAP.CONST.MAX_HEIGHT];
		}
		/// <summary>
		/// マップ生成。
		/// 派生クラスで実装する。
		/// </summary>
		/// <returns>成否.</returns>
		public abstract bool GenerateMap();

		/// <summary>
		/// 選択中ベースデータのTMXを読み込み、MapData などに格納する.
		/// </summary>
		/// <param name="baseName">Base name.</param>
		protected void FillBase( string baseName) {
			// Decodes the named TMX and walks its cells row by row. For each cell it marks it
			// fixed, clears the obstacle and slant flags, resets floorBit, and copies mapchipBase
			// into both mapArray and keepBaseMapChipId. Only cells inside the TMX width and height
			// are touched.
			MapManager mapManager = MapManager.Instance;
			StageDataManager stageDataManager = StageDataManager.Instance;
			stageDataManager.DecodeTmx( baseName);
			StageDataManager.TmxData tmxData = stageDataManager.tmxDataDict[ baseName];
			// The TMX list is row-major, so idx equals y * width + x; on a 40-wide map, cell (3,
			// 2) reads index 83.
			int idx = 0;
			for( int y = 0; y < tmxData.height; y++) {
				for( int x = 0; x < tmxData.width; x++) {
					mapTempArray[ x, y].isMapChipFix = true;
					mapTempArray[ x, y].isObstacles = false;
					mapTempArray[ x, y].isSlantProtection = false;
					mapManager.mapArray[ x, y].floorBit = 0;
					mapManager.mapArray[ x, y].baseMapChipId = tmxData.mapChipDataList[ idx].mapchipBase;
					// floortype 1 gives floorBit 16 and floortype 6 gives 48 (16 plus 32); any
					// other type stays 0, so the cell is neither walkable nor marked as a room
					// area.
					if( tmxData.mapChipDataList[ idx].floortype == 1) {
						// 部屋範囲
						mapManager.mapArray[ x, y].floorBit = 16;
					} else
					if( tmxData.mapChipDataList[ idx].floortype == 6) {
						// 名前付き部屋
						mapManager.mapArray[ x, y].floorBit = 48;
					}
					// idx is advanced only here at the end of the inner loop, which keeps it in
					// step with the row-major layout.
					keepBaseMapChipId[ x, y] = tmxData.mapChipDataList[ idx].mapchipBase;
					idx++;
				}
			}
		}
		
		/// <summary>
		/// ':' 区切りのパラメータをint型にして返す。
		/// </summary>
		/// <returns>The param splitter.</returns>
		/// <param name="param">Parameter.</param>
		protected List<int> DriverParamRoomSplitter( string param) {
			// (1:2:789:98)のような形を想定
			// () は取っておく
			string[] s_param = param.Replace("(", string.Empty).Replace(")", string.Empty).Split( ':');
			// Strips every parenthesis, then splits on ':', so "(1:2:789:98)" becomes the list [1,
			// 2, 789, 98].
			List<int> i_param = new List<int>( s_param.Length);
			// An empty or "()" input splits to a single empty string, and that case returns an
			// empty list rather than failing in int.Parse.
			if( s_param[ 0] == string.Empty) {
				return i_param;
			} else {
				for( int i = 0; i < s_param.Length; i++) {
					// int.Parse throws FormatException on any non-numeric piece, for example an
					// empty piece from "1::2".
					i_param.Add( int.Parse( s_param[ i]));
				}
			}
			return i_param;
		}
		/// <summary>
		/// 簡易玉ねぎ法で配置すべきChipNo を探す。
		/// </summary>
		protected void WriteMapchipId() {
			// Runs in two phases over the interior cells. The first calls baseWriteMapchipId on
			// each cell to pick floor and wall chips, and copies the monster-house marks into
			// mapArray bits. The second builds a border mask for each room, from 1 to maxRoomNo,
			// and stores it in that room's maskPattern keyed by y * 128 + x.
			MapManager mapManager = MapManager.Instance;
			// コーナー部等の探索
			for( int y = 1; y < 67; y++) {
				for( int x = 1; x < 41; x++) {
					// x runs from 1 to 40 and y from 1 to 66, so the ±1 neighbour reads made in
					// baseWriteMapchipId stay between index 0 and 41 or 67.
					baseWriteMapchipId( x, y);
					// モンスターハウス
					switch( mapTempArray[ x, y].monsterHouse) {
					// monsterHouse 1 sets only the monster-house bit, and 2 sets it together with
					// the boss-house bit; 0 leaves both bits as they were.
					case 1:
						mapManager.mapArray[ x, y].isMonsterHouseBit = 1;
						break;
					case 2:
						mapManager.mapArray[ x, y].isMonsterHouseBit = 1;
						mapManager.mapArray[ x, y].isBossHouseBit = 1;
						break;
					}
				}
			}
			
			// かべ決定
			byte[,] temp = new byte[ MAP.CONST.MAX_WIDTH, MAP.CONST.MAX_HEIGHT];
			// temp is reused for each room, so each iteration first clears the interior, then
			// marks the room's cells, then scores the cells next to them.
			for( int roomNo = 1; roomNo <= mapManager.maxRoomNo; roomNo++) {
				// 部屋Noループ
				// 入口チェック
				for( int y = 1; y < 67; y++) {
					for( int x = 1; x < 41; x++) {
						// Only the interior is cleared. The ring at index 0 keeps its value from
						// allocation or from a position written there by an earlier room.
						temp[ x, y] = 0;
					}
				}
				for( int i = 0; i < mapManager.roomDict[ roomNo].position.Count; i++) {
					// 255 marks a cell that belongs to this room. A room cell keeps 255 and is
					// skipped by the neighbour scoring below, because that scoring only runs where
					// temp is 0.
					temp[ mapManager.roomDict[ roomNo].position[ i].x, mapManager.roomDict[ roomNo].position[ i].y] = 255;
				}
				for( int y = 1; y < 67; y++) {
					for( int x = 1; x < 41; x++) {
						// Each non-room cell gets one bit per room neighbour: 128 up-left, 64 up,
						// 32 up-right, 16 left, 8 right, 4 down-left, 2 down, 1 down-right, with
						// up meaning y - 1. A cell whose only room neighbour is below it scores 2.
						if( temp[ x, y] == 0) {
							if( temp[ x - 1, y - 1] == 255) {
								temp[ x, y] |= 128;
							}
							if( temp[ x, y - 1] == 255) {
								temp[ x, y] |= 64;
							}
							if( temp[ x + 1, y - 1] == 255) {
								temp[ x, y] |= 32;
							}
							if( temp[ x - 1, y] == 255) {
								temp[ x, y] |= 16;
							}
							if( temp[ x + 1, y] == 255) {
								temp[ x, y] |= 8;
							}
							if( temp[ x - 1, y + 1] == 255) {
								temp[ x, y] |= 4;
							}
							if( temp[ x, y + 1] == 255) {
								temp[ x, y] |= 2;
							}
							if( temp[ x + 1, y + 1] == 255) {
								temp[ x, y] |= 1;
							}
						}
					}
				}
				for( int y = 1; y < 67; y++) {
					for( int x = 1; x < 41; x++) {
						if( temp[ x, y] != 0) {
							// The key packs the coordinate as y * 128 + x; cell (5, 3) becomes
							// 389, and keys stay distinct while x is below 128.
							int key = y * 128 + x;
							// Only a cell that touches the room at exactly one diagonal gets a
							// corner code: 128 gives 7, 32 gives 9, 4 gives 1 and 1 gives 3. For
							// example, 128 + 64 = 192 falls to the default.
							if( temp[ x, y] == 128) {
								mapManager.roomDict[ roomNo].maskPattern.Add( key, 7);
							} else
							if( temp[ x, y] == 32) {
								mapManager.roomDict[ roomNo].maskPattern.Add( key, 9);
							} else
							if( temp[ x, y] == 4) {
								mapManager.roomDict[ roomNo].maskPattern.Add( key, 1);
							} else
							if( temp[ x, y] == 1) {
								mapManager.roomDict[ roomNo].maskPattern.Add( key, 3);
							} else {
								// Every other non-zero score, such as a plain side cell scoring
								// 64, is stored as 5.
								mapManager.roomDict[ roomNo].maskPattern.Add( key, 5);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Handles one cell for WriteMapchipId. First it hands this room cell's number to any door
		/// in the four orthogonal neighbours. Then, unless the cell is fixed, it picks either a
		/// random floor chip or a wall chip chosen from the 8-neighbour pattern.
		/// </summary>
		private void baseWriteMapchipId( int x, int y) {
			MapManager mapManager = MapManager.Instance;
			// 部屋通路部分の通行止め部分に部屋No振りなおし部屋No振りなおし
			if( mapManager.mapArray[ x, y].roomNo != 0) {
				// The door neighbour takes the room number of whichever room cell is visited last
				// in the y-then-x scan, so a door between two rooms ends with the later one's
				// number.
				if( mapManager.mapArray[ x - 1, y].isDoorBit != 0) {
					mapManager.mapArray[ x - 1, y].roomNo = mapManager.mapArray[ x, y].roomNo;
				}
				if( mapManager.mapArray[ x + 1, y].isDoorBit != 0) {
					mapManager.mapArray[ x + 1, y].roomNo = mapManager.mapArray[ x, y].roomNo;
				}
				if( mapManager.mapArray[ x, y - 1].isDoorBit != 0) {
					mapManager.mapArray[ x, y - 1].roomNo = mapManager.mapArray[ x, y].roomNo;
				}
				if( mapManager.mapArray[ x, y + 1].isDoorBit != 0) {
					mapManager.mapArray[ x, y + 1].roomNo = mapManager.mapArray[ x, y].roomNo;
				}
			}
			// FillBase fixes every cell it covers, so this early return skips all cells except
			// those GenerateMap later unfixed, plus any cell outside the base TMX's area.
			if( mapTempArray[ x, y].isMapChipFix) {
				// 全周暗闇マスは固定
				return;
			}
			// 周囲探索
			StageDataManager stageDataManager = StageDataManager.Instance;
			StageDataManager.StageData sData = mapManager.StageData;
			StageDataManager.MapchipNoData mNoData = stageDataManager.mapchipNoDataDict[ sData.mapchipName];
			// Floor-bit 1 means a walkable room cell. It gets a chip drawn from palette entry 1,
			// and its back layer is cleared so no wall chip remains behind it.
			if( ( mapManager.mapArray[ x, y].floorBit & 1) != 0) {
				// 部屋マスは普通に抽選
				mapTempArray[ x, y].isMapChipFix = true;
				mapManager.mapArray[ x, y].baseMapChipId = baseGetMapChipNo( 1, ref mNoData.randomChipNoDataDict);
				mapManager.mapArray[ x, y].backMapChipId = 0;
			} else {
				// 暗闇マスは８近所の部屋マス状況を見て、かべを張る
				int areaBit = 0;
				int roomX, roomY;
				// Builds an 8-bit pattern in AreaDiff order. The shift comes before the OR, so the
				// first offset ends at bit 7 and the last at bit 0. A neighbour counts when its
				// floorBit has bit 1 (room) or bit 2 (hall). If only the first neighbour counts,
				// areaBit is 128.
				for( int idx = 0; idx < 8; idx++) {
					areaBit = areaBit << 1;
					roomX = x + MapChipTableData.AreaDiff[ idx, 0];
					roomY = y + MapChipTableData.AreaDiff[ idx, 1];
					if( ( mapManager.mapArray[ roomX, roomY].floorBit & 1) != 0) {
						areaBit |= 1;
					} else
					if( ( mapManager.mapArray[ roomX, roomY].floorBit & 2) != 0) {
						areaBit |= 1;
					}
				}
				// Marking the cell fixed here means later visits in the same pass return early.
				mapTempArray[ x, y].isMapChipFix = true;
				// 暗闇マスに壁を張る
				int idx2 = (short)MapChipTableData.ChipTable[ areaBit];
				// ChipTable maps the 0–255 pattern to an index in this stage's mapchip list. The
				// chip found there goes into the back layer, and baseMapChipId is left unchanged.
				mapManager.mapArray[ x, y].backMapChipId = mNoData.mapChipNoDataList[ idx2];
				// usedMapchipIndex collects each wall index once, whatever number of cells use it.
				if( !mapManager.usedMapchipIndex.Contains( idx2)) {
					mapManager.usedMapchipIndex.Add( idx2);
				}
			}
		}
		/// <summary>
		/// 壁紙パレットデータからパレット番号を取得して返す。
		/// </summary>
		/// <returns>The get map chip no.</returns>
		/// <param name="mapChipNo">Map chip no.</param>
		/// <param name="mapchipDict">Palette data.</param>
		protected int baseGetMapChipNo( int mapChipNo, ref Dictionary<int, int[]> mapchipDict) {
			// Returns the input unchanged for 0 or for a chip with no palette entry. Otherwise it
			// returns what Lots draws from a copy of that chip's palette array, so the array
			// stored in the dictionary is never passed to Lots.
			if( mapChipNo == 0 || !mapchipDict.ContainsKey( mapChipNo)) {
				return mapChipNo;
			}
			List<int> paletteData = new List<int>( mapchipDict[ mapChipNo]);
			return RogueDataManager.Random.Lots<int>( ref paletteData, 1);
		}

		/// <summary>
		/// テンポラリのデータマップ側へコピーする。
		/// </summary>
		public void CopyTempData() {
			// Turns the boolean scratch flags into 1 or 0 bytes in mapArray, over the same
			// interior range WriteMapchipId uses, so cells on index 0 keep their earlier values.
			MapManager mapManager = MapManager.Instance;
			for( int y = 1; y < 67; y++) {
				for( int x = 1; x < 41; x++) {
					mapManager.mapArray[ x, y].isObstacles = (byte)( mapTempArray[ x, y].isObstacles ? 1 : 0);
					mapManager.mapArray[ x, y].isSlantProtection = (byte)( mapTempArray[ x, y].isSlantProtection ? 1 : 0);
				}
			}
		}
	}
	/// <summary>
	/// 元になるFixMap が固定
	/// 内部はマテリアル配置のみ（部屋やティアじゃない）
	/// </summary>
	internal class MapTypeA : MapBase {
		private MapManager rmm;		// Rogueライブラリ用に呼ばせてもらっているMapManager
		private StageDataManager sdm;

		#region Function
		/// <summary>
		/// ランダム部屋生成に割り当てられたグループから、部屋を選択する.
		/// </summary>
		/// <returns>The select room.</returns>
		/// <param name="roomGroupIdList">Room group identifier list.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		private StageDataManager.RoomData selectRoom( ref List<int> roomGroupIdList, int width, int height) {
			// Gathers, from every listed group, the stock rooms whose width and height match the
			// slot exactly. A group id listed twice adds its rooms twice, which doubles their
			// share of the draw.
			StageDataManager sdManager = StageDataManager.Instance;
			List<StageDataManager.RoomData> candidateList = new List<StageDataManager.RoomData>();
			int listCount = roomGroupIdList.Count;
			for( int idx = 0; idx < listCount; idx++) {
				int groupId = roomGroupIdList[ idx];
				List<StageDataManager.RoomData> findList = sdManager.roomDataList.FindAll(
					delegate(StageDataManager.RoomData dt) {
						return ( dt.groupId == groupId) && ( dt.width == width) && ( dt.height == height);
					}
				);
				candidateList.AddRange( findList);
			}
			// The index comes from RangeInt(0, count) over the combined list, so an empty group
			// list or a size with no match gives a count of 0.
			int selIdx = RogueDataManager.Random.RangeInt( 0, candidateList.Count);
			return candidateList[ selIdx];
		}
		/// <summary>
		/// マップ生成。TypeA は固定
		/// </summary>
		public override bool GenerateMap() {
			// Runs the full TypeA sequence. It loads the base map, picks the driver TMX and writes
			// it into mapArray, then records spawn data per room. After that it stamps any random
			// stock rooms and draws the walls. It returns false only when the chosen driver TMX
			// cannot be found.
			rmm = MapManager.Instance;
			sdm = StageDataManager.Instance;
			StageDataManager.StageData sData = rmm.StageData;
			FillBase( sData.baseName);
			string driverParam = sData.driverParam;
			// A comma list is read as name/weight pairs. For "a,3,b,1", list becomes [a, b], param
			// becomes [3, 1], total is 4, and ListLots returns the index of the name to use. A
			// single name with no comma is used as it stands.
			string[] s_split = driverParam.Split( ',');
			if( s_split.Length > 1) {
				List<string> list = new List<string>();
				List<int> param = new List<int>();
				int total = 0;
				for( int i = 0; i < s_split.Length; i += 2) {
					list.Add( s_split[ i]);
					int tempParam = int.Parse( s_split[ i + 1]);
					param.Add( tempParam);
					total += tempParam;
				}
				// 当たった要素だけ処理する
				int hitNo = RogueDataManager.Random.ListLots( ref param, ref total);
				// Only the drawn name replaces driverParam, and the weights are not used again.
				driverParam = list[ hitNo];
			}
			sdm.DecodeTmx( driverParam);
			// A missing key is logged only under the "Dev" condition, and the method returns false
			// before mapArray gets any driver data; FillBase has already run at this point.
			if( !sdm.tmxDataDict.ContainsKey( driverParam)) {
				Configure.Condition( "Dev",
					delegate() {
						UnityEngine.Debug.LogWarning( "floorName not found : " + driverParam);
					}
				);
				return false;
			}
			sdm.DecodeTmx( driverParam);
			StageDataManager.TmxData tmxData = sdm.tmxDataDict[ driverParam];
			// The stage's chip set supplies both the random floor palettes and, in
			// baseWriteMapchipId, the wall chip list.
			StageDataManager.MapchipNoData mNoData = sdm.mapchipNoDataDict[ sData.mapchipName];
			Configure.Condition( "Dev",
				delegate() {
					StringBuilder sb = new StringBuilder();
					sb.Append( "MapGenerate(TypeA) TmxId:" + driverParam);
					UnityEngine.Debug.Log( sb.ToString());
					DeployGateSDK.LogDebug( sb.ToString());
				}
			);
			// マップチップデータ配置
			int idx = 0;
			// XY前置で書いているが、public 及び、MapManagerが保持しているMap は XZ で扱われている
			rmm.maxRoomNo = int.MinValue;
			// maxRoomNo starts at int.MinValue so the first roomId seen always replaces it. After
			// this pass it holds the largest id in the driver TMX, and stock rooms are numbered
			// upward from there.
			for( int y = 0; y < tmxData.height; y++) {		// MapChipDatの方は XY
				for( int x = 0; x < tmxData.width; x++) {
					// A mapchipBase of 0 leaves the cell exactly as FillBase set it; idx is still
					// advanced to keep the row-major position.
					if( tmxData.mapChipDataList[ idx].mapchipBase == 0) {
						// 無効マス配置対象外
						idx++;
						continue;
					}
					// floortype values other than 5, 1 and OBSTACLE are walkable. ROOM_HALL
					// becomes floorBit 2 without the walk bit; every other such type becomes
					// floorBit 1 and is walkable.
					if( tmxData.mapChipDataList[ idx].floortype != 5 &&
					   tmxData.mapChipDataList[ idx].floortype != 1 &&
					   tmxData.mapChipDataList[ idx].floortype != (int)enSWITCH_DATA.ATTR.OBSTACLE
						) {
						// 部屋通路
						if( tmxData.mapChipDataList[ idx].floortype == (int)enSWITCH_DATA.ATTR.ROOM_HALL) {
							// 通路部屋No
							rmm.mapArray[ x, y].floorBit = 2;
						} else {
							// 部屋マス
							rmm.mapArray[ x, y].floorBit = 1;
							rmm.mapArray[ x, y].isWalkBit = 1;
							if( tmxData.mapChipDataList[ idx].floortype == (int)enSWITCH_DATA.ATTR.ROOM_COREDOOR) {
								// コアドア部分はスラ不可
								mapTempArray[ x, y].isSlantProtection = true;
							}
						}
						// 部屋No
						rmm.mapArray[ x, y].roomNo = (byte)tmxData.mapChipDataList[ idx].roomId;
						// The byte cast above stores only the low 8 bits of roomId, while
						// maxRoomNo keeps the full int.
						if( rmm.maxRoomNo < tmxData.mapChipDataList[ idx].roomId) {
							rmm.maxRoomNo = tmxData.mapChipDataList[ idx].roomId;
						}
					} else {
						if( tmxData.mapChipDataList[ idx].roomId != 0) {
							// 部屋No
							rmm.mapArray[ x, y].roomNo = (byte)tmxData.mapChipDataList[ idx].roomId;
							if( rmm.maxRoomNo < tmxData.mapChipDataList[ idx].roomId) {
								rmm.maxRoomNo = tmxData.mapChipDataList[ idx].roomId;
							}
						}
						// 障害物部分
						rmm.mapArray[ x, y].floorBit = 16;
						// Types 5 and 1 also get floorBit 16 here, but only OBSTACLE sets the
						// scratch obstacle flag.
						if( tmxData.mapChipDataList[ idx].floortype == (int)enSWITCH_DATA.ATTR.OBSTACLE) {
							mapTempArray[ x, y].isObstacles = true;
						}
					}
					// DOOR is tested as a bit in attribute and is independent of floortype, so a
					// door may sit on any floor class.
					if( ( tmxData.mapChipDataList[ idx].attribute & (int)enSWITCH_DATA.ATTR.DOOR) != 0) {
						// ドア部分
						rmm.mapArray[ x, y].isDoorBit = 1;
					}
					// 基本チップＩＤ
					rmm.mapArray[ x, y].baseMapChipId = baseGetMapChipNo( tmxData.mapChipDataList[ idx].mapchipBase, ref mNoData.randomChipNoDataDict);
					// BACK背面チップＩＤ
					if( tmxData.mapChipDataList[ idx].mapchipBack != 0) {
						// Each layer is written only when the TMX value is non-zero, so a zero
						// keeps whatever the cell already held.
						rmm.mapArray[ x, y].backMapChipId = tmxData.mapChipDataList[ idx].mapchipBack;
					}
					// BACK_FRONT背面前面チップＩＤ
					if( tmxData.mapChipDataList[ idx].mapchipBackFront != 0) {
						rmm.mapArray[ x, y].backFrontMapChipId = tmxData.mapChipDataList[ idx].mapchipBackFront;
					}
					// FRONT前面チップＩＤ
					if( tmxData.mapChipDataList[ idx].mapchipFront != 0) {
						rmm.mapArray[ x, y].frontMapChipId = tmxData.mapChipDataList[ idx].mapchipFront;
					}
					idx++;
				}
			}
			// The second pass rescans the same row-major list from index 0 to read spawn, control
			// and placement data, now that the first pass has set room numbers for every cell.
			idx = 0;
			for( int y = 0; y < tmxData.height; y++) {
				for( int x = 0; x < tmxData.width; x++) {
					// スタート & ゴール座標
					if( ( tmxData.mapChipDataList[ idx].startgoal & (int)enSWITCH_DATA.STARTGOAL.START_MASK) == (int)enSWITCH_DATA.STARTGOAL.START) {
						// A plain START cell becomes both a start candidate and a teleport
						// destination.
						rmm.startPointList.Add( new RogueLib.POINT( x, y));
						rmm.teleportPointList.Add( new RogueLib.POINT( x, y));
					} else
					if( ( tmxData.mapChipDataList[ idx].startgoal & (int)enSWITCH_DATA.STARTGOAL.START_MASK) == (int)enSWITCH_DATA.STARTGOAL.START_FORCED) {
						// START_FORCED also records the cell as the single forced start, and a
						// later forced cell in scan order replaces an earlier one.
						rmm.startForcedPoint.Set( x, y);
						rmm.startPointList.Add( new RogueLib.POINT( x, y));
						rmm.teleportPointList.Add( new RogueLib.POINT( x, y));
					}
					if( ( tmxData.mapChipDataList[ idx].startgoal & (int)enSWITCH_DATA.STARTGOAL.GOAL_MASK) != 0) {
						POINTINT pointInt = new POINTINT();
						pointInt.Set( x, y);
						// The goal number is the masked bits shifted right by four, so a masked
						// value of 48 gives a Value of 3.
						pointInt.Value = ( tmxData.mapChipDataList[ idx].startgoal & (int)enSWITCH_DATA.STARTGOAL.GOAL_MASK) >> 4;
						rmm.goalPointList.Add( pointInt);
					}
					// テレポート出現判定
					if( ( tmxData.mapChipDataList[ idx].control & (int)enSWITCH_DATA.CONTROL.NO_TELEPORT) != 0) {
						// The NO_TELEPORT flag only clears isTeleportBit; a cell without the flag
						// keeps its current value.
						rmm.mapArray[ x, y].isTeleportBit = 0;
					}
					if( ( tmxData.mapChipDataList[ idx].control & (int)enSWITCH_DATA.CONTROL.DIRECITON_MASK) != 0) {
						// A masked value that matches none of the eight directions leaves
						// enemyDirection unchanged.
						byte direction = (byte)( tmxData.mapChipDataList[ idx].control & (int)enSWITCH_DATA.CONTROL.DIRECITON_MASK);
						switch( direction) {
						case (int)enSWITCH_DATA.DIRECTION.WEST: rmm.mapArray[ x, y].enemyDirection = DIRECTION.WEST; break;
						case (int)enSWITCH_DATA.DIRECTION.EAST: rmm.mapArray[ x, y].enemyDirection = DIRECTION.EAST; break;
						case (int)enSWITCH_DATA.DIRECTION.NORTH: rmm.mapArray[ x, y].enemyDirection = DIRECTION.NORTH; break;
						case (int)enSWITCH_DATA.DIRECTION.SOUTH: rmm.mapArray[ x, y].enemyDirection = DIRECTION.SOUTH; break;
						case (int)enSWITCH_DATA.DIRECTION.NORTHWEST: rmm.mapArray[ x, y].enemyDirection = DIRECTION.NORTHWEST; break;
						case (int)enSWITCH_DATA.DIRECTION.NORTHEAST: rmm.mapArray[ x, y].enemyDirection = DIRECTION.NORTHEAST; break;
						case (int)enSWITCH_DATA.DIRECTION.SOUTHWEST: rmm.mapArray[ x, y].enemyDirection = DIRECTION.SOUTHWEST; break;
						case (int)enSWITCH_DATA.DIRECTION.SOUTHEAST: rmm.mapArray[ x, y].enemyDirection = DIRECTION.SOUTHEAST; break;
						}
					}
					// モンスターハウス判定
					if( tmxData.mapChipDataList[ idx].specialtype == (int)enSWITCH_DATA.SPECIALTYPE.BOSS_HOUSE) {
						// ボスモンスターハウス
						mapTempArray[ x, y].monsterHouse = 2;
					} else
					if( ( tmxData.mapChipDataList[ idx].specialtype & (int)enSWITCH_DATA.SPECIALTYPE.MONSTER_HOUSE) != 0) {
						// モンスターハウス
						mapTempArray[ x, y].monsterHouse = 1;
					}
					// 部屋抽選マテリアルリスト
					int roomNo = tmxData.mapChipDataList[ idx].roomId;
					// Candidate lists are keyed by roomId, including 0, so cells outside any room
					// still collect under key 0. roomDict below, however, only tracks rooms with
					// non-zero ids.
					if( tmxData.mapChipDataList[ idx].enemyType != 0) {
						POINTINT pointInt = new POINTINT();
						pointInt.Set( x, y);
						pointInt.Value = tmxData.mapChipDataList[ idx].enemyType;
						if( !rmm.enemyPointDictList.ContainsKey( roomNo)) {
							rmm.enemyPointDictList.Add( roomNo, new List<POINTINT>());
						}
						rmm.enemyPointDictList[ roomNo].Add( pointInt);
					}
					if( tmxData.mapChipDataList[ idx].trapType != 0) {
						POINTINT pointInt = new POINTINT();
						pointInt.Set( x, y);
						pointInt.Value = tmxData.mapChipDataList[ idx].trapType;
						if( !rmm.trapPointDictList.ContainsKey( roomNo)) {
							rmm.trapPointDictList.Add( roomNo, new List<POINTINT>());
						}
						rmm.trapPointDictList[ roomNo].Add( pointInt);
					}
					if( tmxData.mapChipDataList[ idx].itemType != 0) {
						POINTINT pointInt = new POINTINT();
						pointInt.Set( x, y);
						pointInt.Value = tmxData.mapChipDataList[ idx].itemType;
						if( !rmm.itemPointDictList.ContainsKey( roomNo)) {
							rmm.itemPointDictList.Add( roomNo, new List<POINTINT>());
						}
						rmm.itemPointDictList[ roomNo].Add( pointInt);
					}
					if( tmxData.mapChipDataList[ idx].eventCommand != string.Empty) {
						POINTSTRING pointString = new POINTSTRING();
						pointString.Set( x, y);
						pointString.Value = tmxData.mapChipDataList[ idx].eventCommand;
						if( !rmm.eventPointDictList.ContainsKey( roomNo)) {
							rmm.eventPointDictList.Add( roomNo, new List<POINTSTRING>());
						}
						rmm.eventPointDictList[ roomNo].Add( pointString);
					}
					// Each cell that carries a room id, walkable or not, is added to that room's
					// position list. WriteMapchipId later marks this list as 255 when it scores
					// border cells.
					if( roomNo != 0) {
						if( !rmm.roomDict.ContainsKey( roomNo)) {
							rmm.roomDict.Add( roomNo, new RogueLib.MAP.ROOM.DATA());
						}
						rmm.roomDict[ roomNo].position.Add( new RogueLib.POINT( x, y));
					}
					idx++;
				}
			}
			// 部屋抽選数計算
			for( int roomNo = 1; roomNo <= rmm.maxRoomNo; roomNo++) {
				// A room's lots count is the number of candidate cells it has for each kind. A
				// room with no candidates of one kind keeps the LotsCount default for that field.
				MapManager.LotsCount lotsCount = new MapManager.LotsCount();
				if( rmm.enemyPointDictList.ContainsKey( roomNo)) {
					lotsCount.enemy = rmm.enemyPointDictList[ roomNo].Count;
				}
				if( rmm.itemPointDictList.ContainsKey( roomNo)) {
					lotsCount.item = rmm.itemPointDictList[ roomNo].Count;
				}
				if( rmm.trapPointDictList.ContainsKey( roomNo)) {
					lotsCount.trap = rmm.trapPointDictList[ roomNo].Count;
				}
				rmm.roomLotsCountDict.Add( roomNo, lotsCount);
			}
			// 【ランダム部屋】◆ストック部屋型◆
			// グループに所属する部屋データ
			// まずグループ群を割り当てる。
			List<int> roomGroupList = DriverParamRoomSplitter( sData.randomRoomGroupParam);
			// スタートポイント存在チェック
			bool isForcedSearch = false;
			// When the driver TMX has no start cell, the start marks inside stamped stock rooms
			// are used as start points instead.
			if( rmm.startPointList.Count == 0) {
				// スタートポイントがフロアに存在しない場合は、ストック部屋の中からスタート部屋を決定する
				isForcedSearch = true;
			}
			// 【ランダム部屋】◆ストック部屋型◆
			// ランダム指示部屋を正しく配置する。
			foreach( string s in tmxData.idxValueDataList) {
				// Each entry is a JSON object, and only entries whose "type" is "random" do
				// anything. Other types fall out of the switch.
				Dictionary<string, object> dictionary = MiniJSON.Json.Deserialize( s) as Dictionary<string, object>;
				// json で持たせているのは、処理を共通化させるための苦肉の策
				string patarn = (string)dictionary[ "type"];
				switch( patarn) {
				case "random":
					// ランダム部屋の場合
					int roomX = (int)(long)dictionary[ "x"];
					// MiniJSON stores integers as boxed long, so each value has to be unboxed as
					// long before it is narrowed to int.
					int roomY = (int)(long)dictionary[ "y"];
					int roomW = (int)(long)dictionary[ "width"];
					int roomH = (int)(long)dictionary[ "height"];
					// グループに所属するストック部屋を取得
					StageDataManager.RoomData selRoom = selectRoom( ref roomGroupList, roomW, roomH);
					// A stock room gets the next free room number. Its lots counts come from the
					// room record, not from counting its cells.
					sdm.DecodeTmx( selRoom.tmxFileName);
					StageDataManager.TmxData tmxRoomData = sdm.tmxDataDict[ selRoom.tmxFileName];
					rmm.maxRoomNo++;
					MapManager.LotsCount lotsCount = new MapManager.LotsCount();
					lotsCount.enemy = selRoom.enemyLotsCount;
					lotsCount.item = selRoom.itemLotsCount;
					lotsCount.trap = selRoom.trapLotsCount;
					rmm.roomLotsCountDict.Add( rmm.maxRoomNo, lotsCount);
					if( !rmm.roomDict.ContainsKey( rmm.maxRoomNo)) {
						rmm.roomDict.Add( rmm.maxRoomNo, new RogueLib.MAP.ROOM.DATA());
					}
					rmm.roomDict[ rmm.maxRoomNo].eventCommand = selRoom.eventCommand;
					// idx is reused to walk the stock room's own row-major list, and each cell (x,
					// y) of that room is written at (roomX + x, roomY + y) in the map.
					idx = 0;
					// ある程度上のほうで生成してTMXと対応しているとはいえ、
					// マップ生成はもっと厳密でないといけない。
					for( int y = 0; y < tmxRoomData.height; y++) {
						for( int x = 0; x < tmxRoomData.width; x++) {
							bool isBaseMapChipReplace;
							// Stock cells with mapchipBase 0 leave the map cell as the driver TMX
							// set it.
							if( tmxRoomData.mapChipDataList[ idx].mapchipBase != 0) {
								isBaseMapChipReplace = true;
								// 配置可能マス
								if( tmxRoomData.mapChipDataList[ idx].floortype != 1 &&
								    tmxRoomData.mapChipDataList[ idx].floortype != (int)enSWITCH_DATA.ATTR.OBSTACLE
									) {
									// Unlike the driver pass, floortype 5 counts as placeable
									// here, so it gets floorBit 1 and the walk bit.
									if( tmxRoomData.mapChipDataList[ idx].floortype == (int)enSWITCH_DATA.ATTR.ROOM_HALL) {
										// 通路部屋No
										rmm.mapArray[ roomX + x, roomY + y].floorBit = 2;
									} else {
										// 部屋マス
										rmm.mapArray[ roomX + x, roomY + y].floorBit = 1;
										rmm.mapArray[ roomX + x, roomY + y].isWalkBit = 1;
										if( tmxRoomData.mapChipDataList[ idx].floortype == (int)enSWITCH_DATA.ATTR.ROOM_COREDOOR) {
											// コアドア部分はスラ不可
											mapTempArray[ roomX + x, roomY + y].isSlantProtection = true;
										}
									}
									// 部屋No
									rmm.mapArray[ roomX + x, roomY + y].roomNo = (byte)rmm.maxRoomNo;
									// 強制部屋探索
									if( ( tmxRoomData.mapChipDataList[ idx].startgoal & (int)enSWITCH_DATA.STARTGOAL.START_MASK) != 0 && isForcedSearch) {
										// Start marks in a stock room become start points only
										// under isForcedSearch, but they are always added as
										// teleport points below.
										rmm.startPointList.Add( new RogueLib.POINT( roomX + x, roomY + y));
									}
									// テレポートポイント
									if( ( tmxRoomData.mapChipDataList[ idx].startgoal & (int)enSWITCH_DATA.STARTGOAL.START_MASK) != 0) {
										rmm.teleportPointList.Add( new RogueLib.POINT( roomX + x, roomY + y));
									}
									if( ( tmxRoomData.mapChipDataList[ idx].startgoal & (int)enSWITCH_DATA.STARTGOAL.GOAL_MASK) != 0) {
										POINTINT pointInt = new POINTINT();
										pointInt.Set( roomX + x, roomY + y);
										pointInt.Value = ( tmxRoomData.mapChipDataList[ idx].startgoal & (int)enSWITCH_DATA.STARTGOAL.GOAL_MASK) >> 4;
										rmm.goalPointList.Add( pointInt);
									}
									// テレポート出現判定
									if( ( tmxRoomData.mapChipDataList[ idx].control & (int)enSWITCH_DATA.CONTROL.NO_TELEPORT) != 0) {
										rmm.mapArray[ roomX + x, roomY + y].isTeleportBit = 0;
									}
									if( ( tmxRoomData.mapChipDataList[ idx].control & (int)enSWITCH_DATA.CONTROL.DIRECITON_MASK) != 0) {
										byte direction = (byte)( tmxRoomData.mapChipDataList[ idx].control & (int)enSWITCH_DATA.CONTROL.DIRECITON_MASK);
										switch( direction) {
										case (int)enSWITCH_DATA.DIRECTION.WEST: rmm.mapArray[ roomX + x, roomY + y].enemyDirection = DIRECTION.WEST; break;
										case (int)enSWITCH_DATA.DIRECTION.EAST: rmm.mapArray[ roomX + x, roomY + y].enemyDirection = DIRECTION.EAST; break;
										case (int)enSWITCH_DATA.DIRECTION.NORTH: rmm.mapArray[ roomX + x, roomY + y].enemyDirection = DIRECTION.NORTH; break;
										case (int)enSWITCH_DATA.DIRECTION.SOUTH: rmm.mapArray[ roomX + x, roomY + y].enemyDirection = DIRECTION.SOUTH; break;
										case (int)enSWITCH_DATA.DIRECTION.NORTHWEST: rmm.mapArray[ roomX + x, roomY + y].enemyDirection = DIRECTION.NORTHWEST; break;
										case (int)enSWITCH_DATA.DIRECTION.NORTHEAST: rmm.mapArray[ roomX + x, roomY + y].enemyDirection = DIRECTION.NORTHEAST; break;
										case (int)enSWITCH_DATA.DIRECTION.SOUTHWEST: rmm.mapArray[ roomX + x, roomY + y].enemyDirection = DIRECTION.SOUTHWEST; break;
										case (int)enSWITCH_DATA.DIRECTION.SOUTHEAST: rmm.mapArray[ roomX + x, roomY + y].enemyDirection = DIRECTION.SOUTHEAST; break;
										}
									}
									// Stock rooms can set only the plain monster-house mark; the
									// boss value 2 is never set on this path.
									if( ( tmxRoomData.mapChipDataList[ idx].specialtype & (int)enSWITCH_DATA.SPECIALTYPE.MONSTER_HOUSE) != 0) {
										// モンスターハウス
										mapTempArray[ roomX + x, roomY + y].monsterHouse = 1;
									}
									// 部屋割付部屋の部屋抽選マテリアルリスト
									// 部屋IDは関係なく、部屋内のマス位置はランダム抽選するため、どこに現れても同じ
									if( tmxRoomData.mapChipDataList[ idx].enemyType != 0) {
										POINTINT pointInt = new POINTINT();
										pointInt.Set( roomX + x, roomY + y);
										pointInt.Value = tmxRoomData.mapChipDataList[ idx].enemyType;
										if( !rmm.enemyPointDictList.ContainsKey( rmm.maxRoomNo)) {
											rmm.enemyPointDictList.Add( rmm.maxRoomNo, new List<POINTINT>());
										}
										rmm.enemyPointDictList[ rmm.maxRoomNo].Add( pointInt);
									}
									if( tmxRoomData.mapChipDataList[ idx].trapType != 0) {
										POINTINT pointInt = new POINTINT();
										pointInt.Set( roomX + x, roomY + y);
										pointInt.Value = tmxRoomData.mapChipDataList[ idx].trapType;
										if( !rmm.trapPointDictList.ContainsKey( rmm.maxRoomNo)) {
											rmm.trapPointDictList.Add( rmm.maxRoomNo, new List<POINTINT>());
										}
										rmm.trapPointDictList[ rmm.maxRoomNo].Add( pointInt);
									}
									if( tmxRoomData.mapChipDataList[ idx].itemType != 0) {
										POINTINT pointInt = new POINTINT();
										pointInt.Set( roomX + x, roomY + y);
										pointInt.Value = tmxRoomData.mapChipDataList[ idx].itemType;
										if( !rmm.itemPointDictList.ContainsKey( rmm.maxRoomNo)) {
											rmm.itemPointDictList.Add( rmm.maxRoomNo, new List<POINTINT>());
										}
										rmm.itemPointDictList[ rmm.maxRoomNo].Add( pointInt);
									}
									if( tmxRoomData.mapChipDataList[ idx].eventCommand != string.Empty) {
										POINTSTRING pointString = new POINTSTRING();
										pointString.Set( roomX + x, roomY + y);
										pointString.Value = tmxRoomData.mapChipDataList[ idx].eventCommand;
										if( !rmm.eventPointDictList.ContainsKey( rmm.maxRoomNo)) {
											rmm.eventPointDictList.Add( rmm.maxRoomNo, new List<POINTSTRING>());
										}
										rmm.eventPointDictList[ rmm.maxRoomNo].Add( pointString);
									}
									rmm.roomDict[ rmm.maxRoomNo].position.Add( new RogueLib.POINT( roomX + x, roomY + y));
								} else {
									// 障害物マスや継ぎ目部分には、部屋Noを書き込む。無ければ破壊不可ドアに入り口を閉じられる。
									if( rmm.mapArray[ roomX + x, roomY + y].isDoorBit == 0) {
										// Non-placeable stock cells that do not land on a driver
										// door become blocking floorBit 16. They join the room
										// only if their own roomId is non-zero.
										if( tmxRoomData.mapChipDataList[ idx].roomId != 0) {
											rmm.mapArray[ roomX + x, roomY + y].roomNo = (byte)rmm.maxRoomNo;
											rmm.roomDict[ rmm.maxRoomNo].position.Add( new RogueLib.POINT( roomX + x, roomY + y));
										}
										rmm.mapArray[ roomX + x, roomY + y].floorBit = 16;
										if( tmxRoomData.mapChipDataList[ idx].floortype == (int)enSWITCH_DATA.ATTR.OBSTACLE) {
											mapTempArray[ roomX + x, roomY + y].isObstacles = true;
										}
									} else {
										// A non-placeable stock cell that lands on a driver door
										// is opened into walkable floor with a random chip. It is
										// fixed so its chip is kept, and its own base and back
										// chips are not applied.
										mapTempArray[ roomX + x, roomY + y].isMapChipFix = true;
										rmm.mapArray[ roomX + x, roomY + y].floorBit = 1;
										rmm.mapArray[ roomX + x, roomY + y].isWalkBit = 1;
										rmm.mapArray[ roomX + x, roomY + y].baseMapChipId = baseGetMapChipNo( 1, ref mNoData.randomChipNoDataDict);
										isBaseMapChipReplace = false;
										// Unfixing the eight neighbours makes WriteMapchipId
										// recompute their walls, taking into account the floor
										// that was just opened at this seam.
										mapTempArray[ roomX + x - 1, roomY + y - 1].isMapChipFix = false;
										mapTempArray[ roomX + x, roomY + y - 1].isMapChipFix = false;
										mapTempArray[ roomX + x + 1, roomY + y - 1].isMapChipFix = false;
										mapTempArray[ roomX + x - 1, roomY + y].isMapChipFix = false;
										mapTempArray[ roomX + x + 1, roomY + y].isMapChipFix = false;
										mapTempArray[ roomX + x - 1, roomY + y + 1].isMapChipFix = false;
										mapTempArray[ roomX + x, roomY + y + 1].isMapChipFix = false;
										mapTempArray[ roomX + x + 1, roomY + y + 1].isMapChipFix = false;
									}
								}
								// 基本チップＩＤ
								if( isBaseMapChipReplace) {
									// The base chip goes through the palette draw, and the back
									// chip is copied only when it is non-zero.
									rmm.mapArray[ roomX + x, roomY + y].baseMapChipId = baseGetMapChipNo( tmxRoomData.mapChipDataList[ idx].mapchipBase, ref mNoData.randomChipNoDataDict);
									// BACK背面チップＩＤ
									if( tmxRoomData.mapChipDataList[ idx].mapchipBack != 0) {
										rmm.mapArray[ roomX + x, roomY + y].backMapChipId = tmxRoomData.mapChipDataList[ idx].mapchipBack;
									}
								}
								// BACK_FRONT背面前面チップＩＤ
								if( tmxRoomData.mapChipDataList[ idx].mapchipBackFront != 0) {
									// The back-front and front layers apply even to door-seam
									// cells, because they sit outside the isBaseMapChipReplace
									// check.
									rmm.mapArray[ roomX + x, roomY + y].backFrontMapChipId = tmxRoomData.mapChipDataList[ idx].mapchipBackFront;
								}
								// FRONT前面チップＩＤ
								if( tmxRoomData.mapChipDataList[ idx].mapchipFront != 0) {
									rmm.mapArray[ roomX + x, roomY + y].frontMapChipId = tmxRoomData.mapChipDataList[ idx].mapchipFront;
								}
							}
							idx++;
						}
					}
					break;
				}
			}

			// かべ読み込み
			WriteMapchipId();
			// Reaching here means WriteMapchipId has filled the walls and room masks. The scratch
			// obstacle and slant flags are still only in mapTempArray until CopyTempData runs.
			return true;
		}
		#endregion
	}
}
