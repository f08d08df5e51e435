/*
 * Exposes GameManager to Lua scripts through SLua. Two static wrappers forward to GameManager's
 * static StepWalkableAuto and StepWalkableAvoidTrap, and each remaining pair of functions reads or
 * writes one GameManager field. Every wrapper follows the Lua C-function contract: it reads its
 * arguments from the Lua stack, does the call or the field access, pushes any result, and returns
 * how many values it pushed. Instance accessors take the GameManager from stack slot 1, and
 * setters take the new value from slot 2. Any exception is caught and passed to Lua as an error
 * message.
 */
using System;
using UnityEngine;
using LuaInterface;
using SLua;
using Object = UnityEngine.Object;
public partial class Lua_GameManager : LuaObject {
    /// <summary>
    /// Lua-callable wrapper for GameManager.StepWalkableAuto. No instance is read, so Lua's
    /// arguments start at stack slot 1. MonoPInvokeCallback marks the method so that ahead-of-time
    /// compiled runtimes can hand it to native Lua as a function pointer.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int StepWalkableAuto_s(IntPtr l) {
        // The try covers argument reading, the call and the push. A wrong argument type and an
        // exception thrown inside StepWalkableAuto both end in the same catch.
        try {
            RogueLib.MapManager a1;
            // Slot 1 must hold a RogueLib.MapManager. checkType fills a1 from the stack, and a
            // mismatched Lua argument surfaces here as an exception.
            checkType<RogueLib.MapManager>(l,1,out a1);
            RogueLib.EnemyManager a2;
            // Slot 2 holds the EnemyManager. Slots follow the order of the Lua call, so
            // GameManager.StepWalkableAuto(map, enemies) puts map at 1 and enemies at 2.
            checkType<RogueLib.EnemyManager>(l,2,out a2);
            var ret=GameManager.StepWalkableAuto(a1,a2);
            // pushValue places the result on top of the Lua stack, and the 1 returned next tells
            // Lua to take exactly that one value as the result.
            pushValue(l,ret);
            return 1;
        }
        catch(Exception e) {
            // ToString includes the exception type and stack trace, so the Lua-side error message
            // carries the C# failure details.
            LuaDLL.luaL_error(l, e.ToString());
            // Reports zero results, because nothing was pushed on this path.
            return 0;
        }
    }
    /// <summary>
    /// Same pattern as StepWalkableAuto_s, but StepWalkableAvoidTrap takes only a MapManager, so
    /// only slot 1 is read. Any extra Lua arguments are never examined.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int StepWalkableAvoidTrap_s(IntPtr l) {
        try {
            RogueLib.MapManager a1;
            checkType<RogueLib.MapManager>(l,1,out a1);
            // The result of the static call goes straight back to Lua. No GameManager instance is
            // involved, so this works without any object in the scene being passed.
            var ret=GameManager.StepWalkableAvoidTrap(a1);
            pushValue(l,ret);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for statusLabel. checkSelf reads slot 1, the object the script indexed. If that
    /// object is not a GameManager, the cast throws and the catch turns it into a Lua error.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_statusLabel(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            // The field is read at call time, so Lua always sees the reference C# currently holds.
            // No copy is cached on the Lua side by this code.
            pushValue(l,self.statusLabel);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for statusLabel. A Lua assignment obj.statusLabel = x arrives with obj at slot 1 and
    /// x at slot 2. It returns 0 because an assignment produces no result.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_statusLabel(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            UILabel v;
            // The value must convert to UILabel. If checkType throws, the assignment below is
            // skipped and the field keeps its old value.
            checkType(l,2,out v);
            self.statusLabel=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for the _floorMapObject GameObject. It pushes the stored reference as one Lua value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__floorMapObject(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self._floorMapObject);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for _floorMapObject. Unlike the static wrappers, slot 1 here is the owning
    /// GameManager, so the new value is always read from slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__floorMapObject(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            GameObject v;
            checkType(l,2,out v);
            self._floorMapObject=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for _mapRoot. The path is the same as the other GameObject getters, and only the
    /// field read differs.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__mapRoot(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self._mapRoot);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for _mapRoot. The new value is stored as a plain reference with no further checks, so
    /// whatever GameObject the script passes is what later C# readers of _mapRoot get.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__mapRoot(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            GameObject v;
            checkType(l,2,out v);
            self._mapRoot=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for _floorMapBGObject, a GameObject field returned as a single value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__floorMapBGObject(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self._floorMapBGObject);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for _floorMapBGObject. Conversion happens before the store, so a failed conversion
    /// leaves the previous object in place.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__floorMapBGObject(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            GameObject v;
            checkType(l,2,out v);
            self._floorMapBGObject=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for darkMapManager. The field is typed MapDarkManager rather than GameObject, so the
    /// component reference itself is what goes to Lua.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_darkMapManager(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self.darkMapManager);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for darkMapManager. Slot 2 is checked against MapDarkManager, not GameObject, so the
    /// value passed must be that component type.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_darkMapManager(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            MapDarkManager v;
            checkType(l,2,out v);
            self.darkMapManager=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for mapName, the only string array field here. The whole array reference goes to
    /// pushValue in one call rather than element by element.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_mapName(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self.mapName);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for mapName. checkType produces a string[] from slot 2, and the field takes that
    /// array as a whole, replacing the old one rather than merging into it.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_mapName(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            string[] v;
            checkType(l,2,out v);
            self.mapName=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for _fadeoutObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__fadeoutObject(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self._fadeoutObject);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for _fadeoutObject. It reads the GameObject from slot 2 and stores it without
    /// touching its active state or any other property.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__fadeoutObject(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            GameObject v;
            checkType(l,2,out v);
            self._fadeoutObject=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for _fadeoutPanel, a GameObject kept separately from _fadeoutObject. Each has its own
    /// accessor pair.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__fadeoutPanel(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self._fadeoutPanel);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for _fadeoutPanel. Replacing it here does not change _fadeoutObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__fadeoutPanel(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            GameObject v;
            checkType(l,2,out v);
            self._fadeoutPanel=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for _loadingObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__loadingObject(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self._loadingObject);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for _loadingObject. It follows the same slot 1 self, slot 2 value layout as every
    /// other instance setter.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__loadingObject(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            GameObject v;
            checkType(l,2,out v);
            self._loadingObject=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for messageWindow, exposed as a GameObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_messageWindow(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self.messageWindow);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for messageWindow. Only the reference held by this GameManager changes.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_messageWindow(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            GameObject v;
            checkType(l,2,out v);
            self.messageWindow=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for messageLogWindow, a GameObject field separate from messageWindow.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_messageLogWindow(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self.messageLogWindow);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for messageLogWindow.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_messageLogWindow(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            GameObject v;
            checkType(l,2,out v);
            self.messageLogWindow=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for _effectRoot. It is the first of three GameObject root fields (_effectRoot,
    /// _UIEffectRoot, _mapEffectRoot), and each has its own accessor pair.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__effectRoot(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self._effectRoot);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for _effectRoot. Assigning it has no effect on _UIEffectRoot or _mapEffectRoot.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__effectRoot(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            GameObject v;
            checkType(l,2,out v);
            self._effectRoot=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for _UIEffectRoot.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__UIEffectRoot(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self._UIEffectRoot);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for _UIEffectRoot. The value is read from slot 2 as a GameObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__UIEffectRoot(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            GameObject v;
            checkType(l,2,out v);
            self._UIEffectRoot=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for _mapEffectRoot.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__mapEffectRoot(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self._mapEffectRoot);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for _mapEffectRoot.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__mapEffectRoot(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            GameObject v;
            checkType(l,2,out v);
            self._mapEffectRoot=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for effectPickup, a GameObject field.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_effectPickup(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self.effectPickup);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for effectPickup. It stores the reference in the field.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_effectPickup(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            GameObject v;
            checkType(l,2,out v);
            self.effectPickup=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for effectFadeOut.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_effectFadeOut(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self.effectFadeOut);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for effectFadeOut. A conversion failure in checkType lands in the catch before the
    /// field is written.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_effectFadeOut(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            GameObject v;
            checkType(l,2,out v);
            self.effectFadeOut=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for _uiController, typed UIController. The component reference is pushed rather than
    /// its GameObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__uiController(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self._uiController);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for _uiController. Slot 2 must convert to UIController.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__uiController(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            UIController v;
            checkType(l,2,out v);
            self._uiController=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for stairGuide, a second UILabel field alongside statusLabel.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_stairGuide(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self.stairGuide);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for stairGuide. Like set_statusLabel, it requires a UILabel in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_stairGuide(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            UILabel v;
            checkType(l,2,out v);
            self.stairGuide=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for _playerSprite, typed UISprite.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__playerSprite(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self._playerSprite);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for _playerSprite. It converts slot 2 to UISprite before the store.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__playerSprite(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            UISprite v;
            checkType(l,2,out v);
            self._playerSprite=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for _playerManager, whose declared type is PlayerDispManager.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__playerManager(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self._playerManager);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for _playerManager. The value must convert to PlayerDispManager, the field's declared
    /// type.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__playerManager(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            PlayerDispManager v;
            checkType(l,2,out v);
            self._playerManager=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for isWarp. The bool field is pushed as one Lua value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_isWarp(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self.isWarp);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for isWarp. checkType reads slot 2 as a bool, so the script must pass a
    /// boolean-convertible value for the store to happen.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_isWarp(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            bool v;
            checkType(l,2,out v);
            self.isWarp=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for inRoomNo, an int field. Lua receives it as a number.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_inRoomNo(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self.inRoomNo);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for inRoomNo. checkType converts the Lua value in slot 2 to int, and the field takes
    /// it without any range check in this code.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_inRoomNo(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            int v;
            checkType(l,2,out v);
            self.inRoomNo=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for _enemyPrefab, a GameObject array. The array reference is pushed as one value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__enemyPrefab(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self._enemyPrefab);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for _enemyPrefab. A GameObject[] is built from slot 2 and replaces the whole array.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__enemyPrefab(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            GameObject[] v;
            checkType(l,2,out v);
            self._enemyPrefab=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for enemyObjectArray, a GameObject[] field separate from _enemyPrefab.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_enemyObjectArray(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self.enemyObjectArray);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for enemyObjectArray. Replacing this array does not touch _enemyPrefab.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_enemyObjectArray(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            GameObject[] v;
            checkType(l,2,out v);
            self.enemyObjectArray=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for _itemPrefab, a single GameObject rather than an array like _enemyPrefab.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__itemPrefab(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self._itemPrefab);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for _itemPrefab.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__itemPrefab(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            GameObject v;
            checkType(l,2,out v);
            self._itemPrefab=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for _trapPrefab.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__trapPrefab(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self._trapPrefab);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for _trapPrefab. It reads slot 2 as a GameObject and stores it.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__trapPrefab(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            GameObject v;
            checkType(l,2,out v);
            self._trapPrefab=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for _effectHelheimPrefab.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__effectHelheimPrefab(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self._effectHelheimPrefab);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for _effectHelheimPrefab.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__effectHelheimPrefab(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            GameObject v;
            checkType(l,2,out v);
            self._effectHelheimPrefab=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Getter for _eventPrefab.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__eventPrefab(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            pushValue(l,self._eventPrefab);
            return 1;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter for _eventPrefab, the last accessor pair. It returns 0 on success, and also 0 after
    /// reporting an error from the catch.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__eventPrefab(IntPtr l) {
        try {
            GameManager self=(GameManager)checkSelf(l);
            GameObject v;
            checkType(l,2,out v);
            self._eventPrefab=v;
            return 0;
        }
        catch(Exception e) {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
}
