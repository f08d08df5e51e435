/*
 * Exposes the static Configure API to Lua: loading settings from a resource or a string, typed
 * lookups that take a key and a fallback, a callback run under a condition string, logging, and
 * the read-only DefaultResource. The static wrappers read their arguments from Lua stack index 1,
 * because no self is passed, forward them to Configure, and push any result. reg fills the Lua
 * type table with these wrappers and must run before a script can call any of them.
 */
using System;
using LuaInterface;
using SLua;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
/// <summary>
/// Binds Configure to Lua: the settings read by key, typed, with their defaults.
/// </summary>
public class Lua_Configure : LuaObject {
	/// <summary>
	/// Lets Lua create a Configure instance. The new object is pushed as the single return value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			Configure o;
			o=new Configure();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			// Any exception, including one raised while reading an argument, reaches Lua as an
			// error carrying the exception's full ToString text.
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int LoadFromResource_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			Configure.LoadFromResource(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Parse_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			Configure.Parse(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Get_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			string a2;
			checkType(l,2,out a2);
			// Example: Configure.Get("name", "none") from Lua reads "name" at index 1 and "none"
			// at index 2, then pushes the one value Get returns.
			var ret=Configure.Get(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetInt_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			int a2;
			// Each typed getter reads its fallback with the matching C# type. Here the Lua value
			// at index 2 is read as an int; GetFloat reads a float and GetBool reads a bool.
			checkType(l,2,out a2);
			var ret=Configure.GetInt(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetFloat_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			float a2;
			checkType(l,2,out a2);
			var ret=Configure.GetFloat(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetBool_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			bool a2;
			checkType(l,2,out a2);
			var ret=Configure.GetBool(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Condition_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			Action a2;
			// The Lua function at index 2 is wrapped as a C# Action, so Condition receives a
			// delegate rather than a raw Lua reference.
			LuaDelegation.checkDelegate(l,2,out a2);
			Configure.Condition(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Log_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			object a2;
			// Reading index 2 as object accepts a value of any Lua type.
			checkType(l,2,out a2);
			Configure.Log(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DefaultResource(IntPtr l) {
		try {
			// There is only a getter: reg registers DefaultResource with a null setter, so Lua has
			// no C# handler for assigning it.
			pushValue(l,Configure.DefaultResource);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		// The "_s" wrappers are the static ones, which is why they take their first argument at
		// index 1.
		getTypeTable(l,"Configure");
		addMember(l,LoadFromResource_s);
		addMember(l,Parse_s);
		addMember(l,Get_s);
		addMember(l,GetInt_s);
		addMember(l,GetFloat_s);
		addMember(l,GetBool_s);
		addMember(l,Condition_s);
		addMember(l,Log_s);
		// The false flag registers DefaultResource as a static member. The instance fields in the
		// other bindings pass true.
		addMember(l,"DefaultResource",get_DefaultResource,null,false);
		// Passing constructor makes Configure() callable from Lua. The metatable is created last,
		// after every member is in the table.
		createTypeMetatable(l,constructor, typeof(Configure));
	}
}
