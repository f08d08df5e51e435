/*
 * Builds a small stage in JSON (a 42 x 68 floor with one 5 x 5 room, a start cell and a 3 x 3
 * random-room slot at (20, 20) filled from two templates) and binds it into a StageDataManager
 * beside a RogueDataManager and MapManager on one "rogue" object. Generate seeds the random
 * source, resets the map and loads stage 1 before each MapTypeA generation, then flattens every
 * cell's floorBit and roomNo into a string, so two stages compare as strings. Each test builds its
 * own world, and Dispose removes it.
 */
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using RogueLib;
using RogueLib.MAP.Generator;
using UnityEngine;
using Xunit;

public class StageTests : System.IDisposable
{
	// the test's managers go with it, so that the next test makes its own
	public void Dispose()
	{
		// Object.Destroy is deferred to the end of the frame, so a frame is run to finish it.
		Object.Destroy(GameObject.Find("rogue"));
		Host.RunFrame();
	}

	// 42 x 68 layer with value v in the w x h block at (x, y), 0 elsewhere
	static JArray Layer(int x, int y, int w, int h, int v, int width = 42, int height = 68)
	{
		// Cell i sits at column i % width and row i / width; with width 42, i = 944 is column 20,
		// row 22.
		return new JArray(Enumerable.Range(0, width * height).Select(i => (i % width >= x && i % width < x + w && i / width >= y && i / width < y + h) ? v : 0));
	}

	static JObject Room(int obstacle)
	{
		var floortype = Layer(0, 0, 3, 3, 0, 3, 3);
		// Index 4 is the middle cell (row 1, column 1), so roomB differs from roomA only by an
		// obstacle there.
		floortype[4] = obstacle;
		return new JObject { ["width"] = 3, ["height"] = 3, ["mapchipBase"] = Layer(0, 0, 3, 3, 1, 3, 3), ["floortype"] = floortype };
	}

	static JObject StageData()
	{
		// idxValue places the random room of group 1, which both roomA and roomB belong to; that
		// room is the seed-dependent part of the stage.
		var floor = new JObject { ["width"] = 42, ["height"] = 68, ["mapchipBase"] = Layer(5, 5, 5, 5, 1), ["roomId"] = Layer(5, 5, 5, 5, 1), ["startgoal"] = Layer(6, 6, 1, 1, 1),
			["idxValue"] = new JArray("{\"type\":\"random\",\"x\":20,\"y\":20,\"width\":3,\"height\":3}") };
		// nextStageParam 2 is what the stairs' goal command must point to in
		// TheStairsLeadToTheNextStage.
		return new JObject {
			["Areas"] = new JArray(new JObject { ["areaId"] = 1 }),
			["Dungeons"] = new JArray(new JObject { ["id"] = 1, ["areaId"] = 1, ["startStageId"] = 1, ["maxStage"] = 1 }),
			["Stages"] = new JArray(new JObject { ["stageId"] = 1, ["dungeonId"] = 1, ["driverName"] = "MapTypeA", ["driverParam"] = "floor", ["baseName"] = "base",
				["randomRoomGroupParam"] = "1", ["mapchipName"] = "mc", ["animationName"] = "", ["nextStageParam"] = "2" }),
			["Rooms"] = new JArray(new JObject { ["groupId"] = 1, ["width"] = 3, ["height"] = 3, ["tmxFileName"] = "roomA" },
				new JObject { ["groupId"] = 1, ["width"] = 3, ["height"] = 3, ["tmxFileName"] = "roomB" }),
			["EnemySets"] = new JObject(),
			["Mapchips"] = new JObject { ["mc"] = new JObject() },
			["Animations"] = new JObject(), ["EventAnimations"] = new JObject(),
			["Tmx"] = new JObject { ["base"] = new JObject { ["width"] = 42, ["height"] = 68, ["mapchipBase"] = Layer(0, 0, 42, 68, 1), ["floortype"] = Layer(0, 0, 42, 68, 1) },
				["floor"] = floor, ["roomA"] = Room(0), ["roomB"] = Room((int)enSWITCH_DATA.ATTR.OBSTACLE) },
		};
	}

	static string Generate(MapManager map, int seed)
	{
		// Seeding before Reset and the stage load makes the whole generation run from this seed.
		RogueDataManager.Instance.InitializeRandom(seed);
		map.Reset();
		Assert.True(map.LoadExcelStage(1));
		new MapTypeA().GenerateMap();
		var sb = new StringBuilder();
		// A 2D array is enumerated with its last index varying fastest, which gives one fixed
		// order for comparison.
		foreach (var cell in map.mapArray)
			sb.Append(cell.floorBit).Append(',').Append(cell.roomNo).Append(';');
		return sb.ToString();
	}

	static MapManager World(JObject data = null)
	{
		var go = new GameObject("rogue");
		go.AddComponent<RogueDataManager>();
		go.AddComponent<StageDataManager>().BindDataMain(data ?? StageData());
		return go.AddComponent<MapManager>();
	}

	[Fact]
	public void TheSameSeedGivesTheSameStage()
	{
		var map = World();

		var seeds = Enumerable.Range(1, 8).Select(s => Generate(map, s)).ToList();

		// Seed 1 again after seven other seeds: an equal string shows Reset carries nothing over
		// from earlier generations.
		Assert.Equal(seeds[0], Generate(map, 1));
		Assert.True(seeds.Distinct().Count() > 1);	// the random room does depend on the seed
	}

	[Fact]
	public void TheStairsLeadToTheNextStage()
	{
		var map = World();
		Generate(map, 3);

		new RogueLib.MAP.Spawn.Goals().generate();

		// mapArray is two-dimensional, so Cast gives LINQ a flat sequence of cells.
		var goals = map.mapArray.Cast<RogueLib.MAP.FLOOR>().Where(c => !string.IsNullOrEmpty(c.goalCommand)).ToList();
		Assert.Single(goals);
		Assert.Equal("{\"type\":\"stairs\",\"stageId\":2}", goals[0].goalCommand);
		Assert.NotEqual(0, goals[0].roomNo);
	}

	[Fact]
	public void AWallNextToAnOpenedDoorIsDrawnByTheRoomCellsAroundIt()
	{
		var data = StageData();
		var floor = (JObject)data["Tmx"]["floor"];
		// 22 * 42 + 20 = 944 is cell (20, 22), the random room's lower-left cell.
		floor["mapchipBase"][22 * 42 + 20] = 1;
		floor["floortype"] = Layer(20, 22, 1, 1, 1);
		floor["attribute"] = Layer(20, 22, 1, 1, (int)enSWITCH_DATA.ATTR.DOOR);	// a door into the random room's lower-left wall
		// the random room at (20, 20): walls but its top and right middles, so the middle wall touches room on its top, right and lower-left (the door)
		var room = new JObject { ["width"] = 3, ["height"] = 3, ["mapchipBase"] = Layer(0, 0, 3, 3, 1, 3, 3), ["floortype"] = new JArray(1, 0, 1, 1, 1, 0, 1, 1, 1) };
		data["Tmx"]["roomA"] = room;
		data["Tmx"]["roomB"] = room.DeepClone();
		// 48 chip ids from 1000 upward, so MAPCHIP value n picks id 1000 + n.
		data["Mapchips"]["mc"]["mapChipNoDataList"] = new JArray(Enumerable.Range(1000, 48));
		var map = World(data);

		Generate(map, 1);

		// (21, 21) is the middle cell of the 3 x 3 room at (20, 20).
		Assert.Equal(1000 + (int)MAPCHIP.P_LB_L_RT, map.mapArray[21, 21].backMapChipId);
	}
}
