using UnityEngine;

/// <summary>
/// Closes the menu by deactivating this button's parent.
/// </summary>
public class ButtonItemMenuClose : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		Debug.Log ("close");
		transform.parent.gameObject.SetActive(false);
	}
}
