/*
 * While the home manager exists, waits until a named UI object becomes visible (active mode) or
 * stops being visible (default mode). An optional touch barrier covers the wait, and an optional
 * one-frame tutorialEvent is raised before finishing.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 再生ゲーム外で、指定したオブジェクトが表示状態になるのを待つコンポーネント.
/// </summary>
[AddComponentMenu("Tutorial/TutorialHomeWait")]
public class TutorialHomeWait : TutorialBehavior
{
	public string watchObject;
	public bool waitObjectActiveModeFlag;
	public bool touchDisable;
	public bool sendEvent;

	IEnumerator Start()
	{
		// ホーム中じゃないときは何もしない
		if (!HomeManager.HasInstance)
		{
			// This returns before StartTutorial and before any barrier push, so there is nothing
			// to pop.
			yield break;
		}

		StartTutorial();

		// 操作無効
		TutorialController.PushScreenBarrierActive(touchDisable);

		GameObject obj = null;
		if (!string.IsNullOrEmpty(watchObject))
		{
			obj = Util.UIFindName(watchObject);
			if (obj == null && waitObjectActiveModeFlag)
			{
				//--- 一つのコンポーネントのStartフレームでイベント検索生成したオブジェクトが検索できないときは
				//--- 一度処理返して次フレームで処理してあげる
				yield return 0;
			}
		}

		// Panel alpha counts as visibility: an object whose panel alpha is under 0.1 is treated as
		// not yet drawn.
		UIPanel panel = null;
		if (obj != null)
		{
			panel = obj.GetComponent<UIPanel>();
		}
		while (true)
		{
			if (waitObjectActiveModeFlag)
			{
				if (obj == null && !string.IsNullOrEmpty(watchObject))
				{
					obj = Util.UIFindName(watchObject);
					if (obj != null)
					{
						panel = obj.GetComponent<UIPanel>();
					}
				}
				// 指定オブジェクトが描画されるまで待つ.
				if (obj != null && obj.activeSelf && ((panel != null && panel.alpha >= 0.1f) || panel == null))
				{
					break;
				}
			}
			else
			{
				// If watchObject is empty, obj stays null, so this mode ends on the first frame.
				if (obj == null || !obj.activeSelf || (panel != null && panel.alpha < 0.1f))
				{
					break;
				}
			}
			yield return 0;
		}

		if (sendEvent)
		{
			TutorialController.PushScreenBarrierActive(true);
			TutorialController.tutorialEvent = true;
			yield return 0;
			TutorialController.PopScreenBarrierActive();
		}
		
		// 操作可能にする
		TutorialController.PopScreenBarrierActive();

		FinishTutorial();
		yield break;

	}
}
