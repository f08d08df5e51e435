/*
 * Restarts this object's UITweener from the beginning each time it is enabled, if one exists.
 */
using UnityEngine;

public class NGUITweenRestart : MonoBehaviour {

	void OnEnable() {
		UITweener tween = GetComponent<UITweener>();
		if (tween != null) {
			tween.ResetToBeginning();
			tween.PlayForward();
		}
	}
}
