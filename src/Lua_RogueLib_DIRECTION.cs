/*
 * Registers the nine DIRECTION members in a Lua enum table as their integer values, so scripts
 * compare directions as numbers.
 */
using System;
using LuaInterface;
using SLua;
/// <summary>
/// Exposes RogueLib.DIRECTION values to Lua as integer constants under their C# names.
/// </summary>
public class Lua_RogueLib_DIRECTION : LuaObject {
	static public void reg(IntPtr l) {
		getEnumTable(l,"RogueLib.DIRECTION");
		addMember(l,(int)RogueLib.DIRECTION.NONE,"NONE");
		addMember(l,(int)RogueLib.DIRECTION.SOUTHWEST,"SOUTHWEST");
		addMember(l,(int)RogueLib.DIRECTION.SOUTHEAST,"SOUTHEAST");
		addMember(l,(int)RogueLib.DIRECTION.NORTHWEST,"NORTHWEST");
		addMember(l,(int)RogueLib.DIRECTION.NORTHEAST,"NORTHEAST");
		addMember(l,(int)RogueLib.DIRECTION.SOUTH,"SOUTH");
		addMember(l,(int)RogueLib.DIRECTION.NORTH,"NORTH");
		addMember(l,(int)RogueLib.DIRECTION.WEST,"WEST");
		addMember(l,(int)RogueLib.DIRECTION.EAST,"EAST");
		// Pops the table that getEnumTable left on the stack, keeping the stack balanced.
		LuaDLL.lua_pop(l, 1);
	}
}
