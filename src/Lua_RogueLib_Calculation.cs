/*
 * Forwards Lua calls to the static RogueLib.Calculation functions for percentages, value bounds,
 * dice, distance, random rates, sort values and number conversion, and exposes ContinuousState as
 * a read-only value. Each wrapper reads typed arguments from the Lua stack by position, calls the
 * function and pushes its result. The three functions that take a ref argument also push the
 * argument's value after the call as a second result. Exceptions turn into Lua errors, and reg
 * fills the RogueLib.Calculation table for a Lua state.
 */
using System;
using LuaInterface;
using SLua;
using UnityEngine;
using RogueLib;
using CodeStage.AntiCheat.ObscuredTypes;
/// <summary>
/// Binds the RogueLib.Calculation helpers to Lua as static functions; a ref argument comes back as an extra result.
/// </summary>
public class Lua_RogueLib_Calculation : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CalcPercent_s(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// The (int, int) form is tested first, so a call whose second value passes both the
			// int check and the float check goes to the integer overload. Any other argument count
			// or shape ends in the error below.
			if(matchType(l,argc,1,typeof(int),typeof(int))){
				int a1;
				checkType(l,1,out a1);
				int a2;
				checkType(l,2,out a2);
				var ret=RogueLib.Calculation.CalcPercent(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(int),typeof(float))){
				int a1;
				checkType(l,1,out a1);
				float a2;
				checkType(l,2,out a2);
				var ret=RogueLib.Calculation.CalcPercent(a1,a2);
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
	static public int CalcValueMaxMin_s(IntPtr l) {
		try {
			int a1;
			checkType(l,1,out a1);
			int a2;
			checkType(l,2,out a2);
			int a3;
			checkType(l,3,out a3);
			int a4;
			checkType(l,4,out a4);
			// The four ints are passed in Lua order, positions 1 to 4; this wrapper does not check
			// their ranges or ordering.
			var ret=RogueLib.Calculation.CalcValueMaxMin(a1,a2,a3,a4);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int RollDice_s(IntPtr l) {
		try {
			int a1;
			checkType(l,1,out a1);
			int a2;
			checkType(l,2,out a2);
			int a3;
			checkType(l,3,out a3);
			// Three integer arguments, one integer result pushed back to Lua.
			var ret=RogueLib.Calculation.RollDice(a1,a2,a3);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int calcDistance_s(IntPtr l) {
		try {
			int a1;
			checkType(l,1,out a1);
			int a2;
			checkType(l,2,out a2);
			int a3;
			checkType(l,3,out a3);
			int a4;
			checkType(l,4,out a4);
			var ret=RogueLib.Calculation.calcDistance(a1,a2,a3,a4);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int newStateRateCount_s(IntPtr l) {
		try {
			ObscuredInt a1;
			checkType(l,1,out a1);
			// newStateRateCount may change a1 through ref, and a Lua number cannot be passed by
			// reference. The wrapper therefore returns the function's result first and the updated
			// a1 second, so a script writes r, count = Calculation.newStateRateCount(count).
			var ret=RogueLib.Calculation.newStateRateCount(ref a1);
			pushValue(l,ret);
			pushValue(l,a1);
			return 2;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int RandomRate_s(IntPtr l) {
		try {
			int a1;
			checkType(l,1,out a1);
			var ret=RogueLib.Calculation.RandomRate(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int getSortValue_s(IntPtr l) {
		try {
			// Takes no arguments; any arguments Lua passes are never read.
			var ret=RogueLib.Calculation.getSortValue();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ByteToInt_s(IntPtr l) {
		try {
			byte a1;
			checkType(l,1,out a1);
			// Uses the same ref pattern: two results, the int from ByteToInt and then the byte as
			// it stands after the call.
			var ret=RogueLib.Calculation.ByteToInt(ref a1);
			pushValue(l,ret);
			pushValue(l,a1);
			return 2;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UShortToInt_s(IntPtr l) {
		try {
			ushort a1;
			checkType(l,1,out a1);
			// Uses the ref pattern again, with the ushort returned as the second result.
			var ret=RogueLib.Calculation.UShortToInt(ref a1);
			pushValue(l,ret);
			pushValue(l,a1);
			return 2;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ContinuousState(IntPtr l) {
		try {
			pushValue(l,RogueLib.Calculation.ContinuousState);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.Calculation");
		addMember(l,CalcPercent_s);
		addMember(l,CalcValueMaxMin_s);
		addMember(l,RollDice_s);
		addMember(l,calcDistance_s);
		addMember(l,newStateRateCount_s);
		addMember(l,RandomRate_s);
		addMember(l,getSortValue_s);
		addMember(l,ByteToInt_s);
		addMember(l,UShortToInt_s);
		// ContinuousState gets a getter only and false for the instance flag, so Lua reads it from
		// the type table and cannot assign it.
		addMember(l,"ContinuousState",get_ContinuousState,null,false);
		createTypeMetatable(l,null, typeof(RogueLib.Calculation));
	}
}
