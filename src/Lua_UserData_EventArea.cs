/*
 * Exposes event area records to Lua: two int identifiers, three DateTime fields and a Locked flag,
 * each with a getter and setter that act on the instance in stack slot 1. reg registers all six as
 * instance members on the type table, then createTypeMetatable ties in constructor so scripts can
 * create new areas. No callback checks how the times relate to one another; values are stored as
 * given. Exceptions become Lua errors with the exception text.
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
/// Binds UserData.EventArea to Lua: an event area and the times it opens and closes.
/// </summary>
public class Lua_UserData_EventArea : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			UserData.EventArea o;
			o=new UserData.EventArea();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			// A failure in any callback, for example checkSelf finding no EventArea in slot 1, is
			// raised in Lua with the exception's full text.
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Id(IntPtr l) {
		try {
			UserData.EventArea self=(UserData.EventArea)checkSelf(l);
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
			UserData.EventArea self=(UserData.EventArea)checkSelf(l);
			int v;
			// Id is read from slot 2 as int; both Id and AreaId are stored without any range or
			// uniqueness check.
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
	static public int get_AreaId(IntPtr l) {
		try {
			UserData.EventArea self=(UserData.EventArea)checkSelf(l);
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
			UserData.EventArea self=(UserData.EventArea)checkSelf(l);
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
	static public int get_EnabledAt(IntPtr l) {
		try {
			UserData.EventArea self=(UserData.EventArea)checkSelf(l);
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
			UserData.EventArea self=(UserData.EventArea)checkSelf(l);
			DateTime v;
			// Slot 2 is read into a DateTime; EnabledAt, DisabledAt and ExchangeDisabledAt are all
			// set this same way, each independently of the others.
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
			UserData.EventArea self=(UserData.EventArea)checkSelf(l);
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
			UserData.EventArea self=(UserData.EventArea)checkSelf(l);
			DateTime v;
			checkType(l,2,out v);
			self.DisabledAt=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ExchangeDisabledAt(IntPtr l) {
		try {
			UserData.EventArea self=(UserData.EventArea)checkSelf(l);
			pushValue(l,self.ExchangeDisabledAt);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_ExchangeDisabledAt(IntPtr l) {
		try {
			UserData.EventArea self=(UserData.EventArea)checkSelf(l);
			DateTime v;
			checkType(l,2,out v);
			// Setting ExchangeDisabledAt touches neither DisabledAt nor EnabledAt; any ordering
			// between the three is left to the caller.
			self.ExchangeDisabledAt=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Locked(IntPtr l) {
		try {
			UserData.EventArea self=(UserData.EventArea)checkSelf(l);
			pushValue(l,self.Locked);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Locked(IntPtr l) {
		try {
			UserData.EventArea self=(UserData.EventArea)checkSelf(l);
			bool v;
			// Locked is read as a bool and stored directly; no other field changes with it.
			checkType(l,2,out v);
			self.Locked=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"UserData.EventArea");
		// Every member here passes true, since each getter and setter resolves an EventArea
		// instance through checkSelf; none is registered as static.
		addMember(l,"Id",get_Id,set_Id,true);
		addMember(l,"AreaId",get_AreaId,set_AreaId,true);
		addMember(l,"EnabledAt",get_EnabledAt,set_EnabledAt,true);
		addMember(l,"DisabledAt",get_DisabledAt,set_DisabledAt,true);
		addMember(l,"ExchangeDisabledAt",get_ExchangeDisabledAt,set_ExchangeDisabledAt,true);
		addMember(l,"Locked",get_Locked,set_Locked,true);
		// Runs after all addMember calls so the finished type table includes all six members and
		// constructor.
		createTypeMetatable(l,constructor, typeof(UserData.EventArea));
	}
}
