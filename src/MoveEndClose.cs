using UnityEngine;

/// <summary>
/// isClose の間に移動のトゥイーンが終わったら（止まったら）パネルを閉じる
/// </summary>
public class MoveEndClose : MonoBehaviour {

	public bool isClose;

	void Update() {
		var tween = GetComponent<TweenPosition>();
		if (isClose && (tween == null || !tween.enabled)) {
			isClose = false;
			gameObject.SetActive(false);
		}
	}
}
