/*
 * Shows and hides the house level dialog and registers OnClose with the Android back key while the
 * dialog is open.
 */
using UnityEngine;

/// <summary>
/// ハウスレベルのダイアログ。Number にレベル・経験値・次までの経験値が入る。
/// </summary>
public class HomeLevelDialogManager : MonoBehaviour {

	public UILabel Number;

	public void OnOpen() {
		gameObject.SetActive(true);
		AndroidBackKeyManager.Push(gameObject, "OnClose");
	}

	public void OnClose() {
		// This Pop pairs with the Push in OnOpen.
		AndroidBackKeyManager.Pop();
		SoundManager.PlaySE("button_on");
		gameObject.SetActive(false);
	}
}
