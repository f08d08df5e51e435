using System;
using LuaInterface;
using SLua;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System.Resources;
using RogueLib;
using COMMAND = RogueLib.COMMAND;
using ELEMENT = RogueLib.ELEMENT;
using RogueLib.PLAYER;
using RogueLib.MAP.TRAP;
using static ExcelItems;
using PellevoLib.CS;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text;
using System.Collections;
using System.Text.RegularExpressions;
using RogueLib.STRUCT;
using FiveRocksUnity;
using SmartBeat;
using PellevoLib;
using UniRx;
/// <summary>
/// The wrappers of GameManager's members that reg adds and its other parts lack.
/// </summary>
public partial class Lua_GameManager : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			GameManager o;
			o=new GameManager();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int updateMapDirect(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.updateMapDirect();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int updateDirectPlayer(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			POINT a1;
			checkType(l,2,out a1);
			self.updateDirectPlayer(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int updateMap(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			bool a1;
			checkType(l,2,out a1);
			self.updateMap(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateMapPlayer(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			POINT a1;
			checkType(l,2,out a1);
			bool a2;
			checkType(l,3,out a2);
			self.UpdateMapPlayer(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateBraveCursor(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.UpdateBraveCursor();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int HideBraveCursor(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.HideBraveCursor();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateEnemyStatusIcon(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			self.UpdateEnemyStatusIcon(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateEnemyPosition(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			EnemyClass a1;
			checkType(l,2,out a1);
			POINT a2;
			checkType(l,3,out a2);
			self.UpdateEnemyPosition(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetEnemyObjectArray(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			var ret=self.GetEnemyObjectArray(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
}
