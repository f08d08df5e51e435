using UnityEngine;
using Xunit;

// 04_Result left untouched (or touched while its gauge fills), after a dungeon entered by home's dungeon select (as
// GameRunTests enter it) and given up at its game over, or cleared for the first time.
public class ResultTests : System.IDisposable
{
	public void Dispose() { BehindTheCheck.End(); }

	[Fact]
	public void TheResultOfAGivenUpRunPlaysToItsEndUntouchedWithItsItemWindowShown()
	{
		GameRunTests.EnterDungeon();
		GameRunTests.StarveAndGiveUp();
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "04_Result");
		var next = GameObject.Find("Camera/Button (Next)").GetComponent<UIButton>();
		BehindTheCheck.RunUntil(() => next.isEnabled);
		Assert.True(next.isEnabled);	// usable at the sequence's end, with no touch
		Assert.Equal(1f, GameObject.Find("Camera/Panel(00_Result)/ResultManager/windowAddItem").GetComponent<UIWidget>().alpha);	// faded in
		GameRunTests.Home();
	}

	// the result's placement (fetched at the boot, shown as ready by the test setting) asked first by its question:
	// declined, Next still goes home
	[Fact]
	public void TheResultsPlacementDeclinedAtItsQuestionStillLetsNextGoHome()
	{
		Configure.Parse("TapjoyPlacements=Result\nTapjoyTestPlacement=true\nTapjoyPlacementDialog.RESULT=01");
		try {
			GameRunTests.EnterDungeon();
			GameRunTests.StarveAndGiveUp();
			GameRunTests.ResultThenHome();
			GameRunTests.Tap("Camera/Button (Next)");
			BehindTheCheck.RunUntil(() => GameObject.Find("CommonDialog") != null);
			Assert.Equal("いいえ", GameObject.Find("CommonDialog/Button1").GetComponent<UILabel>().text);
			GameRunTests.Tap("CommonDialog/Button1");
			BehindTheCheck.RunUntil(() => Application.loadedLevelName == "02_Home");
			Assert.Equal("02_Home", Application.loadedLevelName);
		} finally {
			Configure.Parse("TapjoyPlacements=\nTapjoyTestPlacement=false\nTapjoyPlacementDialog.RESULT=");
		}
	}

	[Fact]
	public void TheResultOfAFirstClearPlaysToItsEndUntouchedWithTheLevelUpAndTheRewardsShown()
	{
		GameRunTests.EnterDungeon();
		RewardTests.ClearTheCave(false);
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "04_Result");
		LevelUpDialog levelUp = null;
		BehindTheCheck.RunUntil(() => (levelUp = Object.FindObjectOfType<LevelUpDialog>()) != null);
		Assert.Equal("Lv. 1", levelUp.beforeLevel.text);	// the rat's experience and the clear's: level 2
		Assert.Equal("Lv. 2", levelUp.afterLevel.text);
		Assert.Equal("21", levelUp.stamina.text);	// level 2's stamina and cost
		Assert.Equal("32", levelUp.cost.text);
		BehindTheCheck.RunUntil(() => GameObject.Find("CommonDialog") != null);	// the first clear's present
		Assert.Equal("閉じる", GameObject.Find("CommonDialog/Button0").GetComponent<UILabel>().text);
		var next = GameObject.Find("Camera/Button (Next)").GetComponent<UIButton>();
		Assert.False(next.isEnabled);	// the result waits for it to be closed
		GameRunTests.Tap("CommonDialog/Button0");
		BehindTheCheck.RunUntil(() => next.isEnabled);
		Assert.True(next.isEnabled);
		Assert.Equal(1, ResultManager.GetInstance().DialogGacha10Result.GetComponent<FangGetResultManager>().scrollView.transform.childCount);	// the rat's fang
		Assert.Equal(1, ResultData.Instance.RewardEmerald);	// the first clear's emerald, its panel shown
		Assert.NotNull(GameObject.Find("Camera/Panel(30_FirstCleared)(Clone)"));
		GameRunTests.Home();
	}

	[Fact]
	public void AFirstClearsResultTouchedWhileItsGaugeFillsGoesOnToItsRewards()
	{
		GameRunTests.EnterDungeon();
		RewardTests.ClearTheCave(false);
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "04_Result");
		BehindTheCheck.RunUntil(() => Object.FindObjectOfType<LevelUpDialog>() != null);	// the level-up shown, the gauge still filling
		GameRunTests.Tap("Camera/SpriteButton(TouchArea)");
		BehindTheCheck.RunUntil(() => GameObject.Find("CommonDialog") != null);	// the first clear's present all the same
		Assert.NotNull(GameObject.Find("CommonDialog"));
		GameRunTests.Tap("CommonDialog/Button0");
		BehindTheCheck.RunUntil(() => GameObject.Find("Camera/Panel(30_FirstCleared)(Clone)") != null);
		Assert.NotNull(GameObject.Find("Camera/Panel(30_FirstCleared)(Clone)"));	// and its emerald
		GameRunTests.Home();
	}
}
