/// <summary>
/// Exposes the static methods and static fields of RogueLib.DirectionHelper to Lua scripts through
/// SLua. Each wrapper reads its arguments from the Lua stack by position and calls the matching C#
/// method. It then pushes one result and returns 1, telling Lua that one value was left on the
/// stack. Any exception is handed to luaL_error with the exception's full text, and the wrapper
/// returns 0. reg must run against a Lua state before scripts can use these members: it opens the
/// type table, attaches every wrapper and field getter, then builds the metatable.
/// </summary>
public class Lua_RogueLib_DirectionHelper : SLua.LuaObject {
	/// <summary>
	/// Holds no state: every binding below is static and works only on the Lua state pointer it is
	/// given.
	/// </summary>
	public Lua_RogueLib_DirectionHelper() {
	}
	/// <summary>
	/// Reads a DIRECTION from stack slot 1 with checkEnum and passes it to InvertDirection. The
	/// result is pushed with pushEnum as its integer value, so Lua scripts compare directions as
	/// numbers, not names.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int InvertDirection_s(System.IntPtr l) {
		try {
			RogueLib.DIRECTION a1;
			checkEnum(l,1,out a1);
			var ret=RogueLib.DirectionHelper.InvertDirection(a1);
			pushEnum(l,(int)ret);
			return 1;
		}
		catch(System.Exception e) {
			// Turns a C# failure, such as a slot 1 value that checkEnum cannot read as a
			// DIRECTION, into a Lua error carrying the exception text, instead of letting the
			// exception cross the native callback boundary.
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// CalcAdjoinDirection has two overloads, so this wrapper picks one at run time by testing the
	/// Lua argument types, rather than reading fixed slots as the other wrappers do.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int CalcAdjoinDirection_s(System.IntPtr l) {
		try {
			// argc is the number of values on the Lua stack; matchType compares it with the count
			// of expected types, so a call with extra or missing arguments fails both tests.
			int argc = LuaInterface.LuaDLL.lua_gettop(l);
			// The int pair is tested first. A call such as CalcAdjoinDirection(3, 5) with two Lua
			// numbers takes this branch. Two POINT userdata fail it and fall through to the POINT
			// test.
			if(matchType(l,argc,1,typeof(int),typeof(int)))
			{
				System.Int32 a1;
				checkType(l,1,out a1);
				System.Int32 a2;
				checkType(l,2,out a2);
				var ret=RogueLib.DirectionHelper.CalcAdjoinDirection(a1,a2);
				pushEnum(l,(int)ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(RogueLib.POINT),typeof(RogueLib.POINT)))
			{
				RogueLib.POINT a1;
				checkType(l,1,out a1);
				RogueLib.POINT a2;
				checkType(l,2,out a2);
				var ret=RogueLib.DirectionHelper.CalcAdjoinDirection(a1,a2);
				pushEnum(l,(int)ret);
				return 1;
			}
			// Reached when neither signature fits, for example one argument, three arguments, or a
			// number mixed with a POINT.
			LuaInterface.LuaDLL.luaL_error(l, "No matched override function to call");
			return 0;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Expects two POINT values in slots 1 and 2; their order is passed through unchanged, so
	/// swapping them in Lua swaps the arguments of CalcDirectionLong.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int CalcDirectionLong_s(System.IntPtr l) {
		try {
			RogueLib.POINT a1;
			checkType(l,1,out a1);
			RogueLib.POINT a2;
			checkType(l,2,out a2);
			var ret=RogueLib.DirectionHelper.CalcDirectionLong(a1,a2);
			pushEnum(l,(int)ret);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Same shape as the POINT wrappers, but reads two UnityEngine.Vector3 values, so Lua must pass
	/// vectors rather than grid points.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int calcDirectionVector_s(System.IntPtr l) {
		try {
			UnityEngine.Vector3 a1;
			checkType(l,1,out a1);
			UnityEngine.Vector3 a2;
			checkType(l,2,out a2);
			var ret=RogueLib.DirectionHelper.calcDirectionVector(a1,a2);
			pushEnum(l,(int)ret);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int CalcHeadToward_s(System.IntPtr l) {
		try {
			RogueLib.POINT a1;
			checkType(l,1,out a1);
			RogueLib.POINT a2;
			checkType(l,2,out a2);
			var ret=RogueLib.DirectionHelper.CalcHeadToward(a1,a2);
			pushEnum(l,(int)ret);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Reads two POINTs and pushes the DIRECTION from calcDirection4 as an integer enum value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int calcDirection4_s(System.IntPtr l) {
		try {
			RogueLib.POINT a1;
			checkType(l,1,out a1);
			RogueLib.POINT a2;
			checkType(l,2,out a2);
			var ret=RogueLib.DirectionHelper.calcDirection4(a1,a2);
			pushEnum(l,(int)ret);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Unlike the direction wrappers, the result here goes out through pushValue rather than
	/// pushEnum, so Lua receives it as whatever type ConvDirectionToIndex returns.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int ConvDirectionToIndex_s(System.IntPtr l) {
		try {
			RogueLib.DIRECTION a1;
			checkEnum(l,1,out a1);
			var ret=RogueLib.DirectionHelper.ConvDirectionToIndex(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int ConvDirectionToIndexStraight_s(System.IntPtr l) {
		try {
			RogueLib.DIRECTION a1;
			checkEnum(l,1,out a1);
			var ret=RogueLib.DirectionHelper.ConvDirectionToIndexStraight(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Takes three arguments in a fixed order: two integers in slots 1 and 2, then a DIRECTION in
	/// slot 3. Passing the direction first makes checkType fail on slot 1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int CalcAddDirection_s(System.IntPtr l) {
		try {
			System.Int32 a1;
			checkType(l,1,out a1);
			System.Int32 a2;
			checkType(l,2,out a2);
			RogueLib.DIRECTION a3;
			checkEnum(l,3,out a3);
			var ret=RogueLib.DirectionHelper.CalcAddDirection(a1,a2,a3);
			pushValue(l,ret);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Reads a PlayerClass from slot 1 and an EnemyClass from slot 2 as bound objects; the call
	/// throws into the catch below if either slot holds some other type.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int CheckVisibility_s(System.IntPtr l) {
		try {
			RogueLib.PlayerClass a1;
			checkType(l,1,out a1);
			RogueLib.EnemyClass a2;
			checkType(l,2,out a2);
			var ret=RogueLib.DirectionHelper.CheckVisibility(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Argument order is POINT, DIRECTION, POINT; the middle slot is read with checkEnum, so Lua
	/// passes the direction's integer value there.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int CheckVisibilityArea_s(System.IntPtr l) {
		try {
			RogueLib.POINT a1;
			checkType(l,1,out a1);
			RogueLib.DIRECTION a2;
			checkEnum(l,2,out a2);
			RogueLib.POINT a3;
			checkType(l,3,out a3);
			var ret=RogueLib.DirectionHelper.CheckVisibilityArea(a1,a2,a3);
			pushValue(l,ret);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Reads two POINTs and pushes whatever CalcRayLine returns through pushValue.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int CalcRayLine_s(System.IntPtr l) {
		try {
			RogueLib.POINT a1;
			checkType(l,1,out a1);
			RogueLib.POINT a2;
			checkType(l,2,out a2);
			var ret=RogueLib.DirectionHelper.CalcRayLine(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Reads a string from slot 1 and forwards it untouched to Conv10KeyStringToDirections; all
	/// parsing happens in that method.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int Conv10KeyStringToDirections_s(System.IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			var ret=RogueLib.DirectionHelper.Conv10KeyStringToDirections(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Takes the same string input as the wrapper above but calls Conv10KeyStringToBit instead.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int Conv10KeyStringToBit_s(System.IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			var ret=RogueLib.DirectionHelper.Conv10KeyStringToBit(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Field getters read the static field at every call, so Lua always sees the current value
	/// rather than a copy made when reg ran.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_dir8(System.IntPtr l) {
		try {
			pushValue(l,RogueLib.DirectionHelper.dir8);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Pushes the static vec8 field with pushValue; like the other getters it takes no arguments
	/// from the stack.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_vec8(System.IntPtr l) {
		try {
			pushValue(l,RogueLib.DirectionHelper.vec8);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_vec4(System.IntPtr l) {
		try {
			pushValue(l,RogueLib.DirectionHelper.vec4);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_dir8diagonally(System.IntPtr l) {
		try {
			pushValue(l,RogueLib.DirectionHelper.dir8diagonally);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_dir8side(System.IntPtr l) {
		try {
			pushValue(l,RogueLib.DirectionHelper.dir8side);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_vec8side(System.IntPtr l) {
		try {
			pushValue(l,RogueLib.DirectionHelper.vec8side);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// The front6 and front4 getters expose direction and vector sets in matching pairs: dir8 with
	/// vec8, and dir4 with vec4.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_front6dir8(System.IntPtr l) {
		try {
			pushValue(l,RogueLib.DirectionHelper.front6dir8);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_front6vec8(System.IntPtr l) {
		try {
			pushValue(l,RogueLib.DirectionHelper.front6vec8);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_front4dir4(System.IntPtr l) {
		try {
			pushValue(l,RogueLib.DirectionHelper.front4dir4);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_front4vec4(System.IntPtr l) {
		try {
			pushValue(l,RogueLib.DirectionHelper.front4vec4);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_nearSearch8(System.IntPtr l) {
		try {
			pushValue(l,RogueLib.DirectionHelper.nearSearch8);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Pushes the static visibility8 field through pushValue, in the same way as the getters above.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_visibility8(System.IntPtr l) {
		try {
			pushValue(l,RogueLib.DirectionHelper.visibility8);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Last of the field getters; tenkeyDirection is pushed like the other static fields.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_tenkeyDirection(System.IntPtr l) {
		try {
			pushValue(l,RogueLib.DirectionHelper.tenkeyDirection);
			return 1;
		}
		catch(System.Exception e) {
			LuaInterface.LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Registers every binding on the given Lua state. getTypeTable, the addMember calls and
	/// createTypeMetatable must run in this order, because each addMember adds to the table that
	/// getTypeTable opened.
	/// </summary>
	static public void reg(System.IntPtr l) {
		getTypeTable(l,"RogueLib.DirectionHelper");
		// Methods are added without an explicit name, so each wrapper is registered under the name
		// SLua derives from the delegate.
		addMember(l,InvertDirection_s);
		addMember(l,CalcAdjoinDirection_s);
		addMember(l,CalcDirectionLong_s);
		addMember(l,calcDirectionVector_s);
		addMember(l,CalcHeadToward_s);
		addMember(l,calcDirection4_s);
		addMember(l,ConvDirectionToIndex_s);
		addMember(l,ConvDirectionToIndexStraight_s);
		addMember(l,CalcAddDirection_s);
		addMember(l,CheckVisibility_s);
		addMember(l,CheckVisibilityArea_s);
		addMember(l,CalcRayLine_s);
		addMember(l,Conv10KeyStringToDirections_s);
		addMember(l,Conv10KeyStringToBit_s);
		// Fields are registered by explicit name with a getter and a null setter, so no write path
		// is registered. The false argument marks them as static members, matching the static
		// fields they read.
		addMember(l,"dir8",get_dir8,null,false);
		addMember(l,"vec8",get_vec8,null,false);
		addMember(l,"vec4",get_vec4,null,false);
		addMember(l,"dir8diagonally",get_dir8diagonally,null,false);
		addMember(l,"dir8side",get_dir8side,null,false);
		addMember(l,"vec8side",get_vec8side,null,false);
		addMember(l,"front6dir8",get_front6dir8,null,false);
		addMember(l,"front6vec8",get_front6vec8,null,false);
		addMember(l,"front4dir4",get_front4dir4,null,false);
		addMember(l,"front4vec4",get_front4vec4,null,false);
		addMember(l,"nearSearch8",get_nearSearch8,null,false);
		addMember(l,"visibility8",get_visibility8,null,false);
		addMember(l,"tenkeyDirection",get_tenkeyDirection,null,false);
		// Finishes the table opened by getTypeTable with a null parent and ties it to the
		// DirectionHelper type, so Lua reaches these members under that type's name.
		createTypeMetatable(l,null, typeof(RogueLib.DirectionHelper));
	}
}
