/*
 * Gives Lua scripts read and write access to fields of a GameManager instance, with one static
 * callback per field access. Every callback follows the same steps: it takes the GameManager from
 * Lua stack slot 1 through checkSelf. A getter then pushes the field's current value and reports
 * one result. A setter converts slot 2 to the field's declared type with checkType, assigns it and
 * reports zero results. Any exception along the way, such as a wrong receiver type or a failed
 * conversion, is caught and handed to Lua as an error through luaL_error. No callback keeps state
 * of its own: all reads and writes go straight to the live GameManager fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RogueLib;
using LuaInterface;
using SLua;
public partial class Lua_GameManager : LuaObject {
    /// <summary>
    /// The attribute marks this static method as a callback matching the LuaCSFunction delegate, so
    /// the Lua runtime can call it directly with its state pointer l. The integer it returns is the
    /// number of values it left on the Lua stack for the caller.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_leftUIPanel(IntPtr l) {
        // Holds the count of results reported back to Lua: 1 after a successful push and 0 on the
        // error path.
        int result;
        try {
            // Slot 1 holds the object the script accessed the field on. If it is not a
            // GameManager, the cast throws InvalidCastException and control jumps to the catch
            // block without touching the stack.
            GameManager self = (GameManager)checkSelf(l);
            // Pushes the current reference held in leftUIPanel, so the script sees the live object
            // and not a snapshot taken at bind time.
            pushValue(l,self.leftUIPanel);
            result = 1;
        }
        catch(Exception e) {
            // Exception.ToString includes the exception type, message and stack trace, so the Lua
            // error text shows where the C# side failed.
            LuaDLL.luaL_error(l, e.ToString());
            // On failure no value is counted as returned, so a getter that fails reports 0 instead
            // of 1.
            result = 0;
        }
        // Single exit point shared by the success and failure paths, returning whichever count was
        // set above.
        return result;
    }

    /// <summary>
    /// The setter reads the receiver from slot 1 and the new value from slot 2, matching a Lua
    /// assignment of the form obj.leftUIPanel = value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_leftUIPanel(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            UnityEngine.GameObject v;
            // Converts stack slot 2 into a GameObject. If the conversion throws, the assignment on
            // the next line is skipped and leftUIPanel keeps its previous value.
            checkType(l,2,out v);
            self.leftUIPanel = v;
            // A setter pushes nothing, so it reports zero results even on success.
            result = 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Pushes the boolean field through the same getter pattern, so the Lua side receives a boolean
    /// value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_is_not_clear_autobutton(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            pushValue(l,self.is_not_clear_autobutton);
            result = 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// The value in slot 2 is read as System.Boolean before it replaces is_not_clear_autobutton.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_is_not_clear_autobutton(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            System.Boolean v;
            checkType(l,2,out v);
            self.is_not_clear_autobutton = v;
            result = 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Returns the GameObject held in storyManager, with one result reported on success.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_storyManager(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            pushValue(l,self.storyManager);
            result = 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Replaces the storyManager reference with the GameObject converted from slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_storyManager(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            UnityEngine.GameObject v;
            checkType(l,2,out v);
            self.storyManager = v;
            result = 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Exposes the spriteBag GameObject to Lua with the shared getter steps.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_spriteBag(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            pushValue(l,self.spriteBag);
            result = 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Assigns a GameObject from slot 2 to spriteBag. A failed conversion leaves the old reference
    /// in place.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_spriteBag(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            UnityEngine.GameObject v;
            checkType(l,2,out v);
            self.spriteBag = v;
            result = 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Reads the particleGetGold GameObject for Lua.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_particleGetGold(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            pushValue(l,self.particleGetGold);
            result = 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Writes a GameObject from slot 2 into particleGetGold.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_particleGetGold(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            UnityEngine.GameObject v;
            checkType(l,2,out v);
            self.particleGetGold = v;
            result = 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// The doubled underscore in the name comes from the get_ prefix followed by the field name
    /// _effectUIRoot. Lua code uses the field name itself.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get__effectUIRoot(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            pushValue(l,self._effectUIRoot);
            result = 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Sets _effectUIRoot from slot 2 as a GameObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set__effectUIRoot(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            UnityEngine.GameObject v;
            checkType(l,2,out v);
            self._effectUIRoot = v;
            result = 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Unlike the GameObject fields above, fairyDialog is typed FairyDialogManager, so the pushed
    /// object is that component.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_fairyDialog(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            pushValue(l,self.fairyDialog);
            result = 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_fairyDialog(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            FairyDialogManager v;
            // Slot 2 must convert to FairyDialogManager. A value of another type ends in the catch
            // block, and the field is not changed.
            checkType(l,2,out v);
            self.fairyDialog = v;
            result = 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Returns the TipsDialogManager stored in tipsDialog.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_tipsDialog(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            pushValue(l,self.tipsDialog);
            result = 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_tipsDialog(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            TipsDialogManager v;
            // Converts slot 2 to TipsDialogManager before it is stored in tipsDialog.
            checkType(l,2,out v);
            self.tipsDialog = v;
            result = 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Exposes labelGold, a UILabel, instead of a GameObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_labelGold(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            pushValue(l,self.labelGold);
            result = 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_labelGold(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            UILabel v;
            // Slot 2 is converted to UILabel. The assignment below replaces the label reference
            // and does not change any label text.
            checkType(l,2,out v);
            self.labelGold = v;
            result = 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Returns the UILabel held in labelFang.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_labelFang(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            pushValue(l,self.labelFang);
            result = 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_labelFang(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            UILabel v;
            // Converts slot 2 to UILabel for labelFang. The flow is the same as the labelGold
            // setter.
            checkType(l,2,out v);
            self.labelFang = v;
            result = 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Pushes the StatusManager held in _statusManager. The getter name repeats the field's leading
    /// underscore after get_.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get__statusManager(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            pushValue(l,self._statusManager);
            result = 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set__statusManager(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            StatusManager v;
            // Reads a StatusManager from slot 2 and replaces the _statusManager reference.
            checkType(l,2,out v);
            self._statusManager = v;
            result = 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Returns the DialogShop GameObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_DialogShop(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            pushValue(l,self.DialogShop);
            result = 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_DialogShop(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            UnityEngine.GameObject v;
            // Slot 2 is converted to GameObject and stored in DialogShop.
            checkType(l,2,out v);
            self.DialogShop = v;
            result = 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Exposes spriteMessageWindow, a UISprite reference.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_spriteMessageWindow(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            pushValue(l,self.spriteMessageWindow);
            result = 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_spriteMessageWindow(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            UISprite v;
            // Converts slot 2 to UISprite for spriteMessageWindow.
            checkType(l,2,out v);
            self.spriteMessageWindow = v;
            result = 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Pushes the integer useSkillFangNo as a Lua number.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_useSkillFangNo(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            pushValue(l,self.useSkillFangNo);
            result = 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_useSkillFangNo(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            System.Int32 v;
            // Reads slot 2 as System.Int32. A value that cannot be converted to an int raises an
            // exception here, so the previous number is kept.
            checkType(l,2,out v);
            self.useSkillFangNo = v;
            result = 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Pushes the string in useSkillElement.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_useSkillElement(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            pushValue(l,self.useSkillElement);
            result = 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_useSkillElement(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            System.String v;
            // Reads slot 2 as System.String and stores it in useSkillElement.
            checkType(l,2,out v);
            self.useSkillElement = v;
            result = 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Pushes the List of RogueLib.POINT held in listGoneDoors as one value, so the getter still
    /// reports exactly one result however many points the list holds.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_listGoneDoors(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            pushValue(l,self.listGoneDoors);
            result = 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_listGoneDoors(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            System.Collections.Generic.List<RogueLib.POINT> v;
            // The setter replaces the whole listGoneDoors reference with the converted list. It
            // does not merge with or append to the existing entries.
            checkType(l,2,out v);
            self.listGoneDoors = v;
            result = 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Returns listDoneDoors, a List of RogueLib.POINT, as one pushed value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_listDoneDoors(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            pushValue(l,self.listDoneDoors);
            result = 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_listDoneDoors(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            System.Collections.Generic.List<RogueLib.POINT> v;
            // Converts slot 2 into a List of RogueLib.POINT and assigns it to listDoneDoors,
            // replacing the previous list object.
            checkType(l,2,out v);
            self.listDoneDoors = v;
            result = 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Despite its name, listSelectPoint is a Stack of RogueLib.POINT, so its elements follow
    /// last-in-first-out order, not list indexing.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_listSelectPoint(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            pushValue(l,self.listSelectPoint);
            result = 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_listSelectPoint(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            System.Collections.Generic.Stack<RogueLib.POINT> v;
            // Slot 2 must convert to a Stack of RogueLib.POINT. Whatever stack is converted
            // becomes the new listSelectPoint.
            checkType(l,2,out v);
            self.listSelectPoint = v;
            result = 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// listChoicePoint is also a Stack of RogueLib.POINT and is pushed as a single value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_listChoicePoint(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            pushValue(l,self.listChoicePoint);
            result = 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_listChoicePoint(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            System.Collections.Generic.Stack<RogueLib.POINT> v;
            // Converts slot 2 to a Stack of RogueLib.POINT and replaces listChoicePoint with it.
            checkType(l,2,out v);
            self.listChoicePoint = v;
            result = 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Pushes the boolean IsGameAutoPlayConfigEnemy.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_IsGameAutoPlayConfigEnemy(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            pushValue(l,self.IsGameAutoPlayConfigEnemy);
            result = 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_IsGameAutoPlayConfigEnemy(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            System.Boolean v;
            // Reads slot 2 as System.Boolean for IsGameAutoPlayConfigEnemy.
            checkType(l,2,out v);
            self.IsGameAutoPlayConfigEnemy = v;
            result = 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Pushes the boolean IsGameAutoPlayConfigItem.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_IsGameAutoPlayConfigItem(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            pushValue(l,self.IsGameAutoPlayConfigItem);
            result = 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_IsGameAutoPlayConfigItem(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            System.Boolean v;
            // Reads slot 2 as System.Boolean for IsGameAutoPlayConfigItem.
            checkType(l,2,out v);
            self.IsGameAutoPlayConfigItem = v;
            result = 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Only a getter for isRetired is defined in this file, so Lua reads the value through this
    /// callback without a matching setter here.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_isRetired(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            pushValue(l,self.isRetired);
            result = 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// IsDispMap likewise has only a getter in this file. It pushes the current value of IsDispMap
    /// and reports one result.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_IsDispMap(IntPtr l) {
        int result;
        try {
            GameManager self = (GameManager)checkSelf(l);
            pushValue(l,self.IsDispMap);
            result = 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        // As in every callback here, the value returned is the count set in the try or catch block
        // above.
        return result;
    }
}
