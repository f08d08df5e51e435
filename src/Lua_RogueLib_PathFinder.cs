/*
 * Exposes PathFinder's search methods and its static BLOCKED value to Lua. Each method wrapper
 * takes the PathFinder from stack slot 1, reads the remaining arguments from slot 2 on, calls the
 * C# method of the same name and pushes the result. Callback arguments are read as Stepable or
 * Predicate<POINT> delegates. Methods that take the grid by ref push the grid back as a second
 * result, because Lua has no by-ref parameters.
 */
using System;
using LuaInterface;
using SLua;
using System.Collections.Generic;
using RogueLib.Algorithm.AStar;
using static RogueLib.PathFinder;
/// <summary>
/// Binds RogueLib.PathFinder to Lua: searching paths and the nearest reachable point on the map.
/// </summary>
public class Lua_RogueLib_PathFinder : LuaObject {
	/// <summary>
	/// Any values passed from Lua are ignored; the argument count is not checked before the
	/// parameterless PathFinder is built.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			RogueLib.PathFinder o;
			o=new RogueLib.PathFinder();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindPath(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// argc includes the object in slot 1, so 6 means five arguments: a GridData grid, two
			// POINTs, a bool and an int. The grid goes in by ref and is pushed after the path, so
			// a call such as local path, grid = pf:FindPath(grid, a, b, flag, n) receives two
			// values.
			if(argc==6){
				RogueLib.PathFinder self=(RogueLib.PathFinder)checkSelf(l);
				GridData[,] a1;
				checkType(l,2,out a1);
				RogueLib.POINT a2;
				checkType(l,3,out a2);
				RogueLib.POINT a3;
				checkType(l,4,out a3);
				bool a4;
				checkType(l,5,out a4);
				int a5;
				checkType(l,6,out a5);
				var ret=self.FindPath(ref a1,a2,a3,a4,a5);
				pushValue(l,ret);
				pushValue(l,a1);
				return 2;
			}
			else if(argc==5){
				RogueLib.PathFinder self=(RogueLib.PathFinder)checkSelf(l);
				RogueLib.POINT a1;
				checkType(l,2,out a1);
				RogueLib.POINT a2;
				checkType(l,3,out a2);
				int a3;
				checkType(l,4,out a3);
				Stepable a4;
				// checkDelegate turns the Lua value at slot 5 into a Stepable, so the C# search
				// calls into Lua whenever it invokes the delegate.
				LuaDelegation.checkDelegate(l,5,out a4);
				var ret=self.FindPath(a1,a2,a3,a4);
				pushValue(l,ret);
				return 1;
			}
			LuaDLL.luaL_error(l,"No matched override function to call");
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindPathForStraightlineDistance(IntPtr l) {
		try {
			RogueLib.PathFinder self=(RogueLib.PathFinder)checkSelf(l);
			GridData[,] a1;
			checkType(l,2,out a1);
			RogueLib.POINT a2;
			checkType(l,3,out a2);
			RogueLib.POINT a3;
			checkType(l,4,out a3);
			bool a4;
			checkType(l,5,out a4);
			int a5;
			checkType(l,6,out a5);
			var ret=self.FindPathForStraightlineDistance(ref a1,a2,a3,a4,a5);
			pushValue(l,ret);
			pushValue(l,a1);
			return 2;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindAround(IntPtr l) {
		try {
			RogueLib.PathFinder self=(RogueLib.PathFinder)checkSelf(l);
			RogueLib.POINT a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			bool a3;
			checkType(l,4,out a3);
			Predicate<RogueLib.POINT> a4;
			// The Predicate<POINT> is read with checkType, while the Stepable callbacks in this
			// class go through LuaDelegation.checkDelegate.
			checkType(l,5,out a4);
			var ret=self.FindAround(a1,a2,a3,a4);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindNearest(IntPtr l) {
		try {
			RogueLib.PathFinder self=(RogueLib.PathFinder)checkSelf(l);
			RogueLib.POINT a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			bool a3;
			checkType(l,4,out a3);
			Predicate<RogueLib.POINT> a4;
			checkType(l,5,out a4);
			var ret=self.FindNearest(a1,a2,a3,a4);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindStraight(IntPtr l) {
		try {
			RogueLib.PathFinder self=(RogueLib.PathFinder)checkSelf(l);
			RogueLib.POINT a1;
			checkType(l,2,out a1);
			RogueLib.DIRECTION a2;
			// checkEnum reads the DIRECTION at slot 3 as a Lua number.
			checkEnum(l,3,out a2);
			int a3;
			checkType(l,4,out a3);
			bool a4;
			checkType(l,5,out a4);
			Stepable a5;
			LuaDelegation.checkDelegate(l,6,out a5);
			var ret=self.FindStraight(a1,a2,a3,a4,a5);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindFill(IntPtr l) {
		try {
			RogueLib.PathFinder self=(RogueLib.PathFinder)checkSelf(l);
			RogueLib.POINT a1;
			checkType(l,2,out a1);
			bool a2;
			checkType(l,3,out a2);
			Stepable a3;
			// FindFill reads a POINT, a bool and then the Stepable from slot 4, three arguments in
			// all.
			LuaDelegation.checkDelegate(l,4,out a3);
			var ret=self.FindFill(a1,a2,a3);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindOneWay(IntPtr l) {
		try {
			RogueLib.PathFinder self=(RogueLib.PathFinder)checkSelf(l);
			RogueLib.POINT a1;
			checkType(l,2,out a1);
			RogueLib.DIRECTION a2;
			checkEnum(l,3,out a2);
			Stepable a3;
			LuaDelegation.checkDelegate(l,4,out a3);
			Predicate<RogueLib.POINT> a4;
			checkType(l,5,out a4);
			var ret=self.FindOneWay(a1,a2,a3,a4);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindOneWay2(IntPtr l) {
		try {
			RogueLib.PathFinder self=(RogueLib.PathFinder)checkSelf(l);
			RogueLib.POINT a1;
			checkType(l,2,out a1);
			RogueLib.DIRECTION a2;
			checkEnum(l,3,out a2);
			// FindOneWay2 takes only a POINT and a DIRECTION and has no callback argument.
			var ret=self.FindOneWay2(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_BLOCKED(IntPtr l) {
		try {
			// BLOCKED is static, so this getter reads no object from the stack.
			pushValue(l,RogueLib.PathFinder.BLOCKED);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.PathFinder");
		addMember(l,FindPath);
		addMember(l,FindPathForStraightlineDistance);
		addMember(l,FindAround);
		addMember(l,FindNearest);
		addMember(l,FindStraight);
		addMember(l,FindFill);
		addMember(l,FindOneWay);
		addMember(l,FindOneWay2);
		// Registered with a null setter and false, so Lua can read BLOCKED as a static member but
		// cannot assign it.
		addMember(l,"BLOCKED",get_BLOCKED,null,false);
		// No base type is given, so PathFinder's metatable has no parent in Lua.
		createTypeMetatable(l,constructor, typeof(RogueLib.PathFinder));
	}
}
