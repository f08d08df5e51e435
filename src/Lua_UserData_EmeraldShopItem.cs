/*
 * Lets Lua scripts create shop item objects and read or write their nine per-item fields, plus a
 * string-keyed item dictionary held on the class itself. Per-item callbacks first resolve the
 * object in stack slot 1 with checkSelf; the Dict callbacks skip that step because they touch only
 * the static field. reg must run against a Lua state before scripts use the type: it opens the
 * type table, registers each member, and finishes with createTypeMetatable, which also hooks up
 * constructor. Failures in any callback surface in Lua as errors carrying the full exception text.
 */
using System;
using LuaInterface;
using SLua;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;
/// <summary>
/// Binds UserData.EmeraldShopItem to Lua, with the shared Dict of the shop's items.
/// </summary>
public class Lua_UserData_EmeraldShopItem : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			UserData.EmeraldShopItem o;
			o=new UserData.EmeraldShopItem();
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
			// checkSelf yields the object in slot 1; if that object is not an EmeraldShopItem the
			// cast throws and the catch reports it.
			UserData.EmeraldShopItem self=(UserData.EmeraldShopItem)checkSelf(l);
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
			UserData.EmeraldShopItem self=(UserData.EmeraldShopItem)checkSelf(l);
			string v;
			// checkType reads slot 2 as a string; setters return 0 since they leave no results for
			// Lua.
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
	static public int get_Name(IntPtr l) {
		try {
			UserData.EmeraldShopItem self=(UserData.EmeraldShopItem)checkSelf(l);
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
			UserData.EmeraldShopItem self=(UserData.EmeraldShopItem)checkSelf(l);
			string v;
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
	static public int get_Desc(IntPtr l) {
		try {
			UserData.EmeraldShopItem self=(UserData.EmeraldShopItem)checkSelf(l);
			pushValue(l,self.Desc);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Desc(IntPtr l) {
		try {
			UserData.EmeraldShopItem self=(UserData.EmeraldShopItem)checkSelf(l);
			string v;
			checkType(l,2,out v);
			self.Desc=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Image(IntPtr l) {
		try {
			UserData.EmeraldShopItem self=(UserData.EmeraldShopItem)checkSelf(l);
			pushValue(l,self.Image);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Image(IntPtr l) {
		try {
			UserData.EmeraldShopItem self=(UserData.EmeraldShopItem)checkSelf(l);
			string v;
			checkType(l,2,out v);
			self.Image=v;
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
			UserData.EmeraldShopItem self=(UserData.EmeraldShopItem)checkSelf(l);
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
			UserData.EmeraldShopItem self=(UserData.EmeraldShopItem)checkSelf(l);
			int v;
			// Order is read into an int, unlike the string fields above; Price, RequireHomeLevel
			// and StackItemId follow the same int pattern.
			checkType(l,2,out v);
			self.Order=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Price(IntPtr l) {
		try {
			UserData.EmeraldShopItem self=(UserData.EmeraldShopItem)checkSelf(l);
			pushValue(l,self.Price);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Price(IntPtr l) {
		try {
			UserData.EmeraldShopItem self=(UserData.EmeraldShopItem)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.Price=v;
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
			UserData.EmeraldShopItem self=(UserData.EmeraldShopItem)checkSelf(l);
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
			UserData.EmeraldShopItem self=(UserData.EmeraldShopItem)checkSelf(l);
			UserData.PresentCommand v;
			// Action is read as a UserData.PresentCommand, so slot 2 must hold a value checkType
			// can convert to that type.
			checkType(l,2,out v);
			self.Action=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_RequireHomeLevel(IntPtr l) {
		try {
			UserData.EmeraldShopItem self=(UserData.EmeraldShopItem)checkSelf(l);
			pushValue(l,self.RequireHomeLevel);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_RequireHomeLevel(IntPtr l) {
		try {
			UserData.EmeraldShopItem self=(UserData.EmeraldShopItem)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.RequireHomeLevel=v;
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
			UserData.EmeraldShopItem self=(UserData.EmeraldShopItem)checkSelf(l);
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
			UserData.EmeraldShopItem self=(UserData.EmeraldShopItem)checkSelf(l);
			int v;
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
	static public int get_Dict(IntPtr l) {
		try {
			// No checkSelf here: the value comes from the static field, so nothing in slot 1 is
			// needed.
			pushValue(l,UserData.EmeraldShopItem.Dict);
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
			Dictionary<string, UserData.EmeraldShopItem> v;
			// The dictionary arrives from slot 2 and replaces the whole static reference; code
			// reading EmeraldShopItem.Dict afterwards sees the new one, not a merge with the old
			// entries.
			checkType(l,2,out v);
			UserData.EmeraldShopItem.Dict=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"UserData.EmeraldShopItem");
		// The final true goes with callbacks that read an instance through checkSelf.
		addMember(l,"Id",get_Id,set_Id,true);
		addMember(l,"Name",get_Name,set_Name,true);
		addMember(l,"Desc",get_Desc,set_Desc,true);
		addMember(l,"Image",get_Image,set_Image,true);
		addMember(l,"Order",get_Order,set_Order,true);
		addMember(l,"Price",get_Price,set_Price,true);
		addMember(l,"Action",get_Action,set_Action,true);
		addMember(l,"RequireHomeLevel",get_RequireHomeLevel,set_RequireHomeLevel,true);
		addMember(l,"StackItemId",get_StackItemId,set_StackItemId,true);
		// Dict is registered with false, matching its static callbacks that never read an
		// instance.
		addMember(l,"Dict",get_Dict,set_Dict,false);
		// Called last, after every member is in the type table, to complete the Lua type and
		// attach constructor as the way to create new items.
		createTypeMetatable(l,constructor, typeof(UserData.EmeraldShopItem));
	}
}
