/*
 * Exposes the static methods of PellevoLib.CS.DataPrefs to Lua through SLua. Each wrapper reads
 * its arguments from the Lua stack starting at index 1, because no instance is involved. It then
 * calls the C# method, pushes any result, and returns the count of values pushed. An exception
 * becomes a Lua error carrying the exception text. reg builds the Lua type table that holds these
 * wrappers.
 */
using System;
using SLua;
using LuaInterface;
using System.Collections.Generic;
public class Lua_PellevoLib_CS_DataPrefs : LuaObject {
	public Lua_PellevoLib_CS_DataPrefs() {}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetNow_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			var ret=PellevoLib.CS.DataPrefs.GetNow(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetNextNo_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			var ret=PellevoLib.CS.DataPrefs.GetNextNo(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MovePrev_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			var ret=PellevoLib.CS.DataPrefs.MovePrev(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetNext_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Int32 a2;
			checkType(l,2,out a2);
			System.String a3;
			checkType(l,3,out a3);
			PellevoLib.CS.DataPrefs.SetNext(a1,a2,a3);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Remove_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			PellevoLib.CS.DataPrefs.Remove(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int LoadFile_s(IntPtr l) {
		try {
			// The LoadFile overload is picked only by argument count. One argument calls
			// LoadFile(string), and two arguments call LoadFile(string, DataFAT). Any other count,
			// such as 0 or 3, reaches the "No matched override" error.
			int argc = LuaDLL.lua_gettop(l);
			if(argc==1){
				System.String a1;
				checkType(l,1,out a1);
				var ret=PellevoLib.CS.DataPrefs.LoadFile(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(argc==2){
				System.String a1;
				checkType(l,1,out a1);
				PellevoLib.CS.DataPrefs.DataFAT a2;
				checkType(l,2,out a2);
				var ret=PellevoLib.CS.DataPrefs.LoadFile(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			LuaDLL.luaL_error(l, "No matched override function to call");
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// The six wrappers go into the table opened by getTypeTable. createTypeMetatable closes that
	/// table, so every addMember call has to come between the two.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"PellevoLib.CS.DataPrefs");
		addMember(l,GetNow_s);
		addMember(l,GetNextNo_s);
		addMember(l,MovePrev_s);
		addMember(l,SetNext_s);
		addMember(l,Remove_s);
		addMember(l,LoadFile_s);
		createTypeMetatable(l,null, typeof(PellevoLib.CS.DataPrefs));
	}
}
