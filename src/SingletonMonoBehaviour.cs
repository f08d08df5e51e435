/*
 * Registers the first instance that wakes, finds one lazily if none has registered yet, and clears
 * the slot only when the registered object is destroyed.
 */
using UnityEngine;

/// <summary>
/// シーンに一つだけ置く MonoBehaviour です。Awake で登録し、破棄で外します。
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get {
			if (instance == null) {
				// The lookup runs on every read while no instance is found.
				instance = Object.FindObjectOfType<T>();
			}
			return instance;
		}
	}

	protected virtual void Awake()
	{
		if (instance == null) {
			instance = this as T;
		}
	}

	protected virtual void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}
}
