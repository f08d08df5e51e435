/*
 * Gives Lua scripts a constructor for UserData.FriendStatInfo and read and write access to its two
 * int properties. reg must run against the Lua state before scripts use the type name, since it
 * builds the table that the getters and setters hang on. Every callback turns a thrown exception
 * into a Lua error.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_UserData_FriendStatInfo : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			UserData.FriendStatInfo o;
			o=new UserData.FriendStatInfo();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_UserId(IntPtr l) {
		try {
			UserData.FriendStatInfo self=(UserData.FriendStatInfo)checkSelf(l);
			pushValue(l,self.UserId);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_UserId(IntPtr l) {
		try {
			UserData.FriendStatInfo self=(UserData.FriendStatInfo)checkSelf(l);
			int v;
			// The value comes from index 2 because index 1 is the FriendStatInfo instance being
			// written to.
			checkType(l,2,out v);
			self.UserId=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_FriendLotNum(IntPtr l) {
		try {
			UserData.FriendStatInfo self=(UserData.FriendStatInfo)checkSelf(l);
			pushValue(l,self.FriendLotNum);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_FriendLotNum(IntPtr l) {
		try {
			UserData.FriendStatInfo self=(UserData.FriendStatInfo)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.FriendLotNum=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"UserData.FriendStatInfo");
		addMember(l,"UserId",get_UserId,set_UserId,true);
		addMember(l,"FriendLotNum",get_FriendLotNum,set_FriendLotNum,true);
		createTypeMetatable(l,constructor, typeof(UserData.FriendStatInfo));
	}
}
