using UnityEngine;

/// <summary>
/// Holds the inspector links for an event entry; it has no behaviour of its own.
/// </summary>
public class EventCheckButton : MonoBehaviour {

	public string event_code;
	public UILabel labelEventEnd;
	public UIButton buttonEvent;

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}

}
