/*
 * Exposes a DungeonButtonEventManager component to Lua: three methods that lay out or fill its
 * buttons, and read-write access to five of its fields. Every wrapper first takes the component
 * from Lua stack index 1 through checkSelf and reads any further argument from index 2 on, so Lua
 * must call them with the colon syntax. reg registers the members under the class name. It passes
 * no constructor, so Lua can reach only instances that already exist.
 */
using System;
using LuaInterface;
using SLua;
using UnityEngine;
using PellevoLib.CS;
using PlayerPrefs = PellevoLib.CS.PlayerPrefs;
/// <summary>
/// Binds DungeonButtonEventManager to Lua: the event dungeons' buttons.
/// </summary>
public class Lua_DungeonButtonEventManager : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AdjustButtonPosition(IntPtr l) {
		try {
			// checkSelf takes the object at index 1. If that object is another type, the cast
			// throws, and the catch below turns the exception into a Lua error.
			DungeonButtonEventManager self=(DungeonButtonEventManager)checkSelf(l);
			self.AdjustButtonPosition();
			// The return value counts the values pushed for Lua, so a method with no result
			// returns 0.
			return 0;
		}
		catch(Exception e) {
			// ToString gives the exception type, message and stack trace, and all of it reaches
			// Lua as the error text.
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetEventButtons(IntPtr l) {
		try {
			DungeonButtonEventManager self=(DungeonButtonEventManager)checkSelf(l);
			bool a1;
			// Example: mgr:SetEventButtons(true) puts mgr at index 1 and true at index 2, which
			// becomes a1.
			checkType(l,2,out a1);
			self.SetEventButtons(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetDebugEventButtons(IntPtr l) {
		try {
			DungeonButtonEventManager self=(DungeonButtonEventManager)checkSelf(l);
			self.SetDebugEventButtons();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_arrowObject(IntPtr l) {
		try {
			DungeonButtonEventManager self=(DungeonButtonEventManager)checkSelf(l);
			// Each getter pushes the field's current value and returns 1. Each setter reads the
			// new value from index 2 and returns 0.
			pushValue(l,self.arrowObject);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_arrowObject(IntPtr l) {
		try {
			DungeonButtonEventManager self=(DungeonButtonEventManager)checkSelf(l);
			GameObject v;
			// The value read at index 2 is stored straight into the field. The only check is the
			// type conversion in checkType.
			checkType(l,2,out v);
			self.arrowObject=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonOffsetY(IntPtr l) {
		try {
			DungeonButtonEventManager self=(DungeonButtonEventManager)checkSelf(l);
			pushValue(l,self.buttonOffsetY);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonOffsetY(IntPtr l) {
		try {
			DungeonButtonEventManager self=(DungeonButtonEventManager)checkSelf(l);
			float v;
			// buttonOffsetY is read as a float, so a Lua number such as 12 is stored as 12f.
			checkType(l,2,out v);
			self.buttonOffsetY=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_objItemBonus(IntPtr l) {
		try {
			DungeonButtonEventManager self=(DungeonButtonEventManager)checkSelf(l);
			pushValue(l,self.objItemBonus);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_objItemBonus(IntPtr l) {
		try {
			DungeonButtonEventManager self=(DungeonButtonEventManager)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self.objItemBonus=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelItemBonus(IntPtr l) {
		try {
			DungeonButtonEventManager self=(DungeonButtonEventManager)checkSelf(l);
			pushValue(l,self.labelItemBonus);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelItemBonus(IntPtr l) {
		try {
			DungeonButtonEventManager self=(DungeonButtonEventManager)checkSelf(l);
			// The UILabel fields take a label component at index 2.
			UILabel v;
			checkType(l,2,out v);
			self.labelItemBonus=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelRest(IntPtr l) {
		try {
			DungeonButtonEventManager self=(DungeonButtonEventManager)checkSelf(l);
			pushValue(l,self.labelRest);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelRest(IntPtr l) {
		try {
			DungeonButtonEventManager self=(DungeonButtonEventManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelRest=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		// The Lua-side table takes the C# class name, so scripts refer to the type as
		// DungeonButtonEventManager.
		getTypeTable(l,"DungeonButtonEventManager");
		addMember(l,AdjustButtonPosition);
		addMember(l,SetEventButtons);
		addMember(l,SetDebugEventButtons);
		// Each field entry pairs a getter with a setter. The true flag makes it an instance
		// member, read through self.
		addMember(l,"arrowObject",get_arrowObject,set_arrowObject,true);
		addMember(l,"buttonOffsetY",get_buttonOffsetY,set_buttonOffsetY,true);
		addMember(l,"objItemBonus",get_objItemBonus,set_objItemBonus,true);
		addMember(l,"labelItemBonus",get_labelItemBonus,set_labelItemBonus,true);
		addMember(l,"labelRest",get_labelRest,set_labelRest,true);
		// The null constructor keeps Lua from creating this component. Naming MonoBehaviour as the
		// base type lets inherited Unity members be looked up through the same object.
		createTypeMetatable(l,null, typeof(DungeonButtonEventManager),typeof(UnityEngine.MonoBehaviour));
	}
}
