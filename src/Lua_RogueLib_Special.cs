/*
 * Exposes RogueLib.Special objects to Lua scripts through SLua. Each static callback reads the
 * receiving object and its arguments off the Lua stack, forwards the call to the matching Special
 * method, field or property, and pushes any result back. reg must run against a Lua state before
 * scripts can use the type: it builds the type table, attaches every callback under its name and
 * installs the constructor. Instance callbacks expect the object at stack index 1 and arguments
 * from index 2, which is what Lua's colon call syntax produces, while Create_s reads its argument
 * from index 1. Any C# exception becomes a Lua error carrying the exception text, and the class
 * itself keeps no state.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using SLua;

/// <summary>
/// Derives from LuaObject, which supplies the helpers called unqualified throughout (checkSelf,
/// checkType, checkEnum, pushValue, addMember, getTypeTable, createTypeMetatable).
/// </summary>
public class Lua_RogueLib_Special : LuaObject
{
    /// <summary>
    /// Holds nothing, since every member below is static, so the callbacks never need an instance
    /// of this binding class.
    /// </summary>
    public Lua_RogueLib_Special()
    {
    }

    /// <summary>
    /// The attribute lets native Lua call this static method through a LuaCSFunction delegate on
    /// ahead-of-time compiled platforms, and every callback here carries it for the same reason.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int constructor(IntPtr l)
    {
        // Lua reaches this through the metatable that reg builds with createTypeMetatable. It
        // reads no arguments, so any values passed to the constructor from a script are not used.
        try
        {
            var o = new RogueLib.Special();
            // The int return is the count of values left on the Lua stack as results, so 1 here
            // means the script receives the new Special.
            pushValue(l, o);
            return 1;
        }
        catch (Exception e)
        {
            // luaL_error raises a Lua error whose message is Exception.ToString(), which includes
            // the type, message and stack trace. Under the Lua C API it does not return normally,
            // so the return 0 after it only gives this C# path a value. The same pattern ends
            // every callback below.
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int GetParamStringFromLua(IntPtr l)
    {
        try
        {
            // checkSelf reads the receiver at stack index 1. If that value is some other C# type,
            // the cast throws InvalidCastException, and the catch turns that into a Lua error.
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            System.String a1;
            // The string comes from index 2, the first slot after the receiver. For a script call
            // s:GetParamStringFromLua("k"), s sits at index 1 and "k" at index 2.
            checkType(l, 2, out a1);
            var ret = self.GetParamStringFromLua(a1);
            pushValue(l, ret);
            // One result is returned: the value Special.GetParamStringFromLua produced for that
            // key.
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int SetParam(IntPtr l)
    {
        try
        {
            // Unlike the getters, this wrapper returns 0 because Special.SetParam yields nothing,
            // so the Lua call evaluates to no values.
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            Newtonsoft.Json.Linq.JToken a1;
            // Whatever the script passes at index 2 must convert to a Newtonsoft JToken. If
            // checkType throws, SetParam is never called and the object is left unchanged.
            checkType(l, 2, out a1);
            self.SetParam(a1);
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int SetScope(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            RogueLib.SpecialScope a1;
            // SpecialScope is read with checkType, whereas the DIRECTION argument of Execute goes
            // through checkEnum.
            checkType(l, 2, out a1);
            // Scripts have only this route to change the scope, because reg registers the Scope
            // property with a getter and no setter.
            self.SetScope(a1);
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int GetSoundName(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            System.String a1;
            // The name string is read from index 2 and passed as-is to Special.GetSoundName, whose
            // result is pushed as the single return value.
            checkType(l, 2, out a1);
            var ret = self.GetSoundName(a1);
            pushValue(l, ret);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int GetEffectName(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            System.String a1;
            checkType(l, 2, out a1);
            // This calls the GetEffectName method with a string argument. It is a different member
            // from the effectName field, which scripts read and write through get_effectName and
            // set_effectName.
            var ret = self.GetEffectName(a1);
            pushValue(l, ret);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int SetFrom(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            RogueLib.POINT a1;
            // The POINT is read from index 2. SetFrom returns nothing, so the Lua call yields no
            // values.
            checkType(l, 2, out a1);
            self.SetFrom(a1);
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int Execute(IntPtr l)
    {
        try
        {
            // Execute takes three arguments after the receiver. For s:Execute(p, list, dir), the
            // stack holds s, p, list and dir at indices 1 to 4.
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            RogueLib.POINT a1;
            checkType(l, 2, out a1);
            System.Collections.Generic.List<RogueLib.POINT> a2;
            // The list is converted from index 3 into a List<RogueLib.POINT> before anything is
            // called.
            checkType(l, 3, out a2);
            RogueLib.DIRECTION a3;
            // checkEnum converts the Lua value at index 4 into the DIRECTION enum, unlike the
            // checkType calls for the other arguments. If any of the three conversions throws,
            // self.Execute is never reached, so a call with a bad argument leaves the Special
            // untouched.
            checkEnum(l, 4, out a3);
            self.Execute(a1, a2, a3);
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int ShowEffect(IntPtr l)
    {
        try
        {
            // Only the receiver is read, so any extra Lua arguments have no effect.
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            self.ShowEffect();
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int BeforeExecute(IntPtr l)
    {
        try
        {
            // BeforeExecute is exposed as its own call. This wrapper does not run Execute, so
            // nothing in this binding sets the order of BeforeExecute, Execute and AfterExecute;
            // the script decides it.
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            self.BeforeExecute();
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int AfterExecute(IntPtr l)
    {
        try
        {
            // As with BeforeExecute, this forwards only AfterExecute, with no link to Execute in
            // the binding.
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            self.AfterExecute();
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int EffectToCharacter(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            RogueLib.CharacterData a1;
            // The CharacterData target comes from index 2. EffectToCharacter returns nothing to
            // push.
            checkType(l, 2, out a1);
            self.EffectToCharacter(a1);
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int EffectToMap(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            RogueLib.POINT a1;
            // Same shape as SetFrom: one POINT from index 2 is forwarded, and no value is returned
            // to Lua.
            checkType(l, 2, out a1);
            self.EffectToMap(a1);
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int AmplifyDamage(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            RogueLib.CharacterData a1;
            checkType(l, 2, out a1);
            // AmplifyDamage receives the CharacterData from index 2, and its result is pushed as
            // the call's single return value.
            var ret = self.AmplifyDamage(a1);
            pushValue(l, ret);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int OnEvent(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            Newtonsoft.Json.Linq.JToken a1;
            // The event payload arrives as a JToken from index 2, just like SetParam's argument,
            // but here the handler's result is returned to the script.
            checkType(l, 2, out a1);
            var ret = self.OnEvent(a1);
            pushValue(l, ret);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int CalcBasicDamageNum(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            RogueLib.CharacterData a1;
            checkType(l, 2, out a1);
            // CalcBasicDamageNum and CalcBasicDamage are separate Special methods, each taking a
            // CharacterData from index 2 and returning one pushed value.
            var ret = self.CalcBasicDamageNum(a1);
            pushValue(l, ret);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int CalcBasicDamage(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            RogueLib.CharacterData a1;
            checkType(l, 2, out a1);
            var ret = self.CalcBasicDamage(a1);
            pushValue(l, ret);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int Create_s(IntPtr l)
    {
        try
        {
            // No receiver is checked, so the name string is the first stack value, at index 1. A
            // call made with colon syntax would put the receiver at index 1 and push the string to
            // index 2, where it is not read.
            System.String a1;
            checkType(l, 1, out a1);
            // The static factory's result is pushed as is, so the script gets back whatever
            // Special.Create returns for that name.
            var ret = RogueLib.Special.Create(a1);
            pushValue(l, ret);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_rogue(IntPtr l)
    {
        try
        {
            // This getter and the setter below are bound in reg under the name "rogue", so a
            // script reads and writes obj.rogue through them.
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            pushValue(l, self.rogue);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_rogue(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            RogueLib.RogueEngine v;
            // Setters read the assigned value from index 2, after the receiver. A failed
            // conversion leaves the previous rogue reference in place.
            checkType(l, 2, out v);
            self.rogue = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_map(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            // This pushes the Special's current map reference, so the script sees the same object
            // the Special holds rather than a snapshot of it.
            pushValue(l, self.map);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_map(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            RogueLib.MapManager v;
            // The incoming value must convert to a RogueLib.MapManager, and the assignment
            // replaces the reference for all later calls on this Special.
            checkType(l, 2, out v);
            self.map = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_effect(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            // The lowercase "effect" member holds a GameEffectCreator. It is separate from the
            // capitalised "Effect" member, which holds a JToken; Lua names are case-sensitive, so
            // obj.effect and obj.Effect reach different fields.
            pushValue(l, self.effect);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_effect(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            GameEffectCreator v;
            // The value is converted to GameEffectCreator before assignment, so a wrong type
            // raises a Lua error and leaves the field unchanged.
            checkType(l, 2, out v);
            self.effect = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_fromCharacter(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            // This pushes the fromCharacter CharacterData reference.
            pushValue(l, self.fromCharacter);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_fromCharacter(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            RogueLib.CharacterData v;
            checkType(l, 2, out v);
            // Scripts can assign fromCharacter directly here, separately from SetFrom, which takes
            // a POINT instead of a CharacterData.
            self.fromCharacter = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_param(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            // This pushes the stored JToken exactly as it is held in the param field.
            pushValue(l, self.param);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_param(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            Newtonsoft.Json.Linq.JToken v;
            checkType(l, 2, out v);
            // This stores the token straight into the param field without going through
            // Special.SetParam.
            self.param = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_pow(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            pushValue(l, self.pow);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_pow(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            System.Int32 v;
            // The Int32 setters below (pow, turn, amount, rand, direct, maxHpRate, Prob, HitRate)
            // all follow this pattern: convert index 2 to System.Int32, then assign it to the
            // field.
            checkType(l, 2, out v);
            self.pow = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_turn(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            // This pushes the integer turn value.
            pushValue(l, self.turn);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_turn(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            self.turn = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_amount(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            // This pushes the integer amount value.
            pushValue(l, self.amount);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_amount(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            self.amount = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_rand(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            // This pushes the integer rand field as stored. The binding itself generates no random
            // number.
            pushValue(l, self.rand);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_rand(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            self.rand = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_direct(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            // This pushes the integer direct field, which is typed System.Int32 rather than the
            // DIRECTION enum that Execute takes.
            pushValue(l, self.direct);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_direct(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            self.direct = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_maxHpRate(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            // This pushes the integer maxHpRate value.
            pushValue(l, self.maxHpRate);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_maxHpRate(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            self.maxHpRate = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_effectName(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            // This pushes the effectName string field, which is separate from the GetEffectName
            // method above.
            pushValue(l, self.effectName);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_effectName(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            System.String v;
            checkType(l, 2, out v);
            self.effectName = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_option(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            // This pushes the option string.
            pushValue(l, self.option);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_option(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            System.String v;
            checkType(l, 2, out v);
            self.option = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_Effect(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            // This pushes the capitalised Effect member, a JToken, as opposed to the lowercase
            // effect member.
            pushValue(l, self.Effect);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_Effect(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            Newtonsoft.Json.Linq.JToken v;
            checkType(l, 2, out v);
            // The JToken is stored as is, separately from param and from the token that OnEvent
            // receives.
            self.Effect = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_Prob(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            // This pushes the integer Prob value.
            pushValue(l, self.Prob);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_Prob(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            self.Prob = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_targetFang(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            // This pushes the targetFang value, typed MonsterFang.
            pushValue(l, self.targetFang);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_targetFang(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            MonsterFang v;
            // The value at index 2 must convert to MonsterFang before it is assigned.
            checkType(l, 2, out v);
            self.targetFang = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_HitRate(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            // This pushes the integer HitRate value.
            pushValue(l, self.HitRate);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_HitRate(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            self.HitRate = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_Scope(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            // This getter is read-only from Lua. reg passes null as its setter, so changes have to
            // go through the SetScope method.
            pushValue(l, self.Scope);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_Delay(IntPtr l)
    {
        try
        {
            RogueLib.Special self = (RogueLib.Special)checkSelf(l);
            // Delay is also registered without a setter, so scripts can read it but cannot assign
            // it.
            pushValue(l, self.Delay);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// reg must be called once per Lua state before scripts use RogueLib.Special. It fills the type
    /// table and finishes by tying that table to the constructor and the C# type.
    /// </summary>
    static public void reg(IntPtr l)
    {
        // This opens the table for the Lua type name "RogueLib.Special", and the addMember calls
        // that follow add entries to it. That is why the call must come first.
        getTypeTable(l, "RogueLib.Special");
        // Methods are added without an explicit name, so SLua derives each Lua name from the
        // delegate passed in.
        addMember(l, GetParamStringFromLua);
        addMember(l, SetParam);
        addMember(l, SetScope);
        addMember(l, GetSoundName);
        addMember(l, GetEffectName);
        addMember(l, SetFrom);
        addMember(l, Execute);
        addMember(l, ShowEffect);
        addMember(l, BeforeExecute);
        addMember(l, AfterExecute);
        addMember(l, EffectToCharacter);
        addMember(l, EffectToMap);
        addMember(l, AmplifyDamage);
        addMember(l, OnEvent);
        addMember(l, CalcBasicDamageNum);
        addMember(l, CalcBasicDamage);
        // Create_s is added with the same form as the instance methods, even though it reads no
        // receiver.
        addMember(l, Create_s);
        // The named form takes a getter, a setter and a trailing flag; every property here passes
        // true for that flag.
        addMember(l, "rogue", get_rogue, set_rogue, true);
        addMember(l, "map", get_map, set_map, true);
        addMember(l, "effect", get_effect, set_effect, true);
        addMember(l, "fromCharacter", get_fromCharacter, set_fromCharacter, true);
        addMember(l, "param", get_param, set_param, true);
        addMember(l, "pow", get_pow, set_pow, true);
        addMember(l, "turn", get_turn, set_turn, true);
        addMember(l, "amount", get_amount, set_amount, true);
        addMember(l, "rand", get_rand, set_rand, true);
        addMember(l, "direct", get_direct, set_direct, true);
        addMember(l, "maxHpRate", get_maxHpRate, set_maxHpRate, true);
        addMember(l, "effectName", get_effectName, set_effectName, true);
        addMember(l, "option", get_option, set_option, true);
        addMember(l, "Effect", get_Effect, set_Effect, true);
        addMember(l, "Prob", get_Prob, set_Prob, true);
        addMember(l, "targetFang", get_targetFang, set_targetFang, true);
        addMember(l, "HitRate", get_HitRate, set_HitRate, true);
        // A null setter leaves Scope without a writer, so it is read-only for scripts; Delay on
        // the next line is the same.
        addMember(l, "Scope", get_Scope, null, true);
        addMember(l, "Delay", get_Delay, null, true);
        // This runs last, after all members are in place. It attaches constructor as the creation
        // hook and links the table to typeof(RogueLib.Special).
        createTypeMetatable(l, constructor, typeof(RogueLib.Special));
    }
}
