/*
 * SLua binding that exposes CommonDialog to Lua. Each instance function takes the dialog from
 * argument 1 with checkSelf and reads the other arguments from stack slots 2 onward. It then calls
 * the C# member and returns the number of values it pushed. Any exception becomes a Lua error. reg
 * puts all of these functions on the CommonDialog type table.
 */
using System;
using LuaInterface;
using SLua;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Binds CommonDialog to Lua: opening the common dialog with a title, a message and its buttons.
/// </summary>
public class Lua_CommonDialog : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Open(IntPtr l) {
		try {
			// The stack size picks the overload: 2 means self and a callback, and 5 means self,
			// title, message, callback and button text.
			int argc = LuaDLL.lua_gettop(l);
			if(argc==2){
				CommonDialog self=(CommonDialog)checkSelf(l);
				Action<int> a1;
				// The Lua function is converted to an Action<int> delegate.
				LuaDelegation.checkDelegate(l,2,out a1);
				self.Open(a1);
				return 0;
			}
			else if(argc==5){
				CommonDialog self=(CommonDialog)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				string a2;
				checkType(l,3,out a2);
				Action<int> a3;
				LuaDelegation.checkDelegate(l,4,out a3);
				string a4;
				checkType(l,5,out a4);
				self.Open(a1,a2,a3,a4);
				return 0;
			}
			// Any other argument count is reported as a Lua error.
			LuaDLL.luaL_error(l,"No matched override function to call");
			return 0;
		}
		catch(Exception e) {
			// Exceptions are turned into Lua errors that carry the full exception text.
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Open2(IntPtr l) {
		try {
			// Open2 has no overloads; it reads self and slots 2 to 7, with the callback in slot 4.
			CommonDialog self=(CommonDialog)checkSelf(l);
			string a1;
			checkType(l,2,out a1);
			string a2;
			checkType(l,3,out a2);
			Action<int> a3;
			LuaDelegation.checkDelegate(l,4,out a3);
			string a4;
			checkType(l,5,out a4);
			string a5;
			checkType(l,6,out a5);
			string a6;
			checkType(l,7,out a6);
			self.Open2(a1,a2,a3,a4,a5,a6);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnButton0(IntPtr l) {
		try {
			CommonDialog self=(CommonDialog)checkSelf(l);
			self.OnButton0();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnButton1(IntPtr l) {
		try {
			CommonDialog self=(CommonDialog)checkSelf(l);
			self.OnButton1();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnButton2(IntPtr l) {
		try {
			CommonDialog self=(CommonDialog)checkSelf(l);
			self.OnButton2();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelTitle(IntPtr l) {
		try {
			CommonDialog self=(CommonDialog)checkSelf(l);
			pushValue(l,self.labelTitle);
			// Returns 1 because one value was pushed; the setters push nothing and return 0.
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelTitle(IntPtr l) {
		try {
			CommonDialog self=(CommonDialog)checkSelf(l);
			UILabel v;
			// The value in slot 2 is read as a UILabel.
			checkType(l,2,out v);
			self.labelTitle=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelMessage(IntPtr l) {
		try {
			CommonDialog self=(CommonDialog)checkSelf(l);
			pushValue(l,self.labelMessage);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelMessage(IntPtr l) {
		try {
			CommonDialog self=(CommonDialog)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelMessage=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttons(IntPtr l) {
		try {
			CommonDialog self=(CommonDialog)checkSelf(l);
			pushValue(l,self.buttons);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttons(IntPtr l) {
		try {
			CommonDialog self=(CommonDialog)checkSelf(l);
			UILabel[] v;
			checkType(l,2,out v);
			self.buttons=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Instance(IntPtr l) {
		try {
			// A static member, so no self is read.
			pushValue(l,CommonDialog.Instance);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		// The members added next go onto the CommonDialog type table.
		getTypeTable(l,"CommonDialog");
		addMember(l,Open);
		addMember(l,Open2);
		addMember(l,OnButton0);
		addMember(l,OnButton1);
		addMember(l,OnButton2);
		// Each field gets both a getter and a setter, with the flag set to true.
		addMember(l,"labelTitle",get_labelTitle,set_labelTitle,true);
		addMember(l,"labelMessage",get_labelMessage,set_labelMessage,true);
		addMember(l,"buttons",get_buttons,set_buttons,true);
		// Instance has no setter and, being static, has the flag set to false.
		addMember(l,"Instance",get_Instance,null,false);
		// The metatable links CommonDialog to MonoBehaviour as its parent type.
		createTypeMetatable(l,null, typeof(CommonDialog),typeof(UnityEngine.MonoBehaviour));
	}
}
