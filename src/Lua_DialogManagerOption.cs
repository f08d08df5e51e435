/*
 * Lets Lua scripts create DialogManagerOption objects and read or write their integer X and Y
 * members. The constructor pushes a fresh instance with no arguments read. Each accessor pair
 * works on the object in stack slot 1, and the setters take the value from slot 2 and return no
 * results. reg registers both pairs as instance members and passes the constructor with no base
 * type.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_DialogManagerOption : LuaObject
{
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int constructor(IntPtr l)
    {
        try
        {
            DialogManagerOption o;
            // Whatever the constructor leaves in X and Y is what scripts see until they assign new
            // values.
            o=new DialogManagerOption();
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
    static public int get_X(IntPtr l)
    {
        try
        {
            DialogManagerOption self = (DialogManagerOption)checkSelf(l);
            pushValue(l,self.X);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_X(IntPtr l)
    {
        try
        {
            DialogManagerOption self = (DialogManagerOption)checkSelf(l);
            System.Int32 v;
            // checkType converts the Lua number to Int32, and a non-numeric value throws, which
            // becomes a Lua error.
            checkType(l, 2, out v);
            self.X = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_Y(IntPtr l)
    {
        try
        {
            DialogManagerOption self = (DialogManagerOption)checkSelf(l);
            pushValue(l,self.Y);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_Y(IntPtr l)
    {
        try
        {
            DialogManagerOption self = (DialogManagerOption)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            self.Y = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    static public void reg(IntPtr l)
    {
        getTypeTable(l,"DialogManagerOption");
        addMember(l, "X",get_X,set_X,true);
        addMember(l, "Y",get_Y,set_Y,true);
        // Passing the constructor makes DialogManagerOption callable from Lua to get a new
        // instance.
        createTypeMetatable(l,constructor, typeof(DialogManagerOption));
    }
}
