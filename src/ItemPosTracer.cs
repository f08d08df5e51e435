using UnityEngine;

public class ItemPosTracer : MonoBehaviour 
{
	private float button_scale = 1f;

	// Use this for initialization
	void Start () 
	{
        // Scales against a 640-tall reference screen. Each offset is half of 84.8 divided by the
        // scale, so at 1280 tall it is 21.2.
        button_scale = Screen.height / 640f;
		Vector3 _pos = new Vector3(-110, 150, 0);
		_pos.x -= (84.8f/button_scale) / 2;
		_pos.y += (84.8f/button_scale) / 2;
		transform.localPosition = _pos;

	}
	
	// Update is called once per frame
	void Update () 
	{	
		
	}
}
