/*
 * Binds DialogManager for Lua: a constructor, three static functions and the static read-only
 * property S. The _s functions read their arguments starting at stack index 1, because a static
 * call has no object in the first slot. Open_s and Close_s each push the UIPanel that the manager
 * returns. reg registers these members and builds the metatable with the constructor but with no
 * base type.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_DialogManager : LuaObject
{
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int constructor(IntPtr l)
    {
        try
        {
            DialogManager o;
            // The constructor reads nothing from the stack, so any arguments a script passes are
            // ignored.
            o=new DialogManager();
            pushValue(l,o);
            return 1;
        }
        catch(Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int Open_s(IntPtr l)
    {
        try
        {
            UIPanel ft;
            // Index 1, not 2, because static functions get no self.
            checkType(l,1,out ft);
            UIPanel o;
            o=DialogManager.Open(ft);
            pushValue(l,o);
            return 1;
        }
        catch(Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int Close_s(IntPtr l)
    {
        try
        {
		UIPanel o;
            o=DialogManager.Close();
            pushValue(l,o);
            return 1;
        }
        catch(Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int SetBarrier_s(IntPtr l)
    {
        try
        {
            System.Int32 a1;
            checkType(l,1,out a1);
            // SetBarrier returns nothing, so no value is pushed and 0 results are reported.
            DialogManager.SetBarrier(a1);
            return 0;
        }
        catch(Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_S(IntPtr l)
    {
        try
        {
            pushValue(l,DialogManager.S);
            return 1;
        }
        catch(Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    static public void reg(IntPtr l)
    {
        getTypeTable(l,"DialogManager");
        // SLua takes the Lua name from the method name and treats the _s suffix as marking a
        // static function.
        addMember(l,Open_s);
        addMember(l,Close_s);
        addMember(l,SetBarrier_s);
        // S is registered as static (false) with no setter, so scripts can read it only.
        addMember(l,"S",get_S,null,false);
        createTypeMetatable(l,constructor, typeof(DialogManager));
    }
}
