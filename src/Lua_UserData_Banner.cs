/*
 * Exposes a banner object to Lua with readable and writable ImageUrl and Href strings. reg builds
 * the Lua type: it opens the table for the type name, attaches each getter/setter pair, then
 * completes the metatable with constructor so Lua can create instances. Every callback reports its
 * result count to Lua and turns any thrown exception into a Lua error.
 */
using System;
using LuaInterface;
using SLua;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;
/// <summary>
/// Binds UserData.Banner to Lua: a banner's image and link.
/// </summary>
public class Lua_UserData_Banner : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			UserData.Banner o;
			o=new UserData.Banner();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ImageUrl(IntPtr l) {
		try {
			UserData.Banner self=(UserData.Banner)checkSelf(l);
			pushValue(l,self.ImageUrl);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_ImageUrl(IntPtr l) {
		try {
			UserData.Banner self=(UserData.Banner)checkSelf(l);
			string v;
			// The new value is read from stack slot 2, after the banner itself in slot 1; setters
			// push nothing, so they return 0.
			checkType(l,2,out v);
			self.ImageUrl=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Href(IntPtr l) {
		try {
			UserData.Banner self=(UserData.Banner)checkSelf(l);
			pushValue(l,self.Href);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Href(IntPtr l) {
		try {
			UserData.Banner self=(UserData.Banner)checkSelf(l);
			string v;
			checkType(l,2,out v);
			self.Href=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"UserData.Banner");
		addMember(l,"ImageUrl",get_ImageUrl,set_ImageUrl,true);
		addMember(l,"Href",get_Href,set_Href,true);
		createTypeMetatable(l,constructor, typeof(UserData.Banner));
	}
}
