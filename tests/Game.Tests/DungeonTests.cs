using System.IO;
using System.Linq;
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

	static RogueEngine StartDungeon(int seed)
	{
		string cache = Path.Combine(Path.GetTempPath(), "dungeon-tests");
		if (Directory.Exists(cache)) Directory.Delete(cache, true);
		Application.persistentDataPath = cache;	// nothing downloaded: the shipped copies are read
		Host.RegisterScene("03_Game", () => {
			new GameObject("ExcelDataManager").AddComponent<ExcelDataManager>();
			new GameObject("StageDataManager").AddComponent<StageDataManager>();
			new GameObject("ScriptMachine").AddComponent<ScriptMachine>();
			var go = new GameObject("GameManager");
			go.AddComponent<RogueDataManager>();
			go.AddComponent<CommandQueueManager>();
			engine = go.AddComponent<RogueEngine>();
			foreach (var type in new[] { typeof(UIController), typeof(GameEffectCreator), typeof(PlayerDispManager), typeof(MapChipManager), typeof(GuideGridManager), typeof(ItemMenuManager), typeof(KillBonusManager), typeof(BraveChainGuage) })
				new GameObject(type.Name).AddComponent(type);
		});
		Application.LoadLevel("03_Game");
		Host.RunFrame();
		bool tables = false, stages = false;
		ExcelDataManager.Instance.BindDataAsync(() => tables = true);
		StageDataManager.Instance.BindDataAsync(() => stages = true);
		for (int i = 0; i < 20 && !(tables && stages && engine.playerManager != null); i++) Host.RunFrame();
		Assert.True(StageDataManager.Instance.isBinded);
		engine.ResetGame();
		engine.ResetDungeon();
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
		Assert.Equal(2, map.mapArray.Cast<RogueLib.MAP.FLOOR>().Count(c => c.itemNo != 0));
		Assert.Equal(1, map.mapArray.Cast<RogueLib.MAP.FLOOR>().Count(c => c.trapExcelId == 1));
		Assert.Equal(2, map.NextStageId);
	}
}
