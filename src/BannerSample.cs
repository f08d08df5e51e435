using UnityEngine;
using System.Collections;

/// <summary>
/// Shows one random URL from bannerURLs and reloads a random one every dispDurationTime seconds
/// while the object is active.
/// </summary>
public class BannerSample : MonoBehaviour {

	public string[] bannerURLs = new string[3];
	public GameObject panelObject;

	float dispDurationTime=10f;
	float dispStartTime;
	bool isLoading;
	Texture2D loadedTexture;

	// Use this for initialization
	void Start () {

		StartCoroutine (loadBanner ());
		
	}

	void OnDisable () {
		// Deactivation stops the running coroutine, so let Update start a new load once active again.
		isLoading = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (isLoading == false) {
			if (this.gameObject.activeInHierarchy == true) {
				// The 10 seconds count from when the last load finished, so download time is not
				// part of them.
				if (dispStartTime + dispDurationTime < Time.time) {
					StartCoroutine (loadBanner ());
				}
			}
		}
	}

	IEnumerator loadBanner(){

		// isLoading stops Update from starting a second load while one is in flight.
		isLoading = true;

		// Picks any index from 0 to Length-1; the same banner can come up twice in a row.
		int target_no = Random.Range (0, bannerURLs.Length);

		WWW www = new WWW (bannerURLs [target_no]);
		
		yield return www;

		if (panelObject != null) {
			UITexture tex=panelObject.GetComponent<UITexture>();

			if(tex!=null){
				tex.height=144;
				tex.width=480;
				if(loadedTexture!=null){
					Destroy(loadedTexture);
				}
				loadedTexture=www.texture;
				tex.mainTexture=loadedTexture;
			}
		}

		www.Dispose();

		dispStartTime = Time.time;

		isLoading = false;
	}




}
