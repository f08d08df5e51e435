/*
 * Shows a wrapped message in one label, through two setters that differ only in the width passed
 * to the wrapper. Update copies the text into the label and then skips four frames before
 * comparing again. Disabling clears both the label and the stored text.
 */
using UnityEngine;

//下から出たりするみたいなので、書いてみましただ
public class MessageWindow : MonoBehaviour
{
	public GameObject labelObject = null;

	private int viewCount = 0;
	private UILabel uiLabel = null;

	//メッセージプロパティ
	public string MessageText {
		set { 
			JapaneseHyphenation jh = new JapaneseHyphenation ();
			messageText = jh.Convert (value, 20, 3 ); 
		}
	}
	public string MessageText28 {
		set { 
			JapaneseHyphenation jh = new JapaneseHyphenation ();
			messageText = jh.Convert (value, 28, 3 ); 
		}
	}

	private string messageText = string.Empty;

	void Update()
	{
		//表示を変えてから4フレーム後に判定
		if (viewCount > 0) {
			viewCount--;
			return;
		}
		//実際に判定
		uiLabel = uiLabel ?? labelObject.GetComponent<UILabel> ();
		if( uiLabel.text != messageText )
		{
			uiLabel.text = messageText;
			viewCount = 4;
		}
	}

	void OnDisable()
	{
		uiLabel = uiLabel ?? labelObject.GetComponent<UILabel> ();
		uiLabel.text = string.Empty;
		messageText = string.Empty;
	}

}
