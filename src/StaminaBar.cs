/*
 * Keeps a stamina value and maximum, and redraws the gauge and the "value/max" label whenever
 * either one is set.
 */
using UnityEngine;

/// <summary>
/// スタミナのゲージと「今/最大」の表示。StaminaRest は回復までの残り時間。
/// </summary>
public class StaminaBar : MonoBehaviour {

	public UIProgressBar bar;
	public UILabel label;
	public UILabel StaminaRest;

	int max = 1;
	int value;

	public int Max {
		get { return max; }
		set { max = value; Redraw(); }
	}

	public int Value {
		get { return value; }
		set { this.value = value; Redraw(); }
	}

	/// <summary>最大を超えた分もラベルには出し、ゲージは満タンで止める</summary>
	void Redraw() {
		// A max of 0 or less gives an empty gauge, and 15 of 10 shows a full gauge.
		bar.value = (max > 0) ? Mathf.Clamp01((float)value / max) : 0f;
		label.text = value + "/" + max;
	}
}
