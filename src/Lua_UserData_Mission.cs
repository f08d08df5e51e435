/*
 * Exposes UserData.Mission to Lua scripts through SLua. reg builds the Lua type table and attaches
 * a getter/setter pair for each of the three Int32 properties Id, DungeonId and MissionIdx. It
 * then finishes the metatable with the constructor, so Lua can create instances. Every callback
 * reads its arguments from the Lua stack, returns how many values it pushed back, and turns any
 * .NET exception into a Lua error.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_UserData_Mission : LuaObject {
	/// <summary>
	/// The attribute lets native Lua code call back into this static method on ahead-of-time
	/// compiled platforms. The int result is the number of values left on the Lua stack, here the
	/// one new object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			UserData.Mission o;
			o=new UserData.Mission();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Id(IntPtr l) {
		try {
			UserData.Mission self=(UserData.Mission)checkSelf(l);
			pushValue(l,self.Id);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Id(IntPtr l) {
		try {
			UserData.Mission self=(UserData.Mission)checkSelf(l);
			// Argument 1 is the object itself, so the new value is read from stack index 2 and
			// must convert to Int32.
			checkType(l,2,out System.Int32 v);
			self.Id = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DungeonId(IntPtr l) {
		try {
			UserData.Mission self=(UserData.Mission)checkSelf(l);
			pushValue(l,self.DungeonId);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DungeonId(IntPtr l) {
		try {
			UserData.Mission self=(UserData.Mission)checkSelf(l);
			checkType(l,2,out System.Int32 v);
			self.DungeonId = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MissionIdx(IntPtr l) {
		try {
			UserData.Mission self=(UserData.Mission)checkSelf(l);
			pushValue(l,self.MissionIdx);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_MissionIdx(IntPtr l) {
		try {
			UserData.Mission self=(UserData.Mission)checkSelf(l);
			checkType(l,2,out System.Int32 v);
			self.MissionIdx = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"UserData.Mission");
		addMember(l,"Id",get_Id,set_Id,true);
		addMember(l,"DungeonId",get_DungeonId,set_DungeonId,true);
		addMember(l,"MissionIdx",get_MissionIdx,set_MissionIdx,true);
		// This is called last, after all members are on the type table, so the finished metatable
		// includes them.
		createTypeMetatable(l,constructor, typeof(UserData.Mission));
	}
}
