/*
 * Exposes UserData.StackItemTemplate to Lua through SLua, with a getter and setter for each
 * instance property and a pair for the static Dict dictionary of templates keyed by integer. reg
 * opens the type's Lua table, adds the members, and finishes with a metatable whose constructor
 * creates an empty template. Instance accessors take the object from Lua stack slot 1 and, when
 * setting, the value from slot 2. Each accessor converts exceptions into Lua errors and returns
 * the number of values it pushed.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using SLua;
public class Lua_UserData_StackItemTemplate : LuaObject {
	public Lua_UserData_StackItemTemplate() {}
	/// <summary>
	/// The attribute lets native Lua call this static method as a callback under ahead-of-time
	/// compilation.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			UserData.StackItemTemplate o;
			o=new UserData.StackItemTemplate();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			// luaL_error raises the error in the script, and the return 0 after it only completes
			// the method's paths.
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Id(IntPtr l) {
		try {
			UserData.StackItemTemplate self=(UserData.StackItemTemplate)checkSelf(l);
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
			UserData.StackItemTemplate self=(UserData.StackItemTemplate)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.Id=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Type(IntPtr l) {
		try {
			UserData.StackItemTemplate self=(UserData.StackItemTemplate)checkSelf(l);
			pushValue(l,self.Type);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Type(IntPtr l) {
		try {
			UserData.StackItemTemplate self=(UserData.StackItemTemplate)checkSelf(l);
			System.String v;
			// Type, Special and Name take strings from slot 2, while Id, Param and Order take
			// Int32 values.
			checkType(l,2,out v);
			self.Type=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Special(IntPtr l) {
		try {
			UserData.StackItemTemplate self=(UserData.StackItemTemplate)checkSelf(l);
			pushValue(l,self.Special);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Special(IntPtr l) {
		try {
			UserData.StackItemTemplate self=(UserData.StackItemTemplate)checkSelf(l);
			System.String v;
			checkType(l,2,out v);
			self.Special=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Param(IntPtr l) {
		try {
			UserData.StackItemTemplate self=(UserData.StackItemTemplate)checkSelf(l);
			pushValue(l,self.Param);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Param(IntPtr l) {
		try {
			UserData.StackItemTemplate self=(UserData.StackItemTemplate)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.Param=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Name(IntPtr l) {
		try {
			UserData.StackItemTemplate self=(UserData.StackItemTemplate)checkSelf(l);
			pushValue(l,self.Name);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Name(IntPtr l) {
		try {
			UserData.StackItemTemplate self=(UserData.StackItemTemplate)checkSelf(l);
			System.String v;
			checkType(l,2,out v);
			self.Name=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Order(IntPtr l) {
		try {
			UserData.StackItemTemplate self=(UserData.StackItemTemplate)checkSelf(l);
			pushValue(l,self.Order);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Order(IntPtr l) {
		try {
			UserData.StackItemTemplate self=(UserData.StackItemTemplate)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.Order=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Dict is static, so its getter reads no object from the stack and pushes the shared
	/// dictionary itself.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Dict(IntPtr l) {
		try {
			pushValue(l,UserData.StackItemTemplate.Dict);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Dict(IntPtr l) {
		try {
			System.Collections.Generic.Dictionary<System.Int32,UserData.StackItemTemplate> v;
			// The new dictionary is read from slot 2, although nothing is taken from slot 1.
			checkType(l,2,out v);
			// This replaces the static dictionary outright instead of editing its entries.
			UserData.StackItemTemplate.Dict=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		// getTypeTable must run before the addMember calls so they fill this type's table, and
		// createTypeMetatable must run last to close it.
		getTypeTable(l,"UserData.StackItemTemplate");
		// The final true marks an instance member whose accessors read self from slot 1.
		addMember(l,"Id",get_Id,set_Id,true);
		addMember(l,"Type",get_Type,set_Type,true);
		addMember(l,"Special",get_Special,set_Special,true);
		addMember(l,"Param",get_Param,set_Param,true);
		addMember(l,"Name",get_Name,set_Name,true);
		addMember(l,"Order",get_Order,set_Order,true);
		// Unlike every other member, Dict is registered with false, which makes it a static member
		// and matches accessors that never call checkSelf.
		addMember(l,"Dict",get_Dict,set_Dict,false);
		// The constructor passed here runs when a script creates a StackItemTemplate from Lua.
		createTypeMetatable(l,constructor, typeof(UserData.StackItemTemplate));
	}
}
