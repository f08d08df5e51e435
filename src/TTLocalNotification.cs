/*
 * Wraps an Android Java local-notification plugin. Awake records the instance and creates the
 * plugin object. Clear and Send call the plugin's static clear and create methods, and both do
 * nothing while the plugin object is null.
 */
using UnityEngine;

/// <summary>
/// ローカル通知関連
/// </summary>
public class TTLocalNotification : MonoBehaviour {

	
	static AndroidJavaObject plugin;

	static TTLocalNotification instance;

	public static TTLocalNotification Instance{
		get{ return instance;}
	}

	// 初期化。APIを叩く前に一度だけ必ず呼ぶ  
	void Awake () {
		instance = this;
		plugin = new AndroidJavaObject("com.pellevo.ttlocalnotification.LocalNotify");
	}

	/// <summary>
	/// 全ての通知を消す
	/// </summary>
	public void Clear(){
		if (plugin != null) {
			plugin.CallStatic ("clear");
		}
	}

	/// <summary>
	/// 通知を送る
	/// </summary>
	/// <param name="delay">Delay.</param>
	public void Send(int delay){
		if (plugin != null) {
			// The delay is passed to the plugin unchanged.
			plugin.CallStatic ("create",delay);
		}
	}
}
