/// <summary>
/// Lets Lua scripts call SoundManager through SLua. Each static method here is a native callback:
/// it reads its arguments off the Lua stack, calls the matching SoundManager member and pushes any
/// result back. Callbacks ending in _s, and get_Instance, get_MaxChannel and get_isBinded, use
/// static SoundManager members and read from stack index 1. The rest first take the SoundManager
/// instance from index 1 with checkSelf and read their arguments from index 2. Each callback
/// returns how many values it pushed, and turns any exception into a Lua error. reg publishes every
/// callback and property under the SoundManager type table, with MonoBehaviour as the parent type.
/// </summary>
public class Lua_SoundManager : SLua.LuaObject
{
    public Lua_SoundManager()
    {
    }

    /// <summary>
    /// The attribute marks the method as a callback handed to native Lua code, which AOT platforms
    /// need for static methods passed as function pointers; every wrapper in this class carries it
    /// and follows the same try, push, count pattern.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int GetSoundList(System.IntPtr l)
    {
        // Holds the number of values this callback leaves on the Lua stack, which is what Lua
        // takes as the count of return values.
        int result;
        try
        {
            // Index 1 holds the receiver because Lua's colon syntax, as in sm:GetSoundList("x"),
            // passes the object first; a wrong or nil receiver ends in the catch block through the
            // cast or the later member call.
            SoundManager self = (SoundManager)SLua.LuaObject.checkSelf(l);
            System.String a1;
            // The first real argument sits at index 2, after the receiver; for
            // sm:GetSoundList("x") a1 becomes "x".
            SLua.LuaObject.checkType(l, 2, out a1);
            var ret = self.GetSoundList(a1);
            // The (object) cast selects the general object overload of pushValue, so the list goes
            // back to Lua as one value.
            SLua.LuaObject.pushValue(l, (object)ret);
            // One value was pushed, so the Lua caller receives exactly the list.
            result = 1;
        }
        catch (System.Exception e)
        {
            // Exception.ToString includes the type, message and stack trace, so the Lua error
            // carries the full C# context of the failure.
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            // No value is reported on failure; every wrapper below uses this same catch shape.
            result = 0;
        }
        return result;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int GetTestSoundListAll(System.IntPtr l)
    {
        int result;
        try
        {
            // Only the receiver is read; any extra Lua arguments are ignored.
            SoundManager self = (SoundManager)SLua.LuaObject.checkSelf(l);
            var ret = self.GetTestSoundListAll();
            // The result is pushed as a general object, the same way as in GetSoundList.
            SLua.LuaObject.pushValue(l, (object)ret);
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
    static public int ChangeTestSoundVolue(System.IntPtr l)
    {
        int result;
        try
        {
            // Receiver first, then two arguments read in stack order, so the Lua call must pass
            // the string before the number.
            SoundManager self = (SoundManager)SLua.LuaObject.checkSelf(l);
            System.String a1;
            SLua.LuaObject.checkType(l, 2, out a1);
            System.Int32 a2;
            // The number at index 3 is read as Int32; for sm:ChangeTestSoundVolue("name", 80), a1
            // is "name" and a2 is 80.
            SLua.LuaObject.checkType(l, 3, out a2);
            self.ChangeTestSoundVolue(a1, a2);
            // The call's effect happens inside SoundManager; nothing is pushed, so the Lua call
            // yields no values.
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
    static public int GetSoundListForFileName(System.IntPtr l)
    {
        int result;
        try
        {
            SoundManager self = (SoundManager)SLua.LuaObject.checkSelf(l);
            System.String a1;
            SLua.LuaObject.checkType(l, 2, out a1);
            // The same shape as GetSoundList but with a different lookup member; the string at
            // index 2 goes straight through.
            var ret = self.GetSoundListForFileName(a1);
            SLua.LuaObject.pushValue(l, (object)ret);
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
    static public int BindData(System.IntPtr l)
    {
        int result;
        try
        {
            SoundManager self = (SoundManager)SLua.LuaObject.checkSelf(l);
            var ret = self.BindData();
            // Unlike the other pushes, this one has no object cast, so the pushValue overload is
            // chosen from the static return type of BindData.
            SLua.LuaObject.pushValue(l, ret);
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
    static public int BindAsync(System.IntPtr l)
    {
        int result;
        try
        {
            SoundManager self = (SoundManager)SLua.LuaObject.checkSelf(l);
            System.Action a1;
            // checkDelegate turns the Lua function at index 2 into a System.Action that C# can
            // invoke later.
            SLua.LuaDelegation.checkDelegate(l, 2, out a1);
            var ret = self.BindAsync(a1);
            // The value returned by BindAsync is pushed as a general object; the delegate's own
            // work is separate from this return.
            SLua.LuaObject.pushValue(l, (object)ret);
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
    static public int LoadAudioClipAsync(System.IntPtr l)
    {
        int result;
        try
        {
            SoundManager self = (SoundManager)SLua.LuaObject.checkSelf(l);
            ExcelSoundLists.SoundList a1;
            // The generic checkType converts the value at index 2 into an
            // ExcelSoundLists.SoundList, such as an entry obtained earlier from GetSoundList.
            SLua.LuaObject.checkType<ExcelSoundLists.SoundList>(l, 2, out a1);
            System.Action<UnityEngine.AudioClip> a2;
            // The Lua function at index 3 becomes an Action taking an AudioClip, so the callback
            // must accept one argument.
            SLua.LuaDelegation.checkDelegate(l, 3, out a2);
            self.LoadAudioClipAsync(a1, a2);
            // Nothing is pushed, and any return value of LoadAudioClipAsync is discarded by this
            // wrapper.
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
    static public int PreloadAsync(System.IntPtr l)
    {
        int result;
        try
        {
            SoundManager self = (SoundManager)SLua.LuaObject.checkSelf(l);
            System.String a1;
            // The string is read from index 2 and the callback from index 3, so argument order in
            // Lua must match.
            SLua.LuaObject.checkType(l, 2, out a1);
            System.Action a2;
            SLua.LuaDelegation.checkDelegate(l, 3, out a2);
            // PreloadAsync's return is kept and handed back to Lua as one general object.
            var ret = self.PreloadAsync(a1, a2);
            SLua.LuaObject.pushValue(l, (object)ret);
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
    static public int ChangeScene_s(System.IntPtr l)
    {
        int result;
        try
        {
            System.String a1;
            // Static wrappers have no receiver, so the first argument is at index 1; Lua calls
            // these with dot syntax, as in SoundManager.ChangeScene("name").
            SLua.LuaObject.checkType(l, 1, out a1);
            SoundManager.ChangeScene(a1);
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
    static public int PlayBGM_s(System.IntPtr l)
    {
        int result;
        try
        {
            System.String a1;
            // A single string from index 1 is passed to the static PlayBGM.
            SLua.LuaObject.checkType(l, 1, out a1);
            SoundManager.PlayBGM(a1);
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
    static public int PlayBGMdeley_s(System.IntPtr l)
    {
        int result;
        try
        {
            System.String a1;
            SLua.LuaObject.checkType(l, 1, out a1);
            System.Single a2;
            // Lua numbers are read as Single here; SoundManager.PlayBGMdeley("bgm", 1.5) gives a1
            // = "bgm" and a2 = 1.5f.
            SLua.LuaObject.checkType(l, 2, out a2);
            // The static member is called under its own spelling; the Lua name registered in reg
            // comes from this wrapper.
            SoundManager.PlayBGMdeley(a1, a2);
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
    static public int PlaySE_s(System.IntPtr l)
    {
        int result;
        try
        {
            System.String a1;
            SLua.LuaObject.checkType(l, 1, out a1);
            // Same shape as PlayBGM_s but goes to the static PlaySE.
            SoundManager.PlaySE(a1);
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
    static public int PlaySEdeley_s(System.IntPtr l)
    {
        int result;
        try
        {
            System.String a1;
            SLua.LuaObject.checkType(l, 1, out a1);
            System.Single a2;
            // As in PlayBGMdeley_s, the second argument is narrowed to a float before the call.
            SLua.LuaObject.checkType(l, 2, out a2);
            SoundManager.PlaySEdeley(a1, a2);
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
    static public int StopSE_s(System.IntPtr l)
    {
        int result;
        try
        {
            System.String a1;
            SLua.LuaObject.checkType(l, 1, out a1);
            // The string at index 1 goes through unchanged to the static StopSE.
            SoundManager.StopSE(a1);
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
    static public int FadeoutBGM_s(System.IntPtr l)
    {
        int result;
        try
        {
            System.Int32 a1;
            // FadeoutBGM reads an Int32 here, unlike FadeOut_s, which reads a Single; a Lua number
            // passed here must fit that integer read.
            SLua.LuaObject.checkType(l, 1, out a1);
            SoundManager.FadeoutBGM(a1);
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
    static public int PauseBGM_s(System.IntPtr l)
    {
        // This wrapper keeps no result variable; each branch returns its own count directly.
        try
        {
            // With a static call there is no receiver, so lua_gettop gives exactly the number of
            // arguments the Lua caller passed.
            int argc = LuaInterface.LuaDLL.lua_gettop(l);

            // One argument selects PauseBGM(bool); SoundManager.PauseBGM(true) takes this branch.
            if (argc == 1)
            {
                System.Boolean a1;
                SLua.LuaObject.checkType(l, 1, out a1);
                SoundManager.PauseBGM(a1);
                return 0;
            }
            else if (argc == 2)
            {
                System.Boolean a1;
                SLua.LuaObject.checkType(l, 1, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 2, out a2);
                SoundManager.PauseBGM(a1, a2);
                return 0;
            }
            // Zero or three or more arguments match neither overload and are reported as a Lua
            // error rather than silently ignored.
            LuaInterface.LuaDLL.luaL_error(l, "No matched override function to call");
            return 0;
        }
        catch (System.Exception e)
        {
            // Type mismatches inside either branch, such as a string where the bool is expected,
            // end here.
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int LockBGM_s(System.IntPtr l)
    {
        int result;
        try
        {
            // No arguments are read, so anything the Lua caller passes is ignored.
            SoundManager.LockBGM();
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
    static public int UnlockBGM_s(System.IntPtr l)
    {
        int result;
        try
        {
            // Mirrors LockBGM_s with the static UnlockBGM and likewise takes no arguments.
            SoundManager.UnlockBGM();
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
    static public int IsPlayBGM_s(System.IntPtr l)
    {
        int result;
        try
        {
            System.String a1;
            SLua.LuaObject.checkType(l, 1, out a1);
            // The name at index 1 is passed to the static IsPlayBGM, and its result is kept for
            // the push.
            var ret = SoundManager.IsPlayBGM(a1);
            // Pushed without a cast, so the overload follows IsPlayBGM's return type, and Lua
            // receives one value.
            SLua.LuaObject.pushValue(l, ret);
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
    static public int Play_s(System.IntPtr l)
    {
        int result;
        try
        {
            System.String a1;
            SLua.LuaObject.checkType(l, 1, out a1);
            System.Single a2;
            // The second argument is read as Single before the static Play call; Play("name", 0.5)
            // passes 0.5f.
            SLua.LuaObject.checkType(l, 2, out a2);
            SoundManager.Play(a1, a2);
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
    static public int Stop_s(System.IntPtr l)
    {
        int result;
        try
        {
            System.String a1;
            SLua.LuaObject.checkType(l, 1, out a1);
            // A single string from index 1 is forwarded to the static Stop.
            SoundManager.Stop(a1);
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
    static public int StopBGM_s(System.IntPtr l)
    {
        int result;
        try
        {
            System.Int32 a1;
            // StopBGM takes an Int32 from index 1, the same reading as FadeoutBGM_s.
            SLua.LuaObject.checkType(l, 1, out a1);
            SoundManager.StopBGM(a1);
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
    static public int StopVOICE_s(System.IntPtr l)
    {
        int result;
        try
        {
            System.Int32 a1;
            // StopVOICE also takes an Int32 from index 1, mirroring StopBGM_s.
            SLua.LuaObject.checkType(l, 1, out a1);
            SoundManager.StopVOICE(a1);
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
    static public int IsPlay_s(System.IntPtr l)
    {
        int result;
        try
        {
            System.String a1;
            SLua.LuaObject.checkType(l, 1, out a1);
            var ret = SoundManager.IsPlay(a1);
            // As with IsPlayBGM_s, the overload follows the return type, and one value goes back
            // to Lua.
            SLua.LuaObject.pushValue(l, ret);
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
    static public int FadeOut_s(System.IntPtr l)
    {
        int result;
        try
        {
            System.Single a1;
            // FadeOut takes a Single, so fractional values such as 0.25 keep their fraction.
            SLua.LuaObject.checkType(l, 1, out a1);
            SoundManager.FadeOut(a1);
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
    static public int Squeeze_s(System.IntPtr l)
    {
        int result;
        try
        {
            System.Single a1;
            SLua.LuaObject.checkType(l, 1, out a1);
            System.Single a2;
            // Both arguments are Singles read in order from index 1 and 2; swapping them in Lua
            // swaps them in the call.
            SLua.LuaObject.checkType(l, 2, out a2);
            SoundManager.Squeeze(a1, a2);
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
    static public int ResetSqueeze_s(System.IntPtr l)
    {
        int result;
        try
        {
            // No arguments are read; the call goes straight to the static ResetSqueeze.
            SoundManager.ResetSqueeze();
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
    static public int FlipMute_s(System.IntPtr l)
    {
        int result;
        try
        {
            // Takes no arguments; each Lua call goes through to the static FlipMute exactly once.
            SoundManager.FlipMute();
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
    static public int SetVolumeBGM_s(System.IntPtr l)
    {
        int result;
        try
        {
            System.Single a1;
            // The number is read as Single and passed as read; this wrapper applies no range check
            // before SetVolumeBGM.
            SLua.LuaObject.checkType(l, 1, out a1);
            SoundManager.SetVolumeBGM(a1);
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
    static public int SetVolumeSE_s(System.IntPtr l)
    {
        int result;
        try
        {
            System.Single a1;
            // Same pattern as SetVolumeBGM_s, with the value going to SetVolumeSE.
            SLua.LuaObject.checkType(l, 1, out a1);
            SoundManager.SetVolumeSE(a1);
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
    static public int SetVolumeVOICE_s(System.IntPtr l)
    {
        int result;
        try
        {
            System.Single a1;
            // Same pattern again, with the value going to SetVolumeVOICE.
            SLua.LuaObject.checkType(l, 1, out a1);
            SoundManager.SetVolumeVOICE(a1);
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
    static public int get_soundClips(System.IntPtr l)
    {
        int result;
        try
        {
            // Property getters take the receiver from index 1 just like instance methods.
            SoundManager self = (SoundManager)SLua.LuaObject.checkSelf(l);
            // The list object itself is pushed as a general object rather than converted element
            // by element.
            SLua.LuaObject.pushValue(l, (object)self.soundClips);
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
    static public int set_soundClips(System.IntPtr l)
    {
        int result;
        try
        {
            // For a property assignment the receiver is at index 1 and the new value at index 2.
            SoundManager self = (SoundManager)SLua.LuaObject.checkSelf(l);
            System.Collections.Generic.List<UnityEngine.AudioClip> v;
            // The generic checkType converts the Lua value into a List of AudioClip; a value that
            // cannot convert ends in the catch block and the field keeps its old list.
            SLua.LuaObject.checkType<System.Collections.Generic.List<UnityEngine.AudioClip>>(l, 2, out v);
            // The field is replaced with the list from Lua, not merged into the old one.
            self.soundClips = v;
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
    static public int get_audioClipCacheCount(System.IntPtr l)
    {
        int result;
        try
        {
            SoundManager self = (SoundManager)SLua.LuaObject.checkSelf(l);
            // The Int32 field is pushed by value, so Lua gets a number snapshot, not a live link.
            SLua.LuaObject.pushValue(l, self.audioClipCacheCount);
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
    static public int set_audioClipCacheCount(System.IntPtr l)
    {
        int result;
        try
        {
            SoundManager self = (SoundManager)SLua.LuaObject.checkSelf(l);
            System.Int32 v;
            // The new count is read as Int32 from index 2 and stored directly, with no bounds
            // check in this wrapper.
            SLua.LuaObject.checkType(l, 2, out v);
            self.audioClipCacheCount = v;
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
    static public int get_squeezeBGMVolume(System.IntPtr l)
    {
        int result;
        try
        {
            SoundManager self = (SoundManager)SLua.LuaObject.checkSelf(l);
            // The Single field is pushed as a Lua number.
            SLua.LuaObject.pushValue(l, self.squeezeBGMVolume);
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
    static public int set_squeezeBGMVolume(System.IntPtr l)
    {
        int result;
        try
        {
            SoundManager self = (SoundManager)SLua.LuaObject.checkSelf(l);
            System.Single v;
            // The value is read as Single and stored as given.
            SLua.LuaObject.checkType(l, 2, out v);
            self.squeezeBGMVolume = v;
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
    static public int get_Instance(System.IntPtr l)
    {
        int result;
        try
        {
            // No receiver is read because Instance is static; the cast selects the
            // UnityEngine.Object overload of pushValue.
            SLua.LuaObject.pushValue(l, (UnityEngine.Object)SoundManager.Instance);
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
    static public int get_MaxChannel(System.IntPtr l)
    {
        int result;
        try
        {
            // MaxChannel is read statically, so this getter works without a SoundManager receiver.
            SLua.LuaObject.pushValue(l, SoundManager.MaxChannel);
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
    static public int get_PlayingCount(System.IntPtr l)
    {
        int result;
        try
        {
            SoundManager self = (SoundManager)SLua.LuaObject.checkSelf(l);
            // PlayingCount is read from the receiver each time the Lua property is accessed.
            SLua.LuaObject.pushValue(l, self.PlayingCount);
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
    static public int get_CacheCount(System.IntPtr l)
    {
        int result;
        try
        {
            SoundManager self = (SoundManager)SLua.LuaObject.checkSelf(l);
            // CacheCount has no setter registered in reg, so Lua can only read it.
            SLua.LuaObject.pushValue(l, self.CacheCount);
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
    static public int get_MuteFlag(System.IntPtr l)
    {
        int result;
        try
        {
            SoundManager self = (SoundManager)SLua.LuaObject.checkSelf(l);
            // MuteFlag is read-only from Lua; changing it from Lua goes through FlipMute_s.
            SLua.LuaObject.pushValue(l, self.MuteFlag);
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
    static public int get_VolumeBgm(System.IntPtr l)
    {
        int result;
        try
        {
            SoundManager self = (SoundManager)SLua.LuaObject.checkSelf(l);
            // VolumeBgm is read-only here; Lua changes it through SetVolumeBGM_s.
            SLua.LuaObject.pushValue(l, self.VolumeBgm);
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
    static public int get_VolumeSe(System.IntPtr l)
    {
        int result;
        try
        {
            SoundManager self = (SoundManager)SLua.LuaObject.checkSelf(l);
            // VolumeSe is read-only here; Lua changes it through SetVolumeSE_s.
            SLua.LuaObject.pushValue(l, self.VolumeSe);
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
    static public int get_VolumeVoice(System.IntPtr l)
    {
        int result;
        try
        {
            SoundManager self = (SoundManager)SLua.LuaObject.checkSelf(l);
            // VolumeVoice is read-only here; Lua changes it through SetVolumeVOICE_s.
            SLua.LuaObject.pushValue(l, self.VolumeVoice);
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
    static public int get_IsLock(System.IntPtr l)
    {
        int result;
        try
        {
            SoundManager self = (SoundManager)SLua.LuaObject.checkSelf(l);
            // IsLock is the one property after squeezeBGMVolume that also gets a setter in reg.
            SLua.LuaObject.pushValue(l, self.IsLock);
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
    static public int set_IsLock(System.IntPtr l)
    {
        int result;
        try
        {
            SoundManager self = (SoundManager)SLua.LuaObject.checkSelf(l);
            System.Boolean v;
            // The Lua value at index 2 is read as Boolean; a value that fails that read ends in
            // the catch block and leaves IsLock unchanged.
            SLua.LuaObject.checkType(l, 2, out v);
            self.IsLock = v;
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
    static public int get_isBinded(System.IntPtr l)
    {
        int result;
        try
        {
            // isBinded is read statically, with no receiver on the stack.
            SLua.LuaObject.pushValue(l, SoundManager.isBinded);
            result = 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Builds the Lua-side SoundManager type on the given state: it opens the type table, attaches
    /// every callback above, then seals the metatable, and that order must hold.
    /// </summary>
    static public void reg(System.IntPtr l)
    {
        // This call must come first, because each addMember below attaches to the table it
        // prepares.
        SLua.LuaObject.getTypeTable(l, "SoundManager");
        // Methods are registered without an explicit name; the named overload further down is used
        // for properties.
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(GetSoundList));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(GetTestSoundListAll));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(ChangeTestSoundVolue));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(GetSoundListForFileName));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(BindData));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(BindAsync));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(LoadAudioClipAsync));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(PreloadAsync));
        // From here the static _s wrappers are registered in the same way as the instance ones
        // above.
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(ChangeScene_s));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(PlayBGM_s));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(PlayBGMdeley_s));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(PlaySE_s));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(PlaySEdeley_s));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(StopSE_s));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(FadeoutBGM_s));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(PauseBGM_s));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(LockBGM_s));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(UnlockBGM_s));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(IsPlayBGM_s));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(Play_s));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(Stop_s));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(StopBGM_s));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(StopVOICE_s));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(IsPlay_s));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(FadeOut_s));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(Squeeze_s));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(ResetSqueeze_s));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(FlipMute_s));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(SetVolumeBGM_s));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(SetVolumeSE_s));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(SetVolumeVOICE_s));
        // Named property with both getter and setter; the final true marks it as an instance
        // member, read through checkSelf.
        SLua.LuaObject.addMember(l, "soundClips", new LuaInterface.LuaCSFunction(get_soundClips), new LuaInterface.LuaCSFunction(set_soundClips), true);
        SLua.LuaObject.addMember(l, "audioClipCacheCount", new LuaInterface.LuaCSFunction(get_audioClipCacheCount), new LuaInterface.LuaCSFunction(set_audioClipCacheCount), true);
        SLua.LuaObject.addMember(l, "squeezeBGMVolume", new LuaInterface.LuaCSFunction(get_squeezeBGMVolume), new LuaInterface.LuaCSFunction(set_squeezeBGMVolume), true);
        // A null setter leaves Instance read-only from Lua, and false marks it static, matching
        // get_Instance reading no receiver.
        SLua.LuaObject.addMember(l, "Instance", new LuaInterface.LuaCSFunction(get_Instance), null, false);
        // Static and read-only, like Instance.
        SLua.LuaObject.addMember(l, "MaxChannel", new LuaInterface.LuaCSFunction(get_MaxChannel), null, false);
        // Instance properties with a null setter, from here to VolumeVoice, can be read from Lua
        // but not assigned.
        SLua.LuaObject.addMember(l, "PlayingCount", new LuaInterface.LuaCSFunction(get_PlayingCount), null, true);
        SLua.LuaObject.addMember(l, "CacheCount", new LuaInterface.LuaCSFunction(get_CacheCount), null, true);
        SLua.LuaObject.addMember(l, "MuteFlag", new LuaInterface.LuaCSFunction(get_MuteFlag), null, true);
        SLua.LuaObject.addMember(l, "VolumeBgm", new LuaInterface.LuaCSFunction(get_VolumeBgm), null, true);
        SLua.LuaObject.addMember(l, "VolumeSe", new LuaInterface.LuaCSFunction(get_VolumeSe), null, true);
        SLua.LuaObject.addMember(l, "VolumeVoice", new LuaInterface.LuaCSFunction(get_VolumeVoice), null, true);
        // IsLock is an instance property registered with both accessors, so Lua may assign it.
        SLua.LuaObject.addMember(l, "IsLock", new LuaInterface.LuaCSFunction(get_IsLock), new LuaInterface.LuaCSFunction(set_IsLock), true);
        // The last static, read-only property, matching get_isBinded reading no receiver.
        SLua.LuaObject.addMember(l, "isBinded", new LuaInterface.LuaCSFunction(get_isBinded), null, false);
        // Must run after all members are added; it completes the table with SoundManager as the
        // bound type and MonoBehaviour as the parent type.
        SLua.LuaObject.createTypeMetatable(l, null, typeof(SoundManager), typeof(UnityEngine.MonoBehaviour));
    }
}
