// Stand-in for the Unity engine: Resources, shipped files under src/Resources, the prefabs start/ registered, else blank placeholders named after the path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static partial class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly string[] textKinds = { ".txt", ".json", ".csv", ".xml", ".lua", ".bytes", ".html", ".yaml", ".asset" };

		// every object of the type, hidden ones too (the prefabs start/ builds are kept out of the scene's objects)
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			List<T> found = new List<T>();
			// Only GameObjects and their components are searched in this stub; Unity's
			// FindObjectsOfTypeAll also returns loaded assets such as textures and
			// ScriptableObjects.
			foreach (GameObject go in Host.Objects())
			{
				if (go is T) found.Add(go as T);
				foreach (Component c in go.components)
					if (c is T) found.Add(c as T);
			}
			return found.ToArray();
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path;
			Object found;
			if (loaded.TryGetValue(key, out found) && found) return found;
			return loaded[key] = Make(path, systemTypeInstance);
		}

		/// <summary>
		/// When nothing exists at the path, this stub returns a new blank object named after it,
		/// where Unity's Load returns null.
		/// </summary>
		static Object Make(string path, Type type)
		{
			string name = Path.GetFileName(path);
			string file = Shipped(path);
			if (file != null && file.EndsWith(".asset")) return Asset(file, name, type);
			if (file != null && (type == typeof(Object) || type == typeof(TextAsset)))
				return new TextAsset(File.ReadAllBytes(file)) { name = name };
			GameObject prefab = Host.Prefab(path);
			if (type == typeof(Object) || type == typeof(GameObject)) return prefab ?? new GameObject(name, true);
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (prefab != null) return prefab.GetComponent(type);
				if (type.IsAbstract) return null;
				GameObject go = new GameObject(name, true);
				return type == typeof(Transform) ? go.transform : go.AddComponent(type);
			}
			if (type.IsAbstract) return null;
			Object asset = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}

		// A shipped asset: JSON naming its class in "m_Script", then the values of its serialized fields.
		static Object Asset(string file, string name, Type wanted)
		{
			string text = File.ReadAllText(file);
			string script = JsonDocument.Parse(text).RootElement.GetProperty("m_Script").GetString();
			Type type = null;
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				if ((type = a.GetType(script)) != null) break;
			if (type == null || !wanted.IsAssignableFrom(type)) return null;
			Object asset = (Object)JsonSerializer.Deserialize(text, type, new JsonSerializerOptions { IncludeFields = true });
			asset.name = name;
			Host.Call(asset, "Awake");
			Host.Call(asset, "OnEnable");
			return asset;
		}

		static string Shipped(string path)
		{
			string bare = Path.Combine(Application.dataPath, "Resources", path);
			foreach (string ext in textKinds)
				if (File.Exists(bare + ext)) return bare + ext;
			return null;
		}

		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		/// <summary>
		/// The load is finished and isDone is true before this returns; Unity's request completes
		/// on a later frame.
		/// </summary>
		public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest { asset = Load(path, type), isDone = true }; }
		/// <summary>
		/// This stub unloads nothing and returns an operation that is already done.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public partial class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}
}
