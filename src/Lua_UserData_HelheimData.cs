/*
 * Wraps UserData.HelheimData for Lua: a script can create one with constructor and read or write
 * NumClear, MaxSoul and TotalSoul as plain fields. Each getter pushes one value and returns 1.
 * Each setter reads an int from stack index 2, assigns it and returns 0. Exceptions reach the
 * script as Lua errors that carry the full exception text.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_UserData_HelheimData : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			UserData.HelheimData o;
			o=new UserData.HelheimData();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_NumClear(IntPtr l) {
		try {
			UserData.HelheimData self=(UserData.HelheimData)checkSelf(l);
			pushValue(l,self.NumClear);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_NumClear(IntPtr l) {
		try {
			UserData.HelheimData self=(UserData.HelheimData)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.NumClear=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MaxSoul(IntPtr l) {
		try {
			UserData.HelheimData self=(UserData.HelheimData)checkSelf(l);
			pushValue(l,self.MaxSoul);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_MaxSoul(IntPtr l) {
		try {
			UserData.HelheimData self=(UserData.HelheimData)checkSelf(l);
			int v;
			checkType(l,2,out v);
			// Setters assign independently, so writing MaxSoul leaves TotalSoul untouched; this
			// binding enforces no relation between the soul counts.
			self.MaxSoul=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_TotalSoul(IntPtr l) {
		try {
			UserData.HelheimData self=(UserData.HelheimData)checkSelf(l);
			pushValue(l,self.TotalSoul);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_TotalSoul(IntPtr l) {
		try {
			UserData.HelheimData self=(UserData.HelheimData)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.TotalSoul=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The three members can be registered in any order, but all must come after getTypeTable and
	/// before createTypeMetatable.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"UserData.HelheimData");
		addMember(l,"NumClear",get_NumClear,set_NumClear,true);
		addMember(l,"MaxSoul",get_MaxSoul,set_MaxSoul,true);
		addMember(l,"TotalSoul",get_TotalSoul,set_TotalSoul,true);
		createTypeMetatable(l,constructor, typeof(UserData.HelheimData));
	}
}
