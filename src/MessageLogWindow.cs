/*
 * Holds a scrolling message log. Setting MessageText wraps the text and flags a change only when
 * it differs from the last text. The next Update splits it into lines over the labels, 25 lines
 * per label. One frame later, Update scrolls the view to the bottom if the text has more than 23
 * lines, and to the top otherwise.
 */
using UnityEngine;
using System;


public class MessageLogWindow : MonoBehaviour
{
	public UIScrollView scrollView = null;

	public UILabel[] labelObject = new UILabel[4];
	private int viewCount = 0;
	private UILabel uiLabel = null;

	private bool updateLatest = false;

	//メッセージプロパティ
	public string MessageText {
		set { 
			JapaneseHyphenation jh = new JapaneseHyphenation ();
			messageText = jh.Convert (value, 20, 100 );
			messageText = messageText.TrimEnd( '\n' );
			if( bufferedText.Equals( messageText ) )
				is_need_update = false;	//おんなじだったら無視
			else {
				bufferedText = messageText;
				is_need_update = true;		//違ったら更新
				// Counted up again per line in Update, so after the split it holds the line count
				// of the new text.
				last_line = 0;	//おかしくなったらここ いっこ大きくしてください
			}
		}
	}

	string messageText = string.Empty;
	string bufferedText = string.Empty;

	bool is_need_update = false;
	int last_line = 0;	//簡易高速化変数

	void Update()
	{
		//最新に勝手にする通常、新しいメッセージができると、強制的にやる
		if( updateLatest )
		{
			scrollView.RestrictWithinBounds(true, false, true);
			scrollView.SetDragAmount (0f, 1f, true);
			scrollView.verticalScrollBar.value = 1f;
			// For example, 30 lines scroll to the end, while 10 lines start at the top.
			if(last_line > 23) {
				scrollView.SetDragAmount (0f, 1f, true);
				scrollView.verticalScrollBar.value = 1f;
			} else {
				scrollView.SetDragAmount (0f, 0f, true);	//短文ならトップから
				scrollView.verticalScrollBar.value = 0f;	//短文ならトップから
			}
			updateLatest = false;			
		}
		
		if( is_need_update )
		{
			is_need_update = false;
			//messageText 内の \n でわける
			string[] aList = messageText.Split( '\n' );
			
			int lineCounter = 0;
			int labelCounter = 0;
			string sumString = string.Empty;
			foreach( string str in aList )
			{
				sumString += str + '\n';
				last_line++;
				lineCounter++;
				//行数
				if( lineCounter >= 25 ){
					labelObject[labelCounter].text = sumString;
					labelObject[labelCounter].gameObject.SetActive (true);
					labelCounter ++;
					lineCounter = 0;
					sumString = string.Empty;
				}
			}
			//最後の端数たち
			if (sumString != string.Empty) {
				labelObject[labelCounter].text = sumString;
				labelObject[labelCounter].gameObject.SetActive (true);
				labelCounter ++;
			}
			//スッキリさせる
			for(int i=labelCounter;i<=3;i++){
				labelObject[i].text=string.Empty;
				labelObject[i].gameObject.SetActive (false);
			}
			updateLatest = true;
		}
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	
	//閉じる
	public void OnClose()
	{
		this.gameObject.SetActive( false );
	}
}
