/*
 * Keeps a single cloud-save manager alive across scenes and passes save and load requests to the
 * Google implementation it builds in Start. After a load it clears web API data, stops the music
 * and reloads the initialize scene.
 */
using UnityEngine;
public class CloudManager : MonoBehaviour {
	static CloudManager instance;
	public static CloudManager Instance { get { return instance; } }
	ICloudData cloudData;


	void Awake () {
		if (instance != null) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	void Start () {
		cloudData = new GoogleCloudData();
		cloudData.Setup ();
	}

	/// <summary>
	/// セーブ
	/// </summary>
	public void Save(){
		// cloudData is only assigned in Start, so calls made before Start do nothing.
		if (cloudData == null)
			return;
		cloudData.SaveState ();
	}
	
	/// <summary>
	/// ロード
	/// </summary>
	public void Load(){
		if (cloudData == null)
			return;
		cloudData.LoadState ();

		// データをクリアして再読込させる
		WebApiManager.Clear ();
		SoundManager.StopBGM (0);
		Application.LoadLevel ("00_Initialize");
	}

}
