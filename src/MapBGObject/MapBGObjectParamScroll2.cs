/*
 * Holds the same scroll data as MapBGObjectParamScroll, plus an adjustUV vector; every vector
 * defaults to zero.
 */
using UnityEngine;

namespace MapBGObject {
	public class MapBGObjectParamScroll2 : MonoBehaviour {
		public string	objectName;
		public bool 	activeFunctionFlag = true;
		public Vector2	scrollSpeed = Vector2.zero;
		public Vector2	rangeFloor = Vector2.zero;
		public Vector2	adjustUV = Vector2.zero;
	}
}
