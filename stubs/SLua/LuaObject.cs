// Stand-in for SLua's LuaObject: the helpers the Lua_* wrappers call, on KeraLua's Lua 5.4.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using KeraLua;
using LuaInterface;

namespace SLua
{
	public class LuaObject
	{
		/// <summary>The message of the luaL_error raised by the C# function running now.</summary>
		[ThreadStatic]
		internal static string pendingError;

		// The native side holds only function pointers: keep every delegate handed to it.
		static readonly Dictionary<Delegate, KeraLua.LuaFunction> natives = new Dictionary<Delegate, KeraLua.LuaFunction>();

		// Run once in each state. It returns the Lua half of the binding: wrap turns a C#
		// function into a Lua one that raises the error the C# function reported; class, member,
		// property and finish build a class's tables as its reg calls them.
		const string glue = @"
local sentinel, gc, tostr = ...
local error, pairs, rawget, rawset, setmetatable, type = error, pairs, rawget, rawset, setmetatable, type
local function check(a, ...)
	if a == sentinel then error((...), 0) end
	return a, ...
end
local function wrap(f)
	return function(...) return check(f(...)) end
end
local ops = { op_Addition = '__add', op_Subtraction = '__sub', op_Multiply = '__mul', op_Division = '__div',
	op_Modulus = '__mod', op_UnaryNegation = '__unm', op_Equality = '__eq', op_LessThan = '__lt',
	op_LessThanOrEqual = '__le' }
local function find(c, part, k)
	while c do
		local v = c[part][k]
		if v ~= nil then return v end
		c = c.parent
	end
end
local function class(name)
	return { name = name, methods = {}, getters = {}, setters = {}, smethods = {}, sgetters = {}, ssetters = {}, ops = {} }
end
local function member(c, name, f, static)
	f = wrap(f)
	if static then c.smethods[name] = f return end
	c.methods[name] = f
	if ops[name] then c.ops[ops[name]] = f end
end
local function property(c, name, get, set, inst)
	if get then (inst and c.getters or c.sgetters)[name] = wrap(get) end
	if set then (inst and c.setters or c.ssetters)[name] = wrap(set) end
end
local function instancemeta(c)
	local mt = { __cs = true, __name = c.name, __gc = gc, __tostring = tostr }
	local p = c
	while p do
		for k, v in pairs(p.ops) do if mt[k] == nil then mt[k] = v end end
		p = p.parent
	end
	mt.__index = function(o, k)
		local m = find(c, 'methods', k)
		if m ~= nil then return m end
		local g = find(c, 'getters', k)
		if g then return g(o) end
	end
	mt.__newindex = function(o, k, v)
		local s = find(c, 'setters', k)
		if not s then error('cannot set ' .. tostring(k) .. ' of ' .. c.name, 2) end
		s(o, v)
	end
	return mt
end
local function place(name)
	local t = _G
	for n in name:gmatch('[^%.]+') do
		local v = rawget(t, n)
		if type(v) ~= 'table' then v = {} rawset(t, n, v) end
		t = v
	end
	return t
end
local function finish(c, ctor, parent)
	c.parent = parent
	local st = place(c.name)
	ctor = ctor and wrap(ctor)
	setmetatable(st, {
		__index = function(s, k)
			local m = find(c, 'smethods', k)
			if m ~= nil then return m end
			local g = find(c, 'sgetters', k)
			if g then return g(s) end
		end,
		__newindex = function(s, k, v)
			local f = find(c, 'ssetters', k)
			if f then f(s, v) else rawset(s, k, v) end
		end,
		__call = function(s, ...)
			if not ctor then error('cannot create ' .. c.name, 2) end
			return ctor(s, ...)
		end })
	c.static = st
	return instancemeta(c)
end
return { wrap = wrap, place = place, class = class, member = member, property = property, finish = finish, plain = instancemeta(class('object')) }
";

		internal static Lua lua(IntPtr l)
		{
			return LuaState.luaOf(l);
		}

		static KeraLua.LuaFunction native(Delegate f)
		{
			lock (natives) {
				KeraLua.LuaFunction n;
				if (!natives.TryGetValue(f, out n)) {
					var cs = (Func<IntPtr, int>)Delegate.CreateDelegate(typeof(Func<IntPtr, int>), f.Target, f.Method);
					n = l => call(l, cs);
					natives[f] = n;
				}
				return n;
			}
		}

		// Runs a C# function called from Lua. A luaL_error it made, or an exception, goes back to
		// the Lua half of the binding as (sentinel, message), which raises it there.
		static int call(IntPtr l, Func<IntPtr, int> f)
		{
			string outer = pendingError;
			pendingError = null;
			int n;
			try {
				n = f(l);
			}
			catch (Exception e) {
				pendingError = e.ToString();
				n = 0;
			}
			string err = pendingError;
			pendingError = outer;
			if (err == null)
				return n;
			var L = lua(l);
			L.PushLightUserData(LuaState.get(l).sentinel);
			L.PushString(err);
			return 2;
		}

		internal static void init(LuaState s)
		{
			var L = s.lua;
			if (L.LoadString(glue, "slua") != LuaStatus.OK)
				throw new Exception(L.ToString(-1));
			L.PushLightUserData(s.sentinel);
			L.PushCFunction(native(new LuaCSFunction(gc)));
			L.PushCFunction(native(new LuaCSFunction(tostring)));
			L.Call(3, 1);
			s.glueRef = L.Ref(LuaRegistry.Index);
			L.NewTable();
			L.NewTable();
			L.PushString("v");
			L.SetField(-2, "__mode");
			L.SetMetaTable(-2);
			s.cacheRef = L.Ref(LuaRegistry.Index);
			s.plainRef = glueField(L, s, "plain");
		}

		// Pushes glue[name].
		static void pushGlue(Lua L, LuaState s, string name)
		{
			L.RawGetInteger(LuaRegistry.Index, s.glueRef);
			L.GetField(-1, name);
			L.Remove(-2);
		}

		static int glueField(Lua L, LuaState s, string name)
		{
			pushGlue(L, s, name);
			return L.Ref(LuaRegistry.Index);
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int gc(IntPtr l)
		{
			var s = LuaState.get(l);
			int id = Marshal.ReadInt32(lua(l).ToUserData(1));
			object o;
			if (s.objects.TryGetValue(id, out o)) {
				s.objects.Remove(id);
				int cur;
				if (o != null && s.ids.TryGetValue(o, out cur) && cur == id)
					s.ids.Remove(o);
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int tostring(IntPtr l)
		{
			object o = checkVar(l, 1, typeof(object));
			lua(l).PushString(o == null ? "null" : o.ToString());
			return 1;
		}

		#region reg helpers
		/// <summary>Starts the class named t (a dotted path from the globals): leaves its record on the stack.</summary>
		public static void getTypeTable(IntPtr l, string t)
		{
			var L = lua(l);
			pushGlue(L, LuaState.get(l), "class");
			L.PushString(t);
			L.Call(1, 1);
		}

		/// <summary>Starts the enum named t (a dotted path from the globals): leaves its table on the stack.</summary>
		public static void getEnumTable(IntPtr l, string t)
		{
			var L = lua(l);
			pushGlue(L, LuaState.get(l), "place");
			L.PushString(t);
			L.Call(1, 1);
		}

		/// <summary>Sets a value of the enum begun by getEnumTable.</summary>
		public static void addMember(IntPtr l, int v, string name)
		{
			var L = lua(l);
			L.PushInteger(v);
			L.SetField(-2, name);
		}

		/// <summary>Adds a method; a name ending in _s is static, op_* also sets the operator.</summary>
		public static void addMember(IntPtr l, LuaCSFunction f)
		{
			string name = f.Method.Name;
			bool isStatic = name.EndsWith("_s");
			if (isStatic)
				name = name.Substring(0, name.Length - 2);
			var L = lua(l);
			pushGlue(L, LuaState.get(l), "member");
			L.PushCopy(-2);
			L.PushString(name);
			L.PushCFunction(native(f));
			L.PushBoolean(isStatic);
			L.Call(4, 0);
		}

		/// <summary>Adds a property; instance tells whether its getter and setter take self.</summary>
		public static void addMember(IntPtr l, string name, LuaCSFunction get, LuaCSFunction set, bool instance)
		{
			var L = lua(l);
			pushGlue(L, LuaState.get(l), "property");
			L.PushCopy(-2);
			L.PushString(name);
			pushFunction(L, get);
			pushFunction(L, set);
			L.PushBoolean(instance);
			L.Call(5, 0);
		}

		static void pushFunction(Lua L, LuaCSFunction f)
		{
			if (f == null)
				L.PushNil();
			else
				L.PushCFunction(native(f));
		}

		/// <summary>
		/// Ends the class begun by getTypeTable: its static table goes to its path, called as a
		/// function it runs con, and objects of self (or of a subclass not bound itself) pushed to
		/// Lua get its members, then parent's if parent is bound.
		/// </summary>
		public static void createTypeMetatable(IntPtr l, LuaCSFunction con, Type self, Type parent = null)
		{
			var L = lua(l);
			var s = LuaState.get(l);
			pushGlue(L, s, "finish");
			L.PushCopy(-2);
			pushFunction(L, con);
			int pref;
			if (parent != null && s.classRefs.TryGetValue(parent, out pref))
				L.RawGetInteger(LuaRegistry.Index, pref);
			else
				L.PushNil();
			L.Call(3, 1);
			s.metaRefs[self] = L.Ref(LuaRegistry.Index);
			s.classRefs[self] = L.Ref(LuaRegistry.Index);
			s.metaOfType.Clear();
		}
		#endregion

		#region values from Lua
		public static object checkSelf(IntPtr l)
		{
			object o = checkVar(l, 1, typeof(object));
			if (o == null || o is LuaVar)
				throw new Exception("arg 1 expect self, but get " + lua(l).TypeName(1));
			return o;
		}

		public static void checkType<T>(IntPtr l, int p, out T v)
		{
			object o = checkVar(l, p, typeof(T));
			if (o == null && typeof(T).IsValueType && Nullable.GetUnderlyingType(typeof(T)) == null && typeof(T) != typeof(bool))
				throw new Exception(string.Format("arg {0} expects {1}, got {2}", p, typeof(T).Name, lua(l).TypeName(p)));
			v = o == null ? default(T) : (T)o;
		}

		public static void checkEnum<T>(IntPtr l, int p, out T v)
		{
			checkType(l, p, out v);
		}

		/// <summary>The values from p to the top, as one array (or the one table there, as C# takes an array for params).</summary>
		public static void checkParams<T>(IntPtr l, int p, out T[] v)
		{
			int top = lua(l).GetTop();
			if (top == p && typeof(T) != typeof(object) && lua(l).Type(p) == LuaType.Table) {
				checkType(l, p, out v);
				return;
			}
			v = new T[Math.Max(0, top - p + 1)];
			for (int i = 0; i < v.Length; i++)
				checkType(l, p + i, out v[i]);
		}

		/// <summary>Whether the values from 'from' to total can be read as the types t.</summary>
		public static bool matchType(IntPtr l, int total, int from, params Type[] t)
		{
			if (total - from + 1 != t.Length)
				return false;
			for (int i = 0; i < t.Length; i++)
				if (!matchType(l, from + i, t[i]))
					return false;
			return true;
		}

		static bool matchType(IntPtr l, int p, Type t)
		{
			var L = lua(l);
			if (t == typeof(object))
				return true;
			switch (L.Type(p)) {
			case LuaType.None:
			case LuaType.Nil:
				return !t.IsValueType || Nullable.GetUnderlyingType(t) != null;
			case LuaType.Boolean:
				return t == typeof(bool);
			case LuaType.Number:
				return t.IsPrimitive && t != typeof(bool) || t.IsEnum;
			case LuaType.String:
				return t == typeof(string);
			case LuaType.Function:
				return t == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(t);
			case LuaType.Table:
				return t == typeof(LuaTable) || t.IsArray || typeof(IList).IsAssignableFrom(t);
			default:
				return t.IsInstanceOfType(checkVar(l, p, typeof(object)));
			}
		}

		/// <summary>The Lua value at p as a C# value of type t (object: as it comes).</summary>
		internal static object checkVar(IntPtr l, int p, Type t)
		{
			var L = lua(l);
			p = L.AbsIndex(p);
			switch (L.Type(p)) {
			case LuaType.None:
			case LuaType.Nil:
				return null;
			case LuaType.Boolean:
				return convert(L.ToBoolean(p), t);
			case LuaType.Number:
				return convert(L.IsInteger(p) && t != typeof(object) ? (object)L.ToInteger(p) : L.ToNumber(p), t);
			case LuaType.String:
				return convert(L.ToString(p, false), t);
			case LuaType.Table:
				if (t.IsArray || t.IsGenericType && typeof(IList).IsAssignableFrom(t))
					return toList(l, p, t);
				return new LuaTable(LuaState.get(l), refAt(L, p));
			case LuaType.Function:
				var f = new LuaFunction(LuaState.get(l), refAt(L, p));
				return typeof(Delegate).IsAssignableFrom(t) ? LuaDelegation.make(f, t) : f;
			case LuaType.UserData:
				int id;
				if (isObject(L, p, out id)) {
					object o;
					LuaState.get(l).objects.TryGetValue(id, out o);
					return convert(o, t);
				}
				break;
			}
			return new LuaVar(LuaState.get(l), refAt(L, p));
		}

		static int refAt(Lua L, int p)
		{
			L.PushCopy(p);
			return L.Ref(LuaRegistry.Index);
		}

		static bool isObject(Lua L, int p, out int id)
		{
			id = 0;
			if (!L.GetMetaTable(p))
				return false;
			L.GetField(-1, "__cs");
			bool ours = L.ToBoolean(-1);
			L.Pop(2);
			if (ours)
				id = Marshal.ReadInt32(L.ToUserData(p));
			return ours;
		}

		static object toList(IntPtr l, int p, Type t)
		{
			var L = lua(l);
			int n = (int)L.RawLen(p);
			Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
			IList list = t.IsArray ? (IList)Array.CreateInstance(e, n) : (IList)Activator.CreateInstance(t);
			for (int i = 1; i <= n; i++) {
				L.RawGetInteger(p, i);
				object v = checkVar(l, L.GetTop(), e);
				L.Pop(1);
				if (t.IsArray)
					list[i - 1] = v;
				else
					list.Add(v);
			}
			return list;
		}

		/// <summary>o as type t: numbers, enums and strings converted, anything else as it is.</summary>
		internal static object convert(object o, Type t)
		{
			if (o == null || t == typeof(object) || t.IsInstanceOfType(o))
				return o;
			Type u = Nullable.GetUnderlyingType(t) ?? t;
			if (u.IsEnum)
				return Enum.ToObject(u, Convert.ToInt64(o));
			if (o is IConvertible && typeof(IConvertible).IsAssignableFrom(u))
				return Convert.ChangeType(o, u, System.Globalization.CultureInfo.InvariantCulture);
			return o;
		}
		#endregion

		#region values to Lua
		public static void pushEnum(IntPtr l, int e)
		{
			lua(l).PushInteger(e);
		}

		public static void pushValue(IntPtr l, object o)
		{
			var L = lua(l);
			if (o == null) {
				L.PushNil();
				return;
			}
			switch (Type.GetTypeCode(o.GetType())) {
			case TypeCode.Boolean:
				L.PushBoolean((bool)o);
				return;
			case TypeCode.String:
			case TypeCode.Char:
				L.PushString(o.ToString());
				return;
			case TypeCode.SByte:
			case TypeCode.Byte:
			case TypeCode.Int16:
			case TypeCode.UInt16:
			case TypeCode.Int32:
			case TypeCode.UInt32:
			case TypeCode.Int64:
				L.PushInteger(Convert.ToInt64(o));
				return;
			case TypeCode.UInt64:
			case TypeCode.Single:
			case TypeCode.Double:
			case TypeCode.Decimal:
				L.PushNumber(Convert.ToDouble(o));
				return;
			}
			var v = o as LuaVar;
			if (v != null) {
				v.push(L);
				return;
			}
			pushObject(L, LuaState.get(l), o);
		}

		// A C# object goes to Lua as a userdata holding its id, with the metatable of its class;
		// the same object pushed again is the same userdata while Lua keeps it.
		static void pushObject(Lua L, LuaState s, object o)
		{
			bool byRef = !o.GetType().IsValueType;
			int id;
			if (byRef && s.ids.TryGetValue(o, out id)) {
				L.RawGetInteger(LuaRegistry.Index, s.cacheRef);
				L.RawGetInteger(-1, id);
				L.Remove(-2);
				if (!L.IsNil(-1))
					return;
				L.Pop(1);
			}
			id = ++s.lastId;
			s.objects[id] = o;
			if (byRef)
				s.ids[o] = id;
			Marshal.WriteInt32(L.NewUserData(sizeof(int)), id);
			L.RawGetInteger(LuaRegistry.Index, metaOf(s, o.GetType()));
			L.SetMetaTable(-2);
			L.RawGetInteger(LuaRegistry.Index, s.cacheRef);
			L.PushCopy(-2);
			L.RawSetInteger(-2, id);
			L.Pop(1);
		}

		// The metatable of the nearest bound class of t, else that of plain objects.
		static int metaOf(LuaState s, Type t)
		{
			int r;
			if (s.metaOfType.TryGetValue(t, out r))
				return r;
			r = s.plainRef;
			for (Type b = t; b != null; b = b.BaseType)
				if (s.metaRefs.TryGetValue(b, out r))
					break;
			if (r == 0)
				r = s.plainRef;
			s.metaOfType[t] = r;
			return r;
		}
		#endregion
	}
}
