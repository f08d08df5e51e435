/*
 * Keeps one persistent parent GameObject, found or created on demand, and parents registered
 * objects under it so they are carried across the next scene load. Once that load completes, the
 * parent lets go of its children, destroys itself and clears the cached instance, so the next
 * Register builds a new one.
 */
using UnityEngine;

namespace UnityEngineExtra
{
	public class DontDestroyParent : MonoBehaviour 
	{
		private static DontDestroyParent instance;
		public static DontDestroyParent Instance
		{
			get
			{
				if(instance == null)
				{
					instance = FindObjectOfType<DontDestroyParent>();
					if(instance == null)
					{
						var obj = new GameObject("DontDestroyParent");
						instance = obj.AddComponent<DontDestroyParent>();
					}
                    instance.gameObject.hideFlags = HideFlags.NotEditable;
				}
				return instance;
			}
		}
		
		private void Awake()
		{
			// Only the object that Instance resolves to is kept; any other copy destroys its whole
			// GameObject.
			if(DontDestroyParent.Instance == this)
			{
				DontDestroyOnLoad(gameObject);
			}
			else
			{
				Destroy(gameObject);
			}
		}
		
		private void OnLevelWasLoaded(int level)
		{
			// Children are detached first so that destroying the parent does not destroy them too.
			transform.DetachChildren();
			Destroy(gameObject);
			instance = null;
		}
		
		public static void Register(GameObject obj)
		{
			obj.transform.parent = DontDestroyParent.Instance.transform;
		}
		
		public static void Register(MonoBehaviour component)
		{
			Register(component.gameObject);
		}
	}
}

/// <summary>
/// Every overload ignores self and registers only target.
/// </summary>
static class DontDestroyParentEX
{
	public static void DontDestroyOnNextLoad(this GameObject self, GameObject target)
	{
		UnityEngineExtra.DontDestroyParent.Register(target);
	}
	
	public static void DontDestroyOnNextLoad(this GameObject self, MonoBehaviour target)
	{
		UnityEngineExtra.DontDestroyParent.Register(target);
	}
	
	public static void DontDestroyOnNextLoad(this MonoBehaviour self, GameObject target)
	{
		UnityEngineExtra.DontDestroyParent.Register(target);
	}
	
	public static void DontDestroyOnNextLoad(this MonoBehaviour self, MonoBehaviour target)
	{
		UnityEngineExtra.DontDestroyParent.Register(target);
	}
}
