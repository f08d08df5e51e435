/*
 * Sends the player from gameplay back home and can wait for the home manager to appear. It then
 * clears isTutorialGame, closes any open dialog, and disables the UIButton components on each
 * named object.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 強制的にホームに戻るコンポーネント.
/// </summary>
[AddComponentMenu("Tutorial/TutorialGoHome")]
public class TutorialGoHome : TutorialBehavior
{
	public string[] disableButtons; //--- チュートリアル中は通常選べないように指定可能にする
	public bool waitForLoad = true;	//--- ゲットマップで再度ホーム画面に遷移するのでそれを待つかどうか

	IEnumerator Start()
	{
		StartTutorial();

		// Outside gameplay no transition happens, but the flag reset, dialog close and button
		// disabling still run.
		if (GameManager.HasInstance)
		{
			GameManager.instance.GoBackHome();

			if (waitForLoad)
			{
				//--- HomeManagerができた時点で読み込みが終了する
				while (!HomeManager.HasInstance)
				{
					yield return 0;
				}
			}
		}

		//--- ホーム画面へ戻る時のチェックスルー設定を解除
		TutorialController.isTutorialGame = false;

		if (HomeManager.HasInstance)
		{
			HomeManager.instance.CloseDialog(true);
		}

		if (disableButtons != null)
		{
			foreach (string oname in disableButtons)
			{
				GameObject obj = Util.UIFindName(oname);
				Util.SetComponentsEnable<UIButton>(obj, false);
			}
		}

		FinishTutorial();
		yield break;
	}
}
