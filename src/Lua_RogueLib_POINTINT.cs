/*
 * Exposes a POINTINT's constructors, its Set method and its Point and Value properties to Lua
 * through SLua callbacks. reg fills the type table with these callbacks and then builds the
 * metatable with POINT as its parent. Each wrapper reads the Lua stack, calls the C# member and
 * returns how many results it pushed, and turns any C# exception into a Lua error that carries the
 * exception text.
 */
using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds RogueLib.POINTINT to Lua: a point with an integer value, built on POINT's binding.
/// </summary>
public class Lua_RogueLib_POINTINT : LuaObject {
	/// <summary>
	/// Picks the overload by argument count alone. Slot 1 is never read as an argument, so argc 1
	/// means no arguments, 2 means one POINTINT to copy from, and 4 means three ints at slots 2 to
	/// 4. Any other count, such as 3, falls through to the failure error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			RogueLib.POINTINT o;
			if(argc==1){
				o=new RogueLib.POINTINT();
				pushValue(l,o);
				return 1;
			}
			else if(argc==2){
				RogueLib.POINTINT a1;
				checkType(l,2,out a1);
				o=new RogueLib.POINTINT(a1);
				pushValue(l,o);
				return 1;
			}
			else if(argc==4){
				int a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				int a3;
				checkType(l,4,out a3);
				o=new RogueLib.POINTINT(a1,a2,a3);
				pushValue(l,o);
				return 1;
			}
			// luaL_error raises a Lua error and does not return normally, so the return 0 that
			// follows only satisfies the C# signature.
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
			RogueLib.POINTINT self=(RogueLib.POINTINT)checkSelf(l);
			RogueLib.POINTINT a1;
			checkType(l,2,out a1);
			// Set returns nothing in C#, so the wrapper returns 0 and Lua receives no values.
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
			RogueLib.POINTINT self=(RogueLib.POINTINT)checkSelf(l);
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
			RogueLib.POINTINT self=(RogueLib.POINTINT)checkSelf(l);
			RogueLib.POINT v;
			// The new POINT comes from slot 2 through checkType, so a value that cannot convert
			// raises an error before Point is assigned.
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
			RogueLib.POINTINT self=(RogueLib.POINTINT)checkSelf(l);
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
			RogueLib.POINTINT self=(RogueLib.POINTINT)checkSelf(l);
			int v;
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
		getTypeTable(l,"RogueLib.POINTINT");
		addMember(l,Set);
		// The final true registers Point and Value as instance members; each of their accessors
		// takes the object from slot 1 with checkSelf.
		addMember(l,"Point",get_Point,set_Point,true);
		addMember(l,"Value",get_Value,set_Value,true);
		// Passing POINT as the base type lets Lua reach POINT's members on a POINTINT value as
		// well.
		createTypeMetatable(l,constructor, typeof(RogueLib.POINTINT),typeof(RogueLib.POINT));
	}
}
