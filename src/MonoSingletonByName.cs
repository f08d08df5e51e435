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
				GameObject obj = GameObject.Find(typeof(T).Name);
				if (obj != null) {
					_instance = obj.GetComponent<T>();
				}
			}
			return _instance;
		}
	}

	public static T Instance { get { return instance; } }

	protected virtual void OnDestroy()
	{
		if (_instance == this) {
			_instance = null;
		}
	}
}
