/*
 * Binds PvpHistory to Lua via SLua: a constructor, a `GetId` method, a static `Cache` property,
 * and getter/setter pairs for the record's instance fields. Getters and `GetId` push one value and
 * return 1. Setters read the new value from slot 2, assign it and return 0. Every callback catches
 * exceptions and re-raises them as Lua errors with the exception text. `reg` ties the callbacks to
 * names on the PvpHistory type table and registers the constructor.
 */
using System;
using SLua;
using Object = UnityEngine.Object;
using LuaInterface;

public class Lua_PvpHistory : LuaObject
{
    #region Constructor

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int constructor(IntPtr l)
    {
        try
        {
            // Reads no Lua arguments and pushes a default-constructed PvpHistory as the single
            // result.
            PvpHistory o;
            o = new PvpHistory();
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

    #region Methods

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetId(IntPtr l)
    {
        try
        {
            // `GetId` is forwarded as a method call, separate from the `Id` property registered
            // below. Whatever it returns is pushed as the one result.
            var self = (PvpHistory) checkSelf(l);
            var ret = self.GetId();
            pushValue(l, ret);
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
    public static int get_Id(IntPtr l)
    {
        try
        {
            var self = (PvpHistory) checkSelf(l);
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
            var self = (PvpHistory) checkSelf(l);
            // `Id` is read as a long, while `UserId`, `TargetId` and `Winner` below are read as
            // int.
            long v;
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
    public static int get_UserId(IntPtr l)
    {
        try
        {
            // Like the other instance getters, this needs a PvpHistory in slot 1. Anything else
            // makes the cast throw, and the catch reports it to Lua.
            var self = (PvpHistory) checkSelf(l);
            pushValue(l, self.UserId);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_UserId(IntPtr l)
    {
        try
        {
            var self = (PvpHistory) checkSelf(l);
            int v;
            checkType(l, 2, out v);
            self.UserId = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_TargetId(IntPtr l)
    {
        try
        {
            var self = (PvpHistory) checkSelf(l);
            pushValue(l, self.TargetId);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_TargetId(IntPtr l)
    {
        try
        {
            var self = (PvpHistory) checkSelf(l);
            int v;
            checkType(l, 2, out v);
            self.TargetId = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Winner(IntPtr l)
    {
        try
        {
            var self = (PvpHistory) checkSelf(l);
            pushValue(l, self.Winner);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Winner(IntPtr l)
    {
        try
        {
            var self = (PvpHistory) checkSelf(l);
            int v;
            checkType(l, 2, out v);
            self.Winner = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_CreatedAt(IntPtr l)
    {
        try
        {
            var self = (PvpHistory) checkSelf(l);
            pushValue(l, self.CreatedAt);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_CreatedAt(IntPtr l)
    {
        try
        {
            var self = (PvpHistory) checkSelf(l);
            // Lua has no native date type, so slot 2 must hold a value `checkType` accepts as a
            // DateTime.
            DateTime v;
            checkType(l, 2, out v);
            self.CreatedAt = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Data(IntPtr l)
    {
        try
        {
            var self = (PvpHistory) checkSelf(l);
            pushValue(l, self.Data);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Data(IntPtr l)
    {
        try
        {
            var self = (PvpHistory) checkSelf(l);
            // `Data` is of the nested `PvpHistory.HistoryData` type, so slot 2 must hold a value
            // convertible to that type.
            PvpHistory.HistoryData v;
            checkType(l, 2, out v);
            self.Data = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Cache(IntPtr l)
    {
        try
        {
            // Static: pushes the shared `RecordCache<PvpHistory>` without needing a PvpHistory
            // receiver.
            pushValue(l, PvpHistory.Cache);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Cache(IntPtr l)
    {
        try
        {
            RecordCache<PvpHistory> v;
            checkType(l, 2, out v);
            // Replaces the shared cache for all users of `PvpHistory.Cache`, not just the calling
            // script.
            PvpHistory.Cache = v;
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
        getTypeTable(l, "PvpHistory");
        // `GetId` is added as a method. On the property members, the boolean marks `Cache` as
        // static (false) and every other field as an instance member (true).
        addMember(l, GetId);
        addMember(l, "Id", get_Id, set_Id, true);
        addMember(l, "UserId", get_UserId, set_UserId, true);
        addMember(l, "TargetId", get_TargetId, set_TargetId, true);
        addMember(l, "Winner", get_Winner, set_Winner, true);
        addMember(l, "CreatedAt", get_CreatedAt, set_CreatedAt, true);
        addMember(l, "Data", get_Data, set_Data, true);
        addMember(l, "Cache", get_Cache, set_Cache, false);
        // Registers `constructor` so Lua can create instances. No base type is passed.
        createTypeMetatable(l, constructor, typeof(PvpHistory));
    }

    #endregion
}
