/*
 * Makes UserData.Present scriptable from Lua via SLua, exposing Id, Read, Action, CreatedAt and
 * Message for reading and writing, and ActionInfo for reading only. Each accessor pulls the
 * Present from stack slot 1. Each setter converts slot 2 to the property's .NET type: Int32,
 * Boolean, a Newtonsoft JToken, DateTime or string. reg lists the members on the type table and
 * then builds the metatable with the constructor.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_UserData_Present : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			UserData.Present o;
			o=new UserData.Present();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Id(IntPtr l) {
		try {
			UserData.Present self=(UserData.Present)checkSelf(l);
			pushValue(l,self.Id);
			return 1;
		}
		catch(Exception e) {
			// Reporting the full exception text through luaL_error keeps .NET exceptions from
			// crossing back into the native Lua caller.
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Id(IntPtr l) {
		try {
			UserData.Present self=(UserData.Present)checkSelf(l);
			checkType(l,2,out System.Int32 v);
			self.Id = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Read(IntPtr l) {
		try {
			UserData.Present self=(UserData.Present)checkSelf(l);
			pushValue(l,self.Read);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Read(IntPtr l) {
		try {
			UserData.Present self=(UserData.Present)checkSelf(l);
			// If checkType throws for slot 2, the catch raises a Lua error and Read keeps its old
			// value.
			checkType(l,2,out System.Boolean v);
			self.Read = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Action(IntPtr l) {
		try {
			UserData.Present self=(UserData.Present)checkSelf(l);
			pushValue(l,self.Action);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Action(IntPtr l) {
		try {
			UserData.Present self=(UserData.Present)checkSelf(l);
			// Action holds a JSON token, so a Lua script has to pass a value that checkType can
			// turn into a JToken.
			checkType(l,2,out Newtonsoft.Json.Linq.JToken v);
			self.Action = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_CreatedAt(IntPtr l) {
		try {
			UserData.Present self=(UserData.Present)checkSelf(l);
			pushValue(l,self.CreatedAt);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_CreatedAt(IntPtr l) {
		try {
			UserData.Present self=(UserData.Present)checkSelf(l);
			// CreatedAt needs a DateTime from slot 2, so the value Lua passes has to convert to
			// System.DateTime.
			checkType(l,2,out System.DateTime v);
			self.CreatedAt = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Message(IntPtr l) {
		try {
			UserData.Present self=(UserData.Present)checkSelf(l);
			pushValue(l,self.Message);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Message(IntPtr l) {
		try {
			UserData.Present self=(UserData.Present)checkSelf(l);
			checkType(l,2,out System.String v);
			self.Message = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ActionInfo(IntPtr l) {
		try {
			UserData.Present self=(UserData.Present)checkSelf(l);
			// The value is pushed as the Present returns it, and there is no matching setter.
			pushValue(l,self.ActionInfo);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"UserData.Present");
		addMember(l,"Id",get_Id,set_Id,true);
		addMember(l,"Read",get_Read,set_Read,true);
		addMember(l,"Action",get_Action,set_Action,true);
		addMember(l,"CreatedAt",get_CreatedAt,set_CreatedAt,true);
		addMember(l,"Message",get_Message,set_Message,true);
		// A null setter registers ActionInfo as read-only, so Lua can read it but cannot assign to
		// it.
		addMember(l,"ActionInfo",get_ActionInfo,null,true);
		createTypeMetatable(l,constructor, typeof(UserData.Present));
	}
}
