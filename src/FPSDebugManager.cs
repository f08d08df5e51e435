/*
 * After Enable, counts frames over real time. Whenever at least a second has passed, it shows
 * frames divided by elapsed time, rounded, and then restarts the count.
 */
using UnityEngine;

/// <summary>
/// 開発用のFPS表示。Enable で表示を始め、毎秒の描画フレーム数を出す。
/// </summary>
public class FPSDebugManager : MonoBehaviour {
	public UILabel labelFps;

	bool enable;
	int frames;
	float elapsed;

	public void Enable() {
		enable = true;
		labelFps.gameObject.SetActive(true);
	}

	void Update() {
		if (!enable) {
			return;
		}
		frames++;
		elapsed += Time.unscaledDeltaTime;
		if (elapsed >= 1f) {
			// For example, 58 frames in 1.02 s gives 56.86, which shows as "FPS 57".
			labelFps.text = "FPS " + Mathf.RoundToInt(frames / elapsed);
			frames = 0;
			elapsed = 0f;
		}
	}
}
