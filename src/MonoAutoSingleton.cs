/*
 * Lazy singleton that finds an existing T or creates a persistent GameObject carrying T.
 */
using UnityEngine;

/// <summary>
/// 初めて呼ばれた時にシーンに無ければ自分で GameObject を作るシングルトンです。
/// 作ったものはシーンを跨いで残ります。
/// </summary>
public class MonoAutoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T Instance
	{
		get {
			if (_instance == null) {
				// An instance already in the scene is used before a new one is created.
				_instance = Object.FindObjectOfType<T>();
				if (_instance == null) {
					GameObject obj = new GameObject(typeof(T).Name);
					Object.DontDestroyOnLoad(obj);
					_instance = obj.AddComponent<T>();
				}
			}
			return _instance;
		}
	}

	public static T instance { get { return Instance; } }

	protected virtual void OnDestroy()
	{
		// Only the registered instance clears the field, so the next access searches or creates
		// again.
		if (_instance == this) {
			_instance = null;
		}
	}
}
