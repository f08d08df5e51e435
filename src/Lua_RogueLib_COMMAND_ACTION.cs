/* WARNING: Generated code, modify if you must! */

using System;
using SLua;
using LuaInterface;

/// <summary>
/// Exposes the RogueLib.COMMAND.ACTION enum to Lua as a table of named integer constants.
/// </summary>
public class Lua_RogueLib_COMMAND_ACTION : LuaObject
{
    static public void reg(IntPtr l)
    {
        // getEnumTable pushes a table for the enum name. Each addMember then stores one member
        // under its name as its int value, so Lua code compares against plain numbers rather than
        // enum objects.
        getEnumTable(l, "RogueLib.COMMAND.ACTION");
        addMember(l, (int)RogueLib.COMMAND.ACTION.NONE, "NONE");
        addMember(l, (int)RogueLib.COMMAND.ACTION.RESET, "RESET");
        addMember(l, (int)RogueLib.COMMAND.ACTION.IDLE, "IDLE");
        addMember(l, (int)RogueLib.COMMAND.ACTION.MESSAGE, "MESSAGE");
        addMember(l, (int)RogueLib.COMMAND.ACTION.PLAINTEXT, "PLAINTEXT");
        addMember(l, (int)RogueLib.COMMAND.ACTION.EVENT, "EVENT");
        addMember(l, (int)RogueLib.COMMAND.ACTION.NOTIFICATION, "NOTIFICATION");
        addMember(l, (int)RogueLib.COMMAND.ACTION.SYSTEM, "SYSTEM");
        addMember(l, (int)RogueLib.COMMAND.ACTION.BGM, "BGM");
        addMember(l, (int)RogueLib.COMMAND.ACTION.BGMFADE, "BGMFADE");
        addMember(l, (int)RogueLib.COMMAND.ACTION.BGMCONTINUE, "BGMCONTINUE");
        addMember(l, (int)RogueLib.COMMAND.ACTION.SOUND, "SOUND");
        addMember(l, (int)RogueLib.COMMAND.ACTION.MOVEPLAYER, "MOVEPLAYER");
        addMember(l, (int)RogueLib.COMMAND.ACTION.MOVEENEMY, "MOVEENEMY");
        addMember(l, (int)RogueLib.COMMAND.ACTION.DIRECTIONENEMY, "DIRECTIONENEMY");
        addMember(l, (int)RogueLib.COMMAND.ACTION.ATTACK, "ATTACK");
        addMember(l, (int)RogueLib.COMMAND.ACTION.KNOCKOUT, "KNOCKOUT");
        addMember(l, (int)RogueLib.COMMAND.ACTION.GAMEOVER, "GAMEOVER");
        // Pops the enum table, balancing the push made by getEnumTable.
        LuaDLL.lua_pop(l, 1);
    }
}
