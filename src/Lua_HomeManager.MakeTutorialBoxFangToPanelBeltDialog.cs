public partial class Lua_HomeManager : SLua.LuaObject {
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int MakeTutorialBoxFang(System.IntPtr l) {
		try {
			// checkSelf turns stack slot 1 into the HomeManager receiver. It runs before slot 2 is
			// read, so a call with the wrong receiver fails here and never reaches the argument.
			HomeManager self=(HomeManager)checkSelf(l);
			System.String a1;
			// checkType reads slot 2 as a string. If the Lua value cannot be converted, it throws,
			// and the catch below raises a Lua error before MakeTutorialBoxFang runs.
			checkType(l,2,out a1);
			self.MakeTutorialBoxFang(a1);
			// Returning 0 tells Lua the call produced no results. A Lua caller that assigns the
			// result gets nil.
			return 0;
		}
		catch(System.Exception e) {
			// Any exception raised here becomes a Lua error whose message is the exception's full
			// ToString text, stack trace included. This covers argument conversion and the
			// HomeManager call itself, so a Lua pcall sees a failed call with that message.
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			// The delegate signature needs an int, so the error path still returns one. It pushes
			// no results.
			return 0;
		}
	}
	/// <summary>
	/// This wrapper reads only slot 1, so any extra arguments passed from Lua are ignored rather
	/// than rejected.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int RestoreTutorialEquipFang(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.RestoreTutorialEquipFang();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Same shape as RestoreTutorialEquipFang above. It resolves the receiver, forwards one
	/// parameterless call and reports zero results.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int RestoreTutorialBoxFang(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.RestoreTutorialBoxFang();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Each wrapper maps one Lua name to exactly one HomeManager method. Two wrappers share nothing
	/// beyond the object passed in slot 1, so SetAutoEquipDuelFang and SetAutoEquipFang are
	/// independent calls that Lua may make in any order.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int SetAutoEquipDuelFang(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.SetAutoEquipDuelFang();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int SetAutoEquipFang(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.SetAutoEquipFang();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// A parameterless forwarder: nothing is read from Lua except the receiver, and nothing is
	/// pushed back.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int PushHome(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.PushHome();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int PushTrophy(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.PushTrophy();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Like the other no-argument wrappers, this one reads only the receiver and forwards the call.
	/// A failure inside OpenLobiChatByButton surfaces to Lua through the catch block.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenLobiChatByButton(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenLobiChatByButton();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenMissionButton(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenMissionButton();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenTips(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenTips();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenLobiMovieByButton(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenLobiMovieByButton();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenDraFanWebView(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenDraFanWebView();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// OnDebugPushed is exposed to Lua through the same unconditional forwarding as the other
	/// calls. No check here limits when it may be invoked.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnDebugPushed(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OnDebugPushed();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// This wrapper takes an Int32 from slot 2. For example, hm:OpenExchangeWebView(3) puts hm in
	/// slot 1 and 3 in slot 2, so a1 is 3. A value checkType cannot convert to Int32 throws, and
	/// OpenExchangeWebView is not called.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenExchangeWebView(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.OpenExchangeWebView(a1);
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The string in slot 2 is passed to PlayEventGacha without any checking or change in this
	/// wrapper. The Multi variant below reads its argument the same way.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int PlayEventGacha(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			self.PlayEventGacha(a1);
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int PlayEventGachaMulti(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			self.PlayEventGachaMulti(a1);
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// ParseUrlScheme takes nothing from Lua, while GotoUrlScheme and OpenUrl below each read a
	/// string from slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int ParseUrlScheme(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.ParseUrlScheme();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// hm:GotoUrlScheme(s) forwards s unchanged. A non-string Lua value fails in checkType and
	/// produces a Lua error instead of a call.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int GotoUrlScheme(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			self.GotoUrlScheme(a1);
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// OpenUrl gets the same single-string handling as GotoUrlScheme. The wrapper does not look at
	/// the string's contents.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenUrl(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			self.OpenUrl(a1);
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// ExitFriendGachaAll and ExitFriendGachaRoom are separate parameterless calls. Whatever
	/// ordering they need between them is not enforced by these wrappers.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int ExitFriendGachaAll(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.ExitFriendGachaAll();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int ExitFriendGachaRoom(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.ExitFriendGachaRoom();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int StartOpenFriendTop(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.StartOpenFriendTop();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// PlayBgm forwards the slot-2 string. ResumeBgm below takes no argument, so Lua must pass a
	/// string to the first and nothing to the second.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int PlayBgm(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			self.PlayBgm(a1);
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int ResumeBgm(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.ResumeBgm();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnAchievement(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OnAchievement();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenBuySoundtrack(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenBuySoundtrack();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnPushButtonComm(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OnPushButtonComm();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// A parameterless forwarder. Like every void wrapper here, it gives Lua nothing back.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int CheckLoginBonusSheet(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CheckLoginBonusSheet();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// TutorialPrefabStart reads an Int32, but TutorialPrefabClear below reads a String. Lua must
	/// pass a number to one and a string to the other, and swapping them fails in checkType with a
	/// Lua error.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int TutorialPrefabStart(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.TutorialPrefabStart(a1);
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int TutorialPrefabClear(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			self.TutorialPrefabClear(a1);
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenAppReviewUrl(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenAppReviewUrl();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// This static wrapper calls no checkSelf, so Lua can call it on the class table without an
	/// instance. It pushes whatever HomeManager.GetInstance returns.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int GetInstance_s(System.IntPtr l) {
		try {
			HomeManager o;
			o=HomeManager.GetInstance();
			// pushValue puts the instance on the Lua stack. Returning 1 on the next line tells Lua
			// to take exactly that one value as the result.
			pushValue(l,o);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// This getter has no receiver and reads nothing from Lua. It pushes the literal 1001 written
	/// into the wrapper rather than reading a value from HomeManager, so the number Lua sees
	/// changes only if this line is edited.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_PremiumTicketId(System.IntPtr l) {
		try {
			pushValue(l,1001);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The static getter for HomeManager.Param pushes the current value and reports one result.
	/// Without checkSelf, no instance is needed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Param(System.IntPtr l) {
		try {
			pushValue(l,HomeManager.Param);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The static setter reads a SceneParam from slot 2 and stores it in HomeManager.Param; this
	/// code does not read slot 1. The assignment comes after checkType, so a value that cannot be
	/// converted leaves Param unchanged.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Param(System.IntPtr l) {
		try {
			HomeManager.SceneParam v;
			checkType(l,2,out v);
			HomeManager.Param=v;
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The instance getter pushes the anchorUITop reference of the HomeManager in slot 1 and
	/// reports one result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_anchorUITop(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.anchorUITop);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The instance setter takes the new GameObject from slot 2. The field is written only after
	/// both checkSelf and checkType succeed, so a failed conversion leaves the old reference in
	/// place.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_anchorUITop(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.anchorUITop=v;
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// anchorUICenter uses the same getter pattern as anchorUITop: read the receiver, push the
	/// field, return 1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_anchorUICenter(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.anchorUICenter);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// This setter follows the same ordering rule: the GameObject field is assigned only after the
	/// receiver and value have both been read without error.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_anchorUICenter(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.anchorUICenter=v;
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The getter for anchorUIBottom reads the field directly from the receiver each time it is
	/// called.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_anchorUIBottom(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.anchorUIBottom);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The value from slot 2 replaces anchorUIBottom. This wrapper adds no check beyond the type
	/// conversion.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_anchorUIBottom(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.anchorUIBottom=v;
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The panel getters from here on have the same shape: one receiver, one GameObject field
	/// pushed, and one result reported to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelDungeonSelect(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.panelDungeonSelect);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The panel setters from here on read a GameObject from slot 2 and overwrite the named field.
	/// Each setter touches only its own field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelDungeonSelect(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelDungeonSelect=v;
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelEventSelect(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.panelEventSelect);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelEventSelect(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelEventSelect=v;
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// This getter pushes panelTutorialSelect and, like the other getters, does not change any
	/// state.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelTutorialSelect(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.panelTutorialSelect);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelTutorialSelect(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelTutorialSelect=v;
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// panelDifficultySelect is read from the receiver at call time, so Lua sees any assignment
	/// made by set_panelDifficultySelect on the same object.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelDifficultySelect(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.panelDifficultySelect);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelDifficultySelect(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelDifficultySelect=v;
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The panelShop getter returns one value. On error it returns 0 after raising the Lua error.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelShop(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.panelShop);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelShop(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelShop=v;
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// panelOption is exposed the same way. Lua gets the current GameObject reference held in the
	/// field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelOption(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.panelOption);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelOption(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelOption=v;
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// panelGacha gets the standard getter treatment: checkSelf, pushValue, and 1 result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelGacha(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.panelGacha);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelGacha(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelGacha=v;
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The panelLoading getter reads the field on the HomeManager in slot 1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelLoading(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.panelLoading);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// This setter overwrites panelLoading only after both reads succeed, so a failed call keeps
	/// the previous reference.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelLoading(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelLoading=v;
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// panelInfoWeb is pushed as-is, with no conversion beyond what pushValue does for a
	/// GameObject.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelInfoWeb(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.panelInfoWeb);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelInfoWeb(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelInfoWeb=v;
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The panelMonsterMenu getter follows the same pattern: receiver from slot 1, one value
	/// pushed, return 1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelMonsterMenu(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.panelMonsterMenu);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelMonsterMenu(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelMonsterMenu=v;
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The panelBeltDialog getter pushes the field of the HomeManager in slot 1 and reports one
	/// result. Any exception, including a bad receiver, is raised to Lua as an error.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelBeltDialog(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.panelBeltDialog);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l,e.ToString());
			return 0;
		}
	}
}
