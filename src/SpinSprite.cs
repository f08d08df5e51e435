using UnityEngine;

public class SpinSprite : MonoBehaviour {

  public float speedRot = 30f;
    
 	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The speed is in degrees per second, and the minus sign makes a positive speedRot spin
		// clockwise.
		transform.Rotate(0, 0, Time.deltaTime * speedRot * -1);
	}
}
