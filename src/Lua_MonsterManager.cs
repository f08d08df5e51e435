/*
 * Exposes MonsterManager, a Unity MonoBehaviour, to Lua scripts through SLua. Each static method
 * here is a Lua-callable function: it takes the manager from stack slot 1, reads any further
 * arguments from slot 2 upward, forwards them to the member of the same name, and pushes any
 * result back. The reg method builds the Lua type table. It binds each method by name, pairs each
 * field with a getter and setter, and last creates a metatable that chains to the MonoBehaviour
 * binding. Every callback catches .NET exceptions and raises them as Lua errors, so a failure
 * inside the manager reaches the calling script as an ordinary error. All state lives in the
 * MonsterManager instance; this class keeps none.
 */
using System;
using LuaInterface;
using SLua;

/// <summary>
/// The class has no fields. Every callback finds its target object through checkSelf on the Lua
/// stack, so one registration serves every MonsterManager instance a script holds.
/// </summary>
public class Lua_MonsterManager : LuaObject
{
	/// <summary>
	/// Nothing needs setting up per instance; reg and the static callbacks do all the work.
	/// </summary>
	public Lua_MonsterManager() {}

	/// <summary>
	/// The attribute marks this static method as a LuaCSFunction callback. Ahead-of-time Unity
	/// builds need it on any managed method that native Lua calls back into.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Initialize(IntPtr l)
	{
		try {
			// checkSelf reads slot 1, and the cast requires a MonsterManager. A dot-syntax call
			// with no receiver, or a call on some other object, fails here, and the catch below
			// turns that failure into a Lua error.
			MonsterManager self = (MonsterManager)checkSelf(l);
			self.Initialize();
			// The return value is the count of results pushed for Lua. Zero means the call gives
			// the script nothing, matching the void member it forwards to.
			return 0;
		}
		catch(Exception e) {
			// Catching every Exception keeps .NET failures inside this callback. luaL_error raises
			// the failure in the script with the full ToString text, including the .NET stack
			// trace.
			LuaDLL.luaL_error(l, e.ToString());
			// luaL_error raises the error on the Lua side, so this return only gives C# a value on
			// this path. The same try/catch shape ends every callback below.
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int UpdateMonsterList(IntPtr l)
	{
		try {
			// Every callback repeats this checkSelf cast before touching arguments, so a wrong
			// receiver is reported before any argument is read.
			MonsterManager self = (MonsterManager)checkSelf(l);
			System.Boolean a1;
			// Arguments start at slot 2 because slot 1 holds the manager. For
			// m:UpdateMonsterList(true), the true lands in slot 2 and becomes a1.
			checkType(l,2,out a1);
			// The Boolean is passed straight through. This wrapper neither reads nor changes any
			// state itself.
			self.UpdateMonsterList(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int ResetMonsterListScrollPoint(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// Forwards with no arguments. Any extra values the script passes stay on the stack
			// unread, here and in every other zero-argument wrapper.
			self.ResetMonsterListScrollPoint();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int ResetMonsterListScrollPointForce(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// Same shape as the non-Force reset above. The two differ only in which manager member
			// they call.
			self.ResetMonsterListScrollPointForce();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int ExpandMonsterButtons(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// Expand and Shrink below take no arguments and push no result. Any visible change
			// comes only from the manager's own members.
			self.ExpandMonsterButtons();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int ShrinkMonsterButtons(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			self.ShrinkMonsterButtons();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetMonsterList(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// Forwards with no arguments and returns nothing to Lua. A script that needs the
			// resulting list state must read it through other bindings.
			self.SetMonsterList();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetSelectedMonster(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			System.Int32 a1;
			// Reads slot 2 as a 32-bit integer. SetBaseMonster below reads a 64-bit one, so a
			// value above Int32.MaxValue fits only there.
			checkType(l,2,out a1);
			self.SetSelectedMonster(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int UnsetSelectedMonster(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// Unset takes the same Int32 argument type as Set above, so a script passes it the
			// same kind of value.
			self.UnsetSelectedMonster(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetBaseMonster(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			System.Int64 a1;
			// Slot 2 is read as Int64, the same width used by OpenDetail's second argument,
			// SetDetailUID and RecoverySetMode's first argument.
			checkType(l,2,out a1);
			self.SetBaseMonster(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int OpenSortDialog(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// Takes no arguments. Any sort choice made in the dialog comes back through
			// GetSortMode and GetSortModeString, not through this call's result.
			self.OpenSortDialog();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetSortMode(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// The string result goes back to Lua through pushValue instead of being left in C#.
			System.String ret = self.GetSortMode();
			pushValue(l,ret);
			// A count of 1 tells Lua that exactly one value was pushed, so local s =
			// m:GetSortMode() receives the string.
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetSortModeString(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// Same shape as GetSortMode above. Only the forwarded member differs, so both need the
			// same single-result handling in scripts.
			System.String ret = self.GetSortModeString();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int OpenDetail(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			System.Int32 a1;
			// Two arguments are read in stack order: an Int32 from slot 2, then an Int64 from slot
			// 3.
			checkType(l,2,out a1);
			System.Int64 a2;
			checkType(l,3,out a2);
			// For m:OpenDetail(2, uid), a1 is 2 and a2 is uid. Swapping the order in the script
			// changes which value goes into which argument.
			self.OpenDetail(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int DecideFeedsMulti(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// Takes no arguments and pushes nothing. Whatever the manager does with the multi-feed
			// selection happens inside it.
			self.DecideFeedsMulti();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetTopMenuMode(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// Most of the mode-switching wrappers from here to SetEquipMode take no arguments and
			// push no result; each one only forwards the call.
			self.SetTopMenuMode();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetListMode(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			// Unlike its neighbours, this mode setter takes a Boolean from slot 2. IsListMode near
			// the end pushes a Boolean back.
			self.SetListMode(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetMergeBaseMode(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			self.SetMergeBaseMode();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetMergeBaseModePowerUp(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// PowerUp and LimitBreak below each forward to their own member with no argument, so
			// Lua cannot pass a variant flag through SetMergeBaseMode.
			self.SetMergeBaseModePowerUp();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetMergeBaseModeLimitBreak(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			self.SetMergeBaseModeLimitBreak();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetMergeFeedCustomSoulMode(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// The CustomSoul and ChangeJewel mode wrappers take no arguments. The related flags
			// and number are reached through the IsCustomSoul, IsChangeJewel and ChangeJewelNo
			// fields registered in reg.
			self.SetMergeFeedCustomSoulMode();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetMergeFeedChangeJewelMode(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			self.SetMergeFeedChangeJewelMode();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetMergeFeedsMode(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			self.SetMergeFeedsMode();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetMergeFeedsMultiModeSelected(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// The Selected and plain MultiMode variants are bound separately. A script chooses
			// between them by name, since neither accepts an argument.
			self.SetMergeFeedsMultiModeSelected();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetMergeFeedsMultiMode(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			self.SetMergeFeedsMultiMode();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetSellModeSelect(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// SetSellModeSelect and SetSellMode follow the same zero-argument, zero-result pattern
			// as the merge modes above.
			self.SetSellModeSelect();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetSellMode(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			self.SetSellMode();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetEquipMode(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			self.SetEquipMode();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetPvPEquipMode(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			MonsterFang[] a1;
			// Slot 2 must hold a value that checkType can turn into a MonsterFang array. That
			// array is the only input the PvP equip mode receives from Lua.
			checkType(l,2,out a1);
			self.SetPvPEquipMode(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int clearPanel(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// reg passes no name for methods, so the Lua name is taken from the method itself.
			// Scripts must call m:clearPanel() with this exact lower-case spelling.
			self.clearPanel();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetSelectedMonsterMark(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			System.Int32 a1;
			// Three arguments are read from consecutive slots: Int32 at 2, Int64 at 3, Boolean at
			// 4.
			checkType(l,2,out a1);
			System.Int64 a2;
			checkType(l,3,out a2);
			System.Boolean a3;
			checkType(l,4,out a3);
			// For m:SetSelectedMonsterMark(1, uid, false), a1=1, a2=uid and a3=false are forwarded
			// in that order.
			self.SetSelectedMonsterMark(a1,a2,a3);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int UnsetSelectedMonsterMark(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			System.Int64 a1;
			checkType(l,2,out a1);
			// The unset form takes only the Int64 from slot 2, not the three values the set form
			// above reads.
			self.UnsetSelectedMonsterMark(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int UpdateCurrentEquipedMonster(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// The plain update needs no argument, while the PvP variant below needs the
			// MonsterFang array passed in.
			self.UpdateCurrentEquipedMonster();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int UpdateCurrentEquipedPvpMonster(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			MonsterFang[] a1;
			// Reads the same MonsterFang array type as SetPvPEquipMode, from slot 2.
			checkType(l,2,out a1);
			self.UpdateCurrentEquipedPvpMonster(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int UpdateEquipedMonster(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			// A single Boolean from slot 2 is the only input.
			self.UpdateEquipedMonster(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int UpdateMonsterListCostCheck(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// Reads an Int32 from slot 2. The limit_cost field registered in reg is also an Int32,
			// so the two hold values of the same width.
			self.UpdateMonsterListCostCheck(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetDetailUID(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			System.Int64 a1;
			checkType(l,2,out a1);
			// The Int64 from slot 2 is forwarded as is.
			self.SetDetailUID(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int ClosePnaelMerge(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// The Lua name is this method's own name, so scripts must use the spelling
			// ClosePnaelMerge exactly.
			self.ClosePnaelMerge();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int OnBackButton(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			self.OnBackButton();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int RecoverySetMode(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			System.Int64 a1;
			// Argument order is Int64 then Boolean. For m:RecoverySetMode(uid, true), a1=uid and
			// a2=true.
			checkType(l,2,out a1);
			System.Boolean a2;
			checkType(l,3,out a2);
			self.RecoverySetMode(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int UpdateLimitBreakAvailableMonster(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// Takes no arguments. The related AvailableFilter below is the binding that takes a
			// predicate.
			self.UpdateLimitBreakAvailableMonster();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int AvailableFilter(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			System.Predicate<MonsterFang> a1;
			// checkDelegate wraps the Lua function in slot 2 as a Predicate<MonsterFang>. The
			// operation code it returns is ignored here, so the predicate is always passed
			// straight through.
			LuaDelegation.checkDelegate(l,2,out a1);
			// The manager receives a delegate that calls back into Lua, so the Lua function must
			// stay valid for as long as the manager keeps using the predicate.
			self.AvailableFilter(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int OnPushLimitBreakModeButton(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// OnPushLimitBreakModeButton and OnPushPowerUpModeButton below are bound like plain
			// methods, so scripts can trigger the same member a button would.
			self.OnPushLimitBreakModeButton();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int OnPushPowerUpModeButton(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			self.OnPushPowerUpModeButton();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int UpdateLimitBreakMergeFeedsMonster(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// Reads an Int32 from slot 2, unlike UpdateLimitBreakItemMonster below, which takes
			// none.
			self.UpdateLimitBreakMergeFeedsMonster(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int UpdateLimitBreakItemMonster(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			self.UpdateLimitBreakItemMonster();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int IsListMode(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// The Boolean result is pushed and 1 is returned, so Lua receives true or false.
			System.Boolean ret = self.IsListMode();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get__detailManager(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// Field getters read only slot 1, push the current field value and return 1. Lua reads
			// m._detailManager like a plain field.
			pushValue(l,self._detailManager);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set__detailManager(IntPtr l)
	{
		try {
			// When Lua assigns m._detailManager = x, the setter is called with m in slot 1 and x
			// in slot 2.
			MonsterManager self = (MonsterManager)checkSelf(l);
			MonsterDetailManager v;
			checkType(l,2,out v);
			// The converted value is stored directly. This wrapper adds no checks of its own
			// before replacing the field.
			self._detailManager = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get__mergeManager(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// Same getter pattern as _detailManager. The reference pushed is whatever the field
			// holds at the moment of the read.
			pushValue(l,self._mergeManager);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set__mergeManager(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			MonsterMergeManager v;
			checkType(l,2,out v);
			self._mergeManager = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get__sellManager(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// Pushes the current _sellManager value with a result count of 1.
			pushValue(l,self._sellManager);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set__sellManager(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			MonsterSellModeManager v;
			checkType(l,2,out v);
			self._sellManager = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_spriteIcon(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// The whole UISprite array is pushed as one value, not one value per element.
			pushValue(l,self.spriteIcon);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_spriteIcon(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			UISprite[] v;
			// The assignment replaces the field with the array converted from slot 2. Individual
			// elements are not merged in.
			checkType(l,2,out v);
			self.spriteIcon = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_buttonIcon(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.buttonIcon);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_buttonIcon(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			UIButton[] v;
			// Same replace-the-whole-array behaviour as set_spriteIcon, here for UIButton.
			checkType(l,2,out v);
			self.buttonIcon = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_labelInfo(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.labelInfo);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_labelInfo(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			// The UILabel setters for labelInfo, labelSort and labelBox all follow this one-slot
			// conversion and direct store.
			self.labelInfo = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_labelSort(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.labelSort);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_labelSort(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelSort = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_labelBox(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.labelBox);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_labelBox(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelBox = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_scrollView(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.scrollView);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_scrollView(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			UIScrollView v;
			checkType(l,2,out v);
			// Replaces the UIScrollView reference with the value from slot 2.
			self.scrollView = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_uIPanel(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.uIPanel);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_uIPanel(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			UIPanel v;
			checkType(l,2,out v);
			// Stores the UIPanel from slot 2 in the field named uIPanel, using that exact casing.
			self.uIPanel = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_panelSell(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.panelSell);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_panelSell(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			// Every panel, bar and widget field from here through numberWidget is a GameObject and
			// uses this identical setter pattern.
			checkType(l,2,out v);
			self.panelSell = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_panelMergeMulti(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.panelMergeMulti);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_panelMergeMulti(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelMergeMulti = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_panelFangOver(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.panelFangOver);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_panelFangOver(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			// Same GameObject setter; the field is panelFangOver.
			self.panelFangOver = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_panelEquip(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.panelEquip);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_panelEquip(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelEquip = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_panelEquipRemover(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.panelEquipRemover);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_panelEquipRemover(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			// Same GameObject setter; the field is panelEquipRemover.
			self.panelEquipRemover = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_panelMerge(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.panelMerge);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_panelMerge(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelMerge = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_panelTopMenu(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.panelTopMenu);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_panelTopMenu(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			// Same GameObject setter; the field is panelTopMenu.
			self.panelTopMenu = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_panelDetail(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.panelDetail);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_panelDetail(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelDetail = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_scrollBar(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.scrollBar);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_scrollBar(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			// Same GameObject setter; the field is scrollBar.
			self.scrollBar = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_sortWidget(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.sortWidget);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_sortWidget(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.sortWidget = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_numberWidget(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.numberWidget);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_numberWidget(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.numberWidget = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get__monsterSortButtonManager(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self._monsterSortButtonManager);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set__monsterSortButtonManager(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			MonsterSortButtonManager v;
			checkType(l,2,out v);
			// Replaces the sort-button manager reference with the MonsterSortButtonManager
			// converted from slot 2.
			self._monsterSortButtonManager = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_spriteModeButton(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.spriteModeButton);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_spriteModeButton(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			UISprite[] v;
			checkType(l,2,out v);
			// Like spriteIcon, the whole UISprite array is replaced in one assignment.
			self.spriteModeButton = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_onFangSelected(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			System.Action<MonsterFang> v;
			// checkDelegate converts slot 2 into an Action<MonsterFang> and returns an operation
			// code that picks how the handler is applied.
			int op=LuaDelegation.checkDelegate(l,2,out v);
			// Code 0 replaces all existing handlers, code 1 adds v to the list, and code 2 removes
			// v. Any other code leaves onFangSelected unchanged without raising an error.
			if(op==0) self.onFangSelected=v;
			else if(op==1) self.onFangSelected+=v;
			else if(op==2) self.onFangSelected-=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_doneInit(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			// The doneInit flag is readable from Lua as a Boolean.
			pushValue(l,self.doneInit);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_doneInit(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			// Scripts can also write doneInit directly. This setter stores the Boolean without
			// calling Initialize.
			self.doneInit = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_limit_cost(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.limit_cost);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_limit_cost(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			// limit_cost is stored as an Int32 taken from slot 2.
			self.limit_cost = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_IsLimitBreakMerge(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.IsLimitBreakMerge);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_IsLimitBreakMerge(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			// The IsLimitBreakMerge, IsCustomSoul and IsChangeJewel setters each store a Boolean
			// taken from slot 2.
			self.IsLimitBreakMerge = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_IsCustomSoul(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.IsCustomSoul);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_IsCustomSoul(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsCustomSoul = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_IsChangeJewel(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.IsChangeJewel);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_IsChangeJewel(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsChangeJewel = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_ChangeJewelNo(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.ChangeJewelNo);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_ChangeJewelNo(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			// ChangeJewelNo is read from slot 2 as an Int32 and stored.
			self.ChangeJewelNo = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_limitBreakModeButtons(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			pushValue(l,self.limitBreakModeButtons);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_limitBreakModeButtons(IntPtr l)
	{
		try {
			MonsterManager self = (MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			// Stores the GameObject for limitBreakModeButtons, the last field this table binds.
			self.limitBreakModeButtons = v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Builds the Lua type for MonsterManager. The order matters: the type table must be opened
	/// first, the members added next, and the metatable created last.
	/// </summary>
	public static void reg(IntPtr l) {
		// Opens the table named MonsterManager, and every addMember call below writes into it.
		getTypeTable(l,"MonsterManager");
		// Method bindings take no explicit name; each is exposed under its own method name.
		addMember(l,Initialize);
		addMember(l,UpdateMonsterList);
		addMember(l,ResetMonsterListScrollPoint);
		addMember(l,ResetMonsterListScrollPointForce);
		addMember(l,ExpandMonsterButtons);
		addMember(l,ShrinkMonsterButtons);
		addMember(l,SetMonsterList);
		addMember(l,SetSelectedMonster);
		addMember(l,UnsetSelectedMonster);
		addMember(l,SetBaseMonster);
		addMember(l,OpenSortDialog);
		addMember(l,GetSortMode);
		addMember(l,GetSortModeString);
		addMember(l,OpenDetail);
		addMember(l,DecideFeedsMulti);
		addMember(l,SetTopMenuMode);
		addMember(l,SetListMode);
		addMember(l,SetMergeBaseMode);
		addMember(l,SetMergeBaseModePowerUp);
		addMember(l,SetMergeBaseModeLimitBreak);
		addMember(l,SetMergeFeedCustomSoulMode);
		addMember(l,SetMergeFeedChangeJewelMode);
		addMember(l,SetMergeFeedsMode);
		addMember(l,SetMergeFeedsMultiModeSelected);
		addMember(l,SetMergeFeedsMultiMode);
		addMember(l,SetSellModeSelect);
		addMember(l,SetSellMode);
		addMember(l,SetEquipMode);
		addMember(l,SetPvPEquipMode);
		addMember(l,clearPanel);
		addMember(l,SetSelectedMonsterMark);
		addMember(l,UnsetSelectedMonsterMark);
		addMember(l,UpdateCurrentEquipedMonster);
		addMember(l,UpdateCurrentEquipedPvpMonster);
		addMember(l,UpdateEquipedMonster);
		addMember(l,UpdateMonsterListCostCheck);
		addMember(l,SetDetailUID);
		addMember(l,ClosePnaelMerge);
		addMember(l,OnBackButton);
		addMember(l,RecoverySetMode);
		addMember(l,UpdateLimitBreakAvailableMonster);
		addMember(l,AvailableFilter);
		addMember(l,OnPushLimitBreakModeButton);
		addMember(l,OnPushPowerUpModeButton);
		addMember(l,UpdateLimitBreakMergeFeedsMonster);
		addMember(l,UpdateLimitBreakItemMonster);
		addMember(l,IsListMode);
		// The field form gives a name, a getter, a setter and true, which registers an instance
		// member read and written as m.name.
		addMember(l,"_detailManager",get__detailManager,set__detailManager,true);
		addMember(l,"_mergeManager",get__mergeManager,set__mergeManager,true);
		addMember(l,"_sellManager",get__sellManager,set__sellManager,true);
		addMember(l,"spriteIcon",get_spriteIcon,set_spriteIcon,true);
		addMember(l,"buttonIcon",get_buttonIcon,set_buttonIcon,true);
		addMember(l,"labelInfo",get_labelInfo,set_labelInfo,true);
		addMember(l,"labelSort",get_labelSort,set_labelSort,true);
		addMember(l,"labelBox",get_labelBox,set_labelBox,true);
		addMember(l,"scrollView",get_scrollView,set_scrollView,true);
		addMember(l,"uIPanel",get_uIPanel,set_uIPanel,true);
		addMember(l,"panelSell",get_panelSell,set_panelSell,true);
		addMember(l,"panelMergeMulti",get_panelMergeMulti,set_panelMergeMulti,true);
		addMember(l,"panelFangOver",get_panelFangOver,set_panelFangOver,true);
		addMember(l,"panelEquip",get_panelEquip,set_panelEquip,true);
		addMember(l,"panelEquipRemover",get_panelEquipRemover,set_panelEquipRemover,true);
		addMember(l,"panelMerge",get_panelMerge,set_panelMerge,true);
		addMember(l,"panelTopMenu",get_panelTopMenu,set_panelTopMenu,true);
		addMember(l,"panelDetail",get_panelDetail,set_panelDetail,true);
		addMember(l,"scrollBar",get_scrollBar,set_scrollBar,true);
		addMember(l,"sortWidget",get_sortWidget,set_sortWidget,true);
		addMember(l,"numberWidget",get_numberWidget,set_numberWidget,true);
		addMember(l,"_monsterSortButtonManager",get__monsterSortButtonManager,set__monsterSortButtonManager,true);
		addMember(l,"spriteModeButton",get_spriteModeButton,set_spriteModeButton,true);
		// A null getter makes onFangSelected write-only from Lua. Scripts can set, add or remove
		// handlers, but cannot read the current delegate.
		addMember(l,"onFangSelected",null,set_onFangSelected,true);
		addMember(l,"doneInit",get_doneInit,set_doneInit,true);
		addMember(l,"limit_cost",get_limit_cost,set_limit_cost,true);
		addMember(l,"IsLimitBreakMerge",get_IsLimitBreakMerge,set_IsLimitBreakMerge,true);
		addMember(l,"IsCustomSoul",get_IsCustomSoul,set_IsCustomSoul,true);
		addMember(l,"IsChangeJewel",get_IsChangeJewel,set_IsChangeJewel,true);
		addMember(l,"ChangeJewelNo",get_ChangeJewelNo,set_ChangeJewelNo,true);
		addMember(l,"limitBreakModeButtons",get_limitBreakModeButtons,set_limitBreakModeButtons,true);
		// Must come after every addMember call. It finishes the table for MonsterManager and names
		// MonoBehaviour as the parent type, so lookups for members not bound here go to the parent
		// binding.
		createTypeMetatable(l,null, typeof(MonsterManager),typeof(UnityEngine.MonoBehaviour));
	}
}
