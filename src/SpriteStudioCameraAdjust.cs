using UnityEngine;

public class SpriteStudioCameraAdjust : MonoBehaviour {

  public float baseHeight = 1136;
  public float baseWidth = 640;
  Camera camera2;


	// Use this for initialization
	void Awake () {
    camera2 = GetComponent<Camera>();
    // This reduces to baseWidth * height / width / 2; a 1080x1920 screen gives about 569.
    camera2.orthographicSize = baseHeight * Screen.height * baseWidth / Screen.width / baseHeight/2;
  }
	
	// Update is called once per frame
	void Update () {
	}
}
