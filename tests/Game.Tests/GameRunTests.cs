using System.Linq;
using RogueLib;
using RogueLib.STRUCT;
using UnityEngine;
using Xunit;

// 03_Game and 04_Result as the game enters them: behind the boot scene's check, the program's scene builders, the
// dungeon chosen in home's dungeon select, then played by taps on the scene's buttons.
public class GameRunTests : System.IDisposable
{
	public void Dispose() { BehindTheCheck.End(); }

	// 03_Game entered from home's dungeon select with dungeon 1 chosen, or the first dungeon of the area that the taps
	// given reach (the day's bonus and news of home closed), once the fairy's words at its start are closed
	internal static GameManager EnterDungeon(params string[] toTheArea)
	{
		ToTheBelt(toTheArea);
		return Started("_HomeManager/panelBeltDialog/monsterSwordManager/buttonStart");
	}

	// home's dungeon select up to the belt shown for dungeon 1, or for the first dungeon of the area that the taps given reach
	internal static void ToTheBelt(params string[] toTheArea)
	{
		BehindTheCheck.Boot();
		BehindTheCheck.HomeAtTheFooter();
		BeltFromHome(toTheArea);
	}

	// the same from home's footer (after a run, home again)
	static void BeltFromHome(params string[] toTheArea)
	{
		Tap("ButtonSprite(02_Dungeon)");
		foreach (string button in toTheArea.DefaultIfEmpty("Area001")) Tap(button);
		Tap("Dungeon001");
		BehindTheCheck.RunUntil(() => HomeManager.instance.panelBeltDialog.activeSelf);
	}

	// 03_Game entered again from home's footer (after a run, home again)
	internal static GameManager EnterFromHome(params string[] toTheArea)
	{
		BeltFromHome(toTheArea);
		return Started("_HomeManager/panelBeltDialog/monsterSwordManager/buttonStart");
	}

	// the start button given tapped, then 03_Game entered once the fairy's words at its start are closed
	internal static GameManager Started(string start)
	{
		Tap(start);
		var dungeon = StageDataManager.Instance.dungeonDataDict[PellevoLib.CS.PlayerPrefs.GetInt("dungeon_id")];
		StageDataManager.Instance.stageDataDict[dungeon.startStageId].seeds = "5";	// the first floor as DungeonTests play it (the stage's fixed seed)
		// the fairy's start line, touched through
		const string screen = "Panel(12_Fairy)/FairyDialogManager/inputObject";
		BehindTheCheck.RunUntil(() => GameObject.Find(screen) != null);
		BehindTheCheck.RunUntil(() => {
			if (HomeManager.instance.fairyDialog.IsEndScript) return true;
			GameObject.Find(screen).SendMessage("OnPress", true);
			GameObject.Find(screen).SendMessage("OnPress", false);
			return false;
		});
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "03_Game");
		Running();
		Assert.True(Fairy.IsRunning);	// the fairy's words at the floor's start
		CloseTheFairy();
		return Game;
	}

	// the fairy's words closed by its close button, each time they show, until the game waits for a button
	internal static void CloseTheFairy()
	{
		for (int i = 0; i < 5 && Fairy.IsRunning; i++) {
			Tap("Panel(12_Fairy)/FairyDialogManager/closeButtonObject");
			BehindTheCheck.RunUntil(() => InputOpen || Fairy.IsRunning);
		}
		Assert.True(InputOpen);
	}

	// the game scene once its main loop runs, and then until it waits for a button or the fairy speaks
	static void Running()
	{
		BehindTheCheck.RunUntil(() => Game != null && Game.IsRunMainLoopFlag);
		Assert.True(Game.IsRunMainLoopFlag);
		Assert.Same(Game, GameManager.GetInstance());
		BehindTheCheck.RunUntil(() => Fairy.IsRunning || InputOpen);
	}

	// the game scene's own manager, its fairy, the player
	internal static GameManager Game { get { return GameObject.Find("GameManager")?.GetComponent<GameManager>(); } }
	internal static FairyDialogManager Fairy { get { return Game.fairyDialog; } }
	internal static PlayerClass Player { get { return PlayerManager.Instance.playerClass; } }

	// the last frame found nothing to play or show: the game waits for the next button
	internal static bool InputOpen { get { return !Game.isDemo; } }

	// a tap on a button once the scene shows it, as NGUI sends it, and the frame that reads it
	internal static void Tap(string path)
	{
		BehindTheCheck.Tap(path);
		Host.RunFrame();
	}

	// the turn played out, until the game waits for the next button or shows a dialog; the fairy's words on something
	// new are tapped through as the player taps them
	internal static void Played()
	{
		BehindTheCheck.RunUntil(() => InputOpen || Fairy.IsRunning || Game._dialogStair.activeSelf || Game._dialogGameOver.activeSelf);
		while (Fairy.IsRunning && !Fairy.closeButtonObject.activeSelf) {
			BehindTheCheck.RunUntil(() => !Fairy.IsRunning || Fairy.IsEndScript);	// its words shown to the end
			var touch = GameObject.Find("Panel(12_Fairy)/FairyDialogManager/inputObject");
			touch.SendMessage("OnPress", true);
			touch.SendMessage("OnPress", false);
			Host.RunFrame();
			BehindTheCheck.RunUntil(() => InputOpen || Fairy.IsRunning || Game._dialogStair.activeSelf || Game._dialogGameOver.activeSelf);
		}
	}

	// a press of a direction button (0 north, clockwise to 7), then the turn played out
	internal static void Press(int direction)
	{
		Assert.True(InputOpen);
		Tap("UIController/panelButtons/SpriteButton(Direction" + direction + ")");
		Played();
	}

	// turned toward the cell with the direction-change button held, then the attack (or another action) button
	static void Attack(POINT at, string button = "04_Attack")
	{
		Tap("UIController/panelButtons/SpriteButton(ChangeDirection)");
		Press(DirectionToButton(DirectionHelper.CalcHeadToward(Player.position, at)));
		Tap("UIController/panelButtons/SpriteButton(ChangeDirection)");
		Tap("GameManager/Container(ActionButtonPop)/Container(buttons)/SpriteButton(" + button + ")");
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
	internal static void StrikeDownTheRat()
	{
		var rat = RogueLib.EnemyManager.Instance.enemyClasses.First(e => !e.IsDead && e.excelId == 1);
		for (int turn = 0; turn < 20 && !rat.IsDead; turn++) {
			if (Next(Player.position, rat.position)) Attack(rat.position);
			else { Tap("GameManager/Container(ActionButtonPop)/Container(buttons)/SpriteButton(02_Skip)"); Played(); }
		}
		Assert.True(rat.IsDead);
	}

	// steps by the direction buttons toward the cell, striking down an enemy that stands in the way
	internal static void WalkTo(POINT target)
	{
		for (int turn = 0; turn < 40 && !Player.position.Equals(target.x, target.y); turn++) {
			var next = new POINT(Player.position.x + System.Math.Sign(target.x - Player.position.x), Player.position.y + System.Math.Sign(target.y - Player.position.y));
			if (MapManager.Instance.mapArray[next.x, next.y].enemyNo != 0) Attack(next);
			else Press(DirectionToButton(DirectionHelper.CalcHeadToward(Player.position, next)));
		}
		Assert.Equal(target, Player.position);
	}

	// the item button: the menu opens at the turn's start
	internal static void OpenTheItemMenu()
	{
		Tap("UIController/panelButtons/SpriteButton(Item)");
		BehindTheCheck.RunUntil(() => Game._itemManager.gameObject.activeSelf);
		Assert.True(Game._itemManager.gameObject.activeSelf);
	}

	// 04_Result shown: a touch shows the whole result, then Next (usable once it is shown) goes home
	internal static void ResultThenHome()
	{
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "04_Result");
		Assert.Equal("04_Result", Application.loadedLevelName);
		var message = Util.UIFindName("00_Label(Result)").GetComponent<UILabel>();
		BehindTheCheck.RunUntil(() => message.text != "");	// the result's message: the screen is up
		Assert.NotEqual("", message.text);
		var next = GameObject.Find("Camera/Button (Next)").GetComponent<UIButton>();
		Assert.False(next.isEnabled);
		Tap("Camera/SpriteButton(TouchArea)");
		Assert.True(next.isEnabled);
	}

	internal static void Home()
	{
		Tap("Camera/Button (Next)");
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "02_Home");
		Assert.Equal("02_Home", Application.loadedLevelName);
	}

	[Fact]
	public void ADungeonPlayedByItsButtonsIsClearedToTheResultWithTheKillsLevelUpAndHomeFollows()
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
		OpenTheItemMenu();
		Tap("ItemMenuManager/itemListManager/ItemButtonLine0/Button(0)/Button(Use)");	// the herb's use button
		Played();
		Assert.False(game._itemManager.gameObject.activeSelf);
		Assert.InRange(Player.hitPoint, 80, 85);	// the herb's 30 (and a turn's healing)
		Assert.Equal(0, Player.bag[0].excelId);

		StrikeDownTheRat();
		Assert.InRange(Player.experience, 100, 150);	// the rat's 100 (half again when every fang has burst)
		BehindTheCheck.RunUntil(() => BraveChainGuage.instance.Guage == 1);
		Assert.Equal(1, BraveChainGuage.instance.Guage);	// the kill's chain, its charge flown to the gauge's first ball
		WalkTo(new POINT(11, 11));
		Assert.True(Game._dialogStair.activeSelf);
		Tap("GameManager/_dialogStair/Button(Yes)");
		BehindTheCheck.RunUntil(() => RogueEngine.Instance.GetFloorNo() == 2 && (Fairy.IsRunning || InputOpen));
		Assert.Equal(2, RogueEngine.Instance.GetFloorNo());
		Assert.True(Fairy.IsRunning);	// the last floor's words
		CloseTheFairy();
		WalkTo(new POINT(11, 11));
		Tap("GameManager/_dialogStair/Button(Yes)");

		ResultThenHome();
		var user = PellevoLib.CS.Singleton<UserData>.Instance;
		Assert.Equal(2, user.HouseLevel);	// the rat's experience and the clear's: level 2
		Assert.Equal("2", Util.UIFindName("03_Label(HomeLv)").GetComponent<UILabel>().text);
		Assert.Equal(user.Exp.ToString("N0"), Util.UIFindName("03_Label(Exp)").GetComponent<UILabel>().text);
		Home();
	}

	[Fact]
	public void AStonePickedUpIsDroppedSwappedAndThrownByTheItemMenusButtonsAndItsCloseButtonClosesIt()
	{
		EnterDungeon();
		Press(5);	// onto the stone south-west of the start
		Press(3);	// onto the herb, facing south-east
		Assert.Equal(new[] { 4, 3 }, Player.bag.Take(2).Select(b => b.excelId));
		OpenTheItemMenu();
		Tap("ItemMenuManager/itemListManager/ItemButtonLine0/Button(0)");	// the stone chosen: the fairy tells of it
		CloseTheFairy();
		Tap("ItemMenuManager/footerButtonMenu/Button(Drop)");
		Played();
		Assert.Equal(4, MapManager.Instance.getItemData(6, 8).excelId);	// underfoot
		Assert.Equal(new[] { 3 }, Player.bag.Where(b => b.excelId != 0).Select(b => b.excelId));

		OpenTheItemMenu();
		Tap("ItemMenuManager/itemListManager/ItemButtonLine0/Button(0)/changeButton");	// the herb's: put down for the stone
		Played();
		Assert.Equal(3, MapManager.Instance.getItemData(6, 8).excelId);
		Assert.Equal(new[] { 4 }, Player.bag.Where(b => b.excelId != 0).Select(b => b.excelId));

		var bat = RogueLib.EnemyManager.Instance.enemyClasses.Single(e => e != null && !e.IsDead && e.excelId == 2);
		Assert.Equal(new POINT(7, 9), bat.position);	// in the line the player faces
		OpenTheItemMenu();
		Tap("ItemMenuManager/itemListManager/ItemButtonLine0/Button(0)/Button(Throw)");
		Played();
		Assert.True(bat.IsDead);
		Assert.All(Player.bag, b => Assert.Equal(0, b.excelId));
		Assert.DoesNotContain(MapManager.Instance.itemDict.Values, i => i.excelId == 4);	// spent on the bat

		OpenTheItemMenu();
		Tap("ItemMenuManager/itemCloseButton");
		Assert.False(Game._itemManager.gameObject.activeSelf);
		Assert.True(InputOpen);
	}

	[Fact]
	public void TheArrowsOnTheFloorArePickedUpAndTheArrowButtonShootsOneAtTheRat()
	{
		EnterDungeon();
		Assert.Equal(0, Player.arrow);
		WalkTo(new POINT(12, 5));	// onto the arrows
		Assert.Equal(1, Player.arrow);

		var rat = RogueLib.EnemyManager.Instance.enemyClasses.Single(e => e != null && !e.IsDead && e.excelId == 1);
		Attack(rat.position, "03_Arrow");
		Assert.Equal(0, Player.arrow);
		Assert.True(rat.IsDead);	// struck down by the arrow
	}

	[Fact]
	public void TheActionButtonsOpenedAreKeptOpenUntilTheirCloseButtonSlidesThemBack()
	{
		EnterDungeon();
		Tap("GameManager/Container(ActionButtonPop)/SpriteButton(00_Open)");
		Assert.Equal(1, PellevoLib.CS.PlayerPrefs.GetInt("actionbutton_stat"));	// the next run starts with them open
		Tap("GameManager/Container(ActionButtonPop)/Container(buttons)/SpriteButton(01_Close)");
		Assert.Equal(0, PellevoLib.CS.PlayerPrefs.GetInt("actionbutton_stat"));
		Assert.True(GameObject.Find("GameManager/Container(ActionButtonPop)/SpriteButton(00_Open)") != null);	// the opener shown again
	}

	static string Snapshot()
	{
		var map = MapManager.Instance;
		return string.Join(" ", RogueEngine.Instance.Stage.stageId, RogueEngine.Instance.Stage.seed, Player.position, Player.hitPoint, Player.direction,
			string.Join(",", Player.bag.Select(b => b.excelId)),
			string.Join(",", RogueLib.EnemyManager.Instance.enemyClasses.Where(e => !e.IsDead).Select(e => e.excelId + "@" + e.position + ":" + e.hitPoint)),
			string.Join(",", map.itemDict.Values.Where(i => i.IsFloor).Select(i => i.excelId)),
			string.Join(",", map.mapArray.Cast<RogueLib.MAP.FLOOR>().Select(c => c.trapExcelId + c.floorBit * 10)));
	}

	[Fact]
	public void TheRunIsSavedAndResumedByTheTitleAfterARestartWithoutTheFloorsStartAgain()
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

		Assert.False(Fairy.IsRunning);	// resumed: the floor's start is not played again
		Assert.True(InputOpen);
		Assert.Equal(saved, Snapshot());
	}

	// the player starving on the last point, struck down by the skip button's turns, to the game over
	internal static DialogGameOver Starve()
	{
		Player.hitPoint = 1;
		Player.satiety = 0;
		for (int turn = 0; turn < 20 && !Player.IsDead; turn++) {
			Tap("GameManager/Container(ActionButtonPop)/Container(buttons)/SpriteButton(02_Skip)");
			Played();
		}
		Assert.True(Game._dialogGameOver.activeSelf);
		return Game._dialogGameOver.GetComponent<DialogGameOver>();
	}

	// starved, then gives up at the game over
	internal static void StarveAndGiveUp()
	{
		var dialog = Starve();
		BehindTheCheck.RunUntil(() => dialog.continueDialog.activeSelf);	// after the cut-in, go on or give up
		Tap("GameManager/_dialogGameOver/continueDialog/nextButton");	// gives up
	}

	[Fact]
	public void AGameOverGivenUpReachesTheResultAndHomeFollows()
	{
		EnterDungeon();
		StarveAndGiveUp();

		ResultThenHome();
		var user = PellevoLib.CS.Singleton<UserData>.Instance;
		Assert.Equal(1, user.HouseLevel);	// no clear, no kill: no experience
		Assert.Equal("1", Util.UIFindName("03_Label(HomeLv)").GetComponent<UILabel>().text);
		Home();
	}
}
