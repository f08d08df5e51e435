using System.Collections.Generic;
using UnityEngine;
using RogueLib;

/// <summary>
/// Marks the route of an auto move on the map: a marker on each cell after the first, taken away
/// after lifeTime seconds.
/// </summary>
public class EffectAutoMoveManager : MonoBehaviour
{
	public GameObject markerPrefab;
	public float lifeTime = 1f;

	public void Add(ref GameObject[,] mapObjectArray, ref List<POINT> route)
	{
		for (int i = 1; i < route.Count; i++)
		{
			GameObject cell = mapObjectArray[route[i].x, route[i].y];
			if (cell == null || markerPrefab == null)
			{
				continue;
			}
			var marker = (GameObject)Instantiate(markerPrefab);
			marker.transform.parent = cell.transform;
			marker.transform.localPosition = Vector3.zero;
			Destroy(marker, lifeTime);
		}
	}
}
