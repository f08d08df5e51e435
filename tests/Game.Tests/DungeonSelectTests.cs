using UnityEngine;
using Xunit;

// Home's dungeon select, reached by the footer's dungeon button (the day's bonus and news closed): the event tab's way
// back, the tutorial list, a dungeon's missions (dungeon 1 of the cave holds two in the bundled data), and a recorded
// run started from the belt (with the Lobi.Rec setting, the recorder the Lobi stand-in) as GameRunTests start one.
public class DungeonSelectTests : System.IDisposable
{
	public void Dispose()
	{
		Configure.Parse("Lobi.Rec=false");
		BehindTheCheck.End();
	}

	static HomeManager Home { get { return HomeManager.instance; } }

	static void DungeonSelect()
	{
		BehindTheCheck.Boot();
		BehindTheCheck.HomeAtTheFooter();
		BehindTheCheck.Tap("ButtonSprite(02_Dungeon)");
		BehindTheCheck.RunUntil(() => Home.panelDungeonSelect.activeSelf);
	}

	[Fact]
	public void TheEventTabsNormalButtonGoesBackToTheAreasAndTheTutorialButtonOpensTheTutorialList()
	{
		DungeonSelect();
		BehindTheCheck.Tap("_HomeManager/panelDungeonSelect/Button(Event)");
		BehindTheCheck.RunUntil(() => !Home.panelDungeonSelect.activeSelf);
		Assert.True(Home.panelEventSelect.activeSelf);

		BehindTheCheck.Tap("_HomeManager/panelEventSelect/Button(Normal)");
		BehindTheCheck.RunUntil(() => !Home.panelEventSelect.activeSelf);
		Assert.True(Home.panelDungeonSelect.activeSelf);
		Assert.Equal("探検するエリアを選択して下さい", Home.labelGuide.text);

		BehindTheCheck.Tap("_HomeManager/panelDungeonSelect/Button(Tutorial)");
		Assert.True(Home.panelTutorialSelect.activeSelf);
		Assert.Equal("チュートリアルを選択して下さい", Home.labelGuide.text);
	}

	[Fact]
	public void ADungeonsMissionButtonOpensItsMissionsAndTheArrowsTurnThem()
	{
		DungeonSelect();
		BehindTheCheck.Tap("Area001");
		BehindTheCheck.Tap("_HomeManager/panelDifficultySelect/ScrollView/DungeonNoButtonManager/Dungeon001/challengeButton(Clone)");
		var dialog = GameObject.Find("_HomeManager/dialogChallenge").GetComponent<DialogChallengeManager>();
		Assert.Equal("No.1 / 2", dialog.labelChallengeNo.text);
		Assert.Equal("コンティニューせずにクリアすると、\n竜のエメラルド 1個をプレゼント！", dialog.labelMessage.text);
		Assert.True(dialog.labelNoContinue.gameObject.activeSelf);
		Assert.Equal("未達成", dialog.labelClear.text);
		Assert.False(dialog.buttonLeft.activeSelf);

		BehindTheCheck.Tap("_HomeManager/dialogChallenge/buttonRight");
		Assert.Equal("No.2 / 2", dialog.labelChallengeNo.text);
		Assert.Equal("ネズミを倒してクリアすると、\nゴールド 500Gをプレゼント！", dialog.labelMessage.text);
		Assert.False(dialog.labelNoContinue.gameObject.activeSelf);
		Assert.False(dialog.buttonRight.activeSelf);

		BehindTheCheck.Tap("_HomeManager/dialogChallenge/buttonLeft");
		Assert.Equal("No.1 / 2", dialog.labelChallengeNo.text);
	}

	// the run started as the plain start starts it, recorded by the recorder as set
	static void Recording(bool mic, bool camera)
	{
		var recorder = LobiRecManager.Instance;
		Assert.True(recorder.RecordingMode);
		Assert.True(recorder.IsRecording);
		Assert.True(GameRunTests.Game.objLobiRec.activeSelf);	// the recording's mark
		Assert.Equal(mic, recorder.UseMic);
		Assert.Equal(camera, recorder.UseCamera);
	}

	[Theory]
	[InlineData("Button(Camera)", true)]
	[InlineData("Button(NoCamera)", false)]
	public void TheFirstRecordedRunAsksForConsentThenStartsRecordingWithTheCameraOrWithout(string choice, bool camera)
	{
		Configure.Parse("Lobi.Rec=true");
		GameRunTests.ToTheBelt();
		GameRunTests.Tap("_HomeManager/panelBeltDialog/monsterSwordManager/buttonStartRec");
		Assert.True(Home.DialogAcceptRec.activeSelf);	// no run before the consent
		Assert.Equal("02_Home", Application.loadedLevelName);

		GameRunTests.Started("_HomeManager/DialogAcceptRec/" + choice);
		Assert.True(PellevoLib.CS.PlayerPrefs.GetBool("accept_rec"));
		Recording(true, camera);
	}

	[Theory]
	[InlineData("buttonStartRec", true)]
	[InlineData("buttonStartRecNoMic", false)]
	public void WithConsentGivenTheBeltsRecordButtonsStartTheRunRecordingWithTheMicOrWithout(string button, bool mic)
	{
		RecordedRun(button);
		Recording(mic, false);
	}

	// a run started by a belt's record button, with the Lobi.Rec setting and the consent given on an earlier run
	internal static void RecordedRun(string button)
	{
		Configure.Parse("Lobi.Rec=true");
		GameRunTests.ToTheBelt();
		PellevoLib.CS.PlayerPrefs.SetBool("accept_rec", true);
		GameRunTests.Started("_HomeManager/panelBeltDialog/monsterSwordManager/" + button);
	}
}
