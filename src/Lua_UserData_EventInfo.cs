/*
 * Binds UserData.EventInfo for Lua with the same stack protocol as the other wrappers: constructor
 * pushes a new instance, getters push a field of the object at index 1, setters read their value
 * from index 2, and reg registers both properties. The two properties are lists, one of EventArea
 * and one of EventDungeon, and the elements of the second are exposed through the EventDungeon
 * wrapper.
 */
using System;
using LuaInterface;
using SLua;
using System.Collections.Generic;
public class Lua_UserData_EventInfo : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			UserData.EventInfo o;
			o=new UserData.EventInfo();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_EventAreas(IntPtr l) {
		try {
			UserData.EventInfo self=(UserData.EventInfo)checkSelf(l);
			pushValue(l,self.EventAreas);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_EventAreas(IntPtr l) {
		try {
			UserData.EventInfo self=(UserData.EventInfo)checkSelf(l);
			System.Collections.Generic.List<UserData.EventArea> v;
			// checkType must produce a List<UserData.EventArea> from the Lua value at index 2; if
			// it throws, the assignment below is skipped, the old list stays, and the catch raises
			// a Lua error.
			checkType(l,2,out v);
			self.EventAreas=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_EventDungeons(IntPtr l) {
		try {
			UserData.EventInfo self=(UserData.EventInfo)checkSelf(l);
			pushValue(l,self.EventDungeons);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_EventDungeons(IntPtr l) {
		try {
			UserData.EventInfo self=(UserData.EventInfo)checkSelf(l);
			System.Collections.Generic.List<UserData.EventDungeon> v;
			checkType(l,2,out v);
			self.EventDungeons=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"UserData.EventInfo");
		addMember(l,"EventAreas",get_EventAreas,set_EventAreas,true);
		addMember(l,"EventDungeons",get_EventDungeons,set_EventDungeons,true);
		createTypeMetatable(l,constructor, typeof(UserData.EventInfo));
	}
}
