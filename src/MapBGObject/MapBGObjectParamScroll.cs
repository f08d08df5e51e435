/*
 * Inspector-set scroll data for a named background object: an enable flag, a speed and a floor
 * range, all zero by default.
 */
using UnityEngine;

namespace MapBGObject {
	public class MapBGObjectParamScroll : MonoBehaviour {
		public string		objectName;
		public bool 		activeFunctionFlag = true;
		public Vector2		scrollSpeed = Vector2.zero;
		public Vector2		rangeFloor = Vector2.zero;
	}
}
