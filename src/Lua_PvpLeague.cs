/*
 * Binds PvpLeague to Lua with SLua: a constructor, a static `Dict` property holding leagues keyed
 * by int, and getter/setter pairs for `Id`, `Name` and `Season`. Getters push one value and return
 * 1. Setters read the new value from slot 2, assign it and return 0. Exceptions in any callback
 * are caught and raised in Lua as errors with the exception text. `reg` must run before scripts
 * use the type.
 */
using System;
using System.Collections.Generic;
using SLua;
using Object = UnityEngine.Object;
using LuaInterface;

public class Lua_PvpLeague : LuaObject
{
    #region Constructor

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int constructor(IntPtr l)
    {
        try
        {
            // Reads no Lua arguments and pushes a default-constructed PvpLeague as the single
            // result.
            PvpLeague o;
            o = new PvpLeague();
            pushValue(l, o);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    #endregion

    #region Registration

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Dict(IntPtr l)
    {
        try
        {
            // Static: pushes the shared dictionary with no PvpLeague receiver needed.
            pushValue(l, PvpLeague.Dict);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Dict(IntPtr l)
    {
        try
        {
            // The slot-2 value must convert to `Dictionary<Int32, PvpLeague>`. On success it
            // replaces the shared `Dict` for every user of the type.
            Dictionary<Int32, PvpLeague> v;
            checkType(l, 2, out v);
            PvpLeague.Dict = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Id(IntPtr l)
    {
        try
        {
            // The receiver comes from slot 1. Calling this on a non-PvpLeague makes the cast
            // throw, and the catch reports it to Lua.
            var self = (PvpLeague) checkSelf(l);
            pushValue(l, self.Id);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Id(IntPtr l)
    {
        try
        {
            var self = (PvpLeague) checkSelf(l);
            // `Id` is read as an int here, unlike the long `Id` of PvpGrade and PvpHistory.
            int v;
            checkType(l, 2, out v);
            self.Id = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Name(IntPtr l)
    {
        try
        {
            var self = (PvpLeague) checkSelf(l);
            pushValue(l, self.Name);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Name(IntPtr l)
    {
        try
        {
            var self = (PvpLeague) checkSelf(l);
            string v;
            checkType(l, 2, out v);
            self.Name = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Season(IntPtr l)
    {
        try
        {
            var self = (PvpLeague) checkSelf(l);
            pushValue(l, self.Season);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Season(IntPtr l)
    {
        try
        {
            var self = (PvpLeague) checkSelf(l);
            int v;
            checkType(l, 2, out v);
            self.Season = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    public static void reg(IntPtr l)
    {
        getTypeTable(l, "PvpLeague");
        // `Dict` passes false, so it lives on the type table as a static member. `Id`, `Name` and
        // `Season` pass true and are read and written per instance.
        addMember(l, "Dict", get_Dict, set_Dict, false);
        addMember(l, "Id", get_Id, set_Id, true);
        addMember(l, "Name", get_Name, set_Name, true);
        addMember(l, "Season", get_Season, set_Season, true);
        // Registers `constructor` so Lua can create PvpLeague objects. No base type is given.
        createTypeMetatable(l, constructor, typeof(PvpLeague));
    }

    #endregion
}
