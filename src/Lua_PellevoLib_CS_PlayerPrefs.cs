/*
 * Gives Lua scripts the static members of PellevoLib.CS.PlayerPrefs as twelve callbacks. Each
 * callback reads its arguments from the Lua stack by position, calls the matching C# member and
 * pushes any result back. reg registers the callbacks under the type's full name so that Lua code
 * can call them. Every callback catches exceptions and raises them as Lua errors, so they don't
 * cross into native code.
 */
using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds PellevoLib.CS.PlayerPrefs to Lua: the player's preferences, typed, with their defaults.
/// </summary>
public class Lua_PellevoLib_CS_PlayerPrefs : LuaObject {
	/// <summary>
	/// The attribute lets Mono hand this static method to native Lua as a function pointer. The int
	/// returned is the number of values pushed, here one boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int HasKey_s(IntPtr l) {
		try {
			string a1;
			// Lua stack slots are 1-based, so slot 1 holds the key.
			checkType(l,1,out a1);
			var ret=PellevoLib.CS.PlayerPrefs.HasKey(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			// e.ToString() includes the stack trace, so the Lua error message carries the full C#
			// trace.
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DeleteKey_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			PellevoLib.CS.PlayerPrefs.DeleteKey(a1);
			// Zero results tells Lua that nothing was pushed, so the call yields no values.
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DeleteAll_s(IntPtr l) {
		try {
			PellevoLib.CS.PlayerPrefs.DeleteAll();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Flush_s(IntPtr l) {
		try {
			PellevoLib.CS.PlayerPrefs.Flush();
			return 0;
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
			// The second Lua argument becomes GetInt's second parameter. For example, Lua
			// GetInt(k, 3) calls GetInt(k, 3) and pushes whatever it returns.
			checkType(l,2,out a2);
			var ret=PellevoLib.CS.PlayerPrefs.GetInt(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetInt_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			int a2;
			checkType(l,2,out a2);
			PellevoLib.CS.PlayerPrefs.SetInt(a1,a2);
			return 0;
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
			// Lua numbers are doubles and are narrowed to float here. For example, 0.1 is read as
			// about 0.100000001.
			checkType(l,2,out a2);
			var ret=PellevoLib.CS.PlayerPrefs.GetFloat(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetFloat_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			float a2;
			checkType(l,2,out a2);
			PellevoLib.CS.PlayerPrefs.SetFloat(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetString_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			string a2;
			checkType(l,2,out a2);
			var ret=PellevoLib.CS.PlayerPrefs.GetString(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetString_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			string a2;
			checkType(l,2,out a2);
			PellevoLib.CS.PlayerPrefs.SetString(a1,a2);
			return 0;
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
			// The Lua value in slot 2 is read as a C# bool.
			checkType(l,2,out a2);
			var ret=PellevoLib.CS.PlayerPrefs.GetBool(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetBool_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			bool a2;
			checkType(l,2,out a2);
			PellevoLib.CS.PlayerPrefs.SetBool(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		// The type table opened here receives each addMember entry until createTypeMetatable
		// closes it, so this order of calls is needed.
		getTypeTable(l,"PellevoLib.CS.PlayerPrefs");
		addMember(l,HasKey_s);
		addMember(l,DeleteKey_s);
		addMember(l,DeleteAll_s);
		addMember(l,Flush_s);
		addMember(l,GetInt_s);
		addMember(l,SetInt_s);
		addMember(l,GetFloat_s);
		addMember(l,SetFloat_s);
		addMember(l,GetString_s);
		addMember(l,SetString_s);
		addMember(l,GetBool_s);
		addMember(l,SetBool_s);
		// Passes null where a constructor callback would go.
		createTypeMetatable(l,null, typeof(PellevoLib.CS.PlayerPrefs));
	}
}
