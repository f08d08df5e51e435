/*
 * Provides a debug panel for faking the device location. Start seeds LocationWrapper's coordinates
 * from configuration, the buttons nudge them or toggle its debug flag, and Update redraws the
 * labels every frame from LocationWrapper's state.
 */
using UnityEngine;

public class GeolocationTestManager : MonoSingleton<GeolocationTestManager> {
	public UIButton LatitudeDown;
	public UIButton LatitudeUp;
	public UIButton LongitudeDown;
	public UIButton LongitudeUp;

	public UILabel LatitudeLabel;
	public UILabel LongitudeLabel;

	public UILabel DebugLabel;

	// Use this for initialization
	void Start () {
		// The second argument is the fallback used when the key is not configured.
		LocationWrapper.Latitude = PellevoLib.CS.Configure.GetFloat("LocationRatitude", 35.70f);
		LocationWrapper.Longitude = PellevoLib.CS.Configure.GetFloat("LocationLongitude", 139.77f);
	}

	// Update is called once per frame
	void Update () {
		if (LocationWrapper.IsDebug) {
			DebugLabel.text = "Enabled";
		}
		else {
			DebugLabel.text = "Diabled";
		}

		// The format pads to three integer digits and three decimals, so 35.7 shows as 035.700, a
		// precision that matches the 0.001 step of the buttons.
		LatitudeLabel.text = string.Format("{0:000.000}", LocationWrapper.Latitude);
		LongitudeLabel.text = string.Format("{0:000.000}", LocationWrapper.Longitude);
	}

	public void OnLatitudeDownPushed()
	{
		LocationWrapper.Latitude -= 0.001f;
	}

	public void OnLatitudeUpPushed()
	{
		LocationWrapper.Latitude += 0.001f;
	}

	public void OnLongitudeDownPushed()
	{
		LocationWrapper.Longitude -= 0.001f;
	}

	public void OnLongitudeUpPushed()
	{
		LocationWrapper.Longitude += 0.001f;
	}

	public void OnDebugPushed()
	{
		LocationWrapper.IsDebug = !LocationWrapper.IsDebug;
	}
}
