/*
 * Binds UserStat to Lua with SLua, offering a constructor plus a getter for each public member and
 * a setter where UserStat allows one. Each accessor reads self from stack slot 1 and, for setters,
 * the new value from slot 2. Getters push one value and return 1, while setters assign and return
 * 0. Every function turns a caught .NET exception into a Lua error carrying its text.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_UserStat : LuaObject {
	/// <summary>
	/// Creates a UserStat with default values. StatId, Num and OrigNum start at 0, and Name, Desc
	/// and Template start at null, since nothing in UserStat assigns them.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int constructor(IntPtr l) {
		try {
			UserStat instance = new UserStat();
			pushValue(l, instance);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_StatId(IntPtr l) {
		try {
			UserStat self = (UserStat)checkSelf(l);
			pushValue(l, self.StatId);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The slot 2 value is converted to int before assignment. An argument that cannot be converted
	/// fails in checkType and reaches Lua as an error; Num and OrigNum below work the same way.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_StatId(IntPtr l) {
		try {
			UserStat self = (UserStat)checkSelf(l);
			int value;
			checkType(l, 2, out value);
			self.StatId = value;
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Num(IntPtr l) {
		try {
			UserStat self = (UserStat)checkSelf(l);
			pushValue(l, self.Num);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_Num(IntPtr l) {
		try {
			UserStat self = (UserStat)checkSelf(l);
			int value;
			checkType(l, 2, out value);
			self.Num = value;
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_OrigNum(IntPtr l) {
		try {
			UserStat self = (UserStat)checkSelf(l);
			pushValue(l, self.OrigNum);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_OrigNum(IntPtr l) {
		try {
			UserStat self = (UserStat)checkSelf(l);
			int value;
			checkType(l, 2, out value);
			self.OrigNum = value;
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Name, Desc and Template have private setters in UserStat, so only getters are registered and
	/// Lua cannot assign them.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Name(IntPtr l) {
		try {
			UserStat self = (UserStat)checkSelf(l);
			pushValue(l, self.Name);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Desc(IntPtr l) {
		try {
			UserStat self = (UserStat)checkSelf(l);
			pushValue(l, self.Desc);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Template(IntPtr l) {
		try {
			UserStat self = (UserStat)checkSelf(l);
			pushValue(l, self.Template);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Builds the UserStat type table for a Lua state. The true flag marks every member as an
	/// instance member, and unlike the UserPvp binding, no base type is passed to
	/// createTypeMetatable.
	/// </summary>
	public static void reg(IntPtr l) {
		getTypeTable(l, "UserStat");
		addMember(l, "StatId", get_StatId, set_StatId, true);
		addMember(l, "Num", get_Num, set_Num, true);
		addMember(l, "OrigNum", get_OrigNum, set_OrigNum, true);
		addMember(l, "Name", get_Name, null, true);
		addMember(l, "Desc", get_Desc, null, true);
		addMember(l, "Template", get_Template, null, true);
		createTypeMetatable(l, constructor, typeof(UserStat));
	}
}
