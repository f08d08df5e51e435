/*
 * Controls the dialog shown at the end of the tutorial. On startup it highlights the home tutorial
 * button for about two seconds with that button disabled. It then hides the screen filter and
 * shows the dialog's background. Awake finds the background child and hides it first, so that
 * Start and OnClose can switch it on and off. Closing the dialog hides both the dialog and the
 * background and asks the home manager to check the login bonus.
 */
using UnityEngine;
using System.Collections;

public class EndTutorialDialogManager : MonoBehaviour {

    private GameObject dDialogBG;

	public void OnClose(){
		SoundManager.PlaySE("button_on");

		this.gameObject.SetActive(false);

        if (dDialogBG != null)
            dDialogBG.SetActive(false);

		HomeManager homeManager = MonoSingleton<HomeManager>.instance;			// マネージャーのインスタンス取得
		homeManager.CheckLoginBonusNow();										// ログインボーナスチェック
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

    void Awake()
    {
        // 背景を探しておく
        Transform btf_BG = this.transform.FindChild("Sprite(DialogBG)");
        if (btf_BG != null)
        {
            dDialogBG = btf_BG.gameObject;
            dDialogBG.SetActive(false);
        }
    }

    // Use this for initialization
    IEnumerator Start()
    {
		GameObject obj = Util.UIFindName("Panel(01_Home)/Button (08_Tutorial)");
		if(obj != null){
			obj.SetActive(true);
			// ボタンを無効化する
			UIButton btn = obj.GetComponent<UIButton>();
			if(btn != null){
				btn.enabled = false;
			}
			// 指定したオブジェクトだけをハイライト
			TutorialController.ShowScreenFilter(obj,false,0f, TutorialController.ShowCursorPosition.None, TutorialController.ShowCursorPosition.None, 10f, "");

			float s = Time.time;
			while(true){
				// Waits two seconds of game time, one frame per loop. The button stays disabled
				// for that time, so it can't be pressed during the highlight.
				if(s + 2 < Time.time) break;
				yield return 0;
			}

			if(btn != null){
				btn.enabled = true;
			}
		}

        if (TutorialController.screenFilter != null)
        {
            TutorialController.screenFilter.SetActive(false);
        }

        if (dDialogBG != null)
            dDialogBG.SetActive(true);
    }


}
