/*
 * Makes UserData.PresentCommandResult usable from Lua through SLua, using the same pattern as the
 * PresentCommand binding. reg fills a type table, and each static function reads the object from
 * Lua stack slot 1 and any argument from slot 2 before forwarding to the C# member. The type
 * exposes the Int32 properties Emerald, Gold and Scale, a Fangs list, a StackItems list, a
 * PresentCommand in Action, and an UpdateUserData method that takes a UserData object. Exceptions
 * are turned into Lua errors through luaL_error.
 */
using System;
using SLua;
using System.Collections.Generic;
public class Lua_UserData_PresentCommandResult : LuaObject {
	public Lua_UserData_PresentCommandResult() {}
	/// <summary>
	/// Calling PresentCommandResult() from Lua returns a new default instance as its one result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(IntPtr l) {		
		try {
			UserData.PresentCommandResult o;
			o=new UserData.PresentCommandResult();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Called from Lua as res:UpdateUserData(ud). Slot 2 must convert to a UserData object,
	/// otherwise checkType fails and the catch reports it. Nothing is pushed, so Lua receives no
	/// return values; any effect happens on the objects themselves.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int UpdateUserData(IntPtr l) {
		try {
			UserData.PresentCommandResult self=(UserData.PresentCommandResult)checkSelf(l);
			UserData a1;
			checkType(l,2,out a1);
			self.UpdateUserData(a1);
			return 0;
		}
		catch(Exception e) {
			// e.ToString() includes the exception type and stack trace, and that text becomes the
			// Lua error message.
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Like every getter here, this returns one pushed value; the matching setter reads an Int32
	/// from slot 2 and returns zero values.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Emerald(IntPtr l) {
		try {
			UserData.PresentCommandResult self=(UserData.PresentCommandResult)checkSelf(l);
			pushValue(l,self.Emerald);
			return 1;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Emerald(IntPtr l) {
		try {
			UserData.PresentCommandResult self=(UserData.PresentCommandResult)checkSelf(l);
			System.Int32 v;
			// The value is read before the assignment, so if slot 2 cannot be read as an Int32,
			// Emerald keeps its previous value.
			checkType(l,2,out v);
			self.Emerald=v;
			return 0;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Gold(IntPtr l) {
		try {
			UserData.PresentCommandResult self=(UserData.PresentCommandResult)checkSelf(l);
			pushValue(l,self.Gold);
			return 1;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Gold(IntPtr l) {
		try {
			UserData.PresentCommandResult self=(UserData.PresentCommandResult)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.Gold=v;
			return 0;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Scale(IntPtr l) {
		try {
			UserData.PresentCommandResult self=(UserData.PresentCommandResult)checkSelf(l);
			pushValue(l,self.Scale);
			return 1;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Scale(IntPtr l) {
		try {
			UserData.PresentCommandResult self=(UserData.PresentCommandResult)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.Scale=v;
			return 0;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Fangs(IntPtr l) {
		try {
			UserData.PresentCommandResult self=(UserData.PresentCommandResult)checkSelf(l);
			pushValue(l,self.Fangs);
			return 1;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Unlike PresentCommand.Cards, which holds PresentFang, this list's element type is
	/// MonsterFang.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Fangs(IntPtr l) {
		try {
			UserData.PresentCommandResult self=(UserData.PresentCommandResult)checkSelf(l);
			System.Collections.Generic.List<MonsterFang> v;
			checkType(l,2,out v);
			self.Fangs=v;
			return 0;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_StackItems(IntPtr l) {
		try {
			UserData.PresentCommandResult self=(UserData.PresentCommandResult)checkSelf(l);
			pushValue(l,self.StackItems);
			return 1;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Here the element type is UserData.StackItem, while PresentCommand.StackItems holds
	/// PresentStackItem. The two properties share a name but not a type.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_StackItems(IntPtr l) {
		try {
			UserData.PresentCommandResult self=(UserData.PresentCommandResult)checkSelf(l);
			System.Collections.Generic.List<UserData.StackItem> v;
			checkType(l,2,out v);
			self.StackItems=v;
			return 0;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Action(IntPtr l) {
		try {
			UserData.PresentCommandResult self=(UserData.PresentCommandResult)checkSelf(l);
			pushValue(l,self.Action);
			return 1;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Action takes a PresentCommand read from slot 2, so a script can attach a command object
	/// created through the PresentCommand binding.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Action(IntPtr l) {
		try {
			UserData.PresentCommandResult self=(UserData.PresentCommandResult)checkSelf(l);
			UserData.PresentCommand v;
			checkType(l,2,out v);
			self.Action=v;
			return 0;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Registers one method and six read-write properties. createTypeMetatable runs last, so the
	/// table is complete when the constructor is attached.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"UserData.PresentCommandResult");
		addMember(l,UpdateUserData);
		addMember(l,"Emerald",get_Emerald,set_Emerald,true);
		addMember(l,"Gold",get_Gold,set_Gold,true);
		addMember(l,"Scale",get_Scale,set_Scale,true);
		addMember(l,"Fangs",get_Fangs,set_Fangs,true);
		addMember(l,"StackItems",get_StackItems,set_StackItems,true);
		addMember(l,"Action",get_Action,set_Action,true);
		createTypeMetatable(l,constructor, typeof(UserData.PresentCommandResult));
	}
}
