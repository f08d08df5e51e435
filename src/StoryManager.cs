/*
 * Looks up a story script by key in the string table and plays it on the home screen's fairy
 * dialog. A coroutine then polls every frame until the dialog reports that its script has ended,
 * and calls the optional callback.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// ストーリー（"SO:" の文字列にあるフェアリーダイアログの台本）をホームのフェアリーダイアログで再生する
/// </summary>
public class StoryManager : MonoSingleton<StoryManager> {

	/// <summary>ストーリー一覧</summary>
	public GameObject objectStroyList;

	FairyDialogManager fairyDialog {
		get { return MonoSingleton<HomeManager>.instance.fairyDialog; }
	}

	/// <summary>
	/// key の台本があれば再生して true。終わったら onEnd を呼ぶ。
	/// </summary>
	public bool MakeStory(string key, Action onEnd = null) {
		var script = StringManager.GetString(key);
		// A missing or empty script plays nothing, and onEnd is never called.
		if (string.IsNullOrEmpty(script)) {
			return false;
		}
		fairyDialog.ClearMessage();
		fairyDialog.AddMessage(script);
		fairyDialog.Play();
		StartCoroutine(WaitEnd(onEnd));
		return true;
	}

	IEnumerator WaitEnd(Action onEnd) {
		yield return null;
		while (!fairyDialog.IsEndScript) {
			yield return null;
		}
		if (onEnd != null) {
			onEnd();
		}
	}

	public void CloseStoryList() {
		objectStroyList.SetActive(false);
	}
}
