/*
 * Sets a scrolling message and sizes its tween so the text moves at 40 units per second.
 */
using UnityEngine;
using PellevoLib.CS;

public class InformationManager : MonoBehaviour {
	public UILabel messageLabel;	// メッセージを設定するラベル

	// テキストエリアのテキストを設定する
	public void SetLabelText(string text)
	{
		messageLabel.text = text;

		TweenPosition tween = ((Component)messageLabel).gameObject.GetComponent<TweenPosition>();
		tween.to.x = -(messageLabel.width+800);
		tween.duration = (messageLabel.width+800)/40;
	}
}
