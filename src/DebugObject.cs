/*
 * Writes a Unity console message when this component starts, is enabled or is disabled.
 */
using UnityEngine;

public class DebugObject : MonoBehaviour 
{
	private void Start() 
	{
		Debug.Log("script was started");
	}
	
	private void OnEnable() 
	{
		Debug.Log("script was enabled");
	}
	
	private void OnDisable() 
	{
		Debug.Log("script was removed");
	}
}
