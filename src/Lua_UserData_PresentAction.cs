/*
 * Exposes UserData.PresentAction to Lua via SLua. Scripts can construct one, call GetDisplayInfo
 * on it, and read or write Emerald, Scale and Gold as Int32. They can also read or write
 * StackItems and Cards as arrays of the nested StackItemInfo and FangInfo types. Calls and
 * property accesses pass the PresentAction as argument 1, and setters read the new value from
 * argument 2; reg adds every member before createTypeMetatable closes the type.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_UserData_PresentAction : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			UserData.PresentAction o;
			o=new UserData.PresentAction();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Wraps the instance method for Lua. The receiver comes from slot 1, the method is called with
	/// no arguments, and its result is pushed as the single return value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetDisplayInfo(IntPtr l) {
		try {
			UserData.PresentAction self=(UserData.PresentAction)checkSelf(l);
			var ret=self.GetDisplayInfo();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Emerald(IntPtr l) {
		try {
			UserData.PresentAction self=(UserData.PresentAction)checkSelf(l);
			pushValue(l,self.Emerald);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Emerald(IntPtr l) {
		try {
			UserData.PresentAction self=(UserData.PresentAction)checkSelf(l);
			// Emerald takes its new Int32 from slot 2, since slot 1 holds the PresentAction
			// itself.
			checkType(l,2,out System.Int32 v);
			self.Emerald=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Scale(IntPtr l) {
		try {
			UserData.PresentAction self=(UserData.PresentAction)checkSelf(l);
			pushValue(l,self.Scale);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Scale(IntPtr l) {
		try {
			UserData.PresentAction self=(UserData.PresentAction)checkSelf(l);
			checkType(l,2,out System.Int32 v);
			self.Scale=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Gold(IntPtr l) {
		try {
			UserData.PresentAction self=(UserData.PresentAction)checkSelf(l);
			pushValue(l,self.Gold);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Gold(IntPtr l) {
		try {
			UserData.PresentAction self=(UserData.PresentAction)checkSelf(l);
			checkType(l,2,out System.Int32 v);
			self.Gold=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_StackItems(IntPtr l) {
		try {
			UserData.PresentAction self=(UserData.PresentAction)checkSelf(l);
			pushValue(l,self.StackItems);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_StackItems(IntPtr l) {
		try {
			UserData.PresentAction self=(UserData.PresentAction)checkSelf(l);
			// The whole array is replaced in one assignment, so Lua must pass something that
			// checkType converts to StackItemInfo[].
			checkType(l,2,out UserData.PresentAction.StackItemInfo[] v);
			self.StackItems=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Cards(IntPtr l) {
		try {
			UserData.PresentAction self=(UserData.PresentAction)checkSelf(l);
			pushValue(l,self.Cards);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Cards(IntPtr l) {
		try {
			UserData.PresentAction self=(UserData.PresentAction)checkSelf(l);
			// Cards is typed as an array of FangInfo, so slot 2 must convert to FangInfo[] before
			// the old array is replaced.
			checkType(l,2,out UserData.PresentAction.FangInfo[] v);
			self.Cards=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"UserData.PresentAction");
		// Registered by delegate alone, so the Lua-side name is taken from the method,
		// GetDisplayInfo.
		addMember(l,GetDisplayInfo);
		addMember(l,"Emerald",get_Emerald,set_Emerald,true);
		addMember(l,"Scale",get_Scale,set_Scale,true);
		addMember(l,"Gold",get_Gold,set_Gold,true);
		addMember(l,"StackItems",get_StackItems,set_StackItems,true);
		addMember(l,"Cards",get_Cards,set_Cards,true);
		// This must come after the addMember calls, because it completes the type from the table
		// built above and the constructor that creates instances from Lua.
		createTypeMetatable(l,constructor, typeof(UserData.PresentAction));
	}
}
