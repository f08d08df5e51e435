/*
 * Exposes UserData.PresentCommand to Lua scripts through SLua. reg builds a Lua type table holding
 * two methods and five read-write properties, then attaches a metatable whose constructor creates
 * new instances. Every other function here is a Lua-callable function that receives the Lua state
 * pointer, reads the target object from stack slot 1 and any argument from slot 2, calls the
 * matching C# member, and returns how many values it pushed. Each one catches any exception and
 * passes its text to luaL_error, so a failed conversion or call reaches the calling script as a
 * Lua error.
 */
using System;
using SLua;
using System.Collections.Generic;
public class Lua_UserData_PresentCommand : LuaObject {
	public Lua_UserData_PresentCommand() {}
	/// <summary>
	/// The callback attribute lets the Lua runtime invoke this through a function pointer. From
	/// Lua, calling the type creates a fresh PresentCommand with its default field values and
	/// pushes it as the single result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(IntPtr l) {		
		try {
			UserData.PresentCommand o;
			o=new UserData.PresentCommand();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			// ToString includes the exception type and stack trace, so the Lua error message
			// carries the whole C# failure.
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Called as cmd:ToDescriptionString(flag). For cmd:ToDescriptionString(true), slot 1 holds cmd
	/// and slot 2 holds true, so a1 becomes true and the returned value is pushed as the one
	/// result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int ToDescriptionString(IntPtr l) {
		try {
			UserData.PresentCommand self=(UserData.PresentCommand)checkSelf(l);
			System.Boolean a1;
			// If slot 2 cannot be read as a Boolean, checkType fails before the method is called
			// and the catch below reports it.
			checkType(l,2,out a1);
			var ret=self.ToDescriptionString(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Takes no Lua arguments beyond the object itself; whatever GetDisplayInfo returns is handed
	/// to pushValue for conversion.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetDisplayInfo(IntPtr l) {
		try {
			UserData.PresentCommand self=(UserData.PresentCommand)checkSelf(l);
			var ret=self.GetDisplayInfo();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Getters push the current property value and report one result. Setters read the new value
	/// from slot 2 and report zero results, because a Lua assignment expects none.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Emerald(IntPtr l) {
		try {
			UserData.PresentCommand self=(UserData.PresentCommand)checkSelf(l);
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
			UserData.PresentCommand self=(UserData.PresentCommand)checkSelf(l);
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
			UserData.PresentCommand self=(UserData.PresentCommand)checkSelf(l);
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
			UserData.PresentCommand self=(UserData.PresentCommand)checkSelf(l);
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
			UserData.PresentCommand self=(UserData.PresentCommand)checkSelf(l);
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
			UserData.PresentCommand self=(UserData.PresentCommand)checkSelf(l);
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
	static public int get_StackItems(IntPtr l) {
		try {
			UserData.PresentCommand self=(UserData.PresentCommand)checkSelf(l);
			pushValue(l,self.StackItems);
			return 1;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The property is simply assigned the list read from slot 2; nothing is appended to the
	/// previous list.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_StackItems(IntPtr l) {
		try {
			UserData.PresentCommand self=(UserData.PresentCommand)checkSelf(l);
			System.Collections.Generic.List<UserData.PresentStackItem> v;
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
	static public int get_Cards(IntPtr l) {
		try {
			UserData.PresentCommand self=(UserData.PresentCommand)checkSelf(l);
			pushValue(l,self.Cards);
			return 1;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Cards holds PresentFang entries, which have their own binding with a constructor, so scripts
	/// can build each element before assigning the list.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Cards(IntPtr l) {
		try {
			UserData.PresentCommand self=(UserData.PresentCommand)checkSelf(l);
			System.Collections.Generic.List<UserData.PresentFang> v;
			checkType(l,2,out v);
			self.Cards=v;
			return 0;
		}
		catch(Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Registration must start with getTypeTable and end with createTypeMetatable. Members added
	/// between them are the whole Lua-visible surface of the type.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"UserData.PresentCommand");
		// Methods are registered by delegate alone, while the properties below pass their Lua name
		// together with a getter and setter pair.
		addMember(l,ToDescriptionString);
		addMember(l,GetDisplayInfo);
		addMember(l,"Emerald",get_Emerald,set_Emerald,true);
		addMember(l,"Gold",get_Gold,set_Gold,true);
		addMember(l,"Scale",get_Scale,set_Scale,true);
		addMember(l,"StackItems",get_StackItems,set_StackItems,true);
		addMember(l,"Cards",get_Cards,set_Cards,true);
		// Closes the type table and installs constructor, so calling the type from Lua runs the
		// constructor above.
		createTypeMetatable(l,constructor, typeof(UserData.PresentCommand));
	}
}
