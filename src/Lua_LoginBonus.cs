/*
 * Exposes LoginBonus to Lua through SLua. Each static callback gets the target object from the Lua
 * stack, reads or writes one field, and returns the number of values it left on the stack. reg
 * opens the Lua type table named LoginBonus and adds the three fields as instance members, each
 * with a getter and setter pair. It then builds the metatable whose constructor callback makes a
 * new LoginBonus. Any exception inside a callback becomes a Lua error that carries the exception
 * text.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_LoginBonus : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int constructor(IntPtr l) {
		try {
			LoginBonus created = new LoginBonus();
			pushValue(l, (object)created);
			// Returning 1 tells Lua that the new object is the one result.
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Id(IntPtr l) {
		try {
			LoginBonus self = (LoginBonus)checkSelf(l);
			pushValue(l, self.Id);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_Id(IntPtr l) {
		try {
			LoginBonus self = (LoginBonus)checkSelf(l);
			int value;
			// Argument 1 is the object that checkSelf reads, and argument 2 is the value being
			// assigned.
			checkType(l, 2, out value);
			self.Id = value;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
		}
		// Setters push nothing, so they report zero results.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_SheetId(IntPtr l) {
		try {
			LoginBonus self = (LoginBonus)checkSelf(l);
			pushValue(l, self.SheetId);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_SheetId(IntPtr l) {
		try {
			LoginBonus self = (LoginBonus)checkSelf(l);
			string value;
			checkType(l, 2, out value);
			self.SheetId = value;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
		}
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Action(IntPtr l) {
		try {
			LoginBonus self = (LoginBonus)checkSelf(l);
			// Action is cast to object so that the object overload of pushValue is used.
			pushValue(l, (object)self.Action);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_Action(IntPtr l) {
		try {
			LoginBonus self = (LoginBonus)checkSelf(l);
			UserData.PresentCommand value;
			checkType<UserData.PresentCommand>(l, 2, out value);
			self.Action = value;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
		}
		return 0;
	}

	public static void reg(IntPtr l) {
		getTypeTable(l, "LoginBonus");
		addMember(l, "Id", get_Id, set_Id, true);
		addMember(l, "SheetId", get_SheetId, set_SheetId, true);
		addMember(l, "Action", get_Action, set_Action, true);
		createTypeMetatable(l, constructor, typeof(LoginBonus));
	}
}
