/*
 * Lets Lua scripts read and replace the scene references held by a HomeManager instance: panels,
 * dialogs, labels, particle systems, and the window-back, monster and shop managers. Each static
 * method is a Lua-callable C function. It takes the HomeManager from stack slot 1, then either
 * pushes one field's current value or reads a new value from slot 2 and stores it. Getters return
 * 1 and setters return 0, which in the Lua C API is the number of results the call leaves for the
 * script. Nothing is cached here, so a set is seen at once by the next get and by any C# code
 * reading that field.
 */
using SLua;
using LuaInterface;
using System;
public partial class Lua_HomeManager : LuaObject {
	/// <summary>
	/// The attribute marks the method as a native callback of the LuaCSFunction delegate type.
	/// Ahead-of-time compiled platforms need this before a static C# method can be handed to the
	/// Lua runtime as a function pointer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_panelBeltDialog(IntPtr l) {
		// result stays 0 and is returned only on the catch path, after the failure has been raised
		// as a Lua error.
		int result=0;
		try {
			// The explicit cast throws InvalidCastException when slot 1 holds an object of another
			// type, and the catch below turns that into a Lua error.
			HomeManager self=(HomeManager)checkSelf(l);
			// The value at index 2 is read as the declared type of v. That type, not the field
			// name, decides what a script may pass.
			UnityEngine.GameObject v;checkType(l,2,out v);
			// Only the reference is replaced; the previous GameObject is not destroyed or
			// deactivated by this assignment.
			self.panelBeltDialog=v;
			return 0;
		}
		catch(Exception e) {
			// The message is e.ToString(), so the script sees the exception type, its message and
			// the C# stack trace, not just a short description.
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	/// <summary>
	/// Getter shape shared by every get_ method below: read one field from the instance in slot 1
	/// and hand it back as the single result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_panelPresentBox(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// pushValue is chosen by the field's static type, here a GameObject, and leaves one
			// value on the stack.
			pushValue(l,self.panelPresentBox);
			// The count must match the number of values pushed; returning 0 here would give the
			// script nothing even though the value was pushed.
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_panelPresentBox(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;checkType(l,2,out v);
			// Replacing panelPresentBox does not touch whatever object the old reference pointed
			// to.
			self.panelPresentBox=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_panelHome(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// The pushed value is the field as it is at the moment of the call, so a later
			// set_panelHome is not reflected in a value the script already holds.
			pushValue(l,self.panelHome);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_panelHome(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;checkType(l,2,out v);
			// Same pattern as the other GameObject setters: the field takes whatever slot 2
			// resolves to.
			self.panelHome=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_panelMainBG(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// The HomeManager is looked up again on every call; no reference to it is kept between
			// calls.
			pushValue(l,self.panelMainBG);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_panelMainBG(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;checkType(l,2,out v);
			// Because the field is assigned directly, C# code that reads panelMainBG afterwards
			// sees the script's object.
			self.panelMainBG=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_panelBanner(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Getter for the panelBanner field, following the same one-result pattern as the panel
			// getters above.
			pushValue(l,self.panelBanner);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_panelBanner(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;checkType(l,2,out v);
			// Slot 2 must resolve to a GameObject for this assignment to be reached; any exception
			// before it leaves the field unchanged.
			self.panelBanner=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_panelMoviePlacement(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Getter for panelMoviePlacement; it pushes one value and returns 1, as the other
			// getters do.
			pushValue(l,self.panelMoviePlacement);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_panelMoviePlacement(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;checkType(l,2,out v);
			// Setter for panelMoviePlacement; the argument in slot 2 is read as a GameObject.
			self.panelMoviePlacement=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonTutorialSelectBack(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Although the name suggests a button, the field is passed through as whatever type it
			// is declared as, with no button-specific handling here.
			pushValue(l,self.buttonTutorialSelectBack);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonTutorialSelectBack(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;checkType(l,2,out v);
			// Slot 2 is read as a GameObject, so a script must pass the object itself, not a
			// button component on it.
			self.buttonTutorialSelectBack=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_windowBack(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Pushes the WindowBackManager reference; this is the first field in the file that is
			// not a GameObject.
			pushValue(l,self.windowBack);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_windowBack(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Here slot 2 is read as a WindowBackManager rather than a GameObject, so the script
			// must pass that component.
			WindowBackManager v;checkType(l,2,out v);
			self.windowBack=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	/// <summary>
	/// The method name is get_ joined to the field name _monsterManager, which is where the double
	/// underscore comes from.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__monsterManager(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self._monsterManager);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__monsterManager(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Slot 2 is read as a MonsterManager; the assignment swaps which manager this
			// HomeManager refers to.
			MonsterManager v;checkType(l,2,out v);
			self._monsterManager=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__shopManager(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,self._shopManager);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__shopManager(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Slot 2 is read as a ShopManager. The same HomeManager instance from slot 1 receives
			// it, as in every setter.
			ShopManager v;checkType(l,2,out v);
			self._shopManager=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DialogNormal(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Getter for DialogNormal; the value goes back to Lua unchanged.
			pushValue(l,self.DialogNormal);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DialogNormal(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;checkType(l,2,out v);
			// Setter for DialogNormal; its argument is read as a GameObject.
			self.DialogNormal=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DialogPremium(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// DialogPremium and DialogPremium10 are separate fields with separate accessors;
			// reading one says nothing about the other.
			pushValue(l,self.DialogPremium);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DialogPremium(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;checkType(l,2,out v);
			// Setting DialogPremium leaves DialogPremium10 as it was.
			self.DialogPremium=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DialogPremium10(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Getter for the DialogPremium10 field.
			pushValue(l,self.DialogPremium10);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DialogPremium10(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;checkType(l,2,out v);
			// Setter for the DialogPremium10 field; slot 2 is read as a GameObject.
			self.DialogPremium10=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DialogLotsMaxOverError(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// DialogLotsMaxOverError and DialogLotsMaxError are two distinct fields, each with its
			// own get and set pair.
			pushValue(l,self.DialogLotsMaxOverError);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DialogLotsMaxOverError(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;checkType(l,2,out v);
			// Assigning DialogLotsMaxOverError does not change DialogLotsMaxError.
			self.DialogLotsMaxOverError=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DialogLotsMaxError(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Getter for DialogLotsMaxError.
			pushValue(l,self.DialogLotsMaxError);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DialogLotsMaxError(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;checkType(l,2,out v);
			// Setter for DialogLotsMaxError, following the same GameObject setter pattern.
			self.DialogLotsMaxError=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DialogFairy(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Getter for DialogFairy; the matching UILabel is reached separately through
			// get_labelFairy.
			pushValue(l,self.DialogFairy);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DialogFairy(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;checkType(l,2,out v);
			// Only the dialog object is replaced; labelFairy keeps its own reference.
			self.DialogFairy=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DialogHouseGrow(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Getter for DialogHouseGrow; labelHouseGrow is read through its own accessor further
			// down.
			pushValue(l,self.DialogHouseGrow);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DialogHouseGrow(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;checkType(l,2,out v);
			// Setter for DialogHouseGrow; slot 2 is read as a GameObject.
			self.DialogHouseGrow=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DialogItemOver(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Getter for DialogItemOver.
			pushValue(l,self.DialogItemOver);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DialogItemOver(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;checkType(l,2,out v);
			// Setter for DialogItemOver, with the same argument layout as the other dialog
			// setters.
			self.DialogItemOver=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelHouseGrow(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// From here most fields are UILabel components, so the pushed value is the label
			// itself, not its text.
			pushValue(l,self.labelHouseGrow);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelHouseGrow(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Slot 2 is read as a UILabel; a plain string from Lua is not turned into label text
			// by this assignment.
			UILabel v;checkType(l,2,out v);
			self.labelHouseGrow=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelFairy(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Getter for labelFairy, which pushes the UILabel reference.
			pushValue(l,self.labelFairy);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelFairy(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UILabel v;checkType(l,2,out v);
			// Setter for labelFairy; slot 2 is read as a UILabel.
			self.labelFairy=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_optionInviteLabel(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Getter for optionInviteLabel.
			pushValue(l,self.optionInviteLabel);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_optionInviteLabel(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UILabel v;checkType(l,2,out v);
			// Setter for optionInviteLabel; it swaps the label reference and does not set its
			// text.
			self.optionInviteLabel=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_optionUserNoLabel(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Getter for optionUserNoLabel.
			pushValue(l,self.optionUserNoLabel);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_optionUserNoLabel(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UILabel v;checkType(l,2,out v);
			// Setter for optionUserNoLabel; it changes which label is referenced, not what that
			// label displays.
			self.optionUserNoLabel=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_touchEffectCircle(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Getter for touchEffectCircle; the GameObject pattern resumes here.
			pushValue(l,self.touchEffectCircle);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_touchEffectCircle(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;checkType(l,2,out v);
			// Setter for touchEffectCircle; slot 2 is read as a GameObject.
			self.touchEffectCircle=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__effectRoot(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Getter for _effectRoot, named get_ plus the field name as it stands.
			pushValue(l,self._effectRoot);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__effectRoot(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;checkType(l,2,out v);
			// Setter for _effectRoot. Replacing it does not move any objects already placed under
			// the old root.
			self._effectRoot=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_touchEffectParticleKira(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Pushes a ParticleSystem component rather than a GameObject.
			pushValue(l,self.touchEffectParticleKira);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_touchEffectParticleKira(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Slot 2 is read as a ParticleSystem. Storing the reference does not play, stop or
			// clear either the old or the new system.
			UnityEngine.ParticleSystem v;checkType(l,2,out v);
			self.touchEffectParticleKira=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_particleAppear(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Getter for particleAppear, which pushes the ParticleSystem reference.
			pushValue(l,self.particleAppear);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_particleAppear(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.ParticleSystem v;checkType(l,2,out v);
			// Setter for particleAppear; as with touchEffectParticleKira, only the field changes.
			self.particleAppear=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_goldNumber(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// goldNumber is a UILabel, so the script receives the label object, not a numeric
			// amount.
			pushValue(l,self.goldNumber);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_goldNumber(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UILabel v;checkType(l,2,out v);
			// Slot 2 is read as a UILabel. Passing a Lua number does not set a gold amount; it
			// only changes which label the field refers to.
			self.goldNumber=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_highGoldNumber(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Getter for highGoldNumber; like goldNumber, this is a label, not a count.
			pushValue(l,self.highGoldNumber);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_highGoldNumber(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UILabel v;checkType(l,2,out v);
			// Setter for highGoldNumber; slot 2 is read as a UILabel.
			self.highGoldNumber=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_emeraldNumber(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Getter for emeraldNumber, which pushes the UILabel reference.
			pushValue(l,self.emeraldNumber);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_emeraldNumber(IntPtr l) {
		int result=0;
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UILabel v;checkType(l,2,out v);
			// The last setter follows the same pattern: read slot 1 as HomeManager, read slot 2 as
			// UILabel, assign, and return 0 because nothing is pushed.
			self.emeraldNumber=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return result;
		}
	}
}
