/// <summary>
/// Exposes a PvpReplayManager component to Lua through SLua. Each static method is a native
/// callback that takes the Lua state pointer and pulls the target instance from stack slot 1 with
/// checkSelf. It reads any argument from slot 2, forwards the call or field access to the instance,
/// and returns how many values it pushed back. reg builds the Lua type table that maps names to
/// these callbacks, so none of them can be reached from Lua until reg has run on that state. The
/// wrappers keep no state of their own: every read and write goes straight to the component's
/// public fields and methods, and any exception thrown inside a wrapper is reported as a Lua error
/// carrying the exception text.
/// </summary>
public class Lua_PvpReplayManager : SLua.LuaObject {
	public Lua_PvpReplayManager() {}
	/// <summary>
	/// This attribute lets the static method be handed to native Lua as a LuaCSFunction pointer
	/// under ahead-of-time compilation. Every wrapper in this class carries it for that reason, and
	/// a new wrapper needs it too.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnFrameStart(System.IntPtr l) {
		// Holds the count of values this wrapper leaves on the Lua stack. The runtime reads the
		// return value to know how many results the Lua call produces.
		int result;
		try {
			// For a Lua call written mgr:OnFrameStart(opt), mgr sits at stack index 1 and opt at
			// index 2. That is why the self lookup and the argument read use those two slots.
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			FrameOption a1;
			// checkType converts slot 2 to a FrameOption or throws. If it throws, control jumps to
			// the catch below and OnFrameStart on the component is never reached.
			SLua.LuaObject.checkType<FrameOption>(l, 2, out a1);
			self.OnFrameStart(a1);
			
			// The result is zero because the component method returns nothing, so nothing is
			// pushed and the Lua call yields no values.
			result = 0;
		}
		catch(System.Exception e) {
			// Turns the exception into a Lua error using its full ToString text, which includes
			// the stack trace, so a Lua-side pcall can see why the call failed.
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// Lua-callable wrapper for the component's OnFrameActivate. Like the other parameterless
	/// wrappers below, it reads only self and ignores any extra arguments passed from Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnFrameActivate(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			// No argument is read, so a call such as mgr:OnFrameActivate() runs the component
			// method and returns zero results.
			self.OnFrameActivate();
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// Forwards OnFrameDeactivate with the same shape as the wrapper above: self comes from slot 1,
	/// no arguments are read, and zero results are returned.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnFrameDeactivate(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			self.OnFrameDeactivate();
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// Forwards OnFrameFinish. If checkSelf cannot resolve slot 1 to a PvpReplayManager, the lookup
	/// or the cast throws and the catch reports it, so the method is not called.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnFrameFinish(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			self.OnFrameFinish();
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// The click wrappers from here through OnAutoEquipClick each forward one parameterless handler
	/// on the component and push nothing back. Lua code can invoke them directly through the names
	/// registered in reg.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnLeftClick(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			self.OnLeftClick();
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// Forwards OnRightClick with the same self-only pattern as OnLeftClick above.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnRightClick(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			self.OnRightClick();
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// Forwards OnBattleClick and returns no values to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnBattleClick(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			self.OnBattleClick();
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// Forwards OnRecordClick. It is paired with the RecordButton field exposed further down, but
	/// this wrapper only calls the handler and does not touch that field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnRecordClick(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			self.OnRecordClick();
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// Forwards OnRecordNoMicClick. It is a separate handler from OnRecordClick, and each is
	/// registered under its own name in reg.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnRecordNoMicClick(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			self.OnRecordNoMicClick();
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// Forwards OnAutoEquipClick. This is the last of the parameterless click wrappers.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnAutoEquipClick(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			self.OnAutoEquipClick();
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// Reads slot 2 as a PVPManagerParamRecordMode and returns the component's IEnumerator to Lua
	/// as its single result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int StartPvp(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			PVPManagerParamRecordMode a1;
			// checkEnum turns the Lua value into the enum type. A value that cannot be read as
			// that enum throws and ends up in the catch, so StartPvp is not called.
			SLua.LuaObject.checkEnum<PVPManagerParamRecordMode>(l, 2, out a1);
			System.Collections.IEnumerator ret = self.StartPvp(a1);
			// The enumerator is handed to Lua as an object. Stepping through it is left to the Lua
			// caller or to whatever the caller passes it to.
			SLua.LuaObject.pushValue(l, ret);
			// The result is one because exactly one value was pushed. If this count and the number
			// of pushes disagreed, Lua would take the wrong stack values as results.
			result = 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// Takes the same record-mode argument as StartPvp, but the method it calls returns nothing, so
	/// this wrapper pushes no value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int StartPvpReplay(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			PVPManagerParamRecordMode a1;
			SLua.LuaObject.checkEnum<PVPManagerParamRecordMode>(l, 2, out a1);
			// The enum is read from slot 2 exactly as in StartPvp. A bad value throws before this
			// call, the same way.
			self.StartPvpReplay(a1);
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// Forwards ConfirmRestoreDp with no arguments and no results.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int ConfirmRestoreDp(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			self.ConfirmRestoreDp();
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// Field getters from here on push the current field value as the single result. A Lua read
	/// such as mgr.fangButtons arrives here through the property registered in reg.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_fangButtons(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			// Pushes the component's FangButtonManager array field as the one return value.
			SLua.LuaObject.pushValue(l, self.fangButtons);
			
			result = 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// Setters read the new value from slot 2, because a Lua assignment such as mgr.fangButtons =
	/// list passes the instance at 1 and the value at 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_fangButtons(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			FangButtonManager[] v;
			// checkType must turn the Lua value into a FangButtonManager array. If it cannot, the
			// exception skips the assignment below, so the old field value stays in place.
			SLua.LuaObject.checkType<FangButtonManager[]>(l, 2, out v);
			// Replaces the field reference outright. Nothing here merges the new array with the
			// previous one or checks its contents.
			self.fangButtons = v;
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// The label getters and setters that follow repeat the array pattern above for single UILabel
	/// fields.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_partyNoLabel(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, self.partyNoLabel);
			
			result = 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_partyNoLabel(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			// A UILabel is required at slot 2. The same holds for every label setter below, while
			// the button setters require a UIButton instead.
			SLua.LuaObject.checkType<UILabel>(l, 2, out v);
			self.partyNoLabel = v;
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_costLabel(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, self.costLabel);
			
			result = 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_costLabel(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l, 2, out v);
			self.costLabel = v;
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_braveLabel(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, self.braveLabel);
			
			result = 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_braveLabel(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l, 2, out v);
			self.braveLabel = v;
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_attackLabel(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, self.attackLabel);
			
			result = 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_attackLabel(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l, 2, out v);
			self.attackLabel = v;
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_hpLabel(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, self.hpLabel);
			
			result = 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_hpLabel(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l, 2, out v);
			self.hpLabel = v;
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_defenseLabel(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, self.defenseLabel);
			
			result = 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_defenseLabel(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l, 2, out v);
			self.defenseLabel = v;
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_startButtonLabel(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, self.startButtonLabel);
			
			result = 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_startButtonLabel(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l, 2, out v);
			self.startButtonLabel = v;
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// Button fields follow the same get and set pattern, but with UIButton values.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_leftButton(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, self.leftButton);
			
			result = 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_leftButton(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UIButton v;
			SLua.LuaObject.checkType<UIButton>(l, 2, out v);
			self.leftButton = v;
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_rightButton(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, self.rightButton);
			
			result = 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_rightButton(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UIButton v;
			SLua.LuaObject.checkType<UIButton>(l, 2, out v);
			self.rightButton = v;
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// These field names start with a capital letter. Lua keys are case sensitive, so scripts must
	/// use the exact spelling registered in reg: RecordButton and recordButton are different keys.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_RecordButton(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, self.RecordButton);
			
			result = 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_RecordButton(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UIButton v;
			SLua.LuaObject.checkType<UIButton>(l, 2, out v);
			self.RecordButton = v;
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// Same capitalised-name rule as RecordButton applies to RecordNoMicButton.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_RecordNoMicButton(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, self.RecordNoMicButton);
			
			result = 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_RecordNoMicButton(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UIButton v;
			SLua.LuaObject.checkType<UIButton>(l, 2, out v);
			self.RecordNoMicButton = v;
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// LabelCantRec is a UILabel field despite sitting among the button fields, so its setter below
	/// requires a UILabel.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_LabelCantRec(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, self.LabelCantRec);
			
			result = 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_LabelCantRec(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l, 2, out v);
			self.LabelCantRec = v;
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// Getter for autoEquipButton, a UIButton field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_autoEquipButton(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, self.autoEquipButton);
			
			result = 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_autoEquipButton(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UIButton v;
			SLua.LuaObject.checkType<UIButton>(l, 2, out v);
			self.autoEquipButton = v;
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// Getter for confirmLabel, the last field pair exposed to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_confirmLabel(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, self.confirmLabel);
			
			result = 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_confirmLabel(System.IntPtr l) {
		int result;
		try {
			PvpReplayManager self = (PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l, 2, out v);
			self.confirmLabel = v;
			
			result = 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// Must run on a Lua state before any script touches PvpReplayManager there. It opens the type
	/// table, attaches every wrapper, and then builds the metatable.
	/// </summary>
	public static void reg(System.IntPtr l) {
		// Opens the type table named PvpReplayManager on the Lua stack. All the addMember calls
		// below write into it.
		SLua.LuaObject.getTypeTable(l, "PvpReplayManager");
		// Methods are registered by delegate alone, so their Lua names are taken from the C#
		// method names. For example, a script calls mgr:StartPvp(mode).
		SLua.LuaObject.addMember(l, OnFrameStart);
		SLua.LuaObject.addMember(l, OnFrameActivate);
		SLua.LuaObject.addMember(l, OnFrameDeactivate);
		SLua.LuaObject.addMember(l, OnFrameFinish);
		SLua.LuaObject.addMember(l, OnLeftClick);
		SLua.LuaObject.addMember(l, OnRightClick);
		SLua.LuaObject.addMember(l, OnBattleClick);
		SLua.LuaObject.addMember(l, OnRecordClick);
		SLua.LuaObject.addMember(l, OnRecordNoMicClick);
		SLua.LuaObject.addMember(l, OnAutoEquipClick);
		SLua.LuaObject.addMember(l, StartPvp);
		SLua.LuaObject.addMember(l, StartPvpReplay);
		SLua.LuaObject.addMember(l, ConfirmRestoreDp);
		// Properties are registered with an explicit Lua name plus a getter and a setter. The
		// trailing true marks each one as an instance member read through an object.
		SLua.LuaObject.addMember(l, "fangButtons", get_fangButtons, set_fangButtons, true);
		SLua.LuaObject.addMember(l, "partyNoLabel", get_partyNoLabel, set_partyNoLabel, true);
		SLua.LuaObject.addMember(l, "costLabel", get_costLabel, set_costLabel, true);
		SLua.LuaObject.addMember(l, "braveLabel", get_braveLabel, set_braveLabel, true);
		SLua.LuaObject.addMember(l, "attackLabel", get_attackLabel, set_attackLabel, true);
		SLua.LuaObject.addMember(l, "hpLabel", get_hpLabel, set_hpLabel, true);
		SLua.LuaObject.addMember(l, "defenseLabel", get_defenseLabel, set_defenseLabel, true);
		SLua.LuaObject.addMember(l, "startButtonLabel", get_startButtonLabel, set_startButtonLabel, true);
		SLua.LuaObject.addMember(l, "leftButton", get_leftButton, set_leftButton, true);
		SLua.LuaObject.addMember(l, "rightButton", get_rightButton, set_rightButton, true);
		SLua.LuaObject.addMember(l, "RecordButton", get_RecordButton, set_RecordButton, true);
		SLua.LuaObject.addMember(l, "RecordNoMicButton", get_RecordNoMicButton, set_RecordNoMicButton, true);
		SLua.LuaObject.addMember(l, "LabelCantRec", get_LabelCantRec, set_LabelCantRec, true);
		SLua.LuaObject.addMember(l, "autoEquipButton", get_autoEquipButton, set_autoEquipButton, true);
		SLua.LuaObject.addMember(l, "confirmLabel", get_confirmLabel, set_confirmLabel, true);
		// This call comes last so the table already holds every member. Naming MonoBehaviour as
		// the base type lets Lua look up inherited members that this class does not register
		// itself.
		SLua.LuaObject.createTypeMetatable(l, null, typeof(PvpReplayManager), typeof(UnityEngine.MonoBehaviour));
	}
}
