/*
 * Exposes UserData.TimeTable to Lua through SLua, with a getter and setter for the string members
 * Key and Content and the DateTime members EnabledAt and DisabledAt. reg fills the type's Lua
 * table with these four instance members and closes it with a metatable whose constructor makes a
 * new TimeTable. Each accessor takes the object from Lua stack slot 1 and any new value from slot
 * 2, and turns exceptions into Lua errors.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_UserData_TimeTable : LuaObject {
	public Lua_UserData_TimeTable() {}
	/// <summary>
	/// The attribute lets native Lua call this static method as a callback under ahead-of-time
	/// compilation.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			UserData.TimeTable o;
			o=new UserData.TimeTable();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			// luaL_error raises the error in the script, and the return 0 only completes the
			// method's paths.
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Key(IntPtr l) {
		try {
			UserData.TimeTable self=(UserData.TimeTable)checkSelf(l);
			pushValue(l,self.Key);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Key(IntPtr l) {
		try {
			UserData.TimeTable self=(UserData.TimeTable)checkSelf(l);
			System.String v;
			checkType(l,2,out v);
			self.Key=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Content(IntPtr l) {
		try {
			UserData.TimeTable self=(UserData.TimeTable)checkSelf(l);
			pushValue(l,self.Content);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Content(IntPtr l) {
		try {
			UserData.TimeTable self=(UserData.TimeTable)checkSelf(l);
			System.String v;
			checkType(l,2,out v);
			self.Content=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_EnabledAt(IntPtr l) {
		try {
			UserData.TimeTable self=(UserData.TimeTable)checkSelf(l);
			pushValue(l,self.EnabledAt);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_EnabledAt(IntPtr l) {
		try {
			UserData.TimeTable self=(UserData.TimeTable)checkSelf(l);
			System.DateTime v;
			// The value must convert to System.DateTime, and checkType performs that conversion
			// from the Lua value in slot 2.
			checkType(l,2,out v);
			self.EnabledAt=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DisabledAt(IntPtr l) {
		try {
			UserData.TimeTable self=(UserData.TimeTable)checkSelf(l);
			pushValue(l,self.DisabledAt);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DisabledAt(IntPtr l) {
		try {
			UserData.TimeTable self=(UserData.TimeTable)checkSelf(l);
			System.DateTime v;
			checkType(l,2,out v);
			self.DisabledAt=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"UserData.TimeTable");
		addMember(l,"Key",get_Key,set_Key,true);
		addMember(l,"Content",get_Content,set_Content,true);
		addMember(l,"EnabledAt",get_EnabledAt,set_EnabledAt,true);
		addMember(l,"DisabledAt",get_DisabledAt,set_DisabledAt,true);
		// createTypeMetatable comes after every addMember so the table is complete before the
		// metatable is built. Its constructor argument is what runs when a script creates a
		// TimeTable.
		createTypeMetatable(l,constructor, typeof(UserData.TimeTable));
	}
}
