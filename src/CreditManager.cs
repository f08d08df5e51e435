using UnityEngine;

/// <summary>
/// Toggles its own panel, with a click sound either way.
/// </summary>
public class CreditManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OpenPanel() {
        SoundManager.PlaySE("button_on");
        this.gameObject.SetActive(true);
    }
    public void ClosePanel() {
        SoundManager.PlaySE("button_on");
        this.gameObject.SetActive(false);
    }
}
