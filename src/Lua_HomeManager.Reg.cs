/*
 * Registers HomeManager with SLua so that Lua scripts can call its methods and read or write its
 * members. The single reg method works on the Lua state pointer l in a fixed order. First,
 * getTypeTable opens the type's tables. Next, every addMember call stores a wrapper function or a
 * getter/setter pair in them. Last, createTypeMetatable seals the tables and records
 * MonoSingleton<HomeManager> as the base type. That order matters because each addMember writes
 * into the tables that getTypeTable left on the Lua stack, and createTypeMetatable consumes them.
 */
using System;
using SLua;
using LuaInterface;
public partial class Lua_HomeManager : LuaObject {
	/// <summary>
	/// Has to run for a Lua state before any script there uses HomeManager, and the same l is
	/// passed to every call. Each addMember stores under a key in the same table, so registering
	/// one name twice would keep only the later entry.
	/// </summary>
	static public void reg(IntPtr l) {
		// Pushes the tables for the Lua-side name "HomeManager" onto the stack. It has to come
		// before every addMember, because they write into those tables by stack position. Changing
		// this string changes the global name Lua scripts use for the type.
		getTypeTable(l,"HomeManager");
		// Plain function registrations start here. SLua takes the Lua key from the wrapper
		// delegate's method name, so this one appears in Lua as OnInviteDialog, and renaming a
		// wrapper renames what scripts must call. Names without the _s suffix go into the instance
		// table.
		addMember(l,OnInviteDialog);
		addMember(l,OnInviteDialogClose);
		addMember(l,OnSerialDialog);
		addMember(l,UpdateUserAllForce);
		addMember(l,OnTinyCheckEndDownload);
		addMember(l,OpenBeltDialog);
		addMember(l,MakeEventEquipFang);
		addMember(l,GotoDungeon);
		addMember(l,GotoGame);
		addMember(l,OpenAreaSelect);
		addMember(l,OpenDungeonSelectAuto);
		addMember(l,OpenEventSelectFiveRock);
		addMember(l,OpenEventSelect);
		addMember(l,SwitchDungeonSelectFiveRock);
		addMember(l,SwitchDungeonSelect);
		// The order of these addMember calls does not matter, because each writes its own key. A
		// new wrapper can be added anywhere between getTypeTable and createTypeMetatable.
		addMember(l,StartTutorial0);
		addMember(l,OpenTutorialSelectByOption);
		addMember(l,CloseTutorialOption);
		addMember(l,OpenTutorialSelectByButton);
		addMember(l,OpenTutorialSelect);
		addMember(l,ClearTutorial);
		addMember(l,OpenDungeonSelect);
		addMember(l,BackToAreaSelect);
		addMember(l,BackToEventSelect);
		addMember(l,CloseBeltDialog);
		addMember(l,OpenShop);
		addMember(l,DirectButtonGotoDungeonFiveRock);
		addMember(l,DirectButtonGotoEventFiveRock);
		addMember(l,DirectButtonGotoGachaFiveRock);
		addMember(l,OnPushButtonGotoHome);
		addMember(l,OnPushButtonGotoDungeon);
		addMember(l,OnPushButtonGotoEvent);
		addMember(l,OnPushButtonGotoPvp);
		// Lua keys are compared exactly, so GachaToShop and GachaToShopEmerald are separate
		// entries. A script that misspells either gets nil rather than the neighbouring function.
		addMember(l,GachaToDungeon);
		addMember(l,GachaToShopEmerald);
		addMember(l,GachaToShop);
		addMember(l,GachaToMonster);
		addMember(l,OnPushButtonGotoGacha);
		addMember(l,OnPushButtonGotoMonster);
		addMember(l,OnPushButtonGotoOption);
		addMember(l,OnActionPlayMovie);
		addMember(l,OnActionPlayNativePlayer);
		addMember(l,OpenOption);
		addMember(l,OpenPvp);
		addMember(l,OpenPvpReady);
		addMember(l,OpenItemBox);
		addMember(l,OpenGacha);
		addMember(l,OpenGachaPlay);
		addMember(l,OpenDialogPremium);
		addMember(l,CloseDialogPremium);
		addMember(l,OpenDialogPremium10);
		addMember(l,CloseDialogPremium10);
		addMember(l,OpenDialogNormal);
		addMember(l,CloseDialogNormal);
		addMember(l,OpenDialogLotsMaxError);
		addMember(l,CloseDialogLotsMaxError);
		addMember(l,OnButtonGachaToMonster);
		addMember(l,CloseGachaPlay);
		addMember(l,CloseDialog);
		addMember(l,makeEffectTouch);
		addMember(l,makeEffectLevelUp);
		// Each argument is converted to the LuaCSFunction delegate that addMember takes. A method
		// with any other signature is rejected at compile time rather than when Lua calls it.
		addMember(l,SetGame);
		addMember(l,OpenMonsterMenu);
		addMember(l,OpenMonsterMenuAndSell);
		addMember(l,OpenMonsterMenuAndMerge);
		addMember(l,OpenMonsterMenuAndExpand);
		addMember(l,PushMonsterMerge);
		addMember(l,PushMonsterMergeSelectBase);
		addMember(l,PushMonsterMergeSelectFeedsStart);
		addMember(l,PushMonsterMergeSelectFeeds);
		addMember(l,PushMonsterMergeStart);
		addMember(l,PushMonsterMergeEnd);
		addMember(l,PushMonsterEquip);
		addMember(l,PushMonsterEquipFang);
		addMember(l,SetMonsterFang);
		// Lua names are case-sensitive and used exactly as written. Scripts must call
		// gachaNormalPlay with a lowercase first letter, even though most keys around it start
		// with a capital.
		addMember(l,gachaNormalPlay);
		addMember(l,gachaNormalPlay10);
		addMember(l,gachaPremiumPlay);
		addMember(l,gachaPremiumPlay10);
		addMember(l,gachaTicketPlay);
		addMember(l,gachaTicketPlayMulti);
		addMember(l,gachaPresentPlay);
		addMember(l,gachaFriendPlay);
		addMember(l,OpenNoEmeraldDialog);
		addMember(l,OpenNoScaleDialog);
		addMember(l,OpenNoStaminaDialog);
		addMember(l,RecoverStaminaDialog);
		addMember(l,OpenStaminaRecoveryDialog);
		addMember(l,OpenNoStaminaMaxDialog);
		addMember(l,makeGachaPlay);
		addMember(l,makeGachaTicketPlay);
		addMember(l,makeGachaPlay10);
		addMember(l,makeGachaPlayByPresent10);
		addMember(l,ClosePanelGachaPlay);
		addMember(l,makeMergePlay);
		addMember(l,PlayFangParticle);
		addMember(l,PlayGachaParticle);
		addMember(l,SetTutorialFilter);
		addMember(l,updateStaminaInfo);
		addMember(l,updateHeader);
		addMember(l,OpenResultDialog);
		// These related names, up to CheckFangEquipAndGoToGameWithRecNoMic, are each distinct
		// keys. Lua has no overloading by suffix, so a script selects the variant only by spelling
		// out its full name.
		addMember(l,CheckFangEquipAndGoToGame);
		addMember(l,SetAcceptRec);
		addMember(l,CheckFangEquipAndGoToGameWithRec);
		addMember(l,CheckFangEquipAndGoToGameWithRecWithCamera);
		addMember(l,CheckFangEquipAndGoToGameWithRecWithNoCamera);
		addMember(l,CheckFangEquipAndGoToGameWithRecNoMic);
		addMember(l,SetFairyEndStory);
		addMember(l,ResetTitleKiyakuOn);
		addMember(l,SetBackMode);
		addMember(l,OnBackButton);
		addMember(l,SetBackButton);
		addMember(l,SetActiveAnchorUI);
		addMember(l,OpenWebView);
		addMember(l,CloseWebView);
		addMember(l,CheckLoginBonusNow);
		addMember(l,CloseWebViewAndOpenDungeonSelect);
		addMember(l,CloseWebViewAndOpenEventSelect);
		addMember(l,OpenPresentBox);
		addMember(l,ClosePresentBox);
		addMember(l,StartCheckSpecialCutin);
		addMember(l,OpenTutorialConfirm);
		addMember(l,CloseTutorialConfirm);
		addMember(l,OpenTutorialPlacement);
		addMember(l,MakeTutorialEquipFang);
		addMember(l,MakeTutorialBoxFang);
		addMember(l,RestoreTutorialEquipFang);
		addMember(l,RestoreTutorialBoxFang);
		addMember(l,SetAutoEquipDuelFang);
		addMember(l,SetAutoEquipFang);
		// Methods and properties share the same tables. A function key here must not equal any
		// property string registered below, or the later registration would replace the earlier
		// one.
		addMember(l,PushHome);
		addMember(l,PushTrophy);
		addMember(l,OpenLobiChatByButton);
		addMember(l,OpenMissionButton);
		addMember(l,OpenTips);
		addMember(l,OpenLobiMovieByButton);
		addMember(l,OpenDraFanWebView);
		addMember(l,OnDebugPushed);
		addMember(l,OpenExchangeWebView);
		addMember(l,PlayEventGacha);
		addMember(l,PlayEventGachaMulti);
		addMember(l,ParseUrlScheme);
		addMember(l,GotoUrlScheme);
		addMember(l,OpenUrl);
		addMember(l,ExitFriendGachaAll);
		addMember(l,ExitFriendGachaRoom);
		addMember(l,StartOpenFriendTop);
		// PlayBgm and ResumeBgm are exposed independently, so Lua can call either one on its own.
		// Nothing in this registration ties one call to the other.
		addMember(l,PlayBgm);
		addMember(l,ResumeBgm);
		addMember(l,OnAchievement);
		addMember(l,OpenBuySoundtrack);
		addMember(l,OnPushButtonComm);
		addMember(l,CheckLoginBonusSheet);
		addMember(l,TutorialPrefabStart);
		addMember(l,TutorialPrefabClear);
		addMember(l,OpenAppReviewUrl);
		// SLua treats a trailing _s as the mark of a static function and drops it from the Lua
		// name. This wrapper is therefore reached in Lua as HomeManager.GetInstance on the type,
		// not through an object.
		addMember(l,GetInstance_s);
		// Property registrations start here: a Lua key string, a getter, a setter and an instance
		// flag. False files the entry as static on the type table. Because no setter is passed,
		// Lua can read PremiumTicketId but has no setter to write it through.
		addMember(l,"PremiumTicketId",get_PremiumTicketId,null,false);
		// Also static (flag false), but with both accessors. A script reads it with
		// HomeManager.Param and assigns it through set_Param.
		addMember(l,"Param",get_Param,set_Param,false);
		// From here on the flag is true, so each pair goes into the instance table. Lua reaches
		// these members through a HomeManager value, such as one returned to Lua, rather than
		// through the type table.
		addMember(l,"anchorUITop",get_anchorUITop,set_anchorUITop,true);
		addMember(l,"anchorUICenter",get_anchorUICenter,set_anchorUICenter,true);
		addMember(l,"anchorUIBottom",get_anchorUIBottom,set_anchorUIBottom,true);
		addMember(l,"panelDungeonSelect",get_panelDungeonSelect,set_panelDungeonSelect,true);
		addMember(l,"panelEventSelect",get_panelEventSelect,set_panelEventSelect,true);
		addMember(l,"panelTutorialSelect",get_panelTutorialSelect,set_panelTutorialSelect,true);
		addMember(l,"panelDifficultySelect",get_panelDifficultySelect,set_panelDifficultySelect,true);
		addMember(l,"panelShop",get_panelShop,set_panelShop,true);
		addMember(l,"panelOption",get_panelOption,set_panelOption,true);
		addMember(l,"panelGacha",get_panelGacha,set_panelGacha,true);
		addMember(l,"panelLoading",get_panelLoading,set_panelLoading,true);
		addMember(l,"panelInfoWeb",get_panelInfoWeb,set_panelInfoWeb,true);
		addMember(l,"panelMonsterMenu",get_panelMonsterMenu,set_panelMonsterMenu,true);
		addMember(l,"panelBeltDialog",get_panelBeltDialog,set_panelBeltDialog,true);
		addMember(l,"panelPresentBox",get_panelPresentBox,set_panelPresentBox,true);
		addMember(l,"panelHome",get_panelHome,set_panelHome,true);
		addMember(l,"panelMainBG",get_panelMainBG,set_panelMainBG,true);
		addMember(l,"panelBanner",get_panelBanner,set_panelBanner,true);
		addMember(l,"panelMoviePlacement",get_panelMoviePlacement,set_panelMoviePlacement,true);
		addMember(l,"buttonTutorialSelectBack",get_buttonTutorialSelectBack,set_buttonTutorialSelectBack,true);
		addMember(l,"windowBack",get_windowBack,set_windowBack,true);
		// The Lua key is the string argument, kept exactly as written, leading underscore
		// included. A script therefore writes obj._monsterManager, and that read is served by
		// get__monsterManager.
		addMember(l,"_monsterManager",get__monsterManager,set__monsterManager,true);
		addMember(l,"_shopManager",get__shopManager,set__shopManager,true);
		addMember(l,"DialogNormal",get_DialogNormal,set_DialogNormal,true);
		addMember(l,"DialogPremium",get_DialogPremium,set_DialogPremium,true);
		addMember(l,"DialogPremium10",get_DialogPremium10,set_DialogPremium10,true);
		addMember(l,"DialogLotsMaxOverError",get_DialogLotsMaxOverError,set_DialogLotsMaxOverError,true);
		addMember(l,"DialogLotsMaxError",get_DialogLotsMaxError,set_DialogLotsMaxError,true);
		addMember(l,"DialogFairy",get_DialogFairy,set_DialogFairy,true);
		addMember(l,"DialogHouseGrow",get_DialogHouseGrow,set_DialogHouseGrow,true);
		addMember(l,"DialogItemOver",get_DialogItemOver,set_DialogItemOver,true);
		addMember(l,"labelHouseGrow",get_labelHouseGrow,set_labelHouseGrow,true);
		addMember(l,"labelFairy",get_labelFairy,set_labelFairy,true);
		addMember(l,"optionInviteLabel",get_optionInviteLabel,set_optionInviteLabel,true);
		addMember(l,"optionUserNoLabel",get_optionUserNoLabel,set_optionUserNoLabel,true);
		addMember(l,"touchEffectCircle",get_touchEffectCircle,set_touchEffectCircle,true);
		addMember(l,"_effectRoot",get__effectRoot,set__effectRoot,true);
		addMember(l,"touchEffectParticleKira",get_touchEffectParticleKira,set_touchEffectParticleKira,true);
		addMember(l,"particleAppear",get_particleAppear,set_particleAppear,true);
		addMember(l,"goldNumber",get_goldNumber,set_goldNumber,true);
		addMember(l,"highGoldNumber",get_highGoldNumber,set_highGoldNumber,true);
		addMember(l,"emeraldNumber",get_emeraldNumber,set_emeraldNumber,true);
		addMember(l,"emeraldNumberDialogPremium",get_emeraldNumberDialogPremium,set_emeraldNumberDialogPremium,true);
		addMember(l,"gachaNumber",get_gachaNumber,set_gachaNumber,true);
		addMember(l,"spriteFang",get_spriteFang,set_spriteFang,true);
		addMember(l,"labelFang",get_labelFang,set_labelFang,true);
		addMember(l,"getFangDialog",get_getFangDialog,set_getFangDialog,true);
		addMember(l,"HouseObject",get_HouseObject,set_HouseObject,true);
		addMember(l,"maintenanceDialogManager",get_maintenanceDialogManager,set_maintenanceDialogManager,true);
		addMember(l,"accountLockDialogManager",get_accountLockDialogManager,set_accountLockDialogManager,true);
		addMember(l,"homeExpBar",get_homeExpBar,set_homeExpBar,true);
		addMember(l,"inviteDialogManager",get_inviteDialogManager,set_inviteDialogManager,true);
		addMember(l,"serialDialogManager",get_serialDialogManager,set_serialDialogManager,true);
		addMember(l,"informationManager",get_informationManager,set_informationManager,true);
		addMember(l,"buttonTutorialList",get_buttonTutorialList,set_buttonTutorialList,true);
		addMember(l,"filterTutorial",get_filterTutorial,set_filterTutorial,true);
		addMember(l,"buttonTutorial",get_buttonTutorial,set_buttonTutorial,true);
		addMember(l,"buttonDraFan",get_buttonDraFan,set_buttonDraFan,true);
		addMember(l,"buttonMovie",get_buttonMovie,set_buttonMovie,true);
		addMember(l,"objComminuty",get_objComminuty,set_objComminuty,true);
		addMember(l,"labelHouseLv",get_labelHouseLv,set_labelHouseLv,true);
		addMember(l,"staminaBar",get_staminaBar,set_staminaBar,true);
		addMember(l,"dialogHomeLevelUp",get_dialogHomeLevelUp,set_dialogHomeLevelUp,true);
		addMember(l,"labelPriceLevelUp",get_labelPriceLevelUp,set_labelPriceLevelUp,true);
		addMember(l,"spriteHeader",get_spriteHeader,set_spriteHeader,true);
		addMember(l,"spriteHeaderLabel",get_spriteHeaderLabel,set_spriteHeaderLabel,true);
		addMember(l,"spriteHeaderLabel2",get_spriteHeaderLabel2,set_spriteHeaderLabel2,true);
		addMember(l,"labelGuide",get_labelGuide,set_labelGuide,true);
		addMember(l,"panelResultDialog",get_panelResultDialog,set_panelResultDialog,true);
		addMember(l,"labelResultHeader",get_labelResultHeader,set_labelResultHeader,true);
		addMember(l,"labelResultBody",get_labelResultBody,set_labelResultBody,true);
		addMember(l,"homeLevelDialog",get_homeLevelDialog,set_homeLevelDialog,true);
		addMember(l,"trophyDialog",get_trophyDialog,set_trophyDialog,true);
		addMember(l,"missionLabel",get_missionLabel,set_missionLabel,true);
		addMember(l,"webView",get_webView,set_webView,true);
		addMember(l,"loadingObject",get_loadingObject,set_loadingObject,true);
		addMember(l,"changeScene",get_changeScene,set_changeScene,true);
		addMember(l,"objTutorial",get_objTutorial,set_objTutorial,true);
		addMember(l,"lsManager",get_lsManager,set_lsManager,true);
		addMember(l,"autoPilot",get_autoPilot,set_autoPilot,true);
		addMember(l,"objOptionSerialCodeButton",get_objOptionSerialCodeButton,set_objOptionSerialCodeButton,true);
		// The key string is used exactly as spelled. A script must write PvpGuages letter for
		// letter to reach get_PvpGuages and set_PvpGuages.
		addMember(l,"PvpGuages",get_PvpGuages,set_PvpGuages,true);
		addMember(l,"PvpCpRestTime",get_PvpCpRestTime,set_PvpCpRestTime,true);
		addMember(l,"PvpPlateSprite",get_PvpPlateSprite,set_PvpPlateSprite,true);
		addMember(l,"PvpDuelButtonSprite",get_PvpDuelButtonSprite,set_PvpDuelButtonSprite,true);
		addMember(l,"_eventManager",get__eventManager,set__eventManager,true);
		// The Lua name comes only from the string, not from the accessor names. For example,
		// reading obj.is_disp_login_bonus in Lua invokes get_is_disp_login_bonus, and assigning to
		// it invokes set_is_disp_login_bonus.
		addMember(l,"is_disp_login_bonus",get_is_disp_login_bonus,set_is_disp_login_bonus,true);
		addMember(l,"is_tutorial_end_now",get_is_tutorial_end_now,set_is_tutorial_end_now,true);
		addMember(l,"is_disp_tips_dialog",get_is_disp_tips_dialog,set_is_disp_tips_dialog,true);
		addMember(l,"isDispDungeonStory",get_isDispDungeonStory,set_isDispDungeonStory,true);
		addMember(l,"labelRenzoku",get_labelRenzoku,set_labelRenzoku,true);
		addMember(l,"labelRenzokuUroko",get_labelRenzokuUroko,set_labelRenzokuUroko,true);
		addMember(l,"dialogBuyTicketList",get_dialogBuyTicketList,set_dialogBuyTicketList,true);
		addMember(l,"effectLevelUpPrefab",get_effectLevelUpPrefab,set_effectLevelUpPrefab,true);
		addMember(l,"_panelRoot",get__panelRoot,set__panelRoot,true);
		addMember(l,"_noEmeraldDialog",get__noEmeraldDialog,set__noEmeraldDialog,true);
		addMember(l,"_noScaleDialog",get__noScaleDialog,set__noScaleDialog,true);
		addMember(l,"_noStaminaDialog",get__noStaminaDialog,set__noStaminaDialog,true);
		addMember(l,"_noStaminaMaxDialog",get__noStaminaMaxDialog,set__noStaminaMaxDialog,true);
		addMember(l,"_recoverStaminaDialog",get__recoverStaminaDialog,set__recoverStaminaDialog,true);
		addMember(l,"_staminaRecoveryDialog",get__staminaRecoveryDialog,set__staminaRecoveryDialog,true);
		// Each property here takes its own pair of accessor functions. Adding a member means
		// writing both a get_ and a set_ wrapper, or passing null for the setter to make it
		// read-only, as with PremiumTicketId.
		addMember(l,"now_friend_gacha_play",get_now_friend_gacha_play,set_now_friend_gacha_play,true);
		addMember(l,"friendRoom",get_friendRoom,set_friendRoom,true);
		addMember(l,"friendGachaFangs",get_friendGachaFangs,set_friendGachaFangs,true);
		addMember(l,"friendGachaFangsIndex",get_friendGachaFangsIndex,set_friendGachaFangsIndex,true);
		addMember(l,"DialogMonsterDetail",get_DialogMonsterDetail,set_DialogMonsterDetail,true);
		addMember(l,"DialogGacha10Result",get_DialogGacha10Result,set_DialogGacha10Result,true);
		addMember(l,"_mergeObj",get__mergeObj,set__mergeObj,true);
		addMember(l,"_particleFangAppear",get__particleFangAppear,set__particleFangAppear,true);
		addMember(l,"_particleGachaAppear",get__particleGachaAppear,set__particleGachaAppear,true);
		addMember(l,"fairyDialog",get_fairyDialog,set_fairyDialog,true);
		addMember(l,"tipsDialog",get_tipsDialog,set_tipsDialog,true);
		addMember(l,"buttonPresent",get_buttonPresent,set_buttonPresent,true);
		addMember(l,"labelPresent",get_labelPresent,set_labelPresent,true);
		addMember(l,"houseManager",get_houseManager,set_houseManager,true);
		addMember(l,"dialogNoEquip",get_dialogNoEquip,set_dialogNoEquip,true);
		addMember(l,"dialogEquipCostOver",get_dialogEquipCostOver,set_dialogEquipCostOver,true);
		addMember(l,"DialogAcceptRec",get_DialogAcceptRec,set_DialogAcceptRec,true);
		addMember(l,"dialogUseCamera",get_dialogUseCamera,set_dialogUseCamera,true);
		addMember(l,"buttonBack",get_buttonBack,set_buttonBack,true);
		// buttonBack and IsButtonBack differ in spelling and case, so they are separate keys. Keys
		// collide only when the two strings are identical.
		addMember(l,"IsButtonBack",get_IsButtonBack,set_IsButtonBack,true);
		addMember(l,"DialogTutorialConfirmFirst",get_DialogTutorialConfirmFirst,set_DialogTutorialConfirmFirst,true);
		addMember(l,"DialogTutorialConfirm",get_DialogTutorialConfirm,set_DialogTutorialConfirm,true);
		addMember(l,"DialogTutorialForce",get_DialogTutorialForce,set_DialogTutorialForce,true);
		addMember(l,"DialogTutorialForceFinal",get_DialogTutorialForceFinal,set_DialogTutorialForceFinal,true);
		addMember(l,"dialogGetEmerald",get_dialogGetEmerald,set_dialogGetEmerald,true);
		addMember(l,"friendRoomListDialog",get_friendRoomListDialog,set_friendRoomListDialog,true);
		addMember(l,"friendRoomDialog",get_friendRoomDialog,set_friendRoomDialog,true);
		// Has to come last, because it consumes the tables that getTypeTable pushed. constructor
		// is stored as what Lua calls to build an object, and typeof(HomeManager) binds the
		// metatable to that C# type. Naming MonoSingleton<HomeManager> as the parent lets lookups
		// that miss here fall through to members registered for that base type.
		createTypeMetatable(l,constructor,typeof(HomeManager),typeof(MonoSingleton<HomeManager>));
	}
}
