/*
 * A coroutine turns on the loading object, waits one frame, waits fadeTime seconds when fade is
 * set, and then loads the named scene with Application.LoadLevel.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// シーン切替。ローディング表示を出してから次のシーンを読む。
/// </summary>
public class ChangeSceneSS : MonoBehaviour {

	/// <summary>ローディング表示</summary>
	public GameObject objLoading;

	/// <summary>fade ならフェードの分だけ待ってから切り替える</summary>
	public float fadeTime = 0.3f;

	public void StartLoadScene(string sceneName, bool fade = false) {
		StartCoroutine(LoadScene(sceneName, fade));
	}

	IEnumerator LoadScene(string sceneName, bool fade) {
		objLoading.SetActive(true);
		// ローディング表示を1フレーム描いてから読む
		yield return null;
		if (fade) {
			// 実時間で待つ（リザルトへはゲームの時間を止めてから来る）
			float end = Time.unscaledTime + fadeTime;
			// If fadeTime is 0 or below, the loop exits on its first check; with 0.3 the load
			// starts on the first frame that is at least 0.3 s after the loading frame.
			while (Time.unscaledTime < end) {
				yield return null;
			}
		}
		Application.LoadLevel(sceneName);
	}
}
