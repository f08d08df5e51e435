/*
 * Exposes the PvpUnificationRule type to Lua through SLua, so Lua scripts can create rules, read
 * and write each rule's fields, and get or replace the static Dict of rules. Each wrapper takes
 * the Lua state, reads its arguments from the Lua stack, pushes any result back, and returns how
 * many values it left for Lua. Every wrapper catches exceptions and passes the exception text to
 * Lua as an error. reg ties the wrappers to the Lua type table by name, and it must run before Lua
 * code uses PvpUnificationRule.
 */
using System;
using LuaInterface;
using SLua;
using System.Collections.Generic;
public class Lua_PvpUnificationRule : LuaObject {
  public Lua_PvpUnificationRule() {}

  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int constructor(IntPtr l) {
    try {
      PvpUnificationRule o;
     o=new PvpUnificationRule();
      pushValue(l,o);
      return 1;
    }
    catch(System.Exception e) {
      // Any failure, including argument conversion, becomes a Lua error carrying the full
      // exception text, so the caller sees the C# message and stack trace.
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }

  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Dict(IntPtr l) {
    try {
      pushValue(l, PvpUnificationRule.Dict);
      return 1;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  } 
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_Dict(IntPtr l) {
    try {
      // Takes the new value from stack slot 2 and swaps in the whole dictionary reference, so
      // every later read of Dict, from C# or from Lua, sees the map Lua supplied. Setters return 0
      // because they push nothing.
      Dictionary<Int32,PvpUnificationRule> v;checkType(l,2,out v);
      PvpUnificationRule.Dict=v;
      return 0;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Id(IntPtr l) {
    try {
      // checkSelf takes the target object from stack slot 1. If slot 1 holds another type, the
      // cast throws and the catch below turns that into a Lua error.
      PvpUnificationRule self=(PvpUnificationRule)checkSelf(l);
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
      PvpUnificationRule self=(PvpUnificationRule)checkSelf(l);
      // Converts stack slot 2 to Int32. A value that cannot be converted makes checkType fail, so
      // Id keeps its old value.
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
  static public int get_Name(IntPtr l) {
    try {
      PvpUnificationRule self=(PvpUnificationRule)checkSelf(l);
      pushValue(l,self.Name);
      return 1;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_Name(IntPtr l) {
    try {
      PvpUnificationRule self=(PvpUnificationRule)checkSelf(l);
      System.String v;checkType(l,2,out v);
      self.Name=v;
      return 0;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Cond(IntPtr l) {
    try {
      PvpUnificationRule self=(PvpUnificationRule)checkSelf(l);
      pushValue(l,self.Cond);
      return 1;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_Cond(IntPtr l) {
    try {
      PvpUnificationRule self=(PvpUnificationRule)checkSelf(l);
      System.String v;checkType(l,2,out v);
      self.Cond=v;
      return 0;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_PvpSoulNo(IntPtr l) {
    try {
      PvpUnificationRule self=(PvpUnificationRule)checkSelf(l);
      pushValue(l,self.PvpSoulNo);
      return 1;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_PvpSoulNo(IntPtr l) {
    try {
      PvpUnificationRule self=(PvpUnificationRule)checkSelf(l);
      System.Int32 v;checkType(l,2,out v);
      self.PvpSoulNo=v;
      return 0;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Effect(IntPtr l) {
    try {
      PvpUnificationRule self=(PvpUnificationRule)checkSelf(l);
      pushValue(l,self.Effect);
      return 1;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_Effect(IntPtr l) {
    try {
      PvpUnificationRule self=(PvpUnificationRule)checkSelf(l);
      System.String v;checkType(l,2,out v);
      self.Effect=v;
      return 0;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_OverrideId(IntPtr l) {
    try {
      PvpUnificationRule self=(PvpUnificationRule)checkSelf(l);
      pushValue(l,self.OverrideId);
      return 1;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_OverrideId(IntPtr l) {
    try {
      PvpUnificationRule self=(PvpUnificationRule)checkSelf(l);
      System.Int32 v;checkType(l,2,out v);
      self.OverrideId=v;
      return 0;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Anywhere(IntPtr l) {
    try {
      PvpUnificationRule self=(PvpUnificationRule)checkSelf(l);
      pushValue(l,self.Anywhere);
      return 1;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_Anywhere(IntPtr l) {
    try {
      PvpUnificationRule self=(PvpUnificationRule)checkSelf(l);
      // Anywhere is the only Boolean field, so Lua has to pass a boolean value here.
      System.Boolean v;checkType(l,2,out v);
      self.Anywhere=v;
      return 0;
    }
    catch(Exception e) {
      LuaDLL.luaL_error(l, e.ToString());
      return 0;
    }
  }
  /// <summary>
  /// Binds the names Lua scripts use to the wrappers above. A name that differs from the C# member
  /// changes only what Lua sees.
  /// </summary>
  static public void reg(IntPtr l) {
    getTypeTable(l,"PvpUnificationRule");
    // The last argument marks static (false) or instance (true) access; Dict is the only static
    // member here.
    addMember(l,"Dict",get_Dict,set_Dict,false);
    addMember(l,"Id",get_Id,set_Id,true);
    addMember(l,"Name",get_Name,set_Name,true);
    addMember(l,"Cond",get_Cond,set_Cond,true);
    addMember(l,"PvpSoulNo",get_PvpSoulNo,set_PvpSoulNo,true);
    addMember(l,"Effect",get_Effect,set_Effect,true);
    addMember(l,"OverrideId",get_OverrideId,set_OverrideId,true);
    addMember(l,"Anywhere",get_Anywhere,set_Anywhere,true);
    // Runs after every addMember so the metatable holds all members. It also links constructor, so
    // calling PvpUnificationRule from Lua creates a new instance.
    createTypeMetatable(l,constructor, typeof(PvpUnificationRule));
  }
}
