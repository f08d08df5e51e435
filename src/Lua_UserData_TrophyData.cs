/*
 * Exposes UserData.TrophyData to Lua through SLua: reg registers a getter and setter for the
 * Helheim property, which holds a HelheimData object, and a constructor that makes a new
 * TrophyData. The accessors read the object from Lua stack slot 1 and the new value from slot 2,
 * and report exceptions as Lua errors.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_UserData_TrophyData : LuaObject {
	public Lua_UserData_TrophyData() {}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			UserData.TrophyData o;
			o=new UserData.TrophyData();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Helheim(IntPtr l) {
		try {
			UserData.TrophyData self=(UserData.TrophyData)checkSelf(l);
			pushValue(l,self.Helheim);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Helheim(IntPtr l) {
		try {
			UserData.TrophyData self=(UserData.TrophyData)checkSelf(l);
			UserData.HelheimData v;
			checkType(l,2,out v);
			self.Helheim=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"UserData.TrophyData");
		addMember(l,"Helheim",get_Helheim,set_Helheim,true);
		createTypeMetatable(l,constructor, typeof(UserData.TrophyData));
	}
}
