// Stand-in for SLua's LuaVar, LuaFunction and LuaTable: Lua values held from C# by a registry reference.
using System;
using System.Collections;
using System.Collections.Generic;
using KeraLua;

namespace SLua
{
	public class LuaVar : IDisposable
	{
		protected LuaState state;
		protected int valueref;

		public LuaVar(LuaState state, int valueref)
		{
			this.state = state;
			this.valueref = valueref;
		}

		internal LuaState owner
		{
			get { return state; }
		}

		internal void push(Lua L)
		{
			L.RawGetInteger(LuaRegistry.Index, valueref);
		}

		public void Dispose()
		{
			if (valueref != 0)
				state.lua.Unref(LuaRegistry.Index, valueref);
			valueref = 0;
			GC.SuppressFinalize(this);
		}

		// The collector's thread must not touch Lua: the state lets the reference go on its next call.
		~LuaVar()
		{
			if (valueref != 0)
				state.released.Enqueue(valueref);
		}
	}

	public class LuaFunction : LuaVar
	{
		public LuaFunction(LuaState state, int valueref) : base(state, valueref)
		{
		}

		/// <summary>Calls the function: its results (none: null, one: it, more: an array); a Lua error is thrown.</summary>
		public object call(params object[] args)
		{
			push(state.lua);
			args = args ?? new object[0];
			foreach (var a in args)
				LuaObject.pushValue(state.L, a);
			return state.pcall(args.Length);
		}
	}

	public class LuaTable : LuaVar, IEnumerable<LuaTable.TablePair>
	{
		public struct TablePair
		{
			public object key;
			public object value;
		}

		public LuaTable(LuaState state, int valueref) : base(state, valueref)
		{
		}

		public IEnumerator<TablePair> GetEnumerator()
		{
			var L = state.lua;
			var pairs = new List<TablePair>();
			push(L);
			L.PushNil();
			while (L.Next(-2)) {
				pairs.Add(new TablePair { key = LuaObject.checkVar(state.L, -2, typeof(object)), value = LuaObject.checkVar(state.L, -1, typeof(object)) });
				L.Pop(1);
			}
			L.Pop(1);
			return pairs.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
