/*
 * Loads assets from Resources by name into a static dictionary and serves them through observables
 * that emit at once. Load splits off an optional '#' part to pick an object within an entry.
 * Create clones the result, and CreateAsComponent clones a prefab and gets or adds a component.
 * Release and ReleaseAll only drop dictionary entries.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 名前で読むリソースのキャッシュ。"名前#サブアセット" はリソースの中のその名前のものを指す。
/// 読んだものは Release/ReleaseAll まで持ち、同じ名前はもう一度読まない。
/// </summary>
public static class ResourceCache
{
	/// <summary>
	/// 読み込んだひとまとまりのリソース
	/// </summary>
	public class Resource
	{
		public readonly string Name;
		readonly List<Object> objects = new List<Object>();

		public Resource(string name)
		{
			Name = name;
			var obj = Resources.Load(name);
			// A missing resource still yields an entry, just an empty one, so later lookups try
			// the subfolder path or return null.
			if (obj != null) {
				objects.Add(obj);
			}
		}

		/// <summary>
		/// name（null なら名前を問わず）で type のものを探す。無ければ null。
		/// </summary>
		public Object FindObject(string name, Type type)
		{
			var found = objects.Find(o => o != null && type.IsInstanceOfType(o) && (name == null || o.name == name));
			// 中に無いサブアセットは、リソースのフォルダの中のその名前のもの
			if (found == null && name != null) {
				// For example, ui/icons#star scans entry ui/icons, then loads ui/icons/star and
				// keeps it for the next call.
				found = Resources.Load(Name + "/" + name, type);
				if (found != null) {
					objects.Add(found);
				}
			}
			return found;
		}
	}

	static readonly Dictionary<string, Resource> cache = new Dictionary<string, Resource>();

	public static UniRx.IObservable<Resource> LoadBundle(string name)
	{
		Resource res;
		if (!cache.TryGetValue(name, out res)) {
			res = new Resource(name);
			cache[name] = res;
		}
		return Observable.Return(res);
	}

	/// <summary>
	/// name のリソースを読む（複製はしない）
	/// </summary>
	public static UniRx.IObservable<T> Load<T>(string name) where T : Object
	{
		var parts = name.Split('#');
		var assetName = (parts.Length > 1) ? parts[1] : null;
		return LoadBundle(parts[0]).Select(res => {
			var found = (assetName == null)
				? res.FindObject(null, typeof(T)) ?? res.FindObject(null, typeof(Object))
				: res.FindObject(assetName, typeof(T));
			return found as T;
		});
	}

	/// <summary>
	/// name のリソースを複製して返す
	/// </summary>
	public static UniRx.IObservable<T> Create<T>(string name) where T : Object
	{
		return Load<T>(name).Select(original => {
			var obj = Object.Instantiate(original) as T;
			// Instantiate adds (Clone) to the name, and copying the original name removes it.
			obj.name = original.name;
			return obj;
		});
	}

	/// <summary>
	/// name のプレハブを複製し、その T コンポーネントを返す
	/// </summary>
	public static UniRx.IObservable<T> CreateAsComponent<T>(string name) where T : Component
	{
		return Create<GameObject>(name).Select(obj => obj.GetComponent<T>() ?? obj.AddComponent<T>());
	}

	public static void Release(string name)
	{
		cache.Remove(name);
	}

	public static void ReleaseAll()
	{
		cache.Clear();
	}
}
