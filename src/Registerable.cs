/*
 * Keeps a name-to-type registry for each T and creates instances of registered types by name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

public class Registerable <T> where T : class{
	private static readonly Dictionary<string, Type> registry = new Dictionary<string, Type>();
	//登録
	public static void Register(string name, Type type) {
		// Registering a name again replaces its type.
		registry[name] = type;
	}
	
	//生成
	public static T CreateEmptyObject(string name) {
		if (!registry.ContainsKey(name)) {
			throw new Exception("not found '" + name + "' in Regsterable<" + typeof (T).Name + ">");
		}
		// Unknown names throw. A known type is built through its parameterless constructor, and
		// the as-cast gives null if it is not a T.
		return registry[name].InvokeMember(string.Empty, BindingFlags.CreateInstance, null, null, null) as T;
	}
	
	//登録チェック
	public static bool IsRegister(string name) {
		return registry.ContainsKey(name);
	}
}
