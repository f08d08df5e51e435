/*
 * Registers SLua wrapper classes for game managers, user and PVP data, RogueLib types, prefs, and
 * a few system types. Each wrapper's reg call is made on the Lua state pointer passed to Bind, one
 * after another in the listed order. Adding a new wrapper means adding its reg call here. The
 * LuaBinder attribute marks the class so that SLua finds it and invokes Bind during startup.
 */
using System;
namespace SLua
{
	using System;
	using Lua = SLua.LuaVar;

	/// <summary>
	/// SLua uses the attribute's integer to order this binder among the other binder classes it
	/// runs.
	/// </summary>
	[LuaBinder(3)]
	public class BindCustom
	{
		/// <summary>
		/// `l` is the native Lua state. Each reg call installs one wrapper's members into that
		/// state, so Bind must run before scripts use these types.
		/// </summary>
		public static void Bind(IntPtr l) {
			Lua_DialogManagerOption.reg(l);
			Lua_DialogManager.reg(l);
			Lua_CommonDialog.reg(l);
			Lua_MoviePlayerManager.reg(l);
			Lua_ScriptMachine.reg(l);
			Lua_ScriptMachine_Subscriber.reg(l);
			Lua_QuestTemplate.reg(l);
			Lua_QuestStatus.reg(l);
			Lua_Quest.reg(l);
			Lua_UserStatTemplate.reg(l);
			Lua_UserStat.reg(l);
			Lua_LoginSheet.reg(l);
			Lua_LoginBonus.reg(l);
			Lua_LoginBonusResult.reg(l);
			Lua_UserData.reg(l);
			Lua_UserData_SettingsData.reg(l);
			Lua_UserData_Present.reg(l);
			Lua_UserData_PresentAction.reg(l);
			Lua_UserData_PresentStackItem.reg(l);
			Lua_UserData_PresentFang.reg(l);
			Lua_UserData_PresentCommand.reg(l);
			Lua_UserData_PresentCommandResult.reg(l);
			Lua_UserData_EventInfo.reg(l);
			Lua_UserData_EventArea.reg(l);
			Lua_UserData_EventDungeon.reg(l);
			Lua_UserData_Banner.reg(l);
			Lua_UserData_InviteInfoData.reg(l);
			Lua_UserData_HelheimData.reg(l);
			Lua_UserData_TrophyData.reg(l);
			Lua_UserData_TimeTable.reg(l);
			Lua_UserData_StackItemTemplate.reg(l);
			Lua_UserData_StackItem.reg(l);
			Lua_UserData_Mission.reg(l);
			Lua_UserData_PackItem.reg(l);
			Lua_UserData_FriendStatInfo.reg(l);
			Lua_UserData_EmeraldShopItem.reg(l);
			Lua_UserData_QuestSummaryClass.reg(l);
			Lua_UserPvp.reg(l);
			Lua_PvpHistory.reg(l);
			Lua_PvpLeague.reg(l);
			Lua_PvpLeagueRanking.reg(l);
			Lua_PvpGrade.reg(l);
			Lua_PvpUnificationRule.reg(l);
			Lua_WindowManager.reg(l);
			Lua_TitleManager.reg(l);
			Lua_DialogLoginBonusManager.reg(l);
			Lua_DungeonButtonEventManager.reg(l);
			Lua_DungeonButtonManager.reg(l);
			Lua_HomeManager.reg(l);
			Lua_MonsterDetailManager.reg(l);
			Lua_MonsterManager.reg(l);
			Lua_PvpReadyManager.reg(l);
			Lua_PvpReplayManager.reg(l);
			Lua_SpecialCutinOption.reg(l);
			Lua_SpecialCutin.reg(l);
			Lua_GameEffectCreator.reg(l);
			Lua_GameManager.reg(l);
			Lua_ResultManager.reg(l);
			Lua_Util.reg(l);
			Lua_DialogPvpEventsManager.reg(l);
			Lua_DialogRewardManager.reg(l);
			Lua_RogueLib_COMMAND_ACTION.reg(l);
			Lua_RogueLib_COMMAND_Helper.reg(l);
			Lua_RogueLib_EnemyDecisionData.reg(l);
			Lua_RogueLib_Calculation.reg(l);
			Lua_RogueLib_CharacterType.reg(l);
			Lua_RogueLib_DIRECTION.reg(l);
			Lua_RogueLib_DirectionHelper.reg(l);
			Lua_RogueLib_DIRECTIONExtension.reg(l);
			Lua_RogueLib_POINT.reg(l);
			Lua_RogueLib_POINTINT.reg(l);
			Lua_RogueLib_POINTSTRING.reg(l);
			Lua_RogueLib_POINTHelper.reg(l);
			Lua_RogueLib_RECT.reg(l);
			Lua_RogueLib_MAP_CONST.reg(l);
			Lua_RogueLib_PathFinder.reg(l);
			Lua_RogueLib_RogueDataManager.reg(l);
			Lua_RogueLib_RogueEngine.reg(l);
			Lua_RogueLib_SpecialScope_TargetType.reg(l);
			Lua_RogueLib_SpecialScope_ScopeType.reg(l);
			Lua_RogueLib_Special.reg(l);
			Lua_RogueLib_SpecialUtil.reg(l);
			Lua_SoundManager.reg(l);
			Lua_StringManager.reg(l);
			Lua_Configure.reg(l);
			Lua_PellevoLib_CS_SystemPrefs.reg(l);
			Lua_PellevoLib_CS_DataPrefs.reg(l);
			Lua_PellevoLib_CS_PlayerPrefs.reg(l);
			Lua_WebApiManager.reg(l);
			// The closed generic types List<int> and Dictionary<int, string> need their own
			// wrappers, registered here under flattened names.
			Lua_System_Collections_Generic_List_1_int.reg(l);
			Lua_System_Collections_Generic_Dictionary_2_int_string.reg(l);
			Lua_System_String.reg(l);
		}
	}
}
