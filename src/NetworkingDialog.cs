/*
 * Lazily builds one dialog from the "Home/NetworkingDialog" resource, parents it under a UICamera
 * found in the scene and keeps it inactive; Open restarts its play tween and activates it. Close
 * destroys the object and clears the static instance, so the next Instance access loads a fresh
 * copy.
 */
using System;
using UnityEngine;

public class NetworkingDialog : MonoBehaviour
{
	
	private static NetworkingDialog instance = null;
	public static NetworkingDialog Instance {
		get {
			return getInstance ();
		}
	}
	
	public Action<int> Callback {
		get;
		private set;
	}
	
	private static NetworkingDialog getInstance ()
	{
		if (instance != null) {
			return instance;
		}
		
		GameObject prefab = Resources.Load ("Home/NetworkingDialog") as GameObject;
		GameObject obj = Instantiate (prefab) as GameObject;
		UICamera uiCamera = UnityEngine.Object.FindObjectOfType<UICamera> ();
		obj.transform.parent = uiCamera.transform;
		obj.transform.localPosition = prefab.transform.localPosition;
		obj.transform.localScale = Vector3.one;
		obj.SetActive (false);
		instance = obj.GetComponent<NetworkingDialog>();
		return instance;
	}
	
	public void Open ()
	{
		gameObject.GetComponent<UIPlayTween> ().resetOnPlay = true;
		gameObject.GetComponent<UIPlayTween> ().Play (true);
		gameObject.SetActive (true);
	}
	
	public void Close ()
	{
		gameObject.SetActive (false);
		Destroy (gameObject);
		instance = null;
	}
}
