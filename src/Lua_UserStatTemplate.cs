/*
 * Gives Lua scripts access to stat templates: instance Id, Name, Desc and Url, plus two
 * class-level lookup dictionaries, Dict keyed by int and DictByName keyed by string. Instance
 * callbacks resolve the template in slot 1 through checkSelf, while the dictionary callbacks read
 * or replace the static fields directly. Because the two dictionaries are set independently,
 * nothing here keeps them holding the same templates. reg opens the type table, adds the members,
 * and finishes with createTypeMetatable.
 */
using System;
using LuaInterface;
using SLua;
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Binds UserStatTemplate to Lua, with its shared Dict and DictByName.
/// </summary>
public class Lua_UserStatTemplate : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			UserStatTemplate o;
			// Returns 1 for the one new template pushed to Lua.
			o=new UserStatTemplate();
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
			UserStatTemplate self=(UserStatTemplate)checkSelf(l);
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
			UserStatTemplate self=(UserStatTemplate)checkSelf(l);
			int v;
			// Slot 2 is read as int for Id and as string for Name, Desc and Url below.
			checkType(l,2,out v);
			self.Id=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Name(IntPtr l) {
		try {
			UserStatTemplate self=(UserStatTemplate)checkSelf(l);
			pushValue(l,self.Name);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Name(IntPtr l) {
		try {
			UserStatTemplate self=(UserStatTemplate)checkSelf(l);
			string v;
			checkType(l,2,out v);
			self.Name=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Desc(IntPtr l) {
		try {
			UserStatTemplate self=(UserStatTemplate)checkSelf(l);
			pushValue(l,self.Desc);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Desc(IntPtr l) {
		try {
			UserStatTemplate self=(UserStatTemplate)checkSelf(l);
			string v;
			checkType(l,2,out v);
			self.Desc=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Url(IntPtr l) {
		try {
			UserStatTemplate self=(UserStatTemplate)checkSelf(l);
			pushValue(l,self.Url);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Url(IntPtr l) {
		try {
			UserStatTemplate self=(UserStatTemplate)checkSelf(l);
			string v;
			checkType(l,2,out v);
			self.Url=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Dict(IntPtr l) {
		try {
			// Static read with no checkSelf, so slot 1 is not consulted.
			pushValue(l,UserStatTemplate.Dict);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Dict(IntPtr l) {
		try {
			Dictionary<int, UserStatTemplate> v;
			// Assigning the dictionary from slot 2 replaces the static reference outright;
			// DictByName is left as it was, so the two can diverge if only one is set.
			checkType(l,2,out v);
			UserStatTemplate.Dict=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DictByName(IntPtr l) {
		try {
			pushValue(l,UserStatTemplate.DictByName);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DictByName(IntPtr l) {
		try {
			Dictionary<string, UserStatTemplate> v;
			checkType(l,2,out v);
			// Same replace-the-reference behaviour as set_Dict, keyed by string name instead of
			// int Id.
			UserStatTemplate.DictByName=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"UserStatTemplate");
		addMember(l,"Id",get_Id,set_Id,true);
		addMember(l,"Name",get_Name,set_Name,true);
		addMember(l,"Desc",get_Desc,set_Desc,true);
		addMember(l,"Url",get_Url,set_Url,true);
		// false registers Dict and DictByName as static members, matching callbacks that never
		// read an instance.
		addMember(l,"Dict",get_Dict,set_Dict,false);
		addMember(l,"DictByName",get_DictByName,set_DictByName,false);
		// Called after every addMember so the type table is complete when constructor is attached.
		createTypeMetatable(l,constructor, typeof(UserStatTemplate));
	}
}
