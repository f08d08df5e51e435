/*
 * Exposes UserData.QuestSummaryClass to Lua scripts through SLua. reg builds the type's Lua table
 * with a constructor and four int properties: Found, Achieved, LastFound and LastAchieved. Each
 * callback follows the Lua C function convention: it reads its arguments from the stack at l and
 * returns how many values it pushed. The getters and setters find the instance with checkSelf, so
 * Lua calls them on an object of this type. Exceptions are turned into Lua errors carrying the
 * exception text instead of escaping into native code.
 */
using System;

public class Lua_UserData_QuestSummaryClass : SLua.LuaObject {
	public Lua_UserData_QuestSummaryClass() {
	}
	/// <summary>
	/// The attribute marks this static method as a native-callable delegate target, which
	/// ahead-of-time compiled runtimes need for callbacks coming from Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(IntPtr l) {
		UserData.QuestSummaryClass o;
		int ret;
		try {
			o = new UserData.QuestSummaryClass();
			SLua.LuaObject.pushValue(l, o);
			ret = 1;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			ret = 0;
		}
		return ret;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Found(IntPtr l) {
		UserData.QuestSummaryClass ret;
		int result;
		try {
			ret=(UserData.QuestSummaryClass)SLua.LuaObject.checkSelf(l);

			SLua.LuaObject.pushValue(l,ret.Found);
			result=1;
		}
		catch(Exception ex) {
			LuaInterface.LuaDLL.luaL_error(l, ex.ToString());
			result = 0;
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Found(IntPtr l) {
		UserData.QuestSummaryClass obj;
		int arg0;
		int result;
		try {
			obj=(UserData.QuestSummaryClass)SLua.LuaObject.checkSelf(l);

			SLua.LuaObject.checkType(l, 2, out arg0);
			obj.Found = arg0;
			result=0;
		}
		catch(Exception ex) {
			LuaInterface.LuaDLL.luaL_error(l, ex.ToString());
			result = 0;
		}
		return result;

	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Achieved(IntPtr l) {
		UserData.QuestSummaryClass ret;
		int result;
		try {
			ret=(UserData.QuestSummaryClass)SLua.LuaObject.checkSelf(l);

			SLua.LuaObject.pushValue(l,ret.Achieved);
			result=1;
		}
		catch(Exception ex) {
			LuaInterface.LuaDLL.luaL_error(l, ex.ToString());
			result = 0;
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Achieved(IntPtr l) {
		UserData.QuestSummaryClass obj;
		int arg0;
		int result;
		try {
			obj=(UserData.QuestSummaryClass)SLua.LuaObject.checkSelf(l);

			SLua.LuaObject.checkType(l, 2, out arg0);
			obj.Achieved = arg0;
			result=0;
		}
		catch(Exception ex) {
			LuaInterface.LuaDLL.luaL_error(l, ex.ToString());
			result = 0;
		}
		return result;

	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_LastFound(IntPtr l) {
		UserData.QuestSummaryClass ret;
		int result;
		try {
			ret=(UserData.QuestSummaryClass)SLua.LuaObject.checkSelf(l);

			SLua.LuaObject.pushValue(l,ret.LastFound);
			result=1;
		}
		catch(Exception ex) {
			LuaInterface.LuaDLL.luaL_error(l, ex.ToString());
			result = 0;
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_LastFound(IntPtr l) {
		UserData.QuestSummaryClass obj;
		int arg0;
		int result;
		try {
			obj=(UserData.QuestSummaryClass)SLua.LuaObject.checkSelf(l);

			SLua.LuaObject.checkType(l, 2, out arg0);
			obj.LastFound = arg0;
			result=0;
		}
		catch(Exception ex) {
			LuaInterface.LuaDLL.luaL_error(l, ex.ToString());
			result = 0;
		}
		return result;

	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_LastAchieved(IntPtr l) {
		UserData.QuestSummaryClass ret;
		int result;
		try {
			ret=(UserData.QuestSummaryClass)SLua.LuaObject.checkSelf(l);

			SLua.LuaObject.pushValue(l,ret.LastAchieved);
			result=1;
		}
		catch(Exception ex) {
			LuaInterface.LuaDLL.luaL_error(l, ex.ToString());
			result = 0;
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_LastAchieved(IntPtr l) {
		UserData.QuestSummaryClass obj;
		int arg0;
		int result;
		try {
			obj=(UserData.QuestSummaryClass)SLua.LuaObject.checkSelf(l);

			SLua.LuaObject.checkType(l, 2, out arg0);
			obj.LastAchieved = arg0;
			result=0;
		}
		catch(Exception ex) {
			LuaInterface.LuaDLL.luaL_error(l, ex.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// The members are added after getTypeTable and before createTypeMetatable. createTypeMetatable
	/// then ties the constructor callback to the CLR type.
	/// </summary>
	static public void reg(IntPtr l) {
		SLua.LuaObject.getTypeTable(l,"UserData.QuestSummaryClass");
		SLua.LuaObject.addMember(l, "Found",new LuaInterface.LuaCSFunction(get_Found), new LuaInterface.LuaCSFunction(set_Found),true);
		SLua.LuaObject.addMember(l, "Achieved",new LuaInterface.LuaCSFunction(get_Achieved), new LuaInterface.LuaCSFunction(set_Achieved),true);
		SLua.LuaObject.addMember(l, "LastFound",new LuaInterface.LuaCSFunction(get_LastFound), new LuaInterface.LuaCSFunction(set_LastFound),true);
		SLua.LuaObject.addMember(l, "LastAchieved",new LuaInterface.LuaCSFunction(get_LastAchieved), new LuaInterface.LuaCSFunction(set_LastAchieved),true);
		SLua.LuaObject.createTypeMetatable(l, new LuaInterface.LuaCSFunction(constructor), typeof(UserData.QuestSummaryClass));
	}
}
