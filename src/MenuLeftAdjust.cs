using UnityEngine;

public class MenuLeftAdjust : MonoBehaviour {
	public float adjust_x = 88;
	// Use this for initialization
	void Start () {
		// The shift is applied once at start, and only when the screen is exactly 960 pixels wide.
		if( Screen.width == 960 ) {
			Vector3 pos = gameObject.transform.localPosition;
			gameObject.transform.localPosition = new Vector3( pos.x + adjust_x, pos.y, pos.z ) ;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
