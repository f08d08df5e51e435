/*
 * A progress bar whose shown value moves toward RealValue by at most speed per second each frame;
 * RealValue is clamped to the range 0 to 1.
 */
using UnityEngine;

/// <summary>
/// 表示が目標（RealValue）へ毎秒 speed ずつ追いつくプログレスバー。
/// </summary>
public class UIProgressBar2 : UIProgressBar {

	/// <summary>1秒に動く量</summary>
	public float speed = 1f;

	float realValue;

	public float RealValue {
		get { return realValue; }
		set { realValue = Mathf.Clamp01(value); }
	}

	void Update() {
		value = Mathf.MoveTowards(value, realValue, speed * Time.deltaTime);
	}
}
