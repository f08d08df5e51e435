/*
 * Exposes five instance members of DialogLoginBonusManager to Lua scripts through SLua as
 * read-write properties. Each getter takes the wrapped object from the first Lua stack slot and
 * pushes one value. Each setter takes the new value from the second slot, assigns it and pushes
 * nothing. reg ties every getter/setter pair to a Lua name and builds the metatable with
 * MonoBehaviour as the base type. It passes no constructor, so scripts can only work with
 * instances they already hold.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_DialogLoginBonusManager : LuaObject
{
    /// <summary>
    /// The MonoPInvokeCallback attribute lets this static method be handed to native Lua as a C
    /// function pointer, which ahead-of-time compiled Unity builds require.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_IsReady(IntPtr l)
    {
        try
        {
            // checkSelf reads the wrapped C# object at stack index 1. If a different type arrives,
            // the cast throws and the catch below turns that into a Lua error.
            DialogLoginBonusManager self = (DialogLoginBonusManager)checkSelf(l);
            pushValue(l, self.IsReady);
            // The int returned is the number of results left on the Lua stack: 1 for every getter
            // here and 0 for every setter.
            return 1;
        }
        catch (Exception e)
        {
            // The exception, including a failed argument conversion, reaches the script as a Lua
            // error carrying the full exception text instead of crossing the native boundary.
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_IsReady(IntPtr l)
    {
        try
        {
            DialogLoginBonusManager self = (DialogLoginBonusManager)checkSelf(l);
            System.Boolean v;
            // Lua calls a property setter with the object at index 1 and the assigned value at
            // index 2. checkType throws if that value cannot be read as a boolean.
            checkType(l, 2, out v);
            self.IsReady = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_today_reward(IntPtr l)
    {
        try
        {
            DialogLoginBonusManager self = (DialogLoginBonusManager)checkSelf(l);
            pushValue(l, self.today_reward);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_today_reward(IntPtr l)
    {
        try
        {
            DialogLoginBonusManager self = (DialogLoginBonusManager)checkSelf(l);
            System.String v;
            // A non-string Lua value fails conversion here and surfaces as a Lua error, leaving
            // today_reward unchanged.
            checkType(l, 2, out v);
            self.today_reward = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_next_reward(IntPtr l)
    {
        try
        {
            DialogLoginBonusManager self = (DialogLoginBonusManager)checkSelf(l);
            pushValue(l, self.next_reward);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_next_reward(IntPtr l)
    {
        try
        {
            DialogLoginBonusManager self = (DialogLoginBonusManager)checkSelf(l);
            System.String v;
            checkType(l, 2, out v);
            self.next_reward = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_Bonuses(IntPtr l)
    {
        try
        {
            DialogLoginBonusManager self = (DialogLoginBonusManager)checkSelf(l);
            pushValue(l, self.Bonuses);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_Bonuses(IntPtr l)
    {
        try
        {
            DialogLoginBonusManager self = (DialogLoginBonusManager)checkSelf(l);
            // checkType converts the Lua value into a BonusElement array, and the property then
            // holds whatever array that conversion produced.
            LoginBonusResult.BonusElement[] v;
            checkType(l, 2, out v);
            self.Bonuses = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_IsNextNewSheet(IntPtr l)
    {
        try
        {
            DialogLoginBonusManager self = (DialogLoginBonusManager)checkSelf(l);
            pushValue(l, self.IsNextNewSheet);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_IsNextNewSheet(IntPtr l)
    {
        try
        {
            DialogLoginBonusManager self = (DialogLoginBonusManager)checkSelf(l);
            System.Boolean v;
            checkType(l, 2, out v);
            self.IsNextNewSheet = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// getTypeTable opens the type table that addMember fills, and createTypeMetatable closes it.
    /// Every addMember call must therefore sit between those two calls.
    /// </summary>
    static public void reg(IntPtr l)
    {
        getTypeTable(l,"DialogLoginBonusManager");
        // The trailing true registers the member as instance-level, so it is reached through an
        // object rather than through the type table.
        addMember(l, "IsReady",get_IsReady,set_IsReady,true);
        addMember(l, "today_reward",get_today_reward,set_today_reward,true);
        addMember(l, "next_reward",get_next_reward,set_next_reward,true);
        addMember(l, "Bonuses",get_Bonuses,set_Bonuses,true);
        addMember(l, "IsNextNewSheet",get_IsNextNewSheet,set_IsNextNewSheet,true);
        // Because the constructor is null, Lua cannot call the type to create an instance. Naming
        // MonoBehaviour as the base lets lookups fall through to that type's bindings.
        createTypeMetatable(l,null, typeof(DialogLoginBonusManager),typeof(UnityEngine.MonoBehaviour));
    }
}
