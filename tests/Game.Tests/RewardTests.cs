using System;
using System.Linq;
using RogueLib;
using RogueLib.STRUCT;
using UnityEngine;
using Xunit;

// Rewards reach the user, behind the piracy check, through the game's own screens and the server stand-in: a present
// received from the box, the fangs won in a dungeon, the next dungeon opened by a clear.
public class RewardTests : IDisposable
{
	public void Dispose() { BehindTheCheck.End(); }

	const string PresentList = "_HomeManager/panelPresentBox/Scroll View/Sprite/PresentListManager";

	[Fact]
	public void APresentReceivedInTheBoxIsCreditedAndStaysReadAfterTheNextLogin()
	{
		BehindTheCheck.Boot();
		BehindTheCheck.Home();
		var user = UserData.Instance;
		BehindTheCheck.RunUntil(() => user.IsReady && user.Presents.Count > 0);	// the day's login bonus, as home opens
		var bonus = user.Presents.Single();
		Assert.Equal(1000, bonus.ActionInfo.Gold);
		int gold = user.Gold;

		GameObject.Find("_HomeManager/Button(Present)").SendMessage("OnClick");
		BehindTheCheck.RunUntil(() => GameObject.Find(PresentList).GetComponentsInChildren<PresentButton>().Any(b => b.labelMessage.text == bonus.Message));
		var entry = GameObject.Find(PresentList).GetComponentsInChildren<PresentButton>().Single(b => b.labelMessage.text == bonus.Message);
		Assert.Equal("受信", entry.labelRecieve.text);
		entry.SendMessage("OnClick");
		BehindTheCheck.RunUntil(() => user.Gold != gold);
		Assert.Equal(gold + 1000, user.Gold);	// credited by the server's answer
		Assert.Equal("表示", entry.labelRecieve.text);

		BehindTheCheck.Boot(false);	// the program started again on this device: the user as the server keeps it
		BehindTheCheck.Home();
		user = UserData.Instance;
		BehindTheCheck.RunUntil(() => user.IsReady && user.Presents.Count > 0);
		Assert.Equal(gold + 1000, user.Gold);
		Assert.True(user.Presents.Single(p => p.Id == bonus.Id).Read);
		Assert.Equal(0, user.NewPresent);
	}

	[Fact]
	public void AFangWonInADungeonIsKeptAfterTheRun()
	{
		GameRunTests.EnterDungeon();
		int fangs = UserData.Instance.Fangs.Count;
		GameRunTests.WalkTo(new POINT(6, 8));	// as GameRunTests go: the rat comes near
		GameRunTests.StrikeDownTheRat();	// it held the dungeon's fang to drop (game/start's drop_fangs)
		Assert.Equal(11001, GameRunTests.Player.getFangs.Single().EnemyId);
		GameRunTests.StarveAndGiveUp();	// what was won is brought home even so

		GameRunTests.ResultThenHome();
		var user = UserData.Instance;
		Assert.Equal(11001, ResultData.Instance.Fangs.Single().CardId);	// shown on the result
		Assert.Equal(fangs + 1, user.Fangs.Count);
		Assert.Equal(ResultData.Instance.Fangs[0].Id, user.Fangs.Last().Id);
		Assert.Equal(0, user.DungeonNo);	// not cleared: no dungeon opened
		GameRunTests.Home();
		long won = ResultData.Instance.Fangs[0].Id;

		BehindTheCheck.Boot(false);	// the program started again on this device: the fangs as the server keeps them
		BehindTheCheck.Home();
		BehindTheCheck.RunUntil(() => UserData.Instance.IsReady);
		Assert.Contains(UserData.Instance.Fangs, f => f.Id == won && f.CardId == 11001);
	}

	// the cave's two floors played to the result: the rat struck down, then the stairs of each (and the result touched
	// through to its Next, unless left untouched)
	internal static void ClearTheCave(bool touched = true)
	{
		GameRunTests.WalkTo(new POINT(6, 8));
		GameRunTests.StrikeDownTheRat();
		GameRunTests.WalkTo(new POINT(11, 11));
		GameRunTests.Tap("GameManager/_dialogStair/Button(Yes)");
		BehindTheCheck.RunUntil(() => RogueEngine.Instance.GetFloorNo() == 2 && (GameRunTests.Fairy.IsRunning || GameRunTests.InputOpen));
		GameRunTests.CloseTheFairy();
		GameRunTests.WalkTo(new POINT(11, 11));
		GameRunTests.Tap("GameManager/_dialogStair/Button(Yes)");
		if (touched) GameRunTests.ResultThenHome();
	}

	// home after the result, its tip of the run closed, once it has the user again from the server (its footer enabled)
	internal static void HomeAgain()
	{
		GameRunTests.Home();
		BehindTheCheck.Tap("Camera/TipsDialog(Clone)/CloseButton");
		BehindTheCheck.RunUntil(() => GameObject.Find("ButtonSprite(02_Dungeon)")?.GetComponent<UIButton>().isEnabled == true);
	}

	[Fact]
	public void AClearOpensTheNextDungeonInTheDungeonSelect()
	{
		GameRunTests.EnterDungeon();
		Assert.Equal(0, UserData.Instance.DungeonNo);
		ClearTheCave();
		Assert.Equal(1, UserData.Instance.DungeonNo);	// the server's next: the cave's second dungeon
		Assert.True(UserData.Instance.NewDungeon);
		HomeAgain();
		BehindTheCheck.Tap("ButtonSprite(02_Dungeon)");
		BehindTheCheck.Tap("Area001");
		BehindTheCheck.RunUntil(() => GameObject.Find("Dungeon002") != null);
		Assert.Equal(2, GameObject.Find("Dungeon002").GetComponent<DungeonButton>().GetDungeonID());
		Assert.Equal("Deep Cave", GameObject.Find("Dungeon002").GetComponent<DungeonButton>().labelName.text);
	}

	[Fact]
	public void ARunInHellSetsTheRecordOfSoulsThatTheTrophyDialogShows()
	{
		var game = GameRunTests.EnterDungeon("_HomeManager/panelDungeonSelect/Button(Event)", "Event001");
		Assert.True(game.IsHelHeim);
		ClearTheCave();
		int souls = ResultData.Instance.ItemGold;	// the hell's gold counter: a soul a kill (the rat's, and any struck down on the way)
		Assert.InRange(souls, 1, 20);
		HomeAgain();
		BehindTheCheck.Tap("_HomeManager/Button(Trophy)");
		Assert.Equal(souls.ToString(), HomeManager.instance.trophyDialog.MaxSoul.text);
	}

	[Fact]
	public void AGameOverInHellOffersNoContinueAndItsFailedDialogLeadsToTheResult()
	{
		GameRunTests.EnterDungeon("_HomeManager/panelDungeonSelect/Button(Event)", "Event001");
		var dialog = GameRunTests.Starve();
		BehindTheCheck.RunUntil(() => dialog.failedDialog.activeSelf);	// after the cut-in: no going on in hell
		Assert.False(dialog.continueDialog.activeSelf);
		GameRunTests.Tap("GameManager/_dialogGameOver/failedDialog/nextButton");
		GameRunTests.ResultThenHome();
		HomeAgain();
	}
}
