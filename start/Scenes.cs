// The scene builders: each creates a scene's root objects with the managers the code finds there.
using System;
using UnityEngine;

static class Scenes
{
	// object name (a child as "parent/child": the one its parent's field of that name refers to), then the
	// components it holds (a class not in the build yet is skipped)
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
		new[] { "IconAtlasManager", "IconAtlasManager" },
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
		new[] { "TutorialController", "TutorialController" },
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
		new[] { "FairyDialogManager", "FairyDialogManager" },
		new[] { "Camera/Panel(90_ResultDialog)", "PVPResultDialogManager" },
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
			// what the scene file sets: each medal's party, the party gauges, the fairy's and result dialogs and the banner and plate copied when used
			GameObject.Find("Camera/Medals(1P)").GetComponent<PVPFangMedalManager>().pvpPartyNo = 1;
			GameObject.Find("Camera/Medals(2P)").GetComponent<PVPFangMedalManager>().pvpPartyNo = 2;
			PVPManager manager = GameObject.Find("PVPManager").GetComponent<PVPManager>();
			manager.partyGuage = new[] {
				GameObject.Find("Camera/Guage(1P)").GetComponent<PVPPartyHitPointGuage>(), GameObject.Find("Camera/Guage(2P)").GetComponent<PVPPartyHitPointGuage>() };
			manager.fairyDialog = GameObject.Find("FairyDialogManager").GetComponent<FairyDialogManager>();
			GameObject.Find("Camera/Panel(90_ResultDialog)/fangPlateBase").SetActive(false);
			GameObject.Find("Camera/Panel(90_ResultDialog)").SetActive(false);
			GameObject.Find("FairyDialogManager").SetActive(false);
			GameObject.Find("PVPManager/prefabTurnStart").SetActive(false);
		});
	}

	static void Build(string[][] roots)
	{
		foreach (string[] root in roots)
		{
			// a kept object (DontDestroyOnLoad) from an earlier scene stands for this one
			if (GameObject.Find(root[0]) != null) continue;
			int slash = root[0].LastIndexOf('/');
			GameObject go = new GameObject(root[0].Substring(slash + 1));
			if (slash > 0) go.transform.SetParent(GameObject.Find(root[0].Substring(0, slash)).transform, false);
			for (int i = 1; i < root.Length; i++)
			{
				Type type = Type.GetType(root[i] + ", Game") ?? Type.GetType(root[i] + ", Stubs");
				if (type != null && typeof(Component).IsAssignableFrom(type) && go.GetComponent(type) == null) go.AddComponent(type);
			}
			if (go.GetComponent<Camera>() != null) go.tag = "MainCamera";
		}
	}
}
