/*
 * Lets Lua scripts drive a MonsterDetailManager component through SLua. Each static wrapper takes
 * the Lua state, recovers the target component from stack slot 1, reads any further arguments from
 * the slots after it, and forwards the call or field access to the component. It then returns how
 * many values it pushed back to Lua. An exception thrown by the component is caught and raised as
 * a Lua error carrying the exception text, so it does not cross the native boundary. reg builds
 * the type table, attaches the eleven methods and every field accessor, and finishes the metatable
 * with MonoBehaviour as its parent.
 */
using UnityEngine;
using System;
using LuaInterface;
using SLua;

/// <summary>
/// The LuaObject base class supplies the checkSelf, checkType, pushValue, getTypeTable, addMember
/// and createTypeMetatable helpers that every member below relies on; the class holds no state of
/// its own.
/// </summary>
public class Lua_MonsterDetailManager : LuaObject {

	/// <summary>
	/// Empty instance constructor. All useful members are static, because the Lua runtime calls
	/// them as plain function pointers with only the state handle as context.
	/// </summary>
	public Lua_MonsterDetailManager() {}

	/// <summary>
	/// MonoPInvokeCallback marks the static method as a native-callable entry for ahead-of-time
	/// compiled Unity builds, where Lua reaches it through a LuaCSFunction delegate. Open forwards
	/// two arguments: a Lua call such as detail:Open(fang, 3) puts detail in slot 1, fang in slot 2
	/// and 3 in slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Open(IntPtr l) {
		try {
			// checkSelf reads slot 1, which the colon call syntax fills with the receiver; the
			// cast throws if the object there is not a MonsterDetailManager, and the catch below
			// turns that into a Lua error.
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			MonsterFang a1;
			// Slot 2 is the first explicit argument; the generic checkType converts the Lua value
			// into a MonsterFang, and a mismatch surfaces as an exception handled by the catch
			// block.
			checkType<MonsterFang>(l,2,out a1);
			int a2;
			// The int overload of checkType is chosen from the out parameter's type and reads the
			// Lua number in slot 3.
			checkType(l,3,out a2);
			// Both arguments are fully converted before the component method runs, so a bad
			// argument stops the call before any state on the component changes.
			self.Open(a1,a2);
			// The Lua C API convention is that the return value counts the results left on the
			// stack; Open pushes nothing, so Lua receives no return values.
			return 0;
		}
		catch(Exception e) {
			// e.ToString() includes the exception type, message and managed stack trace, which
			// makes the Lua-side error text point at the C# frame that failed.
			LuaDLL.luaL_error(l, e.ToString());
			// Gives the catch path a return value matching the LuaCSFunction signature; no results
			// are pushed on this path.
			return 0;
		}
	}

	/// <summary>
	/// Takes no arguments beyond the receiver. Only slot 1 is read, so extra values passed from Lua
	/// are left unread rather than rejected.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CloseWindow(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			// Forwards directly to the component; whatever CloseWindow does, this wrapper adds no
			// checks around it.
			self.CloseWindow();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Exposed under its lowercase C# name; reg registers it by method reference, so Lua scripts
	/// must use the same casing to reach it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int onFinishTweenAlpha(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			// A parameterless forward like the others; the receiver from slot 1 is the only input.
			self.onFinishTweenAlpha();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Parameterless wrapper for ProtectMonster; it reads only the receiver and returns no results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ProtectMonster(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			self.ProtectMonster();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Parameterless wrapper for OnOpenDetailStatus; its shape is identical to CloseWindow apart
	/// from the forwarded call.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnOpenDetailStatus(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			self.OnOpenDetailStatus();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Parameterless wrapper for OnEnemyAttack. Any exception it throws becomes a Lua error with
	/// the full exception text.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnEnemyAttack(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			self.OnEnemyAttack();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Parameterless wrapper for SetAutoDir; nothing is pushed back to Lua, so any new state must
	/// be read through the field getters below.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetAutoDir(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			self.SetAutoDir();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Parameterless wrapper for OnPVPInfo, following the same receiver-only pattern.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnPVPInfo(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			self.OnPVPInfo();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Parameterless wrapper for OnPVPAttributeInfo, following the same receiver-only pattern.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnPVPAttributeInfo(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			self.OnPVPAttributeInfo();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Parameterless wrapper for OnJewelInfoButton, following the same receiver-only pattern.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnJewelInfoButton(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			self.OnJewelInfoButton();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Parameterless wrapper for OnJewelChangeButton, the last method wrapper before the field
	/// accessors begin.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnJewelChangeButton(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			self.OnJewelChangeButton();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Field getters read the receiver from slot 1, push the field's current value and return 1, so
	/// Lua sees exactly one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelName(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			// pushValue chooses its overload from the field's static type, here UILabel, and
			// places the value on the Lua stack as the getter's single result.
			pushValue(l,self.labelName);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Field setters expect the receiver in slot 1 and the new value in slot 2, as SLua arranges
	/// for assignments like detail.labelName = x.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelName(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			// The generic checkType converts slot 2 to UILabel; if conversion throws, the field
			// keeps its old value because the assignment line never runs.
			checkType<UILabel>(l,2,out v);
			self.labelName=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelHP; like every getter it reads the field at call time, so Lua sees the
	/// component's latest assignment.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelHP(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelHP);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelHP. The assignment replaces the reference on the component and has no other
	/// effect.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelHP(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelHP=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelAttack, returning one UILabel result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelAttack(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelAttack);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelAttack; the value is converted from slot 2 before being stored.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelAttack(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelAttack=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelDefense, one pushed result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelDefense(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelDefense);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelDefense, reading the UILabel from slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelDefense(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelDefense=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelPlusHP; shares the pattern of the plain labelHP accessor above.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelPlusHP(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelPlusHP);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelPlusHP, stored directly on the component.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelPlusHP(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelPlusHP=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelPlusAttack, one UILabel result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelPlusAttack(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelPlusAttack);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelPlusAttack; conversion failure leaves the old reference in place.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelPlusAttack(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelPlusAttack=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelPlusDefense.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelPlusDefense(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelPlusDefense);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelPlusDefense, slot 2 converted to UILabel.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelPlusDefense(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelPlusDefense=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelLevel.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelLevel(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelLevel);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelLevel.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelLevel(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelLevel=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelCost.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelCost(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelCost);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelCost.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelCost(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelCost=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelExp.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelExp(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelExp);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelExp.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelExp(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelExp=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelExpNext; a separate field from the barExpNext progress bar handled further
	/// down.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelExpNext(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelExpNext);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelExpNext.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelExpNext(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelExpNext=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelFangSkill; the labelFangSkill accessors that follow share this prefix but
	/// each maps to its own field.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelFangSkill(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelFangSkill);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelFangSkill.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelFangSkill(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelFangSkill=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelFangSkillTurn.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelFangSkillTurn(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelFangSkillTurn);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelFangSkillTurn.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelFangSkillTurn(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelFangSkillTurn=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelFangSkillLevel.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelFangSkillLevel(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelFangSkillLevel);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelFangSkillLevel.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelFangSkillLevel(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelFangSkillLevel=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelFangSkillDscrpt; the abbreviated name is the exact key Lua must use.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelFangSkillDscrpt(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelFangSkillDscrpt);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelFangSkillDscrpt.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelFangSkillDscrpt(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelFangSkillDscrpt=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelFangSkillDscrpt2, a distinct field from labelFangSkillDscrpt.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelFangSkillDscrpt2(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelFangSkillDscrpt2);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelFangSkillDscrpt2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelFangSkillDscrpt2(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelFangSkillDscrpt2=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelMonsSkill.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelMonsSkill(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelMonsSkill);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelMonsSkill.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelMonsSkill(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelMonsSkill=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelMonsSkillDscrpt.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelMonsSkillDscrpt(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelMonsSkillDscrpt);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelMonsSkillDscrpt.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelMonsSkillDscrpt(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelMonsSkillDscrpt=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelMonsSkillDscrpt2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelMonsSkillDscrpt2(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelMonsSkillDscrpt2);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelMonsSkillDscrpt2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelMonsSkillDscrpt2(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelMonsSkillDscrpt2=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelSerif.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelSerif(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelSerif);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelSerif.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelSerif(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelSerif=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelSpecialText.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelSpecialText(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelSpecialText);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelSpecialText.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelSpecialText(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelSpecialText=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for barExpNext; pushes a UIProgressBar rather than a label.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_barExpNext(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.barExpNext);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for barExpNext; slot 2 must convert to UIProgressBar, so passing a UILabel here
	/// throws and becomes a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_barExpNext(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UIProgressBar v;
			checkType<UIProgressBar>(l,2,out v);
			self.barExpNext=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for barSkillExp, another UIProgressBar field.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_barSkillExp(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.barSkillExp);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for barSkillExp, converted with the UIProgressBar checkType.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_barSkillExp(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UIProgressBar v;
			checkType<UIProgressBar>(l,2,out v);
			self.barSkillExp=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for bgObject; pushValue receives the whole UISprite array as one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_bgObject(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.bgObject);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Array setter: the non-generic checkType overload is selected by the UISprite[] out parameter
	/// and reads slot 2 as an array.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_bgObject(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UISprite[] v;
			checkType(l,2,out v);
			// The whole array field is replaced; individual elements cannot be assigned through
			// this wrapper, only a new array as a unit.
			self.bgObject=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for effectAura, a single ParticleSystem.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_effectAura(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.effectAura);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for effectAura; slot 2 must convert to ParticleSystem.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_effectAura(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			ParticleSystem v;
			checkType<ParticleSystem>(l,2,out v);
			self.effectAura=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for effectAuraObjects, the array counterpart of effectAura.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_effectAuraObjects(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.effectAuraObjects);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for effectAuraObjects, using the array overload of checkType for ParticleSystem[].
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_effectAuraObjects(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			ParticleSystem[] v;
			checkType(l,2,out v);
			self.effectAuraObjects=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for customSoulSprite, a UISprite array.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_customSoulSprite(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.customSoulSprite);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for customSoulSprite, replacing the whole array like bgObject does.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_customSoulSprite(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UISprite[] v;
			checkType(l,2,out v);
			self.customSoulSprite=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelBrave.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelBrave(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelBrave);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelBrave.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelBrave(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelBrave=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for plateDuel, which is a GameObject rather than a UI widget component.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_plateDuel(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.plateDuel);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for plateDuel; slot 2 is converted to GameObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_plateDuel(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			GameObject v;
			checkType<GameObject>(l,2,out v);
			self.plateDuel=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelDSkill; the labelDSkill and labelDSoul groups mirror the Fang and Mons label
	/// groups in shape.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelDSkill(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelDSkill);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelDSkill.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelDSkill(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelDSkill=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelDSkillTurn.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelDSkillTurn(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelDSkillTurn);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelDSkillTurn.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelDSkillTurn(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelDSkillTurn=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelDSkillDscrpt.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelDSkillDscrpt(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelDSkillDscrpt);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelDSkillDscrpt.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelDSkillDscrpt(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelDSkillDscrpt=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelDSkillDscrpt2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelDSkillDscrpt2(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelDSkillDscrpt2);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelDSkillDscrpt2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelDSkillDscrpt2(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelDSkillDscrpt2=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelDSoul.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelDSoul(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelDSoul);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelDSoul.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelDSoul(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelDSoul=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelDSoulDscrpt.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelDSoulDscrpt(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelDSoulDscrpt);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelDSoulDscrpt.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelDSoulDscrpt(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelDSoulDscrpt=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelDSoulDscrpt2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelDSoulDscrpt2(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelDSoulDscrpt2);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelDSoulDscrpt2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelDSoulDscrpt2(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelDSoulDscrpt2=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for spriteArrow; despite the name, the field type is GameObject, not UISprite.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_spriteArrow(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.spriteArrow);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for spriteArrow, which requires a GameObject in slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_spriteArrow(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			GameObject v;
			checkType<GameObject>(l,2,out v);
			self.spriteArrow=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for buttonPVP, a UIButton.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonPVP(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.buttonPVP);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for buttonPVP, converted with the UIButton checkType.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonPVP(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UIButton v;
			checkType<UIButton>(l,2,out v);
			self.buttonPVP=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for dialogAttribute, a GameObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_dialogAttribute(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.dialogAttribute);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for dialogAttribute.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dialogAttribute(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			GameObject v;
			checkType<GameObject>(l,2,out v);
			self.dialogAttribute=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for fangSkillHeader, a GameObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_fangSkillHeader(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.fangSkillHeader);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for fangSkillHeader.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_fangSkillHeader(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			GameObject v;
			checkType<GameObject>(l,2,out v);
			self.fangSkillHeader=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelMVP.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelMVP(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelMVP);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelMVP.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelMVP(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelMVP=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for spriteIcon, a single UISprite.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_spriteIcon(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.spriteIcon);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for spriteIcon; slot 2 must convert to UISprite.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_spriteIcon(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UISprite v;
			checkType<UISprite>(l,2,out v);
			self.spriteIcon=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for spriteButtonProtect.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_spriteButtonProtect(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.spriteButtonProtect);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for spriteButtonProtect.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_spriteButtonProtect(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UISprite v;
			checkType<UISprite>(l,2,out v);
			self.spriteButtonProtect=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for generalWindow, a GameObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_generalWindow(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.generalWindow);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for generalWindow.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_generalWindow(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			GameObject v;
			checkType<GameObject>(l,2,out v);
			self.generalWindow=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for _monsterManager; the leading underscore is part of the C# field name and of the
	/// Lua key registered in reg.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__monsterManager(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self._monsterManager);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for _monsterManager; slot 2 must convert to MonsterManager, so Lua can swap the
	/// component this detail view works with.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__monsterManager(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			MonsterManager v;
			checkType<MonsterManager>(l,2,out v);
			self._monsterManager=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for spriteGachaRarity.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_spriteGachaRarity(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.spriteGachaRarity);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for spriteGachaRarity.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_spriteGachaRarity(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UISprite v;
			checkType<UISprite>(l,2,out v);
			self.spriteGachaRarity=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for is_burst; the bool is pushed as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_is_burst(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.is_burst);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for is_burst, the only value-typed field here; the bool overload of checkType reads
	/// slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_is_burst(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			bool v;
			checkType(l,2,out v);
			self.is_burst=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for labelLoading; despite the name, the field is a GameObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelLoading(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.labelLoading);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for labelLoading, which requires a GameObject, not a UILabel.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelLoading(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			GameObject v;
			checkType<GameObject>(l,2,out v);
			self.labelLoading=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for scopeGrid, a SkillScopeGridManager.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_scopeGrid(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.scopeGrid);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for scopeGrid, converted with the SkillScopeGridManager checkType.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_scopeGrid(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			SkillScopeGridManager v;
			checkType<SkillScopeGridManager>(l,2,out v);
			self.scopeGrid=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for spriteButtonAutoDir, a UISprite.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_spriteButtonAutoDir(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.spriteButtonAutoDir);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for spriteButtonAutoDir.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_spriteButtonAutoDir(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			UISprite v;
			checkType<UISprite>(l,2,out v);
			self.spriteButtonAutoDir=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for buttonAttrBase; the field is a GameObject, not a UIButton.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonAttrBase(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.buttonAttrBase);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for buttonAttrBase.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonAttrBase(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			GameObject v;
			checkType<GameObject>(l,2,out v);
			self.buttonAttrBase=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for widgetJewel, the last field accessor pair.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_widgetJewel(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			pushValue(l,self.widgetJewel);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for widgetJewel, which requires a GameObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_widgetJewel(IntPtr l) {
		try {
			MonsterDetailManager self=(MonsterDetailManager)checkSelf(l);
			GameObject v;
			checkType<GameObject>(l,2,out v);
			self.widgetJewel=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Registers every wrapper above on the given Lua state. The order matters: the type table is
	/// opened first, members are added while it is current, and createTypeMetatable closes the
	/// registration at the end.
	/// </summary>
	static public void reg(IntPtr l) {
		// Opens or creates the table named MonsterDetailManager that the following addMember calls
		// fill; this string is the name Lua code uses for the type.
		getTypeTable(l,"MonsterDetailManager");
		// Method wrappers are registered by delegate only, so each takes the C# method name as its
		// Lua key; renaming a wrapper changes what Lua scripts must call.
		addMember(l,Open);
		addMember(l,CloseWindow);
		addMember(l,onFinishTweenAlpha);
		addMember(l,ProtectMonster);
		addMember(l,OnOpenDetailStatus);
		addMember(l,OnEnemyAttack);
		addMember(l,SetAutoDir);
		addMember(l,OnPVPInfo);
		addMember(l,OnPVPAttributeInfo);
		addMember(l,OnJewelInfoButton);
		addMember(l,OnJewelChangeButton);
		// Each field is registered with an explicit Lua key plus its getter and setter; the final
		// true marks it as an instance member accessed through an object rather than through the
		// type table.
		addMember(l,"labelName",get_labelName,set_labelName,true);
		addMember(l,"labelHP",get_labelHP,set_labelHP,true);
		addMember(l,"labelAttack",get_labelAttack,set_labelAttack,true);
		addMember(l,"labelDefense",get_labelDefense,set_labelDefense,true);
		addMember(l,"labelPlusHP",get_labelPlusHP,set_labelPlusHP,true);
		addMember(l,"labelPlusAttack",get_labelPlusAttack,set_labelPlusAttack,true);
		addMember(l,"labelPlusDefense",get_labelPlusDefense,set_labelPlusDefense,true);
		addMember(l,"labelLevel",get_labelLevel,set_labelLevel,true);
		addMember(l,"labelCost",get_labelCost,set_labelCost,true);
		addMember(l,"labelExp",get_labelExp,set_labelExp,true);
		addMember(l,"labelExpNext",get_labelExpNext,set_labelExpNext,true);
		addMember(l,"labelFangSkill",get_labelFangSkill,set_labelFangSkill,true);
		addMember(l,"labelFangSkillTurn",get_labelFangSkillTurn,set_labelFangSkillTurn,true);
		addMember(l,"labelFangSkillLevel",get_labelFangSkillLevel,set_labelFangSkillLevel,true);
		addMember(l,"labelFangSkillDscrpt",get_labelFangSkillDscrpt,set_labelFangSkillDscrpt,true);
		addMember(l,"labelFangSkillDscrpt2",get_labelFangSkillDscrpt2,set_labelFangSkillDscrpt2,true);
		addMember(l,"labelMonsSkill",get_labelMonsSkill,set_labelMonsSkill,true);
		addMember(l,"labelMonsSkillDscrpt",get_labelMonsSkillDscrpt,set_labelMonsSkillDscrpt,true);
		addMember(l,"labelMonsSkillDscrpt2",get_labelMonsSkillDscrpt2,set_labelMonsSkillDscrpt2,true);
		addMember(l,"labelSerif",get_labelSerif,set_labelSerif,true);
		addMember(l,"labelSpecialText",get_labelSpecialText,set_labelSpecialText,true);
		addMember(l,"barExpNext",get_barExpNext,set_barExpNext,true);
		addMember(l,"barSkillExp",get_barSkillExp,set_barSkillExp,true);
		// Array fields register the same way as single values; only their setter's checkType
		// overload differs.
		addMember(l,"bgObject",get_bgObject,set_bgObject,true);
		addMember(l,"effectAura",get_effectAura,set_effectAura,true);
		addMember(l,"effectAuraObjects",get_effectAuraObjects,set_effectAuraObjects,true);
		addMember(l,"customSoulSprite",get_customSoulSprite,set_customSoulSprite,true);
		addMember(l,"labelBrave",get_labelBrave,set_labelBrave,true);
		addMember(l,"plateDuel",get_plateDuel,set_plateDuel,true);
		addMember(l,"labelDSkill",get_labelDSkill,set_labelDSkill,true);
		addMember(l,"labelDSkillTurn",get_labelDSkillTurn,set_labelDSkillTurn,true);
		addMember(l,"labelDSkillDscrpt",get_labelDSkillDscrpt,set_labelDSkillDscrpt,true);
		addMember(l,"labelDSkillDscrpt2",get_labelDSkillDscrpt2,set_labelDSkillDscrpt2,true);
		addMember(l,"labelDSoul",get_labelDSoul,set_labelDSoul,true);
		addMember(l,"labelDSoulDscrpt",get_labelDSoulDscrpt,set_labelDSoulDscrpt,true);
		addMember(l,"labelDSoulDscrpt2",get_labelDSoulDscrpt2,set_labelDSoulDscrpt2,true);
		addMember(l,"spriteArrow",get_spriteArrow,set_spriteArrow,true);
		addMember(l,"buttonPVP",get_buttonPVP,set_buttonPVP,true);
		addMember(l,"dialogAttribute",get_dialogAttribute,set_dialogAttribute,true);
		addMember(l,"fangSkillHeader",get_fangSkillHeader,set_fangSkillHeader,true);
		addMember(l,"labelMVP",get_labelMVP,set_labelMVP,true);
		addMember(l,"spriteIcon",get_spriteIcon,set_spriteIcon,true);
		addMember(l,"spriteButtonProtect",get_spriteButtonProtect,set_spriteButtonProtect,true);
		addMember(l,"generalWindow",get_generalWindow,set_generalWindow,true);
		// The key string, not the wrapper name, decides the Lua field name; here it keeps the
		// underscore so Lua writes detail._monsterManager.
		addMember(l,"_monsterManager",get__monsterManager,set__monsterManager,true);
		addMember(l,"spriteGachaRarity",get_spriteGachaRarity,set_spriteGachaRarity,true);
		// is_burst is registered like the object fields even though it holds a bool.
		addMember(l,"is_burst",get_is_burst,set_is_burst,true);
		addMember(l,"labelLoading",get_labelLoading,set_labelLoading,true);
		addMember(l,"scopeGrid",get_scopeGrid,set_scopeGrid,true);
		addMember(l,"spriteButtonAutoDir",get_spriteButtonAutoDir,set_spriteButtonAutoDir,true);
		addMember(l,"buttonAttrBase",get_buttonAttrBase,set_buttonAttrBase,true);
		// Any field added to MonsterDetailManager needs both a wrapper pair above and a line like
		// this one before Lua can see it.
		addMember(l,"widgetJewel",get_widgetJewel,set_widgetJewel,true);
		// Finishes the metatable. The null passes no constructor, and naming MonoBehaviour as
		// parent lets lookups that miss here fall through to the base class's binding.
		createTypeMetatable(l,null, typeof(MonsterDetailManager),typeof(UnityEngine.MonoBehaviour));
	}
}
