// Stand-in for SLua's LuaInterface.LuaDLL (the Lua C API), handed on to KeraLua's Lua 5.4.
using System;
using SLua;

namespace LuaInterface
{
	public static class LuaDLL
	{
		/// <summary>
		/// Raises a Lua error with the message. The C# function that calls it returns normally;
		/// the Lua side of its binding then raises the error (see LuaObject.wrap), so no long
		/// jump ever crosses a managed frame.
		/// </summary>
		public static int luaL_error(IntPtr l, string message)
		{
			LuaObject.pendingError = message;
			return 0;
		}

		public static int lua_gettop(IntPtr l)
		{
			return LuaState.luaOf(l).GetTop();
		}

		public static void lua_pop(IntPtr l, int n)
		{
			LuaState.luaOf(l).Pop(n);
		}
	}
}
