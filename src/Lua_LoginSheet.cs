/*
 * Exposes LoginSheet to Lua through SLua. Callbacks for Id, Name and Bonuses act on the instance
 * that checkSelf returns from the Lua stack. Bonuses is pushed whole as one object, and its setter
 * replaces the list with one converted from argument 2. Dict is different: its callbacks never
 * call checkSelf and read or write the static LoginSheet.Dict directly. reg registers Dict with
 * false, so it is a static member of the type table, not an instance member. Assigning Dict from
 * Lua therefore replaces the one dictionary that all C# code reading LoginSheet.Dict sees. Every
 * callback turns an exception into a Lua error carrying the exception text and returns the number
 * of values it pushed.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using SLua;

public class Lua_LoginSheet : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int constructor(IntPtr l) {
		try {
			LoginSheet created = new LoginSheet();
			pushValue(l, (object)created);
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
			LoginSheet self = (LoginSheet)checkSelf(l);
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
			LoginSheet self = (LoginSheet)checkSelf(l);
			string value;
			checkType(l, 2, out value);
			self.Id = value;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
		}
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Name(IntPtr l) {
		try {
			LoginSheet self = (LoginSheet)checkSelf(l);
			pushValue(l, self.Name);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_Name(IntPtr l) {
		try {
			LoginSheet self = (LoginSheet)checkSelf(l);
			string value;
			checkType(l, 2, out value);
			self.Name = value;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
		}
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Bonuses(IntPtr l) {
		try {
			LoginSheet self = (LoginSheet)checkSelf(l);
			// The list is pushed as one object and not copied into a Lua table, so Lua works on
			// the same list that the sheet holds.
			pushValue(l, (object)self.Bonuses);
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
			LoginSheet self = (LoginSheet)checkSelf(l);
			List<LoginBonus> value;
			checkType<List<LoginBonus>>(l, 2, out value);
			self.Bonuses = value;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
		}
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Dict(IntPtr l) {
		try {
			// No instance is needed here because Dict is static.
			pushValue(l, (object)LoginSheet.Dict);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_Dict(IntPtr l) {
		try {
			Dictionary<string, LoginSheet> value;
			// Only argument 2 is read as the new dictionary, and argument 1 is ignored.
			checkType<Dictionary<string, LoginSheet>>(l, 2, out value);
			LoginSheet.Dict = value;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
		}
		return 0;
	}

	public static void reg(IntPtr l) {
		getTypeTable(l, "LoginSheet");
		addMember(l, "Id", get_Id, set_Id, true);
		addMember(l, "Name", get_Name, set_Name, true);
		addMember(l, "Bonuses", get_Bonuses, set_Bonuses, true);
		// The false flag marks Dict as a static member, which matches callbacks that never read an
		// instance.
		addMember(l, "Dict", get_Dict, set_Dict, false);
		createTypeMetatable(l, constructor, typeof(LoginSheet));
	}
}
