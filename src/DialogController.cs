/*
 * Shows and hides its object and registers CloseDialog with the Android back key while it is open.
 * Closing plays a sound and clears a pending NeedSpecialCutin before asking HomeManager to check
 * for a special cut-in.
 */
using UnityEngine;

/// <summary>
/// ホームの結果ダイアログ。閉じたとき NeedSpecialCutin ならスペシャルカットインを確かめる。
/// </summary>
public class DialogController : MonoBehaviour {

	public bool NeedSpecialCutin;

	public void OpenDialog() {
		gameObject.SetActive(true);
		AndroidBackKeyManager.Push(gameObject, "CloseDialog");
	}

	public void CloseDialog() {
		AndroidBackKeyManager.Pop();
		SoundManager.PlaySE("button_on");
		gameObject.SetActive(false);
		if (NeedSpecialCutin) {
			NeedSpecialCutin = false;
			MonoSingleton<HomeManager>.instance.StartCheckSpecialCutin();
		}
	}
}
