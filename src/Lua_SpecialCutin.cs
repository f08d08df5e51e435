/*
 * Exposes SpecialCutin to Lua through SLua. Each static function reads its arguments off the Lua
 * stack, calls the matching SpecialCutin member, and pushes any result back. Instance functions
 * get the target with checkSelf and read their arguments from slot 2 on. Open_s and OpenL_s take
 * no self and read the SpecialCutinOption from slot 1. reg builds the SpecialCutin type table that
 * ties these functions to Lua names. An exception from a check or a call becomes a Lua error that
 * carries its text.
 */
using System;
using LuaInterface;
using SLua;
using UniRx;
using UnityEngine;
/// <summary>
/// Binds SpecialCutin to Lua: opening a cut-in from its option, and its labels and objects.
/// </summary>
public class Lua_SpecialCutin : LuaObject {
	/// <summary>
	/// Creates a SpecialCutin with new and pushes it; the returned count of 1 tells Lua that one
	/// value was pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			SpecialCutin o;
			o=new SpecialCutin();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			// Turns any exception from the stack checks or the call into a Lua error whose message
			// is the exception's full ToString text, stack trace included.
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Open_s(IntPtr l) {
		try {
			SpecialCutinOption a1;
			checkType(l,1,out a1);
			// Whatever Open returns for the option is pushed as the single Lua result; OpenL_s
			// below does the same through OpenL.
			var ret=SpecialCutin.Open(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenL_s(IntPtr l) {
		try {
			SpecialCutinOption a1;
			checkType(l,1,out a1);
			var ret=SpecialCutin.OpenL(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Expects self, a SpecialCutinOption and an AsyncSubject&lt;Unit&gt; in stack slots 1 to 3. It
	/// pushes nothing, so the Lua call returns no values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Init(IntPtr l) {
		try {
			SpecialCutin self=(SpecialCutin)checkSelf(l);
			SpecialCutinOption a1;
			checkType(l,2,out a1);
			AsyncSubject<Unit> a2;
			checkType(l,3,out a2);
			self.Init(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnCloseClick(IntPtr l) {
		try {
			SpecialCutin self=(SpecialCutin)checkSelf(l);
			self.OnCloseClick();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_titleLabel(IntPtr l) {
		try {
			SpecialCutin self=(SpecialCutin)checkSelf(l);
			pushValue(l,self.titleLabel);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Setters read the new value from slot 2 because slot 1 holds the SpecialCutin itself. A value
	/// that is not a UILabel fails checkType and becomes a Lua error before the field changes.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_titleLabel(IntPtr l) {
		try {
			SpecialCutin self=(SpecialCutin)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.titleLabel=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_messageLabel(IntPtr l) {
		try {
			SpecialCutin self=(SpecialCutin)checkSelf(l);
			pushValue(l,self.messageLabel);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_messageLabel(IntPtr l) {
		try {
			SpecialCutin self=(SpecialCutin)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.messageLabel=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_fairyContainer(IntPtr l) {
		try {
			SpecialCutin self=(SpecialCutin)checkSelf(l);
			pushValue(l,self.fairyContainer);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_fairyContainer(IntPtr l) {
		try {
			SpecialCutin self=(SpecialCutin)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self.fairyContainer=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_finishEffect(IntPtr l) {
		try {
			SpecialCutin self=(SpecialCutin)checkSelf(l);
			pushValue(l,self.finishEffect);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_finishEffect(IntPtr l) {
		try {
			SpecialCutin self=(SpecialCutin)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self.finishEffect=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Registers methods by their own names and each property with its getter and setter. The final
	/// true marks a property as read from an object rather than from the type table.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"SpecialCutin");
		addMember(l,Open_s);
		addMember(l,OpenL_s);
		addMember(l,Init);
		addMember(l,OnCloseClick);
		addMember(l,"titleLabel",get_titleLabel,set_titleLabel,true);
		addMember(l,"messageLabel",get_messageLabel,set_messageLabel,true);
		addMember(l,"fairyContainer",get_fairyContainer,set_fairyContainer,true);
		addMember(l,"finishEffect",get_finishEffect,set_finishEffect,true);
		// Supplies the constructor above and names MonoBehaviour as the base type of
		// SpecialCutin's Lua metatable.
		createTypeMetatable(l,constructor, typeof(SpecialCutin),typeof(UnityEngine.MonoBehaviour));
	}
}
