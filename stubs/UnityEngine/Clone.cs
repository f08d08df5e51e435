// Stand-in for the Unity engine: Instantiate, a copy of an object tree with its components and field values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Host
	{
		/// <summary>
		/// Instantiate copies the GameObject tree of a GameObject or Component, or makes one
		/// instance of any other Object, and returns the copy that matches original, with
		/// references into the tree pointed at the copies.
		/// </summary>
		internal static Object Clone(Object original, Transform parent)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<Object, Object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Behaviour> prev = BeginDefer();
			GameObject root = Tree(go, map);
			root.name = go.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			if (parent != null) root.transform.SetParent(parent, false);
			EndDefer(prev);
			return map[original];
		}

		static GameObject Tree(GameObject go, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(go.name);
			copy.active = go.active;
			copy.tag = go.tag;
			copy.layer = go.layer;
			map[go] = copy;
			Transform t = go.transform, ct = copy.transform;
			map[t] = ct;
			ct.localPosition = t.localPosition;
			ct.localRotation = t.localRotation;
			ct.localScale = t.localScale;
			foreach (Component c in go.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.owner = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in t.children)
				Tree(child.gameObject, map).transform.SetParent(ct, false);
			foreach (Component cc in copy.components) Added(cc);
			return copy;
		}

		// Game types copy their serialized fields; the stand-ins copy all their settings.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			bool stand = from.GetType().Assembly == typeof(Host).Assembly;
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (stand || ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly))
						f.SetValue(to, Remap(f.GetValue(from), map));
			Behaviour b = from as Behaviour;
			if (b != null) ((Behaviour)to).SetEnabled(b.enabled);
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out mapped) ? mapped : o;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			// a button's delegate on a script of the copied tree calls the copy's script
			EventDelegate del = value as EventDelegate;
			if (del != null && del.target != null && map.ContainsKey(del.target))
				return new EventDelegate((MonoBehaviour)map[del.target], del.methodName) { oneShot = del.oneShot, parameters = del.parameters };
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object x in list) copy.Add(Remap(x, map));
				return copy;
			}
			// Other values, such as an instance of a plain serializable class, stay shared with
			// the original; Unity would give the clone its own copy.
			return value;
		}
	}
}
