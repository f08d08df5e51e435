/*
 * Exposes GameEffectCreator to Lua scripts through SLua. Each static wrapper reads its arguments
 * off the Lua stack, calls the matching GameEffectCreator member, pushes any result back, and
 * returns how many values it pushed. For instance calls, stack index 1 holds the target object, so
 * script arguments start at index 2. Overloaded members are told apart only by how many stack
 * slots the call filled. Every wrapper catches exceptions and raises them into Lua as an error
 * string, and reg binds the wrappers, the two properties and the constructor into the type's Lua
 * table.
 */
using System;

/// <summary>
/// Keeps no state of its own; every wrapper works on the GameEffectCreator taken from the stack on
/// that call, or on the one GetInstance returns.
/// </summary>
public class Lua_GameEffectCreator : SLua.LuaObject
{
    public Lua_GameEffectCreator()
    {
    }

    /// <summary>
    /// The attribute lets native Lua call this static method as a LuaCSFunction callback under
    /// ahead-of-time compilation, and the same holds for every wrapper below. This one backs
    /// calling the type from Lua, and it builds the object with new rather than through
    /// GetInstance.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int constructor(IntPtr l)
    {
        try
        {
            var o = new GameEffectCreator();
            // pushValue leaves the new object on the Lua stack, and returning 1 tells Lua that one
            // result is waiting there.
            SLua.LuaObject.pushValue(l, o);
            return 1;
        }
        catch (System.Exception e)
        {
            // The whole exception text, stack trace included, becomes the Lua error message, so
            // script-side handlers see the C# failure details.
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Serves two C# overloads under one Lua name, picked by stack size. Four slots means self,
    /// string, parent GameObject and callback. Five slots adds a Vector3 before the callback.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int CreateEffectOnParent(IntPtr l)
    {
        try
        {
            // lua_gettop counts every stack value, the object included. For example,
            // creator:CreateEffectOnParent(s, parent, cb) gives 4 and takes the first branch.
            int count = LuaInterface.LuaDLL.lua_gettop(l);
            if (count == 4)
            {
                GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
                System.String a1;
                SLua.LuaObject.checkType(l, 2, out a1);
                UnityEngine.GameObject a2;
                SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 3, out a2);
                System.Action<UnityEngine.GameObject> a3;
                // checkDelegate turns the Lua value at index 4 into an Action<GameObject> that the
                // C# method can invoke with a GameObject.
                SLua.LuaDelegation.checkDelegate(l, 4, out a3);
                gen_to_be_invoked.CreateEffectOnParent(a1, a2, a3);
                return 0;
            }
            else if (count == 5)
            {
                // The five-slot form reads the Vector3 at index 4 and shifts the callback to index
                // 5, so the position argument must come before the callback in the Lua call.
                GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
                System.String a1;
                SLua.LuaObject.checkType(l, 2, out a1);
                UnityEngine.GameObject a2;
                SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 3, out a2);
                UnityEngine.Vector3 a3;
                SLua.LuaObject.checkType(l, 4, out a3);
                System.Action<UnityEngine.GameObject> a4;
                SLua.LuaDelegation.checkDelegate(l, 5, out a4);
                gen_to_be_invoked.CreateEffectOnParent(a1, a2, a3, a4);
                return 0;
            }
            // Reached for any count other than 4 or 5. For example, a call that leaves out the
            // callback fills only 3 slots and lands here.
            LuaInterface.LuaDLL.luaL_error(l, "No matched override function to call");
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Same dispatch as CreateEffectOnParent, but with no parent object. Three slots means self,
    /// string and callback, and four slots adds a Vector3 at index 3.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int CreateEffectOnEffectRoot(IntPtr l)
    {
        try
        {
            // Stack size again picks the overload. creator:CreateEffectOnEffectRoot(s, cb) gives
            // 3, and creator:CreateEffectOnEffectRoot(s, v, cb) gives 4.
            int count = LuaInterface.LuaDLL.lua_gettop(l);
            if (count == 3)
            {
                GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
                System.String a1;
                SLua.LuaObject.checkType(l, 2, out a1);
                System.Action<UnityEngine.GameObject> a2;
                SLua.LuaDelegation.checkDelegate(l, 3, out a2);
                gen_to_be_invoked.CreateEffectOnEffectRoot(a1, a2);
                return 0;
            }
            else if (count == 4)
            {
                // The Vector3 sits between the string and the callback, matching the C# overload's
                // parameter order.
                GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
                System.String a1;
                SLua.LuaObject.checkType(l, 2, out a1);
                UnityEngine.Vector3 a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.Action<UnityEngine.GameObject> a3;
                SLua.LuaDelegation.checkDelegate(l, 4, out a3);
                gen_to_be_invoked.CreateEffectOnEffectRoot(a1, a2, a3);
                return 0;
            }
            // Any stack size other than 3 or 4 ends here with a Lua error.
            LuaInterface.LuaDLL.luaL_error(l, "No matched override function to call");
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Takes two Int32 values after the string. creator:CreateEffectOnMapRoot(s, 3, 7, cb) fills 5
    /// slots, so a2 = 3, a3 = 7 and the callback comes from index 5.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int CreateEffectOnMapRoot(IntPtr l)
    {
        try
        {
            int count = LuaInterface.LuaDLL.lua_gettop(l);
            if (count == 5)
            {
                GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
                System.String a1;
                SLua.LuaObject.checkType(l, 2, out a1);
                System.Int32 a2;
                // The two integers are read in order from indices 3 and 4. Swapping them in the
                // Lua call swaps a2 and a3 in the C# call.
                SLua.LuaObject.checkType(l, 3, out a2);
                System.Int32 a3;
                SLua.LuaObject.checkType(l, 4, out a3);
                System.Action<UnityEngine.GameObject> a4;
                SLua.LuaDelegation.checkDelegate(l, 5, out a4);
                gen_to_be_invoked.CreateEffectOnMapRoot(a1, a2, a3, a4);
                return 0;
            }
            else if (count == 6)
            {
                // The six-slot form inserts a Vector3 at index 5 and moves the callback to index
                // 6.
                GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
                System.String a1;
                SLua.LuaObject.checkType(l, 2, out a1);
                System.Int32 a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.Int32 a3;
                SLua.LuaObject.checkType(l, 4, out a3);
                UnityEngine.Vector3 a4;
                SLua.LuaObject.checkType(l, 5, out a4);
                System.Action<UnityEngine.GameObject> a5;
                SLua.LuaDelegation.checkDelegate(l, 6, out a5);
                gen_to_be_invoked.CreateEffectOnMapRoot(a1, a2, a3, a4, a5);
                return 0;
            }
            // Stack sizes other than 5 or 6 raise this error.
            LuaInterface.LuaDLL.luaL_error(l, "No matched override function to call");
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Same three-or-four slot scheme as CreateEffectOnEffectRoot: a string, an optional Vector3,
    /// then the callback.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int CreateEffectOnUIRoot(IntPtr l)
    {
        try
        {
            int count = LuaInterface.LuaDLL.lua_gettop(l);
            if (count == 3)
            {
                GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
                System.String a1;
                SLua.LuaObject.checkType(l, 2, out a1);
                System.Action<UnityEngine.GameObject> a2;
                SLua.LuaDelegation.checkDelegate(l, 3, out a2);
                gen_to_be_invoked.CreateEffectOnUIRoot(a1, a2);
                return 0;
            }
            else if (count == 4)
            {
                // With four slots, the Vector3 is read from index 3 before the callback at index
                // 4.
                GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
                System.String a1;
                SLua.LuaObject.checkType(l, 2, out a1);
                UnityEngine.Vector3 a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.Action<UnityEngine.GameObject> a3;
                SLua.LuaDelegation.checkDelegate(l, 4, out a3);
                gen_to_be_invoked.CreateEffectOnUIRoot(a1, a2, a3);
                return 0;
            }
            // Raised for any other stack size.
            LuaInterface.LuaDLL.luaL_error(l, "No matched override function to call");
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Fixed signature with no count check: one Boolean at index 2, then four Int32 values at
    /// indices 3 to 6. Values past index 6 are never read.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int MakeArrow(IntPtr l)
    {
        try
        {
            GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
            System.Boolean a1;
            SLua.LuaObject.checkType(l, 2, out a1);
            System.Int32 a2;
            SLua.LuaObject.checkType(l, 3, out a2);
            System.Int32 a3;
            SLua.LuaObject.checkType(l, 4, out a3);
            System.Int32 a4;
            SLua.LuaObject.checkType(l, 5, out a4);
            System.Int32 a5;
            SLua.LuaObject.checkType(l, 6, out a5);
            var ret = gen_to_be_invoked.MakeArrow(a1, a2, a3, a4, a5);
            // The method's return value goes back to Lua as one result.
            SLua.LuaObject.pushValue(l, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Reads a string and a Boolean. The C# method returns nothing, so the wrapper reports zero
    /// results and the Lua call yields nothing.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int MakeCutinFloorStart(IntPtr l)
    {
        try
        {
            GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
            System.String a1;
            SLua.LuaObject.checkType(l, 2, out a1);
            System.Boolean a2;
            SLua.LuaObject.checkType(l, 3, out a2);
            gen_to_be_invoked.MakeCutinFloorStart(a1, a2);
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Five Int32 values at indices 2 to 6, in the same order as the C# parameters. The return
    /// value is pushed as the single Lua result.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int MakeItemThrow(IntPtr l)
    {
        try
        {
            GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
            System.Int32 a1;
            SLua.LuaObject.checkType(l, 2, out a1);
            System.Int32 a2;
            SLua.LuaObject.checkType(l, 3, out a2);
            System.Int32 a3;
            SLua.LuaObject.checkType(l, 4, out a3);
            System.Int32 a4;
            SLua.LuaObject.checkType(l, 5, out a4);
            System.Int32 a5;
            SLua.LuaObject.checkType(l, 6, out a5);
            var ret = gen_to_be_invoked.MakeItemThrow(a1, a2, a3, a4, a5);
            SLua.LuaObject.pushValue(l, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Takes only the target object. Any extra Lua arguments are never read.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int MakeDungeonOut(IntPtr l)
    {
        try
        {
            GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
            gen_to_be_invoked.MakeDungeonOut();
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Reads a GameObject at index 2 and an Int32 at index 3. Nothing is returned to Lua.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int MakePickupGold(IntPtr l)
    {
        try
        {
            GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
            UnityEngine.GameObject a1;
            SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out a1);
            System.Int32 a2;
            SLua.LuaObject.checkType(l, 3, out a2);
            gen_to_be_invoked.MakePickupGold(a1, a2);
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Like MakeDungeonOut, it needs only the target object and returns nothing.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int MakeFadeOut(IntPtr l)
    {
        try
        {
            GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
            gen_to_be_invoked.MakeFadeOut();
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Reads one Int32 at index 2 and returns no values.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int MakeSkillCutin(IntPtr l)
    {
        try
        {
            GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
            System.Int32 a1;
            SLua.LuaObject.checkType(l, 2, out a1);
            gen_to_be_invoked.MakeSkillCutin(a1);
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Same single Int32 layout as MakeSkillCutin, but it calls the PVP-named member.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int MakeSkillCutinPVP(IntPtr l)
    {
        try
        {
            GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
            System.Int32 a1;
            SLua.LuaObject.checkType(l, 2, out a1);
            gen_to_be_invoked.MakeSkillCutinPVP(a1);
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Reads a Single at index 2 and a parameterless Action at index 3, converted from the Lua
    /// value by checkDelegate. The wrapper returns zero results as soon as Delay returns, whatever
    /// Delay later does with the callback.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int Delay(IntPtr l)
    {
        try
        {
            GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
            System.Single a1;
            SLua.LuaObject.checkType(l, 2, out a1);
            System.Action a2;
            SLua.LuaDelegation.checkDelegate(l, 3, out a2);
            gen_to_be_invoked.Delay(a1, a2);
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// The longest fixed list: six Int32 values at indices 2 to 7, passed in order. The method's
    /// return value is pushed back as one result.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int MakeNewRoom(IntPtr l)
    {
        try
        {
            GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
            System.Int32 a1;
            SLua.LuaObject.checkType(l, 2, out a1);
            System.Int32 a2;
            SLua.LuaObject.checkType(l, 3, out a2);
            System.Int32 a3;
            SLua.LuaObject.checkType(l, 4, out a3);
            System.Int32 a4;
            SLua.LuaObject.checkType(l, 5, out a4);
            System.Int32 a5;
            SLua.LuaObject.checkType(l, 6, out a5);
            System.Int32 a6;
            SLua.LuaObject.checkType(l, 7, out a6);
            var ret = gen_to_be_invoked.MakeNewRoom(a1, a2, a3, a4, a5, a6);
            SLua.LuaObject.pushValue(l, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Reads a GameObject at index 2, an Int32 at index 3 and a Boolean at index 4. Nothing is
    /// returned to Lua.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int MakeDropFang(IntPtr l)
    {
        try
        {
            GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
            UnityEngine.GameObject a1;
            SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out a1);
            System.Int32 a2;
            SLua.LuaObject.checkType(l, 3, out a2);
            System.Boolean a3;
            SLua.LuaObject.checkType(l, 4, out a3);
            gen_to_be_invoked.MakeDropFang(a1, a2, a3);
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Static wrapper that never calls checkSelf and reads nothing from the stack, so it needs no
    /// object to call on. Its name ends in _s, unlike the instance wrappers.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int GetInstance_s(IntPtr l)
    {
        try
        {
            // Whatever GetInstance returns is pushed as the one result.
            var o = GameEffectCreator.GetInstance();
            SLua.LuaObject.pushValue(l, o);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for the gameManager property registered in reg. It pushes the field's current value
    /// as one result.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_gameManager(IntPtr l)
    {
        try
        {
            GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, gen_to_be_invoked.gameManager);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for gameManager. The new value comes from index 2, after the target object, and is
    /// assigned straight to the field.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_gameManager(IntPtr l)
    {
        try
        {
            GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
            GameManager v;
            SLua.LuaObject.checkType<GameManager>(l, 2, out v);
            gen_to_be_invoked.gameManager = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for m_srcEffects. It hands the dictionary object to Lua as one result.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_m_srcEffects(IntPtr l)
    {
        try
        {
            GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, gen_to_be_invoked.m_srcEffects);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for m_srcEffects. It assigns the dictionary at index 2 to the field, replacing the
    /// whole reference rather than merging entries into the existing dictionary.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_m_srcEffects(IntPtr l)
    {
        try
        {
            GameEffectCreator gen_to_be_invoked = (GameEffectCreator)SLua.LuaObject.checkSelf(l);
            System.Collections.Generic.Dictionary<System.String, UnityEngine.GameObject> v;
            SLua.LuaObject.checkType<System.Collections.Generic.Dictionary<System.String, UnityEngine.GameObject>>(l, 2, out v);
            gen_to_be_invoked.m_srcEffects = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Builds the Lua type table for GameEffectCreator. getTypeTable opens the table, each
    /// addMember writes one wrapper into it, and createTypeMetatable finishes it. So every
    /// addMember call must sit between those two calls.
    /// </summary>
    public static void reg(IntPtr l)
    {
        SLua.LuaObject.getTypeTable(l, "GameEffectCreator");
        // These members are registered from the delegate alone, so each Lua-visible name comes
        // from the wrapper method itself.
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(CreateEffectOnParent));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(CreateEffectOnEffectRoot));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(CreateEffectOnMapRoot));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(CreateEffectOnUIRoot));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(MakeArrow));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(MakeCutinFloorStart));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(MakeItemThrow));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(MakeDungeonOut));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(MakePickupGold));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(MakeFadeOut));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(MakeSkillCutin));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(MakeSkillCutinPVP));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(Delay));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(MakeNewRoom));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(MakeDropFang));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(GetInstance_s));
        // Each property is bound to a getter and setter pair under an explicit Lua name, so script
        // reads and writes of gameManager and m_srcEffects route through the get_ and set_
        // wrappers above.
        SLua.LuaObject.addMember(l, "gameManager", new LuaInterface.LuaCSFunction(get_gameManager), new LuaInterface.LuaCSFunction(set_gameManager), true);
        SLua.LuaObject.addMember(l, "m_srcEffects", new LuaInterface.LuaCSFunction(get_m_srcEffects), new LuaInterface.LuaCSFunction(set_m_srcEffects), true);
        // Comes last because it closes the table filled above. It supplies the constructor wrapper
        // for calls on the type, plus the C# type and its base type
        // MonoSingleton<GameEffectCreator>.
        SLua.LuaObject.createTypeMetatable(l, new LuaInterface.LuaCSFunction(constructor), typeof(GameEffectCreator), typeof(MonoSingleton<GameEffectCreator>));
    }
}
