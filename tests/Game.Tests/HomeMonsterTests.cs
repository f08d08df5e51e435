using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// 02_Home's monster menus, item box, warehouse and dungeon select against the server stand-in, behind the piracy check.
public class HomeMonsterTests : System.IDisposable
{
	public void Dispose() { BehindTheCheck.End(); }

	// home with a user that holds, besides its three equipped fangs, the given number drawn from the normal lot;
	// a tired one has spent stamina on a dungeon. The day's login bonus was taken on an earlier start; the day's news
	// is closed, and home waits for a tap on its footer.
	static HomeManager Home(int drawn = 0, bool tired = false)
	{
		BehindTheCheck.Boot();
		if (drawn > 0) Ask("lot/draw", new JObject { { "kind", "NORMAL" }, { "num", drawn } });
		if (tired) Ask("game/start", new JObject { { "dungeon_id", 1 } });
		Ask("user/login_bonus", null);
		BehindTheCheck.Home();
		Tap("_HomeManager/panelInfoWeb/Button(Close)");
		BehindTheCheck.RunUntil(() => FooterButtonManager.instance.footerButton.All(b => b.GetComponent<UIButton>().isEnabled));
		return HomeManager.instance;
	}

	// a tap on a button the scene built
	static void Tap(string path)
	{
		GameObject button = GameObject.Find(path);
		Assert.True(button != null, "no active object " + path);
		button.SendMessage("OnClick");
		Host.RunFrame();
	}

	static JToken Ask(string path, JObject param)
	{
		JToken answer = null;
		WebApiManager.Instance.Request(path, param, res => answer = res);
		BehindTheCheck.RunUntil(() => answer != null);
		return answer;
	}

	// a tap as start's typed line "send <object> <method> [arg]" makes it
	static void Send(string name, string method, object arg = null)
	{
		GameObject target = GameObject.Find(name);
		Assert.True(target != null, "no active object " + name);
		target.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
		Host.RunFrame();
	}

	// the monster menu from the footer, in one of its modes (SetListMode, SetSellMode, ...)
	static MonsterManager MonsterMenu(string mode)
	{
		Tap("ButtonSprite(03_Monster)");
		BehindTheCheck.RunUntil(() => HomeManager.instance.panelMonsterMenu.activeSelf);
		Send("_monsterManager", mode);
		Host.Run(0.5f);
		return HomeManager.instance._monsterManager;
	}

	[Fact]
	public void TheMonsterListShowsTheUsersFangsAndTheBox()
	{
		var home = Home();
		var menu = MonsterMenu("SetListMode");
		Assert.Equal("ファング一覧", home.spriteHeaderLabel.text);
		Assert.Equal("所持数 3/" + UserData.Instance.MonsterBoxMax, menu.labelBox.text);
		var shown = Enumerable.Range(0, 3).Select(i => GameObject.Find("monster" + i.ToString("D5")).GetComponent<MonsterButton>().Fang.Name);
		Assert.Equal(UserData.Instance.Fangs.Select(f => f.Name), shown);
	}

	[Fact]
	public void SellingAFangGivesItsGoldAndTakesItFromTheBox()
	{
		Home(1);
		var menu = MonsterMenu("SetSellMode");
		var fang = UserData.Instance.Fangs.First(f => !UserData.Instance.IsFangEquiped(f));
		int gold = UserData.Instance.Gold;
		Send("monster" + UserData.Instance.FindFangIndexById(fang.Id).ToString("D5"), "OnClick");
		Send("_sellManager", "OpenConfirm");
		Assert.Equal("合計売却額 " + fang.Gold + "G", menu._sellManager.labelDialogTotal.text);
		Send("_sellManager", "StartMonsterSell");
		BehindTheCheck.RunUntil(() => UserData.Instance.Gold != gold);
		Assert.Equal(gold + fang.Gold, UserData.Instance.Gold);
		Assert.Null(UserData.Instance.FindFangById(fang.Id));
		Assert.Equal("売却完了", HomeManager.instance.labelResultHeader.text);
		Assert.Equal("所持数 3/" + UserData.Instance.MonsterBoxMax, menu.labelBox.text);
	}

	[Fact]
	public void TheDungeonChosenFromTheAreaListStartsWithItsStaminaPaid()
	{
		var home = Home();
		Tap("ButtonSprite(02_Dungeon)");
		BehindTheCheck.RunUntil(() => GameObject.Find("Area001") != null);
		Send("Area001", "ClickButton");
		Host.Run(1f);
		Send("Dungeon001", "ClickButton");
		Host.Run(1f);
		Assert.True(home.panelBeltDialog.activeSelf);	// the equipped fangs, to start with
		int stamina = UserData.Instance.StaminaNow;
		Send("_HomeManager", "CheckFangEquipAndGoToGame");
		// the fairy's start line, tapped through
		for (int i = 0; i < 20 && !home.fairyDialog.IsEndScript; i++) {
			Host.Run(0.5f);
			Send("FairyDialogManager", "OnPress");
			Send("FairyDialogManager", "OnRelease");
		}
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "03_Game");
		Assert.Equal("03_Game", Application.loadedLevelName);
		Assert.Equal(1, PellevoLib.CS.PlayerPrefs.GetInt("dungeon_id"));
		Assert.Equal(stamina - StageDataManager.Instance.dungeonDataDict[1].stamina, UserData.Instance.Stamina);
	}

	[Fact]
	public void MergingFeedsAFangIntoTheBaseAndTakesItsCost()
	{
		Home(1);
		MonsterMenu("SetMergeBaseModePowerUp");
		var user = UserData.Instance;
		var feed = user.Fangs.First(f => !user.IsFangEquiped(f));
		var baseFang = user.EquipFangs[0];
		int gold = user.Gold, exp = baseFang.Exp;
		Send("monster" + user.FindFangIndexById(baseFang.Id).ToString("D5"), "OnClick");
		Send("_mergeManager", "OpenFeedsSelectPanelMulti");
		Send("monster" + user.FindFangIndexById(feed.Id).ToString("D5"), "OnClick");
		Send("_monsterManager", "DecideFeedsMulti");
		Assert.Equal("50", HomeManager.instance._monsterManager._mergeManager.labelGold.text);
		Send("_mergeManager", "StartMonsterMerge");
		BehindTheCheck.RunUntil(() => user.Gold != gold);
		Assert.Null(user.FindFangById(feed.Id));
		Assert.True(user.FindFangById(baseFang.Id).Exp > exp);
		Assert.Equal(gold - 50, user.Gold);	// as the panel showed: 50 a feed at the base's level 1
		Assert.Equal(3, user.Fangs.Count);
	}

	[Fact]
	public void TheBoxIsExpandedForAnEmerald()
	{
		var home = Home();
		MonsterMenu("SetTopMenuMode");
		var user = UserData.Instance;
		int box = user.MonsterBoxMax, emerald = user.Emerald;
		home._monsterManager.GetComponentInChildren<MonsterBoxExpandManager>(true).OpenDialog();
		Send("DialogBoxExpand", "SetExpand");
		BehindTheCheck.RunUntil(() => user.MonsterBoxMax != box);
		Assert.Equal(emerald - 1, user.Emerald);
		Assert.Equal("ファングボックスの容量が、\n" + box + " から " + user.MonsterBoxMax + " に\n増えました！", home.labelResultBody.text);
		Assert.True(user.MonsterBoxMax > box);
	}

	[Fact]
	public void AFangEquippedInTheFirstSlotIsSavedOnTheServer()
	{
		Home(1);
		MonsterMenu("SetEquipMode");
		var user = UserData.Instance;
		var fang = user.Fangs.First(f => !user.IsFangEquiped(f));
		Send("MonsterEquipManager1", "GoFangSelect");
		Send("monster" + user.FindFangIndexById(fang.Id).ToString("D5"), "OnClick");
		Send("_monsterManager", "OnBackButton");
		Assert.Same(fang, user.EquipFangs[0]);
		JToken saved = null;
		WebApiManager.Instance.Request("user/get_all", null, res => saved = res);
		BehindTheCheck.RunUntil(() => saved != null);
		Assert.Equal(fang.Id, (int)saved["equip_fang_sets"][0][0]);
	}

	[Fact]
	public void AFangTappedInTheListOpensItsDetail()
	{
		Home();
		var menu = MonsterMenu("SetListMode");
		var fang = UserData.Instance.Fangs[1];
		Send("monster00001", "OnClick");
		Host.Run(1f);
		Assert.True(menu._detailManager.gameObject.activeSelf);
		Assert.Equal(fang.Name, menu._detailManager.labelName.text);
		Assert.Equal(fang.Level + "/" + fang.MaxLevel, menu._detailManager.labelLevel.text);
	}

	[Fact]
	public void TheItemBoxListsTheUsersItemsAndUsesOne()
	{
		var home = Home(0, true);
		var user = UserData.Instance;
		Send("_HomeManager", "OpenItemBox");
		BehindTheCheck.RunUntil(() => GameObject.Find("Item:1001") != null);
		var item = GameObject.Find("Item:1001").GetComponent<ItemBoxItemManager>();
		Assert.Equal("スタミナ回復薬", item.itemName.text);
		Assert.Equal("×1", item.itemNum.text);
		UIButton.current = item.useButton;	// the use button's onClick, as NGUI runs it
		Object.FindObjectOfType<ItemBoxManager>().OnUseClick();
		UIButton.current = null;
		CommonDialog.Instance.OnButton0();
		BehindTheCheck.RunUntil(() => user.Stamina == user.StaminaMax);
		Assert.Equal(0, user.FindStackItemById(1001).Num);
		Host.RunFrame();
		Assert.Null(GameObject.Find("Item:1001"));
		WindowManager.PopFrame();	// closed, so that it no longer follows the user's changes
		Host.Run(1f);
	}

	[Fact]
	public void TheListIsSortedByTheKeyChosenInTheSortDialog()
	{
		Home(2);
		var menu = MonsterMenu("SetListMode");
		Send("_monsterManager", "OpenSortDialog");
		var dialog = GameObject.Find("Panel(DialogSort)").GetComponent<MonsterSortButtonManager>();
		UIButton.current = GameObject.Find("Button:RANK").GetComponent<UIButton>();	// the rank button's onClick, as NGUI runs it
		dialog.OnSortButtonPushed();
		UIButton.current = null;
		var user = UserData.Instance;
		Assert.Equal(SortKey.RANK, user.GetSortOption("LIST").SortKey);
		Assert.Equal(user.Fangs.Select(f => f.Rarity).OrderByDescending(r => r), user.Fangs.Select(f => f.Rarity));
		Assert.Equal(user.Fangs[0].Name, GameObject.Find("monster00000").GetComponent<MonsterButton>().Fang.Name);
		Assert.StartsWith(SortOption.SortKeyString(SortKey.RANK), menu.labelSort.text);
	}
}
