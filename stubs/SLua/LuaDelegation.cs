// Stand-in for SLua's LuaDelegation: a Lua function handed to C# as a delegate of the type asked.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using KeraLua;

namespace SLua
{
	public class LuaDelegation : LuaObject
	{
		// One delegate for each function and type, so that "-=" removes what "+=" added.
		static readonly Dictionary<KeyValuePair<IntPtr, Type>, Delegate> made = new Dictionary<KeyValuePair<IntPtr, Type>, Delegate>();

		/// <summary>
		/// Reads the function at p as a delegate: 0 for a plain function (assign), or from a table
		/// { "+=", f } or { "-=", f } 1 (add) or 2 (remove).
		/// </summary>
		public static int checkDelegate<T>(IntPtr l, int p, out T ua) where T : class
		{
			var L = lua(l);
			int op = 0;
			if (L.Type(p) == LuaType.Table) {
				L.RawGetInteger(p, 1);
				string s = L.ToString(-1, false);
				op = s == "+=" ? 1 : s == "-=" ? 2 : 0;
				L.RawGetInteger(p, 2);
				object f = checkVar(l, -1, typeof(T));
				L.Pop(2);
				ua = (T)f;
				return op;
			}
			ua = (T)checkVar(l, p, typeof(T));
			return op;
		}

		internal static Delegate make(LuaFunction f, Type t)
		{
			var L = f.owner.lua;
			f.push(L);
			var key = new KeyValuePair<IntPtr, Type>(L.ToPointer(-1), t);
			L.Pop(1);
			Delegate d;
			if (made.TryGetValue(key, out d)) {
				f.Dispose();
				return d;
			}
			var invoke = t.GetMethod("Invoke");
			var ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
			Expression body = Expression.Call(Expression.Constant(f), typeof(LuaFunction).GetMethod("call"),
				Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object)))));
			if (invoke.ReturnType != typeof(void))
				body = Expression.Convert(Expression.Call(typeof(LuaObject).GetMethod("convert", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static),
					body, Expression.Constant(invoke.ReturnType)), invoke.ReturnType);
			d = Expression.Lambda(t, body, ps).Compile();
			made[key] = d;
			return d;
		}
	}
}
