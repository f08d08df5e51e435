/*
 * Lets Lua scripts read and write GameManager fields through static native-callable functions that
 * SLua registers as property accessors. Every function takes the raw Lua state and resolves the
 * target instance with checkSelf at stack index 1. A getter pushes one field value and returns 1.
 * A setter reads the new value from index 2, assigns it and returns 0. Any exception is caught and
 * raised as a Lua error with the exception text. The functions share no state of their own; the
 * GameManager passed in from Lua is the only thing they touch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PellevoLib;
using RogueLib;
using COMMAND = RogueLib.COMMAND;

public partial class Lua_GameManager : SLua.LuaObject
{
	/// <summary>
	/// The attribute marks the method as a native-callable LuaCSFunction so the Lua runtime can
	/// invoke it directly. Lua C functions return the number of values left on the stack for the
	/// caller, which is why getters report 1 and setters report 0.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_miniMapManager(IntPtr l)
	{
		// Both the try and the catch paths assign result, so the single return at the end can
		// report it.
		int result;
		// The whole body sits in the try so that a failure in the receiver cast, the read or the
		// push never leaves the callback as a managed exception.
		try
		{
			// checkSelf reads stack index 1, the object the Lua expression was applied to. The
			// explicit cast throws InvalidCastException if that object is not a GameManager, and
			// the catch below turns this into a Lua error.
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			// The field is read at call time, so Lua sees whatever GameManager holds at that
			// moment, including null if it was never assigned.
			SLua.LuaObject.pushValue(l, gameManager.miniMapManager);
			// One pushed value means the property read yields exactly that value in Lua.
			result = 1;
		}
		catch (Exception e)
		{
			// ToString includes the exception type, message and stack trace, so the Lua error
			// carries the full C# context instead of only the message.
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			// The error path reports no return values.
			result = 0;
		}
		// Single exit point shared by the success and error paths.
		return result;
	}

	/// <summary>
	/// Setter counterpart of get_miniMapManager. In a property assignment the receiver is at index
	/// 1 and the assigned value at index 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_miniMapManager(IntPtr l)
	{
		// Setters report 0 on both paths, because a Lua assignment expects no results.
		int result;
		try
		{
			// The receiver is resolved before the argument is read, so an invalid self fails
			// before index 2 is examined.
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			// An out local is needed because checkType delivers the converted argument through an
			// out parameter.
			MiniMapManager miniMapManager;
			// If reading index 2 as MiniMapManager throws, control jumps to the catch before the
			// assignment, and the field keeps its previous value.
			SLua.LuaObject.checkType<MiniMapManager>(l, 2, out miniMapManager);
			// The field changes only after both the receiver and the argument were obtained.
			gameManager.miniMapManager = miniMapManager;
			// Nothing was pushed, so nothing is returned to Lua.
			result = 0;
		}
		catch (Exception e)
		{
			// Errors from the receiver and from the argument end up here the same way, and the
			// message text is the only way to tell them apart.
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		// Same single exit as the getters; only the count differs.
		return result;
	}

	/// <summary>
	/// Getter for a UILabel field. The same push-and-return-1 shape is used for every other getter
	/// in this class.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_labelStatus(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			// pushValue picks its overload at compile time from the field's static type, here
			// UILabel.
			SLua.LuaObject.pushValue(l, gameManager.labelStatus);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for the status label. The argument must be usable as a UILabel at index 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_labelStatus(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			UILabel uilabel;
			// The generic checkType form is used for object references such as UILabel.
			SLua.LuaObject.checkType<UILabel>(l, 2, out uilabel);
			gameManager.labelStatus = uilabel;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Accessor names are get_ or set_ followed by the field name, so the field's leading
	/// underscore gives the double underscore here.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get__dialogStair(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			// The GameObject reference is handed to Lua as it is stored, with no null check
			// beforehand.
			SLua.LuaObject.pushValue(l, gameManager._dialogStair);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for the stair dialog GameObject.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set__dialogStair(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			GameObject dialogStair;
			// The argument is read as GameObject; a failed read leaves _dialogStair unchanged.
			SLua.LuaObject.checkType<GameObject>(l, 2, out dialogStair);
			gameManager._dialogStair = dialogStair;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for the game-over dialog GameObject.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get__dialogGameOver(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager._dialogGameOver);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for the game-over dialog GameObject. It follows the same read-then-assign order as
	/// the other GameObject setters.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set__dialogGameOver(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			GameObject dialogGameOver;
			SLua.LuaObject.checkType<GameObject>(l, 2, out dialogGameOver);
			gameManager._dialogGameOver = dialogGameOver;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for _dialogPickupFang, a GameObject field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get__dialogPickupFang(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager._dialogPickupFang);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for _dialogPickupFang. The new reference replaces the old one without any cleanup of
	/// the previous object.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set__dialogPickupFang(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			GameObject dialogPickupFang;
			SLua.LuaObject.checkType<GameObject>(l, 2, out dialogPickupFang);
			gameManager._dialogPickupFang = dialogPickupFang;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for the _dialogFangList GameObject field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get__dialogFangList(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager._dialogFangList);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for _dialogFangList, read from index 2 as a GameObject.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set__dialogFangList(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			GameObject dialogFangList;
			SLua.LuaObject.checkType<GameObject>(l, 2, out dialogFangList);
			gameManager._dialogFangList = dialogFangList;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for the _dialogDespair GameObject field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get__dialogDespair(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager._dialogDespair);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for _dialogDespair; only the target field differs from the other dialog setters.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set__dialogDespair(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			GameObject dialogDespair;
			SLua.LuaObject.checkType<GameObject>(l, 2, out dialogDespair);
			gameManager._dialogDespair = dialogDespair;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for labelMaxHP, the UILabel reference itself and not any text it shows.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_labelMaxHP(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.labelMaxHP);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for labelMaxHP. It swaps which UILabel GameManager refers to; the label's content is
	/// not touched here.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_labelMaxHP(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			UILabel uilabel;
			SLua.LuaObject.checkType<UILabel>(l, 2, out uilabel);
			gameManager.labelMaxHP = uilabel;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for the labelAttack UILabel.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_labelAttack(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.labelAttack);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for the labelAttack UILabel.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_labelAttack(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			UILabel uilabel;
			SLua.LuaObject.checkType<UILabel>(l, 2, out uilabel);
			gameManager.labelAttack = uilabel;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for the labelDefense UILabel.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_labelDefense(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.labelDefense);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_labelDefense(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			UILabel uilabel;
			SLua.LuaObject.checkType<UILabel>(l, 2, out uilabel);
			gameManager.labelDefense = uilabel;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for a bool flag, which arrives in Lua as a boolean.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_isCriticalDamage(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			// The bool overload of pushValue is chosen because isCriticalDamage is a bool.
			SLua.LuaObject.pushValue(l, gameManager.isCriticalDamage);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for isCriticalDamage.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_isCriticalDamage(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			bool isCriticalDamage;
			// With no type argument, the checkType overload is chosen from the out variable's
			// type, bool here, rather than the generic form used for object fields.
			SLua.LuaObject.checkType(l, 2, out isCriticalDamage);
			gameManager.isCriticalDamage = isCriticalDamage;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for the isMove bool flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_isMove(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.isMove);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_isMove(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			bool isMove;
			// Same bool read as in set_isCriticalDamage. If it throws, isMove keeps its old value.
			SLua.LuaObject.checkType(l, 2, out isMove);
			gameManager.isMove = isMove;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for _itemManager. The field's type is ItemMenuManager, as the matching setter shows.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get__itemManager(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager._itemManager);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set__itemManager(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			ItemMenuManager itemManager;
			// The argument is read as ItemMenuManager, the field's declared type.
			SLua.LuaObject.checkType<ItemMenuManager>(l, 2, out itemManager);
			gameManager._itemManager = itemManager;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for the logBuffer reference.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_logBuffer(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.logBuffer);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_logBuffer(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			LogBuffer logBuffer;
			// The whole LogBuffer reference is replaced; its existing contents are not moved into
			// the new one.
			SLua.LuaObject.checkType<LogBuffer>(l, 2, out logBuffer);
			gameManager.logBuffer = logBuffer;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for a list field of command data.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_viewCommandList(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			// The List object itself is pushed as one value, not its elements one by one.
			SLua.LuaObject.pushValue(l, gameManager.viewCommandList);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for viewCommandList.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_viewCommandList(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			List<COMMAND.DATA> viewCommandList;
			// The COMMAND alias in the usings fixes COMMAND.DATA to RogueLib's type. Assigning
			// replaces the list reference and does not merge into the old list.
			SLua.LuaObject.checkType<List<COMMAND.DATA>>(l, 2, out viewCommandList);
			gameManager.viewCommandList = viewCommandList;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for the isNeedLoadData flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_isNeedLoadData(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.isNeedLoadData);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_isNeedLoadData(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			bool isNeedLoadData;
			// Bool read from index 2; the flag is changed only if the read succeeds.
			SLua.LuaObject.checkType(l, 2, out isNeedLoadData);
			gameManager.isNeedLoadData = isNeedLoadData;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for the mainTimerLabel UILabel.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_mainTimerLabel(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.mainTimerLabel);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_mainTimerLabel(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			UILabel uilabel;
			// UILabel read for mainTimerLabel; a failed read leaves the current label in place.
			SLua.LuaObject.checkType<UILabel>(l, 2, out uilabel);
			gameManager.mainTimerLabel = uilabel;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for the labelArrow UILabel.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_labelArrow(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.labelArrow);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_labelArrow(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			UILabel uilabel;
			// UILabel read for labelArrow from index 2.
			SLua.LuaObject.checkType<UILabel>(l, 2, out uilabel);
			gameManager.labelArrow = uilabel;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for the labelItem UILabel. The matching setter follows the same UILabel pattern.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_labelItem(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.labelItem);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_labelItem(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			UILabel uilabel;
			SLua.LuaObject.checkType<UILabel>(l, 2, out uilabel);
			gameManager.labelItem = uilabel;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for an int field, which reaches Lua as a number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_dungeonNo(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			// The int overload of pushValue is chosen from dungeonNo's static type.
			SLua.LuaObject.pushValue(l, gameManager.dungeonNo);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for dungeonNo.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_dungeonNo(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			int dungeonNo;
			// The int overload of checkType fills the local. No range check is made here, so zero
			// or negative values are stored as given.
			SLua.LuaObject.checkType(l, 2, out dungeonNo);
			gameManager.dungeonNo = dungeonNo;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for the stageNo int field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_stageNo(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.stageNo);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_stageNo(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			int stageNo;
			// stageNo is read as an int with no bounds check; whatever the overload yields is
			// assigned.
			SLua.LuaObject.checkType(l, 2, out stageNo);
			gameManager.stageNo = stageNo;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for the currentDungeonId int field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_currentDungeonId(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.currentDungeonId);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_currentDungeonId(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			int currentDungeonId;
			// currentDungeonId is read as an int and stored unchecked, independent of dungeonNo
			// and stageNo; no setter here keeps the three consistent.
			SLua.LuaObject.checkType(l, 2, out currentDungeonId);
			gameManager.currentDungeonId = currentDungeonId;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for the _markerPrefab GameObject field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get__markerPrefab(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager._markerPrefab);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set__markerPrefab(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			GameObject markerPrefab;
			// Replaces the marker prefab reference with the GameObject from index 2.
			SLua.LuaObject.checkType<GameObject>(l, 2, out markerPrefab);
			gameManager._markerPrefab = markerPrefab;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for _goldNumber, which is declared as a GameObject, not a number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get__goldNumber(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager._goldNumber);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set__goldNumber(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			// Because the field is a GameObject, index 2 is read as a GameObject; a plain Lua
			// number there would not fit this type.
			GameObject goldNumber;
			SLua.LuaObject.checkType<GameObject>(l, 2, out goldNumber);
			gameManager._goldNumber = goldNumber;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for the _hpGaugeController reference.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get__hpGaugeController(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager._hpGaugeController);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set__hpGaugeController(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			// HPGaugeController read from index 2 for the main gauge field.
			HPGaugeController hpGaugeController;
			SLua.LuaObject.checkType<HPGaugeController>(l, 2, out hpGaugeController);
			gameManager._hpGaugeController = hpGaugeController;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for _bosshpGaugeController, which has the same type as _hpGaugeController.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get__bosshpGaugeController(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager._bosshpGaugeController);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set__bosshpGaugeController(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			// Same type as the other gauge setter; assigning here does not affect
			// _hpGaugeController.
			HPGaugeController bosshpGaugeController;
			SLua.LuaObject.checkType<HPGaugeController>(l, 2, out bosshpGaugeController);
			gameManager._bosshpGaugeController = bosshpGaugeController;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for panelGame, a ShakePanel reference.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_panelGame(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.panelGame);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_panelGame(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			// The argument must be a ShakePanel to be stored in panelGame.
			ShakePanel panelGame;
			SLua.LuaObject.checkType<ShakePanel>(l, 2, out panelGame);
			gameManager.panelGame = panelGame;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for the loadingBackWhite GameObject field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_loadingBackWhite(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.loadingBackWhite);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_loadingBackWhite(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			GameObject loadingBackWhite;
			// GameObject read for loadingBackWhite; it replaces the stored reference only on
			// success.
			SLua.LuaObject.checkType<GameObject>(l, 2, out loadingBackWhite);
			gameManager.loadingBackWhite = loadingBackWhite;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for the isDemo bool flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_isDemo(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.isDemo);
			result = 1;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_isDemo(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			bool isDemo;
			// Bool read for isDemo through the non-generic checkType overload.
			SLua.LuaObject.checkType(l, 2, out isDemo);
			gameManager.isDemo = isDemo;
			result = 0;
		}
		catch (Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Getter for MC_WIDTH. Only a getter is defined for it in this class.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_MC_WIDTH(IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			// The pushValue overload is resolved at compile time from MC_WIDTH's static type.
			SLua.LuaObject.pushValue(l, gameManager.MC_WIDTH);
			result = 1;
		}
		catch (Exception e)
		{
			// As in every accessor here, the exception text is passed to luaL_error so the failure
			// shows up on the Lua side.
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		// Reports 1 after a successful push and 0 after an error.
		return result;
	}
}
