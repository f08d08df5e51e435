/*
 * Gives Lua the same surface for POINTSTRING that the POINTINT binding gives for integers: three
 * constructors, Set, and the Point and Value properties, with Value held as a string. The
 * callbacks are registered into the type table by reg, which then sets POINT as the parent type.
 * Every wrapper reports a C# exception to Lua as an error that holds the exception text.
 */
using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds RogueLib.POINTSTRING to Lua: a point with a string value, built on POINT's binding.
/// </summary>
public class Lua_RogueLib_POINTSTRING : LuaObject {
	/// <summary>
	/// Slot 1 is not counted as an argument, so argc 1 builds an empty value, argc 2 copies a
	/// POINTSTRING from slot 2, and argc 4 reads two ints followed by a string at slot 4. A count
	/// of 3 or above 4 reaches the failure error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			RogueLib.POINTSTRING o;
			if(argc==1){
				o=new RogueLib.POINTSTRING();
				pushValue(l,o);
				return 1;
			}
			else if(argc==2){
				RogueLib.POINTSTRING a1;
				checkType(l,2,out a1);
				o=new RogueLib.POINTSTRING(a1);
				pushValue(l,o);
				return 1;
			}
			else if(argc==4){
				int a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				string a3;
				checkType(l,4,out a3);
				o=new RogueLib.POINTSTRING(a1,a2,a3);
				pushValue(l,o);
				return 1;
			}
			LuaDLL.luaL_error(l,"New object failed.");
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Set(IntPtr l) {
		try {
			RogueLib.POINTSTRING self=(RogueLib.POINTSTRING)checkSelf(l);
			RogueLib.POINTSTRING a1;
			checkType(l,2,out a1);
			// The POINTSTRING passed to Set is read from slot 2; no result is pushed, so Lua sees
			// nothing returned.
			self.Set(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Point(IntPtr l) {
		try {
			RogueLib.POINTSTRING self=(RogueLib.POINTSTRING)checkSelf(l);
			pushValue(l,self.Point);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Point(IntPtr l) {
		try {
			RogueLib.POINTSTRING self=(RogueLib.POINTSTRING)checkSelf(l);
			RogueLib.POINT v;
			checkType(l,2,out v);
			self.Point=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Value(IntPtr l) {
		try {
			RogueLib.POINTSTRING self=(RogueLib.POINTSTRING)checkSelf(l);
			pushValue(l,self.Value);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Value(IntPtr l) {
		try {
			RogueLib.POINTSTRING self=(RogueLib.POINTSTRING)checkSelf(l);
			string v;
			// Unlike the POINTINT binding, Value is read here with the string overload of
			// checkType, so the setter expects a Lua string at slot 2.
			checkType(l,2,out v);
			self.Value=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.POINTSTRING");
		addMember(l,Set);
		// true marks Point and Value as instance members; their getters push one value and their
		// setters return none.
		addMember(l,"Point",get_Point,set_Point,true);
		addMember(l,"Value",get_Value,set_Value,true);
		// POINT is named as the parent type, so lookups that miss on POINTSTRING continue into
		// POINT's members.
		createTypeMetatable(l,constructor, typeof(RogueLib.POINTSTRING),typeof(RogueLib.POINT));
	}
}
