/*
 * Exposes RogueDataManager to Lua: a constructor, InitializeRandom, and the static Instance and
 * Random values as read-only members. The metatable uses MonoBehaviour as its parent type.
 */
using System;
using LuaInterface;
using SLua;
using UnityEngine;
using RogueLib.Random;
/// <summary>
/// Binds RogueLib.RogueDataManager to Lua: the instance and the game's random generator.
/// </summary>
public class Lua_RogueLib_RogueDataManager : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			RogueLib.RogueDataManager o;
			o=new RogueLib.RogueDataManager();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int InitializeRandom(IntPtr l) {
		try {
			RogueLib.RogueDataManager self=(RogueLib.RogueDataManager)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			// The two ints from slots 2 and 3 are passed in order, and InitializeRandom's return
			// value is pushed as one result.
			var ret=self.InitializeRandom(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Instance(IntPtr l) {
		try {
			// Instance is static, so no object is read from the stack and the getter works from
			// the type table.
			pushValue(l,RogueLib.RogueDataManager.Instance);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Random(IntPtr l) {
		try {
			// Random is read statically in the same way as Instance and has no setter.
			pushValue(l,RogueLib.RogueDataManager.Random);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.RogueDataManager");
		addMember(l,InitializeRandom);
		addMember(l,"Instance",get_Instance,null,false);
		addMember(l,"Random",get_Random,null,false);
		// MonoBehaviour given as the parent type lets member lookups on a RogueDataManager
		// continue into MonoBehaviour's binding.
		createTypeMetatable(l,constructor, typeof(RogueLib.RogueDataManager),typeof(UnityEngine.MonoBehaviour));
	}
}
