/*
 * Singleton that registers the first T to Awake and otherwise searches the scene on first access.
 */
using UnityEngine;

/// <summary>
/// シーンに置かれた MonoBehaviour のシングルトンです。
/// Awake で自分を登録し、まだ Awake していなければシーンから探します。
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T instance
	{
		get {
			if (_instance == null) {
				// Returns null if no T is active in the scene.
				_instance = Object.FindObjectOfType<T>();
			}
			return _instance;
		}
	}

	public static T Instance { get { return instance; } }

	/// <summary>シーンから探さずに、登録済みかどうかだけを返します。</summary>
	public static bool HasInstance { get { return _instance != null; } }

	protected virtual void Awake()
	{
		// A later instance does not replace the registered one.
		if (_instance == null) {
			_instance = this as T;
		}
	}

	protected virtual void OnDestroy()
	{
		// Clearing the field lets a later access find a replacement.
		if (_instance == this) {
			_instance = null;
		}
	}
}
