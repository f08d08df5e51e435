/*
 * Lets Lua scripts drive a HomeManager object by calling its methods and reading or writing its
 * fields. Each static method here fits the LuaCSFunction callback shape: it takes the Lua state
 * pointer, gets the HomeManager from the first stack slot with checkSelf, reads any further
 * arguments from slot 2 upward with checkType, and forwards to the HomeManager member of the same
 * name. Methods and setters push nothing and return 0; getters push one value and return 1, and
 * Lua uses that count to find the results. No method keeps state of its own, so any required call
 * order is set by HomeManager. Exceptions are turned into Lua errors that carry the exception
 * text.
 */
using System;
using LuaInterface;
using SLua;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;
using Hash = ExitGames.Client.Photon.Hashtable;
using PlayerPrefs = PellevoLib.CS.PlayerPrefs;
using RogueLib;
using static RogueLib.MAP.Spawn.Enemys;
using UniRx;
using FiveRocksUnity;
using LitJson;
using FileManager;
using MiniJSON;
using TapjoyUnity;
/// <summary>
/// The wrappers of HomeManager's members that reg adds and its other parts lack.
/// </summary>
public partial class Lua_HomeManager : LuaObject {
	/// <summary>
	/// MonoPInvokeCallback marks the static method as a callback that native code may call.
	/// Ahead-of-time compiled Mono and IL2CPP builds need this mark before a managed method can be
	/// handed to the native Lua runtime. The same attribute sits on every method in this class for
	/// that reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenMonsterMenuAndMerge(IntPtr l) {
		// The whole body is inside the try block. A failed instance lookup, a failed argument
		// conversion or an exception from HomeManager itself all end up in the same catch.
		try {
			// Slot 1 holds the receiver, as in a Lua call written home:OpenMonsterMenuAndMerge().
			// The explicit cast throws if that slot holds some other type, and the catch below
			// turns that into a Lua error.
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenMonsterMenuAndMerge();
			// Zero tells Lua that this call pushed no results, so a script that assigns the return
			// value gets nil.
			return 0;
		}
		catch(Exception e) {
			// e.ToString() gives the exception type, its message and the .NET stack trace, so the
			// Lua error text names the managed frame that failed.
			LuaDLL.luaL_error(l, e.ToString());
			// C# requires every path to return a value. Control reaches this line only if
			// luaL_error hands control back instead of unwinding.
			return 0;
		}
	}
	/// <summary>
	/// Nothing past slot 1 is read here, so any extra values a script passes are ignored.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenMonsterMenuAndExpand(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenMonsterMenuAndExpand();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Each merge step from here through PushMonsterMergeEnd is a separate no-argument call. These
	/// methods do not check the order of the steps; any ordering between start, select and end is
	/// enforced, if at all, inside HomeManager.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PushMonsterMerge(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.PushMonsterMerge();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PushMonsterMergeSelectBase(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.PushMonsterMergeSelectBase();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Exposed separately from PushMonsterMergeSelectFeeds. A script reaches the start step and the
	/// later step through two distinct calls, and nothing here links them.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PushMonsterMergeSelectFeedsStart(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.PushMonsterMergeSelectFeedsStart();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PushMonsterMergeSelectFeeds(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.PushMonsterMergeSelectFeeds();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PushMonsterMergeStart(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.PushMonsterMergeStart();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PushMonsterMergeEnd(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.PushMonsterMergeEnd();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Like the merge steps, the equip and fang calls take only the receiver and return nothing to
	/// Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PushMonsterEquip(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.PushMonsterEquip();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PushMonsterEquipFang(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.PushMonsterEquipFang();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetMonsterFang(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.SetMonsterFang();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The gacha entry points below split into two groups. These first ones take no arguments and
	/// leave everything to HomeManager. Later ones read a string or an integer from slot 2 onward.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int gachaNormalPlay(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.gachaNormalPlay();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The 10 variant is a separate HomeManager call, not gachaNormalPlay run in a loop here. Any
	/// batching happens inside HomeManager.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int gachaNormalPlay10(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.gachaNormalPlay10();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int gachaPremiumPlay(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.gachaPremiumPlay();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int gachaPremiumPlay10(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.gachaPremiumPlay10();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Slot 2 is converted to a C# string before the call. A Lua call home:gachaTicketPlay(x) puts
	/// x in a1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int gachaTicketPlay(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			string a1;
			checkType(l,2,out a1);
			self.gachaTicketPlay(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Two arguments are read in stack order. For home:gachaTicketPlayMulti(t, 5), t from slot 2
	/// becomes the string a1 and 5 from slot 3 becomes the int a2, and both are passed on in that
	/// order.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int gachaTicketPlayMulti(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			string a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			self.gachaTicketPlayMulti(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// A single integer is read from slot 2. A failed conversion throws before gachaPresentPlay
	/// runs, so HomeManager sees no partial call.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int gachaPresentPlay(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			self.gachaPresentPlay(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int gachaFriendPlay(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.gachaFriendPlay();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The next four dialog calls take no arguments. Each one only forwards to the HomeManager
	/// method of the same name.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenNoEmeraldDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenNoEmeraldDialog();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenNoScaleDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenNoScaleDialog();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenNoStaminaDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenNoStaminaDialog();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int RecoverStaminaDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.RecoverStaminaDialog();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The bool comes from slot 2. For home:updateStaminaInfo(true), a1 is true.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int updateStaminaInfo(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			bool a1;
			checkType(l,2,out a1);
			self.updateStaminaInfo(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Slot 2 is read as a string and passed on as the only argument.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int updateHeader(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			string a1;
			checkType(l,2,out a1);
			self.updateHeader(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Three arguments come from slots 2, 3 and 4. For home:OpenResultDialog("a", "b", false), a1
	/// is "a", a2 is "b" and a3 is false. Any exception in a later conversion stops the call before
	/// OpenResultDialog runs.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenResultDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			string a1;
			checkType(l,2,out a1);
			string a2;
			checkType(l,3,out a2);
			bool a3;
			checkType(l,4,out a3);
			self.OpenResultDialog(a1,a2,a3);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The CheckFangEquipAndGoToGame family from here through the NoMic variant takes no arguments.
	/// Each variant maps to its own HomeManager method, so the choice between them is made by which
	/// function the script calls.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CheckFangEquipAndGoToGame(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CheckFangEquipAndGoToGame();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// SetAcceptRec sits between the game-start calls but is a separate call. If it must run before
	/// a WithRec variant, that ordering is not enforced here.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetAcceptRec(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.SetAcceptRec();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CheckFangEquipAndGoToGameWithRec(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CheckFangEquipAndGoToGameWithRec();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CheckFangEquipAndGoToGameWithRecWithCamera(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CheckFangEquipAndGoToGameWithRecWithCamera();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CheckFangEquipAndGoToGameWithRecWithNoCamera(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CheckFangEquipAndGoToGameWithRecWithNoCamera();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CheckFangEquipAndGoToGameWithRecNoMic(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CheckFangEquipAndGoToGameWithRecNoMic();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// SetFairyEndStory, ResetTitleKiyakuOn and SetBackMode take no arguments and only forward to
	/// HomeManager.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetFairyEndStory(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.SetFairyEndStory();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ResetTitleKiyakuOn(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.ResetTitleKiyakuOn();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetBackMode(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.SetBackMode();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// OnBackButton forwards with no arguments. The script calls it directly instead of waiting for
	/// a UI event.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnBackButton(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OnBackButton();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The flag from slot 2 is passed to SetBackButton as it is. This method does not read or write
	/// the IsButtonBack field exposed further down.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetBackButton(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			bool a1;
			checkType(l,2,out a1);
			self.SetBackButton(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// A single bool from slot 2 is forwarded to SetActiveAnchorUI.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetActiveAnchorUI(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			bool a1;
			checkType(l,2,out a1);
			self.SetActiveAnchorUI(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Both strings are read in order from slots 2 and 3 and passed as OpenWebView's first and
	/// second arguments. Swapping them in the Lua call swaps them here too.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenWebView(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			string a1;
			checkType(l,2,out a1);
			string a2;
			checkType(l,3,out a2);
			self.OpenWebView(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CloseWebView(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CloseWebView();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// CheckLoginBonusNow is forwarded with no arguments and no result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CheckLoginBonusNow(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CheckLoginBonusNow();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The single string argument is read before CloseWebViewAndOpenDungeonSelect is called. If
	/// that read fails, neither part of the call runs.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CloseWebViewAndOpenDungeonSelect(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			string a1;
			checkType(l,2,out a1);
			self.CloseWebViewAndOpenDungeonSelect(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CloseWebViewAndOpenEventSelect(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CloseWebViewAndOpenEventSelect();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Opening and closing the present box are separate calls with no arguments. Nothing here
	/// tracks whether the box is already open.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenPresentBox(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenPresentBox();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ClosePresentBox(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.ClosePresentBox();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StartCheckSpecialCutin(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.StartCheckSpecialCutin();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The bool from slot 2 is forwarded. How true and false differ is decided inside
	/// OpenTutorialConfirm.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenTutorialConfirm(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			bool a1;
			checkType(l,2,out a1);
			self.OpenTutorialConfirm(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CloseTutorialConfirm(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CloseTutorialConfirm();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenTutorialPlacement(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenTutorialPlacement();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Slot 2 is read as a string and handed to MakeTutorialEquipFang.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MakeTutorialEquipFang(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			string a1;
			checkType(l,2,out a1);
			self.MakeTutorialEquipFang(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// OpenStaminaRecoveryDialog and OpenNoStaminaMaxDialog take no arguments and push no results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenStaminaRecoveryDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenStaminaRecoveryDialog();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenNoStaminaMaxDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenNoStaminaMaxDialog();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Three arguments of mixed types: an int from slot 2, a MonsterFang object from slot 3 and a
	/// bool from slot 4. For home:makeGachaPlay(3, fang, true), a1 is 3, a2 is fang and a3 is true.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int makeGachaPlay(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			MonsterFang a2;
			checkType(l,3,out a2);
			bool a3;
			checkType(l,4,out a3);
			self.makeGachaPlay(a1,a2,a3);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The only argument is a MonsterFang object from slot 2. If checkType throws on a value of
	/// another type, the catch reports it to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int makeGachaTicketPlay(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			MonsterFang a1;
			checkType(l,2,out a1);
			self.makeGachaTicketPlay(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Slot 3 must convert to a Newtonsoft JToken. Lua scripts call this with a JSON value they
	/// already obtained as a C# object, not with a plain Lua table.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int makeGachaPlay10(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			JToken a2;
			checkType(l,3,out a2);
			self.makeGachaPlay10(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Slot 3 is read as an array of UserData.PresentCommandResult. The int from slot 2 comes
	/// first, matching makeGachaPlayByPresent10's parameter order.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int makeGachaPlayByPresent10(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			UserData.PresentCommandResult[] a2;
			checkType(l,3,out a2);
			self.makeGachaPlayByPresent10(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// ClosePanelGachaPlay is forwarded with no arguments.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ClosePanelGachaPlay(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.ClosePanelGachaPlay();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// makeMergePlay reads six arguments from slots 2 through 7 in order: two MonsterFang objects,
	/// a List of MonsterFang, a float and two bools. A call home:makeMergePlay(a, b, list, 1.5,
	/// true, false) maps to a1=a, a2=b, a3=list, a4=1.5, a5=true, a6=false. Every conversion
	/// finishes before the call, so a bad argument in any slot means makeMergePlay is not called at
	/// all.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int makeMergePlay(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			MonsterFang a1;
			checkType(l,2,out a1);
			MonsterFang a2;
			checkType(l,3,out a2);
			List<MonsterFang> a3;
			checkType(l,4,out a3);
			float a4;
			checkType(l,5,out a4);
			bool a5;
			checkType(l,6,out a5);
			bool a6;
			checkType(l,7,out a6);
			self.makeMergePlay(a1,a2,a3,a4,a5,a6);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// PlayFangParticle and PlayGachaParticle take no arguments. The particle systems they use are
	/// the fields whose getters and setters appear further down.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayFangParticle(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.PlayFangParticle();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayGachaParticle(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.PlayGachaParticle();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The int from slot 2 is forwarded to SetTutorialFilter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetTutorialFilter(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			self.SetTutorialFilter(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The field getters start here. Each one pushes the current field value onto the Lua stack and
	/// returns 1, because the script expects exactly one result from a field read.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__recoverStaminaDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self._recoverStaminaDialog);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The field setters take the new value from slot 2, as in home._recoverStaminaDialog = obj.
	/// They assign it directly with no check of their own, so the script's value replaces whatever
	/// reference HomeManager held.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__recoverStaminaDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self._recoverStaminaDialog=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__staminaRecoveryDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self._staminaRecoveryDialog);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__staminaRecoveryDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self._staminaRecoveryDialog=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// IsButtonBack crosses to Lua as a boolean in both directions.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsButtonBack(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.IsButtonBack);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// This setter writes only the IsButtonBack field. It calls none of the back-button methods
	/// above.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsButtonBack(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			bool v;
			checkType(l,2,out v);
			self.IsButtonBack=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// now_friend_gacha_play is a plain bool field. Reading it returns its value at the moment of
	/// the call.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_now_friend_gacha_play(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.now_friend_gacha_play);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Assigning from Lua changes only the field value. gachaFriendPlay is not started or stopped
	/// here.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_now_friend_gacha_play(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			bool v;
			checkType(l,2,out v);
			self.now_friend_gacha_play=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_friendRoom(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.friendRoom);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_friendRoom(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self.friendRoom=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// friendGachaFangsIndex is exchanged as an int.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_friendGachaFangsIndex(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.friendGachaFangsIndex);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// This setter writes only the index field. It does not look at friendGachaFangs.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_friendGachaFangsIndex(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.friendGachaFangsIndex=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The getter pushes the List&lt;FriendLotResult.FangInfo&gt; field as a single value, whether
	/// it holds any entries or is empty.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_friendGachaFangs(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.friendGachaFangs);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The list from slot 2 is assigned to the field with no length or content check here.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_friendGachaFangs(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			List<FriendLotResult.FangInfo> v;
			checkType(l,2,out v);
			self.friendGachaFangs=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// DialogMonsterDetail and the dialog fields after it are GameObject references. The getter
	/// pushes the current reference and the setter swaps it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DialogMonsterDetail(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.DialogMonsterDetail);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DialogMonsterDetail(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self.DialogMonsterDetail=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DialogGacha10Result(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.DialogGacha10Result);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DialogGacha10Result(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self.DialogGacha10Result=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// _mergeObj is exposed like the dialog fields. A script can read it or point it at another
	/// GameObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__mergeObj(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self._mergeObj);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__mergeObj(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self._mergeObj=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The particle fields are ParticleSystem references, not GameObjects, so the setter's slot 2
	/// must convert to that component type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__particleFangAppear(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self._particleFangAppear);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__particleFangAppear(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			ParticleSystem v;
			checkType(l,2,out v);
			self._particleFangAppear=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__particleGachaAppear(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self._particleGachaAppear);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__particleGachaAppear(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			ParticleSystem v;
			checkType(l,2,out v);
			self._particleGachaAppear=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// fairyDialog has the FairyDialogManager type. Through this getter a script reaches that
	/// manager object itself, not a GameObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_fairyDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.fairyDialog);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The value from slot 2 must convert to FairyDialogManager before it is assigned.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_fairyDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			FairyDialogManager v;
			checkType(l,2,out v);
			self.fairyDialog=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// tipsDialog works like fairyDialog but uses the TipsDialogManager type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_tipsDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.tipsDialog);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_tipsDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			TipsDialogManager v;
			checkType(l,2,out v);
			self.tipsDialog=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// buttonPresent is a UISprite and labelPresent a UILabel. Each setter expects the matching
	/// component type in slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonPresent(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.buttonPresent);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonPresent(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UISprite v;
			checkType(l,2,out v);
			self.buttonPresent=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelPresent(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.labelPresent);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelPresent(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelPresent=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// houseManager exposes the HouseManager reference held by this HomeManager.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_houseManager(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.houseManager);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Replacing houseManager from Lua changes only this field. Nothing else here learns of the new
	/// value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_houseManager(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			HouseManager v;
			checkType(l,2,out v);
			self.houseManager=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The dialog GameObject fields from here through DialogTutorialForceFinal share the same
	/// getter and setter pair shape.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_dialogNoEquip(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.dialogNoEquip);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dialogNoEquip(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self.dialogNoEquip=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_dialogEquipCostOver(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.dialogEquipCostOver);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dialogEquipCostOver(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self.dialogEquipCostOver=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DialogAcceptRec(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.DialogAcceptRec);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DialogAcceptRec(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self.DialogAcceptRec=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_dialogUseCamera(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.dialogUseCamera);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dialogUseCamera(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self.dialogUseCamera=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// buttonBack is the GameObject field, not the IsButtonBack bool above. The two are read and
	/// written independently.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonBack(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.buttonBack);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonBack(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self.buttonBack=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DialogTutorialConfirmFirst(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.DialogTutorialConfirmFirst);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DialogTutorialConfirmFirst(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self.DialogTutorialConfirmFirst=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DialogTutorialConfirm(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.DialogTutorialConfirm);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DialogTutorialConfirm(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self.DialogTutorialConfirm=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DialogTutorialForce(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.DialogTutorialForce);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DialogTutorialForce(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self.DialogTutorialForce=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DialogTutorialForceFinal(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.DialogTutorialForceFinal);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DialogTutorialForceFinal(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self.DialogTutorialForceFinal=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// dialogGetEmerald has the GetEmeraldDialogManager type rather than GameObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_dialogGetEmerald(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.dialogGetEmerald);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The setter requires slot 2 to convert to GetEmeraldDialogManager before assignment.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dialogGetEmerald(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			GetEmeraldDialogManager v;
			checkType(l,2,out v);
			self.dialogGetEmerald=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// friendRoomListDialog is a GameObject field with its own getter and setter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_friendRoomListDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.friendRoomListDialog);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_friendRoomListDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			GameObject v;
			checkType(l,2,out v);
			self.friendRoomListDialog=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Like the other getters, this one pushes the friendRoomDialog reference and reports one
	/// result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_friendRoomDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self.friendRoomDialog);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
}
