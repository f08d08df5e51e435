/*
 * Forwards Lua calls to the static RogueLib.DIRECTIONExtension functions, passing the direction as
 * the first argument. Each wrapper reads the direction at position 1 with checkEnum, calls the
 * matching function and returns one result. Functions that yield a DIRECTION push it with
 * pushEnum, so Lua gets the same integer that the RogueLib.DIRECTION table holds.
 */
using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds the RogueLib.DIRECTIONExtension helpers to Lua as static functions that take the direction first.
/// </summary>
public class Lua_RogueLib_DIRECTIONExtension : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ToPos_s(IntPtr l) {
		try {
			RogueLib.DIRECTION a1;
			// checkEnum converts the Lua integer to DIRECTION, and this wrapper does not check the
			// value against the named members.
			checkEnum(l,1,out a1);
			var ret=RogueLib.DIRECTIONExtension.ToPos(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Inverse_s(IntPtr l) {
		try {
			RogueLib.DIRECTION a1;
			checkEnum(l,1,out a1);
			var ret=RogueLib.DIRECTIONExtension.Inverse(a1);
			// The result goes back as a plain integer, so Lua can compare it with
			// RogueLib.DIRECTION.NORTH and the other constants.
			pushEnum(l,(int)ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Rotate_s(IntPtr l) {
		try {
			RogueLib.DIRECTION a1;
			checkEnum(l,1,out a1);
			int a2;
			// The second argument is an int that is passed to Rotate unchanged.
			checkType(l,2,out a2);
			var ret=RogueLib.DIRECTIONExtension.Rotate(a1,a2);
			pushEnum(l,(int)ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ToNumber_s(IntPtr l) {
		try {
			RogueLib.DIRECTION a1;
			checkEnum(l,1,out a1);
			var ret=RogueLib.DIRECTIONExtension.ToNumber(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Random_s(IntPtr l) {
		try {
			// Random reads no arguments and returns its direction as an integer.
			var ret=RogueLib.DIRECTIONExtension.Random();
			pushEnum(l,(int)ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ToName_s(IntPtr l) {
		try {
			RogueLib.DIRECTION a1;
			checkEnum(l,1,out a1);
			var ret=RogueLib.DIRECTIONExtension.ToName(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.DIRECTIONExtension");
		addMember(l,ToPos_s);
		addMember(l,Inverse_s);
		addMember(l,Rotate_s);
		addMember(l,ToNumber_s);
		addMember(l,Random_s);
		addMember(l,ToName_s);
		createTypeMetatable(l,null, typeof(RogueLib.DIRECTIONExtension));
	}
}
