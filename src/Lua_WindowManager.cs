/*
 * Exposes WindowManager to Lua. It has instance methods that take self at stack index 1, static
 * functions with arguments from index 1, and five instance properties. Every wrapper converts Lua
 * values with checkType, calls WindowManager, pushes any result and returns the number of values
 * pushed. Exceptions become Lua errors. Three static wrappers choose between two overloads at run
 * time. PushFrame and ShowModal choose by argument types, and they return a value only for the
 * string overload. ChangeBackground chooses by argument count. reg registers everything under
 * "WindowManager", with MonoSingleton<WindowManager> named as the parent type.
 */
using System;
using LuaInterface;
using SLua;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UniRx;
/// <summary>
/// Binds WindowManager to Lua: pushing, popping and clearing frames, the background and the screen lock.
/// </summary>
public class Lua_WindowManager : LuaObject {
	/// <summary>
	/// Takes no arguments and returns the default FrameOption to Lua as one value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetDefaultOption_s(IntPtr l) {
		try {
			var ret=WindowManager.GetDefaultOption();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DoPushOldTypeFrame(IntPtr l) {
		try {
			// checkSelf reads the WindowManager instance from index 1, so the method's own
			// arguments start at index 2.
			WindowManager self=(WindowManager)checkSelf(l);
			GameObject a1;
			checkType(l,2,out a1);
			FrameOption a2;
			checkType(l,3,out a2);
			// DoPushOldTypeFrame returns nothing, so no value is pushed back.
			self.DoPushOldTypeFrame(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DoPushFrame(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			GameObject a1;
			checkType(l,2,out a1);
			FrameOption a2;
			checkType(l,3,out a2);
			self.DoPushFrame(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DoPopFrame(IntPtr l) {
		try {
			// DoPopFrame takes only a FrameOption, read from index 2.
			WindowManager self=(WindowManager)checkSelf(l);
			FrameOption a1;
			checkType(l,2,out a1);
			self.DoPopFrame(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ResizeBorder(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			GameObject a1;
			checkType(l,2,out a1);
			self.ResizeBorder(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DoClearAllFrame(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			FrameOption a1;
			checkType(l,2,out a1);
			self.DoClearAllFrame(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DoChangeBackground(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			string a1;
			checkType(l,2,out a1);
			Color a2;
			checkType(l,3,out a2);
			// The string and Color come from indexes 2 and 3, after self.
			self.DoChangeBackground(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DoLockScreen(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			// Takes only self and pushes nothing.
			self.DoLockScreen();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DoUnlockScreen(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			self.DoUnlockScreen();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PushOldTypeFrame_s(IntPtr l) {
		try {
			GameObject a1;
			checkType(l,1,out a1);
			FrameOption a2;
			checkType(l,2,out a2);
			WindowManager.PushOldTypeFrame(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PushFrame_s(IntPtr l) {
		try {
			// argc feeds matchType, which checks the arguments against the listed types starting
			// at index 1.
			int argc = LuaDLL.lua_gettop(l);
			if(matchType(l,argc,1,typeof(GameObject),typeof(FrameOption))){
				GameObject a1;
				checkType(l,1,out a1);
				FrameOption a2;
				checkType(l,2,out a2);
				// The GameObject overload returns nothing to Lua.
				WindowManager.PushFrame(a1,a2);
				return 0;
			}
			else if(matchType(l,argc,1,typeof(string),typeof(FrameOption))){
				string a1;
				checkType(l,1,out a1);
				FrameOption a2;
				checkType(l,2,out a2);
				// The string overload returns a value, which is pushed back, so this branch
				// returns 1 where the other returns 0.
				var ret=WindowManager.PushFrame(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			// This is reached when the first argument is neither a GameObject nor a string
			// followed by a FrameOption.
			LuaDLL.luaL_error(l,"No matched override function to call");
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PopFrame_s(IntPtr l) {
		try {
			FrameOption a1;
			checkType(l,1,out a1);
			WindowManager.PopFrame(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ClearAllFrame_s(IntPtr l) {
		try {
			FrameOption a1;
			checkType(l,1,out a1);
			WindowManager.ClearAllFrame(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int HasFrame_s(IntPtr l) {
		try {
			// Takes no arguments and pushes the boolean result.
			var ret=WindowManager.HasFrame();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowModal_s(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// ShowModal follows the same pattern as PushFrame: a GameObject gives no result, a
			// string gives one.
			if(matchType(l,argc,1,typeof(GameObject))){
				GameObject a1;
				checkType(l,1,out a1);
				WindowManager.ShowModal(a1);
				return 0;
			}
			else if(matchType(l,argc,1,typeof(string))){
				string a1;
				checkType(l,1,out a1);
				var ret=WindowManager.ShowModal(a1);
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
	static public int ShowModalGenericDialog_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			// Only a string overload exists here, so no type dispatch is needed.
			var ret=WindowManager.ShowModalGenericDialog(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ChangeBackground_s(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// The overload is chosen by count alone. For example, ChangeBackground("x") has argc 1
			// and uses the one-argument form, while adding a Color gives argc 2.
			if(argc==1){
				string a1;
				checkType(l,1,out a1);
				WindowManager.ChangeBackground(a1);
				return 0;
			}
			else if(argc==2){
				string a1;
				checkType(l,1,out a1);
				Color a2;
				checkType(l,2,out a2);
				WindowManager.ChangeBackground(a1,a2);
				return 0;
			}
			// Zero arguments, or three or more, reach this error.
			LuaDLL.luaL_error(l,"No matched override function to call");
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int LockScreen_s(IntPtr l) {
		try {
			WindowManager.LockScreen();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UnlockScreen_s(IntPtr l) {
		try {
			WindowManager.UnlockScreen();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Property getter: returns the instance's rootWindow as one value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_rootWindow(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			pushValue(l,self.rootWindow);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_rootWindow(IntPtr l) {
		try {
			// Property setter: self is at index 1 and the new value is at index 2.
			WindowManager self=(WindowManager)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self.rootWindow=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_rootWindowCenter(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			pushValue(l,self.rootWindowCenter);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_rootWindowCenter(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self.rootWindowCenter=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_backgrounds(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			pushValue(l,self.backgrounds);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_backgrounds(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			UIWidget[] v;
			// The array is converted from the Lua value and replaces the whole backgrounds field.
			checkType(l,2,out v);
			self.backgrounds=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_mainBg(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			pushValue(l,self.mainBg);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_mainBg(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self.mainBg=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ScreenBorder(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			pushValue(l,self.ScreenBorder);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_ScreenBorder(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			UIWidget v;
			checkType(l,2,out v);
			self.ScreenBorder=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The static functions and the instance methods all go into the same "WindowManager" table.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"WindowManager");
		addMember(l,GetDefaultOption_s);
		addMember(l,DoPushOldTypeFrame);
		addMember(l,DoPushFrame);
		addMember(l,DoPopFrame);
		addMember(l,ResizeBorder);
		addMember(l,DoClearAllFrame);
		addMember(l,DoChangeBackground);
		addMember(l,DoLockScreen);
		addMember(l,DoUnlockScreen);
		addMember(l,PushOldTypeFrame_s);
		addMember(l,PushFrame_s);
		addMember(l,PopFrame_s);
		addMember(l,ClearAllFrame_s);
		addMember(l,HasFrame_s);
		addMember(l,ShowModal_s);
		addMember(l,ShowModalGenericDialog_s);
		addMember(l,ChangeBackground_s);
		addMember(l,LockScreen_s);
		addMember(l,UnlockScreen_s);
		// Each property is registered with its getter and setter pair under the name Lua uses.
		addMember(l,"rootWindow",get_rootWindow,set_rootWindow,true);
		addMember(l,"rootWindowCenter",get_rootWindowCenter,set_rootWindowCenter,true);
		addMember(l,"backgrounds",get_backgrounds,set_backgrounds,true);
		addMember(l,"mainBg",get_mainBg,set_mainBg,true);
		addMember(l,"ScreenBorder",get_ScreenBorder,set_ScreenBorder,true);
		// Passing the MonoSingleton<WindowManager> type lets members of that type be looked up
		// through this table.
		createTypeMetatable(l,null, typeof(WindowManager),typeof(MonoSingleton<WindowManager>));
	}
}
