/*
 * Loads the stage tables from StageDatas.bdat through the ExcelDataBinder base. Areas, dungeons,
 * stages, rooms, enemy sets, map chips and animations are bound into lookup structures. TMX
 * layouts are kept as raw JSON and turned into TmxData only when DecodeTmx asks for a name. Each
 * bind clears that decoded cache so layouts are rebuilt from the new data. Generators read
 * Instance, so binding has to finish before they decode or look anything up.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Dungeon, area, stage, room, enemy-set, map-chip and animation tables, bound from
/// StageDatas.bdat like the Excel tables. Each TMX (a floor or room layout) is kept as read and
/// decoded into tmxDataDict when a generator asks for it.
/// </summary>
public class StageDataManager : ExcelDataBinder
{
	public class AreaData
	{
		public int areaId;
		public int areaNo;
		public string areaName;
		public string property;
		public string kind;
		public int exchangeId;
		public string infoUrl;
		public int stackItemId;
		public int requireStackItemId;	// 入るのに要る持ち物
		public int unlockStackItemId;	// 開放に使う持ち物と枚数、開放の分数
		public int unlockStackItemNum;
		public int unlockTime;
		/// <summary>
		/// Filled during binding with every dungeon whose areaId points at this area.
		/// </summary>
		public List<DungeonData> dungeons = new List<DungeonData>();
	}

	public class DungeonData
	{
		public int id;
		public int dungeonNo;
		public string description;
		public string property;
		public int stamina;
		public int startStageId;
		public int maxStage;
		public int nextDungeonId;
		public int goldRate;
		public int burstRate;
		public int stepRate;
		public int maxGold;
		public int maxExp;
		public AreaData area;
		public JArray mission_jobject = new JArray();
		/// <summary>
		/// mission_jobject and option_jobject start empty; whatever ToObject maps from the row
		/// replaces them.
		/// </summary>
		public JObject option_jobject = new JObject();

		public int GetStageMaxGold()
		{
			// Returns the table value directly; nothing depends on the stage.
			return maxGold;
		}

		public int GetStageMaxExp()
		{
			return maxExp;
		}
	}

	public class StageData
	{
		public int stageId;
		public int dungeonId;
		public int floorNo;
		public string stageTitle;
		public int enemySetId;
		public int maskType;
		public string driverName;
		public string driverParam;
		public string baseName;
		public bool isMultiBaseName;
		public string fixedRoomGroupParam;
		public string randomRoomGroupParam;
		/// <summary>
		/// Comma-separated stage ids, one per goal number; Goals.NextStage reads it.
		/// </summary>
		public string nextStageParam;
		public string mapchipName;
		public string textureName;
		public string animationName;
		public string bgmName;
		public string stepSoundName;
		public string seeds = string.Empty;	// 固定シード（, 区切りから一つ）。空なら毎回新しい
		public List<string> bgNameList = new List<string>();
	}

	public class RoomData
	{
		public int roomId;
		public int groupId;
		public int width;
		public int height;
		public byte direction;	// 出入口のある辺 0x1:北 0x2:南 0x4:東 0x8:西
		public string tmxFileName;
		public int enemyLotsCount;
		public int itemLotsCount;
		public int trapLotsCount;
		public string eventCommand;
	}

	// TMX の 1 マス
	public class TmxChipData
	{
		public int mapchipBase;
		public int mapchipBack;
		public int mapchipBackFront;
		public int mapchipFront;
		public int floortype;
		public int roomId;
		public int attribute;
		public int startgoal;
		public int control;
		public int specialtype;
		public int enemyType;
		public int itemType;
		public int trapType;
		public string eventCommand = string.Empty;
	}

	public class TmxData
	{
		public int width;
		public int height;
		/// <summary>
		/// One entry per cell, row by row, so cell (x, y) is at y × width + x.
		/// </summary>
		public List<TmxChipData> mapChipDataList = new List<TmxChipData>();
		/// <summary>
		/// Raw JSON strings; Objects reads the ones of type "object".
		/// </summary>
		public List<string> idxValueDataList = new List<string>();
	}

	public class MapchipNoData
	{
		public List<int> mapChipNoDataList = new List<int>();
		/// <summary>
		/// Keyed by chip number.
		/// </summary>
		public Dictionary<int, int[]> randomChipNoDataDict = new Dictionary<int, int[]>();
	}

	public class AnimationData
	{
		public Dictionary<int, int[]> animationChipDataDict = new Dictionary<int, int[]>();
	}

	private static StageDataManager instance;
	public static StageDataManager Instance { get { return instance; } }

	public Dictionary<int, AreaData> areaDataDict = new Dictionary<int, AreaData>();
	public List<AreaData> areas = new List<AreaData>();
	public Dictionary<int, DungeonData> dungeonDataDict = new Dictionary<int, DungeonData>();
	public Dictionary<int, StageData> stageDataDict = new Dictionary<int, StageData>();
	public List<RoomData> roomDataList = new List<RoomData>();
	public Dictionary<int, List<string>> enemySetDataDict = new Dictionary<int, List<string>>();
	public Dictionary<string, MapchipNoData> mapchipNoDataDict = new Dictionary<string, MapchipNoData>();
	public Dictionary<string, AnimationData> animationDataDict = new Dictionary<string, AnimationData>();
	public Dictionary<string, AnimationData> eventAnimationDataDict = new Dictionary<string, AnimationData>();
	public Dictionary<string, TmxData> tmxDataDict = new Dictionary<string, TmxData>();
	/// <summary>
	/// Raw TMX JSON by name, decoded on demand into tmxDataDict.
	/// </summary>
	private Dictionary<string, JObject> tmxSourceDict = new Dictionary<string, JObject>();

	public bool isBinded { get; private set; }

	void Awake()
	{
		// A second copy destroys itself, so the first one stays the instance and persists across
		// scenes.
		if (instance)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public YieldInstruction BindDataAsync(System.Action onResultAction = null)
	{
		// isBinded stays false until the coroutine has finished.
		isBinded = false;
		return StartCoroutine(BindDataAsyncMain(onResultAction));
	}

	private IEnumerator BindDataAsyncMain(System.Action onResultAction)
	{
		fileName = "StageDatas.bdat";
		StartCoroutine(BindAsyncStart());
		// The base coroutine is polled once per frame until it reports that binding has ended.
		while (IsEndBind == false) { yield return 0; }
		isBinded = IsBinded;
		// The callback runs whether or not binding succeeded; check isBinded to tell.
		if (onResultAction != null) { onResultAction(); }
	}

	public override void BindDataMain(JObject objectData)
	{
		// Sets the instance when binding runs before any instance has registered.
		instance = instance ?? this;
		areaDataDict.Clear();
		areas.Clear();
		foreach (JObject row in (JArray)objectData["Areas"])
		{
			var area = row.ToObject<AreaData>();
			areaDataDict[area.areaId] = area;
			areas.Add(area);
		}
		// Areas must be bound first. Each dungeon looks up its area by areaId, and a missing area
		// throws.
		dungeonDataDict.Clear();
		foreach (JObject row in (JArray)objectData["Dungeons"])
		{
			var dungeon = row.ToObject<DungeonData>();
			dungeon.area = areaDataDict[(int)row["areaId"]];
			// Dungeons are appended, and the area list was rebuilt above, so rebinding does not
			// duplicate them.
			dungeon.area.dungeons.Add(dungeon);
			dungeonDataDict[dungeon.id] = dungeon;
		}
		stageDataDict.Clear();
		foreach (JObject row in (JArray)objectData["Stages"])
		{
			var stage = row.ToObject<StageData>();
			stageDataDict[stage.stageId] = stage;
		}
		roomDataList = objectData["Rooms"].ToObject<List<RoomData>>();
		enemySetDataDict.Clear();
		foreach (var pair in (JObject)objectData["EnemySets"])
		{
			// 部屋レベルごとの敵セット（JSON 文字列）
			var sets = new List<string>();
			foreach (JToken set in (JArray)pair.Value)
				sets.Add(set.Type == JTokenType.String ? (string)set : set.ToString(Newtonsoft.Json.Formatting.None));
			// Keys must parse as integers, otherwise int.Parse throws.
			enemySetDataDict[int.Parse(pair.Key)] = sets;
		}
		mapchipNoDataDict = objectData["Mapchips"].ToObject<Dictionary<string, MapchipNoData>>();
		animationDataDict = objectData["Animations"].ToObject<Dictionary<string, AnimationData>>();
		eventAnimationDataDict = objectData["EventAnimations"].ToObject<Dictionary<string, AnimationData>>();
		tmxSourceDict = objectData["Tmx"].ToObject<Dictionary<string, JObject>>();
		// Decoded layouts from earlier data are dropped so DecodeTmx rebuilds them from the new
		// sources.
		ResetTmxBuffer();
	}

	/// <summary>
	/// Each layer of a TMX is an array of width * height numbers, row by row; a missing layer
	/// is all 0. "eventCommand" maps a cell index to its command.
	/// </summary>
	public void DecodeTmx(string name)
	{
		// Already-decoded names are skipped, so repeated calls cost nothing.
		if (tmxDataDict.ContainsKey(name))
			return;
		// A name missing from the sources throws.
		JObject src = tmxSourceDict[name];
		var tmx = new TmxData();
		tmx.width = (int)src["width"];
		tmx.height = (int)src["height"];
		for (int i = 0; i < tmx.width * tmx.height; i++)
		{
			var chip = new TmxChipData();
			chip.mapchipBase = Layer(src, "mapchipBase", i);
			chip.mapchipBack = Layer(src, "mapchipBack", i);
			chip.mapchipBackFront = Layer(src, "mapchipBackFront", i);
			chip.mapchipFront = Layer(src, "mapchipFront", i);
			chip.floortype = Layer(src, "floortype", i);
			chip.roomId = Layer(src, "roomId", i);
			chip.attribute = Layer(src, "attribute", i);
			chip.startgoal = Layer(src, "startgoal", i);
			chip.control = Layer(src, "control", i);
			chip.specialtype = Layer(src, "specialtype", i);
			chip.enemyType = Layer(src, "enemyType", i);
			chip.itemType = Layer(src, "itemType", i);
			chip.trapType = Layer(src, "trapType", i);
			// Commands are keyed by the cell index as a string, for example "130" for index 130.
			JToken command = src["eventCommand"] == null ? null : src["eventCommand"][i.ToString()];
			if (command != null)
				chip.eventCommand = (string)command;
			tmx.mapChipDataList.Add(chip);
		}
		if (src["idxValue"] != null)
			tmx.idxValueDataList = src["idxValue"].ToObject<List<string>>();
		tmxDataDict[name] = tmx;
	}

	private static int Layer(JObject src, string layer, int index)
	{
		JToken values = src[layer];
		// A missing layer reads as 0; an index past the array's end throws.
		return values == null ? 0 : (int)values[index];
	}

	public void ResetTmxBuffer()
	{
		// Only the decoded cache is cleared; the raw sources stay, so any name can be decoded
		// again.
		tmxDataDict.Clear();
	}
}
