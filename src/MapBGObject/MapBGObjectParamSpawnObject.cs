/*
 * Inspector-set spawn settings for a named background object: the objects to spawn, a random flag,
 * a count (default 1), a floor range and a time.
 */
using UnityEngine;
using System;

namespace MapBGObject {
	public class MapBGObjectParamSpawnObject : MonoBehaviour {
		public string		objectName;
		public bool 		activeFunctionFlag = true;
		public UnityEngine.Object[] spawnObjects;
		public bool			randomFlag = true;
		public int			count = 1;
		public Vector2		rangeFloor = Vector2.zero;
		public float		time;

		public void OnAnimationEvent () {
		}

	}
}
