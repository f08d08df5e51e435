/*
 * Exposes StringManager to Lua. It covers the shared Instance, the BindData and BindDataAsync
 * calls and the isBinded flag on a manager, and the static text helpers Format, GetString,
 * EditMessage and T. Instance functions take the manager from checkSelf, while static ones read
 * their arguments from slot 1. Each result is pushed as a single Lua value, and exceptions become
 * Lua errors with the exception text.
 */
using System;
using LuaInterface;
using SLua;
using System.IO;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Bson;
using PellevoLib.CS;
using FileManager;
/// <summary>
/// Binds StringManager to Lua: the message texts by code, formatted.
/// </summary>
public class Lua_StringManager : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			StringManager o;
			o=new StringManager();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int BindData(IntPtr l) {
		try {
			StringManager self=(StringManager)checkSelf(l);
			var ret=self.BindData();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int BindDataAsync(IntPtr l) {
		try {
			StringManager self=(StringManager)checkSelf(l);
			Action a1;
			// LuaDelegation wraps the Lua function at slot 2 as an Action, which BindDataAsync
			// receives. The value BindDataAsync returns is then pushed back to Lua.
			LuaDelegation.checkDelegate(l,2,out a1);
			var ret=self.BindDataAsync(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Format_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			object[] a2;
			// checkParams gathers every argument from slot 2 onward into one object array. So
			// Format(fmt, 1, "a") passes an array of two values.
			checkParams(l,2,out a2);
			var ret=StringManager.Format(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetString_s(IntPtr l) {
		try {
			// Picks the overload by argument count. One argument calls GetString(code), and two
			// call the params form with a one-element array. Any other count, such as three,
			// reaches the no-match error below.
			int argc = LuaDLL.lua_gettop(l);
			if(argc==1){
				string a1;
				checkType(l,1,out a1);
				var ret=StringManager.GetString(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(argc==2){
				string a1;
				checkType(l,1,out a1);
				object[] a2;
				checkParams(l,2,out a2);
				var ret=StringManager.GetString(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			LuaDLL.luaL_error(l,"No matched override function to call");
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int EditMessage_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			string a2;
			checkType(l,2,out a2);
			var ret=StringManager.EditMessage(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int T_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			var ret=StringManager.T(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Instance(IntPtr l) {
		try {
			pushValue(l,StringManager.Instance);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isBinded(IntPtr l) {
		try {
			StringManager self=(StringManager)checkSelf(l);
			pushValue(l,self.isBinded);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"StringManager");
		addMember(l,BindData);
		addMember(l,BindDataAsync);
		addMember(l,Format_s);
		addMember(l,GetString_s);
		addMember(l,EditMessage_s);
		addMember(l,T_s);
		// Instance is static and isBinded is read per object, and both are registered with a null
		// setter.
		addMember(l,"Instance",get_Instance,null,false);
		addMember(l,"isBinded",get_isBinded,null,true);
		createTypeMetatable(l,constructor, typeof(StringManager),typeof(UnityEngine.MonoBehaviour));
	}
}
