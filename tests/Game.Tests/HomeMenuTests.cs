using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// 02_Home's menus against the server stand-in, behind the piracy check: each test presses a menu's buttons as the player does.
public class HomeMenuTests : IDisposable
{
	readonly HomeManager home;
	readonly UserData user;

	public HomeMenuTests()
	{
		BehindTheCheck.Boot();
		BehindTheCheck.Home();
		RunUntil(() => UserData.Instance.IsReady && UserData.Instance.Presents.Count > 0);	// the day's login bonus, as home opens
		home = HomeManager.instance;
		user = UserData.Instance;
	}

	public void Dispose()
	{
		LocationWrapper.IsDebug = false;
		BehindTheCheck.End();
	}

	static void RunUntil(Func<bool> done) { BehindTheCheck.RunUntil(done); }

	// the server's own answer for this user
	JToken Ask(string path, JObject param = null)
	{
		JToken answer = null;
		WebApiManager.Instance.Request(path, param, res => answer = res);
		RunUntil(() => answer != null);
		return answer;
	}

	[Fact]
	public void APremiumDrawTakesThePremiumTicketAndShowsTheFangDrawn()
	{
		home.OpenGacha();
		var ticket = home.panelGacha.GetComponentInChildren<PremiumGachaManager>();
		Assert.Equal("1", ticket.transform.Find("Sprite(Frame)/Label(Num)").GetComponent<UILabel>().text);
		Assert.True(ticket.spriteTicket.activeSelf);
		home.OpenDialogPremium();
		home.gachaPremiumPlay();
		RunUntil(() => user.Fangs.Count == 4);
		Assert.Contains(user.Fangs[3].CardId, new[] { 11003, 11004 });	// the ticket's lot
		Assert.Equal(10, user.Emerald);
		Assert.Equal(user.Fangs[3].Rarity < 3 ? "fang_1" : "fang_2", UnityEngine.Object.FindObjectOfType<GachaAnimeManager>().spriteGetFang.spriteName);
		Assert.Equal(user.Fangs[3].Name, home.DialogMonsterDetail.GetComponentInChildren<MonsterDetailManager>().labelName.text);

		home.UpdateUserAllForce();	// as the home does on its return
		RunUntil(() => user.FindStackItemById(HomeManager.PremiumTicketId).Num == 0);
		Assert.Equal("0", ticket.transform.Find("Sprite(Frame)/Label(Num)").GetComponent<UILabel>().text);
		Assert.True(ticket.spriteEmerald.activeSelf);
	}

	[Fact]
	public void ASerialCodesRewardComesToThePresentBoxAndIsReadThere()
	{
		int sent = user.Presents.Count;	// the day's login bonus, sent as home opened
		home.OnSerialDialog();
		GameObject.Find("InputDialog").SendMessage("OnSubmit", "welcome");
		RunUntil(() => user.Presents.Count == sent + 1);
		UnityEngine.Host.RunFrame();
		var present = user.Presents[sent];
		Assert.Equal(5, present.ActionInfo.Emerald);
		Assert.Equal((sent + 1).ToString(), home.labelPresent.text);

		home.OpenPresentBox();
		var list = home.panelPresentBox.GetComponentInChildren<PresentListManager>();
		var button = list.GetComponentsInChildren<PresentButton>().Single(b => b.gameObject.activeSelf && b.labelMessage.text == present.Message);
		Assert.Equal("受信", button.labelRecieve.text);
		button.OnClickButton();
		Assert.Equal(present.Message, list.presentDialog.labelMessage.text);
		Assert.Equal("表示", button.labelRecieve.text);
		UnityEngine.Host.RunFrame();
		Assert.Equal(sent, UserData.Instance.NewPresent);
	}

	[Fact]
	public void APresentHoldingAFangIsSummonedFromTheBox()
	{
		Ask("user/serial_code", new JObject { { "code", "FANG" } });
		home.UpdateUserAllForce();
		RunUntil(() => user.Presents.Count == 2);
		var present = user.Presents.Last();
		home.OpenPresentBox();
		var list = home.panelPresentBox.GetComponentInChildren<PresentListManager>();
		list.GetComponentsInChildren<PresentButton>().Single(b => b.gameObject.activeSelf && b.labelMessage.text == present.Message).OnClickButton();
		Assert.True(list.presentDialog.buttonGacha.activeSelf);
		list.presentDialog.OnGacha();
		RunUntil(() => user.Fangs.Count == 4);
		Assert.Equal(11004, user.Fangs[3].CardId);
		Assert.True(present.Read);
		Assert.Equal(4, ((JArray)Ask("user/get_all")["fangs"]).Count);
		// the drawn fang's place in the results, framed by its rarity
		Func<bool> shown = () => home.DialogGacha10Result.GetComponentsInChildren<UISprite>(true).Any(s => s.name == "Sprite(Fang)" && s.spriteName == "mc_item_fang_r2");
		RunUntil(shown);
		Assert.True(shown());
	}

	[Fact]
	public void TheOptionsShowTheUsersIdsAndSetTheName()
	{
		home.OpenOption();
		Assert.Equal(user.InviteId, home.optionInviteLabel.text);
		Assert.Equal(user.UserCode.ToString(), home.optionUserNoLabel.text);
		home.panelOption.GetComponent<OptionManager>().OpenChangeName();
		CommonDialog.Instance.OnButton0();
		GameObject.Find("InputDialog").SendMessage("OnSubmit", "りゅう");
		RunUntil(() => user.Name == "りゅう");
		Assert.Equal("りゅう", (string)Ask("user/get_all")["user"]["name"]);
		Assert.Equal(StringManager.GetString("System:CHANGE_NAME_SUCCESS"), CommonDialog.Instance.labelMessage.text);

		var options = home.panelOption.GetComponent<OptionManager>();
		options.volumeBGMslider.GetComponent<UISlider>().value = 0.25f;
		options.ChangeBGMVolume();
		Assert.Equal(0.25f, PellevoLib.CS.PlayerPrefs.GetFloat("volumeBGM", 1f));	// kept for the next start
	}

	[Fact]
	public void TheLoginBonusOfTheDayIsSentOnceAndItsSheetShowsTodayAndTomorrow()
	{
		Assert.Equal(1000, user.Presents.Single().ActionInfo.Gold);
		var dialog = UnityEngine.Object.FindObjectOfType<DialogLoginBonusManager>();
		Assert.Equal("ゴールド 1000G", dialog.today_reward);
		Assert.Equal("竜のウロコ 20枚", dialog.next_reward);
		Assert.Equal(new[] { "1日目", "2日目", "3日目" }, dialog.GetComponentsInChildren<UILabel>().Select(l => l.text).Where(t => t.EndsWith("日目")));

		dialog.GetComponent<GenericDialog>().OnButton0();
		Assert.False(home.is_disp_login_bonus);
		Assert.False((bool)Ask("user/login_bonus")["has_bonus"]);
	}

	[Fact]
	public void AnAchievedMissionIsListedAndItsRewardSentToThePresentBox()
	{
		int sent = user.Presents.Count;
		home.TutorialPrefabClear("1");	// the tutorial's end counts for the first mission
		home.OpenMissionButton();
		var quests = UnityEngine.Object.FindObjectOfType<QuestManager>();
		RunUntil(() => quests.allItems.Count > 0);
		UnityEngine.Host.RunFrame();
		var row = quests.GetComponentsInChildren<QuestItemManager>().Single(q => q.gameObject.activeInHierarchy);
		Assert.Equal("チュートリアルを終える", row.itemName.text);	// the review mission follows it
		Assert.Equal("達成！", row.bottomLabel.text);
		Assert.True(row.achievedMark.gameObject.activeSelf);

		var button = row.GetComponent<UIButton>();
		button.onClick.Add(new EventDelegate(quests.OnItemClick));	// as the scene wires the row
		button.OnClick();
		RunUntil(() => user.Presents.Count == sent + 1);
		Assert.Equal("チュートリアルを終える", UnityEngine.Object.FindObjectOfType<QuestDetailManager>().titleLabel.text);
		Assert.Equal(5, user.Presents.Last().ActionInfo.Emerald);
		Assert.Equal(new[] { "Given", "Opened" }, Ask("quests/list")["quests"].Select(q => (string)q["status"]));
	}

	[Fact]
	public void TheInformationTickerShowsTheServersNoticeAndTheNoticesOpenInTheWebView()
	{
		home.OpenOption();
		Assert.Equal("竜の巣へようこそ！", home.informationManager.messageLabel.text);
		home.panelOption.GetComponent<OptionManager>().OpenInfo();
		var page = UnityEngine.Object.FindObjectOfType<WebViewObject>();
		Assert.Equal("http://portal.example/app_info/", page.Url);
		Assert.True(page.Visibility);
		Assert.Equal("お知らせ", home.panelInfoWeb.transform.Find("Label(Info)").GetComponent<UILabel>().text);
	}

	[Fact]
	public void TheTrophyDialogShowsTheBestSoulOfHelheim()
	{
		home.PushTrophy();
		Assert.True(home.trophyDialog.gameObject.activeSelf);
		Assert.Equal(user.Trophy.Helheim.MaxSoul.ToString(), home.trophyDialog.MaxSoul.text);
	}

	[Fact]
	public void AMovingCodeTakesTheAccountToAnotherDevice()
	{
		int code = user.UserCode;
		home.panelOption.GetComponent<OptionManager>().OpenMoving();
		UnityEngine.Object.FindObjectOfType<MovingMainDialogManager>().OnPublishClick();
		MovingPublishDialogManager publish = null;
		RunUntil(() => (publish = UnityEngine.Object.FindObjectOfType<MovingPublishDialogManager>()) != null);
		string moving = publish.MovingCodeLabel.text;
		Assert.Equal(8, moving.Length);

		BehindTheCheck.Boot();	// another device: a new user
		BehindTheCheck.Home();
		RunUntil(() => UserData.Instance.IsReady);
		Assert.NotEqual(code, UserData.Instance.UserCode);
		HomeManager.instance.panelOption.GetComponent<OptionManager>().OpenMoving();
		UnityEngine.Object.FindObjectOfType<MovingMainDialogManager>().OnUseClick();
		UnityEngine.Object.FindObjectOfType<MovingConfirmDialogManager>().OnOkClick();
		GameObject.Find("InputDialog").SendMessage("OnSubmit", moving);
		RunUntil(() => CommonDialog.Instance.gameObject.activeSelf);
		CommonDialog.Instance.OnButton0();	// the game starts again, as the moved user
		RunUntil(() => Application.loadedLevelName == "00_Initialize" && WebApiManager.State == WebApiManager.ApiState.Ready);
		Assert.Equal(code, (int)Ask("user/get_all")["user"]["user_code"]);
	}

	[Fact]
	public void AnInviteIdOfAnotherUserBringsTheInviteReward()
	{
		string inviteId = user.InviteId;
		BehindTheCheck.Boot();	// the invited player, on another device
		BehindTheCheck.Home();
		RunUntil(() => UserData.Instance.IsReady);
		var invited = UserData.Instance;
		HomeManager.instance.OnInviteDialog();
		HomeManager.instance.inviteDialogManager.OnOk();
		GameObject.Find("NativeDialog").SendMessage("Input", inviteId);
		GameObject.Find("NativeDialog").SendMessage("Press", "Ok");
		RunUntil(() => invited.InviteInfo.UsedInToday);
		Assert.Equal(60, invited.Emerald);
		Assert.Equal(string.Format(StringManager.GetString("System:INVITE_SUCCESS"), "竜のエメラルド 50個"), CommonDialog.Instance.labelMessage.text);
		Assert.Equal("already_registered", (string)Ask("user/register_invite_id", new JObject { { "invite_id", inviteId } })["result"]);
	}

	[Fact]
	public void TheShopExchangesEmeraldsForAnItem()
	{
		home.OpenShop();
		home.dialogBuyTicketList.OnOpen();
		UnityEngine.Host.RunFrame();
		var list = home.dialogBuyTicketList.GetComponentInChildren<BuyTicketListManager>();
		var row = list.transform.Find("stamina_set/Sprite(Base)");
		Assert.Equal("スタミナ回復薬 3個", row.Find("Label(Name)").GetComponent<UILabel>().text);
		Assert.Equal("1個所持", row.Find("Sprite(Icon)/Label(Num)").GetComponent<UILabel>().text);
		var change = row.Find("Button(Change)").GetComponent<UIButton>();
		change.onClick.Add(new EventDelegate(list.BuyTicketConfirm));	// as the scene wires the button
		change.OnClick();
		CommonDialog.Instance.OnButton0();
		RunUntil(() => user.Emerald == 0);
		Assert.Equal(4, user.FindStackItemById(1001).Num);
		Assert.Equal("アイテム交換完了", CommonDialog.Instance.labelTitle.text);
	}

	[Fact]
	public void TheShopRestoresTheStaminaForAnEmerald()
	{
		Ask("game/start", new JObject { { "dungeon_id", 1 } });	// a run took some stamina
		home.UpdateUserAllForce();
		RunUntil(() => user.StaminaNow < user.StaminaMax);
		home.OpenShop();
		home.OpenStaminaRecoveryDialog();
		CommonDialog.Instance.OnButton0();
		RunUntil(() => user.Emerald == 9);
		Assert.Equal(user.StaminaMax, user.StaminaNow);
		Assert.Equal(StringManager.GetString("System:STAMINA_RECOVERED"), CommonDialog.Instance.labelTitle.text);
		UnityEngine.Host.RunFrame();
		Assert.Equal("9", home.emeraldNumber.text);
	}

	[Fact]
	public void AnEmeraldPurchaseStaysUnpaid()
	{
		home.OpenShop();
		var payment = PaymentManager.Instance;
		payment.BuyEmerald(0);
		RunUntil(() => payment._dialogError.activeSelf);
		Assert.True(payment._dialogError.activeSelf);
		Assert.Equal(10, user.Emerald);
		Assert.Equal(10, (int)Ask("user/get_all")["user"]["emerald"]);
	}

	[Fact]
	public void AFriendSummonDrawsForEachPlayerWhoBetInTheRoom()
	{
		LocationWrapper.IsDebug = true;	// the code's own stand-in for a position fix
		LocationWrapper.Latitude = 35.68f;
		LocationWrapper.Longitude = 139.76f;
		home.StartOpenFriendTop();
		var list = home.friendRoomListDialog.GetComponent<FriendGachaRoomListManager>();
		RunUntil(() => list.Client != null && list.Client.State == ExitGames.Client.Photon.LoadBalancing.ClientState.JoinedLobby);
		list.CreateRoom();
		RunUntil(() => list.Client.State == ExitGames.Client.Photon.LoadBalancing.ClientState.Joined);

		// a friend nearby, on another device, joins the room and bets
		var login = (JObject)JToken.Parse(new System.Net.Http.HttpClient().PostAsync(BehindTheCheck.ServerUrl + "/login", new System.Net.Http.StringContent("{}")).Result.Content.ReadAsStringAsync().Result);
		var friend = new FriendGacha.GameClient((int)login["user_code"], "ともだち");
		friend.LocalPlayer.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "UserId", (int)login["user_id"] }, { "UserCode", (int)login["user_code"] }, { "DeviceId", (string)login["device_id"] }, { "FangCardId", 11001 } });
		friend.ConnectToRegionMaster("jp");
		RunUntil(() => { friend.Service(); return friend.State == ExitGames.Client.Photon.LoadBalancing.ClientState.JoinedLobby; });
		friend.JoinRoom(list.Client.CurrentRoom.Name);
		RunUntil(() => { friend.Service(); return friend.State == ExitGames.Client.Photon.LoadBalancing.ClientState.Joined; });
		friend.LocalGamePlayer.Bet = true;

		var room = home.friendRoomDialog.GetComponent<FriendGachaRoomManager>();
		room.BetGacha();
		RunUntil(() => { friend.Service(); var players = list.Client.CurrentRoom.Players.Values; return players.Count == 2 && players.All(p => ((FriendGacha.GamePlayer)p).Bet); });
		room.DrawGacha();
		RunUntil(() => { friend.Service(); return home.now_friend_gacha_play; });
		Assert.Equal(4, user.Fangs.Count);
		Assert.Equal(5, user.Emerald);
		Assert.Equal(user.Fangs[3].Id, home.friendGachaFangs.Single().Fang.Id);
		Assert.Equal(user.Name, room.gachaPre.GetComponentsInChildren<UILabel>().Single(l => l.transform.parent.name == "Sprite(NameBase)" && l.gameObject.activeInHierarchy).text);
		friend.Disconnect();
	}
}
