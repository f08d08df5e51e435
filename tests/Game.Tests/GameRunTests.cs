using System.Linq;
using Newtonsoft.Json.Linq;
using RogueLib;
using RogueLib.STRUCT;
using UnityEngine;
using Xunit;

// 03_Game and 04_Result as the game enters them: behind the boot scene's check, the program's scene builders, the
// dungeon started on the server stand-in as the dungeon select starts it, then played by the screen's buttons.
public class GameRunTests : System.IDisposable
{
	public void Dispose() { BehindTheCheck.End(); }

	// 03_Game entered from home with dungeon 1 chosen, once the fairy's words at its start are closed
	internal static GameManager EnterDungeon()
	{
		BehindTheCheck.Boot();
		BehindTheCheck.Home();
		JToken started = null;
		WebApiManager.Instance.Request("game/start", new JObject { { "dungeon_id", 1 } }, res => started = res);
		BehindTheCheck.RunUntil(() => started != null);
		PellevoLib.CS.Singleton<GameManagerParam>.Instance.DungeonStartUuid = (string)started["dungeon_start_uuid"];
		StageDataManager.Instance.stageDataDict[1].seeds = "5";	// the first floor as DungeonTests play it (the stage's fixed seed)
		PellevoLib.CS.PlayerPrefs.SetInt("dungeon_id", 1);
		DungeonInData.WriteData(1);
		return LoadGame();
	}

	static GameManager LoadGame()
	{
		BehindTheCheck.Load("03_Game");
		return Running();
	}

	// the game scene once its main loop runs and the fairy's words at the floor's start are closed
	static GameManager Running()
	{
		BehindTheCheck.RunUntil(() => Game != null && Game.IsRunMainLoopFlag);
		Assert.True(Game.IsRunMainLoopFlag);
		Assert.Same(Game, GameManager.GetInstance());
		Host.Run(5f);
		Assert.True(Game.fairyDialog.IsRunning);
		Game.fairyDialog.SendMessage("OnPressClose");
		Host.Run(1f);
		return Game;
	}

	// the game scene's own manager
	static GameManager Game { get { return GameObject.Find("GameManager")?.GetComponent<GameManager>(); } }
	static PlayerClass Player { get { return PlayerManager.Instance.playerClass; } }
	static UIController Buttons { get { return GameObject.Find("UIController").GetComponent<UIController>(); } }

	// a press of a direction button (0 north, clockwise to 7), then the turn played out
	static void Press(int direction)
	{
		Buttons.OnDirectionButton(direction);
		Played();
	}

	// the turn played out (the server stand-in's answers on the way come in real time); the fairy's words on
	// something new are closed as the player closes them; then the game waits for the next button
	static void Played()
	{
		Host.Run(1f);
		if (Game.fairyDialog.gameObject.activeInHierarchy) {
			Game.fairyDialog.SendMessage("OnPressClose");
			Host.Run(1f);
		}
		BehindTheCheck.RunUntil(() => Game.viewCommandList.Count == 0);
	}

	// turned toward the next cell with the direction-change button held, then the attack button
	static void Attack(POINT at)
	{
		Buttons.OnChangeDirectionButton();
		Press(DirectionToButton(DirectionHelper.CalcHeadToward(Player.position, at)));
		Buttons.OnChangeDirectionButton();
		Buttons.OnAttackButton();
		Played();
	}

	static int DirectionToButton(DIRECTION d)
	{
		return new[] { DIRECTION.NORTH, DIRECTION.NORTHEAST, DIRECTION.EAST, DIRECTION.SOUTHEAST, DIRECTION.SOUTH, DIRECTION.SOUTHWEST, DIRECTION.WEST, DIRECTION.NORTHWEST }.ToList().IndexOf(d);
	}

	static bool Next(POINT a, POINT b)
	{
		return System.Math.Max(System.Math.Abs(a.x - b.x), System.Math.Abs(a.y - b.y)) == 1;
	}

	// the rat let come near (the skip button) and struck down
	static void StrikeDownTheRat()
	{
		var rat = RogueLib.EnemyManager.Instance.enemyClasses.First(e => !e.IsDead && e.excelId == 1);
		for (int turn = 0; turn < 20 && !rat.IsDead; turn++) {
			if (Next(Player.position, rat.position)) Attack(rat.position);
			else { Buttons.OnSkipButton(); Played(); }
		}
		Assert.True(rat.IsDead);
	}

	[Fact]
	public void TheChosenDungeonStartsAndIsPlayedByTheButtons()
	{
		var game = EnterDungeon();
		Assert.Equal(1, game.currentDungeonId);
		Assert.Equal(0, DungeonInData.GetData());	// the game began: no stamina to give back at home
		Assert.Equal(new POINT(6, 6), Player.position);

		Press(4);
		Press(4);	// onto the herb
		Assert.Equal(new POINT(6, 8), Player.position);
		Assert.Equal(3, Player.bag[0].excelId);
		Player.hitPoint = 50;
		Buttons.OnItemButton();	// the item button: the menu opens at the turn's start
		Played();
		Assert.True(game._itemManager.gameObject.activeSelf);
		game._itemManager.itemListManager._warehouseButtonManager[0].warehouseButton[0].OnButtonUse();	// the herb's use button
		Played();
		Assert.InRange(Player.hitPoint, 80, 85);

		StrikeDownTheRat();
		Assert.InRange(Player.experience, 100, 150);	// the rat's 100 (half again when every fang has burst)
	}

	static string Snapshot()
	{
		return string.Join(" ", RogueEngine.Instance.Stage.stageId, Player.position, Player.hitPoint, Player.direction,
			string.Join(",", Player.bag.Select(b => b.excelId)),
			string.Join(",", RogueLib.EnemyManager.Instance.enemyClasses.Where(e => !e.IsDead).Select(e => e.excelId + "@" + e.position + ":" + e.hitPoint)));
	}

	[Fact]
	public void TheRunIsSavedAndResumedByTheTitleAfterARestart()
	{
		EnterDungeon();
		Press(4);
		Press(4);	// with the herb
		Game.SendMessage("OnApplicationPause", true);	// the program put away, as before it is ended
		string saved = Snapshot();

		BehindTheCheck.Boot(false);	// the program started again on this device
		BehindTheCheck.Load("01_Title");	// the title finds the saved run and goes back into it
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "03_Game");
		Running();

		Assert.Equal(saved, Snapshot());
	}

	// steps by the direction buttons toward the cell, striking down an enemy that stands in the way
	static void WalkTo(POINT target)
	{
		for (int turn = 0; turn < 40 && !Player.position.Equals(target.x, target.y); turn++) {
			var next = new POINT(Player.position.x + System.Math.Sign(target.x - Player.position.x), Player.position.y + System.Math.Sign(target.y - Player.position.y));
			if (MapManager.Instance.mapArray[next.x, next.y].enemyNo != 0) Attack(next);
			else Press(DirectionToButton(DirectionHelper.CalcHeadToward(Player.position, next)));
		}
		Assert.Equal(target, Player.position);
	}

	// the stairs dialog's button, then the next floor once its fairy's words are closed
	static void TakeStairs()
	{
		Assert.True(Game._dialogStair.activeSelf);
		Game.StairDown();
		Host.Run(10f);
		if (Game.fairyDialog.IsRunning) Game.fairyDialog.SendMessage("OnPressClose");
		Host.Run(1f);
	}

	[Fact]
	public void ADungeonClearedReachesTheResultWithTheKillsLevelUpAndHomeFollows()
	{
		EnterDungeon();
		StrikeDownTheRat();
		WalkTo(new POINT(11, 11));
		TakeStairs();
		Assert.Equal(2, RogueEngine.Instance.GetFloorNo());
		WalkTo(new POINT(11, 11));
		Game.StairDown();

		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "04_Result");
		Host.Run(2f);
		var screen = Object.FindObjectOfType<ResultManager>();
		screen.SkipTouch();	// a touch shows the whole result at once
		var user = PellevoLib.CS.Singleton<UserData>.Instance;
		Assert.Equal(2, user.HouseLevel);	// the rat's experience and the clear's: level 2
		Assert.Equal("2", Util.UIFindName("03_Label(HomeLv)").GetComponent<UILabel>().text);
		Assert.Equal(user.Exp.ToString("N0"), Util.UIFindName("03_Label(Exp)").GetComponent<UILabel>().text);
		screen.NextScene();
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "02_Home");
		Assert.Equal("02_Home", Application.loadedLevelName);
	}

	[Fact]
	public void AGameOverGivenUpReachesTheResultAndHomeFollows()
	{
		EnterDungeon();
		Player.hitPoint = 1;	// starving on the last point
		Player.satiety = 0;
		for (int turn = 0; turn < 20 && !Player.IsDead; turn++) {
			Buttons.OnSkipButton();
			Played();
		}
		Host.Run(3f);
		Assert.True(Game._dialogGameOver.activeSelf);
		Game._dialogGameOver.GetComponent<DialogGameOver>().CloseLastConfirm();	// gives up at the last confirmation

		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "04_Result");
		Host.Run(2f);
		var screen = Object.FindObjectOfType<ResultManager>();
		screen.SkipTouch();
		var user = PellevoLib.CS.Singleton<UserData>.Instance;
		Assert.Equal(1, user.HouseLevel);	// no clear, no kill: no experience
		Assert.Equal("1", Util.UIFindName("03_Label(HomeLv)").GetComponent<UILabel>().text);
		screen.NextScene();
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "02_Home");
		Assert.Equal("02_Home", Application.loadedLevelName);
	}
}
