/*
 * Binds the PvpGrade data type to Lua with SLua: a constructor, a static `List` property, and a
 * getter and setter for each instance field. Every getter pushes one value and returns 1. Every
 * setter reads the new value from stack slot 2, assigns it and returns 0. Each callback wraps its
 * body in try/catch and turns a C# exception into a Lua error carrying the exception text. `reg`
 * ties the callbacks to Lua names and must run before scripts touch the type.
 */
using System;
using System.Collections.Generic;
using SLua;
using Object = UnityEngine.Object;
using LuaInterface;

public class Lua_PvpGrade : LuaObject
{
    #region Constructor

    /// <summary>
    /// Lua calls this when a script constructs a PvpGrade. It reads no arguments and pushes a new
    /// default instance as its single result.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int constructor(IntPtr l)
    {
        try
        {
            PvpGrade o;
            o = new PvpGrade();
            pushValue(l, o);
            return 1;
        }
        catch (Exception e)
        {
            // `e.ToString()` passes the exception type, message and C# stack trace to Lua, not
            // just the message.
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    #endregion

    #region Registration

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_List(IntPtr l)
    {
        try
        {
            // Static: reads the shared `PvpGrade.List` without a PvpGrade receiver.
            pushValue(l, PvpGrade.List);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_List(IntPtr l)
    {
        try
        {
            // Assigning replaces the whole shared array seen by every Lua and C# user of
            // `PvpGrade.List`. A slot-2 value `checkType` cannot take as a PvpGrade array raises
            // an error instead.
            PvpGrade[] v;
            checkType(l, 2, out v);
            PvpGrade.List = v;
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
            // `checkSelf` takes the receiver from slot 1. If that is not a PvpGrade, the cast
            // throws and the catch reports it to Lua.
            var self = (PvpGrade) checkSelf(l);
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
            var self = (PvpGrade) checkSelf(l);
            // `Id` is read as a 64-bit long here, while `Plate`, `PromotePoint` and
            // `DepromotePoint` are read as int.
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
    public static int get_Name(IntPtr l)
    {
        try
        {
            var self = (PvpGrade) checkSelf(l);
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
            var self = (PvpGrade) checkSelf(l);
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
    public static int get_Plate(IntPtr l)
    {
        try
        {
            var self = (PvpGrade) checkSelf(l);
            pushValue(l, self.Plate);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Plate(IntPtr l)
    {
        try
        {
            var self = (PvpGrade) checkSelf(l);
            int v;
            checkType(l, 2, out v);
            self.Plate = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_PromotePoint(IntPtr l)
    {
        try
        {
            var self = (PvpGrade) checkSelf(l);
            pushValue(l, self.PromotePoint);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_PromotePoint(IntPtr l)
    {
        try
        {
            var self = (PvpGrade) checkSelf(l);
            int v;
            checkType(l, 2, out v);
            self.PromotePoint = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_DepromotePoint(IntPtr l)
    {
        try
        {
            var self = (PvpGrade) checkSelf(l);
            pushValue(l, self.DepromotePoint);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_DepromotePoint(IntPtr l)
    {
        try
        {
            var self = (PvpGrade) checkSelf(l);
            int v;
            checkType(l, 2, out v);
            self.DepromotePoint = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Reward(IntPtr l)
    {
        try
        {
            var self = (PvpGrade) checkSelf(l);
            pushValue(l, self.Reward);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Reward(IntPtr l)
    {
        try
        {
            var self = (PvpGrade) checkSelf(l);
            // `Reward` is typed as `UserData.PresentCommand`, so slot 2 must hold a value
            // `checkType` accepts as that type, not a plain Lua number or string.
            UserData.PresentCommand v;
            checkType(l, 2, out v);
            self.Reward = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_RewardDesc(IntPtr l)
    {
        try
        {
            var self = (PvpGrade) checkSelf(l);
            pushValue(l, self.RewardDesc);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_RewardDesc(IntPtr l)
    {
        try
        {
            var self = (PvpGrade) checkSelf(l);
            string v;
            checkType(l, 2, out v);
            self.RewardDesc = v;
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
        getTypeTable(l, "PvpGrade");
        // The false flag places `List` on the type table as a static member. Every other member
        // passes true and resolves on instances. Each has both a getter and a setter, so Lua can
        // read and write all of them.
        addMember(l, "List", get_List, set_List, false);
        addMember(l, "Id", get_Id, set_Id, true);
        addMember(l, "Name", get_Name, set_Name, true);
        addMember(l, "Plate", get_Plate, set_Plate, true);
        addMember(l, "PromotePoint", get_PromotePoint, set_PromotePoint, true);
        addMember(l, "DepromotePoint", get_DepromotePoint, set_DepromotePoint, true);
        addMember(l, "Reward", get_Reward, set_Reward, true);
        addMember(l, "RewardDesc", get_RewardDesc, set_RewardDesc, true);
        // Passing `constructor` lets Lua scripts create PvpGrade objects. No base type is given.
        createTypeMetatable(l, constructor, typeof(PvpGrade));
    }

    #endregion
}
