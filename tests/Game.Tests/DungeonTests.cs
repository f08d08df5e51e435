using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using RogueLib;
using RogueLib.STRUCT;
using UnityEngine;
using Xunit;

// A dungeon run on the tables and stage data shipped in src/StreamingAssets, in a scene named as the game's.
public class DungeonTests : System.IDisposable
{
	static RogueEngine engine;

	// the managers kept across scenes go with the test, so that the next test makes its own
	public void Dispose()
	{
		foreach (var name in new[] { "ExcelDataManager", "StageDataManager", "ScriptMachine" })
			Object.Destroy(GameObject.Find(name));
		Host.RegisterScene("test_empty", () => { });
		Application.LoadLevel("test_empty");
		Host.RunFrame();
	}

	// the game scene with its data bound and the run reset, as GameManager.Start leaves it, with no save
	static RogueEngine LoadGame()
	{
		string cache = Path.Combine(Path.GetTempPath(), "dungeon-tests-" + System.Environment.ProcessId);	// not another test run's
		if (Directory.Exists(cache)) Directory.Delete(cache, true);
		Application.persistentDataPath = cache;	// nothing downloaded: the shipped copies are read
		if (StringManager.Instance == null)
			new GameObject("StringManager").AddComponent<StringManager>();	// kept from the boot scene: the messages specials show
		Scenes.Register();	// the program's prefabs, as its start registers them (a blank one loaded here would be kept for later tests)
		Host.RegisterScene("03_Game", () => {
			new GameObject("ExcelDataManager").AddComponent<ExcelDataManager>();
			new GameObject("StageDataManager").AddComponent<StageDataManager>();
			new GameObject("ScriptMachine").AddComponent<ScriptMachine>();
			var go = new GameObject("GameManager");
			go.AddComponent<RogueDataManager>();
			go.AddComponent<CommandQueueManager>();
			engine = go.AddComponent<RogueEngine>();
			foreach (var type in new[] { typeof(UIController), typeof(InputManager), typeof(GameEffectCreator), typeof(PlayerDispManager), typeof(MapChipManager), typeof(GuideGridManager), typeof(ItemMenuManager), typeof(KillBonusManager), typeof(BraveChainGuage) })
				new GameObject(type.Name).AddComponent(type);
		});
		Application.LoadLevel("03_Game");
		Host.RunFrame();
		bool tables = false, stages = false;
		ExcelDataManager.Instance.BindDataAsync(() => tables = true);
		StageDataManager.Instance.BindDataAsync(() => stages = true);
		BehindTheCheck.RunUntil(() => tables && stages && engine.playerManager != null);
		Assert.True(StageDataManager.Instance.isBinded);
		// the user's one equipped fang, from the master tables the server serves; the user outlives the tests, as it outlives scenes
		new GameObject("masters").AddComponent<MasterDataManager>().Bind(JToken.Parse(File.ReadAllText(Path.Combine(Application.dataPath, "../stubs/Server/data/download/masters.json"))));
		UserData.Instance.EquipFangs = new[] { MonsterFang.GetDummyMonsterFang(11001), null, null };
		engine.ResetGame();
		engine.ResetDungeon();
		return engine;
	}

	static RogueEngine StartDungeon(int seed)
	{
		var engine = LoadGame();
		Assert.True(engine.CreateStage(new STAGE { dungeonId = 1, stageId = 1, seed = seed }));
		engine.StartStage();
		return engine;
	}

	[Fact]
	public void TheShippedDungeonPlacesItsEnemiesItemsTrapsAndStairs()
	{
		var engine = StartDungeon(5);
		var map = MapManager.Instance;

		Assert.Equal(2, engine.enemyManager.enemyClasses.Count(e => !e.IsDead));
		Assert.Equal(5, map.mapArray.Cast<RogueLib.MAP.FLOOR>().Count(c => c.itemNo != 0));	// the sword, herb, stone, arrows and staff
		Assert.Equal(1, map.mapArray.Cast<RogueLib.MAP.FLOOR>().Count(c => c.trapExcelId == 1));
		Assert.Equal(2, map.NextStageId);
	}

	// frames as GameManager runs them (the engine's turn loop, then the player loop) until the turn is played: the
	// engine waits for the player's next decision (no key left to play, no delayed event running), an event (the
	// stairs' question) or the game over
	static void Play(RogueEngine engine)
	{
		var clock = System.Diagnostics.Stopwatch.StartNew();
		do {
			engine.UpdateFrame();
			Host.RunFrame();
		} while (!Played(engine) && clock.Elapsed.TotalSeconds < 20);
	}

	static bool Played(RogueEngine engine)
	{
		if (engine.phase == PHASE.EVENT_WAIT || engine.phase == PHASE.GAMEOVER) return true;
		return engine.phase == PHASE.PLAYER_ACTION_DECISION && !InputManager.Instance.IsEmurateing() && !MapManager.Instance.ExecDelayEvent;
	}

	static int Distance(POINT a, POINT b)
	{
		return System.Math.Max(System.Math.Abs(a.x - b.x), System.Math.Abs(a.y - b.y));
	}

	// steps toward the target, striking down an enemy that stands in the way
	static void WalkTo(RogueEngine engine, POINT target)
	{
		var player = engine.playerManager.playerClass;
		for (int turn = 0; turn < 40 && !player.position.Equals(target.x, target.y); turn++) {
			int dx = System.Math.Sign(target.x - player.position.x), dy = System.Math.Sign(target.y - player.position.y);
			var next = new POINT(player.position.x + dx, player.position.y + dy);
			if (MapManager.Instance.mapArray[next.x, next.y].enemyNo != 0)
				engine.PlayerAutoAttack(DirectionHelper.CalcHeadToward(player.position, next));
			else
				engine.PlayerAutoMoveRelative(dx, dy);
			Play(engine);
		}
		Assert.Equal(target, player.position);
	}

	// what the stairs dialog's button sets going (GameManager.StairDown, then floorReset): 0 when the dungeon is cleared
	static int TakeStairs(RogueEngine engine)
	{
		engine.GoalForDungeonClear();
		engine.UpdateNextStage();
		if (engine.Stage.stageId == 0)
			return 0;
		engine.GoalForStageClear();
		Assert.True(engine.StageLoad(engine.Stage.stageId));
		int stageId = engine.Stage.stageId;
		Assert.True(engine.CreateStage(new STAGE { dungeonId = 1, stageId = stageId, seed = engine.GetStageSeed(stageId) }));
		engine.StartStage();
		Play(engine);
		return stageId;
	}

	[Fact]
	public void TheStairsLeadToTheSecondFloorAndTheSecondFloorsToTheClear()
	{
		var engine = StartDungeon(5);
		Play(engine);

		WalkTo(engine, new POINT(11, 11));

		Assert.Equal(PHASE.EVENT_WAIT, engine.phase);	// the stairs dialog is up
		Assert.Equal(2, TakeStairs(engine));
		Assert.Equal(2, engine.GetFloorNo());
		Assert.Equal(new POINT(6, 6), engine.playerManager.playerClass.position);
		Assert.Equal(2, engine.enemyManager.enemyClasses.Single(e => !e.IsDead).excelId);	// the second floor's bat
		WalkTo(engine, new POINT(11, 11));
		Assert.Equal(0, TakeStairs(engine));
	}

	[Fact]
	public void ThePlayerMovesTheRatComesNearerAndThePlayerStrikesItDown()
	{
		var engine = StartDungeon(5);
		var player = engine.playerManager.playerClass;
		var rat = engine.enemyManager.enemyClasses.First(e => !e.IsDead && e.excelId == 1);
		Play(engine);
		int before = Distance(rat.position, new POINT(6, 7));

		engine.PlayerAutoMoveRelative(0, 1);
		Play(engine);

		Assert.Equal(new POINT(6, 7), player.position);
		Assert.Equal(before - 1, Distance(rat.position, player.position));	// the rat came a step nearer
		for (int turn = 0; turn < 5 && !rat.IsDead; turn++) {
			engine.PlayerAutoAttack(DirectionHelper.CalcHeadToward(player.position, rat.position));	// a swing at the air passes the turn
			Play(engine);
		}

		Assert.True(rat.IsDead);	// struck down with the equipped fang
	}

	[Fact]
	public void AHerbIsPickedUpByWalkingOnItAndEatenToHeal()
	{
		var engine = StartDungeon(5);
		var player = engine.playerManager.playerClass;
		Play(engine);
		engine.PlayerAutoMoveRelative(0, 1);
		Play(engine);
		engine.PlayerAutoMoveRelative(0, 1);	// onto the herb at (6, 8)
		Play(engine);

		Assert.Equal(0, MapManager.Instance.mapArray[6, 8].itemNo);
		Assert.Equal(3, player.bag[0].excelId);
		player.hitPoint = 50;
		engine.ItemUse(player.bag[0].itemNo);
		Play(engine);

		Assert.Equal(80, player.hitPoint);	// the herb's 30
		Assert.Equal(0, player.bag[0].excelId);
	}

	[Fact]
	public void AHiddenLandMineSteppedOnFiresAndShows()
	{
		var engine = StartDungeon(5);
		var player = engine.playerManager.playerClass;
		Play(engine);
		int hp = player.hitPoint;

		engine.PlayerAutoMoveRelative(-1, 0);	// onto the hidden land mine at (5, 6)
		Play(engine);

		Assert.Equal(new POINT(5, 6), player.position);
		Assert.InRange(player.hitPoint, 1, hp / 2);
		Assert.Equal(1, MapManager.Instance.mapArray[5, 6].isViewTrapBit);	// found now
	}

	[Fact]
	public void ThePlayerStruckDownEndsTheRunInGameOver()
	{
		var engine = StartDungeon(5);
		var player = engine.playerManager.playerClass;
		Play(engine);
		player.hitPoint = 1;

		for (int turn = 0; turn < 20 && !player.IsDead; turn++) {
			engine.PlayerAutoAttack(DIRECTION.WEST);	// swings at the air while the enemies come
			Play(engine);
		}

		Assert.True(player.IsDead);
		Assert.Equal(PHASE.GAMEOVER, engine.phase);
	}

	// the direction pad with the turn button held (1 north, 2 south, 4 west, 8 east): the player turns without a step
	static void Face(RogueEngine engine, int pad)
	{
		InputManager.Instance.AddEmurate(0x800 | pad);
		Play(engine);
	}

	// a floor of the shipped dungeon with the items an event gives, as ScriptMachine's ItemAdd gives them
	static RogueEngine StartWith(params string[] itemCodes)
	{
		var engine = StartDungeon(5);
		Play(engine);
		foreach (var code in itemCodes)
			engine.ItemAdd(code);
		return engine;
	}

	static ExcelItems.Item FloorItem(int x, int y)
	{
		var item = MapManager.Instance.getItemData(x, y);
		return item == null ? null : ExcelDataManager.Instance.GetItemData(item.excelId);
	}

	[Fact]
	public void AThrownStoneStrikesTheRatInItsLineAndOneThrownAtTheWallLandsBeforeIt()
	{
		var engine = StartWith("STONE", "STONE");
		var player = engine.playerManager.playerClass;
		var rat = engine.enemyManager.enemyClasses.First(e => !e.IsDead && e.excelId == 1);
		Face(engine, 8);	// the rat at (10, 6)

		engine.ItemThrow(1);
		Play(engine);

		Assert.True(rat.IsDead);
		Assert.Equal(0, player.bag[0].excelId);
		Assert.Single(MapManager.Instance.itemDict.Values, i => i.excelId == 4);	// spent on the rat: the one left is the floor's at (5, 7)
		Face(engine, 1);
		engine.ItemThrow(2);
		Play(engine);

		Assert.Equal("STONE", FloorItem(6, 5).itemCode);	// by the north wall
		Assert.Equal(0, player.bag[1].excelId);
	}

	[Fact]
	public void AnArrowShotStrikesTheRatAndUsesOneArrow()
	{
		var engine = StartWith("B01", "B01");
		var player = engine.playerManager.playerClass;
		var rat = engine.enemyManager.enemyClasses.First(e => !e.IsDead && e.excelId == 1);
		Face(engine, 8);

		engine.ItemShot(-1);	// the shot button
		Play(engine);

		Assert.True(rat.IsDead);
		Assert.Equal(1, player.arrow);
	}

	[Fact]
	public void ASwungStaffStrikesTheRatInItsLineAndSpendsACharge()
	{
		var engine = StartWith("STAFF");
		var player = engine.playerManager.playerClass;
		var rat = engine.enemyManager.enemyClasses.First(e => !e.IsDead && e.excelId == 1);
		Face(engine, 8);

		engine.ItemSwing(1);
		Play(engine);

		Assert.Equal(6 - 4, rat.hitPoint);	// the staff's bolt of 4
		Assert.Equal(2, player.bag[0].durability);
	}

	// a hit that may not kill outright (an attack special's not_dead, a blast between enemies; the shipped data has neither)
	[Fact]
	public void AHitThatMayNotKillTakesItsDamageAndLeavesTheRatAtLeastOneHP()
	{
		var engine = StartDungeon(5);
		var player = engine.playerManager.playerClass;
		var rat = engine.enemyManager.enemyClasses.First(e => !e.IsDead && e.excelId == 1);
		Play(engine);

		rat.AddDamage(player, new DamageInfo(2) { InstantDeathFlag = false });
		Assert.Equal(6 - 2, rat.hitPoint);
		rat.AddDamage(player, new DamageInfo(10) { InstantDeathFlag = false });
		Assert.Equal(1, rat.hitPoint);
	}

	[Fact]
	public void ADroppedItemLiesUnderThePlayerAndLeavesTheBag()
	{
		var engine = StartWith("STONE");
		var player = engine.playerManager.playerClass;

		engine.ItemDrop(1);
		Play(engine);

		Assert.Equal("STONE", FloorItem(6, 6).itemCode);
		Assert.Equal(0, player.bag[0].excelId);
		engine.PlayerAutoMoveRelative(0, 1);	// the player acts again
		Play(engine);
		Assert.Equal(new POINT(6, 7), player.position);
	}

	[Fact]
	public void AScrollOfSleepPutsTheRoomsEnemiesToSleepAndAScrollOfMapShowsTheHiddenMine()
	{
		var engine = StartWith("SLEEPSCROLL", "MAPSCROLL");
		var enemies = engine.enemyManager.enemyClasses.Where(e => e != null && !e.IsDead).ToList();
		var positions = enemies.Select(e => e.position.ToString()).ToList();

		engine.ItemUse(1);
		Play(engine);
		engine.ItemUse(2);
		Play(engine);

		Assert.All(enemies, e => Assert.True(e.IsDeepSleep));
		Assert.Equal(positions, enemies.Select(e => e.position.ToString()));	// they slept through both turns
		Assert.Equal(1, MapManager.Instance.mapArray[5, 6].isViewTrapBit);	// the hidden land mine shows
		Assert.Equal(new[] { 0, 0 }, engine.playerManager.playerClass.bag.Take(2).Select(b => b.excelId));
	}
}
