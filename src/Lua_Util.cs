/*
 * Exposes static helpers of Util to Lua as C functions that SLua can call. Each wrapper reads its
 * arguments from the Lua stack starting at index 1, calls the matching Util method, and returns
 * the count of values it pushed back. Any exception is turned into a Lua error. reg builds the
 * "Util" type table from all of these wrappers, so a new wrapper is reachable from Lua only once
 * it is added there.
 */
using System;
using LuaInterface;
using SLua;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
/// <summary>
/// Binds the Util helpers to Lua as static functions.
/// </summary>
public class Lua_Util : LuaObject {
	/// <summary>
	/// The attribute marks the method as a native callback, so Lua can call it through a function
	/// pointer. The method returns how many results it left on the Lua stack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int JPText_s(IntPtr l) {
		try {
			UILabel a1;
			// Static wrappers have no self argument, so the first Lua argument sits at stack index
			// 1.
			checkType(l,1,out a1);
			string a2;
			checkType(l,2,out a2);
			var ret=Util.JPText(a1,a2);
			// The Util result is pushed as the single return value, which is why the method
			// returns 1.
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			// The exception text, including its stack trace, becomes the Lua error message, so a
			// bad argument shows up as a Lua error rather than crashing the host.
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetJPText_s(IntPtr l) {
		try {
			UILabel a1;
			checkType(l,1,out a1);
			string a2;
			checkType(l,2,out a2);
			Util.SetJPText(a1,a2);
			// SetJPText returns nothing to Lua, so no values are pushed.
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindNames_s(IntPtr l) {
		try {
			GameObject a1;
			checkType(l,1,out a1);
			string a2;
			checkType(l,2,out a2);
			var ret=Util.FindNames(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindName_s(IntPtr l) {
		try {
			GameObject a1;
			checkType(l,1,out a1);
			string a2;
			checkType(l,2,out a2);
			var ret=Util.FindName(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UIFindName_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			var ret=Util.UIFindName(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int HierarchyTraversal_s(IntPtr l) {
		try {
			Transform a1;
			checkType(l,1,out a1);
			Action<Transform> a2;
			// The second argument must be a Lua function, which is wrapped as an Action<Transform>
			// for Util.HierarchyTraversal to invoke.
			LuaDelegation.checkDelegate(l,2,out a2);
			Util.HierarchyTraversal(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int clearTransform_s(IntPtr l) {
		try {
			GameObject a1;
			checkType(l,1,out a1);
			Util.clearTransform(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int calcAngle_s(IntPtr l) {
		try {
			Vector2 a1;
			checkType(l,1,out a1);
			Vector2 a2;
			checkType(l,2,out a2);
			var ret=Util.calcAngle(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int calcAngleAndRotSpeed_s(IntPtr l) {
		try {
			Vector2 a1;
			checkType(l,1,out a1);
			Vector2 a2;
			checkType(l,2,out a2);
			float a3;
			checkType(l,3,out a3);
			// The third argument is read as a float and passed through unchanged.
			var ret=Util.calcAngleAndRotSpeed(a1,a2,a3);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int setLayer_s(IntPtr l) {
		try {
			GameObject a1;
			checkType(l,1,out a1);
			int a2;
			checkType(l,2,out a2);
			Util.setLayer(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int setColor_s(IntPtr l) {
		try {
			GameObject a1;
			checkType(l,1,out a1);
			Color a2;
			checkType(l,2,out a2);
			Util.setColor(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int getBoundSize_s(IntPtr l) {
		try {
			GameObject a1;
			checkType(l,1,out a1);
			var ret=Util.getBoundSize(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int setRenderer_s(IntPtr l) {
		try {
			GameObject a1;
			checkType(l,1,out a1);
			bool a2;
			checkType(l,2,out a2);
			Util.setRenderer(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int switchAnimations_s(IntPtr l) {
		try {
			GameObject a1;
			checkType(l,1,out a1);
			bool a2;
			checkType(l,2,out a2);
			Util.switchAnimations(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int pauseAnimations_s(IntPtr l) {
		try {
			// The argument count and types pick which pauseAnimations overload is called.
			int argc = LuaDLL.lua_gettop(l);
			// The Animation overload is tested first. A call with a GameObject and a bool falls
			// through to the second branch.
			if(matchType(l,argc,1,typeof(Animation),typeof(bool))){
				Animation a1;
				checkType(l,1,out a1);
				bool a2;
				checkType(l,2,out a2);
				Util.pauseAnimations(a1,a2);
				return 0;
			}
			else if(matchType(l,argc,1,typeof(GameObject),typeof(bool))){
				GameObject a1;
				checkType(l,1,out a1);
				bool a2;
				checkType(l,2,out a2);
				Util.pauseAnimations(a1,a2);
				return 0;
			}
			// Neither overload matched the arguments, so a Lua error is raised instead of
			// guessing.
			LuaDLL.luaL_error(l,"No matched override function to call");
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int setSpeedAnimations_s(IntPtr l) {
		try {
			GameObject a1;
			checkType(l,1,out a1);
			float a2;
			checkType(l,2,out a2);
			Util.setSpeedAnimations(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int switchCompornents_s(IntPtr l) {
		try {
			GameObject a1;
			checkType(l,1,out a1);
			bool a2;
			checkType(l,2,out a2);
			Util.switchCompornents(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int switchChildCompornents_s(IntPtr l) {
		try {
			GameObject a1;
			checkType(l,1,out a1);
			bool a2;
			checkType(l,2,out a2);
			Util.switchChildCompornents(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Opens the "Util" table, adds each wrapper as a member, then closes it with a metatable. The
	/// first call must come first and the last call must come last.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"Util");
		addMember(l,JPText_s);
		addMember(l,SetJPText_s);
		addMember(l,FindNames_s);
		addMember(l,FindName_s);
		addMember(l,UIFindName_s);
		addMember(l,HierarchyTraversal_s);
		addMember(l,clearTransform_s);
		addMember(l,calcAngle_s);
		addMember(l,calcAngleAndRotSpeed_s);
		addMember(l,setLayer_s);
		addMember(l,setColor_s);
		addMember(l,getBoundSize_s);
		addMember(l,setRenderer_s);
		addMember(l,switchAnimations_s);
		addMember(l,pauseAnimations_s);
		addMember(l,setSpeedAnimations_s);
		addMember(l,switchCompornents_s);
		addMember(l,switchChildCompornents_s);
		// A null constructor is passed here, so only the static functions are registered.
		createTypeMetatable(l,null, typeof(Util));
	}
}
