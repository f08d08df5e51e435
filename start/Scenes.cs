// The scene builders: each creates a scene's root objects with the managers the code finds there.
using System;
using UnityEngine;

static class Scenes
{
	// object name (a child as "parent/child": the one its parent's field of that name refers to), then the
	// components it holds (a class not in the build yet is skipped; "inactive": kept hidden until the code shows it)
	static readonly string[][] boot = {
		new[] { "Camera", "UnityEngine.Camera", "UIRoot" },
		new[] { "_InitializeManager", "InitializeManager" },
		new[] { "_InitializeManager/errorMessageObject", "CommonDialog", "inactive" },
		new[] { "_InitializeManager/errorExMessageObject", "CommonDialog", "inactive" },
		new[] { "_InitializeManager/errorExSuperMessageObject", "CommonDialog", "inactive" },
		new[] { "Managers", "Managers" },
		new[] { "SoundManager", "SoundManager" },
		new[] { "StringManager", "StringManager" },
		new[] { "MasterDataManager", "MasterDataManager" },
		new[] { "ExcelDataManager", "ExcelDataManager" },
		new[] { "StageDataManager", "StageDataManager" },
		new[] { "ScriptMachine", "ScriptMachine" },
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
		new[] { "_TitleManager/nowLoading", "ChangeSceneSS", "inactive" },
		new[] { "_TitleManager/loadingFadeOut", "inactive" },
		new[] { "_TitleManager/dialogConfirm", "inactive" },
		new[] { "_TitleManager/dialogKiyaku", "inactive" },
		new[] { "_TitleManager/dialogKiyakuAppPass", "inactive" },
		new[] { "_TitleManager/windowRoot", "inactive" },
		new[] { "RogueStateChecker", "RogueStateChecker", "RogueLib.LoadSaveManager" },
		new[] { "LoadBind", "LoadBind" },
		new[] { "WindowManager", "WindowManager" },
	};
	static readonly string[][] home = {
		new[] { "Camera", "UnityEngine.Camera", "UIRoot" },
		new[] { "UI Root (2D)", "UIRoot" },
		new[] { "_HomeManager", "HomeManager" },
		new[] { "ShopManager", "ShopManager" },
		new[] { "FooterButtonManager", "FooterButtonManager" },
		new[] { "WindowManager", "WindowManager" },
		new[] { "_HomeManager/informationManager/messageLabel", "UILabel", "TweenPosition" },
		new[] { "_HomeManager/panelOption", "TweenPosition", "OptionManager" },
		new[] { "_HomeManager/panelOption/volumeBGMslider", "UISlider" },
		new[] { "_HomeManager/panelOption/volumeSEslider", "UISlider" },
		new[] { "_HomeManager/panelOption/volumeVOICEslider", "UISlider" },
		new[] { "_HomeManager/DialogMonsterDetail/MonsterDetail", "MonsterDetailManager", "UIButton" },
		new[] { "_HomeManager/panelInfoWeb", "inactive" },
		new[] { "_HomeManager/panelInfoWeb/Label(Info)", "UILabel" },
		new[] { "Panel(12_Fairy)", "UIPanel" },
		new[] { "Panel(12_Fairy)/FairyDialogManager", "FairyDialogManager" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/rewardObject/Sprite(Reward)", "UISprite" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/rewardObject/Label(Reward)", "UILabel" },
		new[] { "_HomeManager/panelShop", "TweenPosition" },
		new[] { "_HomeManager/panelPresentBox", "inactive" },
		new[] { "_HomeManager/panelPresentBox/Scroll View", "UIScrollView" },
		new[] { "_HomeManager/panelPresentBox/Scroll View/verticalScrollBar", "UIProgressBar" },
		new[] { "_HomeManager/panelPresentBox/Scroll View/Sprite/PresentListManager", "PresentListManager" },
		new[] { "_HomeManager/panelPresentBox/Scroll View/Sprite/PresentListManager/presentDialog/buttonDelete", "UIButton" },
		new[] { "_HomeManager/panelPresentBox/Scroll View/Sprite/PresentListManager/presentDialog/buttonDelete/Label", "UILabel" },
	};
	static readonly string[][] game = {
		new[] { "Camera", "UnityEngine.Camera", "UIRoot" },
		new[] { "GameManager", "GameManager", "RogueLib.RogueEngine", "RogueLib.LoadSaveManager" },
		new[] { "UIController", "UIController" },
		new[] { "GameEffectCreator", "GameEffectCreator" },
		new[] { "PlayerDispManager", "PlayerDispManager" },
		new[] { "MapChipManager", "MapChipManager" },
		new[] { "GuideGridManager", "GuideGridManager" },
		new[] { "ItemMenuManager", "ItemMenuManager" },
		new[] { "KillBonusManager", "KillBonusManager" },
		new[] { "BraveChainGuage", "BraveChainGuage" },
		new[] { "StoryManager", "StoryManager" },
		new[] { "FairyDialogManager", "FairyDialogManager" },
		new[] { "PlayConfigManager", "PlayConfigManager" },
		new[] { "TipsDialogManager", "TipsDialogManager" },
		new[] { "RogueStateChecker", "RogueStateChecker" },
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
	static readonly string[][] prefabs = {
		new[] { "TitleMenu", "TitleMenuManager" },
		new[] { "TitleMenu:LanguageSelection", "UIPopupList", "LanguageSelection" },
		new[] { "Home/DialogLoginBonus", "GenericDialog", "DialogLoginBonusManager" },
		new[] { "Home/DialogLoginBonus:Container(2_DailyBonus)/Sprite(Banner)Base", "UISprite" },
		new[] { "Home/Panel(07_GachaAnime)", "GachaAnimeManager" },
		new[] { "Home/Panel(07_GachaAnime):spriteHokora", "UISprite" },
		new[] { "Home/Panel(07_GachaAnime):HokoraPremium", "UISprite" },
		new[] { "Home/Panel(07_GachaAnime):01_AnimationGacha", "UnityEngine.Animation" },
		new[] { "Quest", "QuestManager", "UIPanel" },
		new[] { "Quest:scrollView", "UIScrollView" },
		new[] { "Quest:scrollPanel", "UIWidget", "UnityEngine.BoxCollider" },
		new[] { "Quest:itemPool", "PoolBehavior", "QuestItemManager", "UIButton" },
		new[] { "Quest:itemPool/achievedMark", "UISprite", "TweenRotation" },
		new[] { "Quest:ribbonPool", "PoolBehavior" },
		new[] { "Quest:ribbonPool/RibbonTitle", "UILabel" },
		new[] { "MovingMain", "MovingMainDialogManager", "UIPanel" },
		new[] { "MovingPublish", "MovingPublishDialogManager", "UIPanel" },
		new[] { "MovingConfirm", "MovingConfirmDialogManager", "UIPanel" },
		new[] { "BonusSheet_basic" },
		new[] { "BonusSheet_basic:Sprite(Plate)/Container/Sprite(Bonus)Base/Sprite(Reward)", "UISprite" },
		new[] { "BonusSheet_basic:Sprite(Plate)/Container/Sprite(Bonus)Base/Label(Reward)", "UILabel" },
		new[] { "BonusSheet_basic:Sprite(Plate)/Container/Sprite(Bonus)Base/Label(Day)", "UILabel" },
		new[] { "BonusSheet_basic:Sprite(Plate)/Container/Sprite(Bonus)Base/Sprite(SealAnim)", "UISprite" },
		new[] { "BonusSheet_basic:Sprite(Plate)/Container/Sprite(Bonus)Base/Sprite(SealDone)", "UISprite" },
	};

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
			if (entry[i] == "inactive") go.SetActive(false);
		}
		if (go.GetComponent<Camera>() != null) go.tag = "MainCamera";
	}

	// "parent/child" makes the child under the parent, found or made first (under a prefab's root when one is given)
	static GameObject Make(Transform root, string path)
	{
		int slash = path.LastIndexOf('/');
		GameObject go = new GameObject(path.Substring(slash + 1));
		if (slash > 0)
		{
			string up = path.Substring(0, slash);
			int top = up.IndexOf('/');
			Transform parent = root ?? GameObject.Find(top < 0 ? up : up.Substring(0, top))?.transform;
			if (parent != null && (root != null || top >= 0)) parent = parent.Find(root != null ? up : up.Substring(top + 1));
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
