/*
 * Drives the game scene's play settings, auto play and message log through taps on the scene's
 * buttons, and uses GameRunTests and RewardTests to enter, clear and leave the dungeon. The
 * settings open over the item menu, so OpenTheSettings opens the item menu first and
 * CloseTheSettings closes both in reverse order before waiting for input. The checks read the
 * stored PlayerPrefs values, the managers' flags and the scene objects that each setting changes.
 * Dispose calls BehindTheCheck.End after each test.
 */
using System.Linq;
using RogueLib;
using UnityEngine;
using Xunit;
using PlayerPrefs = PellevoLib.CS.PlayerPrefs;

// 03_Game's auto play, the play settings that the item menu opens and the log, entered from home's dungeon select and
// reached by taps on the scene's buttons and toggles.
public class AutoPlayTests : System.IDisposable
{
	public void Dispose() { BehindTheCheck.End(); }

	/// <summary>
	/// settings is the path prefix of the settings menu's controls, and custom extends it to the
	/// custom auto-play toggles under the Custom button's ON background.
	/// </summary>
	const string settings = "PlayConfigManager/objMenu/", custom = settings + "Container(5_AutoConfig)/Button (3_Custom)/Background(ON)/Container(6_AutoCustom)/";

	/// <summary>
	/// Looked up on each use rather than stored, so it follows what GetInstance returns after a
	/// scene reload, such as the trip home in the first test.
	/// </summary>
	static GameManager Game { get { return GameManager.GetInstance(); } }

	// the item menu's footer opens the settings over it
	static void OpenTheSettings()
	{
		GameRunTests.Tap("UIController/panelButtons/SpriteButton(Item)");
		GameRunTests.Tap("ItemMenuManager/footerButtonInItem/Button(Menu)");
		Assert.True(PlayConfigManager.Instance.objMenu.activeSelf);
	}

	// the settings closed, then the item menu: the game waits for a button again
	static void CloseTheSettings()
	{
		GameRunTests.Tap(settings + "Button(Close)");
		Assert.False(PlayConfigManager.Instance.objMenu.activeSelf);
		GameRunTests.Tap("ItemMenuManager/itemCloseButton");
		// Later presses and walks wait on InputOpen rather than on a fixed number of frames.
		BehindTheCheck.RunUntil(() => GameRunTests.InputOpen);
	}

	[Fact]
	public void TheSettingsAreKeptAndChangeThePlayTheSpeedTheFairysButtonTheReversedButtonsAndTheAutoAttackKeptForTheNextRun()
	{
		GameRunTests.EnterDungeon();
		Assert.True(Game.buttonFairyGuide.activeSelf);	// on from the first run
		OpenTheSettings();
		GameRunTests.Tap(settings + "Container(1_Speed)/Button (1_ON)");	// unchecked: high speed
		GameRunTests.Tap(settings + "Container(2_Fairy)/Button (1_ON)");
		GameRunTests.Tap(settings + "Container(3_Reverse)/Button (1_ON)");
		GameRunTests.Tap(settings + "Container(4_AutoAttack)/Button (1_ON)");
		CloseTheSettings();

		// The 1.5 move time scale read from GameManagerParam shows the speed setting reached the
		// game, and not only the stored value.
		Assert.Equal(1, PlayerPrefs.GetInt("game_play_config_speed"));
		Assert.Equal(1.5f, GameManagerParam.Instance.SpeedValue["TimeScale.Game.MoveLong"]);	// the high speed's moves
		Assert.Equal(0, PlayerPrefs.GetInt("game_play_config_fairybutton"));
		Assert.False(Game.buttonFairyGuide.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("game_play_config_reverse"));
		// Reverse mirrors the parent of the foot button, giving it an x scale of -1.
		Assert.Equal(-1f, Game.buttonFootOn.transform.parent.localScale.x);	// the buttons' side mirrored
		Assert.Equal(1, PlayerPrefs.GetInt("game_play_config_autoattack"));

		// Single also requires exactly one live bat with excelId 2, and the null check skips empty
		// slots in enemyClasses.
		var bat = RogueLib.EnemyManager.Instance.enemyClasses.Single(e => e != null && !e.IsDead && e.excelId == 2);
		GameRunTests.Press(4);
		GameRunTests.Press(4);	// the bat in front
		// No attack button is pressed, so the bat can only fall to the auto attack.
		BehindTheCheck.RunUntil(() => bat.IsDead);
		Assert.True(bat.IsDead);	// struck down with no attack button

		// Ending the run and entering from home again reloads the game scene, so the checks below
		// see what a fresh scene picks up.
		GameRunTests.StarveAndGiveUp();
		GameRunTests.ResultThenHome();
		RewardTests.HomeAgain();
		GameRunTests.EnterFromHome();
		Assert.True(PlayConfigManager.Instance.game_play_config_autoattack);	// kept for the next run, its toggle on
		Assert.True(PlayConfigManager.Instance.objMenu.transform.Find("Container(4_AutoAttack)/Button (1_ON)").GetComponent<UIToggle>().value);
	}

	[Fact]
	public void TheAutoPlaysOffSetTurnsEachOfItsOptionsOff()
	{
		GameRunTests.EnterDungeon();
		OpenTheSettings();
		// The OFF preset is stored as autoset 1 and the custom preset as 2, as the last test
		// checks.
		GameRunTests.Tap(settings + "Container(5_AutoConfig)/Button (2_OFF)");
		CloseTheSettings();
		Assert.Equal(1, PlayerPrefs.GetInt("game_play_config_autoset"));
		var options = PlayConfigManager.Instance.objMenu.transform.Find("Container(5_AutoConfig)/Button (3_Custom)/Background(ON)/Container(6_AutoCustom)");
		// The option name is passed as the message, so a failure names the toggle that was left
		// on.
		foreach (string option in new[] { "move", "enemy", "item", "autostair", "demoskip" })
			Assert.False(options.Find("game_autoplay_config_" + option).GetComponent<UIToggle>().value, option);
	}

	[Fact]
	public void TheLogButtonShowsTheRunsLastLinesAndASecondTapClosesIt()
	{
		GameRunTests.EnterDungeon();
		GameRunTests.WalkTo(new POINT(6, 8));
		GameRunTests.StrikeDownTheRat();

		GameRunTests.Tap("GameManager/buttonLogView");
		Assert.True(Game.messageLogWindow.activeSelf);
		var label = GameObject.Find("GameManager/messageLogWindow/scrollView/Label0").GetComponent<UILabel>();
		// The label is filled after the window opens, so the test waits for non-empty text before
		// checking it.
		BehindTheCheck.RunUntil(() => label.text != "");
		// The log holds lines from both sides of the fight that was just played.
		Assert.Contains(" hits Rat for ", label.text);
		Assert.Contains("Bat hits you for ", label.text);
		GameRunTests.Tap("GameManager/buttonLogView");
		Assert.False(Game.messageLogWindow.activeSelf);
	}

	[Fact]
	public void AutoPlayOnceClearedShowsItselfTakesTheStairsAndSkipsTheFairyAsSetAndStopsByASecondTapOrAGameOver()
	{
		GameRunTests.EnterDungeon();
		GameRunTests.Tap("GameManager/buttonAuto");	// not cleared yet: refused
		Assert.Equal("未クリア", CommonDialog.Instance.labelTitle.text);
		Assert.False(Game.IsAutoPlayFlag);
		GameRunTests.Tap("CommonDialog/Button0");
		RewardTests.ClearTheCave();
		RewardTests.HomeAgain();
		GameRunTests.EnterFromHome();

		GameRunTests.Tap("GameManager/buttonAuto");
		Assert.True(Game.IsAutoPlayFlag);
		Assert.True(Game.objAutoPlayDisp.activeSelf);
		// While auto play runs, the button shows the stop sprite.
		Assert.Equal("button_autostop", Game.buttonAuto.normalSprite);
		GameRunTests.Tap("GameManager/buttonAuto");
		Assert.False(Game.IsAutoPlayFlag);
		Assert.False(Game.objAutoPlayDisp.activeSelf);

		OpenTheSettings();
		// Custom has to be chosen before its toggles can be tapped.
		GameRunTests.Tap(settings + "Container(5_AutoConfig)/Button (3_Custom)");
		GameRunTests.Tap(custom + "game_autoplay_config_autostair");
		GameRunTests.Tap(custom + "game_autoplay_config_demoskip");
		CloseTheSettings();
		Assert.Equal(2, PlayerPrefs.GetInt("game_play_config_autoset"));
		Assert.Equal(1, PlayerPrefs.GetInt("game_autoplay_config_autostair"));
		Assert.Equal(1, PlayerPrefs.GetInt("game_autoplay_config_demoskip"));

		// With autostair and demoskip set, walking to (11, 11) under auto play must reach floor 2
		// with no tap from the test.
		GameRunTests.Tap("GameManager/buttonAuto");
		GameRunTests.WalkTo(new POINT(6, 8));
		GameRunTests.StrikeDownTheRat();
		GameRunTests.WalkTo(new POINT(11, 11));	// the stairs taken, the next floor's words closed, with no tap
		BehindTheCheck.RunUntil(() => RogueEngine.Instance.GetFloorNo() == 2 && GameRunTests.InputOpen && !GameRunTests.Fairy.IsRunning);
		Assert.Equal(2, RogueEngine.Instance.GetFloorNo());
		Assert.False(GameRunTests.Fairy.IsRunning);
		// Auto play stays on across the floor change, and only the starving below turns it off.
		Assert.True(Game.IsAutoPlayFlag);

		GameRunTests.Starve();
		Assert.False(Game.IsAutoPlayFlag);
		Assert.False(Game.objAutoPlayDisp.activeSelf);
	}
}
