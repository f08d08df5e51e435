using System;
using LuaInterface;
using SLua;
/// <summary>
/// Exposes RogueLib.CharacterType values to Lua as integer constants under their C# names.
/// </summary>
public class Lua_RogueLib_CharacterType : LuaObject {
	static public void reg(IntPtr l) {
		getEnumTable(l,"RogueLib.CharacterType");
		addMember(l,(int)RogueLib.CharacterType.Player,"Player");
		addMember(l,(int)RogueLib.CharacterType.Enemy,"Enemy");
		LuaDLL.lua_pop(l, 1);
	}
}
