using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The duel's buttons behind the piracy check: the ready frame's (pushed by home's duel menu) and 05_Pvp's while the duel
// plays, each tapped as the player taps it, against the server stand-in.
public class PvpButtonsTests : IDisposable
{
	const string Ready = "WindowManager/rootWindow/PvpReady";
	const string ResultButtons = "Camera/Panel(90_ResultDialog)/buttonsNext";

	public void Dispose()
	{
		Configure.Parse("Dev=false\nLobi.Rec=false");
		Time.timeScale = 1f;	// as the program starts (a failed test may leave a duel paused)
		BehindTheCheck.End();
	}

	static void RunUntil(Func<bool> done) { BehindTheCheck.RunUntil(done); }

	static void Tap(string path) { BehindTheCheck.Tap(path); }

	static bool Shown(string path) { return GameObject.Find(path) != null; }

	// the ready frame, pushed by the duel menu's Duel from home's footer (the user named, as a duel asks, and holding the
	// given number of fangs drawn beside its three)
	static PvpReadyManager ReadyFrame(int drawn = 0)
	{
		HomeMonsterTests.Home(drawn, ("user/set_name", new JObject { { "name", "りゅう" } }));
		Tap("FooterButtonManager/Footer(07_Pvp)/ButtonSprite(07_Pvp)");
		return Duel();
	}

	// the duel menu's Duel, once the menu is shown
	static PvpReadyManager Duel()
	{
		Tap("Button(Duel)");
		RunUntil(() => Shown(Ready + "/Button(Battle)"));
		return GameObject.Find(Ready).GetComponent<PvpReadyManager>();
	}

	// 05_Pvp, loaded by that button of the ready frame, once its battle has begun
	static PVPManager Battle(string button = "Button(Battle)")
	{
		Tap(Ready + "/" + button);
		RunUntil(() => Application.loadedLevelName == "05_Pvp" && (GameManager.Instance as PVPManager)?.IsStarted() == true);
		Assert.Equal("05_Pvp", Application.loadedLevelName);
		return (PVPManager)GameManager.Instance;
	}

	// the result's Home, then the duel menu's Duel again
	static void DuelAgain()
	{
		Tap(ResultButtons + "/Button(Home)");
		if (PVPManagerParam.Instance.History.Winner != 0) Tap("Camera/TipsDialog(Clone)/CloseButton");	// a lost duel shows a tip first
		RunUntil(() => Application.loadedLevelName == "02_Home" && Shown("Button(Duel)"));
		Duel();
	}

	static UIButton Button(string path) { return GameObject.Find(path).GetComponent<UIButton>(); }

	[Fact]
	public void TheArrowsTurnTheReadyFramesPartyRoundItsFive()
	{
		var ready = ReadyFrame();
		Assert.Equal("パーティ1", ready.partyNoLabel.text);
		Assert.Equal(UserData.Instance.Fangs.Sum(f => f.Hp).ToString(), ready.hpLabel.text);	// the new user's three fangs
		Assert.True(ready.LabelCantRec.gameObject.activeSelf);	// no recorder without the Lobi.Rec setting
		Assert.False(ready.RecordButton.gameObject.activeSelf);

		Tap(Ready + "/rightButton");
		Assert.Equal("パーティ2", ready.partyNoLabel.text);
		Assert.Equal("0", ready.hpLabel.text);
		Tap(Ready + "/leftButton");
		Tap(Ready + "/leftButton");
		Assert.Equal("パーティ5", ready.partyNoLabel.text);
		Assert.Equal(4, UserData.Instance.Pvp.CurrentParty);
	}

	[Fact]
	public void AutoEquipFillsThePartyWithTheStrongestFangsSavesItAndTheDuelTakesIt()
	{
		var ready = ReadyFrame(2);	// five fangs, as many as a party holds
		Tap(Ready + "/rightButton");	// the second party, empty
		Tap(Ready + "/autoEquipButton");
		var strongest = UserData.Instance.Fangs.OrderByDescending(f => f.Hp + f.Attack + f.Defense).Select(f => (long)f.Id).ToArray();
		JToken pvp = null;
		RunUntil(() => (int)(pvp = BehindTheCheck.Ask("user/get_all")["user"]["pvp"])["parties"][1][0] != 0);
		Assert.Equal(strongest, pvp["parties"][1].Select(id => (long)id));
		Assert.Equal(1, (int)pvp["current_party"]);
		Assert.Equal(UserData.Instance.Fangs.Sum(f => f.Hp).ToString(), ready.hpLabel.text);

		var duel = Battle();
		Assert.Equal(strongest, PVPManagerParam.Instance.History.Data.Users[0].Fangs.Select(f => (long)f.Id));
		var units = RogueLib.PVPEngine.enemyManager.FindAllEnemy();
		Assert.Equal(5 + 3, units.Count);	// against a dummy's three
		Assert.All(units, u => Assert.NotEqual(0, RogueLib.PVPEngine.mapManager.mapArray[u.position.x, u.position.y].roomNo));	// each on the arena's floor
		RunUntil(() => duel.logBuffer.getViewLog(101).Contains(" damage.") || duel.IsGameOver());
		Assert.Contains(" damage.", duel.logBuffer.getViewLog(101));	// the sides meet: a hit's line before the end
	}

	[Fact]
	public void TheRecordButtonsRecordTheDuelWithAndWithoutTheMicUntilItsResult()
	{
		Configure.Parse("Lobi.Rec=true");
		var ready = ReadyFrame();
		Assert.False(ready.LabelCantRec.gameObject.activeSelf);

		var duel = Battle("RecordButton");
		var recorder = LobiRecManager.Instance;
		Assert.True(recorder.IsRecording);
		Assert.True(recorder.UseMic);
		Assert.True(duel.objLobiRec.activeSelf);
		Tap("Camera/Button(Result)");
		RunUntil(() => Shown(ResultButtons));
		Assert.False(recorder.IsRecording);	// stopped at the result, which offers the movie
		Assert.False(duel.objLobiRec.activeSelf);
		const string movie = "Camera/Panel(90_ResultDialog)/Container(Animation)/Container(Buttons)/Button (Movie)";
		Assert.True(Shown(movie));
		int uploads = recorder.UploadRequests;
		Tap(movie);	// the movie's upload
		Assert.Equal(uploads + 1, recorder.UploadRequests);
		Assert.Equal(PVPManagerParamRecordMode.None, PVPManagerParam.Instance.RecordMode);

		DuelAgain();
		Battle("RecordNoMicButton");
		Assert.Same(recorder, LobiRecManager.Instance);	// the one recorder, kept across the scenes
		Assert.True(recorder.IsRecording);
		Assert.False(recorder.UseMic);
	}

	[Fact]
	public void TheSpeedButtonTurnsTheRateOneTwoThreeAndKeepsItForTheNextDuelShownOnIt()
	{
		ReadyFrame();
		Battle();
		foreach (int rate in new[] { 2, 3, 1 }) {
			Tap("Camera/Button(Speed)");
			float scale = GameManagerParam.Instance.SpeedValue["TimeScale.Game.PVP" + rate];
			RunUntil(() => Time.timeScale == scale);
			Assert.Equal(scale, Time.timeScale);
			Assert.Equal("button_pvp_speed_" + rate, Button("Camera/Button(Speed)").normalSprite);
			Assert.Equal(rate, UnityEngine.PlayerPrefs.GetInt("pvp_play_speed_rate"));
		}

		Tap("Camera/Button(Speed)");	// 2, for the next duel
		Tap("Camera/Button(Result)");
		RunUntil(() => Shown(ResultButtons));
		DuelAgain();
		Battle();
		Assert.Equal("button_pvp_speed_2", Button("Camera/Button(Speed)").normalSprite);	// shown from its start
	}

	[Fact]
	public void ThePauseButtonStopsTheDuelsTimeOnlyInDevMode()
	{
		ReadyFrame();
		Battle();
		Tap("Camera/Button(Pause)");
		Assert.Equal(1f, Time.timeScale);	// not in Dev mode

		Configure.Parse("Dev=true");
		Tap("Camera/Button(Pause)");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("button_pvp_play", Button("Camera/Button(Pause)").normalSprite);
		Tap("Camera/Button(Pause)");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("button_pvp_pause", Button("Camera/Button(Pause)").normalSprite);
	}

	[Fact]
	public void TheResultButtonSkipsToTheServersResultAndTurnsTheDuelsButtonsOff()
	{
		ReadyFrame();
		var duel = Battle();
		Tap("Camera/Button(Result)");
		RunUntil(() => Shown(ResultButtons));
		Assert.False(duel.IsGameOver());	// not played to its end
		var result = GameObject.Find("Camera/Panel(90_ResultDialog)").GetComponent<PVPResultDialogManager>();
		Assert.Equal(PVPManagerParam.Instance.History.Winner == 0, result.objWin.activeSelf);
		Assert.False(Button("Camera/Button(Result)").isEnabled);	// the duel's buttons off but for the log
		Assert.False(Button("Camera/Button(Speed)").isEnabled);
		Assert.True(Button("PVPManager/buttonLogView").isEnabled);
	}

	[Fact]
	public void TheLogButtonShowsTheLastLinesAndStopsTheDuelUntilItIsClosed()
	{
		ReadyFrame();
		var duel = Battle();
		RunUntil(() => duel.logBuffer.getViewLog(1).EndsWith(" damage."));	// a hit's line (E04's text), mid-battle
		Assert.False(duel.IsGameOver());
		Tap("PVPManager/buttonLogView");
		Assert.Equal(0f, Time.timeScale);
		string last = duel.logBuffer.getViewLog(1);
		var label = GameObject.Find("PVPManager/messageLogWindow/scrollView/Label0").GetComponent<UILabel>();
		RunUntil(() => label.text != "");
		Assert.Contains(last, label.text.Replace("\n", ""));

		Tap("PVPManager/buttonLogView");
		Assert.False(Shown("PVPManager/messageLogWindow"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ATouchOnTheScreenShowsTheSoulsAndOnAGaugeTheUnitsHitPoints()
	{
		ReadyFrame();
		var duel = Battle();
		var souls = UnityEngine.Object.FindObjectsOfType<PVPFangMedalManager>().Select(m => m.labelSouls.gameObject).ToArray();
		Assert.Equal(2, souls.Length);
		Assert.All(souls, s => Assert.False(s.activeSelf));
		Tap("Camera/SpriteButton(TouchArea)");
		Assert.All(souls, s => Assert.True(s.activeSelf));
		Tap("Camera/SpriteButton(TouchArea)");
		Assert.All(souls, s => Assert.False(s.activeSelf));

		var bars = duel.enemyObjectArray.Where(e => e != null).Select(e => e.GetComponent<EnemyManager>().GetTeamIconManager().hpbar.gameObject).ToArray();
		Assert.NotEmpty(bars);
		Assert.All(bars, b => Assert.True(b.activeSelf));
		Tap("Camera/Guage(1P)/Button(HitPoint)");
		Assert.All(bars, b => Assert.False(b.activeSelf));
		Tap("Camera/Guage(2P)/Button(HitPoint)");
		Assert.All(bars, b => Assert.True(b.activeSelf));
	}
}
