public partial class Lua_HomeManager : SLua.LuaObject {
	/// <summary>
	/// The wrapper holds no instance state: every binding is static, receives the Lua state pointer
	/// l, reads its arguments from that state's stack and reports how many results it pushed back.
	/// </summary>
	public Lua_HomeManager() {}
	/// <summary>
	/// This attribute marks the static method as a native-callable LuaCSFunction. Ahead-of-time
	/// compiled Mono and IL2CPP builds need it on any static method handed to native Lua as a
	/// callback, and each binding in this class carries it for that reason.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(System.IntPtr l) {
		// Lua-side arguments are never read here, so the parameterless HomeManager constructor is
		// used whatever values the Lua caller supplies.
		try {
			HomeManager o;
			o=new HomeManager();
			// pushValue places the new object on the Lua stack. The return value 1 tells Lua that
			// exactly one result, that object, was pushed.
			pushValue(l,o);
			return 1;
		}
		catch(System.Exception e) {
			// An exception from construction becomes a Lua error whose text is e.ToString(), which
			// carries the exception type, message and stack trace. The failure then surfaces in
			// the Lua caller instead of a CLR exception unwinding into native Lua frames.
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			// The catch path reports zero results, so no half-built object is handed to Lua.
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnInviteDialog(System.IntPtr l) {
		try {
			// checkSelf reads stack index 1, where Lua's colon syntax such as obj:OnInviteDialog()
			// puts the receiver. If the value obtained is not a HomeManager, the cast throws
			// InvalidCastException and the catch below turns it into a Lua error.
			HomeManager self=(HomeManager)checkSelf(l);
			self.OnInviteDialog();
			// Returning 0 means the Lua call yields no values. Anything the C# call might produce
			// is not passed back to Lua.
			return 0;
		}
		catch(System.Exception e) {
			// Every binding ends in the same catch, so an exception thrown inside any HomeManager
			// method is reported to Lua with its full ToString text instead of escaping the
			// callback.
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnInviteDialogClose(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OnInviteDialogClose();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnSerialDialog(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OnSerialDialog();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int UpdateUserAllForce(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.UpdateUserAllForce();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnTinyCheckEndDownload(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.Int32 a1;
			// a1 is filled through the out parameter, so its declaration must come before this
			// call. The index 2 here must stay in step with the receiver occupying index 1.
			checkType(l,2,out a1);
			self.OnTinyCheckEndDownload(a1);
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenBeltDialog(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenBeltDialog();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int MakeEventEquipFang(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.String a1;
			// The string at index 2 is read into a1. With obj:MakeEventEquipFang("x"), the stack
			// is [obj, "x"], so a1 is "x".
			checkType(l,2,out a1);
			self.MakeEventEquipFang(a1);
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int GotoDungeon(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Boolean a2;
			// Index 3 must be read as the Boolean because GotoDungeon's second parameter is bool.
			// Swapping the indices would bind the Lua arguments to the wrong parameters.
			checkType(l,3,out a2);
			self.GotoDungeon(a1,a2);
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int GotoGame(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.GotoGame();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenAreaSelect(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenAreaSelect();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenDungeonSelectAuto(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenDungeonSelectAuto();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenEventSelectFiveRock(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenEventSelectFiveRock();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenEventSelect(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenEventSelect();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int SwitchDungeonSelectFiveRock(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.SwitchDungeonSelectFiveRock();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int SwitchDungeonSelect(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.SwitchDungeonSelect();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int StartTutorial0(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.StartTutorial0();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenTutorialSelectByOption(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenTutorialSelectByOption();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int CloseTutorialOption(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CloseTutorialOption();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenTutorialSelectByButton(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenTutorialSelectByButton();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenTutorialSelect(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			self.OpenTutorialSelect(a1);
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int ClearTutorial(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.ClearTutorial();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenDungeonSelect(System.IntPtr l) {
		try {
			// lua_gettop returns the number of values on the stack, and that count includes the
			// receiver. obj:OpenDungeonSelect() gives 1, while obj:OpenDungeonSelect(2) gives 2.
			int argc = LuaInterface.LuaDLL.lua_gettop(l);
			// One value means only the receiver was passed, so the parameterless overload is
			// called.
			if(argc==1){
				HomeManager self=(HomeManager)checkSelf(l);
				self.OpenDungeonSelect();
				return 0;
			}
			else if(argc==2){
				// Two values mean the receiver plus one argument, so index 2 is read as Int32 and
				// the int overload runs. With obj:OpenDungeonSelect(2), a1 is 2.
				HomeManager self=(HomeManager)checkSelf(l);
				System.Int32 a1;
				checkType(l,2,out a1);
				self.OpenDungeonSelect(a1);
				return 0;
			}
			// Any other count reaches this error. For example, obj:OpenDungeonSelect(1, 2) gives
			// argc 3, and a call with no receiver gives 0.
			LuaInterface.LuaDLL.luaL_error(l, "No matched override function to call");
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int BackToAreaSelect(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.BackToAreaSelect();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int BackToEventSelect(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.BackToEventSelect();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int CloseBeltDialog(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CloseBeltDialog();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenShop(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenShop();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int DirectButtonGotoDungeonFiveRock(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.DirectButtonGotoDungeonFiveRock();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int DirectButtonGotoEventFiveRock(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.DirectButtonGotoEventFiveRock();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int DirectButtonGotoGachaFiveRock(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.DirectButtonGotoGachaFiveRock();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnPushButtonGotoHome(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OnPushButtonGotoHome();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnPushButtonGotoDungeon(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OnPushButtonGotoDungeon();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnPushButtonGotoEvent(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OnPushButtonGotoEvent();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnPushButtonGotoPvp(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OnPushButtonGotoPvp();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int GachaToDungeon(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.GachaToDungeon();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int GachaToShopEmerald(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.GachaToShopEmerald();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int GachaToShop(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.GachaToShop();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int GachaToMonster(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.GachaToMonster();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnPushButtonGotoGacha(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OnPushButtonGotoGacha();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnPushButtonGotoMonster(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OnPushButtonGotoMonster();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnPushButtonGotoOption(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OnPushButtonGotoOption();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnActionPlayMovie(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			self.OnActionPlayMovie(a1,a2);
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnActionPlayNativePlayer(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			self.OnActionPlayNativePlayer(a1,a2);
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenOption(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenOption();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenPvp(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenPvp();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenPvpReady(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenPvpReady();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenItemBox(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenItemBox();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenGacha(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenGacha();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenGachaPlay(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.OpenGachaPlay(a1);
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenDialogPremium(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenDialogPremium();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int CloseDialogPremium(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CloseDialogPremium();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenDialogPremium10(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenDialogPremium10();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int CloseDialogPremium10(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CloseDialogPremium10();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenDialogNormal(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenDialogNormal();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int CloseDialogNormal(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CloseDialogNormal();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenDialogLotsMaxError(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			self.OpenDialogLotsMaxError(a1);
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int CloseDialogLotsMaxError(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CloseDialogLotsMaxError();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OnButtonGachaToMonster(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OnButtonGachaToMonster();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int CloseGachaPlay(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CloseGachaPlay();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int CloseDialog(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			self.CloseDialog(a1);
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int makeEffectTouch(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.makeEffectTouch();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int makeEffectLevelUp(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.makeEffectLevelUp();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int SetGame(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.SetGame();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenMonsterMenu(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenMonsterMenu();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenMonsterMenuAndSell(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenMonsterMenuAndSell();
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
}
