/*
 * Exposes the MoviePlayerManager component to Lua through SLua. Each static callback reads its
 * arguments off the Lua stack, forwards the call to the C# object, and pushes any result back.
 * `reg` builds the Lua type table that binds these callbacks to member names. An exception inside
 * a callback is caught and reported to Lua as an error rather than escaping into native code.
 * `reg` must run against a Lua state before scripts can use these members.
 */
using System;
using SLua;
using Object = UnityEngine.Object;
using LuaInterface;

public class Lua_MoviePlayerManager : LuaObject
{
    #region Methods

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int PlayOneShot(IntPtr l)
    {
        try
        {
            // Slot 1 holds the receiver, so the string and bool arguments come from slots 2 and 3.
            // A wrong type in any slot makes the cast or `checkType` fail, and the catch below
            // reports it.
            var self = (MoviePlayerManager) checkSelf(l);
            string p0;
            bool p1;
            checkType(l, 2, out p0);
            checkType(l, 3, out p1);
            self.PlayOneShot(p0, p1);
            // Returning 0 tells Lua the call produced no results.
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int PlayForHome(IntPtr l)
    {
        try
        {
            var self = (MoviePlayerManager) checkSelf(l);
            string p0;
            string p1;
            checkType(l, 2, out p0);
            checkType(l, 3, out p1);
            self.PlayForHome(p0, p1);
            return 0;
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
    public static int GetInstance_s(IntPtr l)
    {
        try
        {
            // No `checkSelf` here, so Lua can call it without an instance. It pushes one value,
            // hence the return of 1.
            var ret = MoviePlayerManager.GetInstance();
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
    public static int get_Instance(IntPtr l)
    {
        try
        {
            pushValue(l, MoviePlayerManager.Instance);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_isPlay(IntPtr l)
    {
        try
        {
            var self = (MoviePlayerManager) checkSelf(l);
            // `isPlay` is read from the receiver in slot 1, so this needs an instance, unlike
            // `Instance` above.
            pushValue(l, self.isPlay);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    public static void reg(IntPtr l)
    {
        getTypeTable(l, "MoviePlayerManager");
        addMember(l, PlayOneShot);
        addMember(l, PlayForHome);
        addMember(l, GetInstance_s);
        // The false flag registers `Instance` as a static member, and the null setter leaves it
        // readable only. `isPlay` passes true, so it resolves on instances, and it is also
        // read-only.
        addMember(l, "Instance", get_Instance, null, false);
        addMember(l, "isPlay", get_isPlay, null, true);
        // No constructor is passed, so Lua gets no way to create instances. MonoBehaviour is given
        // as the base type.
        createTypeMetatable(l, null, typeof(MoviePlayerManager), typeof(UnityEngine.MonoBehaviour));
    }

    #endregion
}
