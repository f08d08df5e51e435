/*
 * Dialog for a single present. OpenDialog records the present index and list manager, shows the
 * read marker, enables either the gacha button or the delete button, fills the message from the
 * user's present list and registers with the Android back key stack. Each handler pops that
 * registration before hiding the dialog. Delete hands the index to the list manager, while gacha
 * also hides the list and starts the present gacha.
 */
using UnityEngine;

public class PresentDialogManager : MonoBehaviour {

	/*
	* メール本文
	*/
	public UILabel labelMessage;
	/**
	 * 読了ラベル
	 */
	public GameObject labelStatus;
	/**
	 * ガシャボタン
	 */
	public GameObject buttonGacha;
	
	/**
	 * 削除ボタン
	 */
	public GameObject buttonDelete;

	/**
	 *マネージャー
	 **/
	public GameObject listManager;

	/**
	 * ダイアログinactive用
	 */
	private int index;

	/**
	 * 削除用マネージャー
	 */
	private PresentListManager plm;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OpenDialog(int id, PresentListManager mgr, bool is_read, bool is_gacha = false){
		index = id;
		plm = mgr;
		// 既読(isReadがtrue）の場合は「(既読)」を挿入
		labelStatus.gameObject.SetActive(is_read);

		// 引数がガシャあり（isGachaがtrue）の場合
		buttonGacha.SetActive(is_gacha);
		// Gacha presents cannot be deleted: the delete button is disabled and its label greyed to
		// half intensity; otherwise the label is reset to white.
		buttonDelete.GetComponent<UIButton>().isEnabled = !is_gacha;
		if(is_gacha){
			buttonDelete.transform.FindChild("Label").GetComponent<UILabel>().color = new Color(0.5f,0.5f,0.5f);
		} else {
			buttonDelete.transform.FindChild("Label").GetComponent<UILabel>().color = new Color(1f,1f,1f);
		}

		labelMessage.text =  PellevoLib.CS.Singleton<UserData>.Instance.Presents[index].Message;

		gameObject.SetActive(true);

		//Android対応
		AndroidBackKeyManager.Push(gameObject, "OnClose");

	}

	/**
	  * 削除ボタン処理
	  */
	 public void OnDelete(){
		//Android対応
        AndroidBackKeyManager.Pop();
		SoundManager.PlaySE("button_on");
		plm.DeletePresent(index);
		gameObject.SetActive(false);
	 }

	 /**
	  * 閉じるボタン
	  */
	 public void OnClose(){
		//Android対応
        AndroidBackKeyManager.Pop();
		SoundManager.PlaySE("button_on");
		gameObject.SetActive(false);
	 }

	 /**
	  * ガシャボタン
	  */
	 public void OnGacha(){
        //Android対応
        AndroidBackKeyManager.Pop();
        // Two back key entries are popped here, one more than in the close and delete handlers.
        AndroidBackKeyManager.Pop();
		SoundManager.PlaySE("button_on");
		gameObject.SetActive(false);
		listManager.SetActive(false);
		MonoSingleton<HomeManager>.instance.gachaPresentPlay(index);
	 }



}
