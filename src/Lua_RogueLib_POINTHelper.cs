/*
 * Exposes the static helpers of RogueLib.POINTHelper to Lua. Each callback reads its arguments
 * from slot 1 on, because no object or type table precedes them, and then pushes its results. reg
 * registers the helpers with no constructor, so scripts can call them but cannot create a
 * POINTHelper.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_RogueLib_POINTHelper : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CalcLeftTopRightBottom_s(IntPtr l) {
		try {
			RogueLib.POINT a1;
			checkType(l,1,out a1);
			int a2;
			checkType(l,2,out a2);
			RogueLib.POINT a3;
			RogueLib.POINT a4;
			// The two out parameters become two Lua results in order, so a script receives them as
			// local a, b = ..., with a3 first.
			RogueLib.POINTHelper.CalcLeftTopRightBottom(a1,a2,out a3,out a4);
			pushValue(l,a3);
			pushValue(l,a4);
			return 2;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int InMapPoint_s(IntPtr l) {
		try {
			int a1;
			checkType(l,1,out a1);
			int a2;
			checkType(l,2,out a2);
			// Only two ints are accepted here, so a POINT must be split into x and y before the
			// call.
			var ret=RogueLib.POINTHelper.InMapPoint(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int InMapArray_s(IntPtr l) {
		try {
			int a1;
			checkType(l,1,out a1);
			int a2;
			checkType(l,2,out a2);
			var ret=RogueLib.POINTHelper.InMapArray(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CreatePoint_s(IntPtr l) {
		try {
			int a1;
			checkType(l,1,out a1);
			int a2;
			checkType(l,2,out a2);
			var ret=RogueLib.POINTHelper.CreatePoint(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.POINTHelper");
		addMember(l,CalcLeftTopRightBottom_s);
		addMember(l,InMapPoint_s);
		addMember(l,InMapArray_s);
		addMember(l,CreatePoint_s);
		createTypeMetatable(l,null, typeof(RogueLib.POINTHelper));
	}
}
