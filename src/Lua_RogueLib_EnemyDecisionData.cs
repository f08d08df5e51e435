/*
 * Gives Lua scripts a RogueLib.EnemyDecisionData object with a parameterless constructor, four
 * methods and twenty-two members that can be read and, for most of them, assigned. Every instance
 * wrapper first takes the object from position 1 with checkSelf, so scripts use the colon call
 * form and any further arguments start at position 2. Getters push one value, and setters read the
 * new value from position 2 and push none. The two direction members travel as integers through
 * checkEnum and pushEnum. isBootSkill has no setter, so Lua can read it but not assign it.
 */
using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds RogueLib.EnemyDecisionData to Lua: what an enemy saw this turn and the skill it chose.
/// </summary>
public class Lua_RogueLib_EnemyDecisionData : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData o;
			o=new RogueLib.EnemyDecisionData();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CancelBootSkill(IntPtr l) {
		try {
			// checkSelf expects the instance at position 1, so scripts call this as
			// data:CancelBootSkill(flag), and the flag is then read from position 2.
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			bool a1;
			// The flag is read as a bool and passed straight to CancelBootSkill, and nothing is
			// returned to Lua.
			checkType(l,2,out a1);
			self.CancelBootSkill(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GatherInformation(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			RogueLib.EnemyClass a1;
			// Two objects follow self in a fixed order: the EnemyClass at position 2 and the
			// CharacterData at position 3.
			checkType(l,2,out a1);
			RogueLib.CharacterData a2;
			checkType(l,3,out a2);
			// GatherInformation returns nothing to Lua, so the wrapper pushes no results.
			self.GatherInformation(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetOption(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			string a1;
			// The option string at position 2 is handed to SetOption unchanged.
			checkType(l,2,out a1);
			self.SetOption(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ToString(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			var ret=self.ToString();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_directionAttackDirect(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			// The enum goes out as its integer value, which scripts compare with the
			// RogueLib.DIRECTION constants.
			pushEnum(l,(int)self.directionAttackDirect);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_directionAttackDirect(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			RogueLib.DIRECTION v;
			// checkEnum turns the Lua integer at position 2 back into DIRECTION before it is
			// stored.
			checkEnum(l,2,out v);
			self.directionAttackDirect=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_directionAttackSkill(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			// The second direction member is pushed the same way, as an integer.
			pushEnum(l,(int)self.directionAttackSkill);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_directionAttackSkill(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			RogueLib.DIRECTION v;
			// This setter uses the same integer-to-enum conversion as set_directionAttackDirect.
			checkEnum(l,2,out v);
			self.directionAttackSkill=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_bootSkillCommand(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			// bootSkillCommand, bootSkillSound and bootSkillName are strings, so the getters push
			// Lua strings.
			pushValue(l,self.bootSkillCommand);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_bootSkillCommand(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			string v;
			// The new value is the argument after self, as in every setter here. No results are
			// pushed because an assignment yields nothing in Lua.
			checkType(l,2,out v);
			self.bootSkillCommand=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_bootSkillSound(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			pushValue(l,self.bootSkillSound);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_bootSkillSound(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			string v;
			checkType(l,2,out v);
			self.bootSkillSound=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_bootSkillName(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			pushValue(l,self.bootSkillName);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_bootSkillName(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			string v;
			checkType(l,2,out v);
			self.bootSkillName=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_bootSkillRate(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			// bootSkillRate and bootSkillOption are ints, so Lua sees plain numbers.
			pushValue(l,self.bootSkillRate);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_bootSkillRate(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			int v;
			// checkType reads the Lua number at position 2 as an int before the assignment, so a
			// value that is not a number fails here.
			checkType(l,2,out v);
			self.bootSkillRate=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_bootSkillOption(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			pushValue(l,self.bootSkillOption);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_bootSkillOption(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.bootSkillOption=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_bootSkillHaveNothingToDoWithPlayerView(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			// The two bootSkillHaveNothingToDoWith members are bools, pushed as Lua booleans.
			pushValue(l,self.bootSkillHaveNothingToDoWithPlayerView);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_bootSkillHaveNothingToDoWithPlayerView(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			bool v;
			// The value at position 2 is read as a bool before it is stored.
			checkType(l,2,out v);
			self.bootSkillHaveNothingToDoWithPlayerView=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_bootSkillHaveNothingToDoWithPlayerAdjoin(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			pushValue(l,self.bootSkillHaveNothingToDoWithPlayerAdjoin);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_bootSkillHaveNothingToDoWithPlayerAdjoin(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			bool v;
			checkType(l,2,out v);
			self.bootSkillHaveNothingToDoWithPlayerAdjoin=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isCounterAttackFlag(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			// isCounterAttackFlag and isCheckAttackFlag are bools.
			pushValue(l,self.isCounterAttackFlag);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_isCounterAttackFlag(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			bool v;
			checkType(l,2,out v);
			self.isCounterAttackFlag=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isCheckAttackFlag(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			pushValue(l,self.isCheckAttackFlag);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_isCheckAttackFlag(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			bool v;
			checkType(l,2,out v);
			self.isCheckAttackFlag=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_distanceToPlayer(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			// distanceToPlayer and rangeToPlayer are ints, read and written as Lua numbers.
			pushValue(l,self.distanceToPlayer);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_distanceToPlayer(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			int v;
			// The Lua number at position 2 must convert to an int; the setter does not check its
			// range.
			checkType(l,2,out v);
			self.distanceToPlayer=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_rangeToPlayer(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			pushValue(l,self.rangeToPlayer);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_rangeToPlayer(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.rangeToPlayer=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isSameRoomFlag(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			// isSameRoomFlag, both isLineOfFire members and isTargetViewFlag are bools.
			pushValue(l,self.isSameRoomFlag);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_isSameRoomFlag(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			bool v;
			checkType(l,2,out v);
			self.isSameRoomFlag=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isLineOfFireForPlayerOnly(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			pushValue(l,self.isLineOfFireForPlayerOnly);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_isLineOfFireForPlayerOnly(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			bool v;
			checkType(l,2,out v);
			self.isLineOfFireForPlayerOnly=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isLineOfFireForPlayerAndEnemy(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			pushValue(l,self.isLineOfFireForPlayerAndEnemy);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_isLineOfFireForPlayerAndEnemy(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			bool v;
			checkType(l,2,out v);
			self.isLineOfFireForPlayerAndEnemy=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isTargetViewFlag(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			pushValue(l,self.isTargetViewFlag);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_isTargetViewFlag(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			bool v;
			checkType(l,2,out v);
			self.isTargetViewFlag=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isKeepDistanceMode(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			// isKeepDistanceMode is read and written as an int, unlike the bool members around it,
			// so Lua sees a number here rather than true or false.
			pushValue(l,self.isKeepDistanceMode);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_isKeepDistanceMode(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			int v;
			// The value is read as an int, so a script must assign a number to this member, not
			// true or false.
			checkType(l,2,out v);
			self.isKeepDistanceMode=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isLockBootSkill(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			// isLockBootSkill and isSpecialBootSkill are bools.
			pushValue(l,self.isLockBootSkill);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_isLockBootSkill(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			bool v;
			checkType(l,2,out v);
			self.isLockBootSkill=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isSpecialBootSkill(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			pushValue(l,self.isSpecialBootSkill);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_isSpecialBootSkill(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			bool v;
			checkType(l,2,out v);
			self.isSpecialBootSkill=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isAttack(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			// isAttack is a bool that Lua can both read and assign.
			pushValue(l,self.isAttack);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_isAttack(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			bool v;
			checkType(l,2,out v);
			self.isAttack=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isBootSkill(IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)checkSelf(l);
			// isBootSkill has this getter only, so a script can read it but has no wrapper to
			// assign it through.
			pushValue(l,self.isBootSkill);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		// Builds the type table, adding the methods first and then each member with its getter and
		// setter; true marks them as instance members read through an object.
		getTypeTable(l,"RogueLib.EnemyDecisionData");
		addMember(l,CancelBootSkill);
		addMember(l,GatherInformation);
		addMember(l,SetOption);
		addMember(l,ToString);
		addMember(l,"directionAttackDirect",get_directionAttackDirect,set_directionAttackDirect,true);
		addMember(l,"directionAttackSkill",get_directionAttackSkill,set_directionAttackSkill,true);
		addMember(l,"bootSkillCommand",get_bootSkillCommand,set_bootSkillCommand,true);
		addMember(l,"bootSkillSound",get_bootSkillSound,set_bootSkillSound,true);
		addMember(l,"bootSkillName",get_bootSkillName,set_bootSkillName,true);
		addMember(l,"bootSkillRate",get_bootSkillRate,set_bootSkillRate,true);
		addMember(l,"bootSkillOption",get_bootSkillOption,set_bootSkillOption,true);
		addMember(l,"bootSkillHaveNothingToDoWithPlayerView",get_bootSkillHaveNothingToDoWithPlayerView,set_bootSkillHaveNothingToDoWithPlayerView,true);
		addMember(l,"bootSkillHaveNothingToDoWithPlayerAdjoin",get_bootSkillHaveNothingToDoWithPlayerAdjoin,set_bootSkillHaveNothingToDoWithPlayerAdjoin,true);
		addMember(l,"isCounterAttackFlag",get_isCounterAttackFlag,set_isCounterAttackFlag,true);
		addMember(l,"isCheckAttackFlag",get_isCheckAttackFlag,set_isCheckAttackFlag,true);
		addMember(l,"distanceToPlayer",get_distanceToPlayer,set_distanceToPlayer,true);
		addMember(l,"rangeToPlayer",get_rangeToPlayer,set_rangeToPlayer,true);
		addMember(l,"isSameRoomFlag",get_isSameRoomFlag,set_isSameRoomFlag,true);
		addMember(l,"isLineOfFireForPlayerOnly",get_isLineOfFireForPlayerOnly,set_isLineOfFireForPlayerOnly,true);
		addMember(l,"isLineOfFireForPlayerAndEnemy",get_isLineOfFireForPlayerAndEnemy,set_isLineOfFireForPlayerAndEnemy,true);
		addMember(l,"isTargetViewFlag",get_isTargetViewFlag,set_isTargetViewFlag,true);
		addMember(l,"isKeepDistanceMode",get_isKeepDistanceMode,set_isKeepDistanceMode,true);
		addMember(l,"isLockBootSkill",get_isLockBootSkill,set_isLockBootSkill,true);
		addMember(l,"isSpecialBootSkill",get_isSpecialBootSkill,set_isSpecialBootSkill,true);
		addMember(l,"isAttack",get_isAttack,set_isAttack,true);
		// A null setter makes isBootSkill read-only from Lua.
		addMember(l,"isBootSkill",get_isBootSkill,null,true);
		// Passing constructor here lets Lua create new EnemyDecisionData objects, unlike the
		// static helper bindings, which pass null.
		createTypeMetatable(l,constructor, typeof(RogueLib.EnemyDecisionData));
	}
}
