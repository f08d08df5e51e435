/*
 * Publishes the five QuestStatus names to Lua with their numbers 0 to 4, then pops the table off
 * the stack.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_QuestStatus : LuaObject {
  static public void reg(IntPtr l) {
    getEnumTable(l,"QuestStatus");
    addMember(l,0,"Hidden");
    addMember(l,1,"Found");
    addMember(l,2,"Opened");
    addMember(l,3,"Achieved");
    addMember(l,4,"Given");
    LuaDLL.lua_pop(l, 1);
  }
}
