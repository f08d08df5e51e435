/*
 * During gameplay, holds the tutorial step until one enabled condition is met: the player is
 * damaged, movement stops, the room changes, a given room is reached, a watched button is tapped,
 * or a watched object appears or disappears. A screen barrier is pushed for the whole wait and
 * popped at the end. With sendEvent, a second barrier covers the one frame in which tutorialEvent
 * is raised.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 再生ゲーム中に、指定の条件を待つコンポーネント.
/// </summary>
[AddComponentMenu("Tutorial/TutorialGameWait")]
public class TutorialGameWait : TutorialBehavior
{
	public bool waitForPlayerDamage;
	public bool waitForPlayerMove;
	public bool waitForInOutRoom;
	public string watchObject;
	public bool waitObjectTouch;
	public bool waitObjectActiveModeFlag;
	public bool touchDisable;
	public bool sendEvent;
	public int waitForRoomNo = -100000;

	IEnumerator Start()
	{
		StartTutorial();

		// ゲーム中じゃないときは何もしない
		if (!GameManager.HasInstance)
		{
			yield break;
		}
		GameManager gm = GameManager.instance;

		// This is the room number at the start; waitForInOutRoom ends the wait on any change from
		// it, whether entering or leaving.
		int inRoom = gm.inRoomNo;

		GameObject obj = null;
		if (!string.IsNullOrEmpty(watchObject))
		{
			obj = Util.UIFindName(watchObject);
		}

		bool haveObject = false;
		UIButton btn = null;
		UIPanel panel = null;
		if (obj != null)
		{
			haveObject = true;
			btn = obj.GetComponent<UIButton>();
			panel = obj.GetComponent<UIPanel>();
		}
		if (btn != null && waitObjectTouch)
		{
			// Clears a stale click flag, so only a tap made during this wait counts.
			btn.isOnClick = false;
		}

		// 操作無効にするならしておく
		TutorialController.PushScreenBarrierActive(touchDisable);

		while (true)
		{
			if (waitForRoomNo == 999999 && Application.loadedLevelName != "03_Game")
			{
				break;
			}
			if (waitForPlayerDamage && gm._playerManager != null && gm._playerManager.IsDamage)
			{
				break;
			}
			if (waitForPlayerMove && !gm.isMove)
			{
				break;
			}
			if (waitForInOutRoom && inRoom != gm.inRoomNo)
			{
				break;
			}
			if (waitForRoomNo == gm.inRoomNo)
			{
				break;
			}

			// In active mode the object may not exist yet, so it is searched for again each frame
			// until found.
			if (!haveObject && waitObjectActiveModeFlag && !string.IsNullOrEmpty(watchObject))
			{
				obj = Util.UIFindName(watchObject);
				if (obj != null)
				{
					haveObject = true;
					btn = obj.GetComponent<UIButton>();
					panel = obj.GetComponent<UIPanel>();
				}
			}

			if (haveObject)
			{
				if (btn != null && waitObjectTouch && btn.isOnClick)
				{
					break;
				}

				if (waitObjectActiveModeFlag)
				{
					// 指定オブジェクトが描画されるまで待つ.
					if (obj != null && obj.activeSelf && ((panel != null && panel.alpha >= 0.1f) || panel == null))
					{
						break;
					}
				}
				else
				{
					// In the default mode the wait ends once the object is gone, inactive, or its
					// panel alpha drops below 0.1.
					if (obj == null || !obj.activeSelf || (panel != null && panel.alpha < 0.1f))
					{
						break;
					}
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
