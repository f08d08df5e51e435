// The scene builders: each creates a scene's root objects with the managers the code finds there.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Scenes
{
	// object name (a child as "parent/child": the one its parent's field of that name refers to; "!" first: kept
	// hidden until the code shows it), then the components it holds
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
		new[] { "PaymentManager", "PaymentManager", "MyGoogleIABEventListener" },
		new[] { "!PaymentManager/_dialogWait" },
		new[] { "!PaymentManager/_dialogError" },
		new[] { "AndroidBackKeyManager", "AndroidBackKeyManager" },
		new[] { "RetryCounter", "RetryCounter" },
		new[] { "FPSDebugManager", "FPSDebugManager" },
	};
	// the payment dialogs shown when a purchase asks for them
	static readonly string[][] paymentDialogs = {
		new[] { "!PaymentManager/_dialogConfirm" },
		new[] { "!PaymentManager/_dialogComplete" },
		new[] { "!PaymentManager/_dialogRestoreComplete" },
		new[] { "!PaymentManager/_dialogNotPurchase" },
		new[] { "!PaymentManager/_dialogNotBilling" },
	};
	// the boot scene's buttons: each error dialog's (the labels its CommonDialog shows; the download error's retry, and the
	// later ones' retry and reload), and the develop menu's opener on the panel shown in SecretMode
	const string bootError = "_InitializeManager/errorMessageObject", bootErrorEx = "_InitializeManager/errorExMessageObject", bootErrorExSuper = "_InitializeManager/errorExSuperMessageObject";
	static readonly string[][] bootButtons = {
		new[] { "!_InitializeManager/DevelopPanel" },
		new[] { bootError + "/Button0", "UILabel" },
		new[] { bootErrorEx + "/Button0", "UILabel" },
		new[] { bootErrorEx + "/Button1", "UILabel" },
		new[] { bootErrorExSuper + "/Button0", "UILabel" },
		new[] { bootErrorExSuper + "/Button1", "UILabel" },
	};
	static readonly string[][] bootLinks = {
		new[] { bootError, "CommonDialog.buttons", bootError + "/Button0" },
		new[] { bootErrorEx, "CommonDialog.buttons", bootErrorEx + "/Button0", bootErrorEx + "/Button1" },
		new[] { bootErrorExSuper, "CommonDialog.buttons", bootErrorExSuper + "/Button0", bootErrorExSuper + "/Button1" },
	};
	static readonly string[][] bootClicks = {
		new[] { bootError + "/Button0", bootError, "CommonDialog.OnButton0" },
		new[] { bootErrorEx + "/Button0", bootErrorEx, "CommonDialog.OnButton0" },
		new[] { bootErrorEx + "/Button1", bootErrorEx, "CommonDialog.OnButton1" },
		new[] { bootErrorExSuper + "/Button0", bootErrorExSuper, "CommonDialog.OnButton0" },
		new[] { bootErrorExSuper + "/Button1", bootErrorExSuper, "CommonDialog.OnButton1" },
		new[] { "_InitializeManager/DevelopPanel/Button(Develop)", "_InitializeManager", "InitializeManager.OnDevelopMenuButtonPushed" },
	};
	// the screen recorder (Lobi Rec), hidden until the boot shows it where the Lobi.Rec setting is on
	static readonly string[][] bootRecorder = {
		new[] { "LobiRec", "LobiRecManager" },
	};
	static readonly string[][] bootRecorderLinks = {
		new[] { "_InitializeManager", "InitializeManager.lobiRec", "LobiRec" },
	};
	static readonly string[][] title = {
		new[] { "Camera", "UnityEngine.Camera", "UIRoot" },
		new[] { "_TitleManager", "TitleManager", "TitleBanner" },
		new[] { "!_TitleManager/nowLoading", "ChangeSceneSS" },
		new[] { "!_TitleManager/loadingFadeOut" },
		new[] { "!_TitleManager/dialogConfirm" },
		new[] { "!_TitleManager/dialogKiyaku" },
		new[] { "!_TitleManager/dialogKiyakuAppPass" },
		new[] { "!_TitleManager/windowRoot" },
		new[] { "RogueStateChecker", "RogueStateChecker", "RogueLib.LoadSaveManager" },
		new[] { "LoadBind", "LoadBind" },
		new[] { "WindowManager", "WindowManager" },
	};
	// the title's buttons: the touch that starts, the menu's opener and (on the menu's window) its back button, the
	// terms' accept
	static readonly string[][] titleClicks = {
		new[] { "_TitleManager/Button(Start)", "_TitleManager", "TitleManager.GotoHome" },
		new[] { "_TitleManager/optionButton", "_TitleManager", "TitleManager.OnSettingClick" },
		new[] { "_TitleManager/windowRoot/backButton", "_TitleManager", "TitleManager.OnBackClick" },
		new[] { "_TitleManager/dialogKiyaku/Button(Agree)", "_TitleManager", "TitleManager.GotoTutorial" },
	};
	static readonly string[][] titleLinks = {
		new[] { "_TitleManager", "TitleManager.backButton", "_TitleManager/windowRoot/backButton" },
	};
	// the title's version and user number labels, and the question on a saved run: go on with it, or drop it and go home
	static readonly string[][] titleLabels = {
		new[] { "_TitleManager/labelVersion", "UILabel", "labeVersionSetter" },
		new[] { "_TitleManager/labelUserNo", "UILabel", "labelUserNoSetter" },
	};
	static readonly string[][] titleConfirmClicks = {
		new[] { "_TitleManager/dialogConfirm/Button(Yes)", "_TitleManager", "TitleManager.GotoGame" },
		new[] { "_TitleManager/dialogConfirm/Button(No)", "_TitleManager", "TitleManager.GotoHomeWithDelete" },
	};
	static readonly string[][] home = {
		new[] { "Camera", "UnityEngine.Camera", "UIRoot", "UICamera" },
		new[] { "UI Root (2D)", "UIRoot" },
		new[] { "_HomeManager", "HomeManager" },
		new[] { "!_HomeManager/TutorialConfirmDialog", "GeneralDialogManager" },
		new[] { "!_HomeManager/DialogTutorialConfirm" },
		new[] { "!_HomeManager/DialogTutorialForce" },
		new[] { "!_HomeManager/DialogTutorialForceFinal" },
		new[] { "!_HomeManager/panelDungeonSelect", "MoveEndClose", "TweenPosition" },
		new[] { "!_HomeManager/panelEventSelect", "MoveEndClose", "TweenPosition" },
		new[] { "!_HomeManager/panelTutorialSelect", "MoveEndClose", "TweenPosition" },
		new[] { "!_HomeManager/panelDifficultySelect", "MoveEndClose", "TweenPosition" },
		new[] { "!_HomeManager/panelShop", "MoveEndClose", "TweenPosition" },
		new[] { "!_HomeManager/panelOption", "MoveEndClose", "TweenPosition" },
		new[] { "!_HomeManager/panelGacha", "MoveEndClose", "TweenPosition" },
		new[] { "!_HomeManager/panelMonsterMenu", "PanelMonster", "MoveEndClose", "TweenPosition" },
		new[] { "!_HomeManager/panelBeltDialog", "PanelBeltDialog", "MoveEndClose", "TweenPosition" },
		new[] { "_HomeManager/PvpDuelButtonSprite", "UISprite", "UISpriteAnimation" },
		new[] { "_HomeManager/panelBeltDialog/monsterSwordManager", "MonsterSwordManager" },
		new[] { "!_HomeManager/panelBeltDialog/monsterSwordManager/baseEquipManager", "MonsterEquipManager", "UIWidget" },
		new[] { "_HomeManager/panelBeltDialog/monsterSwordManager/baseEquipManager/panelBelt", "UIPanel" },
		new[] { "_HomeManager/panelBeltDialog/monsterSwordManager/scrollView/Container" },
		new[] { "_HomeManager/panelBeltDialog/monsterSwordManager/scrollView", "UIScrollView", "UIPanel" },
		new[] { "_HomeManager/panelMonsterMenu/monsterMenuBeltManager", "MonsterMenuBeltManager" },
		new[] { "_HomeManager/panelMonsterMenu/monsterMenuBeltManager/NormalPanel", "MonsterMenuBeltManagerFang" },
		new[] { "CustomButtonManager", "CustomButtonManager" },
		new[] { "StoryManager", "StoryManager" },
		new[] { "_HomeManager/Button(Present)/buttonPresent", "UISprite" },
		new[] { "!_HomeManager/dialogNoEquip", "GeneralDialogManager" },
		new[] { "!_HomeManager/dialogEquipCostOver" },
		new[] { "_HomeManager/informationManager", "InformationManager" },
		new[] { "_HomeManager/informationManager/messageLabel", "UILabel", "TweenPosition" },
		new[] { "_HomeManager/panelGacha/Container/Sprite (general_window)/Container(PremiumTicket)", "PremiumGachaManager" },
		new[] { "_HomeManager/panelGacha/Container/Sprite (general_window)/Container(PremiumTicket)/Sprite(Frame)/Label(Num)", "UILabel" },
		new[] { "_HomeManager/_monsterManager", "MonsterManager", "UIPanel" },
		new[] { "_HomeManager/_monsterManager/scrollView", "UIScrollView", "UIPanel" },
		new[] { "_HomeManager/_monsterManager/ModeButtons/Button(01_List)", "UISprite" },
		new[] { "_HomeManager/_monsterManager/ModeButtons/Button(02_Merge)", "UISprite" },
		new[] { "_HomeManager/_monsterManager/ModeButtons/Button(03_Sell)", "UISprite" },
		new[] { "_HomeManager/panelDungeonSelect/ScrollView", "UIScrollView" },
		new[] { "_HomeManager/panelDungeonSelect/ScrollView/Grid/DungeonButtonManager", "DungeonButtonManager" },
		new[] { "_HomeManager/panelDifficultySelect/Container(Button)" },
		new[] { "_HomeManager/panelDifficultySelect/ScrollView", "UIScrollView" },
		new[] { "_HomeManager/panelDifficultySelect/ScrollView/DungeonNoButtonManager", "DungeonNoButtonManager" },
		new[] { "_HomeManager/panelEventSelect/ScrollView", "UIScrollView" },
		new[] { "_HomeManager/panelEventSelect/ScrollView/Grid/_eventManager", "DungeonButtonEventManager" },
		new[] { "!_HomeManager/_monsterManager/MonsterDataLineBase", "MonsterButtonManager", "UnityEngine.BoxCollider" },
		new[] { "!_HomeManager/_monsterManager/_sellManager", "MonsterSellModeManager" },
		new[] { "_HomeManager/spriteHeaderLabel", "UILabel" },
		new[] { "_HomeManager/labelGuide", "UILabel" },
		new[] { "!_HomeManager/panelResultDialog", "DialogController" },
		new[] { "_HomeManager/labelResultHeader", "UILabel" },
		new[] { "_HomeManager/labelResultBody", "UILabel" },
		new[] { "_HomeManager/_monsterManager/labelBox", "UILabel" },
		new[] { "_HomeManager/_monsterManager/labelSort", "UILabel" },
		new[] { "_HomeManager/_monsterManager/_sellManager/labelGold", "UILabel" },
		new[] { "_HomeManager/_monsterManager/_sellManager/labelSelect", "UILabel" },
		new[] { "_HomeManager/_monsterManager/_sellManager/labelTotal", "UILabel" },
		new[] { "_HomeManager/_monsterManager/_sellManager/labelDialogSelect", "UILabel" },
		new[] { "_HomeManager/_monsterManager/_sellManager/labelDialogTotal", "UILabel" },
		new[] { "!_HomeManager/_monsterManager/_sellManager/dialogConfirm" },
		new[] { "!_HomeManager/_monsterManager/panelDetail" },
		new[] { "!_HomeManager/_monsterManager/panelDetail/_detailManager", "MonsterDetailManager", "UnityEngine.Animation" },
		new[] { "!_HomeManager/_monsterManager/_mergeManager", "MonsterMergeManager" },
		new[] { "_HomeManager/_monsterManager/_mergeManager/spriteBaseMonster", "UISprite", "UIButton", "MonsterButtonSimple" },
		new[] { "_HomeManager/_monsterManager/_mergeManager/spriteBaseMonster/Sprite(Back)", "UISprite" },
		new[] { "_HomeManager/_monsterManager/_mergeManager/mergeStart/Label", "UILabel" },
		new[] { "_HomeManager/_monsterManager/_mergeManager/labelGold", "UILabel" },
		new[] { "!_HomeManager/_monsterManager/DialogBoxExpand", "MonsterBoxExpandManager" },
		new[] { "ShopManager", "ShopManager" },
		new[] { "FooterButtonManager", "FooterButtonManager" },
		new[] { "FooterButtonManager/Footer(01_Home)/ButtonSprite(01_Home)", "UIButton", "UISpriteAnimation" },
		new[] { "FooterButtonManager/Footer(01_Home)/Sprite(On)" },
		new[] { "FooterButtonManager/Footer(02_Dungeon)/ButtonSprite(02_Dungeon)", "UIButton", "UISpriteAnimation" },
		new[] { "FooterButtonManager/Footer(02_Dungeon)/Sprite(On)" },
		new[] { "FooterButtonManager/Footer(03_Monster)/ButtonSprite(03_Monster)", "UIButton", "UISpriteAnimation" },
		new[] { "FooterButtonManager/Footer(03_Monster)/Sprite(On)" },
		new[] { "FooterButtonManager/Footer(04_Shop)/ButtonSprite(04_Shop)", "UIButton", "UISpriteAnimation" },
		new[] { "FooterButtonManager/Footer(04_Shop)/Sprite(On)" },
		new[] { "FooterButtonManager/Footer(05_Gacha)/ButtonSprite(05_Gacha)", "UIButton", "UISpriteAnimation" },
		new[] { "FooterButtonManager/Footer(05_Gacha)/Sprite(On)" },
		new[] { "FooterButtonManager/Footer(06_Etc)/ButtonSprite(06_Etc)", "UIButton", "UISpriteAnimation" },
		new[] { "FooterButtonManager/Footer(06_Etc)/Sprite(On)" },
		new[] { "FooterButtonManager/Footer(07_Pvp)/ButtonSprite(07_Pvp)", "UIButton", "UISpriteAnimation" },
		new[] { "FooterButtonManager/Footer(07_Pvp)/Sprite(On)" },
		new[] { "WindowManager", "WindowManager" },
		new[] { "_HomeManager/panelOption", "OptionManager" },
		new[] { "_HomeManager/panelOption/volumeBGMslider", "UISlider" },
		new[] { "_HomeManager/panelOption/volumeSEslider", "UISlider" },
		new[] { "_HomeManager/panelOption/volumeVOICEslider", "UISlider" },
		new[] { "_HomeManager/DialogMonsterDetail/MonsterDetail", "MonsterDetailManager", "UIButton" },
		new[] { "_HomeManager/missionLabel", "UILabel" },
		new[] { "!_HomeManager/DialogGacha10Result", "FangGetResultManager" },
		new[] { "!_HomeManager/DialogGacha10Result/spriteFangPrefab", "TweenPosition" },
		new[] { "_HomeManager/DialogGacha10Result/spriteFangPrefab/Sprite(Fang)", "UISprite", "TweenAlpha" },
		new[] { "_HomeManager/DialogGacha10Result/spriteFangPrefab/Sprite(FangResult)", "UISprite", "TweenAlpha" },
		new[] { "_HomeManager/DialogGacha10Result/spriteFangPrefab/Sprite(FangResult)/Sprite(Back)", "UISprite" },
		new[] { "_HomeManager/DialogGacha10Result/spriteFangPrefab/Sprite(Light)", "TweenScale" },
		new[] { "!_HomeManager/panelInfoWeb" },
		new[] { "_HomeManager/panelInfoWeb/Label(Info)", "UILabel" },
		new[] { "Panel(12_Fairy)", "UIPanel" },
		new[] { "!Panel(12_Fairy)/FairyDialogManager", "FairyDialogManager" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/fadeObject", "UISprite" },
		new[] { "!Panel(12_Fairy)/FairyDialogManager/dialogObject", "FairyDialogManagerSelect" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/Panel_Back", "UIPanel" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/Panel_BG", "UIPanel" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/Panel_Chara", "UIPanel" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/Panel_Front", "UIPanel" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/rewardObject/Sprite(Reward)", "UISprite" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/rewardObject/Label(Reward)", "UILabel" },
		new[] { "_HomeManager/panelGacha/Container/Sprite (general_window)/Button(EnterGachaFriend)", "UIButton" },
		new[] { "_HomeManager/panelGacha/Container/Sprite (general_window)/Button(EnterGachaFriend)/Container(Mainte)/Label", "UILabel" },
		new[] { "!_HomeManager/dialogBuyTicketList", "GeneralDialogManager" },
		new[] { "_HomeManager/dialogBuyTicketList/Container/BuyTicketListManager", "BuyTicketListManager" },
		new[] { "!_HomeManager/dialogBuyTicketList/Container/BuyTicketListManager/TicketButtonBase" },
		new[] { "_HomeManager/dialogBuyTicketList/Container/BuyTicketListManager/TicketButtonBase/Sprite(Base)/Label(Name)", "UILabel" },
		new[] { "_HomeManager/dialogBuyTicketList/Container/BuyTicketListManager/TicketButtonBase/Sprite(Base)/Label(Desc)", "UILabel" },
		new[] { "_HomeManager/dialogBuyTicketList/Container/BuyTicketListManager/TicketButtonBase/Sprite(Base)/Button(Change)/Sprite(Emerald)/Label", "UILabel" },
		new[] { "_HomeManager/dialogBuyTicketList/Container/BuyTicketListManager/TicketButtonBase/Sprite(Base)/Button(Change)", "UIButton" },
		new[] { "_HomeManager/dialogBuyTicketList/Container/BuyTicketListManager/TicketButtonBase/Sprite(Base)/Sprite(Icon)", "UISprite" },
		new[] { "_HomeManager/dialogBuyTicketList/Container/BuyTicketListManager/TicketButtonBase/Sprite(Base)/Sprite(Icon)/Label(Num)", "UILabel" },
		new[] { "_HomeManager/dialogBuyTicketList/Container/BuyTicketListManager/TicketButtonBase/Sprite(Base)/Sprite(Limit)/Label", "UILabel" },
		new[] { "_HomeManager/tipsDialog", "TipsDialogManager" },
		new[] { "!_HomeManager/tipsDialog/_gameManager" },
		new[] { "!_HomeManager/tipsDialog/_itemManager" },
		new[] { "!_HomeManager/tipsDialog/_uiController" },
		new[] { "!_HomeManager/panelPresentBox" },
		new[] { "_HomeManager/panelPresentBox/Scroll View", "UIScrollView" },
		new[] { "_HomeManager/panelPresentBox/Scroll View/verticalScrollBar", "UIProgressBar" },
		new[] { "_HomeManager/panelPresentBox/Scroll View/Sprite/PresentListManager", "PresentListManager" },
		new[] { "_HomeManager/panelPresentBox/Scroll View/Sprite/PresentListManager/presentDialog/buttonDelete", "UIButton" },
		new[] { "_HomeManager/panelPresentBox/Scroll View/Sprite/PresentListManager/presentDialog/buttonDelete/Label", "UILabel" },
	};
	// the dungeon button each dungeon list copies, under each list
	static readonly string[] dungeonLists = {
		"_HomeManager/panelDungeonSelect/ScrollView/Grid/DungeonButtonManager",
		"_HomeManager/panelDifficultySelect/ScrollView/DungeonNoButtonManager",
		"_HomeManager/panelEventSelect/ScrollView/Grid/_eventManager",
	};
	static readonly string[][] dungeonButton = {
		new[] { "!DungeonButtonBase", "DungeonButton", "UIWidget" },
		new[] { "DungeonButtonBase/containerIcon/Sprite(IconClear)" },
		new[] { "DungeonButtonBase/containerIcon/Sprite(IconNew)" },
		new[] { "DungeonButtonBase/containerIcon/Sprite(Base)", "UISprite" },
		new[] { "DungeonButtonBase/containerIcon/Sprite(Door)", "UISprite" },
		new[] { "DungeonButtonBase/containerIcon/Sprite(TorchLeft)", "UISprite", "UISpriteAnimation" },
		new[] { "DungeonButtonBase/containerIcon/Sprite(TorchRight)", "UISprite", "UISpriteAnimation" },
		new[] { "DungeonButtonBase/spriteFlash", "UISprite", "UIPlayTween" },
	};
	// the five monster buttons of the row each monster list line copies
	const string monsterLine = "_HomeManager/_monsterManager/MonsterDataLineBase";
	static readonly string[][] monsterButton = {
		new[] { "", "MonsterButton", "UIButton", "UIDragScrollView" },
		new[] { "spriteMonster/Sprite(Kira)" },
		new[] { "Sprite(PlusBase)/Label(Plus)", "UILabel" },
	};
	static readonly string[][] monsterButtonLinks = {
		new[] { "", "MonsterButton.labelPlus", "Sprite(PlusBase)/Label(Plus)" },
	};
	// the merge panel's five feed buttons, each with its icon, and the limit break covers over the last four
	const string mergeFeeds = "_HomeManager/_monsterManager/_mergeManager/monsterFeeds";
	static readonly string[][] mergeFeed = {
		new[] { "", "UIButton", "MonsterButtonSimple", "UnityEngine.BoxCollider" },
		new[] { "Sprite(Icon)", "UISprite" },
		new[] { "Sprite(Icon)/Sprite(Back)", "UISprite" },
		new[] { "Sprite(Icon)/Sprite(PlusBase)/Label(Plus)", "UILabel" },
	};
	// the monster list's detail (shown and hidden with the panel it lies in) with its three auras, one a rarity pair, each
	// with its magic circle
	const string monsterDetail = "_HomeManager/_monsterManager/panelDetail/_detailManager";
	static readonly string[][] aura = {
		new[] { "", "UnityEngine.ParticleSystem" },
		new[] { "Container(MagicCircle)/MagicRing(Inner)", "UISprite" },
		new[] { "Container(MagicCircle)/MagicRing(Outer)", "UISprite" },
	};
	static readonly string[][] homeLinks = {
		new[] { "_HomeManager/_monsterManager", "MonsterManager.panelMerge", "_HomeManager/_monsterManager/_mergeManager" },
		new[] { "_HomeManager/_monsterManager/_mergeManager", "MonsterMergeManager.panelMerge", "_HomeManager/_monsterManager/_mergeManager" },
		new[] { "_HomeManager/_monsterManager/_mergeManager", "MonsterMergeManager.spriteFeedsMonsters", mergeFeeds + "/Button(Monster01/Sprite(Icon)", mergeFeeds + "/Button(Monster02/Sprite(Icon)", mergeFeeds + "/Button(Monster03/Sprite(Icon)", mergeFeeds + "/Button(Monster04/Sprite(Icon)", mergeFeeds + "/Button(Monster05/Sprite(Icon)" },
		new[] { "_HomeManager", "HomeManager.buttonPresent", "_HomeManager/Button(Present)/buttonPresent" },
		new[] { "_HomeManager/_monsterManager", "MonsterManager.panelSell", "_HomeManager/_monsterManager/_sellManager" },
		new[] { "_HomeManager/_monsterManager", "MonsterManager._sellManager", "_HomeManager/_monsterManager/_sellManager" },
		new[] { "_HomeManager/_monsterManager", "MonsterManager.spriteModeButton", "_HomeManager/_monsterManager/ModeButtons/Button(01_List)", "_HomeManager/_monsterManager/ModeButtons/Button(02_Merge)", "_HomeManager/_monsterManager/ModeButtons/Button(03_Sell)" },
		new[] { "_HomeManager", "HomeManager._eventManager", "_HomeManager/panelEventSelect/ScrollView/Grid/_eventManager" },
		new[] { "_HomeManager/panelBeltDialog/monsterSwordManager", "MonsterSwordManager.panelBelt", "_HomeManager/panelBeltDialog" },
		new[] { "_HomeManager/_monsterManager", "MonsterManager.panelEquip", "_HomeManager/panelBeltDialog" },
		new[] { "_HomeManager/_monsterManager", "MonsterManager.panelDetail", "_HomeManager/_monsterManager/panelDetail" },
		new[] { "_HomeManager/_monsterManager", "MonsterManager._detailManager", monsterDetail },
		new[] { monsterLine, "MonsterButtonManager.monsterButton", monsterLine + "/Button(0)", monsterLine + "/Button(1)", monsterLine + "/Button(2)", monsterLine + "/Button(3)", monsterLine + "/Button(4)" },
		new[] { "FooterButtonManager", "FooterButtonManager.footerButton", "FooterButtonManager/Footer(01_Home)/ButtonSprite(01_Home)", "FooterButtonManager/Footer(02_Dungeon)/ButtonSprite(02_Dungeon)", "FooterButtonManager/Footer(03_Monster)/ButtonSprite(03_Monster)", "FooterButtonManager/Footer(04_Shop)/ButtonSprite(04_Shop)", "FooterButtonManager/Footer(05_Gacha)/ButtonSprite(05_Gacha)", "FooterButtonManager/Footer(06_Etc)/ButtonSprite(06_Etc)", "FooterButtonManager/Footer(07_Pvp)/ButtonSprite(07_Pvp)" },
	};
	// home's fairy, hidden until a line is played (as its dialog leaves it when it ends), and who plays it
	const string homeFairy = "Panel(12_Fairy)/FairyDialogManager";
	static readonly string[][] homeFairyLinks = {
		new[] { "_HomeManager", "HomeManager.fairyDialog", homeFairy },
		new[] { "_HomeManager/tipsDialog", "TipsDialogManager.dialogFairy", homeFairy },
	};
	// the footer's seven buttons: each tells FooterButtonManager its name; the day's news (shown before the footer is
	// enabled) and its close button
	static readonly string[] footerNames = { "01_Home", "02_Dungeon", "03_Monster", "04_Shop", "05_Gacha", "06_Etc", "07_Pvp" };
	static readonly string[][] footerClicks = Array.ConvertAll(footerNames,
		name => new[] { "FooterButtonManager/Footer(" + name + ")/ButtonSprite(" + name + ")", "FooterButtonManager", "FooterButtonManager.OnPushButton" })
		.Concat(new[] { new[] { "_HomeManager/panelInfoWeb/Button(Close)", "_HomeManager", "HomeManager.CloseWebView" } }).ToArray();
	// the monster menu: its top menu and the panels and widgets its modes show (hidden until then), the belt's sub
	// menu of a fang slot (one for the three sets) and its start button
	const string monsterMenu = "_HomeManager/_monsterManager", sword = "_HomeManager/panelBeltDialog/monsterSwordManager";
	const string equipBase = sword + "/baseEquipManager";
	static readonly string[][] monsterMenuParts = {
		new[] { "!" + monsterMenu + "/panelTopMenu" },
		new[] { "!" + monsterMenu + "/panelMergeMulti" },
		new[] { "!" + monsterMenu + "/sortWidget" },
		new[] { "!" + monsterMenu + "/_mergeManager/buttonMultiAddFeeds" },
		new[] { "!" + sword + "/dialogSubMenu" },
		new[] { "!" + sword + "/buttonStart" },
	};
	// a belt slot of a fang set (MonsterEquipManagerFang): its button (named for OpenSubMenu: the slot's number last) with
	// the fang's icon, the skill's icon, the frame, and the fang's values
	static readonly string[] equipValues = { "Name", "Level", "HP", "Attack", "Defense", "Cost", "Brave" };
	static string[][] EquipSlot(int no)
	{
		string slot = equipBase + "/Fang" + no, button = slot + "/Button(Fang)0" + no;
		return new[] {
			new[] { button, "UIButton", "MonsterButtonSimple" },
			new[] { button + "/Sprite(Monster)", "UISprite" },
			new[] { button + "/Sprite(Monster)/Sprite(Back)", "UISprite" },
			new[] { slot + "/Sprite(Skill)", "UISprite" },
			new[] { slot + "/Sprite(Skill)/Sprite(Back)", "UISprite" },
			new[] { slot + "/Sprite(Frame)", "UISprite" },
		}.Concat(equipValues.Select(value => new[] { slot + "/Status/Label(" + value + ")", "UILabel" })).ToArray();
	}
	static MonsterEquipManagerFang EquipFang(int no)
	{
		string slot = equipBase + "/Fang" + no;
		Func<string, UILabel> label = value => Make(null, slot + "/Status/Label(" + value + ")").GetComponent<UILabel>();
		return new MonsterEquipManagerFang {
			spriteMonster = Make(null, slot + "/Button(Fang)0" + no + "/Sprite(Monster)").GetComponent<UISprite>(),
			spriteFangSkill = Make(null, slot + "/Sprite(Skill)").GetComponent<UISprite>(),
			spriteFang = Make(null, slot + "/Sprite(Frame)").GetComponent<UISprite>(),
			fangObject = Make(null, slot + "/Status"),
			labelMonsterName = label("Name"), labelMonsterLevel = label("Level"), labelMonsterHP = label("HP"),
			labelMonsterAttack = label("Attack"), labelMonsterDefense = label("Defense"), labelMonsterCost = label("Cost"),
			labelMonsterBrave = label("Brave"),
		};
	}
	static readonly string[][] monsterMenuLinks = {
		new[] { sword, "MonsterSwordManager.dialogSubMenu", sword + "/dialogSubMenu" },
		new[] { equipBase, "MonsterEquipManager.dialogSubMenu", sword + "/dialogSubMenu" },
	};
	static readonly string[][] monsterMenuClicks = {
		new[] { monsterMenu + "/ModeButtons/Button(01_List)", monsterMenu, "MonsterManager.SetListMode:false" },
		new[] { monsterMenu + "/ModeButtons/Button(02_Merge)", monsterMenu, "MonsterManager.SetMergeBaseModePowerUp" },
		new[] { monsterMenu + "/ModeButtons/Button(03_Sell)", monsterMenu, "MonsterManager.SetSellMode" },
		new[] { monsterMenu + "/panelTopMenu/Button(Equip)", monsterMenu, "MonsterManager.SetEquipMode" },
		new[] { monsterMenu + "/panelTopMenu/Button(BoxExpand)", monsterMenu + "/DialogBoxExpand", "MonsterBoxExpandManager.OpenDialog" },
		new[] { monsterMenu + "/panelTopMenu/Button(ItemBox)", "_HomeManager", "HomeManager.OpenItemBox" },
		new[] { monsterMenu + "/DialogBoxExpand/Button(Yes)", monsterMenu + "/DialogBoxExpand", "MonsterBoxExpandManager.SetExpand" },
		new[] { monsterMenu + "/sortWidget/Button(Sort)", monsterMenu, "MonsterManager.OpenSortDialog" },
		new[] { monsterMenu + "/_sellManager/Button(Sell)", monsterMenu + "/_sellManager", "MonsterSellModeManager.OpenConfirm" },
		new[] { monsterMenu + "/_sellManager/dialogConfirm/Button(Yes)", monsterMenu + "/_sellManager", "MonsterSellModeManager.StartMonsterSell" },
		new[] { monsterMenu + "/_mergeManager/buttonMultiAddFeeds", monsterMenu + "/_mergeManager", "MonsterMergeManager.OpenFeedsSelectPanelMulti" },
		new[] { monsterMenu + "/panelMergeMulti/Button(Decide)", monsterMenu, "MonsterManager.DecideFeedsMulti" },
		new[] { monsterMenu + "/_mergeManager/mergeStart", monsterMenu + "/_mergeManager", "MonsterMergeManager.StartMonsterMerge" },
		new[] { equipBase + "/Fang1/Button(Fang)01", equipBase, "MonsterEquipManager.OpenSubMenu" },
		new[] { equipBase + "/Fang2/Button(Fang)02", equipBase, "MonsterEquipManager.OpenSubMenu" },
		new[] { equipBase + "/Fang3/Button(Fang)03", equipBase, "MonsterEquipManager.OpenSubMenu" },
		new[] { sword + "/dialogSubMenu/Button(Change)", sword, "MonsterSwordManager.ChangeFang" },
		new[] { sword + "/dialogSubMenu/Button(Unequip)", sword, "MonsterSwordManager.UnequipFang" },
		new[] { sword + "/dialogSubMenu/Button(AutoChange)", sword, "MonsterSwordManager.AutoChangeFang" },
		new[] { sword + "/dialogSubMenu/Button(Detail)", sword, "MonsterSwordManager.OpenDetail" },
		new[] { sword + "/dialogSubMenu/Button(Close)", sword, "MonsterSwordManager.CloseSubMenu" },
		new[] { sword + "/arrowLeft", sword, "MonsterSwordManager.OnButtonLeftArrow" },
		new[] { sword + "/arrowRight", sword, "MonsterSwordManager.OnButtonRightArrow" },
		new[] { sword + "/buttonStart", "_HomeManager", "HomeManager.CheckFangEquipAndGoToGame" },
		new[] { "_HomeManager/dialogNoEquip/Button(Close)", "_HomeManager/dialogNoEquip", "GeneralDialogManager.OnSwitch" },
	};
	// the monster list's detail's buttons and what they show (hidden until then): the attribute's button that each of the
	// fang's attributes copies (named by its id) and their description; the jewels, with the plate that each custom soul copies
	const string jewelPlate = monsterDetail + "/widgetJewel/Sprite(JewelInfo)/Sprite(PlateJewel)Base";
	static readonly string[][] detailButtonParts = {
		new[] { "!" + monsterDetail + "/buttonAttrBase", "UISprite", "UIButton" },
		new[] { "!" + monsterDetail + "/dialogAttribute" },
		new[] { monsterDetail + "/dialogAttribute/Sprite(AttrInfoIconBase)", "UISprite" },
		new[] { monsterDetail + "/dialogAttribute/Sprite(AttrInfoIconBase)/Label(AttrName)", "UILabel" },
		new[] { monsterDetail + "/dialogAttribute/Sprite(AttrInfoIconBase)/Label(AttrDesc)", "UILabel" },
		new[] { "!" + monsterDetail + "/widgetJewel", "GeneralDialogManager" },
		new[] { monsterDetail + "/widgetJewel/Sprite(JewelInfo)/Label(Warning)" },
		new[] { "!" + jewelPlate },
	};
	// a jewel's plate (a custom soul's fang and its soul), as the detail's jewels and the jewel change's merge show it
	static readonly string[][] jewelPlateParts = {
		new[] { "Label(01_Name)", "UILabel" },
		new[] { "Label(02_Dscrpt)", "UILabel" },
		new[] { "Sprite(Icon)", "UISprite" },
		new[] { "Sprite(Icon)/Sprite(Back)", "UISprite" },
	};
	// the detail's lock, status plate, auto direction, duel info, attribute, jewels and a jewel's change, and its sale
	static readonly string[][] detailClicks = {
		new[] { monsterDetail + "/Button(Protect)", monsterDetail, "MonsterDetailManager.ProtectMonster" },
		new[] { monsterDetail + "/Container(Bottom)/Sprite(03_StatusPlate)/ButtonPlate", monsterDetail, "MonsterDetailManager.OnOpenDetailStatus" },
		new[] { monsterDetail + "/Button(AutoDir)", monsterDetail, "MonsterDetailManager.SetAutoDir" },
		new[] { monsterDetail + "/buttonPVP", monsterDetail, "MonsterDetailManager.OnPVPInfo" },
		new[] { monsterDetail + "/buttonAttrBase", monsterDetail, "MonsterDetailManager.OnPVPAttributeInfo" },
		new[] { monsterDetail + "/Button(JewelInfo)", monsterDetail, "MonsterDetailManager.OnJewelInfoButton" },
		new[] { jewelPlate + "/Button(Change)", monsterDetail, "MonsterDetailManager.OnJewelChangeButton" },
		new[] { monsterDetail + "/Button(Sell)", monsterMenu, "MonsterManager.SetSellModeSelect" },
	};
	// the merge's mode buttons (normal and limit break, each with its background); the base's icon that goes back to the
	// base's choice, and the five feed buttons (named for OpenFeedsSelectPanel: the slot's number last)
	const string mergeModes = monsterMenu + "/limitBreakModeButtons";
	static readonly string[][] mergeModeParts = {
		new[] { mergeModes + "/Button(01_Normal)/Background", "UISprite" },
		new[] { mergeModes + "/Button(02_LimitBreak)/Background", "UISprite" },
	};
	static readonly string[][] mergeClicks = new[] {
		new[] { mergeModes + "/Button(01_Normal)", monsterMenu, "MonsterManager.OnPushPowerUpModeButton" },
		new[] { mergeModes + "/Button(02_LimitBreak)", monsterMenu, "MonsterManager.OnPushLimitBreakModeButton" },
		new[] { monsterMenu + "/_mergeManager/spriteBaseMonster", monsterMenu + "/_mergeManager", "MonsterMergeManager.BackSelectBaseMonster" },
	}.Concat(Enumerable.Range(1, 5).Select(i => new[] { mergeFeeds + "/Button(Monster0" + i, monsterMenu + "/_mergeManager", "MonsterMergeManager.OpenFeedsSelectPanel" })).ToArray();
	// the monster menu's belt: a slot an equipped fang, its button (named for OpenMonsterInfo: the slot's number last) with
	// the fang's icon, and its frame
	const string menuBelt = "_HomeManager/panelMonsterMenu/monsterMenuBeltManager";
	static string[][] BeltSlot(int no)
	{
		string button = menuBelt + "/NormalPanel/Fang" + no + "/Button(Fang)0" + no;
		return new[] {
			new[] { button, "UIButton", "MonsterButtonSimple" },
			new[] { button + "/Sprite(Monster)", "UISprite" },
			new[] { button + "/Sprite(Monster)/Sprite(Back)", "UISprite" },
			new[] { menuBelt + "/NormalPanel/Fang" + no + "/Sprite(Frame)", "UISprite" },
		};
	}
	static MonsterMenuBeltManagerFangObject BeltFang(int no)
	{
		string slot = menuBelt + "/NormalPanel/Fang" + no;
		return new MonsterMenuBeltManagerFangObject {
			spriteMonster = Make(null, slot + "/Button(Fang)0" + no + "/Sprite(Monster)").GetComponent<UISprite>(),
			spriteFang = Make(null, slot + "/Sprite(Frame)").GetComponent<UISprite>(),
		};
	}
	static readonly string[][] beltClicks = Enumerable.Range(1, 3)
		.Select(i => new[] { menuBelt + "/NormalPanel/Fang" + i + "/Button(Fang)0" + i, menuBelt, "MonsterMenuBeltManager.OpenMonsterInfo" }).ToArray();
	// the fairy's screen: a touch on it presses and releases (NGUI's UIEventTrigger): object, script's object, then
	// Class.OnPress and Class.OnRelease
	static readonly string[][] homeTouches = {
		new[] { homeFairy + "/inputObject", homeFairy, "FairyDialogManager.OnPress", "FairyDialogManager.OnRelease" },
	};
	// the friend summon: its room list (a dialog) and its room with the result panel beside it
	const string friendList = "_HomeManager/FriendGacha/Scroll/RoomList", friendRoom = "_HomeManager/FriendGachaRoom/Panel(45_FriendGachaRoom)";
	const string friendPre = "_HomeManager/FriendGachaRoom/Panel(46_FriendGachaPre)";
	static readonly string[][] friendGacha = {
		new[] { "!_HomeManager/FriendGacha", "GeneralDialogManager" },
		new[] { friendList, "FriendGachaRoomListManager" },
		new[] { friendList + "/waitingDialog" },
		new[] { "!" + friendList + "/FriendGachaJoinButtonBase" },
		new[] { friendList + "/FriendGachaJoinButtonBase/Label(UserName)", "UILabel" },
		new[] { friendList + "/FriendGachaJoinButtonBase/Sprite(HomeLevel)/Label", "UILabel" },
		new[] { "!" + friendRoom, "FriendGachaRoomManager" },
		new[] { "!" + friendRoom + "/Container/Container(UserBase)" },
		new[] { friendRoom + "/Container/Container(UserBase)/Label(UserName)", "UILabel" },
		new[] { friendRoom + "/Container/Container(UserBase)/Sprite(HomeLevel)/Label", "UILabel" },
		new[] { friendRoom + "/Container/Container(UserBase)/Sprite(UserFrame)", "UISprite" },
		new[] { friendRoom + "/Container/Container(UserBase)/Sprite(OwnerFrame)" },
		new[] { friendRoom + "/Container/Container(UserBase)/Sprite(Bet)" },
		new[] { friendRoom + "/Container/Container(UserBase)/Sprite(NewMeet)" },
		new[] { friendRoom + "/Container/Container(UserBase)/Button(Info)" },
		new[] { friendRoom + "/Container/Container(UserBase)/Sprite(Premium)/Label", "UILabel" },
		new[] { friendRoom + "/Container/Container(UserBase)/Sprite(Bonus)/Label", "UILabel" },
		new[] { friendRoom + "/Container(Bottom)/Container(Buttons)/Button(EnterGachaPremium)", "UIButton" },
		new[] { friendRoom + "/Container(Bottom)/Container(Buttons)/Button(EnterGachaPremium)/Background/Sprite(Hokora)/Sprite(Emerald)" },
		new[] { friendRoom + "/Container(Bottom)/Container(Buttons)/Button(EnterGachaPremium)/Background/Sprite(Hokora)/Sprite(Ticket1)" },
		new[] { friendRoom + "/Container(Bottom)/Container(Buttons)/Button(EnterGachaPremium)/Background/Label(Cancel)" },
		new[] { friendRoom + "/Container(Bottom)/Container(Buttons)/Button(Go)", "UIButton" },
		new[] { friendRoom + "/Container(Bottom)/Sprite(BonusIcon)", "UnityEngine.Animation" },
		new[] { friendRoom + "/Container(Bottom)/Sprite(BonusIcon)/Label(Level)", "UILabel" },
		new[] { friendRoom + "/Container(Bottom)/Sprite(BonusIcon)/EffectStarBurst", "UnityEngine.ParticleSystem" },
		new[] { friendRoom + "/Container(Top)/Container(User)/Sprite(Frame)/Label(Num)", "UILabel" },
		new[] { friendRoom + "/Container(Top)/Container(Emerald)/Sprite(Frame)/Label(Num)", "UILabel" },
		new[] { friendRoom + "/Container(Top)/Container(Ticket)/Sprite(Frame)/Label(Num)", "UILabel" },
		new[] { friendRoom + "/customButton", "CustomButton" },
		new[] { "!" + friendRoom + "/dialogConfirm" },
		new[] { "!" + friendRoom + "/dialogLeaveConfirm" },
		new[] { "!" + friendPre, "FriendGachaPreManager" },
		new[] { "!" + friendPre + "/spriteHokoraPrefab" },
		new[] { friendPre + "/spriteHokoraPrefab/Sprite(Hokora)", "UISprite", "TweenAlpha" },
		new[] { friendPre + "/spriteHokoraPrefab/Sprite(Hokora)/Sprite(Grade)", "UISprite" },
		new[] { friendPre + "/spriteHokoraPrefab/Sprite(Hokora)/Sprite(New)" },
		new[] { friendPre + "/spriteHokoraPrefab/Sprite(FangResult)", "UISprite", "TweenAlpha" },
		new[] { friendPre + "/spriteHokoraPrefab/Sprite(FangResult)/Sprite(Back)", "UISprite" },
		new[] { friendPre + "/spriteHokoraPrefab/Sprite(FangResult)/Sprite(PlusBase)/Label(Plus)", "UILabel" },
		new[] { friendPre + "/spriteHokoraPrefab/Sprite(Light)", "TweenScale" },
		new[] { friendPre + "/spriteHokoraPrefab/Sprite(NameBase)/Label", "UILabel" },
	};
	static readonly string[][] friendLinks = {
		new[] { "_HomeManager", "HomeManager.friendRoomListDialog", friendList },
		new[] { "_HomeManager", "HomeManager.friendRoomDialog", friendRoom },
		new[] { friendList, "FriendGachaRoomListManager.friendGachaRoom", friendRoom },
	};
	// the friend summon room's leave question (its opener, yes and no), the host's kick on a player's plate (the plate's
	// button, copied with it: its player marked, then kicked), and the results' skip (hidden until they open)
	static readonly string[][] friendRoomParts = {
		new[] { "!" + friendPre + "/buttonSkip" },
	};
	static readonly string[][] friendRoomClicks = {
		new[] { friendRoom + "/Button(Back)", friendRoom, "FriendGachaRoomManager.OnOpenConfirm" },
		new[] { friendRoom + "/dialogLeaveConfirm/Button(Yes)", friendRoom, "FriendGachaRoomManager.ExitRoom" },
		new[] { friendRoom + "/dialogLeaveConfirm/Button(No)", friendRoom, "FriendGachaRoomManager.OnCloseConfirm" },
		new[] { friendRoom + "/Container/Container(UserBase)/Button(Info)", friendRoom, "FriendGachaRoomManager.SetKickUser" },
		new[] { friendRoom + "/Container/Container(UserBase)/Button(Info)", friendRoom, "FriendGachaRoomManager.KickUser" },
		new[] { friendPre + "/buttonSkip", friendPre, "FriendGachaPreManager.AllSkip" },
	};
	// the friend summon's room list: its close, and the room buttons' template row (each room's button a copy of it, named
	// for its room) joining the room pressed
	static readonly string[][] friendListClicks = {
		new[] { "_HomeManager/FriendGacha/Button(Close)", "_HomeManager/FriendGacha", "GeneralDialogManager.OnClose" },
		new[] { friendList + "/FriendGachaJoinButtonBase", friendList, "FriendGachaRoomListManager.JoinRoom" },
	};
	// home's menus other than the monster menu: the dialogs the code opens later (hidden), the summon result's
	// monster detail, the anchors the tutorial enables again, and the opt-in tutorial offer
	const string gachaWindow = "_HomeManager/panelGacha/Container/Sprite (general_window)";
	const string summonDetail = "_HomeManager/DialogMonsterDetail/MonsterDetail";
	const string presentList = "_HomeManager/panelPresentBox/Scroll View/Sprite/PresentListManager";
	const string ticketList = "_HomeManager/dialogBuyTicketList/Container/BuyTicketListManager";
	static readonly string[][] homeMenu = {
		new[] { "!_HomeManager/DialogPremium" },
		new[] { "!_HomeManager/DialogMonsterDetail" },
		new[] { summonDetail, "UnityEngine.Animation" },
		new[] { "!_HomeManager/_noEmeraldDialog", "GeneralDialogManager" },
		new[] { "!_HomeManager/DialogNormal" },
		new[] { "!_HomeManager/DialogPremium10" },
		new[] { "!_HomeManager/DialogLotsMaxError" },
		new[] { "!_HomeManager/DialogLotsMaxOverError" },
		new[] { "!_HomeManager/_noScaleDialog", "GeneralDialogManager" },
		new[] { "!_HomeManager/_noStaminaMaxDialog" },
		new[] { "!_HomeManager/getFangDialog" },
		new[] { "!_HomeManager/homeLevelDialog", "HomeLevelDialogManager" },
		new[] { "!_HomeManager/dialogGetEmerald", "GetEmeraldDialogManager" },
		new[] { "!_HomeManager/trophyDialog", "TrophyDialogManager" },
		new[] { "!_HomeManager/inviteDialogManager", "InviteDialogManager" },
		new[] { "!_HomeManager/buttonBack" },
		new[] { "!StoryManager/objectStroyList" },
		new[] { "UI Root (2D)/Anchor(01_Top)" },
		new[] { "UI Root (2D)/Anchor(02_Center)" },
		new[] { "UI Root (2D)/Anchor(03_Bottom)" },
		new[] { presentList + "/buttonBase", "PresentButton", "UIButton" },
		new[] { "!" + presentList + "/presentDialog", "PresentDialogManager" },
		new[] { "_HomeManager/panelShop/panelTopMenu" },
		new[] { "!_HomeManager/panelShop/panelEmeraldMenu" },
	};
	// a monster detail's parts, as the monster list's detail holds them
	static readonly string[][] detailParts = {
		new[] { "Container(Bottom)", "UnityEngine.Animation" },
		new[] { "Container(Bottom)/Sprite(03_StatusPlate)", "UISprite" },
		new[] { "Container(Bottom)/Sprite(03_StatusPlate)/ButtonPlate", "UnityEngine.BoxCollider" },
		new[] { "Button(Protect)", "UIButton" },
		new[] { "Button(Protect)/Sprite", "UISprite" },
		new[] { "labelLevel/Sprite(ToppaIcon)/Label", "UILabel" },
		new[] { "Plate(Serif)", "UISprite" },
		new[] { "Plate(Serif)/Label", "UILabel" },
		new[] { "Plate(Special)/Label", "UILabel" },
		new[] { "Plate(MVP)/Sprite(MVP)/Label", "UILabel" },
		new[] { "spriteIcon/Sprite(Back)", "UISprite" },
		new[] { "generalWindow/ButtonPlate" },
		new[] { "Button(AutoDir)", "UIButton" },
		new[] { "Button(AutoDir)/Sprite", "UISprite" },
		new[] { "Button(AutoDir)/Label(Lock)" },
		new[] { "Soul(1)", "UISprite" },
		new[] { "Soul(2)", "UISprite" },
		new[] { "Bg(0)", "UISprite" },
		new[] { "Bg(1)", "UISprite" },
		new[] { "Bg(2)", "UISprite" },
		new[] { "Bg(3)", "UISprite" },
	};
	static readonly string[][] detailLinks = {
		new[] { "", "MonsterDetailManager.plateStatus", "Container(Bottom)/Sprite(03_StatusPlate)" },
		new[] { "", "MonsterDetailManager.effectAuraObjects", "Aura(0)", "Aura(1)", "Aura(2)" },
		new[] { "", "MonsterDetailManager.customSoulSprite", "Soul(1)", "Soul(2)" },
		new[] { "", "MonsterDetailManager.bgObject", "Bg(0)", "Bg(1)", "Bg(2)", "Bg(3)" },
		new[] { "", "MonsterDetailManager.spriteButtonProtect", "Button(Protect)/Sprite" },
		new[] { "", "MonsterDetailManager.labelSerif", "Plate(Serif)/Label" },
		new[] { "", "MonsterDetailManager.labelSpecialText", "Plate(Special)/Label" },
		new[] { "", "MonsterDetailManager.labelMVP", "Plate(MVP)/Sprite(MVP)/Label" },
		new[] { "", "MonsterDetailManager.spriteButtonAutoDir", "Button(AutoDir)/Sprite" },
	};
	static readonly string[][] homeMenuLinks = {
		new[] { "_HomeManager", "HomeManager.DialogTutorialConfirmFirst", "_HomeManager/TutorialConfirmDialog" },
		new[] { "_HomeManager", "HomeManager.anchorUITop", "UI Root (2D)/Anchor(01_Top)" },
		new[] { "_HomeManager", "HomeManager.anchorUICenter", "UI Root (2D)/Anchor(02_Center)" },
		new[] { "_HomeManager", "HomeManager.anchorUIBottom", "UI Root (2D)/Anchor(03_Bottom)" },
		new[] { "_HomeManager", "HomeManager.objOptionSerialCodeButton", "_HomeManager/panelOption/Button(Serial)" },
		new[] { presentList + "/presentDialog", "PresentDialogManager.listManager", "_HomeManager/panelPresentBox" },
		new[] { "ShopManager", "ShopManager.panelTopMenu", "_HomeManager/panelShop/panelTopMenu" },
		new[] { "ShopManager", "ShopManager.panelEmeraldMenu", "_HomeManager/panelShop/panelEmeraldMenu" },
	};
	// the buttons of home's menus, as Click takes them
	static readonly string[][] homeMenuClicks = {
		new[] { "_HomeManager/panelDungeonSelect/Button(Event)", "_HomeManager", "HomeManager.OpenEventSelect" },
		new[] { gachaWindow + "/Button(EnterGachaPremium)", "_HomeManager", "HomeManager.OpenDialogPremium" },
		new[] { "_HomeManager/DialogPremium/Button(OK)", "_HomeManager", "HomeManager.gachaPremiumPlay" },
		new[] { summonDetail, summonDetail, "MonsterDetailManager.CloseWindow" },
		new[] { "_HomeManager/_noEmeraldDialog/Button(Close)", "_HomeManager/_noEmeraldDialog", "GeneralDialogManager.OnClose" },
		new[] { gachaWindow + "/Button(EnterGachaFriend)", "_HomeManager/FriendGacha", "GeneralDialogManager.OnCheckNameOpen" },
		new[] { "_HomeManager/FriendGacha/Button(CreateRoom)", friendList, "FriendGachaRoomListManager.CreateRoom" },
		new[] { friendRoom + "/Container(Bottom)/Container(Buttons)/Button(EnterGachaPremium)", friendRoom, "FriendGachaRoomManager.BetGacha" },
		new[] { friendRoom + "/Container(Bottom)/Container(Buttons)/Button(Go)", friendRoom, "FriendGachaRoomManager.DrawGacha" },
		new[] { "_HomeManager/Button(Present)", "_HomeManager", "HomeManager.OpenPresentBox" },
		new[] { presentList + "/buttonBase", presentList + "/buttonBase", "PresentButton.OnClickButton" },
		new[] { presentList + "/presentDialog/buttonGacha", presentList + "/presentDialog", "PresentDialogManager.OnGacha" },
		new[] { presentList + "/presentDialog/Button(Close)", presentList + "/presentDialog", "PresentDialogManager.OnClose" },
		new[] { "_HomeManager/Button(Mission)", "_HomeManager", "HomeManager.OpenMissionButton" },
		new[] { "_HomeManager/Button(Trophy)", "_HomeManager", "HomeManager.PushTrophy" },
		new[] { "_HomeManager/trophyDialog/Button(Close)", "_HomeManager/trophyDialog", "TrophyDialogManager.OnClose" },
		new[] { "_HomeManager/panelOption/Button(Name)", "_HomeManager/panelOption", "OptionManager.OpenChangeName" },
		new[] { "_HomeManager/panelOption/volumeBGMslider", "_HomeManager/panelOption", "OptionManager.ChangeBGMVolume" },
		new[] { "_HomeManager/panelOption/Button(Info)", "_HomeManager/panelOption", "OptionManager.OpenInfo" },
		new[] { "_HomeManager/panelOption/Button(Moving)", "_HomeManager/panelOption", "OptionManager.OpenMoving" },
		new[] { "_HomeManager/panelOption/Button(Invite)", "_HomeManager", "HomeManager.OnInviteDialog" },
		new[] { "_HomeManager/inviteDialogManager/buttonOk", "_HomeManager/inviteDialogManager", "InviteDialogManager.OnOk" },
		new[] { "_HomeManager/panelOption/Button(Serial)", "_HomeManager", "HomeManager.OnSerialDialog" },
		new[] { "_HomeManager/panelShop/panelTopMenu/Button(Exchange)", "_HomeManager/dialogBuyTicketList", "GeneralDialogManager.OnOpen" },
		new[] { ticketList + "/TicketButtonBase/Sprite(Base)/Button(Change)", ticketList, "BuyTicketListManager.BuyTicketConfirm" },
		new[] { "_HomeManager/panelShop/panelTopMenu/Button(Stamina)", "_HomeManager", "HomeManager.OpenStaminaRecoveryDialog" },
		new[] { "_HomeManager/panelShop/panelTopMenu/Button(Emerald)", "ShopManager", "ShopManager.OpenEmeraldMenu" },
		new[] { "_HomeManager/panelShop/panelEmeraldMenu/Button(0)", "PaymentManager", "PaymentManager.BuyEmerald:0" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/closeButtonObject", "Panel(12_Fairy)/FairyDialogManager", "FairyDialogManager.OnPressClose" },
		new[] { "_HomeManager/buttonBack", "_HomeManager", "HomeManager.OnBackButton" },
		new[] { "_HomeManager/TutorialConfirmDialog/Button(OK)", "_HomeManager/TutorialConfirmDialog", "GeneralDialogManager.OnClose" },
		new[] { "_HomeManager/panelPresentBox/Button(Close)", "_HomeManager", "HomeManager.ClosePresentBox" },
		new[] { "_HomeManager/panelResultDialog/Button(Close)", "_HomeManager/panelResultDialog", "DialogController.CloseDialog" },
	};
	// the closes of home's dialogs: the no-scale dialog, the invite reward dialog, the invite dialog's cancel and
	// close, the box expansion's no (its notice at the box's cap hidden until then) and a dungeon's missions
	static readonly string[][] dialogCloseParts = {
		new[] { "!_HomeManager/_monsterManager/DialogBoxExpand/objectMonsterBoxMaxLimit" },
	};
	static readonly string[][] dialogCloseClicks = {
		new[] { "_HomeManager/_noScaleDialog/Button(Close)", "_HomeManager/_noScaleDialog", "GeneralDialogManager.OnClose" },
		new[] { "_HomeManager/dialogGetEmerald/Button(Close)", "_HomeManager/dialogGetEmerald", "GetEmeraldDialogManager.OnClose" },
		new[] { "_HomeManager/inviteDialogManager/buttonCancel", "_HomeManager/inviteDialogManager", "InviteDialogManager.OnCancel" },
		new[] { "_HomeManager/inviteDialogManager/buttonClose", "_HomeManager/inviteDialogManager", "InviteDialogManager.OnClose" },
		new[] { monsterMenu + "/DialogBoxExpand/Button(No)", monsterMenu + "/DialogBoxExpand", "MonsterBoxExpandManager.CloseDialog" },
		new[] { "_HomeManager/dialogChallenge/Button(Close)", "_HomeManager/dialogChallenge", "GeneralDialogManager.OnClose" },
	};
	// the dungeon select's other parts: a dungeon's mission buttons (each copied from its button's challengeButton, the star
	// shown once achieved) and the mission dialog they open, with its arrows; the event tab's way back to the normal areas,
	// the tutorial list's opener; the belt's record buttons (shown where the recorder is supported, with the Lobi.Rec setting)
	// and the consent dialog the first recording asks, whose choices consent and start with or without the camera
	static readonly string[][] dungeonSelectParts = {
		new[] { "!" + dungeonLists[1] + "/DungeonButtonBase/challengeButton" },
		new[] { dungeonLists[1] + "/DungeonButtonBase/challengeButton/Sprite(Star)" },
		new[] { "!_HomeManager/dialogChallenge", "GeneralDialogManager", "DialogChallengeManager" },
		new[] { "!" + sword + "/buttonStartRec" },
		new[] { "!" + sword + "/buttonStartRecNoMic" },
		new[] { "!" + sword + "/labelNoRec" },
		new[] { "!_HomeManager/DialogAcceptRec" },
	};
	static readonly string[][] dungeonSelectLinks = {
		new[] { dungeonLists[1], "DungeonNoButtonManager.dialogChallenge", "_HomeManager/dialogChallenge" },
	};
	static readonly string[][] dungeonSelectClicks = {
		new[] { dungeonLists[1] + "/DungeonButtonBase/challengeButton", dungeonLists[1] + "/DungeonButtonBase", "DungeonButton.SetChallengeDialog" },
		new[] { "_HomeManager/dialogChallenge/buttonLeft", "_HomeManager/dialogChallenge", "DialogChallengeManager.OnButtonPrev" },
		new[] { "_HomeManager/dialogChallenge/buttonRight", "_HomeManager/dialogChallenge", "DialogChallengeManager.OnButtonNext" },
		new[] { "_HomeManager/panelEventSelect/Button(Normal)", "_HomeManager", "HomeManager.SwitchDungeonSelect" },
		new[] { "_HomeManager/panelDungeonSelect/Button(Tutorial)", "_HomeManager", "HomeManager.OpenTutorialSelectByButton" },
		new[] { sword + "/buttonStartRec", "_HomeManager", "HomeManager.CheckFangEquipAndGoToGameWithRec" },
		new[] { sword + "/buttonStartRecNoMic", "_HomeManager", "HomeManager.CheckFangEquipAndGoToGameWithRecNoMic" },
		new[] { "_HomeManager/DialogAcceptRec/Button(Camera)", "_HomeManager", "HomeManager.SetAcceptRec" },
		new[] { "_HomeManager/DialogAcceptRec/Button(Camera)", "_HomeManager", "HomeManager.CheckFangEquipAndGoToGameWithRecWithCamera" },
		new[] { "_HomeManager/DialogAcceptRec/Button(NoCamera)", "_HomeManager", "HomeManager.SetAcceptRec" },
		new[] { "_HomeManager/DialogAcceptRec/Button(NoCamera)", "_HomeManager", "HomeManager.CheckFangEquipAndGoToGameWithRecWithNoCamera" },
	};
	// the normal summon's dialog (the scales held; its ×10 button shows the run of draws they pay for) and its buttons, the
	// premium ×10's dialog and the premium dialogs' closes, and the results (a new fang's detail shown in the summon's)
	// with their buttons after a draw: back to the summon and to the monster menu, each closing the results first
	const string normalDialog = "_HomeManager/DialogNormal", summonResult = "_HomeManager/DialogGacha10Result";
	static readonly string[][] summonParts = {
		new[] { normalDialog + "/Label(Uroko)", "UILabel" },
		new[] { normalDialog + "/Button(10)/Label(Renzoku)", "UILabel" },
		new[] { normalDialog + "/Button(10)/Label(Uroko)", "UILabel" },
	};
	static readonly string[][] summonLinks = {
		new[] { "_HomeManager", "HomeManager.labelRenzoku", normalDialog + "/Button(10)/Label(Renzoku)" },
		new[] { "_HomeManager", "HomeManager.labelRenzokuUroko", normalDialog + "/Button(10)/Label(Uroko)" },
		new[] { summonResult, "FangGetResultManager.fangDetail", summonDetail },
	};
	static readonly string[][] summonClicks = {
		new[] { gachaWindow + "/Button(EnterGachaNormal)", "_HomeManager", "HomeManager.OpenDialogNormal" },
		new[] { normalDialog + "/Button(1)", "_HomeManager", "HomeManager.gachaNormalPlay" },
		new[] { normalDialog + "/Button(10)", "_HomeManager", "HomeManager.gachaNormalPlay10" },
		new[] { normalDialog + "/Button(Close)", "_HomeManager", "HomeManager.CloseDialogNormal" },
		new[] { gachaWindow + "/Button(EnterGachaPremium10)", "_HomeManager", "HomeManager.OpenDialogPremium10" },
		new[] { "_HomeManager/DialogPremium10/Button(OK)", "_HomeManager", "HomeManager.gachaPremiumPlay10" },
		new[] { "_HomeManager/DialogPremium10/Button(Close)", "_HomeManager", "HomeManager.CloseDialogPremium10" },
		new[] { "_HomeManager/DialogPremium/Button(Close)", "_HomeManager", "HomeManager.CloseDialogPremium" },
		new[] { summonResult + "/Button(Close)", summonResult, "FangGetResultManager.CloseDialog" },
		new[] { summonResult + "/Button(Close)", "_HomeManager", "HomeManager.CloseGachaPlay" },
		new[] { summonResult + "/Button(Monster)", summonResult, "FangGetResultManager.CloseDialog" },
		new[] { summonResult + "/Button(Monster)", "_HomeManager", "HomeManager.OnButtonGachaToMonster" },
	};
	// a full box's dialogs (at its limit, or over it): each button closes it, and all but Close open the monster menu to
	// sell, merge or expand
	static readonly string[][] boxFullClicks = new[] { "_HomeManager/DialogLotsMaxError", "_HomeManager/DialogLotsMaxOverError" }
		.SelectMany(dialog => new[] { "Close", "Sell", "Merge", "Expand" }.SelectMany(button => new[] {
			new[] { dialog + "/Button(" + button + ")", "_HomeManager", "HomeManager.CloseDialogLotsMaxError" },
			new[] { dialog + "/Button(" + button + ")", "_HomeManager", "HomeManager.OpenMonsterMenuAnd" + button },
		}.Take(button == "Close" ? 1 : 2))).ToArray();
	// home's banners and the summon panel's (isGacha): slots copied from BannerBase, each with its picture's button and
	// its arrows
	static readonly string[] banners = { "_HomeManager/panelBanner", gachaWindow + "/GachaBanner" };
	static readonly string[][] bannerParts = {
		new[] { "", "HomeBannerManager" },
		new[] { "Scroll View", "UIScrollView", "UIPanel" },
		new[] { "Scroll View/Container", "UIWidget" },
		new[] { "!Scroll View/Container/BannerBase", "UIWidget" },
		new[] { "Scroll View/Container/BannerBase/SpriteButtonBannerBase", "UITexture" },
	};
	static string[][] BannerClicks(string banner)
	{
		string slot = banner + "/Scroll View/Container/BannerBase/";
		return new[] {
			new[] { slot + "SpriteButtonBannerBase", banner, "HomeBannerManager.OpenWebView" },
			new[] { slot + "Sprite(Left)", banner, "HomeBannerManager.OnPushLeft" },
			new[] { slot + "Sprite(Right)", banner, "HomeBannerManager.OnPushRight" },
		};
	}
	// home's other buttons: the house (its level dialog, closed by its button), the tips, the community panel (hidden
	// until its button turns it on) with its Lobi chat and movie links, the trophies' page (where Home.Achievement is
	// set), the invite reward dialog, and the shop's soundtrack
	static readonly string[][] homeButtonParts = {
		new[] { "!_HomeManager/objComminuty" },
	};
	static readonly string[][] homeButtonClicks = {
		new[] { "_HomeManager/Button(Home)", "_HomeManager", "HomeManager.PushHome" },
		new[] { "_HomeManager/homeLevelDialog/Button(Close)", "_HomeManager/homeLevelDialog", "HomeLevelDialogManager.OnClose" },
		new[] { "_HomeManager/Button(Tips)", "_HomeManager", "HomeManager.OpenTips" },
		new[] { "_HomeManager/Button(Comm)", "_HomeManager", "HomeManager.OnPushButtonComm" },
		new[] { "_HomeManager/objComminuty/Button(LobiChat)", "_HomeManager", "HomeManager.OpenLobiChatByButton" },
		new[] { "_HomeManager/objComminuty/Button(LobiMovie)", "_HomeManager", "HomeManager.OpenLobiMovieByButton" },
		new[] { "_HomeManager/Button(Achievement)", "_HomeManager", "HomeManager.OnAchievement" },
		new[] { "_HomeManager/Button(DraFan)", "_HomeManager", "HomeManager.OpenDraFanWebView" },
		new[] { "_HomeManager/panelShop/panelTopMenu/Button(Soundtrack)", "_HomeManager", "HomeManager.OpenBuySoundtrack" },
	};
	// the options' mission notice switch (its on and off marks are its fields), the invite dialog's own code, and the
	// tutorial's next and end dialogs in the system panel, where the code finds the end dialog
	const string optionPanel = "_HomeManager/panelOption", nextTutorial = "UI Root (2D)/Panel(80_System)/NextTutorialDialog";
	const string endTutorial = "UI Root (2D)/Panel(80_System)/TutorialEndConfirmDialog";
	static readonly string[][] homeOptions = {
		new[] { optionPanel + "/MissionNotify", "MissionNotifyDialogManager" },
		new[] { "_HomeManager/inviteDialogManager/Label(MyCode)", "UILabel", "MyInviteCodeLabel" },
		new[] { "!" + nextTutorial, "NextTutorialDialogManager" },
		new[] { "!" + endTutorial, "EndTutorialDialogManager" },
	};
	// the options' sliders and buttons, the present dialog's delete, the tutorial offer's close, the tutorial list's
	// next tutorial and the tutorial dialogs' buttons
	static readonly string[][] homeOptionClicks = {
		new[] { optionPanel + "/volumeSEslider", optionPanel, "OptionManager.ChangeSEVolume" },
		new[] { optionPanel + "/volumeVOICEslider", optionPanel, "OptionManager.ChangeVOICEVolume" },
		new[] { optionPanel + "/Button(MoreGame)", optionPanel, "OptionManager.OpenMoreGame" },
		new[] { optionPanel + "/Button(Review)", optionPanel, "OptionManager.OpenReview" },
		new[] { optionPanel + "/Button(Help)", optionPanel, "OptionManager.OpenHelp" },
		new[] { optionPanel + "/Button(Support)", optionPanel, "OptionManager.OpenSupport" },
		new[] { optionPanel + "/Button(Guide)", optionPanel, "OptionManager.OpenGuide" },
		new[] { optionPanel + "/Button(Credit)", optionPanel, "OptionManager.OpenCredit" },
		new[] { optionPanel + "/Button(DeleteCache)", optionPanel, "OptionManager.DeleteCacheData" },
		new[] { optionPanel + "/Button(Tutorial)", "_HomeManager", "HomeManager.OpenTutorialSelectByOption" },
		new[] { optionPanel + "/MissionNotify/Button(ON)", optionPanel + "/MissionNotify", "MissionNotifyDialogManager.OnPushOn" },
		new[] { optionPanel + "/MissionNotify/Button(OFF)", optionPanel + "/MissionNotify", "MissionNotifyDialogManager.OnPushOff" },
		new[] { presentList + "/presentDialog/buttonDelete", presentList + "/presentDialog", "PresentDialogManager.OnDelete" },
		new[] { "_HomeManager/TutorialConfirmDialog/Button(Close)", "_HomeManager", "HomeManager.CloseTutorialConfirm" },
		new[] { "_HomeManager/panelTutorialSelect/Button(Next)", nextTutorial, "NextTutorialDialogManager.OnOpen" },
		new[] { nextTutorial + "/Button(Yes)", nextTutorial, "NextTutorialDialogManager.OnYes" },
		new[] { nextTutorial + "/Button(No)", nextTutorial, "NextTutorialDialogManager.OnNo" },
		new[] { endTutorial + "/Button(Close)", endTutorial, "EndTutorialDialogManager.OnClose" },
	};
	// home's debug menu's opener (it opens in Dev mode) and the location test panel that the menu shows (found while
	// active, as MonoSingleton finds it), with its buttons
	static readonly string[][] homeDebug = {
		new[] { "GeolocationTestManager", "GeolocationTestManager" },
	};
	static readonly string[][] homeDebugClicks = {
		new[] { "_HomeManager/Button(Debug)", "_HomeManager", "HomeManager.OnDebugPushed" },
		new[] { "GeolocationTestManager/Button(Debug)", "GeolocationTestManager", "GeolocationTestManager.OnDebugPushed" },
		new[] { "GeolocationTestManager/LatitudeDown", "GeolocationTestManager", "GeolocationTestManager.OnLatitudeDownPushed" },
		new[] { "GeolocationTestManager/LatitudeUp", "GeolocationTestManager", "GeolocationTestManager.OnLatitudeUpPushed" },
		new[] { "GeolocationTestManager/LongitudeDown", "GeolocationTestManager", "GeolocationTestManager.OnLongitudeDownPushed" },
		new[] { "GeolocationTestManager/LongitudeUp", "GeolocationTestManager", "GeolocationTestManager.OnLongitudeUpPushed" },
	};
	static readonly string[][] game = {
		new[] { "Camera", "UnityEngine.Camera", "UIRoot" },
		new[] { "Panel(BossHP)/Gauge(BossHP)", "HPGaugeController" },
		new[] { "GameManager", "GameManager", "RogueLib.RogueEngine", "RogueLib.LoadSaveManager", "RogueLib.RogueDataManager", "RogueLib.CommandQueueManager" },
		new[] { "GameManager/_itemPrefab", "UISprite", "ItemSpriteManager" },
		new[] { "GameManager/_trapPrefab", "UISprite", "ItemSpriteManager" },
		new[] { "GameManager/_eventPrefab", "UISprite" },
		new[] { "GameManager/gearRestTurn", "RestTurnGearManager" },
		new[] { "GameManager/_hpGaugeController", "HPGaugeController" },
		new[] { "GameManager/medalManager", "FangMedalManager" },
		new[] { "GameManager/medalManager/Fang1", "FangMedalSprite", "UISprite" },
		new[] { "GameManager/medalManager/Fang2", "FangMedalSprite", "UISprite" },
		new[] { "GameManager/medalManager/Fang3", "FangMedalSprite", "UISprite" },
		new[] { "GameManager/_mapRoot", "TweenPosition" },
		new[] { "GameManager/messageWindow", "MessageWindow" },
		new[] { "GameManager/messageWindow/labelObject", "UILabel" },
		new[] { "!GameManager/messageLogWindow", "MessageLogWindow" },
		new[] { "!GameManager/_dialogStair" },
		new[] { "!GameManager/_dialogPickupFang" },
		new[] { "!GameManager/_dialogFangList" },
		new[] { "!GameManager/_dialogGameOver", "DialogGameOver" },
		new[] { "!GameManager/_dialogDespair", "GeneralDialogManager" },
		new[] { "!GameManager/dialogActiveSKill", "ActiveSkillDialogManager" },
		new[] { "GameManager/spriteBag", "UISprite", "TweenScale" },
		new[] { "GameManager/_goldNumber", "DispNumber" },
		new[] { "GameManager/buttonFairyGuide", "UIButton" },
		new[] { "GameManager/Container(ActionButtonPop)", "ActionButtonManager", "TweenPosition" },
		new[] { "GameManager/Container(ActionButtonPop)/Container(buttons)", "TweenAlpha" },
		new[] { "GameManager/Container(ActionButtonPop)/Container(buttons)/SpriteButton(02_Skip)" },
		new[] { "GameManager/Container(ActionButtonPop)/Container(buttons)/SpriteButton(03_Arrow)" },
		new[] { "GameManager/Container(ActionButtonPop)/Container(buttons)/SpriteButton(04_Attack)" },
		new[] { "GameManager/darkMapManager", "MapDarkManager" },
		new[] { "GameManager/darkMapManager/mapDarkWallSprite", "UISprite" },
		new[] { "GameManager/darkMapManager/mapDarkPrefab", "UISprite" },
		new[] { "UIController", "UIController" },
		new[] { "InputManager", "InputManager" },
		new[] { "GameEffectCreator", "GameEffectCreator" },
		new[] { "PlayerDispManager", "PlayerDispManager", "TweenPosition" },
		new[] { "PlayerDispManager/_spritePlayer", "UISprite", "TweenAlpha" },
		new[] { "PlayerDispManager/spriteDirectionArrow", "UISprite", "TweenAlpha" },
		new[] { "PlayerDispManager/effectAttackPrefab", "EffectAttackManager" },
		new[] { "PlayerDispManager/effectDamage", "DispNumber", "UnityEngine.Animation" },
		new[] { "PlayerDispManager/effectDamageMiss" },
		new[] { "PlayerDispManager/effectDamageMiss/Sprite0", "UISprite" },
		new[] { "PlayerDispManager/Sprite(StatusIcon)", "UISprite", "StatusIconManager" },
		new[] { "PlayerDispManager/Sprite(Fang)", "UISprite" },
		new[] { "PlayerDispManager/objChangeDirArrow/SpriteButton(Attack)" },
		new[] { "PlayerDispManager/objChangeDirArrow/SpriteButton(Arrow)" },
		new[] { "PlayerDispManager/buttonAutoMove", "AisleAutoMoveManager" },
		new[] { "PlayerDispManager/objChangeDirArrow/Sprite(Button)", "UISprite" },
		new[] { "MapChipManager", "MapChipManager" },
		new[] { "MapChipManager/rootPanel", "TweenPositionInt" },
		new[] { "ItemMenuManager", "ItemMenuManager" },
		new[] { "ItemMenuManager/panelItem", "TweenPosition", "TweenAlpha" },
		new[] { "ItemMenuManager/panelFang", "TweenPosition", "TweenAlpha" },
		new[] { "ItemMenuManager/itemSortButton", "UIButton" },
		new[] { "ItemMenuManager/itemCloseButton", "UIButton" },
		new[] { "ItemMenuManager/itemListManager", "ItemListManager" },
		new[] { "KillBonusManager", "KillBonusManager" },
		new[] { "BraveChainGuage", "RogueLib.BraveChainGuage" },
		new[] { "StoryManager", "StoryManager" },
		new[] { "Panel(12_Fairy)", "UIPanel" },
		new[] { "Panel(12_Fairy)/FairyDialogManager", "FairyDialogManager" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/fadeObject", "UISprite" },
		new[] { "!Panel(12_Fairy)/FairyDialogManager/dialogObject", "FairyDialogManagerSelect" },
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
		new[] { "!TipsDialogManager/_homeManager" },
		new[] { "!Camera/DebugWindow", "DebugWindowManager" },
	};
	// 03_Game's objects that its managers find: the guide grid over the map (its cursor each cell copies, with the light a
	// skill's scope shows, and the filter over the map held by its grandparent), the item menu's fang detail (shown when
	// a fang is touched; the monster list it updates is home's); the tips' fairy; the fangs' and gold's counters on their
	// plates, with the burst and monster icons that a hell area shows in the plates' place
	const string itemDetail = "ItemMenuManager/_detailManager";
	static readonly string[][] gameParts = {
		new[] { "GameManager/Plate(Fang)", "UISprite" },
		new[] { "GameManager/Plate(Fang)/labelFang", "UILabel" },
		new[] { "!GameManager/Plate(Fang)/Sprite(Burst)", "UISprite" },
		new[] { "GameManager/Plate(Gold)", "UISprite" },
		new[] { "GameManager/Plate(Gold)/labelGold", "UILabel" },
		new[] { "!GameManager/Plate(Gold)/Sprite(Monster)", "UISprite" },
		new[] { "GameManager/Container(Guide)/GuideGridManager", "GuideGridManager" },
		new[] { "!GameManager/Container(Guide)/GuideGridManager/CursorBase" },
		new[] { "!GameManager/Container(Guide)/GuideGridManager/CursorBase/Sprite(Light)", "UISprite" },
		new[] { "!GameManager/FilterMapObject" },
		new[] { "!" + itemDetail, "MonsterDetailManager", "UnityEngine.Animation" },
		new[] { "!" + itemDetail + "/_monsterManager" },
	};
	static readonly string[][] gamePartLinks = {
		new[] { "GameManager", "GameManager.labelFang", "GameManager/Plate(Fang)/labelFang" },
		new[] { "GameManager", "GameManager.labelGold", "GameManager/Plate(Gold)/labelGold" },
		new[] { "TipsDialogManager", "TipsDialogManager.dialogFairy", "Panel(12_Fairy)/FairyDialogManager" },
	};
	// 03_Game's brave chain: the gauge's balls (one lit per chain, up to the equipped fangs' brave, three fangs of at most
	// 3 each), the charge that flies to the ball from over the player (copied), the root the UI effects fly under
	static readonly string[][] braveChain = Enumerable.Range(0, 9).Select(i => new[] { "!BraveChainGuage/Ball" + i, "UISprite" }).Concat(new[] {
		new[] { "!PlayerDispManager/flyingBraveCharge", "UISprite", "TweenPosition" },
		new[] { "Camera/UIEffectRoot" },
	}).ToArray();
	static readonly string[][] braveChainLinks = {
		new[] { "BraveChainGuage", "RogueLib.BraveChainGuage.Balls" }.Concat(Enumerable.Range(0, 9).Select(i => "BraveChainGuage/Ball" + i)).ToArray(),
		new[] { "PlayerDispManager", "PlayerDispManager.flyingBraveCharge", "PlayerDispManager/flyingBraveCharge" },
		new[] { "GameManager", "GameManager._UIEffectRoot", "Camera/UIEffectRoot" },
	};
	// 03_Game's dialogs that the buttons below close: the game over's cut-in (its tween, when played, shows the
	// dialog's buttons), the dialog asking to go on for an emerald or give up, the stairs' question; the fairy's
	// cursor shown when its words wait for a touch
	static readonly string[][] gameDialogs = {
		new[] { "GameManager/_dialogGameOver/cutinGameObject", "UIPlayTween", "TweenAlpha" },
		new[] { "!GameManager/_dialogGameOver/windowBack" },
		new[] { "!GameManager/_dialogGameOver/continueDialog" },
		new[] { "!GameManager/_dialogGameOver/failedDialog" },
		new[] { "!GameManager/_dialogGameOver/dialogNoEmerald" },
		new[] { "!GameManager/_dialogGameOver/movieGameObject" },
		new[] { "GameManager/stairGuide", "UILabel" },
		new[] { "!Panel(12_Fairy)/FairyDialogManager/nextCursorObject" },
	};
	// the movie screen a recorded run given up shows: its upload of the recording, and its Next on to the result
	static readonly string[][] gameMovieClicks = {
		new[] { "GameManager/_dialogGameOver/movieGameObject/Button(Upload)", "GameManager", "GameManager.NextUpload" },
		new[] { "GameManager/_dialogGameOver/movieGameObject/Button(Next)", "GameManager", "GameManager.Retire" },
	};
	// the buttons a run is played by: UIController's pad (0 north, clockwise to 7), its direction-change and item
	// buttons, the action buttons and their panel's opener, the attack and arrow shown while turning; the item menu's close and
	// its footer's drop (of the item selected); the fairy's close, the stairs' yes and no, the game over's go on and give up,
	// and in hell (no going on there) its failed dialog's give up
	static readonly string[][] gameClicks = Enumerable.Range(0, 8).Select(i => new[] { "UIController/panelButtons/SpriteButton(Direction" + i + ")", "UIController", "UIController.OnDirectionButton:" + i }).Concat(new[] {
		new[] { "UIController/panelButtons/SpriteButton(ChangeDirection)", "UIController", "UIController.OnChangeDirectionButton" },
		new[] { "UIController/panelButtons/SpriteButton(Item)", "UIController", "UIController.OnItemButton" },
		new[] { "GameManager/Container(ActionButtonPop)/SpriteButton(00_Open)", "GameManager/Container(ActionButtonPop)", "ActionButtonManager.OnOpen" },
		new[] { "GameManager/Container(ActionButtonPop)/Container(buttons)/SpriteButton(02_Skip)", "UIController", "UIController.OnSkipButton" },
		new[] { "GameManager/Container(ActionButtonPop)/Container(buttons)/SpriteButton(03_Arrow)", "UIController", "UIController.OnArrowButton" },
		new[] { "GameManager/Container(ActionButtonPop)/Container(buttons)/SpriteButton(04_Attack)", "UIController", "UIController.OnAttackButton" },
		new[] { "PlayerDispManager/objChangeDirArrow/SpriteButton(Attack)", "UIController", "UIController.OnAttackButton" },
		new[] { "PlayerDispManager/objChangeDirArrow/SpriteButton(Arrow)", "UIController", "UIController.OnArrowButton" },
		new[] { "ItemMenuManager/itemCloseButton", "ItemMenuManager", "ItemMenuManager.CloseItemMenu" },
		new[] { "ItemMenuManager/footerButtonMenu/Button(Drop)", "ItemMenuManager", "ItemMenuManager.DropItem" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/closeButtonObject", "Panel(12_Fairy)/FairyDialogManager", "FairyDialogManager.OnPressClose" },
		new[] { "GameManager/_dialogStair/Button(Yes)", "GameManager", "GameManager.StairDown" },
		new[] { "GameManager/_dialogStair/Button(No)", "GameManager", "GameManager.eventReady" },
		new[] { "GameManager/_dialogGameOver/continueDialog/continueButton", "GameManager", "GameManager.gameContinue" },
		new[] { "GameManager/_dialogGameOver/continueDialog/nextButton", "GameManager/_dialogGameOver", "DialogGameOver.CloseLastConfirm" },
		new[] { "GameManager/_dialogGameOver/failedDialog/nextButton", "GameManager/_dialogGameOver", "DialogGameOver.CloseLastConfirm" },
		new[] { "GameManager/_dialogGameOver/dialogNoEmerald/Button(Close)", "GameManager/_dialogGameOver", "DialogGameOver.CloseNoEmeraldDialog" },
	}).ToArray();
	// the item menu's other buttons: the sort (the bag in its items' order), the bag's two pages, the shot of the item chosen,
	// the fairy's close (the item's words closed), the switch to the fang panel and back, each fang slot's status and its
	// detail's use; the fang menu's opener and the mini map's lock on UIController's menu panel
	static readonly string[][] itemMenuClicks = new[] {
		new[] { "ItemMenuManager/itemSortButton", "ItemMenuManager", "ItemMenuManager.SortItemMenu" },
		new[] { "ItemMenuManager/itemSortButton", "ItemMenuManager/itemListManager", "ItemListManager.SortItem" },
		new[] { "ItemMenuManager/panelItem/Button(Page1)", "ItemMenuManager", "ItemMenuManager.OpenItemMenuPage1" },
		new[] { "ItemMenuManager/panelItem/Button(Page2)", "ItemMenuManager", "ItemMenuManager.OpenItemMenuPage2" },
		new[] { "ItemMenuManager/itemShotButton", "ItemMenuManager", "ItemMenuManager.ShotItem" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/closeButtonObject", "ItemMenuManager", "ItemMenuManager.CloseFairyDialog" },
		new[] { "ItemMenuManager/panelItem/Button(Fang)", "ItemMenuManager", "ItemMenuManager.SwitchFangMode" },
		new[] { "ItemMenuManager/panelFang/Button(Item)", "ItemMenuManager", "ItemMenuManager.SwitchItemMode" },
		new[] { itemDetail + "/Button(Use)", "ItemMenuManager", "ItemMenuManager.UseFang" },
		new[] { "UIController/panelMenu/SpriteButton(Fang)", "GameManager", "GameManager.OpenFangMenu" },
		new[] { "UIController/panelMenu/SpriteButton(LockMiniMap)", "UIController", "UIController.OnLockMiniMapButton" },
	}.Concat(Enumerable.Range(1, 3).Select(i => new[] { fangSlots + i, "ItemMenuManager", "ItemMenuManager.OpenFangStatus" })).ToArray();
	// the item menu's dialog shown when a fang's cost is more than is left (hidden until then)
	static readonly string[][] itemMenuParts = {
		new[] { "!ItemMenuManager/dialogNoCost" },
	};
	// the fang detail the item menu opens, as its own (a reference filled from the item menu left the detail's skill scope grid
	// without its image)
	static readonly string[][] itemMenuLinks = {
		new[] { "ItemMenuManager", "ItemMenuManager._detailManager", itemDetail },
	};
	// the action buttons' close beside their skip, arrow and attack (the panel slid back, its opener shown again), and the
	// close of the fang detail that the item menu opens
	static readonly string[][] gameCloseClicks = {
		new[] { "GameManager/Container(ActionButtonPop)/Container(buttons)/SpriteButton(01_Close)", "GameManager/Container(ActionButtonPop)", "ActionButtonManager.OnClose" },
		new[] { itemDetail + "/Button(Close)", "ItemMenuManager", "ItemMenuManager.CloseItemDialog" },
	};
	// the fairy's screen: a touch on it presses and releases
	static readonly string[][] gameTouches = {
		new[] { "Panel(12_Fairy)/FairyDialogManager/inputObject", "Panel(12_Fairy)/FairyDialogManager", "FairyDialogManager.OnPress", "FairyDialogManager.OnRelease" },
	};
	static readonly string[][] gameDialogLinks = {
		new[] { "GameManager/_dialogGameOver", "DialogGameOver.continueButton", "GameManager/_dialogGameOver/continueDialog/continueButton" },
		new[] { "GameManager/_dialogGameOver", "DialogGameOver.nextButton", "GameManager/_dialogGameOver/continueDialog/nextButton" },
		new[] { "GameManager", "GameManager.fairyDialog", "Panel(12_Fairy)/FairyDialogManager" },
		new[] { "ItemMenuManager", "ItemMenuManager.fairyDialog", "Panel(12_Fairy)/FairyDialogManager" },
	};
	// a log window's scroll view and its four labels of the last lines, as the dungeon's and the duel's hold them
	static readonly string[] logLabels = Enumerable.Range(0, 4).Select(i => "scrollView/Label" + i).ToArray();
	static readonly string[][] logWindowParts = new[] {
		new[] { "scrollView", "UIScrollView" },
		new[] { "scrollView/verticalScrollBar", "UIProgressBar" },
	}.Concat(logLabels.Select(label => new[] { label, "UILabel" })).ToArray();
	static readonly string[][] logWindowLinks = {
		new[] { "", "MessageLogWindow.labelObject" }.Concat(logLabels).ToArray(),
	};
	// the run's auto play and log buttons (shown once the run starts; what auto play shows while on starts hidden), its log
	// window, the play settings' dialog that the item menu's footer opens
	const string logWindow = "GameManager/messageLogWindow", playConfig = "PlayConfigManager/objMenu";
	static readonly string[][] gamePlay = new[] {
		new[] { "!GameManager/buttonAuto", "UIButton" },
		new[] { "!GameManager/objAutoPlayDisp" },
		new[] { "!GameManager/objAutoPlayFilter" },
		new[] { "!GameManager/buttonLogView" },
		new[] { playConfig, "GeneralDialogManager" },
	};
	static readonly string[][] gamePlayLinks = {
		new[] { "ItemMenuManager", "ItemMenuManager.dialogMenu", playConfig },
	};
	// auto play's button (a second tap stops it), the log's (a second tap closes it), the settings' opener and close; each
	// setting's toggle (a pair's first: the code reads its value; each of the auto play's three, the custom ones by their names)
	static readonly string[][] gamePlayClicks = new[] {
		new[] { "GameManager/buttonAuto", "GameManager", "GameManager.OnAutoButton" },
		new[] { "GameManager/buttonLogView", "GameManager", "GameManager.OpenLogWindow" },
		new[] { "ItemMenuManager/footerButtonInItem/Button(Menu)", "ItemMenuManager", "ItemMenuManager.OpenMenuDialog" },
		new[] { playConfig + "/Button(Close)", playConfig, "GeneralDialogManager.OnClose" },
		new[] { playConfig + "/Container(1_Speed)/Button (1_ON)", "PlayConfigManager", "PlayConfigManager.OnChangeSpeedSetting" },
		new[] { playConfig + "/Container(2_Fairy)/Button (1_ON)", "PlayConfigManager", "PlayConfigManager.OnChangeFairyButtonSetting" },
		new[] { playConfig + "/Container(3_Reverse)/Button (1_ON)", "PlayConfigManager", "PlayConfigManager.OnChangeReverseSetting" },
		new[] { playConfig + "/Container(4_AutoAttack)/Button (1_ON)", "PlayConfigManager", "PlayConfigManager.OnChangeAutoAttackSetting" },
	}.Concat(new[] { "Button (1_ON)", "Button (2_OFF)", "Button (3_Custom)" }.Select(button =>
		new[] { playConfig + "/Container(5_AutoConfig)/" + button, "PlayConfigManager", "PlayConfigManager.OnChangeAutoPlaySetSetting" }))
	.Concat(new[] { "move", "enemy", "item", "autostair", "demoskip" }.Select(option =>
		new[] { playConfig + "/Container(5_AutoConfig)/Button (3_Custom)/Background(ON)/Container(6_AutoCustom)/game_autoplay_config_" + option, "PlayConfigManager", "PlayConfigManager.OnChangeAutoPlaySetting" }))
	.ToArray();
	// the item menu's three fang slots, each a button (named for OpenFangStatus: the slot's number last) with the monster's
	// icon, the fang, its burst gauge
	const string fangSlots = "ItemMenuManager/panelFang/Button(Fang)0";
	static readonly string[][] fangSlot = {
		new[] { "", "UIButton" },
		new[] { "Sprite(Monster)", "UISprite" },
		new[] { "Sprite(Monster)/Sprite(Back)", "UISprite" },
		new[] { "Fang", "UISprite" },
		new[] { "Gauge", "UIProgressBar" },
	};
	static string[] FangSlots(string field, string part)
	{
		return new[] { "ItemMenuManager", "ItemMenuManager." + field }.Concat(Enumerable.Range(1, 3).Select(i => fangSlots + i + "/" + part)).ToArray();
	}
	static readonly string[][] gameLinks = {
		new[] { "GameManager", "GameManager._bosshpGaugeController", "Panel(BossHP)/Gauge(BossHP)" },
		FangSlots("spriteMonster", "Sprite(Monster)"),
		FangSlots("spriteFang", "Fang"),
		FangSlots("fangObject", "Fang"),
		FangSlots("gaugeObject", "Gauge"),
		new[] { "GameManager/medalManager", "FangMedalManager.spriteFangs", "GameManager/medalManager/Fang1", "GameManager/medalManager/Fang2", "GameManager/medalManager/Fang3" },
	};
	// the dungeon's debug window (Dev mode): its opener, its close and its buttons: the player's HP, BP and hunger, the fangs'
	// skills ready, the floor skipped or made again, invincibility on and off, and the other menu
	static readonly string[][] gameDebugClicks = {
		new[] { "Camera/Button(Debug)", "Camera/DebugWindow", "DebugWindowManager.OnOpen" },
		new[] { "Camera/DebugWindow/Button(Close)", "Camera/DebugWindow", "DebugWindowManager.OnClose" },
		new[] { "Camera/DebugWindow/Button(HP)", "Camera/DebugWindow", "DebugWindowManager.OnButtonPlusHP" },
		new[] { "Camera/DebugWindow/Button(BP)", "Camera/DebugWindow", "DebugWindowManager.OnButtonPlusBP" },
		new[] { "Camera/DebugWindow/Button(Turn)", "Camera/DebugWindow", "DebugWindowManager.OnButtonPlusTurn" },
		new[] { "Camera/DebugWindow/Button(SkillON)", "Camera/DebugWindow", "DebugWindowManager.OnButtonSkillON" },
		new[] { "Camera/DebugWindow/Button(Skip)", "Camera/DebugWindow", "DebugWindowManager.OnButtonSkip" },
		new[] { "Camera/DebugWindow/Button(Reset)", "Camera/DebugWindow", "DebugWindowManager.OnButtonReset" },
		new[] { "Camera/DebugWindow/Button(Muteki)", "Camera/DebugWindow", "DebugWindowManager.OnButtonMuteki" },
		new[] { "Camera/DebugWindow/Button(Other)", "Camera/DebugWindow", "DebugWindowManager.OnButtonOther" },
	};
	// the result's manager lies two levels under the UI root, whose child its reward panels become
	const string resultManager = "Camera/Panel(00_Result)/ResultManager";
	static readonly string[][] result = {
		new[] { "Camera", "UnityEngine.Camera", "UIRoot" },
		new[] { resultManager, "ResultManager" },
		new[] { "Camera/00_Label(Result)", "UILabel" },
		new[] { "Camera/02_Sprite(Gold)", "TweenScale" },
		new[] { "Camera/02_Label(Gold)", "UILabel" },
		new[] { "Camera/03_Sprite(Exp)", "TweenScale" },
		new[] { "Camera/03_Label(Exp)", "UILabel" },
		new[] { "Camera/03_Label(HomeLv)", "UILabel" },
		new[] { "Camera/Button (Next)", "UIButton" },
	};
	// the result's upload button (shown while a recording is kept); the fangs won, each copied from its plate
	const string resultFang = resultManager + "/DialogGacha10Result/spriteFangPrefab";
	static readonly string[][] resultButtons = {
		new[] { "Camera/Button (Upload)", "UIButton" },
		new[] { resultManager + "/DialogGacha10Result", "FangGetResultManager" },
		new[] { "!" + resultFang, "TweenPosition" },
		new[] { resultFang + "/Sprite(Fang)", "UISprite", "TweenAlpha" },
		new[] { "!" + resultFang + "/Sprite(Fang)/Sprite(Plus)" },
		new[] { resultFang + "/Sprite(FangResult)", "UISprite", "TweenAlpha" },
		new[] { resultFang + "/Sprite(FangResult)/Sprite(Back)", "UISprite" },
		new[] { "!" + resultFang + "/Sprite(FangResult)/Sprite(PlusBase)" },
		new[] { resultFang + "/Sprite(FangResult)/Sprite(PlusBase)/Label(Plus)", "UILabel" },
		new[] { resultFang + "/Sprite(Light)", "TweenScale" },
		new[] { "!" + resultManager + "/DialogGacha10Result/fangDetail" },	// a new fang's detail: the fangs' reveal holds while it is shown
	};
	// the result's item window (the gold and scales its items gave), faded in once the gold is counted; the fangs' and
	// Next's tweens, which the result's sequence waits out before it shows them
	static readonly string[][] resultParts = {
		new[] { resultManager + "/windowAddItem", "UIWidget", "TweenAlpha" },
		new[] { "Camera/04_Sprite(Fang)", "TweenScale" },
		new[] { "Camera/Button (Next)", "TweenScale" },
	};
	// the result's touch over the whole screen (shows the whole result at once), and its Next
	static readonly string[][] resultClicks = {
		new[] { "Camera/SpriteButton(TouchArea)", resultManager, "ResultManager.SkipTouch" },
		new[] { "Camera/Button (Next)", resultManager, "ResultManager.NextScene" },
	};
	// the result's upload of the recording (shown once a recorded run's Next is usable)
	static readonly string[][] resultUploadClicks = {
		new[] { "Camera/Button (Upload)", resultManager, "ResultManager.NextUpload" },
	};
	static readonly string[][] pvp = {
		new[] { "Camera", "UnityEngine.Camera", "UIRoot", "UICamera" },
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
		new[] { "TipsDialogManager", "TipsDialogManager" },
		new[] { "!TipsDialogManager/_homeManager" },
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

	// 05_Pvp's fairy's parts (its fade, its choices shown when asked, its panels), and the dungeon's managers that the
	// duel's managers name but never show (03_Game's)
	static readonly string[][] pvpParts = {
		new[] { "Panel(12_Fairy)/FairyDialogManager/fadeObject", "UISprite" },
		new[] { "!Panel(12_Fairy)/FairyDialogManager/dialogObject", "FairyDialogManagerSelect" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/Panel_Back", "UIPanel" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/Panel_BG", "UIPanel" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/Panel_Chara", "UIPanel" },
		new[] { "Panel(12_Fairy)/FairyDialogManager/Panel_Front", "UIPanel" },
		new[] { "!TipsDialogManager/_gameManager" },
		new[] { "!TipsDialogManager/_itemManager" },
		new[] { "!PVPManager/_itemManager" },
		new[] { "!PVPManager/_playerManager" },
		new[] { "!PVPManager/darkMapManager" },
	};

	// the result dialog's buttons, shown when its sequence ends: home, and the battle played again
	static readonly string[][] pvpClicks = {
		new[] { "Camera/Panel(90_ResultDialog)/buttonsNext/Button(Home)", "PVPManager", "PVPManager.OnBackHome" },
		new[] { "Camera/Panel(90_ResultDialog)/buttonsNext/Button(Replay)", "PVPManager", "PVPManager.OnReplay" },
	};
	// the duel's result dialog's upload of the recording (shown once a recorded duel's recording is stopped)
	static readonly string[][] pvpMovieClicks = {
		new[] { "Camera/Panel(90_ResultDialog)/Container(Animation)/Container(Buttons)/Button (Movie)", "PVPManager", "PVPManager.NextUploadPVP" },
	};
	// the duel's log window, the recording's mark and the medals' soul texts, each hidden until shown
	const string pvpLog = "PVPManager/messageLogWindow";
	static readonly string[][] pvpPlayParts = {
		new[] { "!" + pvpLog, "MessageLogWindow" },
		new[] { "!PVPManager/objLobiRec" },
		new[] { "!Camera/Medals(1P)/labelSouls", "UILabel" },
		new[] { "!Camera/Medals(2P)/labelSouls", "UILabel" },
	};
	// the duel's buttons while it plays: speed, pause (Dev mode), the result at once, the log's opener (a second tap
	// closes it), a touch on the screen (the souls shown) and on each party's gauge (the units' HP bars shown)
	static readonly string[][] pvpPlayClicks = {
		new[] { "Camera/Button(Speed)", "PVPManager", "PVPManager.OnChangeSpeed" },
		new[] { "Camera/Button(Pause)", "PVPManager", "PVPManager.OnPause" },
		new[] { "Camera/Button(Result)", "PVPManager", "PVPManager.OnResult" },
		new[] { "PVPManager/buttonLogView", "PVPManager", "PVPManager.OpenPVPLogWindow" },
		new[] { "Camera/SpriteButton(TouchArea)", "PVPManager", "PVPManager.OnTapScreen" },
		new[] { "Camera/Guage(1P)/Button(HitPoint)", "PVPManager", "PVPManager.OnTapHPGauge" },
		new[] { "Camera/Guage(2P)/Button(HitPoint)", "PVPManager", "PVPManager.OnTapHPGauge" },
	};

	// the prefabs that Resources.Load gives: the path, then the components of its root; "path:child/…" a child in it
	static readonly string[][] prefabs = {
		new[] { "ItemBoxManager", "ItemBoxManager" },
		new[] { "ItemBoxManager:scrollView", "UIScrollView" },
		new[] { "ItemBoxManager:scrollPanel", "UIWidget", "UnityEngine.BoxCollider" },
		new[] { "ItemBoxManager:itemBase", "ItemBoxItemManager" },
		new[] { "ItemBoxManager:itemBase/itemName", "UILabel" },
		new[] { "ItemBoxManager:itemBase/itemNum", "UILabel" },
		new[] { "ItemBoxManager:itemBase/itemImage", "UISprite" },
		new[] { "ItemBoxManager:itemBase/useButton", "UIButton" },
		// the item menu's line of two item buttons, each with its three insurance marks
		new[] { itemLine, "WarehouseButtonManager" },
		new[] { itemLine + ":Button(0)", "UIButton", "WarehouseButton" },
		new[] { itemLine + ":Button(1)", "UIButton", "WarehouseButton" },
		new[] { "Home/Panel(31_MergeAnimeBase)", "MergePlayManager" },
		new[] { "Home/Panel(31_MergeAnimeBase):MergeAnimeBase", "UnityEngine.Animation" },
		new[] { "Home/Panel(31_MergeAnimeBase):feedPrefab/Container(Feeds)/Feeds" },
		new[] { "Home/Panel(31_MergeAnimeBase):feedPrefab/Container(Feeds)/FeedsLight(Vertical)", "UISprite" },
		new[] { "Home/Panel(31_MergeAnimeBase):feedPrefab/Container(Feeds)/FeedsLight(Sphere)", "UISprite" },
		// the warning that a jewel change shows without its item
		new[] { "Home/DialogWarningNoChangeJeweltem", "GenericDialog" },
		// the first tutorial: its own steps are downloaded content, not here; one plain step (no wait) in their place
		new[] { "Tutorial/TutorialObject00", "TutorialController", "TutorialWaitTime" },
		new[] { "Tutorial/TutorialObject00:ScreenBarrier" },
		new[] { "Tutorial/TutorialObject00:DialogImage" },
		new[] { "TitleMenu", "TitleMenuManager" },
		new[] { "TitleMenu:LanguageSelection", "UIPopupList", "LanguageSelection" },
		new[] { "Home/DialogLoginBonus", "GenericDialog", "DialogLoginBonusManager" },
		new[] { "Home/DialogLoginBonus:Container(2_DailyBonus)/Sprite(Banner)Base", "UISprite" },
		new[] { "Home/DialogLoginBonus:!Dialog(Reward)Base", "DialogRewardManager" },
		new[] { "Home/DialogLoginBonus:!Button (Next)" },
		new[] { "Home/Panel(07_GachaAnime)", "GachaAnimeManager" },
		new[] { "Home/Panel(07_GachaAnime):spriteHokora", "UISprite" },
		new[] { "Home/Panel(07_GachaAnime):HokoraPremium", "UISprite" },
		new[] { "Home/Panel(07_GachaAnime):01_AnimationGacha", "UnityEngine.Animation" },
		new[] { "Home/Panel(07_GachaAnimex10)", "GachaAnimeManager" },
		new[] { "Home/Panel(07_GachaAnimex10):spriteHokora", "UISprite" },
		new[] { "Home/Panel(07_GachaAnimex10):HokoraPremium", "UISprite" },
		new[] { "Home/Panel(07_GachaAnimex10):objectLight", "UnityEngine.Animation" },
		new[] { "Quest", "QuestManager", "UIPanel" },
		new[] { "Quest:scrollView", "UIScrollView" },
		new[] { "Quest:scrollPanel", "UIWidget", "UnityEngine.BoxCollider" },
		new[] { "Quest:itemPool", "PoolBehavior", "QuestItemManager", "UIButton" },
		new[] { "Quest:itemPool/achievedMark", "UISprite", "TweenRotation" },
		new[] { "Quest:ribbonPool", "PoolBehavior" },
		new[] { "Quest:ribbonPool/RibbonTitle", "UILabel" },
		new[] { "QuestDetail", "QuestDetailManager", "UIPanel" },
		new[] { "Effect188_QuestAchieved", "AnimationExtension" },
		new[] { "MovingMain", "MovingMainDialogManager", "UIPanel" },
		new[] { "MovingPublish", "MovingPublishDialogManager", "UIPanel" },
		new[] { "MovingConfirm", "MovingConfirmDialogManager", "UIPanel" },
		// home's special cut-in, a modal (its labels and containers are its fields); the fairy's bust it poses, each pose
		// hidden until chosen
		new[] { "SpecialCutin", "SpecialCutin", "UIPanel", "UnityEngine.Animation", "AnimationExtension" },
		new[] { "Bustup0000" },
		new[] { "Bustup0000:!Bustup0000/Bustup0000/01" },
		new[] { "BonusSheet_basic" },
		new[] { "BonusSheet_basic:Sprite(Plate)/Container/Sprite(Bonus)Base/Sprite(Reward)", "UISprite" },
		new[] { "BonusSheet_basic:Sprite(Plate)/Container/Sprite(Bonus)Base/Label(Reward)", "UILabel" },
		new[] { "BonusSheet_basic:Sprite(Plate)/Container/Sprite(Bonus)Base/Label(Day)", "UILabel" },
		new[] { "BonusSheet_basic:!Sprite(Plate)/Container/Sprite(Bonus)Base/Sprite(SealAnim)", "UISprite" },
		new[] { "BonusSheet_basic:!Sprite(Plate)/Container/Sprite(Bonus)Base/Sprite(SealDone)", "UISprite" },
		// the map's pooled chips and masks, and their atlas's material; a unit's cursor, status icon, and (in PVP) team
		// icon with its HP gauge
		new[] { "Map/MapChipBackFront", "UISprite", "MapChipObject" },
		new[] { "Map/MapChipMask", "UISprite", "MapChipObject" },
		new[] { "Map/MapChip/MapChipAtlas2", "UIAtlas" },
		new[] { "Map/MapChip/MapChipAtlas2:material" },
		new[] { "Game/Sprite(Cursor)", "UISprite" },
		new[] { "Game/Sprite(StatusIcon)", "UISprite", "StatusIconManager" },
		new[] { "Game/TeamIcon1Prefab", "PVPTeamIconManager" },
		new[] { "Game/TeamIcon2Prefab", "PVPTeamIconManager" },
		// home's duel menu, whose buttons push the duel's frames over it; the duel's ready (and replay) frame, and the
		// history frame with its row copied for each record
		new[] { "Panel(31_PvP)", "UIPanel" },
		new[] { "PvpReady", "PvpReadyManager" },
		new[] { "PvpHistory", "PvpHistoryManager" },
		new[] { "PvpHistory:scrollPanel", "UIWidget", "UnityEngine.BoxCollider" },
		new[] { "PvpHistory:itemBase", "PvpHistoryItemManager" },
		// the tip shown before going home from a lost duel
		new[] { "Home/TipsDialog", "TipsDialog" },
		new[] { "Home/TipsDialog:Panel", "TweenPosition" },
		// the player's brave cursor; the enemies' base prefab
		new[] { "BraveCursor", "UnityEngine.Animation" },
		new[] { "Enemys/Enemy", "EnemyManager" },
		new[] { "Enemys/Enemy:effectDamage", "DispNumber", "UnityEngine.Animation" },
		new[] { "Enemys/Enemy:effectDamageMiss/Sprite0", "UISprite" },
		// the result's level-up effect (its labels are its fields), gone once it has played
		new[] { "Result/LevelUpEffect", "LevelUpDialog", "SelfDestroyer" },
	};
	static readonly string[][] enemies = Enumerable.Range(1, 4).SelectMany(Enemy).ToArray();

	// the monster list's sort dialog: a button a sort key, named "Button:<key>" as the dialog reads it, with its arrow
	const string sortDialog = "Panel(DialogSort)";
	static readonly string[] sortButtons = Array.ConvertAll(Enum.GetNames(typeof(SortKey)), key => sortDialog + ":Sort/Button:" + key);
	// its filters: a button a filter key (not the keys that name others), named "Button:<key>" as well, with its label
	static readonly string[] filterButtons = Enum.GetNames(typeof(FilterKey)).Except(new[] { "ATTRIBUTE_FIRE", "All" }).Select(key => sortDialog + ":Filter/Button:" + key).ToArray();
	static readonly string[][] sortDialogParts = new[] { new[] { sortDialog, "UIPanel", "MonsterSortButtonManager" } }
		.Concat(sortButtons.SelectMany(button => new[] { new[] { button, "UISprite", "UIButton" }, new[] { button + "/Label(Arrow)", "UILabel" } }))
		.Concat(filterButtons.SelectMany(button => new[] { new[] { button, "UIButton" }, new[] { button + "/Label", "UILabel" } })).ToArray();
	const string itemLine = "Game/ItemButtonLine";
	static readonly string[][] prefabLinks = {
		new[] { sortDialog, "MonsterSortButtonManager.SortButtons" }.Concat(sortButtons).ToArray(),
		new[] { sortDialog, "MonsterSortButtonManager.FilterButtons" }.Concat(filterButtons).ToArray(),
		new[] { itemLine, "WarehouseButtonManager.warehouseButton", itemLine + ":Button(0)", itemLine + ":Button(1)" },
		new[] { itemLine + ":Button(0)", "WarehouseButton.spriteInsurance", itemLine + ":Button(0)/Insurance(0)", itemLine + ":Button(0)/Insurance(1)", itemLine + ":Button(0)/Insurance(2)" },
		new[] { itemLine + ":Button(1)", "WarehouseButton.spriteInsurance", itemLine + ":Button(1)/Insurance(0)", itemLine + ":Button(1)/Insurance(1)", itemLine + ":Button(1)/Insurance(2)" },
	};

	// the prefabs' buttons, as Click takes them ("path:child" the button or the script's object in the prefab, "/name"
	// the scene's object that the prefab is shown in)
	static readonly string[][] prefabClicks = {
		new[] { "Panel(31_PvP):Button(Duel)", "/_HomeManager", "HomeManager.OpenUrl:/PvpReady" },
		new[] { "Panel(31_PvP):Button(History)", "/_HomeManager", "HomeManager.OpenUrl:/PvpHistory" },
		new[] { "PvpReady:Button(Battle)", "", "PvpReadyManager.OnBattleClick" },
		new[] { "PvpHistory:itemBase/buttonReplay", "", "PvpHistoryManager.OnReplayClick" },
		new[] { "Home/TipsDialog:CloseButton", "", "TipsDialog.OnClosePushed" },
		// the ×10 draw's animation closed by its button
		new[] { "Home/Panel(07_GachaAnimex10):Button(Close)", "/_HomeManager", "HomeManager.ClosePanelGachaPlay" },
	};
	// the duel's ready frame's buttons, named after its fields: the party's arrows, auto equip, and the recorded duel with
	// and without the mic (shown where the recorder is supported)
	static readonly string[][] pvpReadyClicks = {
		new[] { "PvpReady:leftButton", "", "PvpReadyManager.OnLeftClick" },
		new[] { "PvpReady:rightButton", "", "PvpReadyManager.OnRightClick" },
		new[] { "PvpReady:autoEquipButton", "", "PvpReadyManager.OnAutoEquipClick" },
		new[] { "PvpReady:RecordButton", "", "PvpReadyManager.OnRecordClick" },
		new[] { "PvpReady:RecordNoMicButton", "", "PvpReadyManager.OnRecordNoMicClick" },
	};
	// the item menu's line: each item's use and throw buttons, and its change button (its changeButton, shown while an item
	// lies underfoot)
	static readonly string[][] gamePrefabClicks = new[] { itemLine + ":Button(0)", itemLine + ":Button(1)" }.SelectMany(button => new[] {
		new[] { button + "/Button(Use)", button, "WarehouseButton.OnButtonUse" },
		new[] { button + "/Button(Throw)", button, "WarehouseButton.OnButtonThrow" },
		new[] { button + "/changeButton", button, "WarehouseButton.OnButtonChange" },
	}).ToArray();
	static readonly string[][] homeMenuPrefabClicks = {
		new[] { "Home/DialogLoginBonus:Button (Next)", "Home/DialogLoginBonus", "GenericDialog.OnButton0" },
		new[] { "Home/DialogLoginBonus:Dialog(Reward)Base/Button(Close)", "Home/DialogLoginBonus:Dialog(Reward)Base", "DialogRewardManager.OnCloseDeactive" },
		new[] { "Quest:itemPool", "Quest", "QuestManager.OnItemClick" },
		new[] { "MovingMain:Button(Publish)", "MovingMain", "MovingMainDialogManager.OnPublishClick" },
		new[] { "MovingMain:Button(Use)", "MovingMain", "MovingMainDialogManager.OnUseClick" },
		new[] { "MovingConfirm:Button(OK)", "MovingConfirm", "MovingConfirmDialogManager.OnOkClick" },
		new[] { "SpecialCutin:Button(Close)", "SpecialCutin", "SpecialCutin.OnCloseClick" },
	};
	// the frames' other buttons: the title menu's cache clear and moving, the code input's cancel, the moving menu's
	// info, the missions' view mode (received or not) and a mission's jump to its page
	static readonly string[][] framePrefabClicks = {
		new[] { "TitleMenu:Button(ClearCache)", "TitleMenu", "TitleMenuManager.OnClearCacheClick" },
		new[] { "TitleMenu:Button(Moving)", "TitleMenu", "TitleMenuManager.OnMovingClick" },
		new[] { "MovingConfirm:Button(Cancel)", "MovingConfirm", "MovingConfirmDialogManager.OnCancelClick" },
		new[] { "MovingMain:Button(Info)", "MovingMain", "MovingMainDialogManager.OnInfoClick" },
		new[] { "Quest:Button(ViewMode)", "Quest", "QuestManager.OnViewModeClick" },
		new[] { "QuestDetail:buttonJump", "QuestDetail", "QuestDetailManager.OnJumpClick" },
	};
	// the monster menu's: the sort dialog's keys, filters and close, the item box's use button, the merge animation's close,
	// the jewel change's warning's way to the shop (its second choice)
	static readonly string[][] monsterPrefabClicks = Array.ConvertAll(sortButtons, button => new[] { button, sortDialog, "MonsterSortButtonManager.OnSortButtonPushed" })
		.Concat(Array.ConvertAll(filterButtons, button => new[] { button, sortDialog, "MonsterSortButtonManager.OnFilterButtonPushed" }))
		.Concat(new[] {
			new[] { sortDialog + ":Button(Close)", sortDialog, "MonsterSortButtonManager.OnCloseButtonPushed" },
			new[] { "ItemBoxManager:itemBase/useButton", "ItemBoxManager", "ItemBoxManager.OnUseClick" },
			new[] { "Home/Panel(31_MergeAnimeBase):Button(Close)", "Home/Panel(31_MergeAnimeBase)", "MergePlayManager.Close" },
			new[] { "Home/DialogWarningNoChangeJeweltem:Button(Shop)", "Home/DialogWarningNoChangeJeweltem", "GenericDialog.OnButton1" },
		}).ToArray();

	// an enemy's prefab in its bundle (EnemyManager.LoadAsync): "Sprite" takes the bundle's atlas, _spriteEnemy is the
	// one it draws
	static string[][] Enemy(int no)
	{
		string path = "Enemy" + no.ToString("0000") + "Atlas/Enemy" + no.ToString("0000");
		return new[] {
			new[] { path, "EnemyManager", "TweenPosition" },
			new[] { path + ":Sprite", "UISprite" },
			new[] { path + ":_spriteEnemy", "UISprite" },
			new[] { path + ":_spriteEnemy/mAtlas", "UIAtlas" },
		};
	}

	public static void Register()
	{
		Host.RegisterScene("00_Initialize", () => {
			Build(boot);
			Build(paymentDialogs);
			Build(bootButtons);
			Link(bootLinks);
			Click(bootClicks);
			Build(bootRecorder);
			Link(bootRecorderLinks);
			GameObject.Find("LobiRec").SetActive(false);	// until the boot shows it
		});
		Host.RegisterScene("01_Title", () => {
			Build(title);
			Link(titleLinks);
			Click(titleClicks);
			Build(titleLabels);
			Click(titleConfirmClicks);
		});
		Host.RegisterScene("02_Home", () => {
			Build(home);
			foreach (string list in dungeonLists)
			{
				Build(Array.ConvertAll(dungeonButton, row => Under(list, row, int.MaxValue)));
				Click(new[] { new[] { list + "/DungeonButtonBase", list + "/DungeonButtonBase", "DungeonButton.ClickButton" } });
			}
			for (int i = 0; i < 5; i++)
			{
				string button = monsterLine + "/Button(" + i + ")";
				Build(Array.ConvertAll(monsterButton, row => Under(button, row, int.MaxValue)));
				Link(Array.ConvertAll(monsterButtonLinks, row => Under(button, row, 2)));
			}
			for (int i = 1; i <= 5; i++)
			{
				Build(Array.ConvertAll(mergeFeed, row => Under(mergeFeeds + "/Button(Monster0" + i, row, int.MaxValue)));
				if (i > 1) Build(new[] { new[] { "_HomeManager/_monsterManager/_mergeManager/limitBreakFeedCover/Button(Monster0" + i } });
			}
			Build(Array.ConvertAll(detailParts, row => Under(monsterDetail, row, int.MaxValue)));
			for (int i = 0; i < 3; i++) Build(Array.ConvertAll(aura, row => Under(monsterDetail + "/Aura(" + i + ")", row, int.MaxValue)));
			Link(Array.ConvertAll(detailLinks, row => Under(monsterDetail, row, 2)));
			Link(homeLinks);
			Link(homeFairyLinks);
			Click(footerClicks);
			Build(monsterMenuParts);
			for (int i = 1; i <= 3; i++) Build(EquipSlot(i));
			Make(null, equipBase).GetComponent<MonsterEquipManager>().objectData = Enumerable.Range(1, 3).Select(EquipFang).ToArray();
			// a set's page 640 wide, side by side in the belt's view of one page
			Make(null, equipBase).GetComponent<UIWidget>().width = 640;
			Make(null, sword + "/scrollView").GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 640f, 100f);
			Link(monsterMenuLinks);
			Click(monsterMenuClicks);
			Build(detailButtonParts);
			Build(Array.ConvertAll(jewelPlateParts, row => Under(jewelPlate, row, int.MaxValue)));
			Click(detailClicks);
			Build(mergeModeParts);
			Build(Array.ConvertAll(jewelPlateParts, row => Under(monsterMenu + "/_mergeManager/plateJewel", row, int.MaxValue)));
			Click(mergeClicks);
			for (int i = 1; i <= 3; i++) Build(BeltSlot(i));
			Make(null, menuBelt + "/NormalPanel").GetComponent<MonsterMenuBeltManagerFang>().objects = Enumerable.Range(1, 3).Select(BeltFang).ToArray();
			Click(beltClicks);
			Touch(homeTouches);
			Build(friendGacha);
			foreach (string plate in new[] { friendList + "/FriendGachaJoinButtonBase/Button(Monster01)", friendRoom + "/Container/Container(UserBase)/Button(Monster01)" })
			{
				Build(Array.ConvertAll(monsterButton, row => Under(plate, row, int.MaxValue)));
				Link(Array.ConvertAll(monsterButtonLinks, row => Under(plate, row, 2)));
			}
			Link(friendLinks);
			Build(friendRoomParts);
			Click(friendRoomClicks);
			Click(friendListClicks);
			Build(homeMenu);
			Build(Array.ConvertAll(detailParts, row => Under(summonDetail, row, int.MaxValue)));
			for (int i = 0; i < 3; i++) Build(Array.ConvertAll(aura, row => Under(summonDetail + "/Aura(" + i + ")", row, int.MaxValue)));
			Link(Array.ConvertAll(detailLinks, row => Under(summonDetail, row, 2)));
			Link(homeMenuLinks);
			Click(homeMenuClicks);
			Build(dungeonSelectParts);
			Link(dungeonSelectLinks);
			Click(dungeonSelectClicks);
			Build(dialogCloseParts);
			Click(dialogCloseClicks);
			Build(summonParts);
			Link(summonLinks);
			Click(summonClicks);
			Click(boxFullClicks);
			foreach (string banner in banners)
			{
				Build(Array.ConvertAll(bannerParts, row => Under(banner, row, int.MaxValue)));
				Click(BannerClicks(banner));
				// a slot 640 wide (the screen's width), the slots laid from the left
				Make(null, banner + "/Scroll View/Container").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
				Make(null, banner + "/Scroll View/Container/BannerBase").GetComponent<UIWidget>().width = 640;
			}
			Make(null, banners[1]).GetComponent<HomeBannerManager>().isGacha = true;
			Build(homeButtonParts);
			Click(homeButtonClicks);
			Build(homeDebug);
			Click(homeDebugClicks);
			Build(homeOptions);
			Click(homeOptionClicks);
		});
		Host.RegisterScene("03_Game", () => {
			Build(game);
			Build(gameParts);
			Build(Array.ConvertAll(detailParts, row => Under(itemDetail, row, int.MaxValue)));
			for (int i = 0; i < 3; i++) Build(Array.ConvertAll(aura, row => Under(itemDetail + "/Aura(" + i + ")", row, int.MaxValue)));
			Link(Array.ConvertAll(detailLinks, row => Under(itemDetail, row, 2)));
			Link(gamePartLinks);
			Build(braveChain);
			Link(braveChainLinks);
			for (int i = 1; i <= 3; i++) Build(Array.ConvertAll(fangSlot, row => Under(fangSlots + i, row, int.MaxValue)));
			Link(gameLinks);
			Click(gameDebugClicks);
			GameObject.Find("ItemMenuManager/itemListManager").GetComponent<ItemListManager>()._warehouseButtonsPrefab = (GameObject)Resources.Load(itemLine);
			Build(gameDialogs);
			Click(gameClicks);
			Click(gameMovieClicks);
			Build(itemMenuParts);
			Link(itemMenuLinks);
			Click(itemMenuClicks);
			Click(gameCloseClicks);
			Link(gameDialogLinks);
			Build(gamePlay);
			Build(Array.ConvertAll(logWindowParts, row => Under(logWindow, row, int.MaxValue)));
			Link(Array.ConvertAll(logWindowLinks, row => Under(logWindow, row, 2)));
			Link(gamePlayLinks);
			Click(gamePlayClicks);
			Make(null, "GameManager/_dialogGameOver/cutinGameObject").GetComponent<TweenAlpha>().onFinished.Add(new EventDelegate(Make(null, "GameManager/_dialogGameOver").GetComponent<DialogGameOver>(), "SetNextButton"));
			Touch(gameTouches);
			GameObject.Find("Panel(12_Fairy)/FairyDialogManager/inputObject").SetActive(false);
			GameObject.Find("Panel(12_Fairy)/FairyDialogManager").SetActive(false);	// shown when it speaks
		});
		Host.RegisterScene("04_Result", () => {
			Build(result);
			Build(resultButtons);
			Build(resultParts);
			TweenAlpha fade = GameObject.Find(resultManager + "/windowAddItem").GetComponent<TweenAlpha>();
			fade.from = fade.value = 0f;	// hidden until its tween plays
			fade.enabled = false;
			Click(resultClicks);
			Click(resultUploadClicks);
			GameObject.Find("Camera/Button (Next)").GetComponent<UIButton>().enabled = false;	// until the result has been shown
			typeof(ResultManager).GetField("levelUpObject", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(GameObject.Find(resultManager).GetComponent<ResultManager>(), Resources.Load("Result/LevelUpEffect"));
		});
		Host.RegisterScene("05_Pvp", () => {
			Build(pvp);
			Build(pvpParts);
			Click(pvpClicks);
			Click(pvpMovieClicks);
			Build(pvpPlayParts);
			Build(Array.ConvertAll(logWindowParts, row => Under(pvpLog, row, int.MaxValue)));
			Link(Array.ConvertAll(logWindowLinks, row => Under(pvpLog, row, 2)));
			Click(pvpPlayClicks);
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
		foreach (string[] entry in prefabs.Concat(enemies).Concat(sortDialogParts))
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
			if (path.IndexOf('/') < 0 && GameObject.Find(path) != null) continue;
			GameObject go = Make(null, path);
			if (path != root[0]) go.SetActive(false);
			Add(go, root);
		}
	}

	static void Add(GameObject go, string[] entry)
	{
		for (int i = 1; i < entry.Length; i++)
		{
			Type type = Type.GetType(entry[i] + ", Game") ?? Type.GetType(entry[i] + ", Stubs") ?? throw new TypeLoadException("no class " + entry[i]);
			if (typeof(Component).IsAssignableFrom(type) && go.GetComponent(type) == null) go.AddComponent(type);
		}
		if (go.GetComponent<Camera>() != null) go.tag = "MainCamera";
	}

	// a row of a template placed under parent: its object path, and the paths from index from on
	static string[] Under(string parent, string[] row, int from)
	{
		string[] moved = (string[])row.Clone();
		for (int i = 0; i < row.Length; i++)
			if (i == 0 || i >= from) moved[i] = row[i] == "" ? parent : row[i][0] == '!' ? "!" + parent + "/" + row[i].Substring(1) : parent + "/" + row[i];
		return moved;
	}

	// the object at "parent/child", found or made with the parents it lacks (under a prefab's root when one is given)
	static GameObject Make(Transform root, string path)
	{
		Transform parent = root;
		foreach (string name in path.Split('/'))
		{
			GameObject top = parent == null ? GameObject.Find("/" + name) : null;
			Transform t = parent != null ? parent.Find(name) : top != null ? top.transform : null;
			if (t == null)
			{
				GameObject go = new GameObject(name);
				if (parent != null) go.transform.SetParent(parent, false);
				t = go.transform;
			}
			parent = t;
		}
		return parent.gameObject;
	}

	static GameObject Prefab(string path)
	{
		GameObject go = null;
		foreach (string[] entry in prefabs.Concat(enemies).Concat(sortDialogParts))
			if (entry[0] == path) Add(go = new GameObject(path.Substring(path.LastIndexOf('/') + 1)), entry);
			else if (entry[0].StartsWith(path + ":"))
			{
				string part = entry[0].Substring(path.Length + 1);
				GameObject child = Make(go.transform, part.TrimStart('!'));
				if (part[0] == '!') child.SetActive(false);
				Add(child, entry);
			}
		foreach (string[] link in prefabLinks)
			if (link[0] == path || link[0].StartsWith(path + ":")) Link(new[] { Inside(link, path) }, go.transform);
		foreach (string[] click in prefabClicks.Concat(monsterPrefabClicks).Concat(homeMenuPrefabClicks).Concat(gamePrefabClicks).Concat(pvpReadyClicks).Concat(framePrefabClicks))
			if (click[0] == path || click[0].StartsWith(path + ":")) Click(new[] { Inside(click, path) }, go.transform);
		return go;
	}

	// the buttons a job presses, as the scene file wires their onClick (a slider's or a toggle's onChange): the button's path
	// (a UIButton is added where it has none), the object whose script runs, then Class.Method, or Class.Method:arg for a
	// method taking an int, a bool or a string
	static void Click(string[][] clicks, Transform root = null)
	{
		foreach (string[] click in clicks)
		{
			GameObject go = click[0] == "" ? root.gameObject : Make(root, click[0]);
			UIProgressBar slider = go.GetComponent<UIProgressBar>();
			UIToggle toggle = go.GetComponent<UIToggle>();
			List<EventDelegate> onClick = slider != null ? slider.onChange : toggle != null ? toggle.onChange : (go.GetComponent<UIButton>() ?? go.AddComponent<UIButton>()).onClick;
			string[] call = click[2].Split(':');
			string[] member = call[0].Split('.');
			Type type = Type.GetType(member[0] + ", Game") ?? Type.GetType(member[0] + ", Stubs");
			// "/name": the scene's object of that name, found when the button is pressed
			string scene = click[1].StartsWith("/") ? click[1] : null;
			MonoBehaviour target = scene != null ? null : (MonoBehaviour)(click[1] == "" ? root.gameObject : Make(root, click[1])).GetComponent(type);
			EventDelegate del = new EventDelegate(target, member[1]);
			if (call.Length > 1) del.parameters = new object[] { int.TryParse(call[1], out int n) ? (object)n : bool.TryParse(call[1], out bool b) ? (object)b : call[1] };
			onClick.Add(scene == null ? del : new EventDelegate(() => { del.target = (MonoBehaviour)GameObject.Find(scene).GetComponent(type); del.Execute(); }));
		}
	}

	// the objects a touch presses and releases (an UIEventTrigger is added where it has none): the object's path, the
	// object whose script runs, then Class.Method on the press and Class.Method on the release
	static void Touch(string[][] touches)
	{
		foreach (string[] touch in touches)
		{
			GameObject go = Make(null, touch[0]);
			UIEventTrigger trigger = go.GetComponent<UIEventTrigger>() ?? go.AddComponent<UIEventTrigger>();
			MonoBehaviour target = (MonoBehaviour)Make(null, touch[1]).GetComponent(Type.GetType(touch[2].Split('.')[0] + ", Game"));
			trigger.onPress.Add(new EventDelegate(target, touch[2].Split('.')[1]));
			trigger.onRelease.Add(new EventDelegate(target, touch[3].Split('.')[1]));
		}
	}

	// a row of a prefab's table with its paths made relative to the prefab's root
	static string[] Inside(string[] row, string path)
	{
		return Array.ConvertAll(row, part => part == path ? "" : part.StartsWith(path + ":") ? part.Substring(path.Length + 1) : part);
	}

	// the references a scene file holds beyond names: object path, Class.field, then the objects (an array field takes them all)
	static void Link(string[][] links, Transform root = null)
	{
		foreach (string[] link in links)
		{
			string[] member = { link[1].Substring(0, link[1].LastIndexOf('.')), link[1].Substring(link[1].LastIndexOf('.') + 1) };	// the class may name its namespace
			Component owner = (link[0] == "" ? root.gameObject : Make(root, link[0])).GetComponent(Type.GetType(member[0] + ", Game"));
			FieldInfo field = owner.GetType().GetField(member[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Type element = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
			Array values = Array.CreateInstance(element, link.Length - 2);
			for (int i = 2; i < link.Length; i++)
			{
				GameObject go = Make(root, link[i]);
				values.SetValue(element == typeof(GameObject) ? (object)go : go.GetComponent(element), i - 2);
			}
			field.SetValue(owner, field.FieldType.IsArray ? values : values.GetValue(0));
		}
	}
}
