/*
 * Exposes the constants of RogueLib.MAP.CONST to Lua scripts through SLua. Each get_ function
 * pushes one static value onto the Lua stack and returns 1, which is the number of results Lua
 * receives. reg must run while a Lua state is being set up. It opens the type table under the
 * dotted name, attaches every getter as a read-only static member, and then builds the metatable
 * with constructor as the way to create an instance. A managed exception in any callback is turned
 * into a Lua error that carries its text.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_RogueLib_MAP_CONST : LuaObject {
	/// <summary>
	/// The attribute lets native Lua code call this static method through a function pointer, which
	/// ahead-of-time compiled runtimes require for callbacks.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			RogueLib.MAP.CONST o;
			// Any arguments passed from Lua are ignored, and the new object is pushed as the
			// single result.
			o=new RogueLib.MAP.CONST();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			// The exception becomes a Lua error, so the script sees the full managed message and
			// stack text instead of the exception escaping into native code.
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MAX_WIDTH(IntPtr l) {
		try {
			// The value is read each time Lua accesses the member, not captured when reg runs.
			pushValue(l,RogueLib.MAP.CONST.MAX_WIDTH);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MAX_HEIGHT(IntPtr l) {
		try {
			pushValue(l,RogueLib.MAP.CONST.MAX_HEIGHT);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_FLOOR_WIDTH(IntPtr l) {
		try {
			pushValue(l,RogueLib.MAP.CONST.FLOOR_WIDTH);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_FLOOR_HEIGHT(IntPtr l) {
		try {
			pushValue(l,RogueLib.MAP.CONST.FLOOR_HEIGHT);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_FLOOR_LEFT(IntPtr l) {
		try {
			pushValue(l,RogueLib.MAP.CONST.FLOOR_LEFT);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_FLOOR_TOP(IntPtr l) {
		try {
			pushValue(l,RogueLib.MAP.CONST.FLOOR_TOP);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_FLOOR_RIGHT(IntPtr l) {
		try {
			pushValue(l,RogueLib.MAP.CONST.FLOOR_RIGHT);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_FLOOR_BOTTOM(IntPtr l) {
		try {
			pushValue(l,RogueLib.MAP.CONST.FLOOR_BOTTOM);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MAX_FOOR_ITEM(IntPtr l) {
		try {
			pushValue(l,RogueLib.MAP.CONST.MAX_FOOR_ITEM);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MAX_FOOR_TRAP(IntPtr l) {
		try {
			pushValue(l,RogueLib.MAP.CONST.MAX_FOOR_TRAP);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MAX_FOOR_EVENT(IntPtr l) {
		try {
			pushValue(l,RogueLib.MAP.CONST.MAX_FOOR_EVENT);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MAP_VIEW_DX(IntPtr l) {
		try {
			pushValue(l,RogueLib.MAP.CONST.MAP_VIEW_DX);
			// pushValue's overload is picked at compile time from the C# type of the constant, so
			// Lua receives whatever numeric kind MAP_VIEW_DX and MAP_VIEW_DY are declared as.
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MAP_VIEW_DY(IntPtr l) {
		try {
			pushValue(l,RogueLib.MAP.CONST.MAP_VIEW_DY);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ITEM_ENEMY_INDEX_START(IntPtr l) {
		try {
			pushValue(l,RogueLib.MAP.CONST.ITEM_ENEMY_INDEX_START);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ITEM_INDEX_START(IntPtr l) {
		try {
			pushValue(l,RogueLib.MAP.CONST.ITEM_INDEX_START);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MAX_ITEM_NO(IntPtr l) {
		try {
			pushValue(l,RogueLib.MAP.CONST.MAX_ITEM_NO);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MAX_ITEM_ADJUST(IntPtr l) {
		try {
			pushValue(l,RogueLib.MAP.CONST.MAX_ITEM_ADJUST);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MAPCHIP_WALL_FLOOR(IntPtr l) {
		try {
			pushValue(l,RogueLib.MAP.CONST.MAPCHIP_WALL_FLOOR);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Scripts can use RogueLib.MAP.CONST in a Lua state only after this runs. The members are
	/// added to the table that getTypeTable opens, so createTypeMetatable has to come last to
	/// finish that table.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.MAP.CONST");
		// The null setter makes each member read-only from Lua. The false flag registers it on the
		// type itself rather than on instances, so a script reads RogueLib.MAP.CONST.MAX_WIDTH
		// without creating an object.
		addMember(l,"MAX_WIDTH",get_MAX_WIDTH,null,false);
		addMember(l,"MAX_HEIGHT",get_MAX_HEIGHT,null,false);
		addMember(l,"FLOOR_WIDTH",get_FLOOR_WIDTH,null,false);
		addMember(l,"FLOOR_HEIGHT",get_FLOOR_HEIGHT,null,false);
		addMember(l,"FLOOR_LEFT",get_FLOOR_LEFT,null,false);
		addMember(l,"FLOOR_TOP",get_FLOOR_TOP,null,false);
		addMember(l,"FLOOR_RIGHT",get_FLOOR_RIGHT,null,false);
		addMember(l,"FLOOR_BOTTOM",get_FLOOR_BOTTOM,null,false);
		// These three members are registered under the exact MAX_FOOR_ spellings, so Lua scripts
		// must use the same names.
		addMember(l,"MAX_FOOR_ITEM",get_MAX_FOOR_ITEM,null,false);
		addMember(l,"MAX_FOOR_TRAP",get_MAX_FOOR_TRAP,null,false);
		addMember(l,"MAX_FOOR_EVENT",get_MAX_FOOR_EVENT,null,false);
		addMember(l,"MAP_VIEW_DX",get_MAP_VIEW_DX,null,false);
		addMember(l,"MAP_VIEW_DY",get_MAP_VIEW_DY,null,false);
		addMember(l,"ITEM_ENEMY_INDEX_START",get_ITEM_ENEMY_INDEX_START,null,false);
		addMember(l,"ITEM_INDEX_START",get_ITEM_INDEX_START,null,false);
		addMember(l,"MAX_ITEM_NO",get_MAX_ITEM_NO,null,false);
		addMember(l,"MAX_ITEM_ADJUST",get_MAX_ITEM_ADJUST,null,false);
		addMember(l,"MAPCHIP_WALL_FLOOR",get_MAPCHIP_WALL_FLOOR,null,false);
		// Passing constructor lets Lua create a CONST by calling the type, although each constant
		// can be reached without an instance.
		createTypeMetatable(l,constructor, typeof(RogueLib.MAP.CONST));
	}
}
