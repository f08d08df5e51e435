/*
 * Exposes ScriptMachine.Subscriber to Lua through SLua: a constructor plus getter/setter pairs for
 * Finished and Result. Each callback reads its arguments from the Lua stack at l, works on the
 * wrapped object, and pushes any result back. reg must run on a Lua state before scripts can use
 * the type. Every callback catches exceptions and reports them as Lua errors through luaL_error
 * rather than letting them propagate.
 */
using System;

public class Lua_ScriptMachine_Subscriber : SLua.LuaObject
{
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static System.Int32 constructor(System.IntPtr l)
    {
        System.Int32 result;
        try
        {
            UniRx.IObservable<System.Object> _chain;
            // The observable chain is read from stack slot 2; slot 1 is not read by this
            // constructor.
            SLua.LuaObject.checkType<UniRx.IObservable<System.Object>>(l, 2, out _chain);
            var self = new ScriptMachine.Subscriber(_chain);
            SLua.LuaObject.pushValue(l, self);
            // Returning 1 tells Lua that exactly one value, the new Subscriber, was pushed.
            result = 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            // On failure no value is reported as pushed, so the count is 0.
            result = 0;
        }
        return result;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static System.Int32 get_Finished(System.IntPtr l)
    {
        System.Int32 result;
        try
        {
            // checkSelf takes the instance from the stack; the cast assumes it is a
            // ScriptMachine.Subscriber.
            var self = (ScriptMachine.Subscriber) SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.Finished);
            result = 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }


    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static System.Int32 set_Finished(System.IntPtr l)
    {
        System.Int32 result;
        try
        {
            var self = (ScriptMachine.Subscriber) SLua.LuaObject.checkSelf(l);
            System.Boolean v;
            SLua.LuaObject.checkType(l, 2, out v);
            self.Finished = v;
            // Setters push nothing, so they report zero return values.
            result = 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static System.Int32 get_Result(System.IntPtr l)
    {
        System.Int32 result;
        try
        {
            var self = (ScriptMachine.Subscriber) SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.Result);
            result = 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }


    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static System.Int32 set_Result(System.IntPtr l)
    {
        System.Int32 result;
        try
        {
            var self = (ScriptMachine.Subscriber) SLua.LuaObject.checkSelf(l);
            System.Object v;
            // Result accepts any Lua value converted to System.Object, so no type check narrows
            // it.
            SLua.LuaObject.checkType<System.Object>(l, 2, out v);
            self.Result = v;
            result = 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    public static void reg(System.IntPtr l)
    {
        // getTypeTable opens the table that addMember then fills with Finished and Result.
        SLua.LuaObject.getTypeTable(l, "ScriptMachine.Subscriber");
        SLua.LuaObject.addMember(l, "Finished", get_Finished, set_Finished, true);
        SLua.LuaObject.addMember(l, "Result", get_Result, set_Result, true);
        // The metatable is built after both members are added and binds constructor as the
        // creation function.
        SLua.LuaObject.createTypeMetatable(l, constructor, typeof(ScriptMachine.Subscriber));
    }
}
