/*
 * Exposes UserData.EventDungeon to Lua through SLua. reg builds the type's table, pairs each
 * property name with a getter and setter, and attaches constructor as the way to create new
 * instances. Every callback uses the same stack protocol: the object being read or written sits at
 * stack index 1, and a setter's new value sits at index 2. The int each callback returns tells Lua
 * how many values it pushed. Any managed exception is turned into a Lua error that carries the
 * exception's full text.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_UserData_EventDungeon : LuaObject {
	/// <summary>
	/// The attribute marks this static method as callable from native Lua code, which ahead-of-time
	/// compiled builds need for methods passed as native callbacks.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			// The constructor reads nothing from the stack, so any arguments a Lua script passes
			// to it have no effect on the new object.
			UserData.EventDungeon o;
			o=new UserData.EventDungeon();
			pushValue(l,o);
			// Returning 1 tells Lua that one result, the new object, is on the stack.
			return 1;
		}
		catch(Exception e) {
			// luaL_error hands the exception text, stack trace included through ToString, to the
			// calling script as a Lua error; the return after it only gives the method a value to
			// compile with.
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Id(IntPtr l) {
		try {
			// checkSelf fetches the value at stack index 1, the instance the script indexed; if it
			// is another type, the cast throws InvalidCastException and the catch below turns that
			// into a Lua error.
			UserData.EventDungeon self=(UserData.EventDungeon)checkSelf(l);
			pushValue(l,self.Id);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Id(IntPtr l) {
		try {
			UserData.EventDungeon self=(UserData.EventDungeon)checkSelf(l);
			int v;
			// checkType fills v from index 2, because index 1 holds the instance being written to.
			checkType(l,2,out v);
			self.Id=v;
			// A setter pushes nothing, so it reports zero results.
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DungeonId(IntPtr l) {
		try {
			UserData.EventDungeon self=(UserData.EventDungeon)checkSelf(l);
			pushValue(l,self.DungeonId);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DungeonId(IntPtr l) {
		try {
			UserData.EventDungeon self=(UserData.EventDungeon)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.DungeonId=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_AreaId(IntPtr l) {
		try {
			UserData.EventDungeon self=(UserData.EventDungeon)checkSelf(l);
			pushValue(l,self.AreaId);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_AreaId(IntPtr l) {
		try {
			UserData.EventDungeon self=(UserData.EventDungeon)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.AreaId=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_StaminaRate(IntPtr l) {
		try {
			UserData.EventDungeon self=(UserData.EventDungeon)checkSelf(l);
			pushValue(l,self.StaminaRate);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_StaminaRate(IntPtr l) {
		try {
			UserData.EventDungeon self=(UserData.EventDungeon)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.StaminaRate=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_BurstRate(IntPtr l) {
		try {
			UserData.EventDungeon self=(UserData.EventDungeon)checkSelf(l);
			pushValue(l,self.BurstRate);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_BurstRate(IntPtr l) {
		try {
			UserData.EventDungeon self=(UserData.EventDungeon)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.BurstRate=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ExpRate(IntPtr l) {
		try {
			UserData.EventDungeon self=(UserData.EventDungeon)checkSelf(l);
			pushValue(l,self.ExpRate);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_ExpRate(IntPtr l) {
		try {
			UserData.EventDungeon self=(UserData.EventDungeon)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.ExpRate=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DropRate(IntPtr l) {
		try {
			UserData.EventDungeon self=(UserData.EventDungeon)checkSelf(l);
			pushValue(l,self.DropRate);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DropRate(IntPtr l) {
		try {
			UserData.EventDungeon self=(UserData.EventDungeon)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.DropRate=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_GoldRate(IntPtr l) {
		try {
			UserData.EventDungeon self=(UserData.EventDungeon)checkSelf(l);
			pushValue(l,self.GoldRate);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_GoldRate(IntPtr l) {
		try {
			UserData.EventDungeon self=(UserData.EventDungeon)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.GoldRate=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_EnabledAt(IntPtr l) {
		try {
			UserData.EventDungeon self=(UserData.EventDungeon)checkSelf(l);
			pushValue(l,self.EnabledAt);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_EnabledAt(IntPtr l) {
		try {
			UserData.EventDungeon self=(UserData.EventDungeon)checkSelf(l);
			// EnabledAt and DisabledAt are DateTime, so these setters use the DateTime overload of
			// checkType instead of the int one used above; no ordering between the two times is
			// enforced here.
			System.DateTime v;
			checkType(l,2,out v);
			self.EnabledAt=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DisabledAt(IntPtr l) {
		try {
			UserData.EventDungeon self=(UserData.EventDungeon)checkSelf(l);
			pushValue(l,self.DisabledAt);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DisabledAt(IntPtr l) {
		try {
			UserData.EventDungeon self=(UserData.EventDungeon)checkSelf(l);
			System.DateTime v;
			checkType(l,2,out v);
			self.DisabledAt=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		// getTypeTable opens the table for this type name; the addMember calls below fill it and
		// createTypeMetatable finishes it, so they must run in this order.
		getTypeTable(l,"UserData.EventDungeon");
		// Each addMember binds a Lua field name to its getter and setter; the trailing true
		// registers it as an instance member, accessed on an object rather than on the type.
		addMember(l,"Id",get_Id,set_Id,true);
		addMember(l,"DungeonId",get_DungeonId,set_DungeonId,true);
		addMember(l,"AreaId",get_AreaId,set_AreaId,true);
		addMember(l,"StaminaRate",get_StaminaRate,set_StaminaRate,true);
		addMember(l,"BurstRate",get_BurstRate,set_BurstRate,true);
		addMember(l,"ExpRate",get_ExpRate,set_ExpRate,true);
		addMember(l,"DropRate",get_DropRate,set_DropRate,true);
		addMember(l,"GoldRate",get_GoldRate,set_GoldRate,true);
		addMember(l,"EnabledAt",get_EnabledAt,set_EnabledAt,true);
		addMember(l,"DisabledAt",get_DisabledAt,set_DisabledAt,true);
		// createTypeMetatable installs constructor as the way Lua creates instances and ties the
		// table to the managed type, so pushed EventDungeon objects expose these members.
		createTypeMetatable(l,constructor, typeof(UserData.EventDungeon));
	}
}
