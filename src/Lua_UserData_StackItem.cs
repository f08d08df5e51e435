/*
 * Exposes UserData.StackItem to Lua scripts through SLua. reg builds the type's Lua table with a
 * getter for each property and setters only for Id, StackItemId, Num and Template, then closes it
 * with a metatable whose constructor makes a new instance. Each accessor reads the object from Lua
 * stack slot 1 and, when setting, the new value from slot 2. Each one turns exceptions into Lua
 * errors rather than letting them reach native code.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_UserData_StackItem : LuaObject {
	public Lua_UserData_StackItem() {}
	/// <summary>
	/// The attribute lets native Lua call this static method as a callback under ahead-of-time
	/// compilation, and every accessor below needs it too.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			UserData.StackItem o;
			o=new UserData.StackItem();
			pushValue(l,o);
			// Returning 1 tells Lua that one result, the new object, is on the stack.
			return 1;
		}
		catch(Exception e) {
			// luaL_error raises the error in the calling script, and the return after it only
			// gives the method a value on every path.
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Id(IntPtr l) {
		try {
			// If slot 1 does not hold a StackItem the cast throws, and the catch below reports it
			// as a Lua error.
			UserData.StackItem self=(UserData.StackItem)checkSelf(l);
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
			UserData.StackItem self=(UserData.StackItem)checkSelf(l);
			System.Int32 v;
			// Slot 2 holds the assigned value because slot 1 is the object itself.
			checkType(l,2,out v);
			self.Id=v;
			// Setters push nothing, so they report 0 results.
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_StackItemId(IntPtr l) {
		try {
			UserData.StackItem self=(UserData.StackItem)checkSelf(l);
			pushValue(l,self.StackItemId);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_StackItemId(IntPtr l) {
		try {
			UserData.StackItem self=(UserData.StackItem)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.StackItemId=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Num(IntPtr l) {
		try {
			UserData.StackItem self=(UserData.StackItem)checkSelf(l);
			pushValue(l,self.Num);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Num(IntPtr l) {
		try {
			UserData.StackItem self=(UserData.StackItem)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.Num=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Template(IntPtr l) {
		try {
			UserData.StackItem self=(UserData.StackItem)checkSelf(l);
			pushValue(l,self.Template);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Template(IntPtr l) {
		try {
			UserData.StackItem self=(UserData.StackItem)checkSelf(l);
			UserData.StackItemTemplate v;
			// Unlike the integer setters, this value must be a StackItemTemplate object.
			checkType(l,2,out v);
			self.Template=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Type, Special, Param, Name and Order have getters only, and reg registers them with a null
	/// setter, so Lua sees them as read-only.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Type(IntPtr l) {
		try {
			UserData.StackItem self=(UserData.StackItem)checkSelf(l);
			pushValue(l,self.Type);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Special(IntPtr l) {
		try {
			UserData.StackItem self=(UserData.StackItem)checkSelf(l);
			pushValue(l,self.Special);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Param(IntPtr l) {
		try {
			UserData.StackItem self=(UserData.StackItem)checkSelf(l);
			pushValue(l,self.Param);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Name(IntPtr l) {
		try {
			UserData.StackItem self=(UserData.StackItem)checkSelf(l);
			pushValue(l,self.Name);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Order(IntPtr l) {
		try {
			UserData.StackItem self=(UserData.StackItem)checkSelf(l);
			pushValue(l,self.Order);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		// getTypeTable must come first so the addMember calls below fill this type's table, and
		// createTypeMetatable must come last to finish it.
		getTypeTable(l,"UserData.StackItem");
		// The value true marks each member here as an instance member whose accessors read self
		// from slot 1.
		addMember(l,"Id",get_Id,set_Id,true);
		addMember(l,"StackItemId",get_StackItemId,set_StackItemId,true);
		addMember(l,"Num",get_Num,set_Num,true);
		addMember(l,"Template",get_Template,set_Template,true);
		addMember(l,"Type",get_Type,null,true);
		addMember(l,"Special",get_Special,null,true);
		addMember(l,"Param",get_Param,null,true);
		addMember(l,"Name",get_Name,null,true);
		addMember(l,"Order",get_Order,null,true);
		createTypeMetatable(l,constructor, typeof(UserData.StackItem));
	}
}
