/*
 * Each time the object is enabled, it shows which of the analog and digital buttons is active by
 * swapping their background sprite names, based on the stored "key_digital" preference.
 */
using UnityEngine;

public class SelectControllerManager : MonoBehaviour {
	
	public UIController _uiContoroller;
	public GameObject spriteAnalogButton;
	public GameObject spriteDigitalButton;
	
	public SelectControllerManager ()
	{
	}
	
	void OnEnable()
	{
		// Any stored value above zero selects digital, and a missing key reads as 0, so analog is
		// the default.
		if (PellevoLib.CS.PlayerPrefs.GetInt ("key_digital", 0) > 0) {
			spriteAnalogButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "button_analog_off";
			spriteDigitalButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "button_digital";
		} else {
			spriteAnalogButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "button_analog";
			spriteDigitalButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "button_digital_off";
		}
	}
	
	public void SetDigital ()
	{
	}
	
	public void SetAnalog ()
	{
	}
	
	void Start ()
	{

	}
	
	void Update ()
	{
	}
}
