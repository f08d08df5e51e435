/*
 * Binds DialogRewardManager for Lua: three instance methods and read-write access to a UISprite, a
 * UILabel and a UserData.Present value. Each wrapper takes the component from stack slot 1.
 * SetReward and the setters read their argument from slot 2. The getters push one value and the
 * rest report no results. reg registers everything and builds a MonoBehaviour-based metatable
 * without a constructor.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_DialogRewardManager : LuaObject
{
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int SetReward(IntPtr l)
    {
        try
        {
            DialogRewardManager self = (DialogRewardManager)checkSelf(l);
            // The reward is read as a UserData.Present, and a script value of another type throws
            // before SetReward is called.
            UserData.Present a1;
            checkType(l, 2, out a1);
            // SetReward returns void, so the wrapper pushes nothing.
            self.SetReward(a1);
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int OnClose(IntPtr l)
    {
        try
        {
            DialogRewardManager self = (DialogRewardManager)checkSelf(l);
            // OnClose and OnCloseDeactive are separate Lua-visible calls; each wrapper only
            // forwards to its own method.
            self.OnClose();
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int OnCloseDeactive(IntPtr l)
    {
        try
        {
            DialogRewardManager self = (DialogRewardManager)checkSelf(l);
            self.OnCloseDeactive();
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_spriteReward(IntPtr l)
    {
        try
        {
            DialogRewardManager self = (DialogRewardManager)checkSelf(l);
            // Pushes the sprite reference the component holds.
            pushValue(l,self.spriteReward);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_spriteReward(IntPtr l)
    {
        try
        {
            DialogRewardManager self = (DialogRewardManager)checkSelf(l);
            UISprite v;
            checkType(l, 2, out v);
            // The setter swaps the sprite reference on the component for the one passed from Lua.
            self.spriteReward = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_labelReward(IntPtr l)
    {
        try
        {
            DialogRewardManager self = (DialogRewardManager)checkSelf(l);
            pushValue(l,self.labelReward);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_labelReward(IntPtr l)
    {
        try
        {
            DialogRewardManager self = (DialogRewardManager)checkSelf(l);
            UILabel v;
            checkType(l, 2, out v);
            self.labelReward = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_prst(IntPtr l)
    {
        try
        {
            DialogRewardManager self = (DialogRewardManager)checkSelf(l);
            // prst is exposed as a plain field, so scripts can read it without calling any method.
            pushValue(l,self.prst);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_prst(IntPtr l)
    {
        try
        {
            DialogRewardManager self = (DialogRewardManager)checkSelf(l);
            UserData.Present v;
            checkType(l, 2, out v);
            // Assigning prst stores the value directly. The assignment itself runs none of the
            // code inside SetReward.
            self.prst = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// getTypeTable opens the table that the following addMember calls fill, and
    /// createTypeMetatable closes it.
    /// </summary>
    static public void reg(IntPtr l)
    {
        getTypeTable(l,"DialogRewardManager");
        // SLua names these methods from the method names, and without an _s suffix they are
        // instance methods.
        addMember(l,SetReward);
        addMember(l,OnClose);
        addMember(l,OnCloseDeactive);
        addMember(l, "spriteReward",get_spriteReward,set_spriteReward,true);
        addMember(l, "labelReward",get_labelReward,set_labelReward,true);
        addMember(l, "prst",get_prst,set_prst,true);
        // Passing null for the constructor means Lua cannot instantiate the type. The
        // MonoBehaviour base lets scripts reach inherited members through that binding.
        createTypeMetatable(l,null, typeof(DialogRewardManager), typeof(UnityEngine.MonoBehaviour));
    }
}
