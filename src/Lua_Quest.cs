/*
 * Exposes Quest objects to Lua through SLua. Id, QuestId and Status can be read and written, and
 * every other member can only be read. Each wrapper takes the quest from stack slot 1 and any new
 * value from slot 2, pushes at most one result, and turns exceptions into Lua errors. Status
 * travels as a plain number and matches the QuestStatus table registered by Lua_QuestStatus, so
 * the two registrations must agree on those values.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_Quest : LuaObject {
  public Lua_Quest() {}

  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int constructor(IntPtr l) {
    try {
      Quest o;
     // Creates an empty Quest with the parameterless constructor and returns it to Lua as the only
     // result.
     o=new Quest();
      pushValue(l,o);
      return 1;
    }
    catch(System.Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }

  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Id(IntPtr l) {
    try {
      Quest self=(Quest)checkSelf(l);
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
      Quest self=(Quest)checkSelf(l);
      System.Int32 v;checkType(l,2,out v);
      self.Id=v;
      return 0;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_QuestId(IntPtr l) {
    try {
      Quest self=(Quest)checkSelf(l);
      pushValue(l,self.QuestId);
      return 1;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_QuestId(IntPtr l) {
    try {
      Quest self=(Quest)checkSelf(l);
      System.Int32 v;checkType(l,2,out v);
      self.QuestId=v;
      return 0;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Status(IntPtr l) {
    try {
      Quest self=(Quest)checkSelf(l);
      // The enum is cast to int before it is pushed, so Lua sees a number: a quest in the Opened
      // state reads as 2, the value that QuestStatus.Opened holds on the Lua side.
      pushEnum(l,(int)self.Status);
      return 1;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_Status(IntPtr l) {
    try {
      Quest self=(Quest)checkSelf(l);
      // checkEnum converts the number in slot 2 back to QuestStatus, so Lua can assign either
      // QuestStatus.Achieved or the literal 3 with the same effect.
      QuestStatus v;checkEnum(l,2,out v);
      self.Status=v;
      return 0;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Template(IntPtr l) {
    try {
      Quest self=(Quest)checkSelf(l);
      // Template has only a getter registered, so Lua can read it but cannot replace it.
      pushValue(l,self.Template);
      return 1;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Kind(IntPtr l) {
    try {
      Quest self=(Quest)checkSelf(l);
      pushValue(l,self.Kind);
      return 1;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_KindName(IntPtr l) {
    try {
      Quest self=(Quest)checkSelf(l);
      // Pushes whatever the Quest member returns; how KindName and the other read-only values are
      // worked out lies in Quest itself.
      pushValue(l,self.KindName);
      return 1;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Title(IntPtr l) {
    try {
      Quest self=(Quest)checkSelf(l);
      pushValue(l,self.Title);
      return 1;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Desc(IntPtr l) {
    try {
      Quest self=(Quest)checkSelf(l);
      pushValue(l,self.Desc);
      return 1;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_CondStat(IntPtr l) {
    try {
      Quest self=(Quest)checkSelf(l);
      pushValue(l,self.CondStat);
      return 1;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_CondNum(IntPtr l) {
    try {
      Quest self=(Quest)checkSelf(l);
      pushValue(l,self.CondNum);
      return 1;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Effect(IntPtr l) {
    try {
      Quest self=(Quest)checkSelf(l);
      pushValue(l,self.Effect);
      return 1;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Url(IntPtr l) {
    try {
      Quest self=(Quest)checkSelf(l);
      pushValue(l,self.Url);
      return 1;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_JumpAnytime(IntPtr l) {
    try {
      Quest self=(Quest)checkSelf(l);
      pushValue(l,self.JumpAnytime);
      return 1;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Reward(IntPtr l) {
    try {
      Quest self=(Quest)checkSelf(l);
      pushValue(l,self.Reward);
      return 1;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  /// <summary>
  /// Registers the getter and setter pairs first, then the read-only members, then the metatable.
  /// That order ensures createTypeMetatable sees every member.
  /// </summary>
  static public void reg(IntPtr l) {
    getTypeTable(l,"Quest");
    addMember(l,"Id",get_Id,set_Id,true);
    addMember(l,"QuestId",get_QuestId,set_QuestId,true);
    addMember(l,"Status",get_Status,set_Status,true);
    // A null setter leaves Template, and each member after it, without a write path from Lua.
    addMember(l,"Template",get_Template,null,true);
    addMember(l,"Kind",get_Kind,null,true);
    addMember(l,"KindName",get_KindName,null,true);
    addMember(l,"Title",get_Title,null,true);
    addMember(l,"Desc",get_Desc,null,true);
    addMember(l,"CondStat",get_CondStat,null,true);
    addMember(l,"CondNum",get_CondNum,null,true);
    addMember(l,"Effect",get_Effect,null,true);
    addMember(l,"Url",get_Url,null,true);
    addMember(l,"JumpAnytime",get_JumpAnytime,null,true);
    addMember(l,"Reward",get_Reward,null,true);
    // Links constructor so calling Quest from Lua creates an instance. typeof(Quest) ties the
    // table to that C# type.
    createTypeMetatable(l,constructor, typeof(Quest));
  }
}
