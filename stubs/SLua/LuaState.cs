// Stand-in for SLua's LuaSvr and LuaState: a KeraLua Lua 5.4 state with every binder's classes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;

namespace SLua
{
	public class LuaSvr
	{
		public LuaState luaState;

		/// <summary>A new state, with the Bind of each [LuaBinder] class run on it in their order.</summary>
		public LuaSvr()
		{
			luaState = new LuaState();
			var binders = new List<KeyValuePair<int, MethodInfo>>();
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type[] types;
				try {
					types = a.GetTypes();
				}
				catch (ReflectionTypeLoadException e) {
					types = e.Types.Where(t => t != null).ToArray();
				}
				foreach (var t in types) {
					var b = t.GetCustomAttribute<LuaBinderAttribute>();
					var bind = b == null ? null : t.GetMethod("Bind", BindingFlags.Public | BindingFlags.Static);
					if (bind != null)
						binders.Add(new KeyValuePair<int, MethodInfo>(b.order, bind));
				}
			}
			foreach (var b in binders.OrderBy(b => b.Key))
				b.Value.Invoke(null, new object[] { luaState.L });
		}
	}

	public class LuaState : IDisposable
	{
		static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
		// The first value a C# function returns when it raised a Lua error (see LuaObject).
		internal readonly IntPtr sentinel = Marshal.AllocHGlobal(1);

		public IntPtr L;
		internal Lua lua;
		internal int glueRef, cacheRef, plainRef, tracebackRef, lastId;
		internal readonly Dictionary<int, object> objects = new Dictionary<int, object>();
		internal readonly Dictionary<object, int> ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
		internal readonly Dictionary<Type, int> metaRefs = new Dictionary<Type, int>();
		internal readonly Dictionary<Type, int> classRefs = new Dictionary<Type, int>();
		internal readonly Dictionary<Type, int> metaOfType = new Dictionary<Type, int>();
		internal readonly System.Collections.Concurrent.ConcurrentQueue<int> released = new System.Collections.Concurrent.ConcurrentQueue<int>();

		public LuaState()
		{
			lua = new Lua(true);
			lua.Encoding = Encoding.UTF8;
			L = lua.Handle;
			lock (states)
				states[L] = this;
			lua.GetGlobal("debug");
			lua.GetField(-1, "traceback");
			tracebackRef = lua.Ref(LuaRegistry.Index);
			lua.Pop(1);
			LuaObject.init(this);
		}

		/// <summary>KeraLua's view of the state (or thread) l.</summary>
		internal static Lua luaOf(IntPtr l)
		{
			var s = Lua.FromIntPtr(l);
			s.Encoding = Encoding.UTF8;
			return s;
		}

		/// <summary>The LuaState whose main thread or coroutine l is.</summary>
		public static LuaState get(IntPtr l)
		{
			lock (states)
				return states[luaOf(l).MainThread.Handle];
		}

		/// <summary>Runs a chunk. A syntax or run-time error is thrown with Lua's message.</summary>
		public bool doBuffer(byte[] bytes, string fn, out object ret)
		{
			var status = lua.LoadBuffer(bytes, fn);
			if (status != LuaStatus.OK) {
				string err = lua.ToString(-1);
				lua.Pop(1);
				throw new Exception(err);
			}
			ret = pcall(0);
			return true;
		}

		public object doString(string str)
		{
			object ret;
			doBuffer(Encoding.UTF8.GetBytes(str), str, out ret);
			return ret;
		}

		// Calls the function under its n arguments at the top: its results (none: null, one: it,
		// more: an array), or its error thrown.
		internal object pcall(int n)
		{
			int r;
			while (released.TryDequeue(out r))
				lua.Unref(LuaRegistry.Index, r);
			int func = lua.GetTop() - n;
			lua.RawGetInteger(LuaRegistry.Index, tracebackRef);
			lua.Insert(func);
			if (lua.PCall(n, -1, func) != LuaStatus.OK) {
				string err = lua.ToString(-1);
				lua.SetTop(func - 1);
				throw new Exception(err);
			}
			int count = lua.GetTop() - func;
			var ret = new object[count];
			for (int i = 0; i < count; i++)
				ret[i] = LuaObject.checkVar(L, func + 1 + i, typeof(object));
			lua.SetTop(func - 1);
			return count == 0 ? null : count == 1 ? ret[0] : ret;
		}

		/// <summary>The value at a dotted path from the globals, e.g. "CoroutineWrapper.Create".</summary>
		object getObject(string path)
		{
			int top = lua.GetTop();
			lua.PushGlobalTable();
			foreach (var key in path.Split('.')) {
				if (lua.Type(-1) != LuaType.Table && lua.Type(-1) != LuaType.UserData) {
					lua.SetTop(top);
					return null;
				}
				lua.GetField(-1, key);
			}
			object o = LuaObject.checkVar(L, -1, typeof(object));
			lua.SetTop(top);
			return o;
		}

		public LuaFunction getFunction(string key)
		{
			return getObject(key) as LuaFunction;
		}

		public LuaTable getTable(string key)
		{
			return getObject(key) as LuaTable;
		}

		public void Dispose()
		{
			lock (states)
				states.Remove(L);
			lua.Close();
			Marshal.FreeHGlobal(sentinel);
		}
	}
}
