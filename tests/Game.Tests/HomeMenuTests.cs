/*
 * Drives 02_Home's menus end to end through BehindTheCheck: the constructor boots the program to
 * home, each test taps scene paths by name and waits with RunUntil for the frames that answer, and
 * Dispose resets the position flag and ends the run. ComeHome, run after the day's bonus and news,
 * fills the home and user fields most tests read; tests that stop before it set home themselves.
 * Ask reads the server's own record, so a value shown on screen is checked again where it is
 * stored. Some tests boot a second time to act as another device, and the friend summon drives a
 * second Photon client by hand, calling its Service inside each wait.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// 02_Home's menus against the server stand-in, behind the piracy check: each test taps the buttons the scene holds, as the
// player does, from home's footer on.
public class HomeMenuTests : IDisposable
{
	/// <summary>
	/// Path prefixes ending in a slash, joined with a button's name: Gacha +
	/// "Button(EnterGachaPremium)" gives the button's full scene path.
	/// </summary>
	const string Gacha = "_HomeManager/panelGacha/Container/Sprite (general_window)/";
	const string Option = "_HomeManager/panelOption/";
	const string ShopMenu = "_HomeManager/panelShop/panelTopMenu/";
	/// <summary>
	/// Full paths, tapped as they stand.
	/// </summary>
	const string FairyClose = "Panel(12_Fairy)/FairyDialogManager/closeButtonObject";
	const string NewsClose = "_HomeManager/panelInfoWeb/Button(Close)";
	const string Frame = "WindowManager/rootWindow/";
	/// <summary>
	/// Set by ComeHome, or by a test itself; null until then.
	/// </summary>
	HomeManager home;
	UserData user;

	public HomeMenuTests()
	{
		// Each test starts on home's scene with its login bonus and news not yet dealt with.
		BehindTheCheck.Boot();
		BehindTheCheck.Home();
	}

	public void Dispose()
	{
		// IsDebug is static and set by the friend summon test, so it is put back here or the next
		// test would still read the fixed position.
		LocationWrapper.IsDebug = false;
		BehindTheCheck.End();
	}

	static void RunUntil(Func<bool> done) { BehindTheCheck.RunUntil(done); }

	/// <summary>
	/// GameObject.Find returns only active objects, so a hidden dialog counts as not shown.
	/// </summary>
	static bool Shown(string path) { return GameObject.Find(path) != null; }

	static void Tap(string path) { BehindTheCheck.Tap(path); }

	/// <summary>
	/// Footer("05_Gacha") taps "FooterButtonManager/Footer(05_Gacha)/ButtonSprite(05_Gacha)".
	/// </summary>
	static void Footer(string name) { Tap("FooterButtonManager/Footer(" + name + ")/ButtonSprite(" + name + ")"); }

	// the server's own answer for this user
	static JToken Ask(string path, JObject param = null) { return BehindTheCheck.Ask(path, param); }

	// the day's login bonus: the fairy's greeting closed, each reward's popup closed, then Next
	void TakeTheLoginBonus()
	{
		// The greeting comes first and is closed before any reward popup.
		RunUntil(() => Shown(FairyClose));
		Tap(FairyClose);
		// i walks the popups by index, bonus0, bonus1 and on, until Next shows; each wait ends on
		// that popup's close button or on Next, and on Next nothing is tapped and the loop ends.
		for (int i = 0; !Shown("DialogLoginBonus/Button (Next)"); i++)
		{
			RunUntil(() => Shown("DialogLoginBonus/bonus" + i + "/Button(Close)") || Shown("DialogLoginBonus/Button (Next)"));
			if (Shown("DialogLoginBonus/bonus" + i + "/Button(Close)")) Tap("DialogLoginBonus/bonus" + i + "/Button(Close)");
		}
		Tap("DialogLoginBonus/Button (Next)");
	}

	// home as it opens: the day's login bonus if there is one, then the day's news closed, until the footer is on
	void ComeHome()
	{
		home = HomeManager.instance;
		user = UserData.Instance;
		// A day whose bonus is already taken goes straight to the news, so either one ends the
		// wait.
		RunUntil(() => Shown("DialogLoginBonus") || home.panelInfoWeb.activeSelf);
		if (Shown("DialogLoginBonus")) TakeTheLoginBonus();
		RunUntil(() => Shown(NewsClose));
		Tap(NewsClose);
		// The footer stays disabled while the news is up, so the enabled home button marks home as
		// ready.
		RunUntil(() => GameObject.Find("FooterButtonManager/Footer(01_Home)/ButtonSprite(01_Home)").GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void TheLoginBonusOfTheDaySealsTodayAndIsSentOnce()
	{
		home = HomeManager.instance;
		RunUntil(() => Shown("DialogLoginBonus"));
		// The dialog's component, read for the reward texts the fairy reads out.
		var dialog = UnityEngine.Object.FindObjectOfType<DialogLoginBonusManager>();
		RunUntil(() => Shown(FairyClose));	// the fairy reads out today's and tomorrow's rewards
		Assert.Equal("ゴールド 1000G", dialog.today_reward);
		Assert.Equal("竜のウロコ 20枚", dialog.next_reward);
		var days = dialog.GetComponentsInChildren<UILabel>().Where(l => l.text.EndsWith("日目"));
		Assert.Equal(new[] { "1日目", "2日目", "3日目" }, days.Select(l => l.text));
		// Under the day labels' parents exactly one sprite is named as a seal, and it is the
		// animated one.
		Assert.Equal(new[] { "Sprite(SealAnim)" }, days.SelectMany(l => l.transform.parent.GetComponentsInChildren<UISprite>()).Where(s => s.name.StartsWith("Sprite(Seal")).Select(s => s.name));
		Assert.False(Shown("DialogLoginBonus/Button (Next)"));	// shown when the rewards have been

		TakeTheLoginBonus();
		RunUntil(() => !Shown("DialogLoginBonus"));
		Assert.False(Shown("DialogLoginBonus"));
		Assert.False(home.is_disp_login_bonus);
		// Single: the bonus is the user's only present, holding the 1000 gold the dialog named.
		Assert.Equal(1000, UserData.Instance.Presents.Single().ActionInfo.Gold);
		// The server no longer offers a bonus, so a second start the same day gets none.
		Assert.False((bool)Ask("user/login_bonus")["has_bonus"]);
	}

	[Fact]
	public void TheDaysNewsFollowsTheBonusAndItsCloseTurnsTheFooterOn()
	{
		home = HomeManager.instance;
		TakeTheLoginBonus();
		RunUntil(() => home.panelInfoWeb.activeSelf);
		var page = UnityEngine.Object.FindObjectOfType<WebViewObject>();
		Assert.Equal("http://portal.app.example/app_info/", page.Url);
		Assert.True(page.Visibility);
		Assert.Equal("お知らせ", home.panelInfoWeb.transform.Find("Label(Info)").GetComponent<UILabel>().text);
		Assert.Equal("竜の巣へようこそ！", home.informationManager.messageLabel.text);	// the ticker's notice
		// Still disabled while the news is open.
		Assert.False(GameObject.Find("FooterButtonManager/Footer(05_Gacha)/ButtonSprite(05_Gacha)").GetComponent<UIButton>().isEnabled);

		Tap(NewsClose);
		Assert.False(page.Visibility);
		RunUntil(() => GameObject.Find("FooterButtonManager/Footer(05_Gacha)/ButtonSprite(05_Gacha)").GetComponent<UIButton>().isEnabled);
		Footer("05_Gacha");
		RunUntil(() => home.panelGacha.activeSelf);
	}

	[Fact]
	public void APremiumDrawTakesTheTicketAndShowsTheFangDrawn()
	{
		ComeHome();
		Assert.False(home.DialogPremium.activeSelf);
		Footer("05_Gacha");
		RunUntil(() => Shown(Gacha + "Button(EnterGachaPremium)"));
		var ticket = home.panelGacha.GetComponentInChildren<PremiumGachaManager>();
		// The ticket count label reads one.
		Assert.Equal("1", ticket.transform.Find("Sprite(Frame)/Label(Num)").GetComponent<UILabel>().text);
		Assert.True(ticket.spriteTicket.activeSelf);
		Tap(Gacha + "Button(EnterGachaPremium)");
		Tap("_HomeManager/DialogPremium/Button(OK)");
		// Waits for the detail's scale to reach one, not only for it to be active, before reading
		// and tapping it.
		RunUntil(() => home.DialogMonsterDetail.activeSelf && home.DialogMonsterDetail.transform.localScale == Vector3.one);
		// Four fangs: the new user's three and the drawn one at index 3.
		Assert.Equal(4, user.Fangs.Count);
		Assert.Contains(user.Fangs[3].CardId, new[] { 11003, 11004 });	// the ticket's lot
		// Emeralds stay at 10: the ticket paid for the draw.
		Assert.Equal(10, user.Emerald);
		Assert.Equal(user.Fangs[3].Name, home.DialogMonsterDetail.GetComponentInChildren<MonsterDetailManager>().labelName.text);

		Tap("_HomeManager/DialogMonsterDetail/MonsterDetail");
		Assert.False(home.DialogMonsterDetail.activeSelf);
		Assert.True(home.panelGacha.activeSelf);
	}

	[Fact]
	public void ASerialCodesRewardComesToThePresentBoxAndIsReadThere()
	{
		ComeHome();
		// Counted after ComeHome, so the new present lands at index sent.
		int sent = user.Presents.Count;	// the day's login bonus
		Footer("06_Etc");
		RunUntil(() => Shown(Option + "Button(Serial)"));
		Tap(Option + "Button(Serial)");
		// OnSubmit stands for the code typed into the input dialog.
		GameObject.Find("InputDialog").SendMessage("OnSubmit", "welcome");
		RunUntil(() => user.Presents.Count == sent + 1);
		var present = user.Presents[sent];
		Assert.Equal(5, present.ActionInfo.Emerald);
		Tap("CommonDialog/Button0");

		Footer("01_Home");
		// The present badge shows the new count, sent + 1.
		RunUntil(() => Shown("_HomeManager/Button(Present)") && home.labelPresent.text == (sent + 1).ToString());
		Tap("_HomeManager/Button(Present)");
		RunUntil(() => home.panelPresentBox.activeSelf);
		var list = home.panelPresentBox.GetComponentInChildren<PresentListManager>();
		var row = list.GetComponentsInChildren<PresentButton>().Single(b => b.labelMessage.text == present.Message);
		Assert.Equal("受信", row.labelRecieve.text);
		// Reading the row turns its label from 受信 to 表示.
		row.SendMessage("OnClick");
		Assert.True(list.presentDialog.gameObject.activeSelf);
		Assert.Equal(present.Message, list.presentDialog.labelMessage.text);
		Assert.False(list.presentDialog.buttonGacha.activeSelf);
		Assert.Equal("表示", row.labelRecieve.text);
		RunUntil(() => user.NewPresent == sent);
	}

	[Fact]
	public void APresentHoldingAFangIsSummonedFromTheBox()
	{
		ComeHome();
		Footer("06_Etc");
		RunUntil(() => Shown(Option + "Button(Serial)"));
		Tap(Option + "Button(Serial)");
		// This code's reward holds a fang; Presents.Count == 2 counts the login bonus and this
		// one.
		GameObject.Find("InputDialog").SendMessage("OnSubmit", "FANG");
		RunUntil(() => user.Presents.Count == 2);
		var present = user.Presents.Last();
		Tap("CommonDialog/Button0");

		Footer("01_Home");
		RunUntil(() => Shown("_HomeManager/Button(Present)"));
		Tap("_HomeManager/Button(Present)");
		RunUntil(() => home.panelPresentBox.activeSelf);
		var list = home.panelPresentBox.GetComponentInChildren<PresentListManager>();
		list.GetComponentsInChildren<PresentButton>().Single(b => b.labelMessage.text == present.Message).SendMessage("OnClick");
		list.presentDialog.buttonGacha.SendMessage("OnClick");
		// The box closes at the tap, before the fang has arrived.
		Assert.False(home.panelPresentBox.activeSelf);
		RunUntil(() => user.Fangs.Count == 4);
		Assert.Equal(11004, user.Fangs[3].CardId);
		Assert.True(present.Read);
		// The server also holds four fangs.
		Assert.Equal(4, ((JArray)Ask("user/get_all")["fangs"]).Count);
		// the drawn fang's place in the results, framed by its rarity
		RunUntil(() => home.DialogGacha10Result.GetComponentsInChildren<UISprite>(true).Any(s => s.name == "Sprite(Fang)" && s.spriteName == "mc_item_fang_r2"));
		Assert.Contains(home.DialogGacha10Result.GetComponentsInChildren<UISprite>(true), s => s.name == "Sprite(Fang)" && s.spriteName == "mc_item_fang_r2");
	}

	[Fact]
	public void AnAchievedMissionSendsItsRewardAndHomesBackButtonLeavesItsDetail()
	{
		ComeHome();
		int sent = user.Presents.Count;
		// Reported straight to the server, so no dungeon has to be played.
		Ask("/quests/update_user_stat", new JObject { { "stats", new JObject { { "=tutorial_dungeon", 1 } } } });	// the tutorial's end, as it reports it, counts for the first mission
		Tap("_HomeManager/Button(Mission)");
		QuestManager quests = null;
		// The assignment in the lambda keeps the manager once it is found, and the wait ends when
		// the row named Quest:1 is built.
		RunUntil(() => (quests = UnityEngine.Object.FindObjectOfType<QuestManager>()) != null && quests.GetComponentsInChildren<QuestItemManager>().Any(q => q.name == "Quest:1"));
		// Single: only one mission row is shown.
		var row = quests.GetComponentsInChildren<QuestItemManager>().Single();
		Assert.Equal("チュートリアルを終える", row.itemName.text);	// the review mission follows it
		Assert.Equal("達成！", row.bottomLabel.text);
		Assert.True(row.achievedMark.gameObject.activeSelf);
		Assert.False(home.buttonBack.activeSelf);

		row.SendMessage("OnClick");
		// Tapping the achieved row sends its reward to the present box, one more present.
		RunUntil(() => user.Presents.Count == sent + 1);
		var detail = UnityEngine.Object.FindObjectOfType<QuestDetailManager>();
		Assert.Equal("チュートリアルを終える", detail.titleLabel.text);
		Assert.Equal(5, user.Presents.Last().ActionInfo.Emerald);
		// The first mission given, the next one opened.
		Assert.Equal(new[] { "Given", "Opened" }, Ask("quests/list")["quests"].Select(q => (string)q["status"]));

		// the reward taken to the box, whose close shows the mission's cut-in; its button closes it
		Tap("_HomeManager/Button(Present)");
		RunUntil(() => home.panelPresentBox.activeSelf);
		Tap("_HomeManager/panelPresentBox/Button(Close)");
		Assert.False(home.panelPresentBox.activeSelf);
		RunUntil(() => Shown("SpecialCutin/Button(Close)"));
		var cutin = GameObject.Find("SpecialCutin").GetComponent<SpecialCutin>();
		Assert.Equal("ミッション達成", cutin.titleLabel.text);
		Assert.Equal("ミッションを達成しました。報酬を受け取ってください。", cutin.messageLabel.text);
		Tap("SpecialCutin/Button(Close)");
		RunUntil(() => !cutin.gameObject.activeSelf);
		Assert.False(cutin.gameObject.activeSelf);
		// DialogBarrier would block taps if left open.
		Assert.False(Shown("DialogBarrier"));	// no modal left open

		Tap("_HomeManager/buttonBack");	// the story list, hidden, does not take it
		// The detail hides; the list stays active in the hierarchy.
		RunUntil(() => !detail.gameObject.activeInHierarchy);
		Assert.False(detail.gameObject.activeInHierarchy);
		Assert.True(quests.gameObject.activeInHierarchy);
		Assert.False(home.buttonBack.activeSelf);
	}

	[Fact]
	public void TheTrophyDialogShowsTheBestSoulOfHelheim()
	{
		ComeHome();
		Assert.False(home.trophyDialog.gameObject.activeSelf);
		Tap("_HomeManager/Button(Trophy)");
		Assert.True(home.trophyDialog.gameObject.activeSelf);
		Assert.Equal(user.Trophy.Helheim.MaxSoul.ToString(), home.trophyDialog.MaxSoul.text);
		Tap("_HomeManager/trophyDialog/Button(Close)");
		Assert.False(home.trophyDialog.gameObject.activeSelf);
	}

	[Fact]
	public void TheOptionsSetTheNameAndKeepTheVolume()
	{
		ComeHome();
		Footer("06_Etc");
		RunUntil(() => Shown(Option + "Button(Name)"));
		// The option panel shows the user's invite id and user code.
		Assert.Equal(user.InviteId, home.optionInviteLabel.text);
		Assert.Equal(user.UserCode.ToString(), home.optionUserNoLabel.text);
		Tap(Option + "Button(Name)");
		// The first button goes on to the name input.
		Tap("CommonDialog/Button0");	// 変更する
		GameObject.Find("InputDialog").SendMessage("OnSubmit", "りゅう");
		RunUntil(() => user.Name == "りゅう");
		Assert.Equal("りゅう", (string)Ask("user/get_all")["user"]["name"]);

		// Setting the slider's value stands for a drag.
		GameObject.Find(Option + "volumeBGMslider").GetComponent<UISlider>().value = 0.25f;	// the slider dragged
		// GetFloat returns its default 1 when nothing is stored, so 0.25 shows the slider wrote
		// it.
		Assert.Equal(0.25f, PellevoLib.CS.PlayerPrefs.GetFloat("volumeBGM", 1f));	// kept for the next start
	}

	[Fact]
	public void AMovingCodeTakesTheAccountToAnotherDevice()
	{
		ComeHome();
		int code = user.UserCode;
		Footer("06_Etc");
		RunUntil(() => Shown(Option + "Button(Moving)"));
		Tap(Option + "Button(Moving)");
		RunUntil(() => Shown(Frame + "MovingMain/Button(Publish)"));
		Tap(Frame + "MovingMain/Button(Publish)");
		MovingPublishDialogManager publish = null;
		RunUntil(() => (publish = UnityEngine.Object.FindObjectOfType<MovingPublishDialogManager>()) != null);
		// The code is read from the publish dialog's label, eight characters long.
		string moving = publish.MovingCodeLabel.text;
		Assert.Equal(8, moving.Length);

		// The second boot makes a new user; ComeHome then sets home and user again for it.
		BehindTheCheck.Boot();	// another device: a new user
		BehindTheCheck.Home();
		ComeHome();
		Assert.NotEqual(code, user.UserCode);
		Footer("06_Etc");
		RunUntil(() => Shown(Option + "Button(Moving)"));
		Tap(Option + "Button(Moving)");
		RunUntil(() => Shown(Frame + "MovingMain/Button(Use)"));
		Tap(Frame + "MovingMain/Button(Use)");
		RunUntil(() => Shown(Frame + "MovingConfirm/Button(OK)"));
		Tap(Frame + "MovingConfirm/Button(OK)");
		GameObject.Find("InputDialog").SendMessage("OnSubmit", moving);
		RunUntil(() => Shown("CommonDialog/Button0"));
		Tap("CommonDialog/Button0");	// the game starts again, as the moved user
		// After the restart the wait also covers the web API being ready, so the Ask below runs as
		// the moved user.
		RunUntil(() => Application.loadedLevelName == "00_Initialize" && WebApiManager.State == WebApiManager.ApiState.Ready);
		Assert.Equal(code, (int)Ask("user/get_all")["user"]["user_code"]);
	}

	[Fact]
	public void AnInviteIdOfAnotherUserBringsTheInviteReward()
	{
		ComeHome();
		// Read before the second boot, which replaces user.
		string inviteId = user.InviteId;
		BehindTheCheck.Boot();	// the invited player, on another device
		BehindTheCheck.Home();
		ComeHome();
		Footer("06_Etc");
		RunUntil(() => Shown(Option + "Button(Invite)"));
		Assert.False(home.inviteDialogManager.gameObject.activeSelf);
		Tap(Option + "Button(Invite)");
		Tap("_HomeManager/inviteDialogManager/buttonOk");
		// These messages stand for typing into the native dialog and pressing its OK.
		GameObject.Find("NativeDialog").SendMessage("Input", inviteId);
		GameObject.Find("NativeDialog").SendMessage("Press", "Ok");
		RunUntil(() => user.InviteInfo.UsedInToday);
		// 60: the new user's 10 emeralds and the reward's 50.
		Assert.Equal(60, user.Emerald);
		Assert.Equal(string.Format(StringManager.GetString("System:INVITE_SUCCESS"), "竜のエメラルド 50個"), CommonDialog.Instance.labelMessage.text);
		Assert.False(home.inviteDialogManager.gameObject.activeSelf);
		// A second registration of the same id is refused by the server.
		Assert.Equal("already_registered", (string)Ask("user/register_invite_id", new JObject { { "invite_id", inviteId } })["result"]);
	}

	[Fact]
	public void TheShopExchangesEmeraldsForAnItemAndOpensTheNoEmeraldDialogWhenTheyRunOut()
	{
		ComeHome();
		Footer("04_Shop");
		RunUntil(() => Shown(ShopMenu + "Button(Exchange)"));
		Tap(ShopMenu + "Button(Exchange)");
		const string change = "_HomeManager/dialogBuyTicketList/Container/BuyTicketListManager/stamina_set/Sprite(Base)/Button(Change)";
		RunUntil(() => Shown(change));
		var row = GameObject.Find(change).transform.parent;
		// Three stamina potions, with one already owned.
		Assert.Equal("スタミナ回復薬 3個", row.Find("Label(Name)").GetComponent<UILabel>().text);
		Assert.Equal("1個所持", row.Find("Sprite(Icon)/Label(Num)").GetComponent<UILabel>().text);
		Tap(change);
		Tap("CommonDialog/Button0");	// はい
		// The exchange costs all 10 emeralds.
		RunUntil(() => user.Emerald == 0);
		// Four: the one owned and the three bought.
		Assert.Equal(4, user.FindStackItemById(1003).Num);
		Assert.Equal("アイテム交換完了", CommonDialog.Instance.labelTitle.text);
		Tap("CommonDialog/Button1");	// 閉じる

		Assert.False(home._noEmeraldDialog.activeSelf);
		// Tried again with no emeralds: the no-emerald dialog opens and the list is hidden.
		Tap(change);
		Tap("CommonDialog/Button0");
		Assert.True(home._noEmeraldDialog.activeSelf);
		Assert.False(home.dialogBuyTicketList.gameObject.activeSelf);
		Tap("_HomeManager/_noEmeraldDialog/Button(Close)");
		Assert.False(home._noEmeraldDialog.activeSelf);
		// The server also holds no emeralds after the failed second try.
		Assert.Equal(0, (int)Ask("user/get_all")["user"]["emerald"]);
	}

	[Fact]
	public void TheShopRestoresTheStaminaForAnEmerald()
	{
		ComeHome();
		// The run is started only on the server; going home again reloads the lowered stamina.
		Ask("game/start", new JObject { { "dungeon_id", 1 } });	// a run took some stamina
		BehindTheCheck.Home();	// and the player came home again
		ComeHome();
		Assert.True(user.StaminaNow < user.StaminaMax);
		Footer("04_Shop");
		RunUntil(() => Shown(ShopMenu + "Button(Stamina)"));
		Tap(ShopMenu + "Button(Stamina)");
		Tap("CommonDialog/Button0");	// はい
		// One emerald, 10 down to 9, fills the stamina to its max.
		RunUntil(() => user.Emerald == 9);
		Assert.Equal(user.StaminaMax, user.StaminaNow);
		Assert.Equal(user.StaminaMax, (int)Ask("user/get_all")["user"]["stamina"]);
		// The label updates later than the user data, so it is waited for.
		RunUntil(() => home.emeraldNumber.text == "9");
	}

	[Fact]
	public void AnEmeraldPurchaseStaysUnpaid()
	{
		ComeHome();
		var payment = PaymentManager.Instance;
		Assert.False(payment._dialogNotBilling.activeSelf);
		Footer("04_Shop");
		RunUntil(() => Shown(ShopMenu + "Button(Emerald)"));
		Tap(ShopMenu + "Button(Emerald)");
		Tap("_HomeManager/panelShop/panelEmeraldMenu/Button(0)");
		// The purchase ends on the payment error dialog, not on the complete one.
		RunUntil(() => payment._dialogError.activeSelf);
		Assert.False(payment._dialogComplete.activeSelf);
		// Nothing is added, locally or on the server.
		Assert.Equal(10, user.Emerald);
		Assert.Equal(10, (int)Ask("user/get_all")["user"]["emerald"]);
	}

	[Fact]
	public void AFriendSummonDrawsForEachPlayerWhoBetInTheRoom()
	{
		ComeHome();
		// Set before the list opens, so the room is made at this position.
		LocationWrapper.IsDebug = true;	// the code's own stand-in for a position fix
		LocationWrapper.Latitude = 35.68f;
		LocationWrapper.Longitude = 139.76f;
		Footer("05_Gacha");
		RunUntil(() => Shown(Gacha + "Button(EnterGachaFriend)"));
		Tap(Gacha + "Button(EnterGachaFriend)");	// a new user has no name yet: it is asked for first
		Tap("CommonDialog/Button0");	// はい
		GameObject.Find("InputDialog").SendMessage("OnSubmit", "りゅう");
		RunUntil(() => user.Name == "りゅう");
		Tap("CommonDialog/Button0");	// 閉じる
		Tap(Gacha + "Button(EnterGachaFriend)");
		var list = home.friendRoomListDialog.GetComponent<FriendGachaRoomListManager>();
		// The list's client is usable once it has joined the lobby.
		RunUntil(() => list.Client != null && list.Client.State == ExitGames.Client.Photon.LoadBalancing.ClientState.JoinedLobby);
		// Kept so the wait below can tell when the room's answer has changed it.
		var stat = list.Client.LocalGamePlayer.FriendStat;
		Tap("_HomeManager/FriendGacha/Button(CreateRoom)");
		RunUntil(() => list.Client.State == ExitGames.Client.Photon.LoadBalancing.ClientState.Joined);
		RunUntil(() => list.Client.LocalGamePlayer.FriendStat != stat);	// the room's relations, asked as it opened, answered

		// a friend nearby, on another device, joins the room and bets
		var login = (JObject)JToken.Parse(new System.Net.Http.HttpClient().PostAsync(BehindTheCheck.ServerUrl + "/login", new System.Net.Http.StringContent("{}")).GetAwaiter().GetResult().Content.ReadAsStringAsync().GetAwaiter().GetResult());
		var friend = new FriendGacha.GameClient((int)login["user_code"], "ともだち");
		// The player properties the room reads from each player.
		friend.LocalPlayer.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "UserId", (int)login["user_id"] }, { "UserCode", (int)login["user_code"] }, { "DeviceId", (string)login["device_id"] }, { "FangCardId", 11001 } });
		friend.ConnectToRegionMaster("jp");
		// The friend's client runs only when Service is called, so every wait calls it.
		RunUntil(() => { friend.Service(); return friend.State == ExitGames.Client.Photon.LoadBalancing.ClientState.JoinedLobby; });
		friend.JoinRoom(list.Client.CurrentRoom.Name);
		RunUntil(() => { friend.Service(); return friend.State == ExitGames.Client.Photon.LoadBalancing.ClientState.Joined; });
		// Set on the friend's client; the room sees it once Service sends it.
		friend.LocalGamePlayer.Bet = true;

		const string buttons = "_HomeManager/FriendGachaRoom/Panel(45_FriendGachaRoom)/Container(Bottom)/Container(Buttons)/";
		Tap(buttons + "Button(EnterGachaPremium)");	// the bet
		// Go is tapped only when both players are in and both have bet.
		RunUntil(() => { friend.Service(); var players = list.Client.CurrentRoom.Players.Values; return players.Count == 2 && players.All(p => ((FriendGacha.GamePlayer)p).Bet); });
		Tap(buttons + "Button(Go)");
		RunUntil(() => { friend.Service(); return home.now_friend_gacha_play; });
		// as its plate counts them: premium for its bet and for its first draw with the friend, a bonus for each bet
		Assert.Equal(new[] { -1, -1, 1, 1 }, home.friendGachaFangs.Select(f => System.Math.Sign(f.Type)));
		// Seven: the three the user began with and the four drawn.
		Assert.Equal(7, user.Fangs.Count);
		// Down from the 10 a new user holds to 5.
		Assert.Equal(5, user.Emerald);
		// The drawn fangs are the user's last four, in the order the plate shows them.
		Assert.Equal(user.Fangs.Skip(3).Select(f => f.Id), home.friendGachaFangs.Select(f => f.Fang.Id));
		var room = home.friendRoomDialog.GetComponent<FriendGachaRoomManager>();
		// The user's name shows on one of the visible name plates in the results.
		Assert.Contains(user.Name, room.gachaPre.GetComponentsInChildren<UILabel>().Where(l => l.transform.parent.name == "Sprite(NameBase)" && l.gameObject.activeInHierarchy).Select(l => l.text));
		// The friend's client is let go so it does not stay in the room after the test.
		friend.Disconnect();
	}
}
