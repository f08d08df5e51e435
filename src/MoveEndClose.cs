/*
 * Each frame, once isClose is set and the TweenPosition is missing or has stopped, clears isClose
 * and deactivates the object unless the tween stopped after playing forward.
 */
using UnityEngine;

/// <summary>
/// isClose の間に移動のトゥイーンが閉じる向き（逆再生）で終わったら（止まったら）パネルを閉じる。
/// 閉じる途中で開き直されて順方向で止まったパネルは、開いたまま isClose だけ戻す
/// </summary>
public class MoveEndClose : MonoBehaviour {

	public bool isClose;

	void Update() {
		var tween = GetComponent<TweenPosition>();
		if (isClose && (tween == null || !tween.enabled)) {
			isClose = false;
			if (tween == null || tween.direction == AnimationOrTween.Direction.Reverse) {
				gameObject.SetActive(false);
			}
		}
	}
}
