/*
 * Pools copies of its own GameObject, which Awake makes the prefab and by default deactivates
 * once. Release reparents objects under it, and OnDestroy disposes the pool.
 */
using UnityEngine;

public class PoolBehavior : MonoBehaviour
{
	GameObjectPool pool;
	public bool disableOnAwake = true;
	
	void Awake()
	{
		this.pool = new GameObjectPool(this.gameObject);
		if (this.disableOnAwake)
		{
			this.gameObject.SetActive(false);
			this.disableOnAwake = false;
		}
	}
	
	public GameObject Create()
	{
		return this.pool.Create();
	}
	
	public void Release(GameObject obj)
	{
		obj.transform.parent = this.gameObject.transform;
		
		this.pool.Release(obj);
	}
	
	public void OnDestroy()
	{
		if (this.pool != null)
		{
			this.pool.Dispose();
		}
	}
}
