/*
 * Exposes RogueLib's special-scope enums and the static SpecialUtil helpers to Lua scripts through
 * SLua. Each reg method takes a Lua state and fills a table under a type name. The two enum
 * classes add name-to-integer pairs, while Lua_RogueLib_SpecialUtil registers a constructor and
 * one callback per static helper. Every callback reads its arguments from the Lua stack starting
 * at index 1, converts them to C# types, calls the matching SpecialUtil method, pushes any result
 * back and returns how many values it pushed. Exceptions are turned into Lua errors carrying the
 * exception text rather than leaving the callback.
 */
using System;
using SLua;
using LuaInterface;
using UnityEngine;
using RogueLib;
public class Lua_RogueLib_SpecialScope_ScopeType : LuaObject
{
    public Lua_RogueLib_SpecialScope_ScopeType()
    {

    }
    /// <summary>
    /// Builds the Lua-side table for ScopeType. These integers are what scripts see, so reading
    /// ScopeType.BEAM in Lua gives 10. They need to match the C# enum's values, or a number passed
    /// back from Lua would convert to the wrong member.
    /// </summary>
    public static void reg(IntPtr l)
    {
        getEnumTable(l, "RogueLib.SpecialScope.ScopeType");
        addMember(l, 0, "SELF");
        addMember(l, 1, "PLAYER");
        addMember(l, 2, "DIRECT_ATTACK");
        addMember(l, 3, "STRAIGHT");
        addMember(l, 4, "THREEWAY");
        addMember(l, 5, "FIVEWAY");
        addMember(l, 6, "EIGHTWAY");
        addMember(l, 7, "AROUND");
        addMember(l, 8, "ROOM");
        addMember(l, 9, "FLOOR");
        addMember(l, 10, "BEAM");
        addMember(l, 11, "CROSS");
        // Pops the enum table that getEnumTable left on the stack, so registration leaves the Lua
        // stack balanced.
        LuaDLL.lua_pop(l, 1);
    }
}
public class Lua_RogueLib_SpecialScope_TargetType : LuaObject
{
    public Lua_RogueLib_SpecialScope_TargetType()
    {

    }
    /// <summary>
    /// Builds the Lua-side TargetType table. CreateSpecialFromSkillJson_s reads its third argument
    /// through checkEnum, so a script passing TargetType.BOTH sends 2, which must map back to the
    /// same C# member.
    /// </summary>
    public static void reg(IntPtr l)
    {
        getEnumTable(l, "RogueLib.SpecialScope.TargetType");
        addMember(l, 0, "PLAYER");
        addMember(l, 1, "ENEMY");
        addMember(l, 2, "BOTH");
        addMember(l, 3, "FLOOR");
        addMember(l, 4, "PVP_ENEMY");
        addMember(l, 5, "PVP_PLAYER");
        // Same stack cleanup as in ScopeType.reg: the table pushed by getEnumTable is removed once
        // its members are added.
        LuaDLL.lua_pop(l, 1);
    }
}
/// <summary>
/// Callbacks ending in _s wrap static SpecialUtil methods and take no instance argument, so Lua
/// argument 1 is always the method's first parameter.
/// </summary>
public class Lua_RogueLib_SpecialUtil : LuaObject
{
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int constructor(IntPtr l)
    {
        try
        {
            RogueLib.SpecialUtil o;
            o=new RogueLib.SpecialUtil();
            pushValue(l,o);
            return 1;
        }
        catch(System.Exception e)
        {
            // Exception.ToString includes the message and stack trace, so the Lua error shows
            // where the C# call failed. The return after it only satisfies the int signature.
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int CreatePassiveSpecial_s(IntPtr l)
    {
        try
        {
            Newtonsoft.Json.Linq.JToken a1;
            // Arguments are read by position, the JSON token from slot 1 and the character data
            // from slot 2, in the order CreatePassiveSpecial declares its parameters.
            checkType(l,1,out a1);
            RogueLib.CharacterData a2;
            checkType(l,2,out a2);
            var ret=RogueLib.SpecialUtil.CreatePassiveSpecial(a1,a2);
            pushValue(l,ret);
            return 1;
        }
        catch(System.Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int CreateSpecialFromSkillJson_s(IntPtr l)
    {
        try
        {
            Newtonsoft.Json.Linq.JToken a1;
            checkType(l,1,out a1);
            RogueLib.MapManager a2;
            checkType(l,2,out a2);
            RogueLib.SpecialScope.TargetType a3;
            // The target type arrives from Lua as an integer from the TargetType table and is
            // converted into the C# enum here.
            checkEnum(l,3,out a3);
            MonsterFang a4;
            checkType(l,4,out a4);
            var ret=RogueLib.SpecialUtil.CreateSpecialFromSkillJson(a1,a2,a3,a4);
            pushValue(l,ret);
            return 1;
        }
        catch(System.Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int TestEffect_s(IntPtr l)
    {
        try
        {
            RogueLib.SpecialScope a1;
            checkType(l,1,out a1);
            string a2;
            checkType(l,2,out a2);
            float a3;
            checkType(l,3,out a3);
            string a4;
            checkType(l,4,out a4);
            // Whatever TestEffect returns is converted by pushValue into a Lua value, and the
            // single result is reported to the caller by returning 1.
            var ret=RogueLib.SpecialUtil.TestEffect(a1,a2,a3,a4);
            pushValue(l,ret);
            return 1;
        }
        catch(System.Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int ShowJsonEffect_s(IntPtr l)
    {
        try
        {
            // count is the number of arguments Lua passed. matchType uses it with starting index 1
            // to test those arguments against each overload's parameter types.
            int count = LuaDLL.lua_gettop(l);
            // The string overload is tried first, so a call whose second argument is a Lua string
            // takes this branch. Only a non-string that fits JToken reaches the next test.
            if(matchType(l,count,1,typeof(RogueLib.SpecialScope),typeof(string)))
            {
                RogueLib.SpecialScope a1;
                checkType(l,1,out a1);
                string a2;
                checkType(l,2,out a2);
                var ret=RogueLib.SpecialUtil.ShowJsonEffect(a1,a2);
                pushValue(l,ret);
                return 1;
            }
            else if(matchType(l,count,1,typeof(RogueLib.SpecialScope),typeof(Newtonsoft.Json.Linq.JToken)))
            {
                RogueLib.SpecialScope a1;
                checkType(l,1,out a1);
                Newtonsoft.Json.Linq.JToken a2;
                checkType(l,2,out a2);
                var ret=RogueLib.SpecialUtil.ShowJsonEffect(a1,a2);
                pushValue(l,ret);
                return 1;
            }
            // Reached when the arguments fit neither signature. The call is rejected with a fixed
            // message instead of picking an overload.
            LuaDLL.luaL_error(l, "No matched override function to call");
            return 0;
        }
        catch(Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int ShowSelfEffect_s(IntPtr l)
    {
        try
        {
            RogueLib.SpecialScope a1;
            checkType(l,1,out a1);
            string a2;
            checkType(l,2,out a2);
            string a3;
            checkType(l,3,out a3);
            float a4;
            checkType(l,4,out a4);
            var ret=RogueLib.SpecialUtil.ShowSelfEffect(a1,a2,a3,a4);
            pushValue(l,ret);
            return 1;
        }
        catch(System.Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int ShowRotateEffect_s(IntPtr l)
    {
        try
        {
            RogueLib.SpecialScope a1;
            checkType(l,1,out a1);
            string a2;
            checkType(l,2,out a2);
            int a3;
            // Seven positional arguments follow ShowRotateEffect's parameter order: scope, string,
            // two ints, float, string, float.
            checkType(l,3,out a3);
            int a4;
            checkType(l,4,out a4);
            float a5;
            checkType(l,5,out a5);
            string a6;
            checkType(l,6,out a6);
            float a7;
            checkType(l,7,out a7);
            var ret=RogueLib.SpecialUtil.ShowRotateEffect(a1,a2,a3,a4,a5,a6,a7);
            pushValue(l,ret);
            return 1;
        }
        catch(System.Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int ShowWaveEffect_s(IntPtr l)
    {
        try
        {
            RogueLib.SpecialScope a1;
            checkType(l,1,out a1);
            string a2;
            checkType(l,2,out a2);
            float a3;
            checkType(l,3,out a3);
            string a4;
            checkType(l,4,out a4);
            float a5;
            checkType(l,5,out a5);
            // The wave, room and around wrappers share one shape: scope, string, float, string,
            // float. Only the SpecialUtil method called differs.
            var ret=RogueLib.SpecialUtil.ShowWaveEffect(a1,a2,a3,a4,a5);
            pushValue(l,ret);
            return 1;
        }
        catch(System.Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int ShowThrowEffect_s(IntPtr l)
    {
        try
        {
            RogueLib.SpecialScope a1;
            checkType(l,1,out a1);
            string a2;
            checkType(l,2,out a2);
            string a3;
            checkType(l,3,out a3);
            bool a4;
            // Argument 4 of ShowThrowEffect is read as a bool, unlike the neighbouring wrappers
            // whose fourth slot is a number or string.
            checkType(l,4,out a4);
            float a5;
            checkType(l,5,out a5);
            string a6;
            checkType(l,6,out a6);
            float a7;
            checkType(l,7,out a7);
            var ret=RogueLib.SpecialUtil.ShowThrowEffect(a1,a2,a3,a4,a5,a6,a7);
            pushValue(l,ret);
            return 1;
        }
        catch(System.Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int ShowRoomEffect_s(IntPtr l)
    {
        try
        {
            RogueLib.SpecialScope a1;
            checkType(l,1,out a1);
            string a2;
            checkType(l,2,out a2);
            float a3;
            checkType(l,3,out a3);
            string a4;
            checkType(l,4,out a4);
            float a5;
            checkType(l,5,out a5);
            var ret=RogueLib.SpecialUtil.ShowRoomEffect(a1,a2,a3,a4,a5);
            pushValue(l,ret);
            return 1;
        }
        catch(System.Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int ShowAroundEffect_s(IntPtr l)
    {
        try
        {
            RogueLib.SpecialScope a1;
            checkType(l,1,out a1);
            string a2;
            checkType(l,2,out a2);
            float a3;
            checkType(l,3,out a3);
            string a4;
            checkType(l,4,out a4);
            float a5;
            checkType(l,5,out a5);
            var ret=RogueLib.SpecialUtil.ShowAroundEffect(a1,a2,a3,a4,a5);
            pushValue(l,ret);
            return 1;
        }
        catch(System.Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int ShowTeamWaveEffect_s(IntPtr l)
    {
        try
        {
            RogueLib.SpecialScope a1;
            checkType(l,1,out a1);
            string a2;
            checkType(l,2,out a2);
            float a3;
            checkType(l,3,out a3);
            int a4;
            // The team wave variant adds an int at position 4 between its first float and second
            // string, so every later argument shifts one slot.
            checkType(l,4,out a4);
            string a5;
            checkType(l,5,out a5);
            float a6;
            checkType(l,6,out a6);
            var ret=RogueLib.SpecialUtil.ShowTeamWaveEffect(a1,a2,a3,a4,a5,a6);
            pushValue(l,ret);
            return 1;
        }
        catch(System.Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int ShowTeamRotateEffect_s(IntPtr l)
    {
        try
        {
            RogueLib.SpecialScope a1;
            checkType(l,1,out a1);
            string a2;
            checkType(l,2,out a2);
            string a3;
            checkType(l,3,out a3);
            float a4;
            checkType(l,4,out a4);
            var ret=RogueLib.SpecialUtil.ShowTeamRotateEffect(a1,a2,a3,a4);
            pushValue(l,ret);
            return 1;
        }
        catch(System.Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int ShowEffect_s(IntPtr l)
    {
        try
        {
            RogueLib.POINT a1;
            checkType(l,1,out a1);
            string a2;
            checkType(l,2,out a2);
            string a3;
            checkType(l,3,out a3);
            float a4;
            checkType(l,4,out a4);
            string a5;
            checkType(l,5,out a5);
            // ShowEffect returns nothing, so no value is pushed and the callback reports 0
            // results. Its first argument is a POINT position rather than a SpecialScope.
            RogueLib.SpecialUtil.ShowEffect(a1,a2,a3,a4,a5);
            return 0;
        }
        catch(System.Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int ShowMessage_s(IntPtr l)
    {
        try
        {
            string a1;
            checkType(l,1,out a1);
            string[] a2;
            // checkParams gathers every argument from position 2 onward into one string array, so
            // Lua can pass the first string followed by any number of further strings.
            checkParams(l,2,out a2);
            RogueLib.SpecialUtil.ShowMessage(a1,a2);
            return 0;
        }
        catch(System.Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Registers each callback above on the RogueLib.SpecialUtil type table. createTypeMetatable
    /// runs last, after all members are added, and links constructor so Lua can construct the type.
    /// A callback missing from this list is not reachable from Lua.
    /// </summary>
    static public void reg(IntPtr l)
    {
        getTypeTable(l,"RogueLib.SpecialUtil");
        addMember(l,CreatePassiveSpecial_s);
        addMember(l,CreateSpecialFromSkillJson_s);
        addMember(l,TestEffect_s);
        addMember(l,ShowJsonEffect_s);
        addMember(l,ShowSelfEffect_s);
        addMember(l,ShowRotateEffect_s);
        addMember(l,ShowWaveEffect_s);
        addMember(l,ShowThrowEffect_s);
        addMember(l,ShowRoomEffect_s);
        addMember(l,ShowAroundEffect_s);
        addMember(l,ShowTeamWaveEffect_s);
        addMember(l,ShowTeamRotateEffect_s);
        addMember(l,ShowEffect_s);
        addMember(l,ShowMessage_s);
        createTypeMetatable(l,constructor, typeof(RogueLib.SpecialUtil));
    }
}
