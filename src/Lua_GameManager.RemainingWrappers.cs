/*
 * Gives Lua wrappers for GameManager's constructor, the static GetInstance, and a long run of its
 * instance methods. Apart from those two, each wrapper follows the same path. It takes the
 * GameManager from Lua stack index 1 with checkSelf, reads arguments from index 2 upward with
 * checkType or checkEnum, and calls the method. It then pushes any return value and returns how
 * many values it pushed. The wrappers keep no state of their own: everything they touch lives on
 * the GameManager instance, so the order of calls from Lua is the order in which those methods
 * run.
 */
using System;
using LuaInterface;
using SLua;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;
using RogueLib;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using RogueLib.STRUCT;
using FiveRocksUnity;
using SmartBeat;
using COMMAND = RogueLib.COMMAND;
using PellevoLib;
using UniRx;
using MAP = RogueLib.MAP;
using PLAYER = RogueLib.PLAYER;
using static ExcelItems;
using static ExcelEnemys;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Tar;
/// <summary>
/// The wrappers of GameManager's members that reg adds and its other parts lack.
/// </summary>
public partial class Lua_GameManager : LuaObject {
	/// <summary>
	/// Builds a GameManager with new and pushes it as the one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			GameManager o;
			o=new GameManager();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			// The catch keeps a C# exception from leaving the callback; Lua receives it as an
			// error instead.
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateStatusParam(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			// Example: gm:UpdateStatusParam(5) reads 5 from index 2 into the int a1.
			checkType(l,2,out a1);
			self.UpdateStatusParam(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateStatusNow(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// UpdateStatusNow takes only self, and any extra values Lua passes are never read.
			// UpdateStatusParam and UpdateStatus take an int, so the wrappers are not
			// interchangeable from Lua.
			self.UpdateStatusNow();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateStatusAll(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// Like UpdateStatusNow, this wrapper reads nothing after self and pushes nothing.
			self.UpdateStatusAll();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateFootOnButton(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// UpdateFootOnButton is called on the instance from index 1 with no arguments.
			self.UpdateFootOnButton();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ExecuteSkill(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			string a1;
			checkType(l,2,out a1);
			POINT a2;
			// Arguments follow the C# parameter order: a string at index 2, a POINT at 3, two
			// enums at 4 and 5, and a MonsterFang at 6.
			checkType(l,3,out a2);
			DIRECTION a3;
			// checkEnum converts the Lua value at index 4 to DIRECTION. The value at index 5 goes
			// through the same conversion into SpecialScope.TargetType.
			checkEnum(l,4,out a3);
			SpecialScope.TargetType a4;
			checkEnum(l,5,out a4);
			MonsterFang a5;
			// MonsterFang is read with checkType, like the other class-typed arguments.
			checkType(l,6,out a5);
			self.ExecuteSkill(a1,a2,a3,a4,a5);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UseMonsterSkill(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// UseMonsterSkill takes no argument here, unlike ExecuteSkill above, which needs five.
			self.UseMonsterSkill();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PrepareTutorial(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// PrepareTutorial takes only self and pushes nothing back.
			self.PrepareTutorial();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenActiveSkillWindow(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			// OpenActiveSkillWindow takes an int at index 2.
			self.OpenActiveSkillWindow(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlusGold(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			// Example: gm:PlusGold(100) passes 100 through unchanged. The wrapper checks no range,
			// so a negative value reaches PlusGold as given.
			self.PlusGold(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenItemDetailDialog(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// OpenItemDetailDialog takes only self.
			self.OpenItemDetailDialog();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Retire(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// Retire, GoToHome and GoBackHome each take only self and return nothing.
			self.Retire();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GoToHome(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.GoToHome();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GoBackHome(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.GoBackHome();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int updateMapDirect(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// updateMapDirect takes only self. updateDirectPlayer below needs a POINT, and
			// updateMap needs a bool.
			self.updateMapDirect();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int updateDirectPlayer(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			POINT a1;
			checkType(l,2,out a1);
			// checkType converts the Lua value at index 2 into the POINT struct passed on.
			self.updateDirectPlayer(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int updateMap(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			bool a1;
			checkType(l,2,out a1);
			// updateMap takes one bool at index 2.
			self.updateMap(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateMapPlayer(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			POINT a1;
			checkType(l,2,out a1);
			bool a2;
			checkType(l,3,out a2);
			// Example: gm:UpdateMapPlayer(p, false) reads p as a POINT at index 2 and false at
			// index 3.
			self.UpdateMapPlayer(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateBraveCursor(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// UpdateBraveCursor and HideBraveCursor are both calls on self alone, so the script
			// chooses which one runs and when.
			self.UpdateBraveCursor();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int HideBraveCursor(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.HideBraveCursor();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateEnemyStatusIcon(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			// UpdateEnemyStatusIcon takes an int at index 2.
			self.UpdateEnemyStatusIcon(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateEnemyPosition(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			EnemyClass a1;
			// An EnemyClass object is read at index 2, and a POINT follows at index 3.
			checkType(l,2,out a1);
			POINT a2;
			checkType(l,3,out a2);
			self.UpdateEnemyPosition(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateEnemy(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			POINT a2;
			checkType(l,3,out a2);
			POINT a3;
			checkType(l,4,out a3);
			// Example: gm:UpdateEnemy(3, a, b) reads the int 3 at index 2, and a and b as POINT
			// values at indexes 3 and 4.
			self.UpdateEnemy(a1,a2,a3);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int updateItemTrap(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// updateItemTrap takes no argument. updateTrap below takes a POINT at index 2.
			self.updateItemTrap();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int updateTrap(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			POINT a1;
			checkType(l,2,out a1);
			self.updateTrap(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int floorReset(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// floorReset takes only self. floorResetP below takes a STAGE.
			self.floorReset();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int floorResetP(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			STAGE a1;
			checkType(l,2,out a1);
			// STAGE is read with checkType rather than checkEnum.
			self.floorResetP(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DestroyStoryChild(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// DestroyStoryChild takes only self.
			self.DestroyStoryChild();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int viewmode(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// viewmode takes no argument. viewmodeP below reads an int at index 2.
			self.viewmode();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int viewmodeP(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			self.viewmodeP(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int soundmute(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// soundmute reads nothing after self and pushes no value, so Lua gets no state back
			// from this call.
			self.soundmute();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int pickup(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// pickup takes only self.
			self.pickup();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int gameReset(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// gameReset, gameContinue and eventReady are all calls on self alone that return
			// nothing.
			self.gameReset();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int gameContinue(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.gameContinue();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int eventReady(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.eventReady();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetInstance_s(IntPtr l) {
		try {
			var ret=GameManager.GetInstance();
			// The instance pushed here is what Lua then passes at index 1 to the instance
			// wrappers.
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetEnemyObjectArray(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			// The array GetEnemyObjectArray returns for the int at index 2 is pushed whole, as one
			// value.
			var ret=self.GetEnemyObjectArray(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddMessage(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			string a1;
			checkType(l,2,out a1);
			// Example: gm:AddMessage("text") reads the string at index 2 and passes it on.
			self.AddMessage(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int EndMapMove(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// EndMapMove takes only self.
			self.EndMapMove();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateStatus(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			// UpdateStatus reads an int at index 2, as UpdateStatusParam does.
			self.UpdateStatus(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ExitApplication(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// ExitApplication takes only self and returns nothing.
			self.ExitApplication();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnApplicationPause(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			bool a1;
			checkType(l,2,out a1);
			// This runs OnApplicationPause directly with the bool that Lua passes at index 2.
			self.OnApplicationPause(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnActionAutoPlay(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// The auto-play controls here, OnActionAutoPlay, SetAutoPlay, StopAutoPlay and
			// SetAutoAttack, take only self and push nothing, so Lua gets no value back to confirm
			// the change.
			self.OnActionAutoPlay();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetAutoPlay(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.SetAutoPlay();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StopAutoPlay(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.StopAutoPlay();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetAutoAttack(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// SetAutoAttack has the same shape as the auto-play controls above.
			self.SetAutoAttack();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetMapData(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			// Example: gm:GetMapData(10, 4) reads 10 at index 2 and 4 at index 3 as a1 and a2, and
			// returns one value.
			var ret=self.GetMapData(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetMapDataEnemyNo(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			// This takes the same two int arguments as GetMapData, in the same order.
			var ret=self.GetMapDataEnemyNo(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetMapDataAttackBitByPlayer(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// There are no arguments; only the result is pushed.
			var ret=self.GetMapDataAttackBitByPlayer();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetFindPathAvoidTrap(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			POINT a1;
			checkType(l,2,out a1);
			POINT a2;
			checkType(l,3,out a2);
			int a3;
			checkType(l,4,out a3);
			// Two POINT values at indexes 2 and 3 and an int at index 4 go to GetFindPathAvoidTrap
			// in that order. Its result is pushed as one value.
			var ret=self.GetFindPathAvoidTrap(a1,a2,a3);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetLiveEnemys(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// GetLiveEnemys takes no argument, and whatever it returns is pushed as one value.
			var ret=self.GetLiveEnemys();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetInRoomItems(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			var ret=self.GetInRoomItems();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetInRoomGoals(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			var ret=self.GetInRoomGoals();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetInRoomEvents(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			string a1;
			checkType(l,2,out a1);
			// GetInRoomEvents is the only GetInRoom wrapper here that takes an argument, a string
			// at index 2.
			var ret=self.GetInRoomEvents(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetInRoomNewDoors(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// The two new-door queries take only self and each push one result.
			var ret=self.GetInRoomNewDoors();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetInRoomNewDoorsByDoneDoors(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			var ret=self.GetInRoomNewDoorsByDoneDoors();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsFullItem(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			// IsFullItem and IsStackItem each take an int at index 2 and push their result.
			var ret=self.IsFullItem(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsStackItem(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			var ret=self.IsStackItem(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetItemFittingType(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			// GetItemFittingType reads an int at index 2 and pushes its return value as is.
			var ret=self.GetItemFittingType(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetSlotNoChangeStackItem(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// This takes no arguments and gives one result.
			var ret=self.GetSlotNoChangeStackItem();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsAutoStackItem(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// IsAutoStackItem, IsAutoUseSkill and GetAutoUseSkillFangNo take only self and each
			// push a single result.
			var ret=self.IsAutoStackItem();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsAutoUseSkill(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			var ret=self.IsAutoUseSkill();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetAutoUseSkillFangNo(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// GetAutoUseSkillFangNo's return value is the one result.
			var ret=self.GetAutoUseSkillFangNo();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PushAttack(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// PushAttack takes only self. The position and door Push wrappers below each read two
			// ints.
			self.PushAttack();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CheckAndPushAutoAisleButton(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// Lua gets the method's return value as one result. The call runs in full each time,
			// so testing its result also does the method's work.
			var ret=self.CheckAndPushAutoAisleButton();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PushDestPosition(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			// Example: gm:PushDestPosition(4, 7) reads 4 at index 2 and 7 at index 3.
			// PushDestPosition2 reads its two ints the same way.
			self.PushDestPosition(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PushDestPosition2(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			self.PushDestPosition2(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PopDestPosition(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// PopDestPosition takes no arguments and pushes the one value the method returns.
			var ret=self.PopDestPosition();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PeekDestPosition(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// PeekDestPosition is wrapped the same way as PopDestPosition; the wrapper does
			// nothing that tells them apart.
			var ret=self.PeekDestPosition();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PushChoicePosition(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			self.PushChoicePosition(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PushChoicePosition2(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			self.PushChoicePosition2(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PopChoicePosition(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// The Choice wrappers mirror the Dest ones: two ints go in for each push, and one
			// value comes out for each pop or peek.
			var ret=self.PopChoicePosition();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PeekChoicePosition(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			var ret=self.PeekChoicePosition();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PushGoneDoors(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			// PushGoneDoors and PushDoneDoors both take two ints, at indexes 2 and 3.
			self.PushGoneDoors(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PushDoneDoors(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			self.PushDoneDoors(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetNewRoomDoors(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// SetNewRoomDoors takes only self.
			self.SetNewRoomDoors();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ActionAutoPlay(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// ActionAutoPlay, OnAutoButton and DisableAuto each take only self and push nothing.
			self.ActionAutoPlay();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnAutoButton(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.OnAutoButton();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DisableAuto(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.DisableAuto();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int TutorialPrefabStart(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			// TutorialPrefabStart takes an int at index 2, while TutorialPrefabClear below takes a
			// string.
			self.TutorialPrefabStart(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int TutorialPrefabClear(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			string a1;
			checkType(l,2,out a1);
			// The string at index 2 is passed to TutorialPrefabClear unchanged.
			self.TutorialPrefabClear(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int makeMarkerObject(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			int a3;
			checkType(l,4,out a3);
			// makeMarkerObject reads three ints, at indexes 2, 3 and 4, in the C# parameter order.
			self.makeMarkerObject(a1,a2,a3);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StairDown(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// StairDown, StairReset, FallDown and StairDownDirect take only self, and none of them
			// pushes a result.
			self.StairDown();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StairReset(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.StairReset();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FallDown(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.FallDown();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StairDownDirect(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.StairDownDirect();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int RestartGame(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// RestartGame takes only self.
			self.RestartGame();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsGameOver(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// IsGameOver's result is pushed as one value.
			var ret=self.IsGameOver();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenDialogBring(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// OpenDialogBring takes only self.
			self.OpenDialogBring();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int makeEffectPickup(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// makeEffectPickup takes only self, unlike the two gold variants below.
			self.makeEffectPickup();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int makeEffectPickupGold(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			GameObject a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			// This variant takes a GameObject at index 2 and an int at index 3.
			self.makeEffectPickupGold(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int makeEffectPickupGold2(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			int a3;
			checkType(l,4,out a3);
			// makeEffectPickupGold2 takes three ints instead, at indexes 2 to 4.
			self.makeEffectPickupGold2(a1,a2,a3);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int makeEffectFadeOut(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// makeEffectFadeOut takes only self.
			self.makeEffectFadeOut();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int NextMessage(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// NextMessage takes no argument. MessageWait below needs a float.
			self.NextMessage();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MessageWait(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			float a1;
			checkType(l,2,out a1);
			// MessageWait reads a float at index 2, so a Lua integer such as 2 arrives as 2f.
			self.MessageWait(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetLightMapMove(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// SetLightMapMove takes only self.
			self.SetLightMapMove();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowAllEnemys(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// ShowAllEnemys takes no argument. ShowEnemy below names one enemy.
			self.ShowAllEnemys();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowEnemy(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			EnemyClass a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			bool a3;
			checkType(l,4,out a3);
			// ShowEnemy reads an EnemyClass, an int and a bool at indexes 2 to 4.
			self.ShowEnemy(a1,a2,a3);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SaveData(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// SaveData takes only self and returns nothing to Lua.
			self.SaveData();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetFairyEnd(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// SetFairyEnd takes only self.
			self.SetFairyEnd();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetMapMode(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			string a1;
			checkType(l,2,out a1);
			// SetMapMode takes a string at index 2 and passes it on without any check in the
			// wrapper.
			self.SetMapMode(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenShopPage(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// OpenShopPage and CloseShopPage are both calls on self alone.
			self.OpenShopPage();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CloseShopPage(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.CloseShopPage();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsCheckDemo(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// IsCheckDemo returns one value to Lua.
			var ret=self.IsCheckDemo();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenItemMenu(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// OpenItemMenu, OpenFangMenu and OpenLogWindow each take only self.
			self.OpenItemMenu();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenFangMenu(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.OpenFangMenu();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenLogWindow(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.OpenLogWindow();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int NextUpload(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// NextUpload takes only self.
			self.NextUpload();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ChargeSkill(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// ChargeSkill and ChargeSkillTwoMinus are both calls on self alone.
			self.ChargeSkill();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ChargeSkillTwoMinus(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.ChargeSkillTwoMinus();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ClearBurstPoint(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// ClearBurstPoint and MaxChargeBurstPoint take only self and push nothing.
			self.ClearBurstPoint();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MaxChargeBurstPoint(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.MaxChargeBurstPoint();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int adjustCritical(IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			// adjustCritical reads one int at index 2 and returns nothing to Lua.
			self.adjustCritical(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
}
