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
		new[] { "_HomeManager/informationManager/messageLabel", "UILabel", "TweenPosition" },
		new[] { "_HomeManager/panelOption", "TweenPosition" },
		new[] { "_HomeManager/panelShop", "TweenPosition" },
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

	public static void Register()
	{
		Host.RegisterScene("00_Initialize", () => Build(boot));
		Host.RegisterScene("01_Title", () => Build(title));
		Host.RegisterScene("02_Home", () => Build(home));
		Host.RegisterScene("03_Game", () => Build(game));
		Host.RegisterScene("04_Result", () => Build(result));
		Host.RegisterScene("05_Pvp", () => Build(pvp));
	}

	static void Build(string[][] roots)
	{
		foreach (string[] root in roots)
		{
			string path = root[0].TrimStart('!');
			// a kept object (DontDestroyOnLoad) from an earlier scene stands for this one
			if (GameObject.Find(path) != null) continue;
			GameObject go = Make(path);
			if (path != root[0]) go.SetActive(false);
			for (int i = 1; i < root.Length; i++)
			{
				Type type = Type.GetType(root[i] + ", Game") ?? Type.GetType(root[i] + ", Stubs");
				if (type != null && typeof(Component).IsAssignableFrom(type) && go.GetComponent(type) == null) go.AddComponent(type);
			}
			if (go.GetComponent<Camera>() != null) go.tag = "MainCamera";
		}
	}

	// "parent/child" makes the child under the parent, found or made first
	static GameObject Make(string path)
	{
		int slash = path.LastIndexOf('/');
		GameObject go = new GameObject(path.Substring(slash + 1));
		if (slash > 0) go.transform.SetParent((GameObject.Find(path.Substring(0, slash)) ?? Make(path.Substring(0, slash))).transform, false);
		return go;
	}
}
