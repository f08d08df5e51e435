/*
 * Drives the home scene's monster menu, item box and dungeon start the way a player would. It taps
 * scene objects through BehindTheCheck and waits with RunUntil until the scene or UserData shows
 * each step's result. Each test first builds its starting state with Home, which boots, replays
 * server requests through Ask, and only then brings home to its footer. MonsterMenu, FangButton
 * and ChooseDungeon are steps the tests share. The user and the scene live in the singletons
 * UserData.Instance and HomeManager.instance, so assertions read those right after the taps that
 * change them.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// 02_Home's monster menu, item box and dungeon select against the server stand-in, behind the piracy check: each job is
// reached by tapping from home's footer on.
public class HomeMonsterTests : System.IDisposable
{
	/// <summary>
	/// Path prefixes under _HomeManager. sword is the belt dialog's manager, reached both from the
	/// equip button and from a chosen dungeon.
	/// </summary>
	const string menu = "_HomeManager/_monsterManager", sword = "_HomeManager/panelBeltDialog/monsterSwordManager";

	/// <summary>
	/// xUnit makes one instance per test and disposes it afterwards, so each test's boot is ended
	/// before the next test boots again.
	/// </summary>
	public void Dispose() { BehindTheCheck.End(); }

	// home with a user that holds, besides its three equipped fangs, the given number drawn from the normal lot, and
	// has done on an earlier start what the server is then asked. The day's login bonus was taken then too; the day's
	// news is closed, and home waits for a tap on its footer.
	internal static HomeManager Home(int drawn = 0, params (string path, JObject param)[] before)
	{
		// Boot comes first because the requests below act on the user it creates.
		BehindTheCheck.Boot();
		// The draw adds drawn fangs to the three equipped ones. Home(1) therefore gives four fangs
		// with exactly one unequipped, which the sell, merge and equip tests pick with First.
		if (drawn > 0) Ask("lot/draw", new JObject { { "kind", "NORMAL" }, { "num", drawn } });
		foreach (var ask in before) Ask(ask.path, ask.param);
		// Home is reached only after the requests, so it loads the state they left on the server.
		BehindTheCheck.HomeAtTheFooter();
		return HomeManager.instance;
	}

	/// <summary>
	/// Returns the server's JSON answer, which tests index into, as with get_all's equip_fang_sets.
	/// </summary>
	static JToken Ask(string path, JObject param) { return BehindTheCheck.Ask(path, param); }

	static void Tap(string path) { BehindTheCheck.Tap(path); }

	// the monster menu from the footer, at its top menu
	internal static MonsterManager MonsterMenu()
	{
		Tap("ButtonSprite(03_Monster)");
		// The footer tap starts a transition. Waiting for panelTopMenu lets callers tap its
		// buttons as soon as this returns.
		BehindTheCheck.RunUntil(() => GameObject.Find(menu + "/panelTopMenu") != null);
		return HomeManager.instance._monsterManager;
	}

	// the list's button of a fang
	internal static string FangButton(MonsterFang fang)
	{
		// A row's name is "monster" plus the fang's index in UserData's list, padded by D5: index
		// 3 gives "monster00003". This relies on the list's order matching the rows' order.
		return "monster" + UserData.Instance.FindFangIndexById(fang.Id).ToString("D5");
	}

	[Fact]
	public void TheMonsterListShowsTheUsersFangsAndTheBox()
	{
		var home = Home();
		var monsters = MonsterMenu();
		Tap(menu + "/ModeButtons/Button(01_List)");
		// Waits for the third row, monster00002, before the three rows are read.
		BehindTheCheck.RunUntil(() => GameObject.Find("monster00002") != null);
		Assert.Equal("ファング一覧", home.spriteHeaderLabel.text);
		// A user with no draws holds only the three equipped fangs, hence the count of 3 over the
		// box's capacity.
		Assert.Equal("所持数 3/" + UserData.Instance.MonsterBoxMax, monsters.labelBox.text);
		var shown = Enumerable.Range(0, 3).Select(i => GameObject.Find("monster" + i.ToString("D5")).GetComponent<MonsterButton>().Fang.Name);
		// The rows' names must equal UserData.Fangs in the same order.
		Assert.Equal(UserData.Instance.Fangs.Select(f => f.Name), shown);
	}

	[Fact]
	public void TheListIsSortedByTheKeyChosenInTheSortDialog()
	{
		// Two drawn fangs give five in all, so the rank sort has more than the equipped three to
		// order.
		Home(2);
		var monsters = MonsterMenu();
		Tap(menu + "/ModeButtons/Button(01_List)");
		Tap(menu + "/sortWidget/Button(Sort)");
		Tap("Button:RANK");
		var user = UserData.Instance;
		Assert.Equal(SortKey.RANK, user.GetSortOption("LIST").SortKey);
		// Sorting reorders UserData's own list. This is checked by comparing its rarities with the
		// same rarities ordered descending.
		Assert.Equal(user.Fangs.Select(f => f.Rarity).OrderByDescending(r => r), user.Fangs.Select(f => f.Rarity));
		Assert.Equal(user.Fangs[0].Name, GameObject.Find("monster00000").GetComponent<MonsterButton>().Fang.Name);
		Assert.StartsWith(SortOption.SortKeyString(SortKey.RANK), monsters.labelSort.text);
		// Choosing a key also closes the sort dialog.
		Assert.Null(GameObject.Find("Panel(DialogSort)"));
	}

	[Fact]
	public void AFangTappedInTheListOpensItsDetailAndTheNextOneOnceItIsClosed()
	{
		Home();
		var monsters = MonsterMenu();
		Tap(menu + "/ModeButtons/Button(01_List)");
		var fang = UserData.Instance.Fangs[1];
		Tap("monster00001");
		BehindTheCheck.RunUntil(() => monsters._detailManager.gameObject.activeInHierarchy);
		Assert.True(monsters._detailManager.gameObject.activeInHierarchy);
		Assert.Equal(fang.Name, monsters._detailManager.labelName.text);
		Assert.Equal(fang.Level + "/" + fang.MaxLevel, monsters._detailManager.labelLevel.text);
		Tap("_HomeManager/buttonBack");	// closed, over the list still shown
		// The back button closes only the detail, so the next row can be tapped at once.
		Assert.False(monsters._detailManager.gameObject.activeInHierarchy);
		Tap("monster00002");
		BehindTheCheck.RunUntil(() => monsters._detailManager.gameObject.activeInHierarchy);
		Assert.Equal(UserData.Instance.Fangs[2].Name, monsters._detailManager.labelName.text);
	}

	[Fact]
	public void SellingAFangGivesItsGoldAndTakesItFromTheBox()
	{
		Home(1);
		var monsters = MonsterMenu();
		Tap(menu + "/ModeButtons/Button(03_Sell)");
		// Equipped fangs are excluded, so this is the one drawn fang.
		var fang = UserData.Instance.Fangs.First(f => !UserData.Instance.IsFangEquiped(f));
		int gold = UserData.Instance.Gold;
		Tap(FangButton(fang));
		Tap(menu + "/_sellManager/Button(Sell)");
		Assert.Equal("合計売却額 " + fang.Gold + "G", monsters._sellManager.labelDialogTotal.text);
		Tap(menu + "/_sellManager/dialogConfirm/Button(Yes)");
		// Gold changes only once the sale's answer arrives, so the assertions wait for it.
		BehindTheCheck.RunUntil(() => UserData.Instance.Gold != gold);
		Assert.Equal(gold + fang.Gold, UserData.Instance.Gold);
		Assert.Null(UserData.Instance.FindFangById(fang.Id));
		Assert.Equal("売却完了", HomeManager.instance.labelResultHeader.text);
		// Four fangs before the sale, three after.
		Assert.Equal("所持数 3/" + UserData.Instance.MonsterBoxMax, monsters.labelBox.text);
		Tap("_HomeManager/panelResultDialog/Button(Close)");
		Assert.False(HomeManager.instance.panelResultDialog.activeSelf);
	}

	[Fact]
	public void MergingFeedsAFangIntoTheBaseAndTakesItsCost()
	{
		Home(1);
		var monsters = MonsterMenu();
		Tap(menu + "/ModeButtons/Button(02_Merge)");
		var user = UserData.Instance;
		var feed = user.Fangs.First(f => !user.IsFangEquiped(f));
		// The first equipped fang is the base; its level and Exp are read before the merge.
		var baseFang = user.EquipFangs[0];
		int gold = user.Gold, exp = baseFang.Exp;
		Tap(FangButton(baseFang));
		Tap(menu + "/_mergeManager/buttonMultiAddFeeds");
		Tap(FangButton(feed));
		Tap(menu + "/panelMergeMulti/Button(Decide)");
		Assert.Equal("50", monsters._mergeManager.labelGold.text);
		Tap(menu + "/_mergeManager/mergeStart");
		BehindTheCheck.RunUntil(() => user.Gold != gold);
		Assert.Null(user.FindFangById(feed.Id));
		Assert.True(user.FindFangById(baseFang.Id).Exp > exp);
		Assert.Equal(gold - 50, user.Gold);	// as the panel showed: 50 a feed at the base's level 1
		// Four fangs minus the one fed into the base.
		Assert.Equal(3, user.Fangs.Count);
		// the merge shown, and closed by a tap
		Tap("_HomeManager/_panelRoot/Panel(31_MergeAnimeBase)(Clone)/Button(Close)");
		// Waits until the merge's play manager is destroyed, after which the top UI anchor shows
		// again.
		BehindTheCheck.RunUntil(() => Object.FindObjectOfType<MergePlayManager>() == null);
		Assert.True(HomeManager.instance.anchorUITop.activeSelf);
	}

	[Fact]
	public void TheBoxIsExpandedForAnEmerald()
	{
		var home = Home();
		MonsterMenu();
		var user = UserData.Instance;
		int box = user.MonsterBoxMax, emerald = user.Emerald;
		Tap(menu + "/panelTopMenu/Button(BoxExpand)");
		Tap(menu + "/DialogBoxExpand/Button(Yes)");
		// The capacity changes once the expansion is answered.
		BehindTheCheck.RunUntil(() => user.MonsterBoxMax != box);
		Assert.Equal(emerald - 1, user.Emerald);
		// The message is built from the old capacity and the new one.
		Assert.Equal("ファングボックスの容量が、\n" + box + " から " + user.MonsterBoxMax + " に\n増えました！", home.labelResultBody.text);
		Assert.True(user.MonsterBoxMax > box);
	}

	[Fact]
	public void WithNoEmeraldTheBoxIsNotExpandedAndTheNoEmeraldDialogShows()
	{
		// the ten emeralds of a new user spent on box expansions
		var home = Home(0, Enumerable.Repeat(("user/extent_fang_box", (JObject)null), 10).ToArray());
		MonsterMenu();
		var user = UserData.Instance;
		int box = user.MonsterBoxMax;
		// Confirms that the setup left no emerald.
		Assert.Equal(0, user.Emerald);
		Tap(menu + "/panelTopMenu/Button(BoxExpand)");
		Tap(menu + "/DialogBoxExpand/Button(Yes)");
		// With zero emeralds, Yes opens the no-emerald dialog and hides the expand dialog, and the
		// capacity stays as it was.
		Assert.True(home._noEmeraldDialog.activeSelf);
		Assert.False(GameObject.Find(menu).transform.Find("DialogBoxExpand").gameObject.activeSelf);
		Tap("_HomeManager/_noEmeraldDialog/Button(Close)");
		Assert.False(home._noEmeraldDialog.activeSelf);
		Assert.Equal(box, user.MonsterBoxMax);
	}

	[Fact]
	public void AFangEquippedInTheFirstSlotIsSavedOnTheServer()
	{
		Home(1);
		MonsterMenu();
		var user = UserData.Instance;
		var fang = user.Fangs.First(f => !user.IsFangEquiped(f));
		// MonsterEquipManager1 is the first set's page in the belt's scroll view.
		string set = sword + "/scrollView/Container/MonsterEquipManager1";
		Tap(menu + "/panelTopMenu/Button(Equip)");
		BehindTheCheck.RunUntil(() => GameObject.Find(set) != null);
		// The cost label is the sum of the equipped fangs' costs over CostMax.
		Assert.Equal(user.EquipFangs.Sum(f => f.Cost) + "/" + user.CostMax, GameObject.Find(set).GetComponent<MonsterEquipManager>().labelCost.text);
		// Fang1's button opens the sub menu for the first slot.
		Tap(set + "/Fang1/Button(Fang)01");
		Tap(sword + "/dialogSubMenu/Button(Change)");
		Tap(FangButton(fang));
		Tap("_HomeManager/buttonBack");
		// Assert.Same checks that the equip list holds the very fang object that was chosen,
		// before the server is asked.
		Assert.Same(fang, user.EquipFangs[0]);
		int saved = 0;
		// Polls get_all each frame until the first set's first id is the fang's. The assignment
		// keeps the last value read so that it can be asserted.
		BehindTheCheck.RunUntil(() => (saved = (int)Ask("user/get_all", null)["equip_fang_sets"][0][0]) == fang.Id);	// the save sent by the back, answered
		Assert.Equal(fang.Id, saved);
	}

	[Fact]
	public void TheBeltsSubMenuShowsAFangsDetailUnequipsItAutoChangesAndCloses()
	{
		Home(1);
		var monsters = MonsterMenu();
		var user = UserData.Instance;
		string set = sword + "/scrollView/Container/MonsterEquipManager1", subMenu = sword + "/dialogSubMenu";
		Tap(menu + "/panelTopMenu/Button(Equip)");
		// The second slot, so the detail must show EquipFangs[1].
		Tap(set + "/Fang2/Button(Fang)02");
		Tap(subMenu + "/Button(Detail)");
		BehindTheCheck.RunUntil(() => monsters._detailManager.gameObject.activeInHierarchy);
		Assert.Equal(user.EquipFangs[1].Name, monsters._detailManager.labelName.text);
		Tap("_HomeManager/buttonBack");	// the detail closed, over the belt still shown
		Tap(subMenu + "/Button(Unequip)");
		// Unequipping leaves null in the first set's second place and closes the sub menu.
		Assert.Null(user.EquipFangSets[0][1]);
		Assert.False(monsters.panelEquip.GetComponentInChildren<MonsterSwordManager>().dialogSubMenu.activeSelf);
		Tap(set + "/Fang1/Button(Fang)01");
		Tap(subMenu + "/Button(AutoChange)");
		// Auto change fills every slot of the first set, including the one just emptied.
		Assert.DoesNotContain(null, user.EquipFangSets[0]);
		Tap(subMenu + "/Button(Close)");
		Assert.False(monsters.panelEquip.GetComponentInChildren<MonsterSwordManager>().dialogSubMenu.activeSelf);
	}

	[Fact]
	public void TheSetTheBeltsArrowTurnsToIsShownAgainAfterTheNextStart()
	{
		Home();
		MonsterMenu();
		Tap(menu + "/panelTopMenu/Button(Equip)");
		// The third set's page must exist before the arrows can reach it.
		BehindTheCheck.RunUntil(() => GameObject.Find(sword + "/scrollView/Container/MonsterEquipManager3") != null);
		Tap(sword + "/arrowRight");
		Tap(sword + "/arrowRight");
		// Two right taps from set 0 land on index 2.
		Assert.Equal(2, UserData.Instance.CurrentEquipFangSet);
		Tap("_HomeManager/buttonBack");	// the belt closed: the sets saved
		Assert.Equal(2, (int)Ask("user/get_all", null)["user"]["current_equip_fang_set"]);

		BehindTheCheck.Boot(false);	// the program started again on this device
		BehindTheCheck.HomeAtTheFooter();
		MonsterMenu();
		Tap(menu + "/panelTopMenu/Button(Equip)");
		var view = GameObject.Find(sword + "/scrollView").transform;
		// Each set's page is 640 wide. Index 2 therefore sits at -2 × 640 = -1280, and one left
		// tap moves to index 1 at -640.
		BehindTheCheck.RunUntil(() => view.localPosition.x == -1280);
		Assert.Equal(-1280, view.localPosition.x);	// the third set's page
		Assert.Equal(2, UserData.Instance.CurrentEquipFangSet);
		Tap(sword + "/arrowLeft");
		Assert.Equal(-640, view.localPosition.x);
		Assert.Equal(1, UserData.Instance.CurrentEquipFangSet);
	}

	[Fact]
	public void TheItemBoxListsTheUsersItemsAndUsesOne()
	{
		Home(0, ("game/start", new JObject { { "dungeon_id", 1 } }));	// stamina spent on a dungeon
		MonsterMenu();
		var user = UserData.Instance;
		Tap(menu + "/panelTopMenu/Button(ItemBox)");
		// Item rows are named "Item:" plus the item's id.
		BehindTheCheck.RunUntil(() => GameObject.Find("Item:1003") != null);
		var item = GameObject.Find("Item:1003").GetComponent<ItemBoxItemManager>();
		Assert.Equal("スタミナ回復薬", item.itemName.text);
		Assert.Equal("×1", item.itemNum.text);
		Tap(item.useButton.name);
		// Confirms the use in the common dialog.
		Tap("CommonDialog/Button0");
		BehindTheCheck.RunUntil(() => user.Stamina == user.StaminaMax);
		// The stack's count drops to 0 at once, while its row is removed later.
		Assert.Equal(0, user.FindStackItemById(1003).Num);
		BehindTheCheck.RunUntil(() => GameObject.Find("Item:1003") == null);
		Assert.Null(GameObject.Find("Item:1003"));
		// closed by the footer, so that it no longer follows the user's changes: the monster menu under it (slid in by
		// then) closes, is shown again, and stays once its slide stops
		var panel = HomeManager.instance.panelMonsterMenu;
		// Waits for the menu's slide to stop before the footer is tapped.
		BehindTheCheck.RunUntil(() => !panel.GetComponent<TweenPosition>().enabled);
		Tap("ButtonSprite(03_Monster)");
		BehindTheCheck.RunUntil(() => Object.FindObjectOfType<ItemBoxManager>() == null && !panel.GetComponent<MoveEndClose>().isClose);
		Assert.Null(Object.FindObjectOfType<ItemBoxManager>());
		Assert.True(panel.activeSelf);
	}

	// the dungeon chosen from the area list, with the belt of equipped fangs shown to start with
	static void ChooseDungeon()
	{
		// Area001 then Dungeon001 picks dungeon 1, whose stamina cost the start test reads.
		Tap("ButtonSprite(02_Dungeon)");
		Tap("Area001");
		Tap("Dungeon001");
		BehindTheCheck.RunUntil(() => HomeManager.instance.panelBeltDialog.activeSelf);
		Assert.True(HomeManager.instance.panelBeltDialog.activeSelf);
	}

	[Fact]
	public void TheDungeonChosenFromTheAreaListStartsWithItsStaminaPaid()
	{
		var home = Home();
		ChooseDungeon();
		int stamina = UserData.Instance.StaminaNow;
		Tap(sword + "/buttonStart");
		// the fairy's start line, touched through
		string screen = "Panel(12_Fairy)/FairyDialogManager/inputObject";
		BehindTheCheck.RunUntil(() => GameObject.Find(screen) != null);
		// Each frame presses and releases the fairy's input object until its script ends.
		// Returning false keeps RunUntil going.
		BehindTheCheck.RunUntil(() => {
			if (home.fairyDialog.IsEndScript) return true;
			GameObject.Find(screen).SendMessage("OnPress", true);
			GameObject.Find(screen).SendMessage("OnPress", false);
			return false;
		});
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "03_Game");
		Assert.Equal("03_Game", Application.loadedLevelName);
		// The chosen dungeon's id is stored in prefs for the game scene.
		Assert.Equal(1, PellevoLib.CS.PlayerPrefs.GetInt("dungeon_id"));
		// Stamina must drop by dungeon 1's cost as StageDataManager holds it.
		Assert.Equal(stamina - StageDataManager.Instance.dungeonDataDict[1].stamina, UserData.Instance.Stamina);
	}

	[Fact]
	public void ADungeonIsNotStartedWithNoFangEquipped()
	{
		// Three zero ids per set; all three sets are sent empty.
		var none = new JArray(0, 0, 0);
		var home = Home(0, ("user/set_equip_fangs", new JObject { { "ids", new JArray(none, none, none) }, { "current_equip_fang_set", 0 } }));
		ChooseDungeon();
		Tap(sword + "/buttonStart");
		// The start is refused: the no-equip dialog shows and no scene change begins.
		Assert.True(home.dialogNoEquip.activeSelf);
		Assert.False(home.changeScene.gameObject.activeSelf);
		Tap("_HomeManager/dialogNoEquip/Button(Close)");
		Assert.False(home.dialogNoEquip.activeSelf);
	}
}
