/*
 * Singleton that returns the T on the GameObject named after the type, searching active objects
 * first and then all loaded objects.
 */
using UnityEngine;

/// <summary>
/// 型名と同じ名前の GameObject に付いたコンポーネントを返すシングルトンです。
/// </summary>
public class MonoSingletonByName<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T instance
	{
		get {
			if (_instance == null) {
				// GameObject.Find sees only active objects, hence the fallback below.
				GameObject obj = GameObject.Find(typeof(T).Name);
				if (obj != null) {
					_instance = obj.GetComponent<T>();
				}
				// 隠れていて一度も起きていなければ、隠れたものから名前で探します
				if (_instance == null) {
					foreach (T t in Resources.FindObjectsOfTypeAll<T>()) {
						// The name must match the type name exactly. A T on an object with another
						// name is never returned.
						if (t.name == typeof(T).Name) {
							_instance = t;
							break;
						}
					}
				}
			}
			return _instance;
		}
	}

	public static T Instance { get { return instance; } }

	/// <summary>隠れている間も引けるように、起きた時に自分を覚えます。</summary>
	protected virtual void Awake()
	{
		// The same name check applies here, so a wrongly named object is not registered.
		if (_instance == null && name == typeof(T).Name) {
			_instance = this as T;
		}
	}

	protected virtual void OnDestroy()
	{
		if (_instance == this) {
			_instance = null;
		}
	}
}
