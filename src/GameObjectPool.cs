/*
 * Reuses copies of one prefab through a stack: Create pops a stored copy or instantiates a new
 * one, Release pushes one back, and Dispose destroys only the stored copies and makes later Create
 * or Release calls throw.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class GameObjectPool : IDisposable
{
	bool disposed = false;
	GameObject prefab;
	Stack<GameObject> pool = new Stack<GameObject>();

	public GameObjectPool(GameObject _prefab)
	{
		this.prefab = _prefab;
	}
	
	public GameObject Create()
	{
		if (disposed)
		{
			throw new Exception("Already disposed");
		}
		
		if (this.pool.Count > 0)
		{
			return pool.Pop();
		}
		else
		{
			return GameObject.Instantiate(this.prefab) as GameObject;
		}
	}

	public void Release(GameObject obj)
	{
		if (disposed)
		{
			throw new Exception("Already disposed");
		}
		
		this.pool.Push(obj);
	}
	
	public void Dispose()
	{
		if (!disposed)
		{
			disposed = true;
			foreach (GameObject obj in this.pool)
			{
				MonoBehaviour.Destroy(obj);
			}
		}
	}
}
