// Stand-in for SLua's attributes: the classes bound to Lua, members kept out, binders, callbacks.
using System;

namespace SLua
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface)]
	public class CustomLuaClassAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All)]
	public class DoNotToLuaAttribute : Attribute
	{
	}

	/// <summary>Marks a class whose static Bind(IntPtr) LuaSvr calls, in the order given.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class LuaBinderAttribute : Attribute
	{
		public int order;

		public LuaBinderAttribute(int order)
		{
			this.order = order;
		}
	}
}

namespace LuaInterface
{
	[AttributeUsage(AttributeTargets.Method)]
	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public Type type;

		public MonoPInvokeCallbackAttribute(Type type)
		{
			this.type = type;
		}
	}
}
