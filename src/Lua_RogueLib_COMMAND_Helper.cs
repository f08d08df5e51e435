/*
 * Forwards Lua calls to the static RogueLib.COMMAND.Helper functions that clear buffers, queue
 * commands, objects, music and sound entries, run a callback, and build actions. Each wrapper
 * reads its arguments from the Lua stack by position, calls the helper, and returns the number of
 * values it pushed back to Lua. Any exception becomes a Lua error that carries the exception text.
 * Add_s and CreateAction_s choose among C# overloads from the Lua arguments. reg must run on a Lua
 * state before scripts can reach any of the ten functions through the RogueLib.COMMAND.Helper
 * table.
 */
using System;
using LuaInterface;
using SLua;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
/// <summary>
/// Binds the RogueLib.COMMAND.Helper functions to Lua: queueing commands, messages and sounds.
/// </summary>
public class Lua_RogueLib_COMMAND_Helper : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ClearBuffer_s(IntPtr l) {
		try {
			// Takes no arguments and pushes nothing, so the Lua call yields no values.
			RogueLib.COMMAND.Helper.ClearBuffer();
			return 0;
		}
		catch(Exception e) {
			// luaL_error raises a Lua error in the calling script; e.ToString() includes the
			// exception type, message and .NET stack trace.
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ClearContinueBuffer_s(IntPtr l) {
		try {
			RogueLib.COMMAND.Helper.ClearContinueBuffer();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Add_s(IntPtr l) {
		try {
			// argc is the number of arguments Lua passed. Each branch below tries one C# overload,
			// and the first one whose count and types all match is used. The order of the tests
			// therefore decides which overload runs when a value would fit more than one type.
			int argc = LuaDLL.lua_gettop(l);
			if(matchType(l,argc,1,typeof(RogueLib.COMMAND.DATA))){
				RogueLib.COMMAND.DATA a1;
				checkType(l,1,out a1);
				RogueLib.COMMAND.Helper.Add(a1);
				return 0;
			}
			else if(matchType(l,argc,1,typeof(RogueLib.COMMAND.ACTION))){
				RogueLib.COMMAND.ACTION a1;
				// ACTION arrives from Lua as an integer, so checkEnum converts it to the enum
				// instead of checkType.
				checkEnum(l,1,out a1);
				RogueLib.COMMAND.Helper.Add(a1);
				return 0;
			}
			else if(matchType(l,argc,1,typeof(RogueLib.COMMAND.ACTION),typeof(string))){
				RogueLib.COMMAND.ACTION a1;
				checkEnum(l,1,out a1);
				string a2;
				checkType(l,2,out a2);
				RogueLib.COMMAND.Helper.Add(a1,a2);
				return 0;
			}
			else if(matchType(l,argc,1,typeof(RogueLib.COMMAND.ACTION),typeof(string),typeof(string))){
				RogueLib.COMMAND.ACTION a1;
				checkEnum(l,1,out a1);
				string a2;
				checkType(l,2,out a2);
				string a3;
				checkType(l,3,out a3);
				RogueLib.COMMAND.Helper.Add(a1,a2,a3);
				return 0;
			}
			else if(matchType(l,argc,1,typeof(RogueLib.COMMAND.ACTION),typeof(string),typeof(string),typeof(string))){
				RogueLib.COMMAND.ACTION a1;
				checkEnum(l,1,out a1);
				string a2;
				checkType(l,2,out a2);
				string a3;
				checkType(l,3,out a3);
				string a4;
				checkType(l,4,out a4);
				RogueLib.COMMAND.Helper.Add(a1,a2,a3,a4);
				return 0;
			}
			else if(matchType(l,argc,1,typeof(string))){
				string a1;
				checkType(l,1,out a1);
				RogueLib.COMMAND.Helper.Add(a1);
				return 0;
			}
			else if(matchType(l,argc,1,typeof(string),typeof(string))){
				string a1;
				checkType(l,1,out a1);
				string a2;
				checkType(l,2,out a2);
				RogueLib.COMMAND.Helper.Add(a1,a2);
				return 0;
			}
			// This is reached when no branch matched, for example a call with no arguments or with
			// five; the script then fails with this message.
			LuaDLL.luaL_error(l,"No matched override function to call");
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddObject_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			System.Object a2;
			// The second argument is read as System.Object, so whatever Lua value is given is
			// passed on as an object.
			checkType(l,2,out a2);
			RogueLib.COMMAND.Helper.AddObject(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddBGMContinue_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			RogueLib.COMMAND.Helper.AddBGMContinue(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddBGMFade_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			RogueLib.COMMAND.Helper.AddBGMFade(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddBGM_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			RogueLib.COMMAND.Helper.AddBGM(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddSE_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			RogueLib.COMMAND.Helper.AddSE(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Do_s(IntPtr l) {
		try {
			System.Func<float> a1;
			// checkDelegate turns the Lua function at position 1 into a Func<float>. Helper.Do
			// receives that delegate, so invoking it runs the Lua function.
			LuaDelegation.checkDelegate(l,1,out a1);
			RogueLib.COMMAND.Helper.Do(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CreateAction_s(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// Unlike Add_s, this picks the overload by argument count alone. A non-string argument
			// fails inside checkType and surfaces as a Lua error, and counts other than 1 to 3
			// fall through to the error below.
			if(argc==1){
				string a1;
				checkType(l,1,out a1);
				var ret=RogueLib.COMMAND.Helper.CreateAction(a1);
				// Returns one result: the value CreateAction built, converted by pushValue.
				pushValue(l,ret);
				return 1;
			}
			else if(argc==2){
				string a1;
				checkType(l,1,out a1);
				string a2;
				checkType(l,2,out a2);
				var ret=RogueLib.COMMAND.Helper.CreateAction(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(argc==3){
				string a1;
				checkType(l,1,out a1);
				string a2;
				checkType(l,2,out a2);
				string a3;
				checkType(l,3,out a3);
				var ret=RogueLib.COMMAND.Helper.CreateAction(a1,a2,a3);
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
	static public void reg(IntPtr l) {
		// Fills the Lua table for RogueLib.COMMAND.Helper with each wrapper, then closes it with
		// createTypeMetatable. The null constructor leaves Lua no way to create a Helper instance.
		getTypeTable(l,"RogueLib.COMMAND.Helper");
		addMember(l,ClearBuffer_s);
		addMember(l,ClearContinueBuffer_s);
		addMember(l,Add_s);
		addMember(l,AddObject_s);
		addMember(l,AddBGMContinue_s);
		addMember(l,AddBGMFade_s);
		addMember(l,AddBGM_s);
		addMember(l,AddSE_s);
		addMember(l,Do_s);
		addMember(l,CreateAction_s);
		createTypeMetatable(l,null, typeof(RogueLib.COMMAND.Helper));
	}
}
