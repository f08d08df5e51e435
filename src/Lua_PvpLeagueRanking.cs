/*
 * Exposes the C# PvpLeagueRanking type to Lua scripts through SLua, so that scripts can create
 * instances and read or write their fields. Every function here is a static callback that receives
 * the Lua state pointer and works on its argument stack. Getters push one value and return 1.
 * Setters read the new value and return 0. The constructor pushes the new object. Any exception is
 * turned into a Lua error instead of crossing into native code. The reg method ties these
 * callbacks to member names in the Lua type table.
 */
using System;
using SLua;
using LuaInterface;
public class Lua_PvpLeagueRanking : LuaObject
{
    /// <summary>
    /// Native code calls this to build a new instance from Lua. The attribute marks it as a
    /// LuaCSFunction callback, which is what makes it usable as a native entry point.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int constructor(IntPtr l)
    {
        try
        {
            // The parameterless constructor is the only one bound, so Lua arguments passed to the
            // constructor call are not read.
            var ret = new PvpLeagueRanking();
            pushValue(l, ret);
            // The return value tells Lua how many results were pushed, here the single new object.
            return 1;
        }
        catch (Exception e)
        {
            // The full exception text, including its stack trace, becomes the Lua error message,
            // so script authors see the C# failure.
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_Id(IntPtr l)
    {
        try
        {
            // Stack slot 1 holds the object the field is accessed on. If it is an object of
            // another type, the cast throws and the catch block reports it as a Lua error.
            var self = (PvpLeagueRanking)checkSelf(l);
            // The value is pushed as the getter's single result. Id is a long here, while UserId
            // and the other numeric fields are int.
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
    static public int set_Id(IntPtr l)
    {
        try
        {
            // Each setter follows the same pattern: the instance is read from slot 1 and the
            // assigned value from slot 2.
            var self = (PvpLeagueRanking)checkSelf(l);
            long v;
            // The value is read from stack index 2 as a long. If checkType fails on a value that
            // cannot be read as that type, the resulting exception is caught below and raised as a
            // Lua error.
            checkType(l, 2, out v);
            self.Id = v;
            // Returning 0 means an assignment gives no values back to Lua.
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_UserId(IntPtr l)
    {
        try
        {
            var self = (PvpLeagueRanking)checkSelf(l);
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
    static public int set_UserId(IntPtr l)
    {
        try
        {
            var self = (PvpLeagueRanking)checkSelf(l);
            int v;
            // UserId is read as an int, unlike Id, which is read as a long.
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
    static public int get_PvpLeagueId(IntPtr l)
    {
        try
        {
            var self = (PvpLeagueRanking)checkSelf(l);
            pushValue(l, self.PvpLeagueId);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_PvpLeagueId(IntPtr l)
    {
        try
        {
            var self = (PvpLeagueRanking)checkSelf(l);
            int v;
            checkType(l, 2, out v);
            self.PvpLeagueId = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_Season(IntPtr l)
    {
        try
        {
            var self = (PvpLeagueRanking)checkSelf(l);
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
    static public int set_Season(IntPtr l)
    {
        try
        {
            var self = (PvpLeagueRanking)checkSelf(l);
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
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_Point(IntPtr l)
    {
        try
        {
            var self = (PvpLeagueRanking)checkSelf(l);
            pushValue(l, self.Point);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_Point(IntPtr l)
    {
        try
        {
            var self = (PvpLeagueRanking)checkSelf(l);
            int v;
            checkType(l, 2, out v);
            self.Point = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_Rank(IntPtr l)
    {
        try
        {
            var self = (PvpLeagueRanking)checkSelf(l);
            pushValue(l, self.Rank);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_Rank(IntPtr l)
    {
        try
        {
            var self = (PvpLeagueRanking)checkSelf(l);
            int v;
            checkType(l, 2, out v);
            self.Rank = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_EnabledAt(IntPtr l)
    {
        try
        {
            var self = (PvpLeagueRanking)checkSelf(l);
            pushValue(l, self.EnabledAt);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_EnabledAt(IntPtr l)
    {
        try
        {
            var self = (PvpLeagueRanking)checkSelf(l);
            System.DateTime v;
            // The value must convert to System.DateTime. DisabledAt uses the same conversion.
            checkType(l, 2, out v);
            self.EnabledAt = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_DisabledAt(IntPtr l)
    {
        try
        {
            var self = (PvpLeagueRanking)checkSelf(l);
            pushValue(l, self.DisabledAt);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_DisabledAt(IntPtr l)
    {
        try
        {
            var self = (PvpLeagueRanking)checkSelf(l);
            System.DateTime v;
            checkType(l, 2, out v);
            self.DisabledAt = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// League has only a getter. reg passes null in place of a setter, so Lua code cannot assign
    /// this member.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_League(IntPtr l)
    {
        try
        {
            var self = (PvpLeagueRanking)checkSelf(l);
            pushValue(l, self.League);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Builds the Lua-side type. The type table is fetched first, then each member is added with
    /// its getter and setter, and finally the metatable is created with the constructor and the CLR
    /// type. Member registration sits between the first and last calls.
    /// </summary>
    static public void reg(IntPtr l)
    {
        getTypeTable(l, "PvpLeagueRanking");
        // The Lua member name matches the C# property name, so scripts access obj.Id directly.
        addMember(l, "Id", get_Id, set_Id, true);
        addMember(l, "UserId", get_UserId, set_UserId, true);
        addMember(l, "PvpLeagueId", get_PvpLeagueId, set_PvpLeagueId, true);
        addMember(l, "Season", get_Season, set_Season, true);
        addMember(l, "Point", get_Point, set_Point, true);
        addMember(l, "Rank", get_Rank, set_Rank, true);
        addMember(l, "EnabledAt", get_EnabledAt, set_EnabledAt, true);
        addMember(l, "DisabledAt", get_DisabledAt, set_DisabledAt, true);
        addMember(l, "League", get_League, null, true);
        // This links the constructor callback and typeof(PvpLeagueRanking) to the table that the
        // addMember calls above filled.
        createTypeMetatable(l, constructor, typeof(PvpLeagueRanking));
    }
}
