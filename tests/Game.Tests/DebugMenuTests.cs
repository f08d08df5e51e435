using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The developer menus where the code opens them, in Dev mode (a device in SecretMode): the boot scene's develop menu,
// home's debug menu and the dungeon's debug window, each opened by its button and with a button doing its work.
public class DebugMenuTests : IDisposable
{
	public void Dispose()
	{
		Configure.Parse("Dev=false");
		LocationWrapper.IsDebug = false;
		BehindTheCheck.End();
	}

	static DebugPanel Panel(string title)
	{
		DebugPanel found = null;
		BehindTheCheck.RunUntil(() => (found = UnityEngine.Object.FindObjectsOfType<DebugPanel>()
			.FirstOrDefault(p => p.transform.Find("Label(Title)").GetComponent<UILabel>().text == title)) != null);
		Assert.NotNull(found);
		return found;
	}

	// a touch on the menu's button of that label
	static void Tap(DebugPanel panel, string label)
	{
		panel.transform.Find("Button:" + label).GetComponent<UIButton>().OnClick();
	}

	// home in Dev mode (as the boot sets it in SecretMode), its debug menu opened by its button
	static DebugPanel HomesDebugMenu()
	{
		BehindTheCheck.Boot();
		BehindTheCheck.Home();
		Configure.Parse("Dev=true");
		BehindTheCheck.Tap("_HomeManager/Button(Debug)");
		return Panel("デバッグメニュー");
	}

	[Fact]
	public void TheBootScenesDevelopMenuOpensInSecretModeAndLiftsTheForcedTutorial()
	{
		BehindTheCheck.Boot();
		UnityEngine.PlayerPrefs.SetString("SecretMode", "On");
		PellevoLib.CS.PlayerPrefs.SetBool("is_tutorial_continue", true);
		BehindTheCheck.Fresh("00_Initialize", false);	// started again
		var boot = UnityEngine.Object.FindObjectOfType<InitializeManager>();
		Assert.True(boot.DevelopPanel.activeSelf);

		BehindTheCheck.Tap("_InitializeManager/DevelopPanel/Button(Develop)");
		Tap(Panel("開発メニュー"), "強制チュートリアル解除");

		Assert.False(PellevoLib.CS.PlayerPrefs.GetBool("is_tutorial_continue"));
		BehindTheCheck.RunUntil(() => !boot.DevelopPanel.activeSelf);	// the menu closed, start-up goes on
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<DebugPanel>());
	}

	[Fact]
	public void HomesDebugMenuOpensInDevModeAndItsPvpPlaysADuelOfTheDummiesThatGoesHomeThroughATip()
	{
		Tap(HomesDebugMenu(), "PVP");
		Tap(Panel("PvP"), "チーム2:ダミー1");
		Tap(Panel("チーム2"), "2:ダミー2");	// the stronger dummy: team 1 loses
		Tap(Panel("PvP"), "対戦開始");
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "05_Pvp");
		BehindTheCheck.RunUntil(() => GameObject.Find("Camera/Panel(90_ResultDialog)/buttonsNext") != null);

		Assert.Equal(PVPManagerParamMode.Debug, PVPManagerParam.Instance.Mode);
		Assert.Equal(new[] { "ダミー1", "ダミー2" }, PVPManagerParam.Instance.History.Data.Users.Select(u => u.Name));
		Assert.Equal(1, PVPManagerParam.Instance.History.Winner);
		BehindTheCheck.Tap("Camera/Panel(90_ResultDialog)/buttonsNext/Button(Home)");
		Assert.Equal("A party of other fangs may win the next duel.", TipsDialog.Instance.MessageLabel.text.Replace("\n", ""));
		TipsDialog.Instance.CloseButton.OnClick();
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "02_Home" && UnityEngine.Object.FindObjectOfType<PvpHistoryManager>() != null);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<PvpHistoryManager>());	// home opens the history again
	}

	[Fact]
	public void HomesDebugMenusLocationTestShowsThePanelWhoseButtonsMoveTheDebugLocation()
	{
		Tap(HomesDebugMenu(), "位置情報テスト");
		BehindTheCheck.Tap("GeolocationTestManager/Button(Debug)");
		BehindTheCheck.Tap("GeolocationTestManager/LatitudeUp");
		BehindTheCheck.Tap("GeolocationTestManager/LongitudeDown");
		BehindTheCheck.RunUntil(() => GameObject.Find("GeolocationTestManager/DebugLabel").GetComponent<UILabel>().text == "Enabled");

		Assert.True(LocationWrapper.IsDebug);
		Assert.Equal("035.701", GameObject.Find("GeolocationTestManager/LatitudeLabel").GetComponent<UILabel>().text);
		Assert.Equal("139.769", GameObject.Find("GeolocationTestManager/LongitudeLabel").GetComponent<UILabel>().text);
	}

	[Fact]
	public void TheDungeonsDebugWindowOpensInDevModeAndItsButtonsRaiseThePlayerAndSkipOrMakeTheFloorAgain()
	{
		GameRunTests.EnterDungeon();
		var window = GameObject.Find("Camera").transform.Find("DebugWindow").gameObject;	// hidden until its button
		Configure.Parse("Dev=true");
		var player = RogueLib.PlayerManager.Instance.playerClass;
		int satiety = player.satiety;
		player.hitPoint = 1;	// hurt, and the first fang's skill charging
		player.equippedFangs[0].skillCooldown = 10;

		BehindTheCheck.Tap("Camera/Button(Debug)");
		Assert.True(window.activeSelf);
		BehindTheCheck.Tap("Camera/DebugWindow/Button(Turn)");
		BehindTheCheck.Tap("Camera/DebugWindow/Button(HP)");
		BehindTheCheck.Tap("Camera/DebugWindow/Button(BP)");
		BehindTheCheck.Tap("Camera/DebugWindow/Button(SkillON)");
		BehindTheCheck.Tap("Camera/DebugWindow/Button(Muteki)");

		Assert.Equal(satiety + 50, player.satiety);
		Assert.Equal(101, player.hitPoint);
		Assert.All(player.equippedFangs, f => Assert.True(f.bursted));	// 200 points: past each fang's cost
		Assert.Equal(0, player.equippedFangs[0].skillCooldown);
		Assert.True(player.IsInvincible);
		BehindTheCheck.Tap("Camera/DebugWindow/Button(Muteki)");
		Assert.False(player.IsInvincible);
		BehindTheCheck.Tap("Camera/DebugWindow/Button(Other)");
		Panel("ダンジョン");

		GameRunTests.Press(4);	// a step off the floor's start
		BehindTheCheck.Tap("Camera/DebugWindow/Button(Reset)");
		BehindTheCheck.RunUntil(() => GameRunTests.Fairy.IsRunning);	// the floor's start again
		Assert.Equal(1, RogueLib.RogueEngine.Instance.GetFloorNo());
		Assert.Equal(new RogueLib.POINT(6, 6), player.position);
		GameRunTests.CloseTheFairy();
		BehindTheCheck.Tap("Camera/DebugWindow/Button(Skip)");
		BehindTheCheck.RunUntil(() => RogueLib.RogueEngine.Instance.GetFloorNo() == 2);
		Assert.Equal(2, RogueLib.RogueEngine.Instance.GetFloorNo());
	}
}
