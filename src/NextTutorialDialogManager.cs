/*
 * Dialog that asks whether to go on to the next tutorial. OnYes starts the tutorial after the
 * stored tutorial_no and clears the continue flag once the configured end number is reached. OnNo
 * clears the flag and opens the tutorial end confirmation dialog. While the dialog is shown, the
 * Android back key is routed to OnYes and the label shows the progress as "next / end".
 */
using UnityEngine;

using PellevoLib.CS;
using PlayerPrefs = PellevoLib.CS.PlayerPrefs;

public class NextTutorialDialogManager : MonoBehaviour {

    public UILabel labelTutorialNo;

	public void OnYes(){
		SoundManager.PlaySE("button_on");

		this.gameObject.SetActive(false);

		// チュートリアルをstart
		int tutorialNo = (int)Singleton<UserData>.Instance.Pref["tutorial_no"];
		// A negative stored number counts as 0, so the first tutorial started is 1. For example, a
		// stored 2 starts tutorial 3.
		if( tutorialNo < 0 ) tutorialNo = 0;
		tutorialNo++;
		TutorialController.Start( tutorialNo );

		int endNo = Configure.GetInt("Tutorial.EndNo", 8);
		if(endNo <= tutorialNo) {
			PlayerPrefs.SetBool("is_tutorial_continue", false);
			PlayerPrefs.Flush();
		}
	}
	
	public void OnNo(){
		SoundManager.PlaySE("button_on");

		PlayerPrefs.SetBool("is_tutorial_continue", false);
		this.gameObject.SetActive(false);

		GameObject obj = Util.UIFindName("Panel(80_System)/TutorialEndConfirmDialog");
		if(obj != null){
			obj.SetActive(true);
		}
	}
	
	public void OnOpen(){
		SoundManager.PlaySE("button_on");

		this.gameObject.SetActive(true);
	}
	
	public void OnSwitch(){
		SoundManager.PlaySE("button_on");
		if(this.gameObject.activeSelf){
			this.gameObject.SetActive(false);
		}else{
			this.gameObject.SetActive(true);
		}
	}

	

	// ダイアログ表示されたら
	void OnEnable () {

		// バックキー処理を強制的に割り込ませる
		AndroidBackKeyManager.PushForce(gameObject, "OnYes");

        if (labelTutorialNo != null)
        {
            int no = (int)Singleton<UserData>.Instance.Pref["tutorial_no"] + 1;
            int endNo = Configure.GetInt("Tutorial.EndNo", 3);

            labelTutorialNo.text = string.Format("{0} / {1}", no, endNo);
        }

    }

	// ダイアログ非表示になったら
	void OnDisable () {
		
		// 追加したバックキー処理を削除する
		AndroidBackKeyManager.PopForce();
	}
}
