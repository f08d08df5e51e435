/*
 * Lets Lua scripts read and replace fields of a HomeManager object, one static function per field,
 * each built on SLua's LuaCSFunction signature. Every getter resolves the object from stack slot
 * 1, pushes the field's value and returns 1, the number of results it left on the Lua stack. Every
 * setter resolves the object from slot 1, converts slot 2 to the field's declared type, assigns it
 * and returns 0 because it pushes nothing. The functions share no state of their own; the only
 * state touched is the HomeManager instance passed in from Lua. Any exception thrown along the way
 * is turned into a Lua error, so failures surface on the Lua side rather than crossing into native
 * code.
 */
using System;
using LuaInterface;
using SLua;
public partial class Lua_HomeManager : LuaObject {
	/// <summary>
	/// The MonoPInvokeCallback attribute marks this static method as callable from native code,
	/// which ahead-of-time compiled builds require for functions handed to the Lua runtime as C
	/// callbacks; removing it can break those builds when Lua calls back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelResultBody(IntPtr l) {
		try {
			// checkSelf reads slot 1; the explicit cast to HomeManager throws if the object is
			// some other type, and that exception lands in the catch below.
			HomeManager self=(HomeManager)checkSelf(l);
			UILabel v;
			// Slot 2 is the value being assigned; if it cannot be converted to UILabel, checkType
			// throws and the field keeps its previous value, because the assignment on the next
			// line is never reached.
			checkType(l,2,out v);
			self.labelResultBody=v;
			// Zero tells Lua that no results were pushed, which is what an assignment expects.
			return 0;
		}
		catch(Exception e) {
			// The whole exception text, including its stack trace, becomes the Lua error message,
			// so Lua callers see the C# failure point.
			LuaDLL.luaL_error(l, e.ToString());
			// luaL_error raises a Lua error; this return exists so that every C# path yields an
			// int.
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_homeLevelDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// pushValue places exactly one value on the stack, matching the count of 1 returned
			// next.
			pushValue(l,self.homeLevelDialog);
			// Returning 1 makes the pushed value the result of the Lua field read; a different
			// count would leave Lua reading the wrong stack slots.
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_homeLevelDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			HomeLevelDialogManager v;
			// The value must convert to HomeLevelDialogManager; a value of any other type fails
			// here before the field changes.
			checkType(l,2,out v);
			self.homeLevelDialog=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_trophyDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// The trophy dialog reference is pushed as it currently stands, so Lua sees whatever a
			// previous setter or the C# side last stored.
			pushValue(l,self.trophyDialog);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_trophyDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			TrophyDialogManager v;
			// As in every setter here, slot 2 carries the assigned value, because slot 1 is taken
			// by the object itself.
			checkType(l,2,out v);
			self.trophyDialog=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_missionLabel(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.missionLabel);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_missionLabel(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			// missionLabel is declared as a GameObject, not a UILabel, so Lua must pass a
			// GameObject here despite the field's name.
			checkType(l,2,out v);
			self.missionLabel=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_webView(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.webView);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_webView(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			InfoWebView v;
			// The value must convert to InfoWebView; after a successful conversion, the assignment
			// takes effect at once with no further checks.
			checkType(l,2,out v);
			self.webView=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_loadingObject(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.loadingObject);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_loadingObject(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			// Same slot-2 conversion to GameObject as the other object setters; a failure leaves
			// loadingObject unchanged.
			checkType(l,2,out v);
			self.loadingObject=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_changeScene(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.changeScene);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_changeScene(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			ChangeSceneSS v;
			// Conversion targets ChangeSceneSS; a mismatched value raises a Lua error through the
			// catch below.
			checkType(l,2,out v);
			self.changeScene=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_objTutorial(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.objTutorial);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_objTutorial(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.objTutorial=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_lsManager(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.lsManager);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_lsManager(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			RogueLib.LoadSaveManager v;
			// The type comes from the RogueLib namespace, so the conversion targets
			// RogueLib.LoadSaveManager.
			checkType(l,2,out v);
			self.lsManager=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_autoPilot(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.autoPilot);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_autoPilot(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.autoPilot=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_objOptionSerialCodeButton(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.objOptionSerialCodeButton);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_objOptionSerialCodeButton(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.objOptionSerialCodeButton=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_PvpGuages(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// The whole UISprite array is pushed as a single Lua value, so one read returns all
			// elements together.
			pushValue(l,self.PvpGuages);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_PvpGuages(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UISprite[] v;
			// checkType builds or fetches a UISprite array from slot 2, and the next line replaces
			// the field in one assignment; individual elements are not set one at a time here.
			checkType(l,2,out v);
			self.PvpGuages=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_PvpCpRestTime(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.PvpCpRestTime);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_PvpCpRestTime(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UILabel v;
			// PvpCpRestTime holds a UILabel, not a number or time value, so Lua must pass a label
			// object.
			checkType(l,2,out v);
			self.PvpCpRestTime=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_PvpPlateSprite(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.PvpPlateSprite);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_PvpPlateSprite(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UISprite v;
			checkType(l,2,out v);
			self.PvpPlateSprite=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_PvpDuelButtonSprite(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.PvpDuelButtonSprite);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_PvpDuelButtonSprite(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UISprite v;
			checkType(l,2,out v);
			self.PvpDuelButtonSprite=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__eventManager(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// The leading underscore is part of the field name, so the Lua-facing function is
			// get__eventManager with two underscores.
			pushValue(l,self._eventManager);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__eventManager(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			DungeonButtonEventManager v;
			// Conversion targets DungeonButtonEventManager; the assignment happens only after it
			// succeeds.
			checkType(l,2,out v);
			self._eventManager=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_is_disp_login_bonus(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// The bool field is pushed as a Lua boolean, so Lua code can test it directly in a
			// condition.
			pushValue(l,self.is_disp_login_bonus);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_is_disp_login_bonus(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.Boolean v;
			// The flag setters read slot 2 as System.Boolean, so a non-boolean argument can fail
			// in checkType and raise a Lua error instead of changing the flag.
			checkType(l,2,out v);
			self.is_disp_login_bonus=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_is_tutorial_end_now(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.is_tutorial_end_now);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_is_tutorial_end_now(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			// The write replaces the flag immediately; the last value assigned from Lua or C# is
			// the one a later get_is_tutorial_end_now reads.
			self.is_tutorial_end_now=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_is_disp_tips_dialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.is_disp_tips_dialog);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_is_disp_tips_dialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			// Same boolean conversion from slot 2 as the other flag setters.
			self.is_disp_tips_dialog=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isDispDungeonStory(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.isDispDungeonStory);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_isDispDungeonStory(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			// The write takes effect at once, and get_isDispDungeonStory returns it on its next
			// call.
			self.isDispDungeonStory=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelRenzoku(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.labelRenzoku);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelRenzoku(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			// Like the other label setters, this one accepts only a value convertible to UILabel.
			self.labelRenzoku=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelRenzokuUroko(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.labelRenzokuUroko);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelRenzokuUroko(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelRenzokuUroko=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_dialogBuyTicketList(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.dialogBuyTicketList);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dialogBuyTicketList(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			GeneralDialogManager v;
			checkType(l,2,out v);
			// Conversion targets GeneralDialogManager, so the dialog must carry that component
			// type.
			self.dialogBuyTicketList=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_effectLevelUpPrefab(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.effectLevelUpPrefab);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_effectLevelUpPrefab(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			// effectLevelUpPrefab is a plain GameObject reference; this setter only stores the
			// reference and creates or instantiates nothing.
			self.effectLevelUpPrefab=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__panelRoot(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self._panelRoot);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__panelRoot(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			// _panelRoot is replaced with the slot-2 GameObject; later reads through
			// get__panelRoot return this new reference.
			self._panelRoot=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__noEmeraldDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self._noEmeraldDialog);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__noEmeraldDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			// Each of the dialog GameObject setters that follow works the same way: checkSelf on
			// slot 1, convert slot 2 to GameObject, assign and push nothing.
			self._noEmeraldDialog=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__noScaleDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self._noScaleDialog);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__noScaleDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self._noScaleDialog=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__noStaminaDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Pushes the current _noStaminaDialog reference, so Lua reads whatever was last
			// assigned.
			pushValue(l,self._noStaminaDialog);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__noStaminaDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self._noStaminaDialog=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__noStaminaMaxDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self._noStaminaMaxDialog);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__noStaminaMaxDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			// This is the last setter in the file and matches the others: on a conversion failure
			// the catch raises a Lua error and the field keeps its previous value.
			self._noStaminaMaxDialog=v;
			return 0;
		}
		catch(Exception e) {
			// The error path is identical in every function here, so changes to error reporting
			// have to be made in each catch block.
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
}
