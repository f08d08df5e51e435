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
		RunUntil(() => UserData.Instance.IsReady);
		UnityEngine.Host.Run(1f);
		home = HomeManager.instance;
		user = UserData.Instance;
	}

	// the objects kept across scenes go with the test, so that the next test makes its own
	public void Dispose()
	{
		UnityEngine.Host.RegisterScene("test_empty", () => { });
		BehindTheCheck.Fresh("test_empty");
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
	}

	[Fact]
	public void TheLoginBonusOfTheDayIsSentOnceAndItsSheetShowsTodayAndTomorrow()
	{
		home.CheckLoginBonusSheet();
		RunUntil(() => user.Presents.Count == 1);
		Assert.Equal(1000, user.Presents[0].ActionInfo.Gold);
		var dialog = UnityEngine.Object.FindObjectOfType<DialogLoginBonusManager>();
		Assert.Equal("ゴールド 1000G", dialog.today_reward);
		Assert.Equal("竜のウロコ 20枚", dialog.next_reward);
		Assert.Equal(new[] { "1日目", "2日目", "3日目" }, dialog.GetComponentsInChildren<UILabel>().Select(l => l.text).Where(t => t.EndsWith("日目")));

		dialog.GetComponent<GenericDialog>().OnButton0();
		Assert.False(home.is_disp_login_bonus);
		home.CheckLoginBonusSheet();
		RunUntil(() => !home.is_disp_login_bonus);
		Assert.False((bool)Ask("user/login_bonus")["has_bonus"]);
	}

	[Fact]
	public void TheMissionsListTheServersQuestsWithTheirProgress()
	{
		home.OpenMissionButton();
		var quests = UnityEngine.Object.FindObjectOfType<QuestManager>();
		RunUntil(() => quests.allItems.Count > 0);
		UnityEngine.Host.RunFrame();
		var row = quests.GetComponentsInChildren<QuestItemManager>().Single(q => q.gameObject.activeInHierarchy);
		Assert.Equal("チュートリアルを終える", row.itemName.text);	// the review mission follows it
		Assert.Equal("達成度: 0/1", row.bottomLabel.text);
		Assert.False(row.achievedMark.gameObject.activeSelf);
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
}
