/*
 * Binds UserData.PresentFang to Lua through SLua as a plain data object: a constructor plus three
 * read-write Int32 properties, CardId, Level and Num. Each getter pushes one value from the object
 * in stack slot 1. Each setter reads the new value from slot 2, assigns it, and returns no values.
 * Any exception during a read or write is reported to the script through luaL_error.
 */
using System;
using SLua;
public class Lua_UserData_PresentFang : LuaObject {
	public Lua_UserData_PresentFang() {}
	/// <summary>
	/// Gives Lua a fresh PresentFang with default field values. Scripts then fill its properties,
	/// for example before putting it in a list assigned to PresentCommand.Cards.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(IntPtr l) {		
		try {
			UserData.PresentFang o;
			o=new UserData.PresentFang();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_CardId(IntPtr l) {
		try {
			UserData.PresentFang self=(UserData.PresentFang)checkSelf(l);
			pushValue(l,self.CardId);
			return 1;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_CardId(IntPtr l) {
		try {
			UserData.PresentFang self=(UserData.PresentFang)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.CardId=v;
			return 0;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Level(IntPtr l) {
		try {
			UserData.PresentFang self=(UserData.PresentFang)checkSelf(l);
			pushValue(l,self.Level);
			return 1;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// checkType must succeed before Level is written, so a failed conversion leaves the old Level
	/// unchanged.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Level(IntPtr l) {
		try {
			UserData.PresentFang self=(UserData.PresentFang)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.Level=v;
			return 0;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Num(IntPtr l) {
		try {
			UserData.PresentFang self=(UserData.PresentFang)checkSelf(l);
			pushValue(l,self.Num);
			return 1;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Num(IntPtr l) {
		try {
			UserData.PresentFang self=(UserData.PresentFang)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.Num=v;
			return 0;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Only the three properties are registered, each with both accessors, so scripts can read and
	/// write all of them. createTypeMetatable comes last to finish the type.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"UserData.PresentFang");
		addMember(l,"CardId",get_CardId,set_CardId,true);
		addMember(l,"Level",get_Level,set_Level,true);
		addMember(l,"Num",get_Num,set_Num,true);
		createTypeMetatable(l,constructor, typeof(UserData.PresentFang));
	}
}
