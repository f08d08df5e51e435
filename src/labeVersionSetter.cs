using UnityEngine;

public class labeVersionSetter : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Set once at start, so later changes to the Version setting are not shown.
		gameObject.GetComponent<UILabel>().text = "Ver. " + Configure.Get("Version");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
