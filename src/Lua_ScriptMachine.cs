/*
 * Exposes the ScriptMachine component to Lua scripts through SLua. Each static method here is a
 * Lua C function that reads its arguments off the Lua stack, calls the matching ScriptMachine
 * member and pushes any result back. Instance entries read the object itself at stack index 1 and
 * their real arguments from index 2, while the _s entries call static members and read from index
 * 1. Every wrapper turns a thrown .NET exception into a Lua error and returns the number of values
 * it pushed. Lua can reach the wrappers only after reg has added them to the ScriptMachine type
 * table.
 */
using System;
using LuaInterface;
using SLua;
using Newtonsoft.Json.Linq;

/// <summary>
/// LuaObject supplies the stack helpers used below (checkSelf, checkType, checkParams, matchType,
/// pushValue) and the registration calls used in reg.
/// </summary>
public class Lua_ScriptMachine : LuaObject {
	/// <summary>
	/// The attribute lets native Lua call this static method through a function pointer where code
	/// is compiled ahead of time, and every wrapper in the class carries it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StopUpdate(IntPtr l) {
		try {
			// checkSelf takes the receiver from index 1, so a script must call with a colon
			// (obj:StopUpdate()); a dot call leaves no receiver in that slot.
			ScriptMachine self = (ScriptMachine)checkSelf(l);
			// Returning 0 tells Lua the call pushed no results.
			self.StopUpdate();
			return 0;
		}
		catch (Exception e) {
			// e.ToString() carries the exception type, message and .NET stack trace into the Lua
			// error text; the return that follows satisfies the int signature.
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int LoadFile(IntPtr l) {
		try {
			ScriptMachine self = (ScriptMachine)checkSelf(l);
			string fileName;
			// Argument 2 is the first real argument because index 1 holds the instance; the bool
			// at index 3 is forwarded to LoadFile unchanged.
			checkType(l, 2, out fileName);
			bool flag;
			checkType(l, 3, out flag);
			self.LoadFile(fileName, flag);
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DoExecute(IntPtr l) {
		try {
			ScriptMachine self = (ScriptMachine)checkSelf(l);
			string first;
			// The two strings come from indexes 2 and 3 and are passed to DoExecute in that order.
			checkType(l, 2, out first);
			string second;
			checkType(l, 3, out second);
			self.DoExecute(first, second);
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int HasFunction(IntPtr l) {
		try {
			ScriptMachine self = (ScriptMachine)checkSelf(l);
			string name;
			checkType(l, 2, out name);
			bool ret = self.HasFunction(name);
			// Returning 1 tells Lua that exactly one value, the bool just pushed, is the call's
			// result.
			pushValue(l, ret);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ExecuteSafe(IntPtr l) {
		try {
			ScriptMachine self = (ScriptMachine)checkSelf(l);
			string name;
			checkType(l, 2, out name);
			object[] args;
			// checkParams gathers every argument from index 3 onward into one array, so arguments
			// are passed inline: machine:ExecuteSafe("f", 1, "a") gives name "f" and an args array
			// holding 1 and "a".
			checkParams(l, 3, out args);
			object ret = self.ExecuteSafe(name, args);
			pushValue(l, ret);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Execute(IntPtr l) {
		try {
			// The overload is chosen by stack size alone, with the instance counted: 2 means a
			// name only, 3 means a name plus one more value.
			int argc = LuaDLL.lua_gettop(l);
			if (argc == 2) {
				ScriptMachine self = (ScriptMachine)checkSelf(l);
				string name;
				checkType(l, 2, out name);
				object ret = self.Execute(name);
				pushValue(l, ret);
				return 1;
			}
			else if (argc == 3) {
				// With exactly three slots, checkParams sees only the value at index 3; a call
				// with more extra arguments matches neither branch and reaches the error below.
				ScriptMachine self = (ScriptMachine)checkSelf(l);
				string name;
				checkType(l, 2, out name);
				object[] args;
				checkParams(l, 3, out args);
				object ret = self.Execute(name, args);
				pushValue(l, ret);
				return 1;
			}
			// Reached when the stack is neither 2 nor 3 deep, for example obj:Execute() with just
			// the receiver, which gives 1.
			LuaDLL.luaL_error(l, "No matched override function to call");
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ExecuteInCoroutine(IntPtr l) {
		try {
			ScriptMachine self = (ScriptMachine)checkSelf(l);
			LuaFunction func;
			checkType(l, 2, out func);
			object[] args;
			// Unlike ExecuteSafe, args is read with checkType from the single value at index 3, so
			// the script passes the arguments as one array-like value rather than inline.
			checkType(l, 3, out args);
			Action callback;
			// checkDelegate turns the Lua function at index 4 into an Action that ScriptMachine
			// can invoke as its callback.
			LuaDelegation.checkDelegate(l, 4, out callback);
			System.Collections.IEnumerator ret = self.ExecuteInCoroutine(func, args, callback);
			// The enumerator is handed back to Lua as a value; nothing in this wrapper iterates or
			// starts it.
			pushValue(l, ret);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ExecuteThread(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// Two overloads share the same shape and are told apart by the type at index 2: a
			// string name in this branch and a LuaFunction in the next, each checked along with
			// the array and callback after it.
			if (matchType(l, argc, 2, typeof(string), typeof(object[]), typeof(Action))) {
				ScriptMachine self = (ScriptMachine)checkSelf(l);
				string name;
				checkType(l, 2, out name);
				object[] args;
				checkType(l, 3, out args);
				Action callback;
				LuaDelegation.checkDelegate(l, 4, out callback);
				self.ExecuteThread(name, args, callback);
				return 0;
			}
			else if (matchType(l, argc, 2, typeof(LuaFunction), typeof(object[]), typeof(Action))) {
				// This branch reads the same slots as the one above, except that index 2 is taken
				// as a LuaFunction and handed to the ExecuteThread overload that accepts one.
				ScriptMachine self = (ScriptMachine)checkSelf(l);
				LuaFunction func;
				checkType(l, 2, out func);
				object[] args;
				checkType(l, 3, out args);
				Action callback;
				LuaDelegation.checkDelegate(l, 4, out callback);
				self.ExecuteThread(func, args, callback);
				return 0;
			}
			// Reached when neither type pattern matches, for example when index 2 holds a number.
			LuaDLL.luaL_error(l, "No matched override function to call");
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ExecuteThreadWithString(IntPtr l) {
		try {
			ScriptMachine self = (ScriptMachine)checkSelf(l);
			string code;
			checkType(l, 2, out code);
			Action callback;
			// Here the callback sits at index 3, directly after the code string, not at index 4 as
			// in ExecuteThread.
			LuaDelegation.checkDelegate(l, 3, out callback);
			self.ExecuteThreadWithString(code, callback);
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetInstance_s(IntPtr l) {
		try {
			// Static entry: no receiver is read, so Lua calls it as ScriptMachine.GetInstance()
			// and gets the instance back as the single result.
			ScriptMachine ret = ScriptMachine.GetInstance();
			pushValue(l, ret);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ConvertObservableUnitToObject_s(IntPtr l) {
		try {
			UniRx.IObservable<UniRx.Unit> source;
			// Static wrappers have no receiver slot, so the source observable is argument 1; the
			// converted IObservable<object> is pushed back as the result.
			checkType(l, 1, out source);
			UniRx.IObservable<object> ret = ScriptMachine.ConvertObservableUnitToObject(source);
			pushValue(l, ret);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int JsonSelect_s(IntPtr l) {
		try {
			JToken token;
			// token must arrive as a JToken object; path is forwarded to ScriptMachine.JsonSelect
			// as it stands, and whatever object that returns is pushed back.
			checkType(l, 1, out token);
			string path;
			checkType(l, 2, out path);
			object ret = ScriptMachine.JsonSelect(token, path);
			pushValue(l, ret);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int JsonFromString_s(IntPtr l) {
		try {
			string json;
			checkType(l, 1, out json);
			object ret = ScriptMachine.JsonFromString(json);
			pushValue(l, ret);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ExecuteThreadFromLua_s(IntPtr l) {
		try {
			string name;
			// The name is the only argument, and nothing is pushed back.
			checkType(l, 1, out name);
			ScriptMachine.ExecuteThreadFromLua(name);
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ExecuteThreadWithFunctionName_s(IntPtr l) {
		try {
			string name;
			checkType(l, 1, out name);
			object[] args;
			// As in ExecuteSafe, checkParams collects everything from index 2 on, so
			// ExecuteThreadWithFunctionName("f", a, b) hands over an array holding a and b.
			checkParams(l, 2, out args);
			UniRx.IObservable<object> ret = ScriptMachine.ExecuteThreadWithFunctionName(name, args);
			pushValue(l, ret);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ExecuteThreadWithFunction_s(IntPtr l) {
		try {
			LuaFunction func;
			checkType(l, 1, out func);
			object[] args;
			// Same inline-argument layout as the name-based variant above, with a LuaFunction at
			// index 1 in place of the name.
			checkParams(l, 2, out args);
			UniRx.IObservable<object> ret = ScriptMachine.ExecuteThreadWithFunction(func, args);
			pushValue(l, ret);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ExecuteThreadWithFuncionFromLua_s(IntPtr l) {
		try {
			LuaFunction func;
			checkType(l, 1, out func);
			ScriptMachine.ExecuteThreadWithFuncionFromLua(func);
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int WaitForSecondL_s(IntPtr l) {
		try {
			float seconds;
			checkType(l, 1, out seconds);
			// seconds is read from index 1 as a float, and the observable returned by
			// WaitForSecondL is pushed back to the caller.
			UniRx.IObservable<object> ret = ScriptMachine.WaitForSecondL(seconds);
			pushValue(l, ret);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsVersionReady_s(IntPtr l) {
		try {
			string version;
			checkType(l, 1, out version);
			// The version string is forwarded as it stands, and Lua receives the bool result.
			bool ret = ScriptMachine.IsVersionReady(version);
			pushValue(l, ret);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Require_s(IntPtr l) {
		try {
			string name;
			checkType(l, 1, out name);
			ScriptMachine.Require(name);
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int RequireIfExist_s(IntPtr l) {
		try {
			string name;
			checkType(l, 1, out name);
			ScriptMachine.RequireIfExist(name);
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetSceneType_s(IntPtr l) {
		try {
			string ret = ScriptMachine.GetSceneType();
			pushValue(l, ret);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetOs_s(IntPtr l) {
		try {
			string ret = ScriptMachine.GetOs();
			pushValue(l, ret);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetNow_s(IntPtr l) {
		try {
			float ret = ScriptMachine.GetNow();
			pushValue(l, ret);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Puts_s(IntPtr l) {
		try {
			object value;
			// The value is read as a plain object, so no particular Lua type is required.
			checkType(l, 1, out value);
			ScriptMachine.Puts(value);
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int LockScreen_s(IntPtr l) {
		try {
			ScriptMachine.LockScreen();
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UnlockScreen_s(IntPtr l) {
		try {
			ScriptMachine.UnlockScreen();
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MessageInGameScene_s(IntPtr l) {
		try {
			string[] messages;
			// The Lua value at index 1 is converted to string[] before the call.
			checkType(l, 1, out messages);
			ScriptMachine.MessageInGameScene(messages);
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MessageInGameSceneWithOptions_s(IntPtr l) {
		try {
			bool option;
			checkType(l, 1, out option);
			string[] messages;
			// The bool is read at index 1 and the string list at index 2, matching the order of
			// MessageInGameSceneWithOptions' parameters.
			checkType(l, 2, out messages);
			ScriptMachine.MessageInGameSceneWithOptions(option, messages);
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MessageInHomeScene_s(IntPtr l) {
		try {
			string[] messages;
			checkType(l, 1, out messages);
			ScriptMachine.MessageInHomeScene(messages);
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MessageFinishedInHomeScene_s(IntPtr l) {
		try {
			// Takes no arguments and pushes the bool that MessageFinishedInHomeScene returns.
			bool ret = ScriptMachine.MessageFinishedInHomeScene();
			pushValue(l, ret);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MessageInTestScene_s(IntPtr l) {
		try {
			string[] messages;
			checkType(l, 1, out messages);
			ScriptMachine.MessageInTestScene(messages);
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MapBGRefresh_s(IntPtr l) {
		try {
			ScriptMachine.MapBGRefresh();
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DoCommand_s(IntPtr l) {
		try {
			LuaFunction func;
			checkType(l, 1, out func);
			// The Lua function at index 1 is passed to ScriptMachine.DoCommand as a LuaFunction
			// reference.
			ScriptMachine.DoCommand(func);
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Run_s(IntPtr l) {
		try {
			LuaFunction func;
			checkType(l, 1, out func);
			ScriptMachine.Run(func);
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindChild_s(IntPtr l) {
		try {
			object parent;
			// parent is read as object, so what it must be is decided inside
			// ScriptMachine.FindChild; the GameObject found is pushed back.
			checkType(l, 1, out parent);
			string name;
			checkType(l, 2, out name);
			UnityEngine.GameObject ret = ScriptMachine.FindChild(parent, name);
			pushValue(l, ret);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetActive_s(IntPtr l) {
		try {
			object target;
			// target is read as object and active as a bool, in that order.
			checkType(l, 1, out target);
			bool active;
			checkType(l, 2, out active);
			ScriptMachine.SetActive(target, active);
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SendCommand_s(IntPtr l) {
		try {
			object target;
			// The three arguments are fixed in order: target, then command name, then the argument
			// string.
			checkType(l, 1, out target);
			string command;
			checkType(l, 2, out command);
			string argument;
			checkType(l, 3, out argument);
			ScriptMachine.SendCommand(target, command, argument);
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayBGM_s(IntPtr l) {
		try {
			string name;
			checkType(l, 1, out name);
			ScriptMachine.PlayBGM(name);
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlaySE_s(IntPtr l) {
		try {
			string name;
			checkType(l, 1, out name);
			ScriptMachine.PlaySE(name);
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StopBGM_s(IntPtr l) {
		try {
			ScriptMachine.StopBGM();
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateReady_s(IntPtr l) {
		try {
			ScriptMachine.UpdateReady();
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayMovie_s(IntPtr l) {
		try {
			string name;
			checkType(l, 1, out name);
			bool flag;
			checkType(l, 2, out flag);
			// The movie name comes first and the bool second, both passed on unchanged.
			ScriptMachine.PlayMovie(name, flag);
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Rand_s(IntPtr l) {
		try {
			int max;
			checkType(l, 1, out max);
			// max is forwarded to ScriptMachine.Rand, and the int it returns is pushed back.
			int ret = ScriptMachine.Rand(max);
			pushValue(l, ret);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsScreenLock(IntPtr l) {
		try {
			// Property getter for a static member: no receiver is read, and the current flag is
			// pushed.
			pushValue(l, ScriptMachine.IsScreenLock);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsScreenLock(IntPtr l) {
		try {
			bool value;
			// The new value sits at index 2, after the table or object being assigned to at index
			// 1; this holds even for this static property.
			checkType(l, 2, out value);
			ScriptMachine.IsScreenLock = value;
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Instance(IntPtr l) {
		try {
			// Instance is read-only from Lua, because reg registers no setter for it.
			pushValue(l, ScriptMachine.Instance);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsUpdateReady(IntPtr l) {
		try {
			ScriptMachine self = (ScriptMachine)checkSelf(l);
			// IsUpdateReady is per instance, so unlike the static getters it reads the receiver
			// with checkSelf first.
			pushValue(l, self.IsUpdateReady);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_luaState(IntPtr l) {
		try {
			ScriptMachine self = (ScriptMachine)checkSelf(l);
			// The state goes through the object overload of pushValue, so it reaches Lua as
			// whatever type it holds at run time.
			object state = self.luaState;
			pushValue(l, state);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_SceneType(IntPtr l) {
		try {
			pushValue(l, ScriptMachine.SceneType);
			return 1;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_SceneType(IntPtr l) {
		try {
			string value;
			// The new SceneType value is read as a string from index 2, the same layout as
			// set_IsScreenLock.
			checkType(l, 2, out value);
			ScriptMachine.SceneType = value;
			return 0;
		}
		catch (Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Registers every wrapper above under the Lua type name ScriptMachine: getTypeTable opens the
	/// table, each addMember adds to it and createTypeMetatable finishes it, so any new member has
	/// to be added between those two calls.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l, "ScriptMachine");
		addMember(l, StopUpdate);
		addMember(l, LoadFile);
		addMember(l, DoExecute);
		addMember(l, HasFunction);
		addMember(l, ExecuteSafe);
		addMember(l, Execute);
		addMember(l, ExecuteInCoroutine);
		addMember(l, ExecuteThread);
		addMember(l, ExecuteThreadWithString);
		addMember(l, GetInstance_s);
		addMember(l, ConvertObservableUnitToObject_s);
		addMember(l, JsonSelect_s);
		addMember(l, JsonFromString_s);
		addMember(l, ExecuteThreadFromLua_s);
		addMember(l, ExecuteThreadWithFunctionName_s);
		addMember(l, ExecuteThreadWithFunction_s);
		addMember(l, ExecuteThreadWithFuncionFromLua_s);
		addMember(l, WaitForSecondL_s);
		addMember(l, IsVersionReady_s);
		addMember(l, Require_s);
		addMember(l, RequireIfExist_s);
		addMember(l, GetSceneType_s);
		addMember(l, GetOs_s);
		addMember(l, GetNow_s);
		addMember(l, Puts_s);
		addMember(l, LockScreen_s);
		addMember(l, UnlockScreen_s);
		addMember(l, MessageInGameScene_s);
		addMember(l, MessageInGameSceneWithOptions_s);
		addMember(l, MessageInHomeScene_s);
		addMember(l, MessageFinishedInHomeScene_s);
		addMember(l, MessageInTestScene_s);
		addMember(l, MapBGRefresh_s);
		addMember(l, DoCommand_s);
		addMember(l, Run_s);
		addMember(l, FindChild_s);
		addMember(l, SetActive_s);
		addMember(l, SendCommand_s);
		addMember(l, PlayBGM_s);
		addMember(l, PlaySE_s);
		addMember(l, StopBGM_s);
		addMember(l, UpdateReady_s);
		addMember(l, PlayMovie_s);
		addMember(l, Rand_s);
		// For properties, the last argument is true only for IsUpdateReady and luaState, the two
		// whose getters call checkSelf, and false for the static ones; a null setter makes the
		// property read-only.
		addMember(l, "IsScreenLock", get_IsScreenLock, set_IsScreenLock, false);
		addMember(l, "Instance", get_Instance, null, false);
		addMember(l, "IsUpdateReady", get_IsUpdateReady, null, true);
		addMember(l, "luaState", get_luaState, null, true);
		addMember(l, "SceneType", get_SceneType, set_SceneType, false);
		// ScriptMachine is bound with MonoBehaviour as its parent type, so members not listed here
		// are looked up through the MonoBehaviour binding.
		createTypeMetatable(l, null, typeof(ScriptMachine), typeof(UnityEngine.MonoBehaviour));
	}
}
