using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The developer menus where the code opens them, in Dev mode (a device in SecretMode): the boot scene's develop menu
// and home's debug menu, each with a button doing its work.
public class DebugMenuTests : IDisposable
{
	public void Dispose()
	{
		Configure.Parse("Dev=false");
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

	[Fact]
	public void TheBootScenesDevelopMenuOpensInSecretModeAndLiftsTheForcedTutorial()
	{
		BehindTheCheck.Boot();
		UnityEngine.PlayerPrefs.SetString("SecretMode", "On");
		PellevoLib.CS.PlayerPrefs.SetBool("is_tutorial_continue", true);
		BehindTheCheck.Fresh("00_Initialize", false);	// started again
		var boot = UnityEngine.Object.FindObjectOfType<InitializeManager>();
		Assert.True(boot.DevelopPanel.activeSelf);

		GameObject.Find("_InitializeManager").SendMessage("OnDevelopMenuButtonPushed");
		Panel("開発メニュー").OnButton("強制チュートリアル解除");

		Assert.False(PellevoLib.CS.PlayerPrefs.GetBool("is_tutorial_continue"));
		BehindTheCheck.RunUntil(() => !boot.DevelopPanel.activeSelf);	// the menu closed, start-up goes on
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<DebugPanel>());
	}

	[Fact]
	public void HomesDebugMenuOpensInDevModeAndItsPvpPlaysADuelOfTheDummiesThatGoesHomeThroughATip()
	{
		BehindTheCheck.Boot();
		BehindTheCheck.Home();
		var home = HomeManager.instance;
		BehindTheCheck.RunUntil(() => !home.loadingObject.activeSelf && !home.changeScene.gameObject.activeSelf);
		Configure.Parse("Dev=true");	// as the boot sets it in SecretMode

		home.OnDebugPushed();
		Panel("デバッグメニュー").OnButton("PVP");
		Panel("PvP").OnButton("チーム2:ダミー1");
		Panel("チーム2").OnButton("2:ダミー2");	// the stronger dummy: team 1 loses
		Panel("PvP").OnButton("対戦開始");
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "05_Pvp");
		var pvp = (PVPManager)GameManager.Instance;
		BehindTheCheck.RunUntil(() => pvp.IsGameOver());

		Assert.Equal(PVPManagerParamMode.Debug, PVPManagerParam.Instance.Mode);
		Assert.Equal(new[] { "ダミー1", "ダミー2" }, PVPManagerParam.Instance.History.Data.Users.Select(u => u.Name));
		Assert.Equal(1, PVPManagerParam.Instance.History.Winner);
		pvp.OnBackHome();
		Assert.Equal("A party of other fangs may win the next duel.", TipsDialog.Instance.MessageLabel.text.Replace("\n", ""));
		TipsDialog.Instance.OnClosePushed();
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "02_Home" && UnityEngine.Object.FindObjectOfType<PvpHistoryManager>() != null);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<PvpHistoryManager>());	// home opens the history again
	}

	[Fact]
	public void TheDungeonsDebugWindowOpensInDevModeAndFeedsThePlayer()
	{
		GameRunTests.EnterDungeon();
		var window = GameObject.Find("Camera").transform.Find("DebugWindow").gameObject;	// hidden until its button
		Configure.Parse("Dev=true");
		var player = RogueLib.PlayerManager.Instance.playerClass;
		int satiety = player.satiety;

		window.GetComponent<DebugWindowManager>().OnOpen();
		Assert.True(window.activeSelf);
		window.GetComponent<DebugWindowManager>().OnButtonPlusTurn();

		Assert.Equal(satiety + 50, player.satiety);
	}
}
