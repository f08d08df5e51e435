using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// 05_Pvp behind the piracy check: a duel started from home's duel menu is played in the PVP scene to its result
// against the server stand-in, and its record is listed in the history and replayed.
public class PvpTests : IDisposable
{
	public PvpTests()
	{
		BehindTheCheck.Boot();
		Ask("user/set_name", new JObject { { "name", "りゅう" } });	// a duel asks for a name first: the user has one
	}

	public void Dispose() { BehindTheCheck.End(); }

	static JToken Ask(string path, JObject param = null) { return BehindTheCheck.Ask(path, param); }

	// home's duel menu, from the footer once the day's news is closed (the day's login bonus was taken on an earlier
	// start)
	static void OpenDuelMenu()
	{
		BehindTheCheck.HomeAtTheFooter();
		BehindTheCheck.Tap("FooterButtonManager/Footer(07_Pvp)/ButtonSprite(07_Pvp)");
		BehindTheCheck.RunUntil(() => GameObject.Find("Button(Duel)") != null);
	}

	// the frame of that manager, once pushed
	static T Frame<T>() where T : Component
	{
		BehindTheCheck.RunUntil(() => UnityEngine.Object.FindObjectOfType<T>() != null);
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	// the battle played in 05_Pvp until its result dialog offers its buttons
	static PVPResultDialogManager PlayToResult()
	{
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "05_Pvp");
		BehindTheCheck.RunUntil(() => GameObject.Find("Camera/Panel(90_ResultDialog)/buttonsNext") != null);
		Assert.NotNull(GameObject.Find("Camera/Panel(90_ResultDialog)/buttonsNext"));
		return GameObject.Find("Camera/Panel(90_ResultDialog)").GetComponent<PVPResultDialogManager>();
	}

	[Fact]
	public void ADuelFromHomeIsPlayedToItsResult()
	{
		OpenDuelMenu();
		BehindTheCheck.Tap("Button(Duel)");
		Frame<PvpReadyManager>().transform.Find("Button(Battle)").SendMessage("OnClick");

		var result = PlayToResult();

		var history = PVPManagerParam.Instance.History;
		Assert.Equal(PVPManagerParamMode.Battle, PVPManagerParam.Instance.Mode);
		Assert.Equal(history.Winner == 0, result.objWin.activeSelf);
		Assert.Equal(history.Winner != 0, result.objLose.activeSelf);
		var pvp = (PVPManager)GameManager.Instance;
		Assert.True(pvp.IsGameOver());
		Assert.True(RogueLib.PVPEngine.rule.IsEndGame());	// a party fell or the turns ran out
		Assert.Equal(2, (int)Ask("user/get_all")["user"]["pvp"]["dp"]);	// the duel took its DP

		BehindTheCheck.Tap("Camera/Panel(90_ResultDialog)/buttonsNext/Button(Home)");
		if (history.Winner != 0) TipsDialog.Instance.CloseButton.OnClick();	// a lost duel shows a tip first
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "02_Home" && GameObject.Find("Button(Duel)") != null);
		Assert.NotNull(GameObject.Find("Button(Duel)"));	// home opens the duel menu again
	}

	[Fact]
	public void ARaceUnificationRuleGivesItsSoulToAPartyAllOfThatRace()
	{
		OpenDuelMenu();
		BehindTheCheck.Tap("Button(Duel)");
		var ready = Frame<PvpReadyManager>();
		var pvp = UserData.Instance.Pvp;
		var race = pvp.GetParty(pvp.CurrentParty).Where(f => f != null)
			.Select(f => ExcelDataManager.Instance.GetEnemyData(f.CardId).raceType.Split(','))
			.Aggregate((a, b) => a.Intersect(b).ToArray()).First();	// a race every fang of the duel's party has
		var rules = PvpUnificationRule.Dict;
		var souls = PvpSoul.Dict;
		try {
			PvpUnificationRule.Dict = new Dictionary<int, PvpUnificationRule> { { 1, new PvpUnificationRule { Id = 1, Cond = "raceType:" + race, PvpSoulNo = 1 } } };
			PvpSoul.Dict = new Dictionary<int, PvpSoul> { { 1, new PvpSoul { Id = 1, Param = "" } } };
			ready.transform.Find("Button(Battle)").SendMessage("OnClick");
			BehindTheCheck.RunUntil(() => Application.loadedLevelName == "05_Pvp" && GameManager.Instance != null && GameManager.Instance.IsPVPReady);
			Assert.Equal(new[] { 1 }, RogueLib.PVPEngine.partys.Get(1).partySoulNo);
		} finally {
			PvpUnificationRule.Dict = rules;
			PvpSoul.Dict = souls;
		}
	}

	[Fact]
	public void TheDuelsRecordIsListedInTheHistoryAndReplayedBackToIt()
	{
		var history = Ask("pvp/battle")["history"];	// a duel fought before
		OpenDuelMenu();
		BehindTheCheck.Tap("Button(History)");
		BehindTheCheck.RunUntil(() => UnityEngine.Object.FindObjectsOfType<PvpHistoryItemManager>().Length == 1);
		var row = UnityEngine.Object.FindObjectOfType<PvpHistoryItemManager>();
		Assert.Equal((string)history["data"]["users"][1]["name"], row.labelName.text);
		Assert.Equal((int)history["winner"] == 0 ? "WIN" : "LOSE", row.labelResult.text);

		row.buttonReplay.SendMessage("OnClick");
		Frame<PvpReadyManager>().transform.Find("Button(Battle)").SendMessage("OnClick");
		PlayToResult();
		Assert.Equal(PVPManagerParamMode.Replay, PVPManagerParam.Instance.Mode);
		Assert.Equal((long)history["id"], PVPManagerParam.Instance.History.Id);

		BehindTheCheck.Tap("Camera/Panel(90_ResultDialog)/buttonsNext/Button(Replay)");	// watched again
		Assert.False(GameObject.Find("Camera").transform.Find("Panel(90_ResultDialog)").gameObject.activeSelf);
		PlayToResult();
		BehindTheCheck.Tap("Camera/Panel(90_ResultDialog)/buttonsNext/Button(Home)");
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "02_Home" && UnityEngine.Object.FindObjectOfType<PvpHistoryManager>() != null);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<PvpHistoryManager>());	// home opens the history again
	}
}
