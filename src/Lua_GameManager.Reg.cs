/*
 * Exposes the GameManager component to Lua scripts through SLua by building one Lua type table for
 * it. reg opens the table, adds each bound C# wrapper function under its Lua name, then adds named
 * fields as getter/setter pairs, and finally seals the table as a metatable tied to GameManager
 * and its MonoSingleton<GameManager> base. The wrappers and accessors it references run against
 * GameManager whenever a script calls or indexes it. Registration only installs table entries and
 * changes no game state by itself.
 */
using System;
using SLua;
using LuaInterface;
using UnityEngine;

public partial class Lua_GameManager : LuaObject
{
	/// <summary>
	/// Must run once per Lua state before any script refers to GameManager. Every addMember between
	/// getTypeTable and createTypeMetatable works on the tables that getTypeTable leaves on the Lua
	/// stack, so new members belong between those two calls and the opening and closing calls must
	/// keep their places.
	/// </summary>
	static public void reg(IntPtr l)
	{
		// Starts the type table under the Lua-visible name "GameManager". Scripts find these
		// bindings by this string, so renaming it breaks every script lookup while the C# side
		// still compiles.
		getTypeTable(l, "GameManager");
		// These nine entries pass the method group directly and rely on C#'s implicit conversion
		// to LuaCSFunction. They reach the same addMember overload as the explicit new
		// LuaCSFunction(...) form used below, so the two styles behave the same. No name string is
		// passed, so the Lua name comes from the wrapper method's own name, and renaming a wrapper
		// changes what scripts must call.
		addMember(l, GetEnemyObjectArray);
		addMember(l, updateMapDirect);
		addMember(l, updateDirectPlayer);
		addMember(l, updateMap);
		addMember(l, UpdateMapPlayer);
		addMember(l, UpdateBraveCursor);
		addMember(l, HideBraveCursor);
		addMember(l, UpdateEnemyStatusIcon);
		addMember(l, UpdateEnemyPosition);
		// Every wrapper registered this way must match the LuaCSFunction signature: it takes the
		// Lua state pointer and returns how many values it left on the stack as results for the
		// Lua caller.
		addMember(l, new LuaCSFunction(UpdateEnemy));
		addMember(l, new LuaCSFunction(updateItemTrap));
		addMember(l, new LuaCSFunction(updateTrap));
		addMember(l, new LuaCSFunction(floorReset));
		addMember(l, new LuaCSFunction(floorResetP));
		addMember(l, new LuaCSFunction(DestroyStoryChild));
		addMember(l, new LuaCSFunction(viewmode));
		addMember(l, new LuaCSFunction(viewmodeP));
		addMember(l, new LuaCSFunction(soundmute));
		addMember(l, new LuaCSFunction(pickup));
		addMember(l, new LuaCSFunction(gameReset));
		addMember(l, new LuaCSFunction(gameContinue));
		addMember(l, new LuaCSFunction(eventReady));
		addMember(l, new LuaCSFunction(makeMarkerObject));
		addMember(l, new LuaCSFunction(StairDown));
		addMember(l, new LuaCSFunction(StairReset));
		addMember(l, new LuaCSFunction(FallDown));
		addMember(l, new LuaCSFunction(StairDownDirect));
		addMember(l, new LuaCSFunction(RestartGame));
		addMember(l, new LuaCSFunction(IsGameOver));
		addMember(l, new LuaCSFunction(OpenDialogBring));
		addMember(l, new LuaCSFunction(makeEffectPickup));
		addMember(l, new LuaCSFunction(makeEffectPickupGold));
		addMember(l, new LuaCSFunction(makeEffectPickupGold2));
		addMember(l, new LuaCSFunction(makeEffectFadeOut));
		addMember(l, new LuaCSFunction(NextMessage));
		addMember(l, new LuaCSFunction(MessageWait));
		addMember(l, new LuaCSFunction(SetLightMapMove));
		addMember(l, new LuaCSFunction(ShowAllEnemys));
		addMember(l, new LuaCSFunction(ShowEnemy));
		addMember(l, new LuaCSFunction(EndMapMove));
		addMember(l, new LuaCSFunction(GoBackHome));
		addMember(l, new LuaCSFunction(GoToHome));
		addMember(l, new LuaCSFunction(Retire));
		addMember(l, new LuaCSFunction(SaveData));
		addMember(l, new LuaCSFunction(SetFairyEnd));
		addMember(l, new LuaCSFunction(OpenItemDetailDialog));
		addMember(l, new LuaCSFunction(UpdateStatusAll));
		addMember(l, new LuaCSFunction(UpdateStatusNow));
		addMember(l, new LuaCSFunction(UpdateStatus));
		addMember(l, new LuaCSFunction(SetMapMode));
		addMember(l, new LuaCSFunction(OpenShopPage));
		addMember(l, new LuaCSFunction(CloseShopPage));
		addMember(l, new LuaCSFunction(UpdateStatusParam));
		addMember(l, new LuaCSFunction(ExitApplication));
		// OnApplicationPause is a Unity lifecycle message name. Registering it here also makes it
		// callable from Lua as an ordinary function, in addition to Unity invoking it.
		addMember(l, new LuaCSFunction(OnApplicationPause));
		addMember(l, new LuaCSFunction(adjustCritical));
		addMember(l, new LuaCSFunction(PlusGold));
		addMember(l, new LuaCSFunction(OpenActiveSkillWindow));
		addMember(l, new LuaCSFunction(IsCheckDemo));
		addMember(l, new LuaCSFunction(UseMonsterSkill));
		addMember(l, new LuaCSFunction(OpenFangMenu));
		addMember(l, new LuaCSFunction(AddMessage));
		addMember(l, new LuaCSFunction(ChargeSkill));
		addMember(l, new LuaCSFunction(ChargeSkillTwoMinus));
		addMember(l, new LuaCSFunction(ClearBurstPoint));
		addMember(l, new LuaCSFunction(MaxChargeBurstPoint));
		addMember(l, new LuaCSFunction(PrepareTutorial));
		addMember(l, new LuaCSFunction(NextUpload));
		addMember(l, new LuaCSFunction(OpenLogWindow));
		addMember(l, new LuaCSFunction(ExecuteSkill));
		addMember(l, new LuaCSFunction(OpenItemMenu));
		addMember(l, new LuaCSFunction(UpdateFootOnButton));
		addMember(l, new LuaCSFunction(OnActionAutoPlay));
		addMember(l, new LuaCSFunction(SetAutoPlay));
		addMember(l, new LuaCSFunction(StopAutoPlay));
		addMember(l, new LuaCSFunction(SetAutoAttack));
		addMember(l, new LuaCSFunction(GetMapData));
		addMember(l, new LuaCSFunction(GetMapDataEnemyNo));
		addMember(l, new LuaCSFunction(GetMapDataAttackBitByPlayer));
		addMember(l, new LuaCSFunction(GetFindPathAvoidTrap));
		addMember(l, new LuaCSFunction(GetLiveEnemys));
		addMember(l, new LuaCSFunction(GetInRoomItems));
		addMember(l, new LuaCSFunction(GetInRoomGoals));
		addMember(l, new LuaCSFunction(GetInRoomEvents));
		addMember(l, new LuaCSFunction(GetInRoomNewDoors));
		addMember(l, new LuaCSFunction(GetInRoomNewDoorsByDoneDoors));
		addMember(l, new LuaCSFunction(IsFullItem));
		addMember(l, new LuaCSFunction(IsStackItem));
		addMember(l, new LuaCSFunction(GetItemFittingType));
		addMember(l, new LuaCSFunction(GetSlotNoChangeStackItem));
		addMember(l, new LuaCSFunction(IsAutoStackItem));
		addMember(l, new LuaCSFunction(IsAutoUseSkill));
		addMember(l, new LuaCSFunction(GetAutoUseSkillFangNo));
		addMember(l, new LuaCSFunction(PushAttack));
		addMember(l, new LuaCSFunction(CheckAndPushAutoAisleButton));
		addMember(l, new LuaCSFunction(PushDestPosition));
		addMember(l, new LuaCSFunction(PushDestPosition2));
		addMember(l, new LuaCSFunction(PopDestPosition));
		addMember(l, new LuaCSFunction(PeekDestPosition));
		addMember(l, new LuaCSFunction(PushChoicePosition));
		addMember(l, new LuaCSFunction(PushChoicePosition2));
		addMember(l, new LuaCSFunction(PopChoicePosition));
		addMember(l, new LuaCSFunction(PeekChoicePosition));
		addMember(l, new LuaCSFunction(PushGoneDoors));
		addMember(l, new LuaCSFunction(PushDoneDoors));
		addMember(l, new LuaCSFunction(SetNewRoomDoors));
		addMember(l, new LuaCSFunction(ActionAutoPlay));
		addMember(l, new LuaCSFunction(OnAutoButton));
		addMember(l, new LuaCSFunction(DisableAuto));
		addMember(l, new LuaCSFunction(TutorialPrefabStart));
		addMember(l, new LuaCSFunction(TutorialPrefabClear));
		// The three names ending in _s follow SLua's convention for static members. addMember
		// strips the suffix and stores them on the type's static side, so scripts call
		// GameManager.GetInstance, GameManager.StepWalkableAuto and
		// GameManager.StepWalkableAvoidTrap on the type rather than on an instance.
		addMember(l, new LuaCSFunction(GetInstance_s));
		addMember(l, new LuaCSFunction(StepWalkableAuto_s));
		addMember(l, new LuaCSFunction(StepWalkableAvoidTrap_s));
		// From here on, each field or property is bound by an explicit Lua name with a getter and
		// a setter. The final true marks it as an instance member, so scripts reach it on a
		// GameManager object rather than on the type table.
		addMember(l, "statusLabel", get_statusLabel, set_statusLabel, true);
		addMember(l, "_floorMapObject", get__floorMapObject, set__floorMapObject, true);
		addMember(l, "_mapRoot", get__mapRoot, set__mapRoot, true);
		addMember(l, "_floorMapBGObject", get__floorMapBGObject, set__floorMapBGObject, true);
		addMember(l, "darkMapManager", get_darkMapManager, set_darkMapManager, true);
		addMember(l, "mapName", get_mapName, set_mapName, true);
		addMember(l, "_fadeoutObject", get__fadeoutObject, set__fadeoutObject, true);
		addMember(l, "_fadeoutPanel", get__fadeoutPanel, set__fadeoutPanel, true);
		addMember(l, "_loadingObject", get__loadingObject, set__loadingObject, true);
		addMember(l, "messageWindow", get_messageWindow, set_messageWindow, true);
		addMember(l, "messageLogWindow", get_messageLogWindow, set_messageLogWindow, true);
		addMember(l, "_effectRoot", get__effectRoot, set__effectRoot, true);
		addMember(l, "_UIEffectRoot", get__UIEffectRoot, set__UIEffectRoot, true);
		addMember(l, "_mapEffectRoot", get__mapEffectRoot, set__mapEffectRoot, true);
		addMember(l, "effectPickup", get_effectPickup, set_effectPickup, true);
		addMember(l, "effectFadeOut", get_effectFadeOut, set_effectFadeOut, true);
		addMember(l, "_uiController", get__uiController, set__uiController, true);
		addMember(l, "stairGuide", get_stairGuide, set_stairGuide, true);
		addMember(l, "_playerSprite", get__playerSprite, set__playerSprite, true);
		addMember(l, "_playerManager", get__playerManager, set__playerManager, true);
		// Flags such as isWarp and inRoomNo have setters, so a script can change this GameManager
		// state directly without going through any of the functions registered above.
		addMember(l, "isWarp", get_isWarp, set_isWarp, true);
		addMember(l, "inRoomNo", get_inRoomNo, set_inRoomNo, true);
		addMember(l, "_enemyPrefab", get__enemyPrefab, set__enemyPrefab, true);
		addMember(l, "enemyObjectArray", get_enemyObjectArray, set_enemyObjectArray, true);
		addMember(l, "_itemPrefab", get__itemPrefab, set__itemPrefab, true);
		addMember(l, "_trapPrefab", get__trapPrefab, set__trapPrefab, true);
		addMember(l, "_effectHelheimPrefab", get__effectHelheimPrefab, set__effectHelheimPrefab, true);
		addMember(l, "_eventPrefab", get__eventPrefab, set__eventPrefab, true);
		addMember(l, "miniMapManager", get_miniMapManager, set_miniMapManager, true);
		addMember(l, "labelStatus", get_labelStatus, set_labelStatus, true);
		addMember(l, "_dialogStair", get__dialogStair, set__dialogStair, true);
		addMember(l, "_dialogGameOver", get__dialogGameOver, set__dialogGameOver, true);
		addMember(l, "_dialogPickupFang", get__dialogPickupFang, set__dialogPickupFang, true);
		addMember(l, "_dialogFangList", get__dialogFangList, set__dialogFangList, true);
		addMember(l, "_dialogDespair", get__dialogDespair, set__dialogDespair, true);
		addMember(l, "labelMaxHP", get_labelMaxHP, set_labelMaxHP, true);
		addMember(l, "labelAttack", get_labelAttack, set_labelAttack, true);
		addMember(l, "labelDefense", get_labelDefense, set_labelDefense, true);
		addMember(l, "isCriticalDamage", get_isCriticalDamage, set_isCriticalDamage, true);
		addMember(l, "isMove", get_isMove, set_isMove, true);
		addMember(l, "_itemManager", get__itemManager, set__itemManager, true);
		addMember(l, "logBuffer", get_logBuffer, set_logBuffer, true);
		addMember(l, "viewCommandList", get_viewCommandList, set_viewCommandList, true);
		addMember(l, "isNeedLoadData", get_isNeedLoadData, set_isNeedLoadData, true);
		addMember(l, "mainTimerLabel", get_mainTimerLabel, set_mainTimerLabel, true);
		addMember(l, "labelArrow", get_labelArrow, set_labelArrow, true);
		addMember(l, "labelItem", get_labelItem, set_labelItem, true);
		addMember(l, "dungeonNo", get_dungeonNo, set_dungeonNo, true);
		addMember(l, "stageNo", get_stageNo, set_stageNo, true);
		addMember(l, "currentDungeonId", get_currentDungeonId, set_currentDungeonId, true);
		addMember(l, "_markerPrefab", get__markerPrefab, set__markerPrefab, true);
		addMember(l, "_goldNumber", get__goldNumber, set__goldNumber, true);
		addMember(l, "_hpGaugeController", get__hpGaugeController, set__hpGaugeController, true);
		addMember(l, "_bosshpGaugeController", get__bosshpGaugeController, set__bosshpGaugeController, true);
		addMember(l, "panelGame", get_panelGame, set_panelGame, true);
		addMember(l, "loadingBackWhite", get_loadingBackWhite, set_loadingBackWhite, true);
		addMember(l, "isDemo", get_isDemo, set_isDemo, true);
		// MC_WIDTH and MC_HEIGHT are registered with setters as well, so Lua can overwrite them at
		// run time like any other field here.
		addMember(l, "MC_WIDTH", get_MC_WIDTH, set_MC_WIDTH, true);
		addMember(l, "MC_HEIGHT", get_MC_HEIGHT, set_MC_HEIGHT, true);
		addMember(l, "m_effectCreator", get_m_effectCreator, set_m_effectCreator, true);
		addMember(l, "dialogActiveSKill", get_dialogActiveSKill, set_dialogActiveSKill, true);
		addMember(l, "labelRestTurn", get_labelRestTurn, set_labelRestTurn, true);
		addMember(l, "gearRestTurn", get_gearRestTurn, set_gearRestTurn, true);
		addMember(l, "medalManager", get_medalManager, set_medalManager, true);
		addMember(l, "changeScene", get_changeScene, set_changeScene, true);
		addMember(l, "progressNumber", get_progressNumber, set_progressNumber, true);
		addMember(l, "IsHelHeim", get_IsHelHeim, set_IsHelHeim, true);
		addMember(l, "IsLobi", get_IsLobi, set_IsLobi, true);
		addMember(l, "IsUnity", get_IsUnity, set_IsUnity, true);
		addMember(l, "objLobiRec", get_objLobiRec, set_objLobiRec, true);
		addMember(l, "buttonLogView", get_buttonLogView, set_buttonLogView, true);
		addMember(l, "footonButton", get_footonButton, set_footonButton, true);
		// waitFromLuaCoroutine, IsRunMainLoopFlag, IsAutoPlayFlag and autoPlayMode are writable
		// from Lua. A script may therefore change these control values between calls, not only
		// through the registered functions.
		addMember(l, "waitFromLuaCoroutine", get_waitFromLuaCoroutine, set_waitFromLuaCoroutine, true);
		addMember(l, "IsRunMainLoopFlag", get_IsRunMainLoopFlag, set_IsRunMainLoopFlag, true);
		addMember(l, "IsAutoPlayFlag", get_IsAutoPlayFlag, set_IsAutoPlayFlag, true);
		addMember(l, "autoPlayMode", get_autoPlayMode, set_autoPlayMode, true);
		addMember(l, "objAutoPlayDisp", get_objAutoPlayDisp, set_objAutoPlayDisp, true);
		addMember(l, "objAutoPlayFilter", get_objAutoPlayFilter, set_objAutoPlayFilter, true);
		addMember(l, "buttonAuto", get_buttonAuto, set_buttonAuto, true);
		addMember(l, "buttonFairyGuide", get_buttonFairyGuide, set_buttonFairyGuide, true);
		addMember(l, "buttonFootOn", get_buttonFootOn, set_buttonFootOn, true);
		addMember(l, "errorMessageObject", get_errorMessageObject, set_errorMessageObject, true);
		// Lua names must stay unique within this table. Two entries with the same string write the
		// same key, and the later registration silently replaces the earlier one.
		addMember(l, "debug_enemyAssetCounterData_assetCount", get_debug_enemyAssetCounterData_assetCount, set_debug_enemyAssetCounterData_assetCount, true);
		addMember(l, "debug_enemyAssetCounterData_enemyList", get_debug_enemyAssetCounterData_enemyList, set_debug_enemyAssetCounterData_enemyList, true);
		addMember(l, "IsPVPReady", get_IsPVPReady, set_IsPVPReady, true);
		addMember(l, "IsPVPDemoReady", get_IsPVPDemoReady, set_IsPVPDemoReady, true);
		addMember(l, "topUIPanel", get_topUIPanel, set_topUIPanel, true);
		addMember(l, "leftUIPanel", get_leftUIPanel, set_leftUIPanel, true);
		addMember(l, "is_not_clear_autobutton", get_is_not_clear_autobutton, set_is_not_clear_autobutton, true);
		addMember(l, "storyManager", get_storyManager, set_storyManager, true);
		addMember(l, "spriteBag", get_spriteBag, set_spriteBag, true);
		addMember(l, "particleGetGold", get_particleGetGold, set_particleGetGold, true);
		addMember(l, "_effectUIRoot", get__effectUIRoot, set__effectUIRoot, true);
		addMember(l, "fairyDialog", get_fairyDialog, set_fairyDialog, true);
		addMember(l, "tipsDialog", get_tipsDialog, set_tipsDialog, true);
		addMember(l, "labelGold", get_labelGold, set_labelGold, true);
		addMember(l, "labelFang", get_labelFang, set_labelFang, true);
		addMember(l, "_statusManager", get__statusManager, set__statusManager, true);
		addMember(l, "DialogShop", get_DialogShop, set_DialogShop, true);
		addMember(l, "spriteMessageWindow", get_spriteMessageWindow, set_spriteMessageWindow, true);
		addMember(l, "useSkillFangNo", get_useSkillFangNo, set_useSkillFangNo, true);
		addMember(l, "useSkillElement", get_useSkillElement, set_useSkillElement, true);
		// The door and point lists are exposed as whole objects. Their setters let a script
		// replace an entire list at once.
		addMember(l, "listGoneDoors", get_listGoneDoors, set_listGoneDoors, true);
		addMember(l, "listDoneDoors", get_listDoneDoors, set_listDoneDoors, true);
		addMember(l, "listSelectPoint", get_listSelectPoint, set_listSelectPoint, true);
		addMember(l, "listChoicePoint", get_listChoicePoint, set_listChoicePoint, true);
		addMember(l, "IsGameAutoPlayConfigEnemy", get_IsGameAutoPlayConfigEnemy, set_IsGameAutoPlayConfigEnemy, true);
		addMember(l, "IsGameAutoPlayConfigItem", get_IsGameAutoPlayConfigItem, set_IsGameAutoPlayConfigItem, true);
		// Passing null as the setter registers isRetired and IsDispMap as read-only. Scripts can
		// read them, but an assignment from Lua has no setter to reach.
		addMember(l, "isRetired", get_isRetired, null, true);
		addMember(l, "IsDispMap", get_IsDispMap, null, true);
		// Seals the table and must stay the last call, after every addMember. The constructor
		// wrapper serves scripts that create a GameManager from Lua, and typeof(GameManager) ties
		// the metatable to the C# type so pushed instances find these members.
		// typeof(MonoSingleton<GameManager>) names the base type, so lookups that miss here
		// continue into that base's bindings.
		createTypeMetatable(l, constructor, typeof(GameManager), typeof(MonoSingleton<GameManager>));
	}
}
