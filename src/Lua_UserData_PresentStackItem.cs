/*
 * Binds UserData.PresentStackItem to Lua through SLua, using the same slot-1 object and slot-2
 * value pattern as the other bindings. Id and Num can be read and written from scripts, while Name
 * is exposed with a getter only. Exceptions are passed to luaL_error, so scripts receive them as
 * Lua errors.
 */
using System;
using SLua;
public class Lua_UserData_PresentStackItem : LuaObject {
	public Lua_UserData_PresentStackItem() {}
	/// <summary>
	/// Creates a default PresentStackItem for scripts, for example to fill the list assigned to
	/// PresentCommand.StackItems.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(IntPtr l) {		
		try {
			UserData.PresentStackItem o;
			o=new UserData.PresentStackItem();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Id(IntPtr l) {
		try {
			UserData.PresentStackItem self=(UserData.PresentStackItem)checkSelf(l);
			pushValue(l,self.Id);
			return 1;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Id(IntPtr l) {
		try {
			UserData.PresentStackItem self=(UserData.PresentStackItem)checkSelf(l);
			// The Int32 is read from slot 2 before the assignment, so a failed read leaves Id as
			// it was.
			System.Int32 v;
			checkType(l,2,out v);
			self.Id=v;
			return 0;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Num(IntPtr l) {
		try {
			UserData.PresentStackItem self=(UserData.PresentStackItem)checkSelf(l);
			pushValue(l,self.Num);
			return 1;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Num(IntPtr l) {
		try {
			UserData.PresentStackItem self=(UserData.PresentStackItem)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.Num=v;
			return 0;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Name(IntPtr l) {
		try {
			UserData.PresentStackItem self=(UserData.PresentStackItem)checkSelf(l);
			pushValue(l,self.Name);
			return 1;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Registration order matters: getTypeTable first, then the members, then createTypeMetatable
	/// to attach the constructor.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"UserData.PresentStackItem");
		addMember(l,"Id",get_Id,set_Id,true);
		addMember(l,"Num",get_Num,set_Num,true);
		// Passing null as the setter registers Name as read-only from Lua, which is why this
		// binding has no set_Name function.
		addMember(l,"Name",get_Name,null,true);
		createTypeMetatable(l,constructor, typeof(UserData.PresentStackItem));
	}
}
