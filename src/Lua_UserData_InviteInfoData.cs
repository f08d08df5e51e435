/*
 * Makes UserData.InviteInfoData usable from Lua by registering five properties and a constructor.
 * Four properties are int; UsedInToday is bool, so its setter uses the bool overload of checkType
 * while the others read ints. Every callback checks the instance at stack index 1, reports its
 * result count to Lua through the returned int, and converts exceptions into Lua errors.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_UserData_InviteInfoData : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			UserData.InviteInfoData o;
			o=new UserData.InviteInfoData();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_UsedInToday(IntPtr l) {
		try {
			UserData.InviteInfoData self=(UserData.InviteInfoData)checkSelf(l);
			pushValue(l,self.UsedInToday);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_UsedInToday(IntPtr l) {
		try {
			UserData.InviteInfoData self=(UserData.InviteInfoData)checkSelf(l);
			// UsedInToday is read as bool, and checkType decides how the Lua value at index 2 maps
			// to true or false.
			bool v;
			checkType(l,2,out v);
			self.UsedInToday=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_InviteCount(IntPtr l) {
		try {
			UserData.InviteInfoData self=(UserData.InviteInfoData)checkSelf(l);
			// InviteCount and InvitedCount are separate fields with separate accessors; reading or
			// writing one never changes the other.
			pushValue(l,self.InviteCount);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_InviteCount(IntPtr l) {
		try {
			UserData.InviteInfoData self=(UserData.InviteInfoData)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.InviteCount=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_InvitedCount(IntPtr l) {
		try {
			UserData.InviteInfoData self=(UserData.InviteInfoData)checkSelf(l);
			pushValue(l,self.InvitedCount);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_InvitedCount(IntPtr l) {
		try {
			UserData.InviteInfoData self=(UserData.InviteInfoData)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.InvitedCount=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Limit(IntPtr l) {
		try {
			UserData.InviteInfoData self=(UserData.InviteInfoData)checkSelf(l);
			pushValue(l,self.Limit);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Limit(IntPtr l) {
		try {
			UserData.InviteInfoData self=(UserData.InviteInfoData)checkSelf(l);
			int v;
			checkType(l,2,out v);
			// Limit is stored as given, and nothing here ties InviteCount or InvitedCount to it.
			self.Limit=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_RewardEmerald(IntPtr l) {
		try {
			UserData.InviteInfoData self=(UserData.InviteInfoData)checkSelf(l);
			pushValue(l,self.RewardEmerald);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_RewardEmerald(IntPtr l) {
		try {
			UserData.InviteInfoData self=(UserData.InviteInfoData)checkSelf(l);
			int v;
			checkType(l,2,out v);
			// The setter applies no range check of its own to the reward value.
			self.RewardEmerald=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// reg must be called on the Lua state before scripts access UserData.InviteInfoData, because
	/// it creates the type table that the five addMember calls fill.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"UserData.InviteInfoData");
		addMember(l,"UsedInToday",get_UsedInToday,set_UsedInToday,true);
		addMember(l,"InviteCount",get_InviteCount,set_InviteCount,true);
		addMember(l,"InvitedCount",get_InvitedCount,set_InvitedCount,true);
		addMember(l,"Limit",get_Limit,set_Limit,true);
		addMember(l,"RewardEmerald",get_RewardEmerald,set_RewardEmerald,true);
		// Passing constructor makes a call on the type from Lua build a fresh InviteInfoData, and
		// typeof links the table to that managed type.
		createTypeMetatable(l,constructor, typeof(UserData.InviteInfoData));
	}
}
