/*
 * Gives Lua scripts access to a DialogPvpEventsManager component: two instance methods plus
 * read-write access to six UILabel references and a PvpLeagueRanking value. Every wrapper takes
 * the component from stack slot 1. Methods and setters read their single argument from slot 2, and
 * getters push one value. reg adds each member to the type table and finishes with a
 * MonoBehaviour-based metatable without a constructor, so scripts reach existing components only.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_DialogPvpEventsManager : LuaObject
{
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int SetEvent(IntPtr l)
    {
        try
        {
            // A script call such as obj:SetEvent(r) places obj at index 1 and r at index 2, which
            // is the order read here.
            DialogPvpEventsManager self = (DialogPvpEventsManager)checkSelf(l);
            PvpLeagueRanking a1;
            // checkType must yield a PvpLeagueRanking. A value of another type throws before
            // SetEvent runs, so the component is not touched.
            checkType(l, 2, out a1);
            // SetEvent returns void, so nothing is pushed and 0 results are reported.
            self.SetEvent(a1);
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
            // OnClose takes no arguments beyond the object itself, and any extra script arguments
            // are not read.
            DialogPvpEventsManager self = (DialogPvpEventsManager)checkSelf(l);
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
    static public int get_labelHeader(IntPtr l)
    {
        try
        {
            DialogPvpEventsManager self = (DialogPvpEventsManager)checkSelf(l);
            // Pushes the UILabel reference held by the component, not a copy of its text.
            pushValue(l,self.labelHeader);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_labelHeader(IntPtr l)
    {
        try
        {
            DialogPvpEventsManager self = (DialogPvpEventsManager)checkSelf(l);
            // The assignment below replaces the component's reference with whatever label the
            // script passes.
            UILabel v;
            checkType(l, 2, out v);
            self.labelHeader = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_labelMessage(IntPtr l)
    {
        try
        {
            DialogPvpEventsManager self = (DialogPvpEventsManager)checkSelf(l);
            pushValue(l,self.labelMessage);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_labelMessage(IntPtr l)
    {
        try
        {
            DialogPvpEventsManager self = (DialogPvpEventsManager)checkSelf(l);
            UILabel v;
            checkType(l, 2, out v);
            self.labelMessage = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_labelPoint(IntPtr l)
    {
        try
        {
            // Every label getter follows the same shape: fetch self, push the field, report one
            // result.
            DialogPvpEventsManager self = (DialogPvpEventsManager)checkSelf(l);
            pushValue(l,self.labelPoint);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_labelPoint(IntPtr l)
    {
        try
        {
            DialogPvpEventsManager self = (DialogPvpEventsManager)checkSelf(l);
            UILabel v;
            checkType(l, 2, out v);
            self.labelPoint = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_labelRank(IntPtr l)
    {
        try
        {
            DialogPvpEventsManager self = (DialogPvpEventsManager)checkSelf(l);
            pushValue(l,self.labelRank);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_labelRank(IntPtr l)
    {
        try
        {
            DialogPvpEventsManager self = (DialogPvpEventsManager)checkSelf(l);
            UILabel v;
            checkType(l, 2, out v);
            self.labelRank = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_labelRankName(IntPtr l)
    {
        try
        {
            DialogPvpEventsManager self = (DialogPvpEventsManager)checkSelf(l);
            pushValue(l,self.labelRankName);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_labelRankName(IntPtr l)
    {
        try
        {
            DialogPvpEventsManager self = (DialogPvpEventsManager)checkSelf(l);
            UILabel v;
            checkType(l, 2, out v);
            self.labelRankName = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_labelEventDate(IntPtr l)
    {
        try
        {
            DialogPvpEventsManager self = (DialogPvpEventsManager)checkSelf(l);
            pushValue(l,self.labelEventDate);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_labelEventDate(IntPtr l)
    {
        try
        {
            DialogPvpEventsManager self = (DialogPvpEventsManager)checkSelf(l);
            UILabel v;
            checkType(l, 2, out v);
            self.labelEventDate = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_pvplr(IntPtr l)
    {
        try
        {
            DialogPvpEventsManager self = (DialogPvpEventsManager)checkSelf(l);
            // Pushes the ranking object currently stored on the component, which SetEvent can also
            // receive.
            pushValue(l,self.pvplr);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_pvplr(IntPtr l)
    {
        try
        {
            DialogPvpEventsManager self = (DialogPvpEventsManager)checkSelf(l);
            PvpLeagueRanking v;
            // Assigning pvplr stores the value directly. The assignment itself runs none of the
            // code inside SetEvent.
            checkType(l, 2, out v);
            self.pvplr = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Binding order matters: getTypeTable opens the table, the addMember calls fill it, and
    /// createTypeMetatable closes it.
    /// </summary>
    static public void reg(IntPtr l)
    {
        getTypeTable(l,"DialogPvpEventsManager");
        // Without an _s suffix, SLua registers the method as an instance method called on an
        // object.
        addMember(l,SetEvent);
        addMember(l,OnClose);
        // Each true marks an instance property, so scripts reach it through a component reference.
        addMember(l, "labelHeader",get_labelHeader,set_labelHeader,true);
        addMember(l, "labelMessage",get_labelMessage,set_labelMessage,true);
        addMember(l, "labelPoint",get_labelPoint,set_labelPoint,true);
        addMember(l, "labelRank",get_labelRank,set_labelRank,true);
        addMember(l, "labelRankName",get_labelRankName,set_labelRankName,true);
        addMember(l, "labelEventDate",get_labelEventDate,set_labelEventDate,true);
        addMember(l, "pvplr",get_pvplr,set_pvplr,true);
        // A null constructor and the MonoBehaviour base mean scripts cannot create this type and
        // inherited members resolve through the base binding.
        createTypeMetatable(l,null, typeof(DialogPvpEventsManager),typeof(UnityEngine.MonoBehaviour));
    }
}
