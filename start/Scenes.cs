// The scene builders: each creates a scene's root objects with the managers the code finds there.
using System;
using System.Linq;
using UnityEngine;

static class Scenes
{
	// object name (a child as "parent/child": the one its parent's field of that name refers to, or for an array field
	// the holder of its elements, in order), then the components it holds (a class not in the build yet is skipped),
	// "inactive" for one the scene holds switched off
	static readonly string[][] boot = {
		new[] { "Camera", "UnityEngine.Camera", "UIRoot" },
		new[] { "_InitializeManager", "InitializeManager" },
		new[] { "Managers", "Managers" },
		new[] { "SoundManager", "SoundManager" },
		new[] { "StringManager", "StringManager" },
		new[] { "MasterDataManager", "MasterDataManager" },
		new[] { "ExcelDataManager", "ExcelDataManager" },
		new[] { "StageDataManager", "StageDataManager" },
		new[] { "ScriptMachine", "ScriptMachine" },
		new[] { "CommonDialog", "CommonDialog" },
		new[] { "DialogManager", "DialogManager" },
		new[] { "IconAtlasManager", "FangIconManager", "MapChipsIconManager" },
		new[] { "MoviePlayerManager", "MoviePlayerManager" },
		new[] { "CloudManager", "CloudManager" },
		new[] { "PaymentManager", "PaymentManager" },
		new[] { "AndroidBackKeyManager", "AndroidBackKeyManager" },
		new[] { "RetryCounter", "RetryCounter" },
		new[] { "FPSDebugManager", "FPSDebugManager" },
	};
	static readonly string[][] title = {
		new[] { "Camera", "UnityEngine.Camera", "UIRoot" },
		new[] { "_TitleManager", "TitleManager", "TitleBanner" },
		new[] { "_TitleManager/nowLoading", "ChangeSceneSS" },
		new[] { "RogueStateChecker", "RogueStateChecker", "RogueLib.LoadSaveManager" },
		new[] { "LoadBind", "LoadBind" },
	};
	static readonly string[][] home = {
		new[] { "Camera", "UnityEngine.Camera", "UIRoot" },
		new[] { "UI Root (2D)", "UIRoot" },
		new[] { "_HomeManager", "HomeManager" },
		new[] { "ShopManager", "ShopManager" },
		new[] { "FooterButtonManager", "FooterButtonManager" },
		new[] { "WindowManager", "WindowManager" },
		new[] { "_HomeManager/informationManager/messageLabel", "UILabel", "TweenPosition" },
		new[] { "_HomeManager/panelOption", "TweenPosition" },
		new[] { "Panel(12_Fairy)", "UIPanel" },
		new[] { "Panel(12_Fairy)/FairyDialogManager", "FairyDialogManager" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/rewardObject/Sprite(Reward)", "UISprite" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/rewardObject/Label(Reward)", "UILabel" },
		new[] { "_HomeManager/panelShop", "TweenPosition" },
		new[] { "_HomeManager/panelPresentBox/Scroll View", "UIScrollView" },
		new[] { "_HomeManager/panelPresentBox/Scroll View/verticalScrollBar", "UIProgressBar" },
		new[] { "_HomeManager/panelPresentBox/Scroll View/Sprite/PresentListManager", "PresentListManager" },
		new[] { "_HomeManager/panelPresentBox/Scroll View/Sprite/PresentListManager/presentDialog/buttonDelete", "UIButton" },
		new[] { "_HomeManager/panelPresentBox/Scroll View/Sprite/PresentListManager/presentDialog/buttonDelete/Label", "UILabel" },
	};
	static readonly string[][] game = {
		new[] { "Camera", "UnityEngine.Camera", "UIRoot" },
		new[] { "Panel(BossHP)" },
		new[] { "Panel(BossHP)/Gauge(BossHP)", "HPGaugeController" },	// the first HPGaugeController: GameManager's _bosshpGaugeController
		new[] { "GameManager", "GameManager", "RogueLib.RogueEngine", "RogueLib.LoadSaveManager", "RogueLib.RogueDataManager", "RogueLib.CommandQueueManager" },
		new[] { "GameManager/_itemPrefab", "UISprite", "ItemSpriteManager" },
		new[] { "GameManager/_trapPrefab", "UISprite", "ItemSpriteManager" },
		new[] { "GameManager/_eventPrefab", "UISprite" },
		new[] { "GameManager/gearRestTurn", "RestTurnGearManager" },
		new[] { "GameManager/_hpGaugeController", "HPGaugeController" },
		new[] { "GameManager/medalManager", "FangMedalManager" },
		new[] { "GameManager/medalManager/spriteFangs/Fang1", "FangMedalSprite", "UISprite" },
		new[] { "GameManager/medalManager/spriteFangs/Fang2", "FangMedalSprite", "UISprite" },
		new[] { "GameManager/medalManager/spriteFangs/Fang3", "FangMedalSprite", "UISprite" },
		new[] { "GameManager/_mapRoot", "TweenPosition" },
		new[] { "GameManager/messageWindow", "MessageWindow" },
		new[] { "GameManager/messageWindow/labelObject", "UILabel" },
		new[] { "GameManager/messageLogWindow", "MessageLogWindow" },
		new[] { "GameManager/_dialogStair", "inactive" },
		new[] { "GameManager/_dialogPickupFang", "inactive" },
		new[] { "GameManager/_dialogFangList", "inactive" },
		new[] { "GameManager/_dialogGameOver", "DialogGameOver", "inactive" },
		new[] { "GameManager/_dialogDespair", "GeneralDialogManager", "inactive" },
		new[] { "GameManager/dialogActiveSKill", "ActiveSkillDialogManager", "inactive" },
		new[] { "GameManager/spriteBag", "UISprite", "TweenScale" },
		new[] { "GameManager/_goldNumber", "DispNumber" },
		new[] { "GameManager/buttonFairyGuide", "UIButton" },
		new[] { "GameManager/Container(ActionButtonPop)" },
		new[] { "GameManager/Container(ActionButtonPop)/Container(buttons)" },
		new[] { "GameManager/Container(ActionButtonPop)/Container(buttons)/SpriteButton(02_Skip)" },
		new[] { "GameManager/Container(ActionButtonPop)/Container(buttons)/SpriteButton(03_Arrow)" },
		new[] { "GameManager/Container(ActionButtonPop)/Container(buttons)/SpriteButton(04_Attack)" },
		new[] { "GameManager/darkMapManager", "MapDarkManager" },
		new[] { "GameManager/darkMapManager/mapDarkWallSprite", "UISprite" },
		new[] { "GameManager/darkMapManager/mapDarkPrefab", "UISprite" },
		new[] { "UIController", "UIController" },
		new[] { "InputManager", "InputManager" },
		new[] { "GameEffectCreator", "GameEffectCreator" },
		new[] { "PlayerDispManager", "PlayerDispManager" },
		new[] { "PlayerDispManager/_spritePlayer", "UISprite", "TweenAlpha" },
		new[] { "PlayerDispManager/spriteDirectionArrow", "UISprite", "TweenAlpha" },
		new[] { "PlayerDispManager/effectAttackPrefab", "EffectAttackManager" },
		new[] { "PlayerDispManager/effectDamage", "DispNumber", "UnityEngine.Animation" },
		new[] { "PlayerDispManager/effectDamageMiss" },
		new[] { "PlayerDispManager/effectDamageMiss/Sprite0", "UISprite" },
		new[] { "PlayerDispManager/Sprite(StatusIcon)", "UISprite", "StatusIconManager" },
		new[] { "PlayerDispManager/objChangeDirArrow/SpriteButton(Attack)" },
		new[] { "PlayerDispManager/objChangeDirArrow/SpriteButton(Arrow)" },
		new[] { "PlayerDispManager/buttonAutoMove", "AisleAutoMoveManager" },
		new[] { "PlayerDispManager/objChangeDirArrow/Sprite(Button)", "UISprite" },
		new[] { "MapChipManager", "MapChipManager" },
		new[] { "MapChipManager/rootPanel", "TweenPositionInt" },
		new[] { "GuideGridManager", "GuideGridManager" },
		new[] { "ItemMenuManager", "ItemMenuManager" },
		new[] { "ItemMenuManager/panelItem", "TweenPosition", "TweenAlpha" },
		new[] { "ItemMenuManager/panelFang", "TweenPosition", "TweenAlpha" },
		new[] { "ItemMenuManager/itemSortButton", "UIButton" },
		new[] { "ItemMenuManager/itemCloseButton", "UIButton" },
		new[] { "KillBonusManager", "KillBonusManager" },
		new[] { "BraveChainGuage", "RogueLib.BraveChainGuage" },
		new[] { "StoryManager", "StoryManager" },
		new[] { "Panel(12_Fairy)", "UIPanel" },
		new[] { "Panel(12_Fairy)/FairyDialogManager", "FairyDialogManager" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/fadeObject", "UISprite" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/dialogObject", "FairyDialogManagerSelect", "inactive" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/Panel_Back", "UIPanel" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/Panel_BG", "UIPanel" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/Panel_Chara", "UIPanel" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/Panel_Front", "UIPanel" },
		new[] { "PlayConfigManager", "PlayConfigManager" },
		new[] { "PlayConfigManager/objMenu" },
		new[] { "PlayConfigManager/objMenu/Container(1_Speed)" },
		new[] { "PlayConfigManager/objMenu/Container(1_Speed)/Button (1_ON)", "UIToggle" },
		new[] { "PlayConfigManager/objMenu/Container(1_Speed)/Button (2_OFF)", "UIToggle" },
		new[] { "PlayConfigManager/objMenu/Container(2_Fairy)" },
		new[] { "PlayConfigManager/objMenu/Container(2_Fairy)/Button (1_ON)", "UIToggle" },
		new[] { "PlayConfigManager/objMenu/Container(2_Fairy)/Button (2_OFF)", "UIToggle" },
		new[] { "PlayConfigManager/objMenu/Container(3_Reverse)" },
		new[] { "PlayConfigManager/objMenu/Container(3_Reverse)/Button (1_ON)", "UIToggle" },
		new[] { "PlayConfigManager/objMenu/Container(4_AutoAttack)" },
		new[] { "PlayConfigManager/objMenu/Container(4_AutoAttack)/Button (1_ON)", "UIToggle" },
		new[] { "PlayConfigManager/objMenu/Container(5_AutoConfig)" },
		new[] { "PlayConfigManager/objMenu/Container(5_AutoConfig)/Button (1_ON)", "UIToggle" },
		new[] { "PlayConfigManager/objMenu/Container(5_AutoConfig)/Button (2_OFF)", "UIToggle" },
		new[] { "PlayConfigManager/objMenu/Container(5_AutoConfig)/Button (3_Custom)", "UIToggle" },
		new[] { "PlayConfigManager/objMenu/Container(5_AutoConfig)/Button (3_Custom)/Background(ON)" },
		new[] { "PlayConfigManager/objMenu/Container(5_AutoConfig)/Button (3_Custom)/Background(ON)/Container(6_AutoCustom)" },
		new[] { "PlayConfigManager/objMenu/Container(5_AutoConfig)/Button (3_Custom)/Background(ON)/Container(6_AutoCustom)/game_autoplay_config_move", "UIToggle" },
		new[] { "PlayConfigManager/objMenu/Container(5_AutoConfig)/Button (3_Custom)/Background(ON)/Container(6_AutoCustom)/game_autoplay_config_enemy", "UIToggle" },
		new[] { "PlayConfigManager/objMenu/Container(5_AutoConfig)/Button (3_Custom)/Background(ON)/Container(6_AutoCustom)/game_autoplay_config_item", "UIToggle" },
		new[] { "PlayConfigManager/objMenu/Container(5_AutoConfig)/Button (3_Custom)/Background(ON)/Container(6_AutoCustom)/game_autoplay_config_autostair", "UIToggle" },
		new[] { "PlayConfigManager/objMenu/Container(5_AutoConfig)/Button (3_Custom)/Background(ON)/Container(6_AutoCustom)/game_autoplay_config_demoskip", "UIToggle" },
		new[] { "TipsDialogManager", "TipsDialogManager" },
		new[] { "TipsDialogManager/_homeManager", "inactive" },
	};
	static readonly string[][] result = {
		new[] { "Camera", "UnityEngine.Camera", "UIRoot" },
		new[] { "ResultManager", "ResultManager" },
	};
	static readonly string[][] pvp = {
		new[] { "Camera", "UnityEngine.Camera", "UIRoot" },
		new[] { "PVPManager", "PVPManager", "RogueLib.PVPEngine" },
		new[] { "UIController", "UIController" },
		new[] { "GameEffectCreator", "GameEffectCreator" },
		new[] { "MapChipManager", "MapChipManager" },
	};

	// the prefabs that Resources.Load gives: the path, then the components of its root; "path:child/…" a child in it
	static readonly string[][] prefabs = new[] {
		new[] { "Home/DialogLoginBonus", "GenericDialog", "DialogLoginBonusManager" },
		new[] { "Home/DialogLoginBonus:Container(2_DailyBonus)/Sprite(Banner)Base", "UISprite" },
		new[] { "BonusSheet_basic" },
		new[] { "BonusSheet_basic:Sprite(Plate)/Container/Sprite(Bonus)Base/Sprite(Reward)", "UISprite" },
		new[] { "BonusSheet_basic:Sprite(Plate)/Container/Sprite(Bonus)Base/Label(Reward)", "UILabel" },
		new[] { "BonusSheet_basic:Sprite(Plate)/Container/Sprite(Bonus)Base/Label(Day)", "UILabel" },
		new[] { "BonusSheet_basic:Sprite(Plate)/Container/Sprite(Bonus)Base/Sprite(SealAnim)", "UISprite" },
		new[] { "BonusSheet_basic:Sprite(Plate)/Container/Sprite(Bonus)Base/Sprite(SealDone)", "UISprite" },
		new[] { "Game/Sprite(StatusIcon)", "UISprite", "StatusIconManager" },
		new[] { "Game/Sprite(Cursor)", "UISprite" },
		new[] { "BraveCursor", "UnityEngine.Animation" },
		new[] { "Map/MapChipBackFront", "UISprite", "MapChipObject" },
		new[] { "Map/MapChipMask", "UISprite", "MapChipObject" },
		new[] { "Map/MapChip/MapChipAtlas2", "UIAtlas" },
		new[] { "Map/MapChip/MapChipAtlas2:material" },
	}.Concat(Enumerable.Range(1, 4).SelectMany(Enemy)).ToArray();

	// an enemy's prefab (EnemyManager.LoadAsync): "Sprite" takes the bundle's atlas, _spriteEnemy is the one it draws
	static string[][] Enemy(int no)
	{
		string path = "Enemys/Enemy" + no.ToString("0000");
		return new[] {
			new[] { path, "EnemyManager", "TweenPosition" },
			new[] { path + ":Sprite", "UISprite" },
			new[] { path + ":_spriteEnemy", "UISprite" },
			new[] { path + ":_spriteEnemy/mAtlas", "UIAtlas" },
		};
	}

	public static void Register()
	{
		Host.RegisterScene("00_Initialize", () => Build(boot));
		Host.RegisterScene("01_Title", () => Build(title));
		Host.RegisterScene("02_Home", () => Build(home));
		Host.RegisterScene("03_Game", () => Build(game));
		Host.RegisterScene("04_Result", () => Build(result));
		Host.RegisterScene("05_Pvp", () => Build(pvp));
		foreach (string[] entry in prefabs)
		{
			string path = entry[0];
			if (!path.Contains(":")) Host.RegisterPrefab(path, () => Prefab(path));
		}
	}

	static void Build(string[][] roots)
	{
		foreach (string[] root in roots)
		{
			// a kept object (DontDestroyOnLoad) from an earlier scene stands for this one
			if (GameObject.Find(root[0]) != null) continue;
			Add(Make(null, root[0]), root);
		}
	}

	static void Add(GameObject go, string[] entry)
	{
		for (int i = 1; i < entry.Length; i++)
		{
			Type type = Type.GetType(entry[i] + ", Game") ?? Type.GetType(entry[i] + ", Stubs");
			if (type != null && typeof(Component).IsAssignableFrom(type) && go.GetComponent(type) == null) go.AddComponent(type);
		}
		if (go.GetComponent<Camera>() != null) go.tag = "MainCamera";
		if (entry.Contains("inactive")) go.SetActive(false);
	}

	// "parent/child" makes the child under the parent, found or made first (under a prefab's root when one is given)
	static GameObject Make(Transform root, string path)
	{
		int slash = path.LastIndexOf('/');
		GameObject go = new GameObject(path.Substring(slash + 1));
		if (slash > 0)
		{
			string up = path.Substring(0, slash);
			Transform parent = root != null ? root.Find(up) : GameObject.Find(up)?.transform;
			go.transform.SetParent(parent ?? Make(root, up).transform, false);
		}
		else if (root != null) go.transform.SetParent(root, false);
		return go;
	}

	static GameObject Prefab(string path)
	{
		GameObject go = null;
		foreach (string[] entry in prefabs)
			if (entry[0] == path) Add(go = new GameObject(path.Substring(path.LastIndexOf('/') + 1)), entry);
			else if (entry[0].StartsWith(path + ":")) Add(Make(go.transform, entry[0].Substring(path.Length + 1)), entry);
		return go;
	}
}
