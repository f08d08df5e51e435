using UnityEngine;

public class TouchBloon : MonoBehaviour {
	public GameObject baloon;
	UIButton button;
	// Use this for initialization
	void Start () {
		this.button=this.gameObject.GetComponent<UIButton>();
	}
	
	// Update is called once per frame
	void Update () {
		// Re-evaluated every frame, so the balloon hides as soon as the button leaves the pressed
		// state.
		this.baloon.SetActive(this.button.state==UIButtonColor.State.Pressed);
	}
}
