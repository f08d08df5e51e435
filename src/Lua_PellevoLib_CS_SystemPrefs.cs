using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds PellevoLib.CS.SystemPrefs to Lua: the system's preferences, typed, with their defaults.
/// </summary>
public class Lua_PellevoLib_CS_SystemPrefs : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"PellevoLib.CS.SystemPrefs");
		createTypeMetatable(l,null, typeof(PellevoLib.CS.SystemPrefs));
	}
}
