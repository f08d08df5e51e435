/*
 * Exposes UserPvp to Lua through SLua. Each static function here is a Lua-callable entry point: it
 * reads its arguments off the Lua stack, calls the matching UserPvp member, and pushes any result
 * back, returning how many values it pushed. Instance functions take the object from stack slot 1
 * through checkSelf, and any further arguments from slot 2 onward. Every function catches .NET
 * exceptions and re-raises their text as a Lua error, so failures surface in the calling script.
 * reg builds the type table that binds these functions to their Lua names, and they are reachable
 * from Lua only after it runs.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using SLua;

public class Lua_UserPvp : LuaObject {
	/// <summary>
	/// Lua-side constructor. It creates a fresh UserPvp with default field values and pushes it as
	/// one result. UserPvp.Initialize still has to be called before DpNow, GradeClass,
	/// EquipFangSets and DpRestSeconds hold anything but defaults.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int constructor(IntPtr l) {
		try {
			UserPvp instance = new UserPvp();
			pushValue(l, instance);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Arguments arrive as self, then UserData in slot 2 and the server's pvp JSON token in slot 3.
	/// It returns 0 because UserPvp.Initialize is void, so Lua gets no values back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Initialize(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			UserData data;
			checkType<UserData>(l, 2, out data);
			Newtonsoft.Json.Linq.JToken userPvp;
			checkType<Newtonsoft.Json.Linq.JToken>(l, 3, out userPvp);
			self.Initialize(data, userPvp);
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Slot 2 holds the party index, passed straight to UserPvp.GetParty. The resulting MonsterFang
	/// array is pushed as one value. An index outside Parties throws inside GetParty and reaches
	/// Lua as an error through the catch.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetParty(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			int index;
			checkType(l, 2, out index);
			var ret = self.GetParty(index);
			pushValue(l, ret);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Slot 2 must convert to IEnumerable&lt;PvpLeagueRanking&gt;. The call replaces Rankings with
	/// a list built from it and returns an array copy, which is what Lua receives. If the converted
	/// sequence is null, ToList throws and the script sees a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int UpdateRankings(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			IEnumerable<PvpLeagueRanking> newRankings;
			checkType<IEnumerable<PvpLeagueRanking>>(l, 2, out newRankings);
			var ret = self.UpdateRankings(newRankings);
			pushValue(l, ret);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Takes nothing beyond self. The pushed value is the IObservable returned by SaveParty, so the
	/// Lua caller receives the observable itself rather than a finished save result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SaveParty(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			UniRx.IObservable<UniRx.Unit> ret = self.SaveParty();
			pushValue(l, ret);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// DpMax is a const, so no self is checked here. Lua reads it as a static member, matching the
	/// false flag it gets in reg; PartyMax below follows the same pattern.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_DpMax(IntPtr l) {
		try {
			pushValue(l, UserPvp.DpMax);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_PartyMax(IntPtr l) {
		try {
			pushValue(l, UserPvp.PartyMax);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Parties(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			pushValue(l, self.Parties);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Replaces the whole jagged Parties array with the one converted from slot 2. The new value is
	/// only a field assignment and goes to the server only when SaveParty is later called.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_Parties(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			long[][] value;
			checkType<long[][]>(l, 2, out value);
			self.Parties = value;
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_CurrentParty(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			pushValue(l, self.CurrentParty);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_CurrentParty(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			int value;
			checkType(l, 2, out value);
			self.CurrentParty = value;
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Grade(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			pushValue(l, self.Grade);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_Grade(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			int value;
			checkType(l, 2, out value);
			self.Grade = value;
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_BestGrade(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			pushValue(l, self.BestGrade);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_BestGrade(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			int value;
			checkType(l, 2, out value);
			self.BestGrade = value;
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Point(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			pushValue(l, self.Point);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_Point(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			int value;
			checkType(l, 2, out value);
			self.Point = value;
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Cp(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			pushValue(l, self.Cp);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_Cp(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			int value;
			checkType(l, 2, out value);
			self.Cp = value;
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_LastCpChangedAt(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			pushValue(l, self.LastCpChangedAt);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_LastCpChangedAt(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			DateTime value;
			checkType<DateTime>(l, 2, out value);
			self.LastCpChangedAt = value;
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Rankings(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			pushValue(l, self.Rankings);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_Rankings(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			List<PvpLeagueRanking> value;
			checkType<List<PvpLeagueRanking>>(l, 2, out value);
			self.Rankings = value;
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Dp(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			pushValue(l, self.Dp);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_Dp(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			int value;
			checkType(l, 2, out value);
			self.Dp = value;
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_LastDpChangedAt(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			pushValue(l, self.LastDpChangedAt);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_LastDpChangedAt(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			DateTime value;
			checkType<DateTime>(l, 2, out value);
			self.LastDpChangedAt = value;
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// GradeClass, EquipFangSets, DpNow and DpRestSeconds get only getters here because their
	/// setters are private. They report what the last Initialize call computed and do not change by
	/// themselves as time passes.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_GradeClass(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			pushValue(l, self.GradeClass);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_EquipFangSets(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			pushValue(l, self.EquipFangSets);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_DpNow(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			pushValue(l, self.DpNow);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_DpRestSeconds(IntPtr l) {
		try {
			UserPvp self = (UserPvp)checkSelf(l);
			pushValue(l, self.DpRestSeconds);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Registers each function under its Lua name: first the four methods by their own names, then
	/// each property with its getter and setter. A null setter makes the property read-only from
	/// Lua, and the final flag is true for instance members and false for the two constants.
	/// </summary>
	public static void reg(IntPtr l) {
		getTypeTable(l, "UserPvp");
		addMember(l, Initialize);
		addMember(l, GetParty);
		addMember(l, UpdateRankings);
		addMember(l, SaveParty);
		addMember(l, "DpMax", get_DpMax, null, false);
		addMember(l, "PartyMax", get_PartyMax, null, false);
		addMember(l, "Parties", get_Parties, set_Parties, true);
		addMember(l, "CurrentParty", get_CurrentParty, set_CurrentParty, true);
		addMember(l, "Grade", get_Grade, set_Grade, true);
		addMember(l, "BestGrade", get_BestGrade, set_BestGrade, true);
		addMember(l, "Point", get_Point, set_Point, true);
		addMember(l, "Cp", get_Cp, set_Cp, true);
		addMember(l, "LastCpChangedAt", get_LastCpChangedAt, set_LastCpChangedAt, true);
		addMember(l, "Rankings", get_Rankings, set_Rankings, true);
		addMember(l, "Dp", get_Dp, set_Dp, true);
		addMember(l, "LastDpChangedAt", get_LastDpChangedAt, set_LastDpChangedAt, true);
		addMember(l, "GradeClass", get_GradeClass, null, true);
		addMember(l, "EquipFangSets", get_EquipFangSets, null, true);
		addMember(l, "DpNow", get_DpNow, null, true);
		addMember(l, "DpRestSeconds", get_DpRestSeconds, null, true);
		// The constructor becomes the handler Lua calls to create a UserPvp, and
		// Singleton<UserData> is passed as the base type for the metatable SLua builds.
		createTypeMetatable(l, constructor, typeof(UserPvp), typeof(PellevoLib.CS.Singleton<UserData>));
	}
}
