/*
 * Exposes RogueEngine to Lua: instance lookup, game and stage flow, pause and wait control, item
 * and player commands, save-state calls, and fields such as the four managers, mainloop and phase.
 * Almost every wrapper takes the engine from stack slot 1 with checkSelf, reads its arguments from
 * slot 2 on, calls the C# member of the same name and pushes any return value; void members return
 * zero results. Enum values cross as ints through pushEnum and checkEnum. No constructor is
 * registered, so scripts get the engine through GetInstance_s or the static Instance member.
 */
using System;
using LuaInterface;
using SLua;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using RogueLib;
using RogueLib.STRUCT;
using RogueLib.COMMAND;
using PellevoLib.CS;
/// <summary>
/// Binds RogueLib.RogueEngine to Lua: the dungeon's main loop, stages, items, the player's moves and saving.
/// </summary>
public class Lua_RogueLib_RogueEngine : LuaObject {
	/// <summary>
	/// The _s wrapper calls the static GetInstance and reads nothing from the stack, so Lua can
	/// call it on the type table before it holds an engine object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetInstance_s(IntPtr l) {
		try {
			var ret=RogueLib.RogueEngine.GetInstance();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Void calls such as this one return 0, so Lua receives no values. An exception thrown inside
	/// UpdateFrame reaches Lua as an error that carries its text.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateFrame(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.UpdateFrame();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// ResetGame, ResetDungeon, ContinueGame and ExitGame follow the same pattern of no arguments
	/// and no results, and differ only in the engine method they call.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ResetGame(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.ResetGame();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ResetDungeon(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.ResetDungeon();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ContinueGame(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.ContinueGame();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ExitGame(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.ExitGame();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The int at slot 2 is passed through unchanged and the method's return value is pushed as one
	/// result. GetNextDungeonId, GetStageCount and StageLoad repeat this one-int-in, one-value-out
	/// shape.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetFirstStageId(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			var ret=self.GetFirstStageId(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetNextDungeonId(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			var ret=self.GetNextDungeonId(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetStageCount(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			var ret=self.GetStageCount(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StageLoad(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			var ret=self.StageLoad(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The two ints from slots 2 and 3 are passed in that order; nothing here checks their meaning,
	/// so swapping them in Lua swaps them in the C# call.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetStageSeed(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			var ret=self.GetStageSeed(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// GetStageTitle and GetFloorNo read only the engine and push one result each.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetStageTitle(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			var ret=self.GetStageTitle();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetFloorNo(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			var ret=self.GetFloorNo();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// UpdateNextStage and StartStage take no arguments and return nothing to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateNextStage(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.UpdateNextStage();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The STAGE argument is read with checkType, so slot 2 must hold a value SLua can convert to
	/// STAGE. CreateStage's return value is pushed back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CreateStage(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			STAGE a1;
			checkType(l,2,out a1);
			var ret=self.CreateStage(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StartStage(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.StartStage();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// StateLoadReset reads thirteen arguments from slots 2 to 14, typed int, string, string,
	/// string, float, int, int, bool, int, int, int, int and bool. All reads finish before the
	/// call, so a conversion error at any slot leaves StateLoadReset uncalled.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StateLoadReset(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			string a2;
			checkType(l,3,out a2);
			string a3;
			checkType(l,4,out a3);
			string a4;
			checkType(l,5,out a4);
			float a5;
			checkType(l,6,out a5);
			int a6;
			checkType(l,7,out a6);
			int a7;
			checkType(l,8,out a7);
			bool a8;
			checkType(l,9,out a8);
			int a9;
			checkType(l,10,out a9);
			int a10;
			checkType(l,11,out a10);
			int a11;
			checkType(l,12,out a11);
			int a12;
			checkType(l,13,out a12);
			bool a13;
			checkType(l,14,out a13);
			self.StateLoadReset(a1,a2,a3,a4,a5,a6,a7,a8,a9,a10,a11,a12,a13);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// PauseFlip, Pause and Run take no arguments and push nothing; Lua sees an effect from them
	/// only through errors or later state.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PauseFlip(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.PauseFlip();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Pause(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.Pause();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Run(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.Run();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// RemoveEventWait and ResetInputWait are plain calls with no arguments and no results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int RemoveEventWait(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.RemoveEventWait();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ResetInputWait(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.ResetInputWait();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Among the item commands from ItemSwing to ItemThrow, each passes a single int from slot 2
	/// and returns no results, except ItemPickUp, which takes no argument.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ItemSwing(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			self.ItemSwing(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ItemShot(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			self.ItemShot(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ItemPickUp(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.ItemPickUp();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ItemUse(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			self.ItemUse(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ItemDrop(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			self.ItemDrop(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ItemThrow(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			self.ItemThrow(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// FloorItemUse and FloorItemThrow take no argument, while FloorItemPickupAndPutDownBagItem
	/// takes one int from slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FloorItemUse(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.FloorItemUse();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FloorItemThrow(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.FloorItemThrow();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FloorItemPickupAndPutDownBagItem(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			self.FloorItemPickupAndPutDownBagItem(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// ItemAdd reads a string at slot 2 rather than an int, unlike the other item commands.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ItemAdd(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			string a1;
			checkType(l,2,out a1);
			self.ItemAdd(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The DIRECTION result is pushed with pushEnum as its int value, so Lua compares it against
	/// numbers.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SearchPlayerAutoDirection(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			bool a1;
			checkType(l,2,out a1);
			var ret=self.SearchPlayerAutoDirection(a1);
			pushEnum(l,(int)ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The DIRECTION at slot 2 comes in through checkEnum as a number, and a bool follows at slot
	/// 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayerDirection(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			RogueLib.DIRECTION a1;
			checkEnum(l,2,out a1);
			bool a2;
			checkType(l,3,out a2);
			self.PlayerDirection(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// PlayerAutoNearMove and PlayerAutoMoveRelative each pass two ints, and PlayerAutoFarMove adds
	/// a bool at slot 4. None of them returns a value to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayerAutoNearMove(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			self.PlayerAutoNearMove(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayerAutoFarMove(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			bool a3;
			checkType(l,4,out a3);
			self.PlayerAutoFarMove(a1,a2,a3);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayerAutoMoveRelative(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			self.PlayerAutoMoveRelative(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// checkType converts the Lua value at slot 2 to List&lt;POINT&gt;; if it cannot, an error is
	/// raised before PlayerAutoMove runs.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayerAutoMove(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			List<RogueLib.POINT> a1;
			checkType(l,2,out a1);
			self.PlayerAutoMove(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// PlayerAutoAttack takes one DIRECTION through checkEnum and returns nothing;
	/// PlayerAutoMoveCancel takes no arguments at all.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayerAutoAttack(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			RogueLib.DIRECTION a1;
			checkEnum(l,2,out a1);
			self.PlayerAutoAttack(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayerAutoMoveCancel(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.PlayerAutoMoveCancel();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Unlike the other PlayerAuto calls, PlayerReadyAutoMove returns a value, which is pushed as
	/// one result after the two ints at slots 2 and 3 are passed in.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayerReadyAutoMove(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			var ret=self.PlayerReadyAutoMove(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// SetPlayerDirection takes only a DIRECTION, whereas PlayerDirection also takes a bool.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetPlayerDirection(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			RogueLib.DIRECTION a1;
			checkEnum(l,2,out a1);
			self.SetPlayerDirection(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// StateCheck and StateLoad push their return values. StateSave, StateSaveWaitTimes,
	/// StateDelete, StateSaveEnable and StateSaveDisable push nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StateCheck(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			var ret=self.StateCheck();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StateLoad(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			var ret=self.StateLoad();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StateSave(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.StateSave();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StateSaveWaitTimes(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.StateSaveWaitTimes();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StateDelete(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.StateDelete();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StateSaveEnable(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.StateSaveEnable();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StateSaveDisable(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.StateSaveDisable();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// SortInventory takes no arguments and returns nothing to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SortInventory(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.SortInventory();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// GetInventory reads two ints and a bool from slots 2 to 4 and pushes the returned value as
	/// one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetInventory(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			bool a3;
			checkType(l,4,out a3);
			var ret=self.GetInventory(a1,a2,a3);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// GetStageData, GetMapMaskType and IsPlayerCommandReady read only the engine and push what the
	/// C# call returns.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetStageData(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			var ret=self.GetStageData();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// GoalForDungeonClear and GoalForStageClear take no arguments and return no results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GoalForDungeonClear(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.GoalForDungeonClear();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GoalForStageClear(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.GoalForStageClear();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetMapMaskType(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			var ret=self.GetMapMaskType();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The two ints at slots 2 and 3 go to GetRoomNo in order, and its result is pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetRoomNo(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			var ret=self.GetRoomNo(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// DropItem reads a string, a POINT and a bool, in that order, and pushes its return value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DropItem(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			string a1;
			checkType(l,2,out a1);
			RogueLib.POINT a2;
			checkType(l,3,out a2);
			bool a3;
			checkType(l,4,out a3);
			var ret=self.DropItem(a1,a2,a3);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddStepCount(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.AddStepCount();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsPlayerCommandReady(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			var ret=self.IsPlayerCommandReady();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Each of the four manager fields has a getter that pushes the object and a setter that reads
	/// a value of the matching manager type from slot 2 and stores it in the engine.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_loadsaveManager(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			pushValue(l,self.loadsaveManager);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_loadsaveManager(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			RogueLib.LoadSaveManager v;
			checkType(l,2,out v);
			self.loadsaveManager=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_mapManager(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			pushValue(l,self.mapManager);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_mapManager(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			RogueLib.MapManager v;
			checkType(l,2,out v);
			self.mapManager=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_playerManager(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			pushValue(l,self.playerManager);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_playerManager(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			RogueLib.PlayerManager v;
			checkType(l,2,out v);
			self.playerManager=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_enemyManager(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			pushValue(l,self.enemyManager);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_enemyManager(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			RogueLib.EnemyManager v;
			checkType(l,2,out v);
			self.enemyManager=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Instance is read statically without checkSelf, so it is available from the type table before
	/// any engine object is held in Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Instance(IntPtr l) {
		try {
			pushValue(l,RogueLib.RogueEngine.Instance);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MoveRestriction(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			pushValue(l,self.MoveRestriction);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The setter reads a POINT from slot 2 and assigns it to MoveRestriction in a single step.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_MoveRestriction(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			RogueLib.POINT v;
			checkType(l,2,out v);
			self.MoveRestriction=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsPlayLuaEventFlag(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			pushValue(l,self.IsPlayLuaEventFlag);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsPlayLuaEventFlag(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			bool v;
			checkType(l,2,out v);
			self.IsPlayLuaEventFlag=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// SystemData and Stage have getters only, and reg registers them with a null setter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_SystemData(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			pushValue(l,self.SystemData);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Stage(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			pushValue(l,self.Stage);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// mainloop crosses as an int: the getter casts it for pushEnum and the setter reads it back
	/// with checkEnum, so scripts work with MAINLOOP's numeric values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_mainloop(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			pushEnum(l,(int)self.mainloop);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_mainloop(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			RogueLib.MAINLOOP v;
			checkEnum(l,2,out v);
			self.mainloop=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// phase is handled the same way as mainloop, as a PHASE value moved as an int in both
	/// directions.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_phase(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			pushEnum(l,(int)self.phase);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_phase(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			RogueLib.PHASE v;
			checkEnum(l,2,out v);
			self.phase=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.RogueEngine");
		addMember(l,GetInstance_s);
		addMember(l,UpdateFrame);
		addMember(l,ResetGame);
		addMember(l,ResetDungeon);
		addMember(l,ContinueGame);
		addMember(l,ExitGame);
		addMember(l,GetFirstStageId);
		addMember(l,GetNextDungeonId);
		addMember(l,GetStageCount);
		addMember(l,StageLoad);
		addMember(l,GetStageSeed);
		addMember(l,GetStageTitle);
		addMember(l,GetFloorNo);
		addMember(l,UpdateNextStage);
		addMember(l,CreateStage);
		addMember(l,StartStage);
		addMember(l,StateLoadReset);
		addMember(l,PauseFlip);
		addMember(l,Pause);
		addMember(l,Run);
		addMember(l,RemoveEventWait);
		addMember(l,ResetInputWait);
		addMember(l,ItemSwing);
		addMember(l,ItemShot);
		addMember(l,ItemPickUp);
		addMember(l,ItemUse);
		addMember(l,ItemDrop);
		addMember(l,ItemThrow);
		addMember(l,FloorItemUse);
		addMember(l,FloorItemThrow);
		addMember(l,FloorItemPickupAndPutDownBagItem);
		addMember(l,ItemAdd);
		addMember(l,SearchPlayerAutoDirection);
		addMember(l,PlayerDirection);
		addMember(l,PlayerAutoNearMove);
		addMember(l,PlayerAutoFarMove);
		addMember(l,PlayerAutoMoveRelative);
		addMember(l,PlayerAutoMove);
		addMember(l,PlayerAutoAttack);
		addMember(l,PlayerAutoMoveCancel);
		addMember(l,PlayerReadyAutoMove);
		addMember(l,SetPlayerDirection);
		addMember(l,StateCheck);
		addMember(l,StateLoad);
		addMember(l,StateSave);
		addMember(l,StateSaveWaitTimes);
		addMember(l,StateDelete);
		addMember(l,StateSaveEnable);
		addMember(l,StateSaveDisable);
		addMember(l,SortInventory);
		addMember(l,GetInventory);
		addMember(l,GetStageData);
		addMember(l,GoalForDungeonClear);
		addMember(l,GoalForStageClear);
		addMember(l,GetMapMaskType);
		addMember(l,GetRoomNo);
		addMember(l,DropItem);
		addMember(l,AddStepCount);
		addMember(l,IsPlayerCommandReady);
		// The true flag marks these as instance members reached through checkSelf. Instance alone
		// is registered with false, as a static member.
		addMember(l,"loadsaveManager",get_loadsaveManager,set_loadsaveManager,true);
		addMember(l,"mapManager",get_mapManager,set_mapManager,true);
		addMember(l,"playerManager",get_playerManager,set_playerManager,true);
		addMember(l,"enemyManager",get_enemyManager,set_enemyManager,true);
		addMember(l,"Instance",get_Instance,null,false);
		addMember(l,"MoveRestriction",get_MoveRestriction,set_MoveRestriction,true);
		addMember(l,"IsPlayLuaEventFlag",get_IsPlayLuaEventFlag,set_IsPlayLuaEventFlag,true);
		addMember(l,"SystemData",get_SystemData,null,true);
		addMember(l,"Stage",get_Stage,null,true);
		addMember(l,"mainloop",get_mainloop,set_mainloop,true);
		addMember(l,"phase",get_phase,set_phase,true);
		// The null constructor gives Lua no way to build an engine, and MonoBehaviour is set as
		// the parent type for member lookups.
		createTypeMetatable(l,null, typeof(RogueLib.RogueEngine),typeof(UnityEngine.MonoBehaviour));
	}
}
