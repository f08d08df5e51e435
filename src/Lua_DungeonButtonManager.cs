/*
 * Exposes a DungeonButtonManager component to Lua. It offers methods that set up the area or
 * tutorial buttons, a lookup of one button by int, the two bool flags IsTutorialMode and
 * IsStoryMode, and read-write access to the arrow, bonus, label and tutorialName fields. Each
 * wrapper takes the component from index 1 through checkSelf, reads its arguments from index 2 on
 * and pushes at most one result. reg builds the type table from these wrappers, so a script uses
 * the same names as the C# members.
 */
using System;
using LuaInterface;
using SLua;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PellevoLib.CS;
using PlayerPrefs = PellevoLib.CS.PlayerPrefs;
/// <summary>
/// Binds DungeonButtonManager to Lua: the area and tutorial dungeons' buttons.
/// </summary>
public class Lua_DungeonButtonManager : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetAreaButtons(IntPtr l) {
		try {
			// Lua must pass the component as the first argument, as the colon syntax does.
			// Anything else at index 1 ends in an exception, which the catch reports as a Lua
			// error.
			DungeonButtonManager self=(DungeonButtonManager)checkSelf(l);
			self.SetAreaButtons();
			return 0;
		}
		catch(Exception e) {
			// luaL_error raises the exception text as a Lua error, so script code can trap it with
			// pcall.
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetTutorialDungeonButtons(IntPtr l) {
		try {
			DungeonButtonManager self=(DungeonButtonManager)checkSelf(l);
			self.SetTutorialDungeonButtons();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetButton(IntPtr l) {
		try {
			DungeonButtonManager self=(DungeonButtonManager)checkSelf(l);
			int a1;
			// Example: mgr:GetButton(2) reads 2 from index 2 into a1 and pushes GetButton's result
			// as the one return value.
			checkType(l,2,out a1);
			var ret=self.GetButton(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsTutorialMode(IntPtr l) {
		try {
			DungeonButtonManager self=(DungeonButtonManager)checkSelf(l);
			// IsTutorialMode and IsStoryMode pass between C# and Lua as booleans.
			pushValue(l,self.IsTutorialMode);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsTutorialMode(IntPtr l) {
		try {
			DungeonButtonManager self=(DungeonButtonManager)checkSelf(l);
			bool v;
			// The setter reads a bool from index 2 and assigns it to the member. Setters push
			// nothing, so they return 0.
			checkType(l,2,out v);
			self.IsTutorialMode=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsStoryMode(IntPtr l) {
		try {
			DungeonButtonManager self=(DungeonButtonManager)checkSelf(l);
			pushValue(l,self.IsStoryMode);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsStoryMode(IntPtr l) {
		try {
			DungeonButtonManager self=(DungeonButtonManager)checkSelf(l);
			bool v;
			checkType(l,2,out v);
			self.IsStoryMode=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_arrowObject(IntPtr l) {
		try {
			DungeonButtonManager self=(DungeonButtonManager)checkSelf(l);
			pushValue(l,self.arrowObject);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_arrowObject(IntPtr l) {
		try {
			DungeonButtonManager self=(DungeonButtonManager)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self.arrowObject=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_objItemBonus(IntPtr l) {
		try {
			DungeonButtonManager self=(DungeonButtonManager)checkSelf(l);
			pushValue(l,self.objItemBonus);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_objItemBonus(IntPtr l) {
		try {
			DungeonButtonManager self=(DungeonButtonManager)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self.objItemBonus=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelItemBonus(IntPtr l) {
		try {
			DungeonButtonManager self=(DungeonButtonManager)checkSelf(l);
			pushValue(l,self.labelItemBonus);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelItemBonus(IntPtr l) {
		try {
			DungeonButtonManager self=(DungeonButtonManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelItemBonus=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelRest(IntPtr l) {
		try {
			DungeonButtonManager self=(DungeonButtonManager)checkSelf(l);
			pushValue(l,self.labelRest);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelRest(IntPtr l) {
		try {
			DungeonButtonManager self=(DungeonButtonManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelRest=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_tutorialName(IntPtr l) {
		try {
			DungeonButtonManager self=(DungeonButtonManager)checkSelf(l);
			// The whole string array is pushed to Lua as one value.
			pushValue(l,self.tutorialName);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_tutorialName(IntPtr l) {
		try {
			DungeonButtonManager self=(DungeonButtonManager)checkSelf(l);
			string[] v;
			// checkType converts the Lua value at index 2 to a string[]. The assignment below
			// replaces the field with the new array; it does not change the old array's elements
			// in place.
			checkType(l,2,out v);
			self.tutorialName=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		// Method wrappers are added without a name string, so each one appears in Lua under its
		// own C# method name.
		getTypeTable(l,"DungeonButtonManager");
		addMember(l,SetAreaButtons);
		addMember(l,SetTutorialDungeonButtons);
		addMember(l,GetButton);
		// Each property named here is an instance member (true) with both a getter and a setter,
		// so Lua can read it and assign to it.
		addMember(l,"IsTutorialMode",get_IsTutorialMode,set_IsTutorialMode,true);
		addMember(l,"IsStoryMode",get_IsStoryMode,set_IsStoryMode,true);
		addMember(l,"arrowObject",get_arrowObject,set_arrowObject,true);
		addMember(l,"objItemBonus",get_objItemBonus,set_objItemBonus,true);
		addMember(l,"labelItemBonus",get_labelItemBonus,set_labelItemBonus,true);
		addMember(l,"labelRest",get_labelRest,set_labelRest,true);
		addMember(l,"tutorialName",get_tutorialName,set_tutorialName,true);
		// No constructor is passed, so Lua cannot create the component. With MonoBehaviour as the
		// base type, member lookups that miss here fall through to the inherited Unity API.
		createTypeMetatable(l,null, typeof(DungeonButtonManager),typeof(UnityEngine.MonoBehaviour));
	}
}
