public partial class Lua_GameManager : SLua.LuaObject
{
	/// <summary>
	/// Lua-callable setter for MC_WIDTH. The attribute marks this static method as a native
	/// callback, so it can be handed to the Lua runtime as a C function pointer; ahead-of-time
	/// compiled builds need this for reverse P/Invoke. The int it returns follows the Lua C
	/// function rule: it is the number of values left on the Lua stack for the caller, and here
	/// that is none.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_MC_WIDTH(System.IntPtr l)
	{
		// Holds the count reported back to Lua. Both the success path and the exception path set
		// it, so every route out of the method assigns it.
		int result;
		// Any exception from reading the arguments or assigning the field is caught below. No
		// managed exception then unwinds through the native Lua frames that called this method.
		try
		{
			// When Lua runs obj.MC_WIDTH = v, stack slot 1 holds the receiver. If that object is
			// not a GameManager, the cast throws InvalidCastException and control moves to the
			// catch.
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			// Lua numbers are doubles. Storing the value into a float narrows it, so digits beyond
			// float precision are lost.
			float mc_WIDTH;
			// Slot 2 holds the assigned value. It is read only after the receiver has been
			// resolved.
			SLua.LuaObject.checkType(l, 2, out mc_WIDTH);
			// The field is written last. If reading the receiver or the value fails, the
			// GameManager keeps its previous width.
			gameManager.MC_WIDTH = mc_WIDTH;
			// Zero results, because a Lua assignment expects nothing back.
			result = 0;
		}
		catch (System.Exception e)
		{
			// The full exception text, stack trace included, becomes the message of a Lua error
			// raised in the calling script. The script therefore sees where the managed failure
			// came from.
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			// Nothing is pushed on the failure path either, so the count stays zero.
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for MC_HEIGHT. It resolves the GameManager from slot 1 and pushes the current float,
	/// which reaches the script as a Lua number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_MC_HEIGHT(System.IntPtr l)
	{
		int result;
		try
		{
			// A getter needs only the receiver and reads no further argument.
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.MC_HEIGHT);
			// One result, which is the value pushed on the line above.
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			// On failure nothing was pushed, so the reported count is zero.
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for MC_HEIGHT, with the same order of steps as set_MC_WIDTH: receiver from slot 1,
	/// float from slot 2, then the write.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_MC_HEIGHT(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			float mc_HEIGHT;
			// The value is narrowed from a Lua double to float, as for the width.
			SLua.LuaObject.checkType(l, 2, out mc_HEIGHT);
			gameManager.MC_HEIGHT = mc_HEIGHT;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for m_effectCreator. It pushes whatever GameEffectCreator reference the receiver
	/// currently holds.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_m_effectCreator(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.m_effectCreator);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for m_effectCreator. It reads a GameEffectCreator from slot 2 and stores it on the
	/// receiver.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_m_effectCreator(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			GameEffectCreator m_effectCreator;
			// Fields of managed object types use the generic checkType overload, which matches the
			// Lua value against the given type. The numeric and boolean fields in this class use
			// the non-generic overloads.
			SLua.LuaObject.checkType<GameEffectCreator>(l, 2, out m_effectCreator);
			gameManager.m_effectCreator = m_effectCreator;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for dialogActiveSKill. The spelling of the name is kept as it is, because the field
	/// on GameManager is spelled that way.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_dialogActiveSKill(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.dialogActiveSKill);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for dialogActiveSKill. It stores a UnityEngine.GameObject taken from slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_dialogActiveSKill(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject dialogActiveSKill;
			// The read is typed as UnityEngine.GameObject. A component or other object from Lua is
			// not read as this field's type.
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out dialogActiveSKill);
			gameManager.dialogActiveSKill = dialogActiveSKill;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for labelRestTurn. It pushes the UILabel held by the receiver.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_labelRestTurn(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.labelRestTurn);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for labelRestTurn. The value in slot 2 is read as a UILabel, not as a GameObject.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_labelRestTurn(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			UILabel labelRestTurn;
			SLua.LuaObject.checkType<UILabel>(l, 2, out labelRestTurn);
			gameManager.labelRestTurn = labelRestTurn;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for gearRestTurn. It pushes the GameObject reference stored on the receiver.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_gearRestTurn(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.gearRestTurn);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for gearRestTurn. It follows the same pattern as the other GameObject setters here:
	/// resolve the receiver, read slot 2, then assign.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_gearRestTurn(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject gearRestTurn;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out gearRestTurn);
			gameManager.gearRestTurn = gearRestTurn;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for medalManager. It exposes the receiver's FangMedalManager reference to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_medalManager(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.medalManager);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for medalManager. It replaces the receiver's FangMedalManager with the object passed
	/// from Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_medalManager(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			FangMedalManager medalManager;
			SLua.LuaObject.checkType<FangMedalManager>(l, 2, out medalManager);
			gameManager.medalManager = medalManager;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for changeScene. It pushes the ChangeSceneSS object held by the receiver.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_changeScene(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.changeScene);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for changeScene. It reads a ChangeSceneSS from slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_changeScene(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			ChangeSceneSS changeScene;
			SLua.LuaObject.checkType<ChangeSceneSS>(l, 2, out changeScene);
			gameManager.changeScene = changeScene;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for progressNumber. The int is pushed to Lua as a number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_progressNumber(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.progressNumber);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for progressNumber. It reads an int from slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_progressNumber(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			int progressNumber;
			// The non-generic int overload of checkType reads the Lua number as an int before it
			// is stored.
			SLua.LuaObject.checkType(l, 2, out progressNumber);
			gameManager.progressNumber = progressNumber;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for IsHelHeim. The bool arrives in Lua as a boolean.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsHelHeim(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.IsHelHeim);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for IsHelHeim. It reads a bool from slot 2 and stores it on the receiver.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_IsHelHeim(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			bool isHelHeim;
			SLua.LuaObject.checkType(l, 2, out isHelHeim);
			gameManager.IsHelHeim = isHelHeim;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for IsLobi. It pushes the receiver's bool flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsLobi(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.IsLobi);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for IsLobi. It reads the bool in slot 2 and writes it after the receiver has been
	/// resolved.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_IsLobi(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			bool isLobi;
			SLua.LuaObject.checkType(l, 2, out isLobi);
			gameManager.IsLobi = isLobi;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for IsUnity. It pushes the receiver's bool flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsUnity(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.IsUnity);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for IsUnity. It reads a bool from slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_IsUnity(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			bool isUnity;
			SLua.LuaObject.checkType(l, 2, out isUnity);
			gameManager.IsUnity = isUnity;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for objLobiRec. It pushes the GameObject reference held by the receiver.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_objLobiRec(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.objLobiRec);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for objLobiRec. It stores a GameObject read from slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_objLobiRec(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject objLobiRec;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out objLobiRec);
			gameManager.objLobiRec = objLobiRec;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for buttonLogView. The field is typed as GameObject, not as a button component, so
	/// Lua receives the GameObject.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_buttonLogView(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.buttonLogView);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for buttonLogView. It expects a GameObject in slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_buttonLogView(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject buttonLogView;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out buttonLogView);
			gameManager.buttonLogView = buttonLogView;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for footonButton. It pushes a GameObject reference.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_footonButton(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.footonButton);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for footonButton. This is a separate field from buttonFootOn further down; each has
	/// its own getter and setter.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_footonButton(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject footonButton;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out footonButton);
			gameManager.footonButton = footonButton;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for waitFromLuaCoroutine. It pushes the receiver's bool.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_waitFromLuaCoroutine(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.waitFromLuaCoroutine);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for waitFromLuaCoroutine. It reads a bool from slot 2. Only the field is written, and
	/// no other GameManager member is called here.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_waitFromLuaCoroutine(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			bool waitFromLuaCoroutine;
			SLua.LuaObject.checkType(l, 2, out waitFromLuaCoroutine);
			gameManager.waitFromLuaCoroutine = waitFromLuaCoroutine;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for IsRunMainLoopFlag. It pushes the receiver's bool.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsRunMainLoopFlag(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.IsRunMainLoopFlag);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for IsRunMainLoopFlag. It stores the bool from slot 2 on the receiver.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_IsRunMainLoopFlag(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			bool isRunMainLoopFlag;
			SLua.LuaObject.checkType(l, 2, out isRunMainLoopFlag);
			gameManager.IsRunMainLoopFlag = isRunMainLoopFlag;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for IsAutoPlayFlag. It pushes the receiver's bool.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsAutoPlayFlag(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.IsAutoPlayFlag);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for IsAutoPlayFlag. It assigns the flag directly. autoPlayMode and the auto-play
	/// objects below are left unchanged.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_IsAutoPlayFlag(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			bool isAutoPlayFlag;
			SLua.LuaObject.checkType(l, 2, out isAutoPlayFlag);
			gameManager.IsAutoPlayFlag = isAutoPlayFlag;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for autoPlayMode. The int is pushed as a Lua number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_autoPlayMode(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.autoPlayMode);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for autoPlayMode. It reads an int from slot 2. No range check is done here, so any
	/// int read is stored.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_autoPlayMode(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			int autoPlayMode;
			SLua.LuaObject.checkType(l, 2, out autoPlayMode);
			gameManager.autoPlayMode = autoPlayMode;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for objAutoPlayDisp. It pushes a GameObject reference.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_objAutoPlayDisp(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.objAutoPlayDisp);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for objAutoPlayDisp. It reads a GameObject from slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_objAutoPlayDisp(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject objAutoPlayDisp;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out objAutoPlayDisp);
			gameManager.objAutoPlayDisp = objAutoPlayDisp;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for objAutoPlayFilter. It pushes a GameObject reference.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_objAutoPlayFilter(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.objAutoPlayFilter);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for objAutoPlayFilter. It reads a GameObject from slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_objAutoPlayFilter(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject objAutoPlayFilter;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out objAutoPlayFilter);
			gameManager.objAutoPlayFilter = objAutoPlayFilter;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for buttonAuto. Unlike most fields here, this one holds a UIButton component.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_buttonAuto(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.buttonAuto);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for buttonAuto. The generic read checks for UIButton, so it takes a different type
	/// than the GameObject button fields.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_buttonAuto(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			UIButton buttonAuto;
			SLua.LuaObject.checkType<UIButton>(l, 2, out buttonAuto);
			gameManager.buttonAuto = buttonAuto;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for buttonFairyGuide. It pushes a GameObject reference.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_buttonFairyGuide(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.buttonFairyGuide);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for buttonFairyGuide. It reads a GameObject from slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_buttonFairyGuide(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject buttonFairyGuide;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out buttonFairyGuide);
			gameManager.buttonFairyGuide = buttonFairyGuide;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for buttonFootOn. It pushes a GameObject reference.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_buttonFootOn(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.buttonFootOn);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for buttonFootOn. It reads a GameObject from slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_buttonFootOn(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject buttonFootOn;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out buttonFootOn);
			gameManager.buttonFootOn = buttonFootOn;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for errorMessageObject. It pushes a GameObject reference.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_errorMessageObject(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.errorMessageObject);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for errorMessageObject. It stores the GameObject from slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_errorMessageObject(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject errorMessageObject;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out errorMessageObject);
			gameManager.errorMessageObject = errorMessageObject;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for debug_enemyAssetCounterData_assetCount. The int is pushed as a Lua number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_debug_enemyAssetCounterData_assetCount(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.debug_enemyAssetCounterData_assetCount);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for debug_enemyAssetCounterData_assetCount. It reads an int from slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_debug_enemyAssetCounterData_assetCount(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			int debug_enemyAssetCounterData_assetCount;
			SLua.LuaObject.checkType(l, 2, out debug_enemyAssetCounterData_assetCount);
			gameManager.debug_enemyAssetCounterData_assetCount = debug_enemyAssetCounterData_assetCount;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for debug_enemyAssetCounterData_enemyList. This is the only string field in the
	/// class, and it reaches Lua as a Lua string.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_debug_enemyAssetCounterData_enemyList(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.debug_enemyAssetCounterData_enemyList);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for debug_enemyAssetCounterData_enemyList. It reads a string from slot 2 using the
	/// non-generic string overload.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_debug_enemyAssetCounterData_enemyList(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			string debug_enemyAssetCounterData_enemyList;
			SLua.LuaObject.checkType(l, 2, out debug_enemyAssetCounterData_enemyList);
			gameManager.debug_enemyAssetCounterData_enemyList = debug_enemyAssetCounterData_enemyList;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for IsPVPReady. It pushes the receiver's bool.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsPVPReady(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.IsPVPReady);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for IsPVPReady. It reads a bool from slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_IsPVPReady(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			bool isPVPReady;
			SLua.LuaObject.checkType(l, 2, out isPVPReady);
			gameManager.IsPVPReady = isPVPReady;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for IsPVPDemoReady. This is a separate flag from IsPVPReady.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsPVPDemoReady(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.IsPVPDemoReady);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for IsPVPDemoReady. It reads a bool from slot 2. IsPVPReady is left unchanged.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_IsPVPDemoReady(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			bool isPVPDemoReady;
			SLua.LuaObject.checkType(l, 2, out isPVPDemoReady);
			gameManager.IsPVPDemoReady = isPVPDemoReady;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Getter for topUIPanel. It pushes a GameObject reference.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_topUIPanel(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, gameManager.topUIPanel);
			result = 1;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Setter for topUIPanel. It reads a GameObject from slot 2 and assigns it once the receiver
	/// has been resolved. Like every setter here, it reports zero results to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_topUIPanel(System.IntPtr l)
	{
		int result;
		try
		{
			GameManager gameManager = (GameManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject topUIPanel;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out topUIPanel);
			gameManager.topUIPanel = topUIPanel;
			result = 0;
		}
		catch (System.Exception e)
		{
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			result = 0;
		}
		return result;
	}
}
