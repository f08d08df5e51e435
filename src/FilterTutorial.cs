using UnityEngine;

/// <summary>
/// チュートリアルで画面を暗くするフィルタ。タッチされたら touchFilter が立つ。
/// </summary>
public class FilterTutorial : MonoBehaviour {
	public bool touchFilter;

	void OnClick() {
		touchFilter = true;
	}
}
