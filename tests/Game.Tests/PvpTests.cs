using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;
using UnityEngine;
using Xunit;

// 05_Pvp behind the piracy check: a duel started from home's duel menu is played in the PVP scene to its result
// against the server stand-in, and its record is listed in the history and replayed.
public class PvpTests : IDisposable
{
	readonly HomeManager home;

	public PvpTests()
	{
		BehindTheCheck.Boot();
		BehindTheCheck.Home();
		home = HomeManager.instance;
		// a duel asks for a name first: the user has one
		Ask("user/set_name", new JObject { { "name", "りゅう" } });
		Singleton<UserData>.Instance.Name = "りゅう";
	}

	public void Dispose() { BehindTheCheck.End(); }

	static JToken Ask(string path, JObject param = null)
	{
		JToken answer = null;
		WebApiManager.Instance.Request(path, param, res => answer = res);
		BehindTheCheck.RunUntil(() => answer != null);
		return answer;
	}

	// frames until the battle has ended and its result dialog is up
	static GameObject PlayToResult()
	{
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "05_Pvp");
		GameObject dialog = null;
		for (int i = 0; i < 20000 && (dialog == null || !dialog.activeInHierarchy); i++) {
			Host.RunFrame();
			dialog = Util.UIFindName("Panel(90_ResultDialog)");
		}
		Assert.True(dialog != null && dialog.activeInHierarchy, Application.loadedLevelName);
		return dialog;
	}

	[Fact]
	public void ADuelFromHomeIsPlayedToItsResult()
	{
		home.OpenPvpReady();
		BehindTheCheck.RunUntil(() => UnityEngine.Object.FindObjectOfType<PvpReadyManager>() != null);
		UnityEngine.Object.FindObjectOfType<PvpReadyManager>().OnBattleClick();

		var result = PlayToResult().GetComponent<PVPResultDialogManager>();

		var history = PVPManagerParam.Instance.History;
		Assert.Equal(PVPManagerParamMode.Battle, PVPManagerParam.Instance.Mode);
		Assert.Equal(history.Winner == 0, result.objWin.activeSelf);
		Assert.Equal(history.Winner != 0, result.objLose.activeSelf);
		var pvp = (PVPManager)GameManager.Instance;
		Assert.True(pvp.IsGameOver());
		Assert.True(RogueLib.PVPEngine.rule.IsEndGame());	// a party fell or the turns ran out
		Assert.Equal(2, (int)Ask("user/get_all")["user"]["pvp"]["dp"]);	// the duel took its DP
	}

	[Fact]
	public void TheDuelsRecordIsListedInTheHistoryAndReplayedBackToIt()
	{
		var history = Ask("pvp/battle")["history"];
		WindowManager.PushFrame("PvpHistory");
		BehindTheCheck.RunUntil(() => UnityEngine.Object.FindObjectsOfType<PvpHistoryItemManager>().Length == 1);
		var row = UnityEngine.Object.FindObjectOfType<PvpHistoryItemManager>();
		Assert.Equal((string)history["data"]["users"][1]["name"], row.labelName.text);
		Assert.Equal((int)history["winner"] == 0 ? "WIN" : "LOSE", row.labelResult.text);

		UIButton.current = row.buttonReplay.AddComponent<UIButton>();
		UnityEngine.Object.FindObjectOfType<PvpHistoryManager>().OnReplayClick();
		BehindTheCheck.RunUntil(() => UnityEngine.Object.FindObjectOfType<PvpReadyManager>() != null);
		UnityEngine.Object.FindObjectOfType<PvpReadyManager>().OnBattleClick();
		PlayToResult();

		Assert.Equal(PVPManagerParamMode.Replay, PVPManagerParam.Instance.Mode);
		Assert.Equal((long)history["id"], PVPManagerParam.Instance.History.Id);
		((PVPManager)GameManager.Instance).OnBackHome();
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "02_Home" && UnityEngine.Object.FindObjectOfType<PvpHistoryManager>() != null);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<PvpHistoryManager>());	// home opens the history again
	}
}
