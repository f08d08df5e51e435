public partial class Lua_HomeManager : SLua.LuaObject {
	/// <summary>
	/// Lua calls this when a script reads emeraldNumberDialogPremium from a HomeManager. The
	/// attribute marks the static method as a LuaCSFunction callback that native Lua code can
	/// invoke, which ahead-of-time compiled platforms require, so the method has to stay static and
	/// keep the IntPtr-to-int signature.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_emeraldNumberDialogPremium(System.IntPtr l)
    {
        // Any exception thrown inside, including a failed self lookup or cast, is caught and
        // turned into a Lua error, so no managed exception crosses the native callback boundary.
        try
        {
            // checkSelf reads stack slot 1, the object the script indexed. The cast throws
            // InvalidCastException if that object is not a HomeManager, and the catch below
            // reports that to the script.
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            // The field is read at the moment of the call, so the script gets whatever label the
            // HomeManager holds right now rather than a cached one.
            SLua.LuaObject.pushValue(l, self.emeraldNumberDialogPremium);
            // A LuaCSFunction returns how many values it pushed. It returns 1 to match the single
            // pushValue, so `local x = mgr.emeraldNumberDialogPremium` receives exactly that
            // value.
            return 1;
        }
        catch (System.Exception e)
        {
            // e.ToString() carries the exception type, message and stack trace into the Lua error
            // text. In the Lua C API luaL_error does not return normally, so the return below only
            // completes the C# signature.
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for the same field. For `mgr.emeraldNumberDialogPremium = lbl` the stack holds the
    /// HomeManager in slot 1 and the new value in slot 2, which is why the value is read from index
    /// 2.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_emeraldNumberDialogPremium(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            UILabel v;
            // checkType converts slot 2 to UILabel and throws when the Lua value cannot be
            // converted. The catch turns that into a Lua error before the assignment runs.
            SLua.LuaObject.checkType<UILabel>(l, 2, out v);
            // The assignment runs only after both the self check and the value check pass, so a
            // failed call leaves the previous label in the field.
            self.emeraldNumberDialogPremium = v;
            // Returns 0 because an assignment pushes nothing back to Lua.
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for gachaNumber, a UILabel field. It uses the same slot-1 self lookup and
    /// single-result return as the emeraldNumberDialogPremium getter.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_gachaNumber(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.gachaNumber);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Writes gachaNumber from slot 2. If the Lua value does not convert to UILabel, the call ends
    /// in a Lua error and the old value stays.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_gachaNumber(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            UILabel v;
            SLua.LuaObject.checkType<UILabel>(l, 2, out v);
            self.gachaNumber = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Returns spriteFang, a UISprite, as one Lua value.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_spriteFang(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.spriteFang);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for spriteFang. The expected type here is UISprite, not UILabel, so a label object
    /// passed from Lua fails conversion at checkType.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_spriteFang(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            UISprite v;
            // Slot 2 must hold something SLua can convert to UISprite. Otherwise the exception
            // skips the assignment and reaches the catch.
            SLua.LuaObject.checkType<UISprite>(l, 2, out v);
            self.spriteFang = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for labelFang, a UILabel field next to spriteFang. Lua reads the two through separate
    /// properties.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_labelFang(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.labelFang);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for labelFang. It replaces the reference with the converted UILabel from slot 2.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_labelFang(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            UILabel v;
            SLua.LuaObject.checkType<UILabel>(l, 2, out v);
            self.labelFang = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for getFangDialog. It pushes the GameObject reference itself, so Lua works on the
    /// same scene object and not on a detached value.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_getFangDialog(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.getFangDialog);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for getFangDialog. The value must convert to UnityEngine.GameObject. A component such
    /// as a UILabel is a different type and is rejected by checkType.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_getFangDialog(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            UnityEngine.GameObject v;
            SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out v);
            self.getFangDialog = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for HouseObject, a GameObject array. The whole array goes onto the stack as one
    /// value, so the return count of 1 counts the array, not its elements.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_HouseObject(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.HouseObject);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for HouseObject. It takes a full GameObject array from slot 2.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_HouseObject(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            UnityEngine.GameObject[] v;
            SLua.LuaObject.checkType<UnityEngine.GameObject[]>(l, 2, out v);
            // Replaces the whole array reference. Assigning a three-element array leaves
            // HouseObject holding exactly that array, with nothing merged from the previous one.
            self.HouseObject = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for maintenanceDialogManager. It pushes the MaintenanceDialogManager reference held
    /// by this HomeManager.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_maintenanceDialogManager(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.maintenanceDialogManager);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for maintenanceDialogManager. Slot 2 must convert to MaintenanceDialogManager, or the
    /// call raises a Lua error and keeps the old reference.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_maintenanceDialogManager(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            MaintenanceDialogManager v;
            SLua.LuaObject.checkType<MaintenanceDialogManager>(l, 2, out v);
            self.maintenanceDialogManager = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for accountLockDialogManager. It pushes the AccountLockDialogManager reference as one
    /// result.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_accountLockDialogManager(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.accountLockDialogManager);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for accountLockDialogManager. It converts slot 2 to AccountLockDialogManager before
    /// assigning, so a wrongly typed value never reaches the field.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_accountLockDialogManager(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            AccountLockDialogManager v;
            SLua.LuaObject.checkType<AccountLockDialogManager>(l, 2, out v);
            self.accountLockDialogManager = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for homeExpBar. Unlike most fields here its type is UIProgressBar.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_homeExpBar(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.homeExpBar);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for homeExpBar. The conversion at checkType targets UIProgressBar, so only a value of
    /// that type passes.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_homeExpBar(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            UIProgressBar v;
            SLua.LuaObject.checkType<UIProgressBar>(l, 2, out v);
            self.homeExpBar = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for inviteDialogManager. It pushes the InviteDialogManager reference.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_inviteDialogManager(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.inviteDialogManager);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for inviteDialogManager. The value from slot 2 must convert to InviteDialogManager
    /// before the field changes.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_inviteDialogManager(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            InviteDialogManager v;
            SLua.LuaObject.checkType<InviteDialogManager>(l, 2, out v);
            self.inviteDialogManager = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for serialDialogManager. It returns one value, the SerialDialogManager reference.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_serialDialogManager(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.serialDialogManager);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for serialDialogManager. It follows the same check-then-assign order as the other
    /// setters, so a conversion failure leaves the field as it was.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_serialDialogManager(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SerialDialogManager v;
            SLua.LuaObject.checkType<SerialDialogManager>(l, 2, out v);
            self.serialDialogManager = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for informationManager. It pushes the InformationManager reference held by this
    /// HomeManager.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_informationManager(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.informationManager);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for informationManager. Slot 2 is converted to InformationManager. A mismatch is
    /// reported through luaL_error with the exception text.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_informationManager(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            InformationManager v;
            SLua.LuaObject.checkType<InformationManager>(l, 2, out v);
            self.informationManager = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for buttonTutorialList. The field holds a single GameObject, not an array, so Lua
    /// receives one object.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_buttonTutorialList(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.buttonTutorialList);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for buttonTutorialList. Because checkType targets a single GameObject, passing an
    /// array from Lua fails conversion.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_buttonTutorialList(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            UnityEngine.GameObject v;
            SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out v);
            self.buttonTutorialList = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for filterTutorial, a GameObject array pushed as one stack value.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_filterTutorial(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.filterTutorial);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for filterTutorial. It requires a GameObject[] in slot 2 and swaps in that array
    /// reference as a whole.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_filterTutorial(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            UnityEngine.GameObject[] v;
            SLua.LuaObject.checkType<UnityEngine.GameObject[]>(l, 2, out v);
            self.filterTutorial = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for buttonTutorial. This field is a GameObject array, unlike buttonTutorialList,
    /// which is a single GameObject.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_buttonTutorial(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.buttonTutorial);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for buttonTutorial. It replaces the array reference with the converted GameObject[]
    /// from slot 2.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_buttonTutorial(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            UnityEngine.GameObject[] v;
            SLua.LuaObject.checkType<UnityEngine.GameObject[]>(l, 2, out v);
            self.buttonTutorial = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for buttonDraFan. It pushes the GameObject reference unchanged.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_buttonDraFan(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.buttonDraFan);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for buttonDraFan. Slot 2 must convert to GameObject before the field is replaced.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_buttonDraFan(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            UnityEngine.GameObject v;
            SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out v);
            self.buttonDraFan = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for buttonMovie, a single GameObject.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_buttonMovie(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.buttonMovie);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for buttonMovie. Conversion errors are raised in Lua and leave the previous object in
    /// place.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_buttonMovie(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            UnityEngine.GameObject v;
            SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out v);
            self.buttonMovie = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for objComminuty. It pushes the GameObject under the field name exactly as declared
    /// on HomeManager.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_objComminuty(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.objComminuty);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for objComminuty. It assigns the GameObject converted from slot 2.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_objComminuty(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            UnityEngine.GameObject v;
            SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out v);
            self.objComminuty = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for labelHouseLv, a UILabel.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_labelHouseLv(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.labelHouseLv);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for labelHouseLv. It replaces the label reference only after slot 2 converts to
    /// UILabel.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_labelHouseLv(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            UILabel v;
            SLua.LuaObject.checkType<UILabel>(l, 2, out v);
            self.labelHouseLv = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for staminaBar. The field type is StaminaBar, so Lua receives that component
    /// reference.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_staminaBar(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.staminaBar);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for staminaBar. checkType targets StaminaBar, so a plain GameObject or UIProgressBar
    /// passed from Lua is rejected.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_staminaBar(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            StaminaBar v;
            SLua.LuaObject.checkType<StaminaBar>(l, 2, out v);
            self.staminaBar = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for dialogHomeLevelUp, a GameObject pushed as one result.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_dialogHomeLevelUp(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.dialogHomeLevelUp);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for dialogHomeLevelUp. It assigns the converted GameObject from slot 2.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_dialogHomeLevelUp(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            UnityEngine.GameObject v;
            SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out v);
            self.dialogHomeLevelUp = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for labelPriceLevelUp, a UILabel.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_labelPriceLevelUp(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.labelPriceLevelUp);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for labelPriceLevelUp. It follows the same slot-2 UILabel conversion as the other
    /// label setters.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_labelPriceLevelUp(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            UILabel v;
            SLua.LuaObject.checkType<UILabel>(l, 2, out v);
            self.labelPriceLevelUp = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for spriteHeader. The field is a UISprite.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_spriteHeader(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.spriteHeader);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for spriteHeader. Slot 2 must convert to UISprite.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_spriteHeader(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            UISprite v;
            SLua.LuaObject.checkType<UISprite>(l, 2, out v);
            self.spriteHeader = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for spriteHeaderLabel. Despite the sprite prefix, the field type is UILabel, so Lua
    /// receives a label.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_spriteHeaderLabel(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.spriteHeaderLabel);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for spriteHeaderLabel. It converts slot 2 to UILabel, not UISprite, so a sprite
    /// passed from Lua fails at checkType.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_spriteHeaderLabel(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            UILabel v;
            SLua.LuaObject.checkType<UILabel>(l, 2, out v);
            self.spriteHeaderLabel = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for spriteHeaderLabel2, a second UILabel field that is separate from
    /// spriteHeaderLabel.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_spriteHeaderLabel2(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.spriteHeaderLabel2);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for spriteHeaderLabel2. It changes only this field and leaves spriteHeaderLabel
    /// untouched.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_spriteHeaderLabel2(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            UILabel v;
            SLua.LuaObject.checkType<UILabel>(l, 2, out v);
            self.spriteHeaderLabel2 = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for labelGuide, a UILabel.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_labelGuide(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.labelGuide);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for labelGuide. It assigns only after the UILabel conversion of slot 2 succeeds.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_labelGuide(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            UILabel v;
            SLua.LuaObject.checkType<UILabel>(l, 2, out v);
            self.labelGuide = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for panelResultDialog, a GameObject reference.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_panelResultDialog(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.panelResultDialog);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for panelResultDialog. Slot 2 must convert to GameObject.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_panelResultDialog(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            UnityEngine.GameObject v;
            SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out v);
            self.panelResultDialog = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for labelResultHeader, a UILabel.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_labelResultHeader(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.labelResultHeader);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Setter for labelResultHeader. It replaces the label with the converted value from slot 2.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_labelResultHeader(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            UILabel v;
            SLua.LuaObject.checkType<UILabel>(l, 2, out v);
            self.labelResultHeader = v;
            return 0;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Getter for labelResultBody. It pushes the UILabel with the same self check, single result
    /// and error path as the other getters.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_labelResultBody(System.IntPtr l)
    {
        try
        {
            HomeManager self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, self.labelResultBody);
            return 1;
        }
        catch (System.Exception e)
        {
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
}
