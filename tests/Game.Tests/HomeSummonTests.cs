/*
 * Taps the home scene's summon, banner, house, tips, invite, community and trophy buttons through
 * their scene paths, then checks the dialogs that open, the user's fangs, scales and emeralds, and
 * what the server reports back. Each test first calls ComeHome, which brings the scene to home's
 * footer and caches the HomeManager and UserData instances that the asserts read. xUnit builds a
 * new instance for each test, so the constructor boots a fresh game every time. Dispose turns the
 * Home.Achievement and Lobi.Rec settings back off before ending the game, so a test that switches
 * them on leaves the next one unaffected.
 */
using System;
using System.Linq;
using Kayac.Lobi.SDK;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static BehindTheCheck;

// 02_Home's summons (the normal one for scales, the premium ×10, a full box's dialogs), its banners and its other
// buttons, against the server stand-in behind the piracy check: each test taps the buttons the scene holds from home's
// footer on.
public class HomeSummonTests : IDisposable
{
	/// <summary>
	/// Object paths under _HomeManager; a test joins one with a child's name, as Normal +
	/// "Button(1)", to reach a single button.
	/// </summary>
	const string Gacha = "_HomeManager/panelGacha/Container/Sprite (general_window)/";
	const string Normal = "_HomeManager/DialogNormal/";
	const string Results = "_HomeManager/DialogGacha10Result/";
	const string Menu = "_HomeManager/_monsterManager/";
	const string Comm = "_HomeManager/objComminuty/";
	const string PageClose = "_HomeManager/panelInfoWeb/Button(Close)";
	/// <summary>
	/// Both stay null until ComeHome sets them, and every test calls it before reading them.
	/// </summary>
	HomeManager home;
	UserData user;

	public HomeSummonTests()
	{
		Boot();
	}

	public void Dispose()
	{
		// Reset before End so the settings that the community and trophy tests switch on don't
		// carry into the next test's boot.
		Configure.Parse("Home.Achievement=false\nLobi.Rec=false");
		End();
	}

	/// <summary>
	/// GameObject.Find only finds active objects, so this is false both for a missing object and
	/// for one hidden in the hierarchy; the waits below rely on that.
	/// </summary>
	static bool Shown(string path) { return GameObject.Find(path) != null; }

	// home's footer waiting for a tap, the day's bonus taken and its news closed
	void ComeHome()
	{
		HomeAtTheFooter();
		home = HomeManager.instance;
		user = UserData.Instance;
	}

	/// <summary>
	/// Throws if the path finds no active object, so the test fails at the label it meant to read.
	/// </summary>
	static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

	// the page the web view shows, and its title
	(string url, string title) Page()
	{
		// Single throws unless exactly one WebViewObject is visible, so the test also fails when
		// no page opened or when a second one did; the title is read from panelInfoWeb's
		// Label(Info).
		return (UnityEngine.Object.FindObjectsOfType<WebViewObject>().Single(page => page.Visibility).Url, home.panelInfoWeb.transform.Find("Label(Info)").GetComponent<UILabel>().text);
	}

	[Fact]
	public void ANormalSummonTakesTwentyScalesAFangAndDrawsAsManyAsTheScalesPayFor()
	{
		ComeHome();
		Tap("ButtonSprite(05_Gacha)");
		Tap(Gacha + "Button(EnterGachaNormal)");
		Assert.True(home.DialogNormal.activeSelf);
		Assert.Equal("100枚", Label(Normal + "Label(Uroko)"));
		// With 100 scales at 20 a draw, the multi button offers 100 / 20 = 5 draws costing all
		// 100.
		Assert.Equal(("5回連続", "100枚"), (Label(Normal + "Button(10)/Label(Renzoku)"), Label(Normal + "Button(10)/Label(Uroko)")));
		Tap(Normal + "Button(Close)");
		Assert.False(home.DialogNormal.activeSelf);

		Tap(Gacha + "Button(EnterGachaNormal)");
		Tap(Normal + "Button(1)");
		// The single draw is over once the monster detail has opened and finished scaling up to 1.
		RunUntil(() => home.DialogMonsterDetail.activeSelf && home.DialogMonsterDetail.transform.localScale == Vector3.one);
		// The 3 starting fangs plus the one drawn; 100 − 20 leaves 80 scales.
		Assert.Equal(4, user.Fangs.Count);
		Assert.Contains(user.Fangs[3].CardId, new[] { 11001, 11002, 11003 });	// the normal lot's
		Assert.Equal(80, user.Scale);
		Tap("_HomeManager/DialogMonsterDetail/MonsterDetail");

		Tap(Gacha + "Button(EnterGachaNormal)");
		// 80 scales now pay for 80 / 20 = 4 draws, so the label drops from 5 to 4 and the cost
		// from 100 to 80.
		Assert.Equal(("4回連続", "80枚"), (Label(Normal + "Button(10)/Label(Renzoku)"), Label(Normal + "Button(10)/Label(Uroko)")));
		Tap(Normal + "Button(10)");
		// 4 drawn on top of the 4 held, spending all 80 scales.
		RunUntil(() => user.Fangs.Count == 8);
		Assert.Equal(0, user.Scale);
		// The server's record agrees with the client: no scales left.
		Assert.Equal(0, (int)Ask("user/get_all")["user"]["scale"]);
		var results = home.DialogGacha10Result.GetComponent<FangGetResultManager>();
		RunUntil(() => results.isFinish);
		Assert.True(results.isFinish);
		// The window's main background is hidden while the results show and comes back when they
		// close.
		var background = UnityEngine.Object.FindObjectOfType<WindowManager>().mainBg;
		Assert.False(background.activeSelf);	// the summon's own
		Tap(Results + "Button(Close)");	// back to the summon, on home's background
		Assert.False(home.DialogGacha10Result.activeSelf);
		Assert.True(home.panelGacha.activeSelf);
		Assert.True(background.activeSelf);

		Tap(Gacha + "Button(EnterGachaNormal)");	// no scales left
		// With 0 scales the button opens the no-scale dialog instead of the normal summon's.
		Assert.True(home._noScaleDialog.activeSelf);
		Assert.False(home.DialogNormal.activeSelf);
	}

	[Fact]
	public void APremiumTenDrawTakesFiftyEmeraldsForElevenFangsAndItsResultsLeadToTheMonsterMenu()
	{
		ComeHome();
		Tap("ButtonSprite(05_Gacha)");
		Tap(Gacha + "Button(EnterGachaPremium)");
		Tap("_HomeManager/DialogPremium/Button(Close)");
		Assert.False(home.DialogPremium.activeSelf);
		Tap(Gacha + "Button(EnterGachaPremium10)");
		Assert.True(home.DialogPremium10.activeSelf);
		Tap("_HomeManager/DialogPremium10/Button(Close)");
		Assert.False(home.DialogPremium10.activeSelf);
		Tap(Gacha + "Button(EnterGachaPremium10)");
		Tap("_HomeManager/DialogPremium10/Button(OK)");	// 10 emeralds are too few
		Assert.True(home._noEmeraldDialog.activeSelf);
		// The refused draw took nothing: the 3 starting fangs remain.
		Assert.Equal(3, user.Fangs.Count);

		string inviteId = user.InviteId;
		Boot();	// the player it invited, on another device, with the invite's 50 emeralds
		// Registering the first player's invite id is what grants this player the 50 emeralds.
		Ask("user/register_invite_id", new JObject { { "invite_id", inviteId } });
		ComeHome();
		Tap("ButtonSprite(05_Gacha)");
		Tap(Gacha + "Button(EnterGachaPremium10)");
		Tap("_HomeManager/DialogPremium10/Button(OK)");
		// 3 + 11 = 14: ten draws plus the eleventh fang the premium ten gives, which
		// objectFang11th shows.
		RunUntil(() => user.Fangs.Count == 14);
		// The 10 emeralds every player starts with plus the invite's 50, less the draw's 50.
		Assert.Equal(10, user.Emerald);
		Assert.All(user.Fangs.Skip(3), fang => Assert.Contains(fang.CardId, new[] { 11002, 11003, 11004 }));	// the premium lot's
		var results = home.DialogGacha10Result.GetComponent<FangGetResultManager>();
		Assert.True(results.objectFang11th.activeSelf);

		const string anime = "_HomeManager/_panelRoot/Panel(07_GachaAnimex10)(Clone)";
		// The draw's animation is a clone under _panelRoot; it must be shown before its close
		// button can be tapped.
		RunUntil(() => Shown(anime));
		var panel = GameObject.Find(anime);
		float shown = Time.time;
		Tap(anime + "/Button(Close)");
		// A destroyed Unity object compares false, so this waits until the panel has been
		// destroyed.
		RunUntil(() => !panel);
		Assert.True(Time.time < shown + 5);	// closed before its five seconds are out

		RunUntil(() => results.isFinish);
		Assert.True(results.isFinish);
		// The Monster button closes both the results and the summon panel and leads to the monster
		// menu's top.
		Tap(Results + "Button(Monster)");
		Assert.False(home.DialogGacha10Result.activeSelf);
		Assert.False(home.panelGacha.activeSelf);
		RunUntil(() => Shown(Menu + "panelTopMenu"));
		Assert.True(home.panelMonsterMenu.activeSelf);
	}

	[Fact]
	public void AFullBoxStopsTheSummonAndItsDialogOpensTheMonsterMenuToMakeRoom()
	{
		const string full = "_HomeManager/DialogLotsMaxError/", over = "_HomeManager/DialogLotsMaxOverError/";
		Ask("lot/draw", new JObject { { "kind", "TUTORIAL" }, { "num", 27 } });	// 30 fangs, as many as the box holds
		ComeHome();
		// the summon from the footer stops at the dialog, whose button closes it and opens the monster menu in its mode
		Action<string, string> makeRoom = (button, header) => {
			// Each call starts again from the footer, since the dialog's button has left the
			// summon panel.
			Tap("ButtonSprite(05_Gacha)");
			Tap(button);
			// Neither dialog nor the summon panel may stay open after the button is tapped.
			Assert.False(home.DialogLotsMaxError.activeSelf || home.DialogLotsMaxOverError.activeSelf || home.panelGacha.activeSelf);
			// The header changes only after some frames, so it is waited for and then asserted; if
			// it never comes, the assert shows the header that is there instead.
			RunUntil(() => home.spriteHeaderLabel.text == header);
			Assert.Equal(header, home.spriteHeaderLabel.text);
		};
		makeRoom(full + "Button(Sell)", "ファング売却");
		makeRoom(full + "Button(Merge)", "ファング合成");
		makeRoom(full + "Button(Expand)", "ファング管理");	// the menu's top, which holds the box's expansion
		Tap("ButtonSprite(05_Gacha)");
		// Close only dismisses the dialog and opens no mode.
		Tap(full + "Button(Close)");
		Assert.False(home.DialogLotsMaxError.activeSelf);

		Ask("lot/draw", new JObject { { "kind", "TUTORIAL" }, { "num", 1 } });	// over the box's size
		// Home is reached again after the 31st fang, and this time it is the over-size dialog's
		// Sell button that is tapped.
		ComeHome();
		makeRoom(over + "Button(Sell)", "ファング売却");
	}

	[Fact]
	public void HomesBannersTurnByTheirArrowsAndOpenTheirPagesAsTheSummonsDo()
	{
		ComeHome();
		const string slots = "_HomeManager/panelBanner/Scroll View/Container/";
		var view = GameObject.Find("_HomeManager/panelBanner/Scroll View").transform;
		// The banner in view: the scroll view's x is negated, divided by 640, rounded and taken
		// mod 3, so x = −1280 gives 2.
		Func<int> current = () => Mathf.RoundToInt(-view.localPosition.x / 640f) % 3;
		RunUntil(() => Shown(slots + "BannerBase0002/Sprite(Right)"));	// the time table's three, laid three times over
		// 9 active slots: three banners laid three times over.
		Assert.Equal(9, view.Find("Container").Cast<Transform>().Count(t => t.gameObject.activeSelf));
		int first = current();
		Tap(slots + "BannerBase0000/Sprite(Right)");
		RunUntil(() => Shown(slots + "BannerBase0000/Sprite(Right)"));	// shown again once the row has turned
		// The right arrow steps the index back by one mod 3: from 0 it reads 2, and from 1 it
		// reads 0.
		Assert.Equal((first + 2) % 3, current());
		Tap(slots + "BannerBase0000/Sprite(Left)");
		RunUntil(() => Shown(slots + "BannerBase0000/Sprite(Left)"));
		// The left arrow undoes the right arrow's step.
		Assert.Equal(first, current());

		Tap(slots + "BannerBase0001/SpriteButtonBannerBase");
		// Home's banner opens in the same web panel, under the same title, as the summon's banner
		// below.
		Assert.Equal(("http://portal.app.example/banner/home2/", "お知らせ"), Page());
		Tap(PageClose);

		Tap("ButtonSprite(05_Gacha)");
		const string summons = Gacha + "GachaBanner/Scroll View/Container/BannerBase0000/SpriteButtonBannerBase";
		// Waits until the summon banner exists and is enabled before tapping it.
		RunUntil(() => Shown(summons) && GameObject.Find(summons).GetComponent<UIButton>().isEnabled);
		Tap(summons);
		Assert.Equal(("http://portal.app.example/banner/gacha1/", "お知らせ"), Page());
	}

	[Fact]
	public void TheHouseTheTipsAndTheInviteRewardOpenTheirDialogs()
	{
		ComeHome();
		Tap("_HomeManager/Button(Home)");
		Assert.True(home.homeLevelDialog.gameObject.activeSelf);
		Assert.Equal("[880000]1\n[000088]0\n[008800]100", home.homeLevelDialog.Number.text);	// the level, the exp, the exp still to the next
		Tap("_HomeManager/homeLevelDialog/Button(Close)");
		Assert.False(home.homeLevelDialog.gameObject.activeSelf);

		Tap("_HomeManager/Button(Tips)");
		var tips = UnityEngine.Object.FindObjectOfType<TipsDialog>();
		Assert.True(tips.gameObject.activeSelf);
		Assert.Equal("Summon", tips.TitleLabel.text);	// the shipped texts' one tip
		Assert.Equal("Twenty dragon scales summon a fang.", tips.MessageLabel.text.Replace("\n", ""));
		Tap("Camera/TipsDialog(Clone)/CloseButton");
		RunUntil(() => !tips);
		// The destroyed dialog compares false.
		Assert.False(tips);

		Tap("_HomeManager/Button(DraFan)");
		Assert.True(home.dialogGetEmerald.gameObject.activeSelf);
		// The label holding the codes left is filled only after some frames, so it is waited for;
		// the code entry button is shown with it.
		RunUntil(() => home.dialogGetEmerald.labelCodeRest.text == "0回使用");
		Assert.True(home.dialogGetEmerald.buttonEnterCode.activeSelf);
	}

	[Fact]
	public void TheCommunityPanelsLobiLinksAskBeforeLeavingTheGame()
	{
		ComeHome();
		Assert.False(home.objComminuty.activeSelf);
		Tap("_HomeManager/Button(Comm)");
		Assert.True(home.objComminuty.activeSelf);
		Tap(Comm + "Button(LobiChat)");
		// Both Lobi buttons open this yes/no dialog first: Button0 is yes and Button1 is no.
		Assert.Equal("外部のページを開きます。\nよろしいですか？", CommonDialog.Instance.labelMessage.text);
		Tap("CommonDialog/Button0");	// はい: no Lobi app here, so its page on the web
		Assert.Equal("https://web.lobi.co/category/158775", Application.openedURL);

		// The movie button is checked with Lobi.Rec on; Dispose turns it off again.
		Configure.Parse("Lobi.Rec=true");
		int asked = LobiRecBridge.LobiPlayRequests;
		Tap(Comm + "Button(LobiMovie)");
		Tap("CommonDialog/Button1");	// いいえ
		// Declining leaves the request count unchanged; only the yes button adds one.
		Assert.Equal(asked, LobiRecBridge.LobiPlayRequests);
		Tap(Comm + "Button(LobiMovie)");
		Tap("CommonDialog/Button0");
		Assert.Equal(asked + 1, LobiRecBridge.LobiPlayRequests);

		// The Comm button toggles the panel, so a second tap hides it.
		Tap("_HomeManager/Button(Comm)");
		Assert.False(home.objComminuty.activeSelf);
	}

	[Fact]
	public void TheTrophiesPageOpensWhereItIsSetAndTheShopsSoundtrackOnTheWeb()
	{
		ComeHome();
		Tap("_HomeManager/Button(Achievement)");	// not set: nothing
		Assert.False(home.panelInfoWeb.activeSelf);
		Configure.Parse("Home.Achievement=true");
		Tap("_HomeManager/Button(Achievement)");
		Assert.True(home.panelInfoWeb.activeSelf);
		// The trophies page is on the game's own server and is titled 称号一覧.
		Assert.Equal((ServerUrl + "/info/trophies", "称号一覧"), Page());
		Tap(PageClose);

		Tap("ButtonSprite(04_Shop)");
		Tap("_HomeManager/panelShop/panelTopMenu/Button(Soundtrack)");
		// The soundtrack opens outside the game through Application.openedURL, not in the web
		// panel.
		Assert.Equal("http://portal.game.example/app_info/", Application.openedURL);
	}
}
