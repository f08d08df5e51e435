/*
 * Exposes the game's UserData object to Lua scripts through SLua. Each static function here reads
 * its arguments off the Lua stack, calls the UserData member of the same name and pushes any
 * result back. Stack index 1 holds the UserData instance the script called on, and the arguments
 * start at index 2. The int each function returns tells Lua how many values it left on the stack,
 * and any exception becomes a Lua error carrying the exception text. Scripts can use none of this
 * until reg runs against a Lua state: reg builds the "UserData" type table, attaches every
 * function and property accessor, and creates the metatable with the singleton base type as
 * parent.
 */
using System;
using SLua;
using System.Collections.Generic;
using LuaInterface;

/// <summary>
/// Holds no state of its own. Every member is static and takes only the Lua state pointer, so each
/// can be handed to native Lua as a C function. The stack helpers (checkSelf, checkType, matchType,
/// pushValue, addMember) come from LuaObject.
/// </summary>
public class Lua_UserData : LuaObject
{
	/// <summary>
	/// The attribute marks the method as a callback from native code, which ahead-of-time compiled
	/// Mono and IL2CPP builds need before a static C# method can be passed to Lua as a
	/// lua_CFunction. Every wrapper below carries it for the same reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Clear(IntPtr l)
	{
		// Every wrapper puts its whole body in a try, so no C# exception can escape through the
		// native Lua frames. The catch turns the failure into a Lua error instead.
		try
		{
			// checkSelf takes the object at stack index 1, which a script passes by calling with
			// colon syntax. If that value is not a UserData, the cast throws, and the catch below
			// reports it to Lua.
			UserData self = (UserData)checkSelf(l);
			self.Clear( );
			// Returning 0 tells Lua that this call left no result values, which matches Clear's
			// void return.
			return 0;
		}
		catch (Exception e)
		{
			// luaL_error raises a Lua error in the calling script with the full exception text,
			// stack trace included. In standard Lua it does not return normally, so the following
			// return 0 only satisfies the C# compiler.
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Same shape as Clear, except that a string argument is read and one result is returned.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsServerAfter(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			System.String a1;
			// Argument 2 is read as a string. If the Lua value cannot be read as a string, the
			// failure goes to the catch and surfaces as a Lua error, not a silent default.
			checkType(l,2,out a1);
			var ret = self.IsServerAfter(a1);
			// The result goes back as a single Lua value, and the return of 1 below tells Lua to
			// take exactly that one value from the top of the stack.
			pushValue(l, ret);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Hands a JSON token from Lua to UserData.Init. The script must already hold a JToken object,
	/// because a plain Lua table is a different value and does not match the generic check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Init(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			Newtonsoft.Json.Linq.JToken a1;
			// The generic checkType overload is used for reference types, here JToken, while the
			// primitives elsewhere use the non-generic overloads.
			checkType<Newtonsoft.Json.Linq.JToken>(l,2,out a1);
			self.Init(a1);
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Same argument handling as Init, but it forwards to UserData.Update. Which of the two a
	/// script should call first, and what each does with the token, is decided inside UserData, not
	/// here.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Update(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			Newtonsoft.Json.Linq.JToken a1;
			checkType<Newtonsoft.Json.Linq.JToken>(l,2,out a1);
			self.Update(a1);
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Lets a script pass a Lua function to SavePref. The function arrives on the C# side as a
	/// System.Action.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SavePref(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			System.Action a1;
			// checkDelegate converts the Lua function at index 2 into an Action that calls back
			// into Lua when invoked. Whether SavePref calls it once, later or never is up to
			// SavePref.
			LuaDelegation.checkDelegate(l,2,out a1);
			self.SavePref(a1);
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Looks up a fang by a 64-bit id, so the Lua number at index 2 is read as Int64 rather than
	/// Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindFangById(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			System.Int64 a1;
			// The Int64 read is needed because FindFangById's parameter is long. The int overload
			// of IsFangEquiped further down takes a different, 32-bit value.
			checkType(l,2,out a1);
			var ret = self.FindFangById(a1);
			pushValue(l,ret);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Same argument handling as FindFangById. It pushes the index that FindFangIndexById returns,
	/// not the fang itself.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindFangIndexById(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			System.Int64 a1;
			checkType(l,2,out a1);
			var ret = self.FindFangIndexById(a1);
			pushValue(l,ret);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Dispatches between two C# overloads of IsFangEquiped by checking the runtime type of
	/// argument 2, since Lua has no overload resolution of its own.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsFangEquiped(IntPtr l)
	{
		try
		{
            // lua_gettop returns how many values are on the stack, self included. For
            // fang:IsFangEquiped(3) the stack is [self, 3] and count is 2.
            int count = LuaDLL.lua_gettop(l);

            // matchType checks the stack values starting at index 2 against the listed type. In
            // the example above, 3 matches int, this branch runs, and it returns one boolean
            // result.
            if (matchType(l, count, 2, typeof(int)))
            {
 				// Self is read only after a branch matches, so an argument of the wrong type gives
 				// the "No matched override" error and never reaches checkSelf.
 				UserData self = (UserData)checkSelf(l);
				System.Int32 a1;
				checkType(l,2,out a1);
				var ret = self.IsFangEquiped(a1);
				pushValue(l,ret);
				return 1;
                   
            }
            else if (matchType(l, count, 2, typeof(MonsterFang)))
            {
 				UserData self = (UserData)checkSelf(l);
				MonsterFang a1;
				checkType(l,2,out a1);
				var ret = self.IsFangEquiped(a1);
				pushValue(l,ret);
				return 1;
                   
            }
			// Reached when neither type test passed, for example a string or nil as argument 2.
			// The script gets a Lua error with this fixed message.
			LuaDLL.luaL_error(l, "No matched override function to call");
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Same two-way dispatch as IsFangEquiped, but it forwards to IsPVPFangEquiped. The int branch
	/// is tested first, so an int argument never reaches the MonsterFang test.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsPVPFangEquiped(IntPtr l)
	{
		try
		{
            int count = LuaDLL.lua_gettop(l);

            // The order of these tests decides which overload runs when a value could match both.
            // Changing it changes which IsPVPFangEquiped overload Lua reaches.
            if (matchType(l, count, 2, typeof(int)))
            {
 				UserData self = (UserData)checkSelf(l);
				System.Int32 a1;
				checkType(l,2,out a1);
				var ret = self.IsPVPFangEquiped(a1);
				pushValue(l,ret);
				return 1;
                   
            }
            else if (matchType(l, count, 2, typeof(MonsterFang)))
            {
 				UserData self = (UserData)checkSelf(l);
				MonsterFang a1;
				checkType(l,2,out a1);
				var ret = self.IsPVPFangEquiped(a1);
				pushValue(l,ret);
				return 1;
                   
            }
			LuaDLL.luaL_error(l, "No matched override function to call");
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Forwards a sequence of fangs to UpdateFangs and returns its result to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateFangs(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			System.Collections.Generic.IEnumerable<MonsterFang> a1;
			// The value at index 2 must convert to IEnumerable<MonsterFang>. A List or array of
			// MonsterFang built on the C# side qualifies, because both implement that interface.
			checkType<System.Collections.Generic.IEnumerable<MonsterFang>>(l,2,out a1);
			var ret = self.UpdateFangs(a1);
			pushValue(l,ret);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Takes two integers in a fixed order: stack index 2 goes to the first parameter and index 3
	/// to the second. A script that swaps them gets a different answer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsNewDungeon(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			// Argument 3 is read after argument 2. If either is missing or not a number, the check
			// throws and the call ends in a Lua error.
			checkType(l,3,out a2);
			var ret = self.IsNewDungeon(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Sort has two C# overloads, one taking a SortOption and one taking a string. This wrapper
	/// picks between them at run time.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Sort(IntPtr l)
	{
		try
		{
            int count = LuaDLL.lua_gettop(l);

            // The SortOption test runs first. A string argument fails it and falls through to the
            // string branch.
            if (matchType(l, count, 2, typeof(SortOption)))
            {
 				UserData self = (UserData)checkSelf(l);
				SortOption a1;
				checkType<SortOption>(l,2,out a1);
				self.Sort(a1);
				// Both branches return 0 because Sort has no result to pass back to Lua.
				return 0;
                   
            }
            else if (matchType(l, count, 2, typeof(string)))
            {
 				UserData self = (UserData)checkSelf(l);
				System.String a1;
				checkType(l,2,out a1);
				self.Sort(a1);
				return 0;
                   
            }
			// An argument that is neither a SortOption nor a string, including a missing one, ends
			// here with a Lua error.
			LuaDLL.luaL_error(l, "No matched override function to call");
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Takes no arguments beyond self and pushes whatever sort option UserData reports as last.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetLastSortOption(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			var ret = self.GetLastSortOption( );
			pushValue(l,ret);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Reads a string key from index 2 and pushes the SortOption that GetSortOption returns for it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetSortOption(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			var ret = self.GetSortOption(a1);
			pushValue(l,ret);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Argument order is key first (index 2), option second (index 3), matching SetSortOption's
	/// parameter order.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetSortOption(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			SortOption a2;
			// The SortOption must be an object already known to C#, because the generic checkType
			// converts the Lua value into that type.
			checkType<SortOption>(l,3,out a2);
			self.SetSortOption(a1,a2);
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Pushes UnreadPresents' result as one Lua value. How a collection is represented to Lua
	/// depends on pushValue's handling of the returned type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UnreadPresents(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			var ret = self.UnreadPresents( );
			pushValue(l,ret);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Same shape as UnreadPresents: it pushes ReadDonePresents' result as one Lua value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ReadDonePresents(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			var ret = self.ReadDonePresents( );
			pushValue(l,ret);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Passes one 32-bit integer to FindEnabledEventDungeon and pushes what it returns. The result
	/// may be a C# object the script then reads through its own bindings.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindEnabledEventDungeon(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			var ret = self.FindEnabledEventDungeon(a1);
			pushValue(l,ret);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Looks up a time table by a string key from index 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindTimeTable(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			var ret = self.FindTimeTable(a1);
			pushValue(l,ret);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Like FindTimeTable, takes a string key, but it pushes GetTimeTableContent's result instead
	/// of the table entry.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetTimeTableContent(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			var ret = self.GetTimeTableContent(a1);
			pushValue(l,ret);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Takes nothing but self and pushes the result of IsRyujinFesta.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsRyujinFesta(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			var ret = self.IsRyujinFesta( );
			pushValue(l,ret);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Takes nothing but self and pushes the result of CheckVersion.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CheckVersion(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			var ret = self.CheckVersion( );
			pushValue(l,ret);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Argument 2 must be a MonsterFang object, not an id. This differs from the find methods,
	/// which take ids.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FangIsLimitBreakReady(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			MonsterFang a1;
			checkType<MonsterFang>(l,2,out a1);
			var ret = self.FangIsLimitBreakReady(a1);
			pushValue(l,ret);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// The id is a 32-bit integer, the same key type as the StackItems dictionary exposed further
	/// down.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindStackItemById(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			var ret = self.FindStackItemById(a1);
			pushValue(l,ret);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Passes a StackItem object from Lua to UpdateStackItem. Nothing is returned, so the script
	/// sees the effect only through later reads.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateStackItem(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			UserData.StackItem a1;
			// StackItem is a type nested in UserData, so the script must pass an instance created
			// on the C# side or obtained from another binding.
			checkType<UserData.StackItem>(l,2,out a1);
			self.UpdateStackItem(a1);
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Two integers in fixed order, index 2 then index 3, as in IsNewDungeon.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsMissionAchieved(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			var ret = self.IsMissionAchieved(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Passes a Mission object to AchieveMission with no result returned. IsMissionAchieved above
	/// identifies missions by two integers instead.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AchieveMission(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			UserData.Mission a1;
			checkType<UserData.Mission>(l,2,out a1);
			self.AchieveMission(a1);
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Reads a StackItem at index 2 and a boolean at index 3, then returns UseItem's result. Both
	/// arguments are required, since checkType is called on each index.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UseItem(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			UserData.StackItem a1;
			checkType<UserData.StackItem>(l,2,out a1);
			System.Boolean a2;
			// A Lua value that cannot be read as a boolean at index 3 throws here, and the call
			// fails before UseItem runs.
			checkType(l,3,out a2);
			var ret = self.UseItem(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Reads a string stat key from index 2 and pushes the number GetStatNum returns for it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetStatNum(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			var ret = self.GetStatNum(a1);
			pushValue(l,ret);
			return 1;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Reads a string key and a 32-bit amount and forwards both to IncreaseStat. Nothing is pushed
	/// back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IncreaseStat(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			self.IncreaseStat(a1,a2);
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// The argument must convert to a jagged Int32 array, an array of int arrays. A plain Lua table
	/// does not match this generic type check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateStat(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			System.Int32[][] a1;
			checkType<System.Int32[][]>(l,2,out a1);
			self.UpdateStat(a1);
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Takes no argument but self and returns no values to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CommitStat(IntPtr l)
	{
		try
		{
			UserData self = (UserData)checkSelf(l);
			self.CommitStat( );
			return 0;
		}
		catch (Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// A static entry point. No self is read from the stack, so a script can call it on the type
	/// table to reach the shared instance without holding one already.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetUserDataInstance_s(IntPtr l)
	{
		try
		{
			
			// The object returned by GetUserDataInstance is what the instance wrappers above later
			// receive as self at index 1.
			var ret=UserData.GetUserDataInstance();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Reads a static member, so nothing is taken from the stack. reg registers it with false as
	/// the last flag, unlike every instance property.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MAX_FANG_SET(IntPtr l)
	{
		try
		{
			pushValue(l,UserData.MAX_FANG_SET);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Every get_ wrapper follows this shape: read self, push the member's current value and return
	/// 1. A failure in checkSelf or in the getter becomes a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Id(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.Id);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Every set_ wrapper follows this shape: the new value is at index 2, since index 1 is self
	/// for a property assignment, and 0 is returned because an assignment yields no value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Id(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			// The Lua number is read as Int32. A value that fails the conversion throws before Id
			// is touched, so Id keeps its old value.
			checkType(l,2,out v);
			self.Id=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for UserCode, pushing its Int32 value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_UserCode(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.UserCode);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// UserCode is an Int32 like Id, and it is assigned only after checkType succeeds.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_UserCode(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.UserCode=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for the string Name.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Name(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.Name);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Reads a string for Name. Whether nil is accepted here depends on checkType's string
	/// handling, not on this wrapper.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Name(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.String v;
			checkType(l,2,out v);
			self.Name=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// InviteId is exposed as a string, not a number, so the script reads and writes it as text.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_InviteId(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.InviteId);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for InviteId. The string read at index 2 is assigned as it is, with no trimming or
	/// checks in this wrapper.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_InviteId(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.String v;
			checkType(l,2,out v);
			self.InviteId=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Pushes the SecretCode string to any script that holds the instance.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_SecretCode(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.SecretCode);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Assigns SecretCode from a Lua string with no checks in this wrapper. Any rules live in
	/// UserData's own member, if it has any.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_SecretCode(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.String v;
			checkType(l,2,out v);
			self.SecretCode=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Role is a string property, read and written as text from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Role(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.Role);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for Role. The value at index 2 must read as a string, or the call fails.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Role(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.String v;
			checkType(l,2,out v);
			self.Role=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Gold is pushed as a plain Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Gold(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.Gold);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Writes Gold directly, so a script can set any Int32 value. No limit or sign check happens in
	/// this wrapper.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Gold(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.Gold=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Pushes the Emerald count as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Emerald(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.Emerald);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Like Gold, Emerald is overwritten with whatever Int32 the script supplies.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Emerald(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.Emerald=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for the Int32 property Scale.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Scale(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.Scale);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for Scale, read as Int32 from index 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Scale(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.Scale=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for the Int32 ClearDungeon.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ClearDungeon(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.ClearDungeon);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for ClearDungeon. This wrapper does not touch NewClearDungeon or StoryClearDungeon,
	/// which have their own accessors.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_ClearDungeon(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.ClearDungeon=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for NewClearDungeon.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_NewClearDungeon(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.NewClearDungeon);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for NewClearDungeon, read as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_NewClearDungeon(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.NewClearDungeon=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for NewClearArea.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_NewClearArea(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.NewClearArea);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for NewClearArea, read as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_NewClearArea(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.NewClearArea=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for StoryClearDungeon.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_StoryClearDungeon(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.StoryClearDungeon);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for StoryClearDungeon, read as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_StoryClearDungeon(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.StoryClearDungeon=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for StoryClearArea.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_StoryClearArea(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.StoryClearArea);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for StoryClearArea, read as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_StoryClearArea(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.StoryClearArea=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for the Int32 WarehouseMax.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_WarehouseMax(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.WarehouseMax);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Sets WarehouseMax directly. Nothing here compares it with the current contents.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_WarehouseMax(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.WarehouseMax=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for MonsterBoxMax.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MonsterBoxMax(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.MonsterBoxMax);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for MonsterBoxMax, read as Int32 with no range check in this wrapper.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_MonsterBoxMax(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.MonsterBoxMax=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for BagItemMax.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_BagItemMax(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.BagItemMax);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for BagItemMax, read as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_BagItemMax(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.BagItemMax=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Pushes the stored Stamina field. The read-only StaminaNow further down is a separate member
	/// with its own getter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Stamina(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.Stamina);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Writes the stored Stamina only. LastStaminaChangedAt is a separate property and is not
	/// updated by this wrapper.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Stamina(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.Stamina=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for StaminaMax.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_StaminaMax(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.StaminaMax);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for StaminaMax, read as Int32. Nothing here makes it agree with Stamina.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_StaminaMax(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.StaminaMax=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for CostMax.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_CostMax(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.CostMax);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for CostMax, read as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_CostMax(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.CostMax=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for HouseLevel.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_HouseLevel(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.HouseLevel);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for HouseLevel, read as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_HouseLevel(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.HouseLevel=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for HouseImage.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_HouseImage(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.HouseImage);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for HouseImage. HouseImagePrev is not changed here, so a script that wants both
	/// updated must set each one.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_HouseImage(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.HouseImage=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for HouseImagePrev.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_HouseImagePrev(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.HouseImagePrev);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for HouseImagePrev, read as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_HouseImagePrev(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.HouseImagePrev=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for Exp.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Exp(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.Exp);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for Exp. CurExpTotal and NextExpTotal are independent properties and are not
	/// recomputed by this wrapper.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Exp(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.Exp=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for CurExpTotal.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_CurExpTotal(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.CurExpTotal);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for CurExpTotal, read as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_CurExpTotal(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.CurExpTotal=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for NextExpTotal.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_NextExpTotal(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.NextExpTotal);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for NextExpTotal, read as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_NextExpTotal(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.NextExpTotal=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// NewDungeon is a boolean and is pushed as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_NewDungeon(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.NewDungeon);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// The value is read as System.Boolean, so the script must pass a value checkType accepts as a
	/// boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_NewDungeon(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.NewDungeon=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Pushes a System.DateTime, which reaches Lua as a C# object, not a number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_LastStaminaChangedAt(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.LastStaminaChangedAt);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Reads a DateTime at index 2 through the non-generic checkType overload. The script must
	/// supply a DateTime object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_LastStaminaChangedAt(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.DateTime v;
			checkType(l,2,out v);
			self.LastStaminaChangedAt=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// TimeDiff is a System.TimeSpan and is pushed as a C# value object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_TimeDiff(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.TimeDiff);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for TimeDiff. Unlike the DateTime setter, it reads the TimeSpan through the generic
	/// checkType overload.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_TimeDiff(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.TimeSpan v;
			checkType<System.TimeSpan>(l,2,out v);
			self.TimeDiff=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for AreaNo.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_AreaNo(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.AreaNo);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for AreaNo, read as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_AreaNo(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.AreaNo=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for DungeonNo.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DungeonNo(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.DungeonNo);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for DungeonNo, read as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DungeonNo(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.DungeonNo=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Pref is a JToken, pushed to Lua as the C# object itself.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Pref(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.Pref);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Replaces the Pref token with the JToken at index 2. SavePref is a separate call and is not
	/// triggered here.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Pref(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			Newtonsoft.Json.Linq.JToken v;
			checkType<Newtonsoft.Json.Linq.JToken>(l,2,out v);
			self.Pref=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Pushes the Presents list object. Lua code that edits it works on the same C# list, while
	/// set_Presents replaces the reference.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Presents(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.Presents);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Assigns the List&lt;Present&gt; at index 2 to Presents. The script must pass a C# list of
	/// that exact generic type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Presents(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Collections.Generic.List<UserData.Present> v;
			checkType<System.Collections.Generic.List<UserData.Present>>(l,2,out v);
			self.Presents=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for Event, an EventInfo object nested in UserData.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Event(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.Event);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Replaces Event with the EventInfo at index 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Event(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			UserData.EventInfo v;
			checkType<UserData.EventInfo>(l,2,out v);
			self.Event=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Pushes the TimeTables list. FindTimeTable and GetTimeTableContent above are the keyed
	/// lookups offered for it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_TimeTables(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.TimeTables);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Assigns a List&lt;TimeTable&gt; to TimeTables.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_TimeTables(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Collections.Generic.List<UserData.TimeTable> v;
			checkType<System.Collections.Generic.List<UserData.TimeTable>>(l,2,out v);
			self.TimeTables=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// EquipFangs is a MonsterFang array, pushed as one object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_EquipFangs(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.EquipFangs);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Replaces the whole EquipFangs array. Its length is whatever the script's array has, since
	/// nothing here checks it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_EquipFangs(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			MonsterFang[] v;
			checkType<MonsterFang[]>(l,2,out v);
			self.EquipFangs=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Pushes the nested list of fang sets, a List of Lists of MonsterFang.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_EquipFangSets(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.EquipFangSets);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// The value at index 2 must be a List&lt;List&lt;MonsterFang&gt;&gt;. A flat list or array
	/// fails the type check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_EquipFangSets(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Collections.Generic.List<System.Collections.Generic.List<MonsterFang>> v;
			checkType<System.Collections.Generic.List<System.Collections.Generic.List<MonsterFang>>>(l,2,out v);
			self.EquipFangSets=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for the Int32 CurrentEquipFangSet.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_CurrentEquipFangSet(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.CurrentEquipFangSet);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Sets CurrentEquipFangSet with no bounds check in this wrapper. Nothing here compares it with
	/// MAX_FANG_SET or with the size of EquipFangSets.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_CurrentEquipFangSet(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.CurrentEquipFangSet=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for InviteInfo, an InviteInfoData object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_InviteInfo(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.InviteInfo);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Replaces InviteInfo with the InviteInfoData at index 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_InviteInfo(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			UserData.InviteInfoData v;
			checkType<UserData.InviteInfoData>(l,2,out v);
			self.InviteInfo=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for Settings, a SettingsData object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Settings(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.Settings);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Replaces Settings with the SettingsData at index 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Settings(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			UserData.SettingsData v;
			checkType<UserData.SettingsData>(l,2,out v);
			self.Settings=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for Trophy, a TrophyData object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Trophy(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.Trophy);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Replaces Trophy with the TrophyData at index 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Trophy(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			UserData.TrophyData v;
			checkType<UserData.TrophyData>(l,2,out v);
			self.Trophy=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Pushes the StackItems dictionary, whose keys are Int32 like FindStackItemById's parameter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_StackItems(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.StackItems);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Replaces the whole StackItems dictionary. UpdateStackItem is the per-item alternative that
	/// leaves the rest in place.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_StackItems(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Collections.Generic.Dictionary<System.Int32,UserData.StackItem> v;
			checkType<System.Collections.Generic.Dictionary<System.Int32,UserData.StackItem>>(l,2,out v);
			self.StackItems=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Pushes the Missions list.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Missions(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.Missions);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Replaces Missions with the List&lt;Mission&gt; at index 2. AchieveMission is the per-mission
	/// alternative.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Missions(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Collections.Generic.List<UserData.Mission> v;
			checkType<System.Collections.Generic.List<UserData.Mission>>(l,2,out v);
			self.Missions=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for PackNo.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_PackNo(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.PackNo);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for PackNo, read as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_PackNo(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.PackNo=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// CustomButtons is a JToken, pushed as the C# object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_CustomButtons(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.CustomButtons);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Replaces CustomButtons with the JToken at index 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_CustomButtons(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			Newtonsoft.Json.Linq.JToken v;
			checkType<Newtonsoft.Json.Linq.JToken>(l,2,out v);
			self.CustomButtons=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for Pvp, a UserPvp object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Pvp(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.Pvp);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Replaces Pvp with the UserPvp at index 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Pvp(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			UserPvp v;
			checkType<UserPvp>(l,2,out v);
			self.Pvp=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for the string RateUpType.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_RateUpType(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.RateUpType);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for RateUpType. RateUpTypes, the array form, is a separate property and is not
	/// touched here.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_RateUpType(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.String v;
			checkType(l,2,out v);
			self.RateUpType=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for the string RateUpDesc.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_RateUpDesc(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.RateUpDesc);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for RateUpDesc, read as a string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_RateUpDesc(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.String v;
			checkType(l,2,out v);
			self.RateUpDesc=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Pushes the RateUpTypes string array.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_RateUpTypes(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.RateUpTypes);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Reads a string array through the non-generic checkType overload for String[].
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_RateUpTypes(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.String[] v;
			checkType(l,2,out v);
			self.RateUpTypes=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Pushes RateUpDisabledAt, a DateTime object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_RateUpDisabledAt(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.RateUpDisabledAt);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Reads a DateTime at index 2, as set_LastStaminaChangedAt does.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_RateUpDisabledAt(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.DateTime v;
			checkType(l,2,out v);
			self.RateUpDisabledAt=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for QuestSummary, a QuestSummaryClass object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_QuestSummary(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.QuestSummary);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Replaces QuestSummary. QuestChanged is a separate flag that this wrapper does not set.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_QuestSummary(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			UserData.QuestSummaryClass v;
			checkType<UserData.QuestSummaryClass>(l,2,out v);
			self.QuestSummary=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for the boolean QuestChanged.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_QuestChanged(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.QuestChanged);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for QuestChanged, read as a boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_QuestChanged(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.QuestChanged=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Pushes the Stat dictionary, keyed by Int32. GetStatNum and IncreaseStat above take string
	/// keys instead.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Stat(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.Stat);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Replaces the whole Stat dictionary with a Dictionary&lt;int, UserStat&gt; from index 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Stat(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Collections.Generic.Dictionary<System.Int32,UserStat> v;
			checkType<System.Collections.Generic.Dictionary<System.Int32,UserStat>>(l,2,out v);
			self.Stat=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Pushes the OnChange subject itself, so Lua code can reach the same UniRx Subject&lt;Unit&gt;
	/// instance that C# code holds.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_OnChange(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.OnChange);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Replaces the OnChange subject. Subscriptions made on the previous Subject object stay
	/// attached to that old object, not to the new one.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_OnChange(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			UniRx.Subject<UniRx.Unit> v;
			checkType<UniRx.Subject<UniRx.Unit>>(l,2,out v);
			self.OnChange=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Getter for the boolean IsReady.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsReady(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.IsReady);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Setter for IsReady, read as a boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsReady(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsReady=v;
			return 0;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Fangs has only a getter. reg registers it with a null setter, so this binding gives Lua no
	/// way to assign it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Fangs(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.Fangs);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Read-only like Fangs. It pushes StaminaNow, which is separate from the stored Stamina field
	/// that has its own setter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_StaminaNow(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.StaminaNow);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Read-only. It pushes StaminaRestSeconds as UserData computes it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_StaminaRestSeconds(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.StaminaRestSeconds);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Read-only. It pushes NewPresent as UserData reports it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_NewPresent(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.NewPresent);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Read-only. It pushes ServerNow, which reaches Lua as a C# object, not a plain number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ServerNow(IntPtr l)
	{
		try
		{
			UserData self=(UserData)checkSelf(l);
			pushValue(l,self.ServerNow);
			return 1;
		}
		catch(Exception e)
		{
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	/// <summary>
	/// Must run once per Lua state before scripts use UserData. Everything added between
	/// getTypeTable and createTypeMetatable goes into the same type table, so nothing may be added
	/// after createTypeMetatable.
	/// </summary>
	static public void reg(IntPtr l)
	{
		// Opens the table that the following addMember calls fill, under the name scripts use to
		// refer to this type.
		getTypeTable(l,"UserData");
		// Methods are registered by delegate alone. Each overloaded C# method (IsFangEquiped,
		// IsPVPFangEquiped, Sort) gets one entry, because its wrapper does the overload choice
		// itself.
		addMember(l,Clear);
		addMember(l,IsServerAfter);
		addMember(l,Init);
		addMember(l,Update);
		addMember(l,SavePref);
		addMember(l,FindFangById);
		addMember(l,FindFangIndexById);
		addMember(l,IsFangEquiped);
		addMember(l,IsPVPFangEquiped);
		addMember(l,UpdateFangs);
		addMember(l,IsNewDungeon);
		addMember(l,Sort);
		addMember(l,GetLastSortOption);
		addMember(l,GetSortOption);
		addMember(l,SetSortOption);
		addMember(l,UnreadPresents);
		addMember(l,ReadDonePresents);
		addMember(l,FindEnabledEventDungeon);
		addMember(l,FindTimeTable);
		addMember(l,GetTimeTableContent);
		addMember(l,IsRyujinFesta);
		addMember(l,CheckVersion);
		addMember(l,FangIsLimitBreakReady);
		addMember(l,FindStackItemById);
		addMember(l,UpdateStackItem);
		addMember(l,IsMissionAchieved);
		addMember(l,AchieveMission);
		addMember(l,UseItem);
		addMember(l,GetStatNum);
		addMember(l,IncreaseStat);
		addMember(l,UpdateStat);
		addMember(l,CommitStat);
		// The static entry point is registered alongside the instance methods. It differs from
		// them only in not reading self.
		addMember(l,GetUserDataInstance_s);
		// The one registration with false as the last argument. Every instance property below
		// passes true, so the flag follows whether the member belongs to the instance or to the
		// type.
		addMember(l,"MAX_FANG_SET",get_MAX_FANG_SET,null,false);
		// Properties are registered by name with a getter, a setter and the instance flag. A name
		// typed here that differs from the C# member still works from Lua under the name given
		// here.
		addMember(l,"Id",get_Id,set_Id,true);
		addMember(l,"UserCode",get_UserCode,set_UserCode,true);
		addMember(l,"Name",get_Name,set_Name,true);
		addMember(l,"InviteId",get_InviteId,set_InviteId,true);
		addMember(l,"SecretCode",get_SecretCode,set_SecretCode,true);
		addMember(l,"Role",get_Role,set_Role,true);
		addMember(l,"Gold",get_Gold,set_Gold,true);
		addMember(l,"Emerald",get_Emerald,set_Emerald,true);
		addMember(l,"Scale",get_Scale,set_Scale,true);
		addMember(l,"ClearDungeon",get_ClearDungeon,set_ClearDungeon,true);
		addMember(l,"NewClearDungeon",get_NewClearDungeon,set_NewClearDungeon,true);
		addMember(l,"NewClearArea",get_NewClearArea,set_NewClearArea,true);
		addMember(l,"StoryClearDungeon",get_StoryClearDungeon,set_StoryClearDungeon,true);
		addMember(l,"StoryClearArea",get_StoryClearArea,set_StoryClearArea,true);
		addMember(l,"WarehouseMax",get_WarehouseMax,set_WarehouseMax,true);
		addMember(l,"MonsterBoxMax",get_MonsterBoxMax,set_MonsterBoxMax,true);
		addMember(l,"BagItemMax",get_BagItemMax,set_BagItemMax,true);
		addMember(l,"Stamina",get_Stamina,set_Stamina,true);
		addMember(l,"StaminaMax",get_StaminaMax,set_StaminaMax,true);
		addMember(l,"CostMax",get_CostMax,set_CostMax,true);
		addMember(l,"HouseLevel",get_HouseLevel,set_HouseLevel,true);
		addMember(l,"HouseImage",get_HouseImage,set_HouseImage,true);
		addMember(l,"HouseImagePrev",get_HouseImagePrev,set_HouseImagePrev,true);
		addMember(l,"Exp",get_Exp,set_Exp,true);
		addMember(l,"CurExpTotal",get_CurExpTotal,set_CurExpTotal,true);
		addMember(l,"NextExpTotal",get_NextExpTotal,set_NextExpTotal,true);
		addMember(l,"NewDungeon",get_NewDungeon,set_NewDungeon,true);
		addMember(l,"LastStaminaChangedAt",get_LastStaminaChangedAt,set_LastStaminaChangedAt,true);
		addMember(l,"TimeDiff",get_TimeDiff,set_TimeDiff,true);
		addMember(l,"AreaNo",get_AreaNo,set_AreaNo,true);
		addMember(l,"DungeonNo",get_DungeonNo,set_DungeonNo,true);
		addMember(l,"Pref",get_Pref,set_Pref,true);
		addMember(l,"Presents",get_Presents,set_Presents,true);
		addMember(l,"Event",get_Event,set_Event,true);
		addMember(l,"TimeTables",get_TimeTables,set_TimeTables,true);
		addMember(l,"EquipFangs",get_EquipFangs,set_EquipFangs,true);
		addMember(l,"EquipFangSets",get_EquipFangSets,set_EquipFangSets,true);
		addMember(l,"CurrentEquipFangSet",get_CurrentEquipFangSet,set_CurrentEquipFangSet,true);
		addMember(l,"InviteInfo",get_InviteInfo,set_InviteInfo,true);
		addMember(l,"Settings",get_Settings,set_Settings,true);
		addMember(l,"Trophy",get_Trophy,set_Trophy,true);
		addMember(l,"StackItems",get_StackItems,set_StackItems,true);
		addMember(l,"Missions",get_Missions,set_Missions,true);
		addMember(l,"PackNo",get_PackNo,set_PackNo,true);
		addMember(l,"CustomButtons",get_CustomButtons,set_CustomButtons,true);
		addMember(l,"Pvp",get_Pvp,set_Pvp,true);
		addMember(l,"RateUpType",get_RateUpType,set_RateUpType,true);
		addMember(l,"RateUpDesc",get_RateUpDesc,set_RateUpDesc,true);
		addMember(l,"RateUpTypes",get_RateUpTypes,set_RateUpTypes,true);
		addMember(l,"RateUpDisabledAt",get_RateUpDisabledAt,set_RateUpDisabledAt,true);
		addMember(l,"QuestSummary",get_QuestSummary,set_QuestSummary,true);
		addMember(l,"QuestChanged",get_QuestChanged,set_QuestChanged,true);
		addMember(l,"Stat",get_Stat,set_Stat,true);
		addMember(l,"OnChange",get_OnChange,set_OnChange,true);
		addMember(l,"IsReady",get_IsReady,set_IsReady,true);
		// From here on the setter is null, making these five properties read-only from Lua.
		addMember(l,"Fangs",get_Fangs,null,true);
		addMember(l,"StaminaNow",get_StaminaNow,null,true);
		addMember(l,"StaminaRestSeconds",get_StaminaRestSeconds,null,true);
		addMember(l,"NewPresent",get_NewPresent,null,true);
		addMember(l,"ServerNow",get_ServerNow,null,true);
		// Finishes the type table and builds its metatable for typeof(UserData). It names the
		// generic singleton as the parent, so lookups that miss here can continue in that type's
		// bindings.
		createTypeMetatable(l,null, typeof(UserData),typeof(PellevoLib.CS.Singleton<UserData>));
	}
}
