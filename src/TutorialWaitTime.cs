/*
 * Waits a fixed number of seconds with an optional touch barrier. It then optionally raises
 * tutorialEvent for one frame under a forced barrier before finishing.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 待機時間を設けるコンポーネント.
/// </summary>
[AddComponentMenu("Tutorial/TutorialWaitTime")]
public class TutorialWaitTime : TutorialBehavior
{
	public float waitTime;
	public bool touchDisable;
	public bool sendEvent;
	
	IEnumerator Start()
	{
		StartTutorial();

		// The push is made even when touchDisable is false, so it always pairs with the pop after
		// the wait.
		TutorialController.PushScreenBarrierActive(touchDisable);

		yield return new WaitForSeconds(waitTime);

		TutorialController.PopScreenBarrierActive();

		if (sendEvent)
		{
			TutorialController.PushScreenBarrierActive(true);
			TutorialController.tutorialEvent = true;
			yield return 0;
			TutorialController.PopScreenBarrierActive();
		}

		FinishTutorial();
	}
}
