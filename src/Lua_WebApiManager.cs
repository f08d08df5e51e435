/*
 * Exposes WebApiManager to Lua scripts through SLua. Each static function reads its arguments off
 * the Lua stack by position, calls the matching WebApiManager member, pushes any result and
 * returns how many values it pushed. Instance methods take the manager object at stack index 1 and
 * their arguments from index 2, while the static calls read theirs from index 1. Any exception
 * becomes a Lua error that carries the exception text. reg has to run against a Lua state to build
 * the type table, add the functions and properties, and attach the metatable that links in the
 * constructor and base type.
 */
using LuaInterface;
using SLua;
using System;
public class Lua_WebApiManager : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			WebApiManager o;
			o=new WebApiManager();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			// luaL_error raises a Lua error with the full exception text, so the script sees the
			// C# failure instead of a silent nil result.
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Request(IntPtr l) {
		try {
			// checkSelf reads the receiver at index 1, so the script's arguments start at index 2:
			// a string, a JToken, then two Lua functions that LuaDelegation wraps as an Action of
			// JToken and an Action of Int32.
			WebApiManager self=(WebApiManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			Newtonsoft.Json.Linq.JToken a2;
			checkType<Newtonsoft.Json.Linq.JToken>(l,3,out a2);
			System.Action<Newtonsoft.Json.Linq.JToken> a3;
			LuaDelegation.checkDelegate(l,4,out a3);
			System.Action<System.Int32> a4;
			LuaDelegation.checkDelegate(l,5,out a4);
			// The YieldInstruction returned by Request is pushed as the one result.
			UnityEngine.YieldInstruction ret=self.Request(a1,a2,a3,a4);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Login(IntPtr l) {
		try {
			WebApiManager self=(WebApiManager)checkSelf(l);
			System.Action a1;
			// Index 2 holds a Lua function that becomes the parameterless Action passed to Login.
			LuaDelegation.checkDelegate(l,2,out a1);
			UnityEngine.YieldInstruction ret=self.Login(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetAll(IntPtr l) {
		try {
			WebApiManager self=(WebApiManager)checkSelf(l);
			System.Action a1;
			// Index 2 holds a Lua function that becomes the parameterless Action passed to GetAll.
			LuaDelegation.checkDelegate(l,2,out a1);
			UnityEngine.YieldInstruction ret=self.GetAll(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SendLog(IntPtr l) {
		try {
			WebApiManager self=(WebApiManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			Newtonsoft.Json.Linq.JToken a2;
			checkType<Newtonsoft.Json.Linq.JToken>(l,3,out a2);
			self.SendLog(a1,a2);
			// SendLog returns void, so nothing is pushed and the count is 0.
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetInstance_s(IntPtr l) {
		try {
			WebApiManager o;
			// Pushes the object returned by GetInstance, unlike constructor, which always builds a
			// new one.
			o=WebApiManager.GetInstance();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Clear_s(IntPtr l) {
		try {
			WebApiManager.Clear();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int RequestL_s(IntPtr l) {
		try {
			System.String a1;
			// No receiver is read here, so the string and the JToken come from indexes 1 and 2.
			checkType(l,1,out a1);
			Newtonsoft.Json.Linq.JToken a2;
			checkType<Newtonsoft.Json.Linq.JToken>(l,2,out a2);
			// The UniRx observable of Object is pushed back to Lua as a single value.
			UniRx.IObservable<System.Object> ret=WebApiManager.RequestL(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_WEBAPI_URL(IntPtr l) {
		try {
			pushValue(l,WebApiManager.WEBAPI_URL);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_WEBAPI_URL(IntPtr l) {
		try {
			System.String v;
			// For property setters, index 1 holds the receiver, so the new value is read from
			// index 2.
			checkType(l,2,out v);
			WebApiManager.WEBAPI_URL=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MAINTENANCE_URL(IntPtr l) {
		try {
			pushValue(l,WebApiManager.MAINTENANCE_URL);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsUseNetwork(IntPtr l) {
		try {
			pushValue(l,WebApiManager.IsUseNetwork);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsUseNetwork(IntPtr l) {
		try {
			System.Boolean v;
			checkType(l,2,out v);
			WebApiManager.IsUseNetwork=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsRedirect(IntPtr l) {
		try {
			pushValue(l,WebApiManager.IsRedirect);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsRedirect(IntPtr l) {
		try {
			System.Boolean v;
			checkType(l,2,out v);
			WebApiManager.IsRedirect=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DeviceId(IntPtr l) {
		try {
			pushValue(l,WebApiManager.DeviceId);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DeviceId(IntPtr l) {
		try {
			System.String v;
			checkType(l,2,out v);
			WebApiManager.DeviceId=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_State(IntPtr l) {
		try {
			// The enum is pushed as its integer value, so Lua receives a number rather than a
			// name.
			pushEnum(l, (int)WebApiManager.State);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"WebApiManager");
		addMember(l,Request);
		addMember(l,Login);
		addMember(l,GetAll);
		addMember(l,SendLog);
		addMember(l,GetInstance_s);
		addMember(l,Clear_s);
		addMember(l,RequestL_s);
		addMember(l,"WEBAPI_URL",get_WEBAPI_URL,set_WEBAPI_URL,false);
		// MAINTENANCE_URL and State are given null setters, so Lua can only read them.
		addMember(l,"MAINTENANCE_URL",get_MAINTENANCE_URL,null,false);
		addMember(l,"IsUseNetwork",get_IsUseNetwork,set_IsUseNetwork,false);
		addMember(l,"IsRedirect",get_IsRedirect,set_IsRedirect,false);
		addMember(l,"DeviceId",get_DeviceId,set_DeviceId,false);
		addMember(l,"State",get_State,null,false);
		// Registers constructor as the Lua-side constructor for the WebApiManager type and names
		// MonoAutoSingleton<WebApiManager> as its base type.
		createTypeMetatable(l,constructor, typeof(WebApiManager),typeof(MonoAutoSingleton<WebApiManager>));
	}
}
