// The scene builders: each creates a scene's root objects with the managers the code finds there.
using System;
using UnityEngine;

static class Scenes
{
	// object name (a child as "parent/child": the one its parent's field of that name refers to; "!" first: kept
	// hidden until the code shows it), then the components it holds (a class not in the build yet is skipped)
	static readonly string[][] boot = {
		new[] { "Camera", "UnityEngine.Camera", "UIRoot" },
		new[] { "_InitializeManager", "InitializeManager" },
		new[] { "!_InitializeManager/errorMessageObject", "CommonDialog" },
		new[] { "!_InitializeManager/errorExMessageObject", "CommonDialog" },
		new[] { "!_InitializeManager/errorExSuperMessageObject", "CommonDialog" },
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
		new[] { "PVPManager", "PVPManager", "RogueLib.PVPEngine", "RogueLib.RogueDataManager", "RogueLib.CommandQueueManager" },
		new[] { "PVPManager/MapManager", "RogueLib.MapManager" },
		new[] { "PVPManager/buttonLogView", "UIButton" },
		new[] { "PVPManager/gearRestTurn", "RestTurnGearManager", "TweenRotation", "TweenScale" },
		new[] { "PVPManager/gearRestTurn/Sprite", "TweenAlpha" },
		new[] { "PVPManager/messageWindow", "MessageWindow" },
		new[] { "PVPManager/messageWindow/labelObject", "UILabel" },
		new[] { "PVPManager/prefabTurnStart", "UILabel" },
		new[] { "PVPManager/prefabTurnStart/Label(Shadow)", "UILabel" },
		new[] { "UIController", "UIController" },
		new[] { "GameEffectCreator", "GameEffectCreator" },
		new[] { "MapChipManager", "MapChipManager" },
		new[] { "Panel(12_Fairy)", "UIPanel" },
		new[] { "Panel(12_Fairy)/FairyDialogManager", "FairyDialogManager" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/rewardObject/Sprite(Reward)", "UISprite" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/rewardObject/Label(Reward)", "UILabel" },
		new[] { "Camera/Panel(90_ResultDialog)", "PVPResultDialogManager" },
		new[] { "Camera/Panel(90_ResultDialog)/Container(Animation)/Container(Buttons)/Button (Movie)", "UIButton" },
		new[] { "Camera/Panel(90_ResultDialog)/fangPlateBase", "TweenAlpha" },
		new[] { "Camera/Panel(90_ResultDialog)/fangPlateBase/Sprite(Base)", "UISprite" },
		new[] { "Camera/Panel(90_ResultDialog)/fangPlateBase/Sprite(Base)/FangMedal", "UISprite" },
		new[] { "Camera/Panel(90_ResultDialog)/fangPlateBase/Sprite(Base)/FangMedal/Label(MVP)", "UILabel" },
		new[] { "Camera/Panel(90_ResultDialog)/fangPlateBase/Label(Name)", "UILabel" },
		new[] { "Camera/Panel(90_ResultDialog)/fangPlateBase/Sprite(Level)", "UISprite" },
		new[] { "Camera/Panel(90_ResultDialog)/fangPlateBase/Sprite(Level)/Label(Level)", "UILabel" },
		new[] { "Camera/Panel(90_ResultDialog)/fangPlateBase/ExpGauge", "UIProgressBar", "UIProgressBarAnimation" },
		new[] { "Camera/Panel(90_ResultDialog)/fangPlateBase/ExpGauge/Label(exp)", "UILabel" },
		new[] { "Camera/Panel(90_ResultDialog)/fangPlateBase/ExpGauge/Label(Levelup)", "UILabel" },
		new[] { "Camera/Button(Speed)", "UIButton" },
		new[] { "Camera/Button(Pause)", "UIButton" },
		new[] { "Camera/Button(Result)", "UIButton" },
		new[] { "Camera/Medals(1P)", "PVPFangMedalManager" },
		new[] { "Camera/Medals(2P)", "PVPFangMedalManager" },
		new[] { "Camera/Guage(1P)", "UIProgressBar2", "PVPPartyHitPointGuage" },
		new[] { "Camera/Guage(1P)/Label(HitPoint)", "UILabel" },
		new[] { "Camera/Guage(2P)", "UIProgressBar2", "PVPPartyHitPointGuage" },
		new[] { "Camera/Guage(2P)/Label(HitPoint)", "UILabel" },
	};

	// the prefabs that Resources.Load gives: the path, then the components of its root; "path:child/…" a child in it
	static readonly string[][] prefabs = {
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
		// the map's pooled chips and masks; a unit's cursor, status icon, and (in PVP) team icon with its HP gauge
		new[] { "Map/MapChipBackFront", "UISprite" },
		new[] { "Map/MapChipMask", "UISprite" },
		new[] { "Game/Sprite(Cursor)", "UISprite" },
		new[] { "Game/Sprite(StatusIcon)", "UISprite", "StatusIconManager" },
		new[] { "Game/TeamIcon1Prefab", "PVPTeamIconManager" },
		new[] { "Game/TeamIcon2Prefab", "PVPTeamIconManager" },
		// the duel's ready (and replay) frame, and the history frame with its row copied for each record
		new[] { "PvpReady", "PvpReadyManager" },
		new[] { "PvpHistory", "PvpHistoryManager" },
		new[] { "PvpHistory:scrollPanel", "UIWidget", "UnityEngine.BoxCollider" },
		new[] { "PvpHistory:itemBase", "PvpHistoryItemManager" },
	};

	public static void Register()
	{
		Prefabs.Register();
		Host.RegisterScene("00_Initialize", () => Build(boot));
		Host.RegisterScene("01_Title", () => Build(title));
		Host.RegisterScene("02_Home", () => Build(home));
		Host.RegisterScene("03_Game", () => Build(game));
		Host.RegisterScene("04_Result", () => Build(result));
		Host.RegisterScene("05_Pvp", () => {
			Build(pvp);
			// what the scene file sets: each medal's party and its five slots, the party gauges; the fairy's and result dialogs shown when used, the
			// turn's banner and the fang's plate copied when used
			for (int no = 1; no <= 2; no++)
			{
				PVPFangMedalManager medal = GameObject.Find("Camera/Medals(" + no + "P)").GetComponent<PVPFangMedalManager>();
				medal.pvpPartyNo = no;
				medal.spriteFangs = new FangMedalSprite[5];
				for (int i = 0; i < 5; i++)
				{
					GameObject slot = Make(medal.transform, "Fang" + (i + 1));
					Add(slot, new[] { "", "UISprite", "UIButton", "FangMedalSprite" });
					Add(Make(slot.transform, "Label(Level)"), new[] { "", "UILabel" });
					medal.spriteFangs[i] = slot.GetComponent<FangMedalSprite>();
				}
			}
			PVPManager manager = GameObject.Find("PVPManager").GetComponent<PVPManager>();
			manager.partyGuage = new[] {
				GameObject.Find("Camera/Guage(1P)").GetComponent<PVPPartyHitPointGuage>(), GameObject.Find("Camera/Guage(2P)").GetComponent<PVPPartyHitPointGuage>() };
			manager.fairyDialog = GameObject.Find("Panel(12_Fairy)/FairyDialogManager").GetComponent<FairyDialogManager>();
			manager.fairyDialog.gameObject.SetActive(false);
			GameObject.Find("PVPManager/prefabTurnStart").SetActive(false);
			GameObject.Find("Camera/Panel(90_ResultDialog)/fangPlateBase").SetActive(false);
			GameObject.Find("Camera/Panel(90_ResultDialog)").SetActive(false);
		});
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
			string path = root[0].TrimStart('!');
			// a kept object (DontDestroyOnLoad) from an earlier scene stands for this one
			if (GameObject.Find(path) != null) continue;
			GameObject go = Make(null, path);
			if (path != root[0]) go.SetActive(false);
			Add(go, root);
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
