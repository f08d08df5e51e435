/*
 * Exposes LoginBonusResult to Lua through SLua with one constructor and getter and setter
 * callbacks for the three fields. Each callback gets the instance with checkSelf, touches one
 * field, and returns how many values it pushed: 1 for getters and the constructor, 0 for setters.
 * The two array fields are pushed as object arrays. Their setters convert Lua argument 2 into the
 * exact element array type before replacing the field, so a Lua value replaces the whole array and
 * never edits it in place. reg fills the type table named LoginBonusResult with the three fields
 * as instance members and then creates its metatable. Exceptions are turned into Lua errors that
 * carry the exception text.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_LoginBonusResult : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int constructor(IntPtr l) {
		try {
			LoginBonusResult created = new LoginBonusResult();
			pushValue(l, (object)created);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_LoginSheets(IntPtr l) {
		try {
			LoginBonusResult self = (LoginBonusResult)checkSelf(l);
			// The cast to object[] selects the object-array overload of pushValue, and array
			// covariance allows it for the element type.
			pushValue(l, (object[])self.LoginSheets);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_LoginSheets(IntPtr l) {
		try {
			LoginBonusResult self = (LoginBonusResult)checkSelf(l);
			LoginBonusResult.LoginSheetElement[] value;
			// checkType with the concrete array type converts argument 2 into a LoginSheetElement
			// array before it replaces the field.
			checkType<LoginBonusResult.LoginSheetElement[]>(l, 2, out value);
			self.LoginSheets = value;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
		}
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Bonuses(IntPtr l) {
		try {
			LoginBonusResult self = (LoginBonusResult)checkSelf(l);
			pushValue(l, (object[])self.Bonuses);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_Bonuses(IntPtr l) {
		try {
			LoginBonusResult self = (LoginBonusResult)checkSelf(l);
			LoginBonusResult.BonusElement[] value;
			checkType<LoginBonusResult.BonusElement[]>(l, 2, out value);
			self.Bonuses = value;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
		}
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_HasBonus(IntPtr l) {
		try {
			LoginBonusResult self = (LoginBonusResult)checkSelf(l);
			pushValue(l, self.HasBonus);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_HasBonus(IntPtr l) {
		try {
			LoginBonusResult self = (LoginBonusResult)checkSelf(l);
			bool value;
			// The bool value uses the non-generic checkType overload, just as the int and string
			// setters elsewhere do.
			checkType(l, 2, out value);
			self.HasBonus = value;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
		}
		return 0;
	}

	public static void reg(IntPtr l) {
		getTypeTable(l, "LoginBonusResult");
		addMember(l, "LoginSheets", get_LoginSheets, set_LoginSheets, true);
		addMember(l, "Bonuses", get_Bonuses, set_Bonuses, true);
		addMember(l, "HasBonus", get_HasBonus, set_HasBonus, true);
		// createTypeMetatable comes last, after every member has been added to the table that
		// getTypeTable opened.
		createTypeMetatable(l, constructor, typeof(LoginBonusResult));
	}
}
