/* WARNING: Generated code, modify if you must! */

using System;
using SLua;
using System.Collections.Generic;
using LuaInterface;

/// <summary>
/// Each static method here is a Lua-callable entry point that reads its arguments from the Lua
/// stack at l and returns how many values it pushed back. reg wires these methods into the
/// QuestTemplate type table so Lua scripts can create templates and read or write their fields.
/// </summary>
public class Lua_QuestTemplate : LuaObject
{
    /// <summary>
    /// Backs QuestTemplate() calls from Lua. It builds an instance with the parameterless
    /// constructor and pushes it, so the single return value is the new object; no Lua arguments
    /// are read.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int constructor(IntPtr l)
    {
        // Any exception, including a failed cast or a failed argument check, is caught and handed
        // to luaL_error. Lua then sees a script error carrying the exception text instead of the
        // exception crossing back into native Lua code.
        try
        {
            QuestTemplate o;
            o = new QuestTemplate();
            pushValue(l, o);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        // This is reached only if luaL_error returns. C# requires every path to yield a value, and
        // 0 means no Lua results.
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_Id(IntPtr l)
    {
        try
        {
            // checkSelf takes the object at stack index 1, which is the receiver in obj.Id syntax.
            // The cast throws if Lua passes some other object, and the catch below turns that into
            // a Lua error.
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            pushValue(l, self.Id);
            // Returning 1 tells Lua that exactly one value, the pushed Id, is the result.
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_Id(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            System.Int32 v;
            // In a property assignment from Lua such as obj.Id = 5, the object sits at index 1 and
            // the new value at index 2. checkType reads that slot as an Int32 and throws if it
            // cannot, so self.Id is left unchanged on bad input.
            checkType(l, 2, out v);
            self.Id = v;
            // Setters push nothing, so they report 0 results.
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_Kind(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            pushValue(l, self.Kind);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_Kind(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            System.String v;
            // The Kind, Title, Desc, CondStat and OverrideUrl setters all read index 2 as a
            // string. They follow the same steps as set_Id; only the target type differs.
            checkType(l, 2, out v);
            self.Kind = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_Title(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            pushValue(l, self.Title);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_Title(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            System.String v;
            checkType(l, 2, out v);
            self.Title = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_Desc(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            pushValue(l, self.Desc);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_Desc(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            System.String v;
            checkType(l, 2, out v);
            self.Desc = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_CondStat(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            pushValue(l, self.CondStat);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_CondStat(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            System.String v;
            checkType(l, 2, out v);
            self.CondStat = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_CondNum(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            pushValue(l, self.CondNum);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_CondNum(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            // CondNum, RequireId and Effect are read as Int32 exactly like Id.
            self.CondNum = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_RequireId(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            pushValue(l, self.RequireId);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_RequireId(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            self.RequireId = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_Effect(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            pushValue(l, self.Effect);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_Effect(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            self.Effect = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_OverrideUrl(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            pushValue(l, self.OverrideUrl);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_OverrideUrl(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            System.String v;
            checkType(l, 2, out v);
            self.OverrideUrl = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_JumpAnytime(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            pushValue(l, self.JumpAnytime);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_JumpAnytime(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            System.Boolean v;
            // JumpAnytime is read from index 2 as a Boolean.
            checkType(l, 2, out v);
            self.JumpAnytime = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_Reward(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            pushValue(l, self.Reward);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_Reward(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            UserData.PresentCommand v;
            // Reward is read from index 2 as a UserData.PresentCommand, and the field is set to
            // whatever checkType produces for that slot.
            checkType(l, 2, out v);
            self.Reward = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_Dict(IntPtr l)
    {
        // get_Dict never calls checkSelf. Dict is a static member of QuestTemplate, so it is read
        // from the type itself and works without any instance on the stack.
        try
        {

            // The whole Int32-keyed dictionary is pushed as one value. Lua reads
            // QuestTemplate.Dict, the static table, rather than anything tied to one instance.
            pushValue(l, QuestTemplate.Dict);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_Dict(IntPtr l)
    {
        try
        {
            System.Collections.Generic.Dictionary<System.Int32, QuestTemplate> v;
            // The new value is read from index 2, as in the instance setters.
            checkType(l, 2, out v);
            // This assignment replaces the static dictionary for every QuestTemplate, not for a
            // single instance.
            QuestTemplate.Dict = v;
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_Url(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            // Url is exposed read-only; the pushed value is whatever QuestTemplate.Url returns for
            // this instance.
            pushValue(l, self.Url);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_KindName(IntPtr l)
    {
        try
        {
            QuestTemplate self = (QuestTemplate)checkSelf(l);
            pushValue(l, self.KindName);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
        }
        return 0;
    }

    /// <summary>
    /// The addMember calls fill the table that getTypeTable opened. createTypeMetatable then
    /// attaches the constructor and the C# type to that table, completing the binding.
    /// </summary>
    static public void reg(IntPtr l)
    {
        getTypeTable(l, "QuestTemplate");
        // The trailing true marks an instance member, read and written through an object. Dict
        // below uses false because it is static.
        addMember(l, "Id", get_Id, set_Id, true);
        addMember(l, "Kind", get_Kind, set_Kind, true);
        addMember(l, "Title", get_Title, set_Title, true);
        addMember(l, "Desc", get_Desc, set_Desc, true);
        addMember(l, "CondStat", get_CondStat, set_CondStat, true);
        addMember(l, "CondNum", get_CondNum, set_CondNum, true);
        addMember(l, "RequireId", get_RequireId, set_RequireId, true);
        addMember(l, "Effect", get_Effect, set_Effect, true);
        addMember(l, "OverrideUrl", get_OverrideUrl, set_OverrideUrl, true);
        addMember(l, "JumpAnytime", get_JumpAnytime, set_JumpAnytime, true);
        addMember(l, "Reward", get_Reward, set_Reward, true);
        // false registers Dict as a static member, matching get_Dict and set_Dict, neither of
        // which calls checkSelf.
        addMember(l, "Dict", get_Dict, set_Dict, false);
        // A null setter leaves Url with no C# setter reachable from Lua, so scripts can only read
        // it. KindName below is registered the same way.
        addMember(l, "Url", get_Url, null, true);
        addMember(l, "KindName", get_KindName, null, true);
        // constructor is what Lua invokes when it calls the QuestTemplate type, and
        // typeof(QuestTemplate) ties the table to that C# type.
        createTypeMetatable(l, constructor, typeof(QuestTemplate));
    }
}
