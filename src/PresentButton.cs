/*
 * One row of the present list: it shows a present's message, date and an opened or unopened icon.
 * On click it plays a sound and asks the PresentListManager on its parent to open the present at
 * Index.
 */
using UnityEngine;

public class PresentButton : MonoBehaviour {

	/**
	 * メールアイコン
	 */
	public UISprite spriteIcon;
	/**
	 * メールメッセージ
	 */
	public UILabel labelMessage;
	/**
	 * メール受信日時
	 */
	public UILabel labelDate;
	/**
	 * メール受信あるいは表示
	 */
	public UILabel labelRecieve;

	/**
	 * メールボタン番号
	 */
	public int Index;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// メール確認の有無
	public void SetOpenIcon(bool opened){
		// Opened presents show the empty box with 表示; unopened ones show the full box with 受信.
		if(opened){
			spriteIcon.spriteName = "icon_presentbox_empty";
			labelRecieve.text = "表示";
		} else {
			spriteIcon.spriteName = "icon_presentbox";
			labelRecieve.text = "受信";
		}
	}
	public void SetMessage(string message){
		labelMessage.text = message;
	}
	public void SetDate(string str_date){
		labelDate.text = str_date;
	}

	/**
	 * ボタン押下時
	 */
	public void OnClickButton(){
		SoundManager.PlaySE("button_on");
		// メールボックスの取得
		transform.parent.gameObject.GetComponent<PresentListManager>().OpenPresent(Index);
	}
}
