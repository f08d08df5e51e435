/*
 * Drives the home scene's options, present box, mission list and tutorial dialogs through
 * BehindTheCheck taps. Results are read from scene objects, PlayerPrefs, Application.openedURL and
 * the server's answers. The constructor boots before each test, so a test can send server requests
 * through Ask before calling HomeAtTheFooter or Home; Dispose ends the session after it. Options
 * is the shared step to the options panel, and BootedAgainWithTheFilesDownloaded checks what the
 * cache's delete leads to.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// 02_Home's options, the present box's delete, the missions' view and jump, and the tutorial's dialogs, behind the piracy
// check: each test taps the buttons the scene holds from home's footer on.
public class HomeOptionTests : System.IDisposable
{
	/// <summary>
	/// Prefixes end with a slash so child names are appended directly, as in Option +
	/// "Button(Help)".
	/// </summary>
	const string Option = "_HomeManager/panelOption/";
	const string Frame = "WindowManager/rootWindow/";
	/// <summary>
	/// The web info panel's close button, tapped after each page is checked.
	/// </summary>
	const string NewsClose = "_HomeManager/panelInfoWeb/Button(Close)";
	const string SystemPanel = "UI Root (2D)/Panel(80_System)/";

	public HomeOptionTests() { BehindTheCheck.Boot(); }

	public void Dispose() { BehindTheCheck.End(); }

	static void RunUntil(System.Func<bool> done) { BehindTheCheck.RunUntil(done); }

	static bool Shown(string path) { return GameObject.Find(path) != null; }

	static void Tap(string path) { BehindTheCheck.Tap(path); }

	// home at its footer, then the options
	static HomeManager Options()
	{
		BehindTheCheck.HomeAtTheFooter();
		Tap("FooterButtonManager/Footer(06_Etc)/ButtonSprite(06_Etc)");
		// The Help button's presence marks the options as shown.
		RunUntil(() => Shown(Option + "Button(Help)"));
		return HomeManager.instance;
	}

	// the cache deleted at once, then the boot from its start with the files downloaded again
	internal static void BootedAgainWithTheFilesDownloaded()
	{
		// masters.json marks the downloaded files. It must be gone right after the delete, then
		// return once the init scene is loaded and the API is ready.
		string masters = FileManager.FileIOManager.CachePath + "masters.json";
		Assert.False(File.Exists(masters));
		RunUntil(() => Application.loadedLevelName == "00_Initialize" && WebApiManager.State == WebApiManager.ApiState.Ready && File.Exists(masters));
		Assert.Equal("00_Initialize", Application.loadedLevelName);
		Assert.True(File.Exists(masters));
	}

	[Fact]
	public void TheSoundAndVoiceSlidersKeepTheirVolumes()
	{
		Options();
		GameObject.Find(Option + "volumeSEslider").GetComponent<UISlider>().value = 0.5f;	// the sliders dragged
		GameObject.Find(Option + "volumeVOICEslider").GetComponent<UISlider>().value = 0.75f;
		// The default of 1f means an unsaved volume would fail the assertion.
		Assert.Equal(0.5f, PellevoLib.CS.PlayerPrefs.GetFloat("volumeSE", 1f));	// kept for the next start
		Assert.Equal(0.75f, PellevoLib.CS.PlayerPrefs.GetFloat("volumeVOICE", 1f));
	}

	[Fact]
	public void TheOptionsPagesOpenInTheWebViewOrTheBrowser()
	{
		var home = Options();
		var user = UserData.Instance;
		Tap(Option + "Button(Review)");
		Assert.Equal("https://play.google.com/store/apps/details?id=com.example.game", Application.openedURL);
		// The invite id is copied upper-cased.
		Assert.Equal(user.InviteId.ToUpper(), UniClipboard.value);	// the player's id copied for the review
		Tap(Option + "Button(MoreGame)");
		Assert.Equal("http://www.studio.example/appli/game/appli_info.html", Application.openedURL);

		// the page shown (the closed ones' views hidden) and the title over it
		var title = home.panelInfoWeb.transform.Find("Label(Info)").GetComponent<UILabel>();
		// Single throws unless exactly one WebViewObject is visible, so each check also proves
		// that the pages closed before have hidden their views.
		System.Func<(string, string)> shown = () => (Object.FindObjectsOfType<WebViewObject>().Single(v => v.Visibility).Url, title.text);
		// Each tuple holds the button, the expected page and its title. The support page carries
		// the user's code.
		foreach (var (button, url, name) in new[] {
			("Button(Help)", "http://portal.example/help/", "ヘルプ"),
			("Button(Support)", "http://portal.example/support/?id=" + user.UserCode, "お問い合わせ"),
			("Button(Credit)", "http://portal.example/credit/", "クレジット"),
		}) {
			Tap(Option + button);
			Assert.True(home.panelInfoWeb.activeSelf);
			Assert.Equal((url, name), shown());
			Tap(NewsClose);
		}
		Tap(Option + "Button(Guide)");	// asked first: a page outside the game
		Assert.False(home.panelInfoWeb.activeSelf);
		Tap("CommonDialog/Button0");	// はい
		// The page opens only after the confirmation.
		Assert.Equal(("http://portal.example/guide/", "攻略情報"), shown());
		Tap(NewsClose);

		Tap(Option + "Button(Moving)");
		// The transfer window's info button opens its page in the same web panel.
		Tap(Frame + "MovingMain/Button(Info)");
		Assert.Equal(("http://portal.example/moving_code", "引継ぎコード"), shown());
	}

	[Fact]
	public void TheCachesDeleteBootsAgainAndDownloadsTheFilesAgain()
	{
		Options();
		Tap(Option + "Button(DeleteCache)");
		BootedAgainWithTheFilesDownloaded();
	}

	[Fact]
	public void TheInviteDialogShowsThePlayersOwnCode()
	{
		Options();
		Tap(Option + "Button(Invite)");
		RunUntil(() => Shown("_HomeManager/inviteDialogManager/Label(MyCode)"));
		Assert.Equal(UserData.Instance.InviteId.ToUpper(), GameObject.Find("_HomeManager/inviteDialogManager/Label(MyCode)").GetComponent<UILabel>().text);
	}

	[Fact]
	public void TheMissionNoticeIsSwitchedOffAndOn()
	{
		Options();
		var notice = GameObject.Find(Option + "MissionNotify").GetComponent<MissionNotifyDialogManager>();
		Assert.True(notice.notifyButtonON.activeSelf);	// on until switched off
		Tap(Option + "MissionNotify/Button(OFF)");
		// Each GetBool default is the opposite of the expected value, so an unsaved flag fails.
		Assert.False(PellevoLib.CS.PlayerPrefs.GetBool("notification_mission", true));
		Assert.Equal((false, true), (notice.notifyButtonON.activeSelf, notice.notifyButtonOFF.activeSelf));
		Tap(Option + "MissionNotify/Button(ON)");
		Assert.True(PellevoLib.CS.PlayerPrefs.GetBool("notification_mission", false));
		Assert.Equal((true, false), (notice.notifyButtonON.activeSelf, notice.notifyButtonOFF.activeSelf));
	}

	[Fact]
	public void APresentDeletedLeavesTheBoxAndStaysGoneAfterTheNextStart()
	{
		BehindTheCheck.HomeAtTheFooter();	// the day's bonus sent to the box
		var home = HomeManager.instance;
		var user = UserData.Instance;
		// Single requires exactly one present, the day's bonus; its id is kept for the check after
		// restart.
		int gone = user.Presents.Single().Id;
		Tap("_HomeManager/Button(Present)");
		RunUntil(() => home.panelPresentBox.activeSelf);
		var list = home.panelPresentBox.GetComponentInChildren<PresentListManager>();
		// OnClick is sent straight to the only row's button.
		list.GetComponentsInChildren<PresentButton>().Single().SendMessage("OnClick");
		Assert.True(list.presentDialog.gameObject.activeSelf);
		Tap("_HomeManager/panelPresentBox/Scroll View/Sprite/PresentListManager/presentDialog/buttonDelete");
		Assert.False(list.presentDialog.gameObject.activeSelf);
		// The user's list empties at once; the rows are removed later, hence the wait.
		Assert.Empty(user.Presents);
		RunUntil(() => !list.GetComponentsInChildren<PresentButton>().Any());
		Assert.Empty(list.GetComponentsInChildren<PresentButton>());

		BehindTheCheck.Boot(false);	// the program started again on this device: the box as the server keeps it
		BehindTheCheck.Home();
		// Presents are read once UserData is ready, so the list comes from the server.
		RunUntil(() => UserData.Instance.IsReady);
		Assert.DoesNotContain(UserData.Instance.Presents, p => p.Id == gone);
	}

	[Fact]
	public void TheMissionsShowTheReceivedOnesAndAMissionsJumpOpensItsPage()
	{
		// The stat is sent before the reward request, so both missions exist with the first one's
		// reward taken.
		BehindTheCheck.Ask("/quests/update_user_stat", new JObject { { "stats", new JObject { { "=tutorial_dungeon", 1 } } } });
		BehindTheCheck.Ask("quests/give_reward", new JObject { { "quest_id", 1 }, { "id", 1 } });	// the first mission's reward received
		BehindTheCheck.HomeAtTheFooter();
		Tap("_HomeManager/Button(Mission)");
		QuestManager quests = null;
		RunUntil(() => (quests = Object.FindObjectOfType<QuestManager>()) != null && quests.GetComponentsInChildren<QuestItemManager>().Any());
		// the missions listed, once their rows show them
		System.Action<string> listed = name => {
			RunUntil(() => quests.GetComponentsInChildren<QuestItemManager>().Select(q => q.itemName.text).SequenceEqual(new[] { name }));
			Assert.Equal(new[] { name }, quests.GetComponentsInChildren<QuestItemManager>().Select(q => q.itemName.text));
		};
		listed("レビューを書く");
		// The view mode switches between the missions not achieved and those achieved; its label
		// shows which.
		Tap(Frame + "Quest/Button(ViewMode)");
		Assert.Equal("達成", quests.viewModeLabel.text);
		listed("チュートリアルを終える");
		Tap(Frame + "Quest/Button(ViewMode)");
		Assert.Equal("未達成", quests.viewModeLabel.text);
		listed("レビューを書く");

		Tap(Frame + "Quest/scrollPanel/Quest:2");
		Tap(Frame + "QuestDetail/buttonJump");	// the review's page: the store, and the review counted
		RunUntil(() => Application.openedURL == "https://play.google.com/store/apps/details?id=YOUR_APP_ID");
		Assert.Equal("https://play.google.com/store/apps/details?id=YOUR_APP_ID", Application.openedURL);
		// The two missions' statuses in list order: the first's reward given, the second achieved
		// by the jump.
		Assert.Equal(new[] { "Given", "Achieved" }, BehindTheCheck.Ask("quests/list")["quests"].Select(q => (string)q["status"]));
	}

	[Fact]
	public void TheNextTutorialStartsFromTheOptionsListAndItsRefusalEndsTheTutorial()
	{
		// Saving tutorial_no 0 marks the first tutorial played, so Next offers the one after it.
		BehindTheCheck.Ask("user/save_pref", new JObject { { "pref", new JObject { { "tutorial_no", 0 } } } });	// the first tutorial played
		var home = Options();
		Tap(Option + "Button(Tutorial)");
		Assert.True(home.panelTutorialSelect.activeSelf);
		// The footer's first button is disabled while the tutorial list shows.
		Assert.False(FooterButtonManager.instance.footerButton[0].GetComponent<UIButton>().isEnabled);
		var next = GameObject.Find("UI Root (2D)").transform.Find("Panel(80_System)/NextTutorialDialog").GetComponent<NextTutorialDialogManager>();
		Tap("_HomeManager/panelTutorialSelect/Button(Next)");
		Assert.Equal("1 / 3", next.labelTutorialNo.text);
		Tap(SystemPanel + "NextTutorialDialog/Button(Yes)");
		Assert.False(next.gameObject.activeSelf);
		RunUntil(() => Shown("TutorialObject01"));
		Assert.Equal(1, TutorialController.tutorialNo);

		Tap("_HomeManager/panelTutorialSelect/Button(Next)");
		Tap(SystemPanel + "NextTutorialDialog/Button(No)");
		// Refusing stores is_tutorial_continue as false; the default of true fails if it is unset.
		Assert.False(PellevoLib.CS.PlayerPrefs.GetBool("is_tutorial_continue", true));
		Tap(SystemPanel + "TutorialEndConfirmDialog/Button(Close)");
		Assert.False(Shown(SystemPanel + "TutorialEndConfirmDialog"));
		RunUntil(() => Shown("SpecialCutin/Button(Close)"));	// home's sequence again, to the tutorial's end
		Assert.Equal("チュートリアル完了", GameObject.Find("SpecialCutin").GetComponent<SpecialCutin>().titleLabel.text);
	}

	[Fact]
	public void ANewUserClosesTheTutorialOfferWithoutStartingIt()
	{
		// A new user is offered the tutorial; closing the offer creates no TutorialController.
		BehindTheCheck.Home(newUser: true);
		var home = HomeManager.instance;
		RunUntil(() => home.DialogTutorialConfirmFirst.activeSelf);
		Tap("_HomeManager/TutorialConfirmDialog/Button(Close)");
		Assert.False(home.DialogTutorialConfirmFirst.activeSelf);
		Assert.Null(Object.FindObjectOfType<TutorialController>());
	}
}
