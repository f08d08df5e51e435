/*
 * Exposes a PvpReadyManager component to Lua scripts through SLua. Each static function here is a
 * Lua-callable entry point that takes the component from stack slot 1, reads any argument from
 * slot 2, forwards to the matching instance method or field, and pushes a result when there is
 * one. Every entry point wraps its work in try/catch and turns a C# exception into a Lua error
 * carrying the exception text, so the failure surfaces in the calling script. None of these
 * functions can be reached from Lua until reg has run against the Lua state, building the type
 * table and linking it to MonoBehaviour as the parent type.
 */
using System;
using UnityEngine;
using SLua;
using LuaInterface;
using Object = UnityEngine.Object;

/// <summary>
/// Holds no state of its own. Every member is static, and all data read or written lives on the
/// PvpReadyManager instance that Lua passes in as the first argument.
/// </summary>
public class Lua_PvpReadyManager : SLua.LuaObject
{
	/// <summary>
	/// The attribute lets the native Lua runtime call this static method through a LuaCSFunction
	/// pointer, which ahead-of-time compiled platforms need. Every entry point below carries the
	/// same attribute for the same reason.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnFrameStart(IntPtr l)
	{
		try
		{
			// Lua calls this with colon syntax, so slot 1 holds the component. The cast throws if
			// checkSelf yields something other than a PvpReadyManager, and the catch below turns
			// that into a Lua error.
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			FrameOption SerializedFrameOption;
			// Slot 2 holds the frame option passed from Lua. If checkType cannot convert it, the
			// exception is raised before OnFrameStart runs, so the component is never called with
			// a half-read argument.
			checkType(l, 2, out SerializedFrameOption);
			self.OnFrameStart(SerializedFrameOption);
			// Returning 0 tells Lua this call produces no results, because OnFrameStart has no
			// value to hand back.
			return 0;
		}
		catch (Exception e)
		{
			// luaL_error raises a Lua error with the full exception text, including the stack
			// trace, instead of letting the C# exception cross into the native caller.
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// This is the first of the parameterless frame-lifecycle forwarders. They read only slot 1,
	/// call the method of the same name on the component, and return 0. If the component is
	/// missing, the call fails in the catch path with nothing invoked.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnFrameActivate(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			self.OnFrameActivate();
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnFrameDeactivate(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			self.OnFrameDeactivate();
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// OnFrameFinish follows the same shape as activate and deactivate: no argument beyond self,
	/// and no result pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnFrameFinish(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			self.OnFrameFinish();
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// From here through OnAutoEquipClick, each button-click forwarder takes no Lua argument
	/// besides self. This lets a script simulate a click by calling obj:OnLeftClick() and the like.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnLeftClick(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			self.OnLeftClick();
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnRightClick(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			self.OnRightClick();
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnBattleClick(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			self.OnBattleClick();
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnRecordClick(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			self.OnRecordClick();
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// This is a separate forwarder from OnRecordClick, so a script can invoke the no-microphone
	/// recording path directly.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnRecordNoMicClick(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			self.OnRecordNoMicClick();
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnAutoEquipClick(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			self.OnAutoEquipClick();
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int StartPvp(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			PVPManagerParamRecordMode recordMode;
			// checkEnum reads the Lua value in slot 2 and converts it to
			// PVPManagerParamRecordMode. A value that cannot be converted throws, and the catch
			// reports it to Lua.
			checkEnum(l, 2, out recordMode);
			var ret = self.StartPvp(recordMode);
			// Unlike the other forwarders, StartPvp returns a value. It is pushed onto the Lua
			// stack, and the function returns 1 so the script receives exactly that one result.
			pushValue(l, ret);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int StartPvpReplay(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			PVPManagerParamRecordMode recordMode;
			// The argument is read the same way as in StartPvp. StartPvpReplay has no result,
			// though, so the function returns 0 and a Lua caller gets nothing back.
			checkEnum(l, 2, out recordMode);
			self.StartPvpReplay(recordMode);
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int ConfirmRestoreDp(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			// This forwarder takes no arguments and returns nothing, like the click handlers.
			self.ConfirmRestoreDp();
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// This is the first of the field getters. Each one pushes the field's current value and
	/// returns 1, so Lua reading obj.fangButtons sees whatever the component holds at that moment.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_fangButtons(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			pushValue(l, self.fangButtons);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_fangButtons(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			FangButtonManager[] v;
			// The setter receives the new array in slot 2 and assigns it in place of the old
			// reference. Elements are not merged into the existing array.
			checkType(l, 2, out v);
			self.fangButtons = v;
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_partyNoLabel(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			// The label reference is pushed as is. Lua code that edits its properties acts on the
			// same UILabel the component uses.
			pushValue(l, self.partyNoLabel);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_partyNoLabel(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			UILabel v;
			// Every UILabel setter reads slot 2 as a UILabel. A value of another type makes
			// checkType throw, which leaves the field unchanged.
			checkType(l, 2, out v);
			self.partyNoLabel = v;
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_costLabel(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			// This getter and setter pair, and the brave, attack, hp and defense pairs after it,
			// differ only in which UILabel field they touch.
			pushValue(l, self.costLabel);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_costLabel(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			UILabel v;
			checkType(l, 2, out v);
			self.costLabel = v;
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_braveLabel(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			pushValue(l, self.braveLabel);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_braveLabel(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			UILabel v;
			checkType(l, 2, out v);
			// The assignment goes straight to the public field. Nothing on the component is
			// notified, so any refresh of the display is up to the caller.
			self.braveLabel = v;
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_attackLabel(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			pushValue(l, self.attackLabel);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_attackLabel(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			UILabel v;
			checkType(l, 2, out v);
			self.attackLabel = v;
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_hpLabel(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			pushValue(l, self.hpLabel);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_hpLabel(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			UILabel v;
			checkType(l, 2, out v);
			self.hpLabel = v;
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_defenseLabel(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			pushValue(l, self.defenseLabel);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_defenseLabel(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			UILabel v;
			checkType(l, 2, out v);
			self.defenseLabel = v;
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_startButtonLabel(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			// The start-button label is exposed separately from the button objects, so a script
			// can change its text without holding the button.
			pushValue(l, self.startButtonLabel);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_startButtonLabel(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			UILabel v;
			checkType(l, 2, out v);
			self.startButtonLabel = v;
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_leftButton(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			// This getter and the UIButton setters below work like the UILabel pairs, with the
			// value typed as UIButton instead.
			pushValue(l, self.leftButton);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_leftButton(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			// The value in slot 2 must convert to UIButton. Anything else throws before the field
			// is touched.
			UIButton v;
			checkType(l, 2, out v);
			self.leftButton = v;
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_rightButton(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			pushValue(l, self.rightButton);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_rightButton(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			UIButton v;
			checkType(l, 2, out v);
			self.rightButton = v;
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_RecordButton(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			// The recording buttons and the label after them have their own accessor pairs. This
			// lets Lua show, hide or replace each one independently.
			pushValue(l, self.RecordButton);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_RecordButton(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			UIButton v;
			checkType(l, 2, out v);
			self.RecordButton = v;
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_RecordNoMicButton(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			pushValue(l, self.RecordNoMicButton);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_RecordNoMicButton(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			UIButton v;
			checkType(l, 2, out v);
			self.RecordNoMicButton = v;
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_LabelCantRec(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			// This getter pushes the LabelCantRec UILabel reference.
			pushValue(l, self.LabelCantRec);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_LabelCantRec(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			UILabel v;
			checkType(l, 2, out v);
			self.LabelCantRec = v;
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_autoEquipButton(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			// This getter pushes the autoEquipButton reference, and the paired setter below
			// replaces it.
			pushValue(l, self.autoEquipButton);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_autoEquipButton(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			UIButton v;
			checkType(l, 2, out v);
			self.autoEquipButton = v;
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_confirmLabel(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			// The last accessor pair covers the confirm label and follows the same getter and
			// setter pattern.
			pushValue(l, self.confirmLabel);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_confirmLabel(IntPtr l)
	{
		try
		{
			PvpReadyManager self = (PvpReadyManager)checkSelf(l);
			UILabel v;
			checkType(l, 2, out v);
			self.confirmLabel = v;
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Registers every entry point above with the Lua state. The steps must run in this order: open
	/// the type table, add members, then create the metatable that seals it.
	/// </summary>
	static public void reg(IntPtr l)
	{
		// This opens or creates the table named "PvpReadyManager" that the following addMember
		// calls fill.
		getTypeTable(l, "PvpReadyManager");
		// Method members are added by delegate alone, so the Lua-side name matches the C# function
		// name, for example OnFrameStart.
		addMember(l, OnFrameStart);
		addMember(l, OnFrameActivate);
		addMember(l, OnFrameDeactivate);
		addMember(l, OnFrameFinish);
		addMember(l, OnLeftClick);
		addMember(l, OnRightClick);
		addMember(l, OnBattleClick);
		addMember(l, OnRecordClick);
		addMember(l, OnRecordNoMicClick);
		addMember(l, OnAutoEquipClick);
		// StartPvp and StartPvpReplay are both registered even though only StartPvp returns a
		// value. Lua sees each by its own name.
		addMember(l, StartPvp);
		addMember(l, StartPvpReplay);
		addMember(l, ConfirmRestoreDp);
		// Field members are added with an explicit name plus getter and setter, and the true flag
		// marks them as instance members. Lua then reaches them as obj.fangButtons on a component
		// rather than on the type.
		addMember(l, "fangButtons", get_fangButtons, set_fangButtons, true);
		addMember(l, "partyNoLabel", get_partyNoLabel, set_partyNoLabel, true);
		addMember(l, "costLabel", get_costLabel, set_costLabel, true);
		addMember(l, "braveLabel", get_braveLabel, set_braveLabel, true);
		addMember(l, "attackLabel", get_attackLabel, set_attackLabel, true);
		addMember(l, "hpLabel", get_hpLabel, set_hpLabel, true);
		addMember(l, "defenseLabel", get_defenseLabel, set_defenseLabel, true);
		addMember(l, "startButtonLabel", get_startButtonLabel, set_startButtonLabel, true);
		addMember(l, "leftButton", get_leftButton, set_leftButton, true);
		addMember(l, "rightButton", get_rightButton, set_rightButton, true);
		addMember(l, "RecordButton", get_RecordButton, set_RecordButton, true);
		addMember(l, "RecordNoMicButton", get_RecordNoMicButton, set_RecordNoMicButton, true);
		addMember(l, "LabelCantRec", get_LabelCantRec, set_LabelCantRec, true);
		addMember(l, "autoEquipButton", get_autoEquipButton, set_autoEquipButton, true);
		// This is the last accessor registered. Any new field exposed to Lua needs its own getter,
		// setter and line here before createTypeMetatable runs.
		addMember(l, "confirmLabel", get_confirmLabel, set_confirmLabel, true);
		// No constructor function is supplied. MonoBehaviour is given as the parent type, so
		// members registered for MonoBehaviour can be found through a PvpReadyManager instance in
		// Lua.
		createTypeMetatable(l, null, typeof(PvpReadyManager), typeof(UnityEngine.MonoBehaviour));
	}
}
