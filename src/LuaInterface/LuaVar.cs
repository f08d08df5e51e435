/*
 * Interop types for the Lua native API: a reader-state struct, delegates that take the raw Lua
 * state pointer, and thread status codes numbered as in the Lua C API. ReaderInfo is passed by
 * reference so a chunk reader can update chunkData and finished between calls.
 */
using System;

namespace LuaInterface{	
    public struct ReaderInfo
    {
        public string chunkData;
        public bool finished;
    }

    public delegate int LuaCSFunction (IntPtr luaState);
    public delegate string LuaChunkReader(IntPtr luaState, ref ReaderInfo data, ref uint size);
    public delegate int LuaFunctionCallback(IntPtr luaState);


    public enum LuaThreadStatus
    {
        LUA_YIELD = 1,
        LUA_ERRRUN = 2,
        LUA_ERRSYNTAX = 3,
        LUA_ERRMEM = 4,
        LUA_ERRERR = 5,
    }
}
