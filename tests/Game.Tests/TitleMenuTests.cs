using UnityEngine;
using Xunit;

// 01_Title's menu, labels and question on a saved run, behind the piracy check: the test loads the title itself once the
// boot has logged in and downloaded, then taps the buttons the scene and the menu's frames hold.
public class TitleMenuTests : System.IDisposable
{
	const string Menu = "WindowManager/rootWindow/TitleMenu/";

	public void Dispose() { BehindTheCheck.End(); }

	static TitleManager TitleMenu()
	{
		BehindTheCheck.Boot();
		var title = BehindTheCheck.Title();
		BehindTheCheck.Tap("_TitleManager/optionButton");
		BehindTheCheck.RunUntil(() => GameObject.Find(Menu + "Button(Moving)") != null);
		return title;
	}

	// the program ended while the title took it back into the saved run (before the run's start was done), started
	// again, and the title touched: it asks about the saved run
	static TitleManager EndedWhileResuming()
	{
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "03_Game");
		Assert.Equal("03_Game", Application.loadedLevelName);
		BehindTheCheck.Boot(false);
		var title = BehindTheCheck.Title();
		BehindTheCheck.Tap("_TitleManager/Button(Start)");
		Assert.True(title.dialogConfirm.activeSelf);
		return title;
	}

	[Fact]
	public void TheMenusCacheClearBootsAgainAndDownloadsTheFilesAgain()
	{
		TitleMenu();
		BehindTheCheck.Tap(Menu + "Button(ClearCache)");
		BehindTheCheck.Tap("CommonDialog/Button0");	// はい
		HomeOptionTests.BootedAgainWithTheFilesDownloaded();
	}

	[Fact]
	public void TheMenusMovingOpensTheCodeInputWhoseCancelGoesBack()
	{
		TitleMenu();
		BehindTheCheck.Tap(Menu + "Button(Moving)");
		BehindTheCheck.RunUntil(() => GameObject.Find(Menu + "Button(Moving)") == null);	// the code input slid over the menu
		Assert.NotNull(GameObject.Find("WindowManager/rootWindow/MovingConfirm/Button(Cancel)"));
		BehindTheCheck.Tap("WindowManager/rootWindow/MovingConfirm/Button(Cancel)");
		BehindTheCheck.RunUntil(() => GameObject.Find("WindowManager/rootWindow/MovingConfirm") == null);
		Assert.NotNull(GameObject.Find(Menu + "Button(Moving)"));	// the menu again
	}

	[Fact]
	public void TheTitleShowsTheVersionAndTheNumberOfTheLastUser()
	{
		BehindTheCheck.Boot();
		BehindTheCheck.Home();
		int code = UserData.Instance.UserCode;
		BehindTheCheck.Boot(false);
		BehindTheCheck.Title();
		var version = GameObject.Find("_TitleManager/labelVersion").GetComponent<UILabel>();
		var number = GameObject.Find("_TitleManager/labelUserNo").GetComponent<UILabel>();
		BehindTheCheck.RunUntil(() => version.text != "" && number.text != "");
		Assert.Equal("Ver. 1.0.0", version.text);
		Assert.Equal(code.ToString(), number.text);
	}

	[Fact]
	public void ASavedRunGoesOnFromTheTitlesQuestionOrIsDroppedForHome()
	{
		GameRunTests.EnterDungeon().SendMessage("OnApplicationPause", true);	// the run saved as the program is put away
		BehindTheCheck.Boot(false);
		BehindTheCheck.Load("01_Title");	// the title goes back into the saved run

		EndedWhileResuming();
		BehindTheCheck.Tap("_TitleManager/dialogConfirm/Button(Yes)");	// the run goes on: back in the game

		EndedWhileResuming();
		var checker = GameObject.Find("RogueStateChecker").GetComponent<RogueStateChecker>();
		BehindTheCheck.Tap("_TitleManager/dialogConfirm/Button(No)");	// the run dropped
		Assert.False(checker.checkedFlag);	// no saved run left
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "02_Home");
		Assert.Equal("02_Home", Application.loadedLevelName);
	}
}
