/*
 * Sets the home background on fade-in and clears it on fade-out.
 */
using UnityEngine;

public class WindowBackManager : MonoBehaviour {
	public GameObject objHomeBG = null;
 
	public void StartFadeIn ()
	{
		WindowManager.ChangeBackground("home");
	}
 
	public void StartFadeOut ()
	{
		WindowManager.ChangeBackground((string)null);
	}
	
	public bool IsDemo()
	{
		return false;
	}
}
