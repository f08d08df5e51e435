using System;
using System.Collections.Generic;
using System.Reflection;

namespace PellevoLib.CS
{
	/// <summary>
	/// Marks a class with the keys it is created by (RegisterAttributeContainer).
	/// </summary>
	public abstract class RegisterAttribute : Attribute
	{
		public string[] Keys { get; private set; }

		protected RegisterAttribute(params string[] keys)
		{
			Keys = keys;
		}
	}

	public class NotRegisterdClass : Exception
	{
		public NotRegisterdClass(string key) : base("not registered: " + key)
		{
		}
	}

	/// <summary>
	/// The classes derived from T that carry an A, by each of A's keys; collected once.
	/// </summary>
	public static class RegisterAttributeContainer<T, A> where A : RegisterAttribute
	{
		private static Dictionary<string, Type> types;

		public static T CreateEmptyObject(string key)
		{
			if (types == null)
			{
				var found = new Dictionary<string, Type>();
				foreach (Type type in typeof(T).Assembly.GetTypes())
				{
					if (type.IsAbstract || !typeof(T).IsAssignableFrom(type))
						continue;
					foreach (A attr in type.GetCustomAttributes(typeof(A), false))
						foreach (string k in attr.Keys)
							found[k] = type;
				}
				types = found;
			}
			Type t;
			if (key == null || !types.TryGetValue(key, out t))
				throw new NotRegisterdClass(key);
			return (T)Activator.CreateInstance(t);
		}
	}
}
