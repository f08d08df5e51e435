/* WARNING: Generated code, modify if you must! */

using System;
using SLua;
using LuaInterface;

/// <summary>
/// Lua bindings for ResultManager. Instance methods and fields are reached through the object at
/// stack index 1, and reg publishes them together with a static accessor for the shared instance.
/// </summary>
public class Lua_ResultManager : LuaObject
{
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int constructor(IntPtr l)
    {
        try
        {
            ResultManager o;
            o = new ResultManager();
            pushValue(l, o);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int NextScene(IntPtr l)
    {
        try
        {
            // The receiver must be a ResultManager at index 1; otherwise the cast throws and the
            // catch reports it as a Lua error.
            ResultManager self = (ResultManager)checkSelf(l);
            self.NextScene();
            // NextScene returns nothing, so no values are handed back to Lua.
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int SkipTouch(IntPtr l)
    {
        try
        {
            ResultManager self = (ResultManager)checkSelf(l);
            self.SkipTouch();
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int makeEffectLevelUp(IntPtr l)
    {
        try
        {
            ResultManager self = (ResultManager)checkSelf(l);
            System.Int32 a1;
            // Arguments follow the receiver, so the four ints come from indices 2 through 5. For
            // rm:makeEffectLevelUp(1, 2, 3, 4), that gives a1=1, a2=2, a3=3 and a4=4, passed on in
            // the same order.
            checkType(l, 2, out a1);
            System.Int32 a2;
            checkType(l, 3, out a2);
            System.Int32 a3;
            checkType(l, 4, out a3);
            System.Int32 a4;
            checkType(l, 5, out a4);
            // This call runs only after all four checkType calls succeed; a failure in any of them
            // throws before ResultManager is touched.
            self.makeEffectLevelUp(a1,a2,a3,a4);
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int NextUpload(IntPtr l)
    {
        try
        {
            ResultManager self = (ResultManager)checkSelf(l);
            self.NextUpload();
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int GetInstance_s(IntPtr l)
    {
        // There is no checkSelf here. The instance comes from the static
        // ResultManager.GetInstance, so Lua can call this on the type without holding an object.
        try
        {
            ResultManager o;
            o = ResultManager.GetInstance();
            // Whatever GetInstance returns is pushed as the single result.
            pushValue(l, o);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_windowAddItem(IntPtr l)
    {
        try
        {
            ResultManager self = (ResultManager)checkSelf(l);
            pushValue(l, self.windowAddItem);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_windowAddItem(IntPtr l)
    {
        try
        {
            ResultManager self = (ResultManager)checkSelf(l);
            UnityEngine.GameObject v;
            // windowAddItem, DialogGacha10Result and objRecording take a UnityEngine.GameObject
            // from index 2, while the two label fields take a UILabel.
            checkType(l, 2, out v);
            self.windowAddItem = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_labelItemGold(IntPtr l)
    {
        try
        {
            ResultManager self = (ResultManager)checkSelf(l);
            pushValue(l, self.labelItemGold);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_labelItemGold(IntPtr l)
    {
        try
        {
            ResultManager self = (ResultManager)checkSelf(l);
            UILabel v;
            checkType(l, 2, out v);
            self.labelItemGold = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_labelItemScale(IntPtr l)
    {
        try
        {
            ResultManager self = (ResultManager)checkSelf(l);
            pushValue(l, self.labelItemScale);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_labelItemScale(IntPtr l)
    {
        try
        {
            ResultManager self = (ResultManager)checkSelf(l);
            UILabel v;
            checkType(l, 2, out v);
            self.labelItemScale = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_DialogGacha10Result(IntPtr l)
    {
        try
        {
            ResultManager self = (ResultManager)checkSelf(l);
            pushValue(l, self.DialogGacha10Result);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_DialogGacha10Result(IntPtr l)
    {
        try
        {
            ResultManager self = (ResultManager)checkSelf(l);
            UnityEngine.GameObject v;
            checkType(l, 2, out v);
            self.DialogGacha10Result = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_objRecording(IntPtr l)
    {
        try
        {
            ResultManager self = (ResultManager)checkSelf(l);
            pushValue(l, self.objRecording);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_objRecording(IntPtr l)
    {
        try
        {
            ResultManager self = (ResultManager)checkSelf(l);
            UnityEngine.GameObject v;
            checkType(l, 2, out v);
            self.objRecording = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    /// <summary>
    /// Methods are registered under their C# names and fields with getter and setter pairs, and the
    /// metatable is built last.
    /// </summary>
    static public void reg(IntPtr l)
    {
        getTypeTable(l, "ResultManager");
        addMember(l, NextScene);
        addMember(l, SkipTouch);
        addMember(l, makeEffectLevelUp);
        addMember(l, NextUpload);
        // The _s suffix marks GetInstance_s as a static function, so it is registered on the type
        // rather than as an instance method.
        addMember(l, GetInstance_s);
        // true makes each of these fields an instance member, reached through an object.
        addMember(l, "windowAddItem", get_windowAddItem, set_windowAddItem, true);
        addMember(l, "labelItemGold", get_labelItemGold, set_labelItemGold, true);
        addMember(l, "labelItemScale", get_labelItemScale, set_labelItemScale, true);
        addMember(l, "DialogGacha10Result", get_DialogGacha10Result, set_DialogGacha10Result, true);
        addMember(l, "objRecording", get_objRecording, set_objRecording, true);
        // The extra typeof(SingletonMonoBehaviour<ResultManager>) names the base type, linking
        // this table to the base type's binding for members not declared on ResultManager.
        createTypeMetatable(l, constructor, typeof(ResultManager), typeof(SingletonMonoBehaviour<ResultManager>));
    }
}
