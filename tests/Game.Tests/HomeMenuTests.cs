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
	public void PremiumGachaDrawsWithThePremiumTicket()
	{
		home.gachaPremiumPlay();
		RunUntil(() => user.Fangs.Count == 4);
		Assert.Contains(user.Fangs[3].CardId, new[] { 11003, 11004 });
		Assert.Equal(10, user.Emerald);
		Assert.Equal(0, (int)Ask("user/update_all")["stack_items"][0]["num"]);
	}

	[Fact]
	public void ASerialCodesRewardComesToThePresentBoxAndIsReadThere()
	{
		home.OnSerialDialog();
		GameObject.Find("InputDialog").SendMessage("OnSubmit", "welcome");
		RunUntil(() => user.Presents.Count == 1);
		UnityEngine.Host.RunFrame();
		Assert.Equal(5, user.Presents[0].ActionInfo.Emerald);
		Assert.Equal("1", home.labelPresent.text);

		home.panelPresentBox.SetActive(false);	// as the scene starts it
		home.OpenPresentBox();
		var list = home.panelPresentBox.GetComponentInChildren<PresentListManager>();
		var button = list.GetComponentsInChildren<PresentButton>().Single(b => b.gameObject.activeSelf);
		Assert.Equal("受信", button.labelRecieve.text);
		button.OnClickButton();
		Assert.Equal(user.Presents[0].Message, list.presentDialog.labelMessage.text);
		Assert.Equal("表示", button.labelRecieve.text);
		UnityEngine.Host.RunFrame();
		Assert.False(home.labelPresent.gameObject.activeSelf);
	}

	[Fact]
	public void TheOptionsShowTheUsersInviteIdAndNumber()
	{
		home.OpenOption();
		Assert.Equal(user.InviteId, home.optionInviteLabel.text);
		Assert.Equal(user.UserCode.ToString(), home.optionUserNoLabel.text);
		Assert.True(home.panelOption.activeSelf);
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
}
