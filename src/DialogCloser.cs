using UnityEngine;

public class DialogCloser : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
    }

    // Update is called once per frame
    void Update () {
	
	}

	/// <summary>
	/// This only deactivates the dialog. The object stays in the scene for reuse.
	/// </summary>
	public void CloseDialog() {
        this.gameObject.SetActive(false);
    }
}
