/*
 * Taps through the home scene's monster menu to check the sort filter and a fang's detail buttons:
 * lock, sale, status plate, turning, duel info and jewels. It also checks the merge's normal,
 * limit-break and jewel-change modes and the belt, asserting on UserData, on the labels shown and
 * on what user/get_all returns. MonsterMenu builds the starting state through
 * HomeMonsterTests.Home, drawing fangs and sending requests such as the jewels code before home is
 * reached. Detail and Merged are the shared steps: Detail opens a fang from the list and waits for
 * its model, and Merged plays a prepared merge, closes its animation and returns the base fang's
 * detail.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static BehindTheCheck;

// 02_Home's monster menu beyond its list: the sort dialog's filter, a fang's detail's buttons, the merge's modes and slots
// and the belt's fangs, against the server stand-in, behind the piracy check; each job is reached by tapping from home's
// footer on.
public class MonsterDetailTests : System.IDisposable
{
	/// <summary>
	/// Paths under the monster manager; feeds is finished with a slot number, as feeds + "1" for
	/// slot 1.
	/// </summary>
	const string menu = "_HomeManager/_monsterManager", detail = menu + "/panelDetail/_detailManager", merge = menu + "/_mergeManager";
	const string feeds = merge + "/monsterFeeds/Button(Monster0", modes = menu + "/limitBreakModeButtons";
	/// <summary>
	/// The first jewel's plate in the detail's jewel widget.
	/// </summary>
	const string jewelPlate = detail + "/widgetJewel/Sprite(JewelInfo)/Sprite(PlateJewel0)";

	// the serial code JEWEL received on an earlier start (the new user's first present): a fang at its max level with a
	// limit break left, a jewel (custom soul) and 3 MVPs, its pair, and two jewels' fangs
	static readonly (string, JObject)[] jewels = {
		("user/serial_code", new JObject { { "code", "JEWEL" } }), ("presents/read_and_draw", new JObject { { "id", 1 } }),
	};

	public void Dispose() { End(); }

	// the monster menu's top, reached from home's footer (HomeMonsterTests.Home: the fangs drawn and what was asked before)
	static MonsterManager MonsterMenu(int drawn = 0, params (string, JObject)[] before)
	{
		// Home draws the given number of fangs and sends the given requests before reaching home's
		// footer; the menu is then opened.
		HomeMonsterTests.Home(drawn, before);
		return HomeMonsterTests.MonsterMenu();
	}

	// the list's detail of a fang, once its model's load is done (its turning shown unlocked)
	static MonsterDetailManager Detail(MonsterManager monsters, MonsterFang fang)
	{
		// The list mode is chosen first, because the fang's button is tapped there.
		Tap(menu + "/ModeButtons/Button(01_List)");
		Tap(HomeMonsterTests.FangButton(fang));
		// Because GameObject.Find skips inactive objects, an absent Label(Lock) means the turning
		// is unlocked; the wait also needs the detail to be active.
		RunUntil(() => monsters._detailManager.gameObject.activeInHierarchy && GameObject.Find(detail + "/Button(AutoDir)/Label(Lock)") == null);
		Assert.Equal(fang.Name, monsters._detailManager.labelName.text);
		return monsters._detailManager;
	}

	static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

	// the merge played and its animation closed, then the list's detail of its fang
	static MonsterDetailManager Merged(MonsterManager monsters, MonsterFang baseFang)
	{
		// A change in the user's gold marks the merge's answer as arrived.
		int gold = UserData.Instance.Gold;
		Tap(merge + "/mergeStart");
		RunUntil(() => UserData.Instance.Gold != gold);
		Tap("_HomeManager/_panelRoot/Panel(31_MergeAnimeBase)(Clone)/Button(Close)");
		// The merge's play manager is destroyed once its animation has closed.
		RunUntil(() => Object.FindObjectOfType<MergePlayManager>() == null);
		// The fang is looked up again by its id, so the detail shows its state after the merge.
		return Detail(monsters, UserData.Instance.FindFangById(baseFang.Id));
	}

	[Fact]
	public void TheSortDialogsFilterTakesTheFangsOfAnAttributeOffTheListOnceClosed()
	{
		MonsterMenu();
		var user = UserData.Instance;
		Tap(menu + "/ModeButtons/Button(01_List)");
		Tap(menu + "/sortWidget/Button(Sort)");
		Tap("Button:Fire");
		// The tapped attribute shows the lock sprite, meaning Fire is switched off.
		Assert.Equal("button_lock", GameObject.Find("Button:Fire").GetComponent<UIButton>().normalSprite);
		Assert.True(user.Fangs.All(f => !f.Filtered));	// the list follows once the dialog is closed
		Tap("Panel(DialogSort)/Button(Close)");
		Assert.Null(GameObject.Find("Panel(DialogSort)"));
		// The list's filter is every attribute except Fire.
		Assert.Equal(FilterKey.All & ~FilterKey.Fire, user.GetSortOption("LIST").FilterKey);
		// At least one fire fang must exist for the loop to test a disabled button.
		Assert.Contains(user.Fangs, f => f.Property == "FIRE");
		// Each fang's button is enabled exactly when the fang isn't fire.
		foreach (var fang in user.Fangs)
			Assert.Equal(fang.Property != "FIRE", GameObject.Find(HomeMonsterTests.FangButton(fang)).GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void AFangLockedInItsDetailIsSavedAndCantBePickedForSale()
	{
		// One fang is drawn so that there is an unequipped fang to lock.
		var monsters = MonsterMenu(1);
		var user = UserData.Instance;
		var fang = user.Fangs.First(f => !user.IsFangEquiped(f));
		var shown = Detail(monsters, fang);
		Tap(detail + "/Button(Protect)");
		Assert.Equal("btn_monster_locked", shown.spriteButtonProtect.spriteName);
		Tap("_HomeManager/buttonBack");	// the lock sent as the detail closes
		bool saved = false;
		// Asks the server on each pass until its record of the fang shows it protected.
		RunUntil(() => saved = (bool)Ask("user/get_all")["fangs"].First(f => (int)f["id"] == fang.Id)["protected"]);	// once its answer is in
		Assert.True(saved);
		Tap(menu + "/ModeButtons/Button(03_Sell)");
		// The locked fang's button is disabled in the sell mode.
		Assert.False(GameObject.Find(HomeMonsterTests.FangButton(fang)).GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void AFangIsPutUpForSaleFromItsDetail()
	{
		var monsters = MonsterMenu(1);
		var fang = UserData.Instance.Fangs.First(f => !UserData.Instance.IsFangEquiped(f));
		Detail(monsters, fang);
		Tap(detail + "/Button(Sell)");
		// The sell mode opens with this fang as 1 of 10 picks, its price making up the total.
		RunUntil(() => monsters._sellManager.labelSelect.text == "1/10");
		Assert.Equal(fang.Gold + "G", monsters._sellManager.labelTotal.text);
		Assert.Equal("ファング売却", HomeManager.instance.spriteHeaderLabel.text);
		// The third mode button, the sell mode's, is lit, and the detail has closed.
		Assert.Equal("btn_menu_on", monsters.spriteModeButton[2].spriteName);
		Assert.False(monsters._detailManager.gameObject.activeInHierarchy);
	}

	[Fact]
	public void TheDetailsStatusPlateOpensAndItsTurningIsLockedAndUnlocked()
	{
		var monsters = MonsterMenu();
		var shown = Detail(monsters, UserData.Instance.Fangs[0]);
		Tap(detail + "/Container(Bottom)/Sprite(03_StatusPlate)/ButtonPlate");
		var open = GameObject.Find(detail + "/Container(Bottom)").GetComponent<Animation>()["AnimationMonsterDetailStatusOpen"];
		// The status plate's open animation starts again from time 0.
		Assert.Equal(0f, open.time);
		Assert.Equal(2f, open.speed);	// played forward
		Tap(detail + "/Button(AutoDir)");
		Assert.NotNull(GameObject.Find(detail + "/Button(AutoDir)/Label(Lock)"));
		// Locking the turning dims the button to half alpha, and unlocking brings it back to 1.
		Assert.Equal(0.5f, shown.spriteButtonAutoDir.color.a);
		Tap(detail + "/Button(AutoDir)");
		Assert.Null(GameObject.Find(detail + "/Button(AutoDir)/Label(Lock)"));
		Assert.Equal(1f, shown.spriteButtonAutoDir.color.a);
	}

	[Fact]
	public void TheDetailsDuelInfoShowsTheMvpCountAndAnAttributesDescription()
	{
		var monsters = MonsterMenu(0, jewels);
		// Picks a fang with MVPs; the jewels code gives one with 3.
		var fang = UserData.Instance.Fangs.First(f => f.MvpCount > 0);
		var shown = Detail(monsters, fang);
		Assert.False(shown.plateDuel.activeSelf);
		// The duel plate stays hidden until buttonPVP is tapped.
		Tap(detail + "/buttonPVP");
		Assert.True(shown.plateDuel.activeSelf);
		Assert.Equal("3", shown.labelMVP.text);
		Assert.NotNull(GameObject.Find(detail + "/Plate(MVP)"));
		Tap(detail + "/guard");	// the fang's attribute
		Assert.True(shown.dialogAttribute.activeSelf);
		// The attribute dialog shows the attribute's name and its description.
		Assert.Equal("守護", Label(detail + "/dialogAttribute/Sprite(AttrInfoIconBase)/Label(AttrName)"));
		Assert.Equal("味方への攻撃を引き受ける", Label(detail + "/dialogAttribute/Sprite(AttrInfoIconBase)/Label(AttrDesc)"));
	}

	[Fact]
	public void AFangsJewelsAreShownAndTheirChangeWithoutItsItemLeadsToTheShopWhoseItemLeadsBack()
	{
		// A fang holding a jewel, opened while no change item is held.
		var shown = Detail(MonsterMenu(0, jewels), UserData.Instance.Fangs.First(f => f.CustomSoulIds.Length > 0));
		Tap(detail + "/Button(JewelInfo)");
		Assert.Equal("ジュエルA", Label(jewelPlate + "/Label(01_Name)"));
		Assert.Equal("HPが少し上がる", Label(jewelPlate + "/Label(02_Dscrpt)"));
		// No warning label is shown over the jewel info.
		Assert.Null(GameObject.Find(detail + "/widgetJewel/Sprite(JewelInfo)/Label(Warning)"));
		Tap(jewelPlate + "/Button(Change)");
		// Without a change item, Change opens a warning whose Shop button leads to the shop and
		// closes the detail.
		Tap("DialogWarningNoChangeJeweltem/Button(Shop)");
		RunUntil(() => HomeManager.instance.panelShop.activeSelf);
		Assert.True(HomeManager.instance.panelShop.activeSelf);
		Assert.False(shown.gameObject.activeInHierarchy);
		const string change = "_HomeManager/dialogBuyTicketList/Container/BuyTicketListManager/changejewel/Sprite(Base)/Button(Change)";
		Tap("_HomeManager/panelShop/panelTopMenu/Button(Exchange)");
		RunUntil(() => GameObject.Find(change) != null);
		Tap(change);
		Tap("CommonDialog/Button0");	// はい
		// Waits until the exchange has added stack item 1012 to the user's items.
		RunUntil(() => UserData.Instance.FindStackItemById(1012).Num == 1);
		Tap("CommonDialog/Button0");	// ファング, the bought item's done dialog
		RunUntil(() => HomeManager.instance.spriteHeaderLabel.text != "ショップ");	// the next screen opened
		// After the done dialog's ファング button, the screen is the monster menu's top.
		Assert.Equal("ファング管理", HomeManager.instance.spriteHeaderLabel.text);
	}

	[Fact]
	public void AJewelChangeReplacesTheJewelWithTheSoulOfTheFangFed()
	{
		// The jewels code plus a changejewel bought beforehand, so the change goes ahead without
		// the shop.
		var monsters = MonsterMenu(0, jewels.Append(("shop/buy_emerald_shop_item", new JObject { { "id", "changejewel" } })).ToArray());
		var user = UserData.Instance;
		var fang = user.Fangs.First(f => f.CustomSoulIds.Length > 0);
		// The fang of card 11007 is the one whose soul is fed in.
		var feed = user.Fangs.First(f => f.CardId == 11007);
		Detail(monsters, fang);
		Tap(detail + "/Button(JewelInfo)");
		Tap(jewelPlate + "/Button(Change)");
		// Change opens the merge in its jewel-change mode with this fang as the base.
		Assert.Equal("付替合成", HomeManager.instance.spriteHeaderLabel.text);
		Tap(HomeMonsterTests.FangButton(feed));
		Tap(feeds + "1");	// the jewel's source picked again
		// Tapping the filled slot again empties it and closes the merge panel, so the feed is
		// picked once more.
		Assert.False(monsters._mergeManager.gameObject.activeSelf);
		Tap(HomeMonsterTests.FangButton(feed));
		// The change costs 500 gold.
		Assert.Equal("500", monsters._mergeManager.labelGold.text);
		Merged(monsters, fang);
		// The fang's one soul is now 102, the feed is gone, and the server counts the item as
		// used, with 0 left.
		Assert.Equal(new[] { 102 }, user.FindFangById(fang.Id).CustomSoulIds);
		Assert.Null(user.FindFangById(feed.Id));
		Assert.Equal(0, (int)Ask("user/get_all")["stack_items"].First(i => (int)i["id"] == 1012)["num"]);
		Tap(detail + "/Button(JewelInfo)");
		// The plate now names the new jewel.
		Assert.Equal("ジュエルB", Label(jewelPlate + "/Label(01_Name)"));
	}

	[Fact]
	public void TheMergesNormalModeFeedsTheFangPickedForASlotIntoTheBaseChosenAgain()
	{
		var monsters = MonsterMenu(1);
		var user = UserData.Instance;
		var feed = user.Fangs.First(f => !user.IsFangEquiped(f));
		// Both are equipped fangs: first is picked as the base and then replaced by baseFang.
		MonsterFang first = user.EquipFangs[0], baseFang = user.EquipFangs[1];
		Tap(menu + "/ModeButtons/Button(02_Merge)");
		Tap(modes + "/Button(02_LimitBreak)");
		Assert.Equal("限界突破合成", HomeManager.instance.spriteHeaderLabel.text);
		Assert.False(GameObject.Find(HomeMonsterTests.FangButton(first)).GetComponent<UIButton>().isEnabled);	// not at its max level
		Tap(modes + "/Button(01_Normal)");
		Assert.Equal("ファング合成", HomeManager.instance.spriteHeaderLabel.text);
		// The normal mode's button is the lit, green one.
		Assert.Equal("button_general_green", GameObject.Find(modes + "/Button(01_Normal)").GetComponent<UIButton>().normalSprite);
		Tap(HomeMonsterTests.FangButton(first));
		Tap(merge + "/spriteBaseMonster");	// back to the base's choice
		Assert.Equal("ベースとなるファングを選んでください", HomeManager.instance.labelGuide.text);
		Tap(HomeMonsterTests.FangButton(baseFang));
		Tap(feeds + "1");
		Tap(HomeMonsterTests.FangButton(feed));
		int exp = baseFang.Exp;
		Merged(monsters, baseFang);
		// Only the base chosen second gains exp; first is untouched, and the feed is used up.
		Assert.True(user.FindFangById(baseFang.Id).Exp > exp);
		Assert.Equal(first.Exp, user.FindFangById(first.Id).Exp);
		Assert.Null(user.FindFangById(feed.Id));
	}

	[Fact]
	public void ALimitBreakRaisesTheFangsLevelCapAndAddsTheJewelFed()
	{
		var monsters = MonsterMenu(0, jewels);
		var user = UserData.Instance;
		// From the jewels code: a max-level fang with a limit break left, its pair of the same
		// card, and a jewel fang of card 11007.
		var fang = user.Fangs.First(f => f.LimitBreakReady);
		var pair = user.Fangs.First(f => f.CardId == fang.CardId && f != fang);
		var jewel = user.Fangs.First(f => f.CardId == 11007);
		Tap(menu + "/ModeButtons/Button(02_Merge)");
		Tap(modes + "/Button(02_LimitBreak)");
		Tap(HomeMonsterTests.FangButton(fang));
		Tap(feeds + "1");	// the pair
		Tap(HomeMonsterTests.FangButton(pair));
		Tap(feeds + "2");	// a jewel, in the slot its limit break opens
		Assert.Equal("限界突破の素材ファングを選んでください", HomeManager.instance.labelGuide.text);
		Tap(HomeMonsterTests.FangButton(jewel));
		var shown = Merged(monsters, fang);
		var broken = user.FindFangById(fang.Id);
		// One limit break raises the level cap by 5 and adds the fed jewel's soul 102 after the
		// fang's 101.
		Assert.Equal(1, broken.LimitBreakCount);
		Assert.Equal(fang.MaxLevel + 5, broken.MaxLevel);
		Assert.Equal(new[] { 101, 102 }, broken.CustomSoulIds);
		// The level label reads level/new cap, and the break's icon shows the count 1.
		Assert.Equal(broken.Level + "/" + broken.MaxLevel, shown.labelLevel.text);
		Assert.Equal("1", Label(detail + "/labelLevel/Sprite(ToppaIcon)/Label"));
		Tap(detail + "/Button(JewelInfo)");	// a plate a jewel
		Assert.Equal("ジュエルB", Label(detail + "/widgetJewel/Sprite(JewelInfo)/Sprite(PlateJewel1)/Label(01_Name)"));
	}

	[Fact]
	public void AFangOnTheMonsterMenusBeltOpensItsDetail()
	{
		var monsters = MonsterMenu();
		// The belt's second fang button holds the second equipped fang, EquipFangs[1].
		Tap("_HomeManager/panelMonsterMenu/monsterMenuBeltManager/NormalPanel/Fang2/Button(Fang)02");
		RunUntil(() => monsters._detailManager.gameObject.activeInHierarchy);
		Assert.True(monsters._detailManager.gameObject.activeInHierarchy);
		Assert.Equal(UserData.Instance.EquipFangs[1].Name, monsters._detailManager.labelName.text);
	}
}
