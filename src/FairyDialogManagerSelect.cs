/*
 * Fills the header and the choice labels from a FairyDialogSelectData and then shows itself.
 * Buttons whose index the data reports as having no entry are hidden, so one set of labels serves
 * any number of choices up to its length.
 */
using UnityEngine;

/// <summary>
/// フェアリーダイアログの選択肢。ボタン N は FairyDialogManager.OnButton(N) を呼ぶ。
/// </summary>
public class FairyDialogManagerSelect : MonoBehaviour {
	public UILabel labelHeader;
	/// <summary>選択肢のボタン（そのラベル）。上から0番</summary>
	public UILabel[] buttons = new UILabel[0];

	public bool IsActive {
		get { return gameObject.activeSelf; }
	}

	public void Open(FairyDialogManager.FairyDialogSelectData data) {
		labelHeader.gameObject.SetActive(data.IsHeader);
		// The header text is set even when the header label is hidden.
		labelHeader.text = data.GetHeader();
		for (int i = 0; i < buttons.Length; i++) {
			var shown = data.IsData(i);
			buttons[i].gameObject.SetActive(shown);
			if (shown) {
				buttons[i].text = data.GetText(i);
			}
		}
		gameObject.SetActive(true);
	}

	public void Close() {
		gameObject.SetActive(false);
	}
}
