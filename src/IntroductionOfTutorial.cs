/*
 * Runs an introductory tutorial step. It opens the named dialog and waits until OnClosed is
 * called. It then queues the messages on the shared fairy dialog and applies each message's
 * markers as that message is shown. When the fairy dialog goes inactive, it hides the dialog
 * image, opens the tutorial end confirmation dialog and removes itself through DestroyThis.
 */
using UnityEngine;
using System.Collections.Generic;

public class IntroductionOfTutorial : TutorialBehavior
{
	public string dialogName;
	public string[] messages;
	
	private bool onClosed;
	
	// Use this for initialization
	System.Collections.IEnumerator Start ()
	{
		StartTutorial();
		
		List<int> eventList = new List<int>();
		List<int> hideImageList = new List<int>();
		Dictionary<int,string> showImageList = new Dictionary<int,string>();

		GameObject dialogObject = Util.UIFindName(dialogName);
		if(dialogObject){
			dialogObject.SetActive(true);
		}
		
		FinishTutorial();		// ここでバリアを出すと使用したボタンにもかぶせる事が出来る
		
		while(!onClosed){
			yield return 0;
		}
		
		TutorialController.fairyDialog.IsTutorial = true;
		TutorialController.fairyDialog.IsOpenTutorial = false;
		
		TutorialController.fairyDialog.ClearMessage();
		
		if(TutorialController.dialogImage != null){
			TutorialController.dialogImage.SetActive(false);
		}
		
		
		int idx = 0;
		foreach(var m in messages){
			string mes = m;
			// Prefixes are checked in this order: '!' marks an event, '#' hides the image,
			// '{path}' shows a sprite, and '@' swaps the rest for a StringManager lookup. For
			// example, "!{img/a}@key" records an event and the image "img/a" for that index, then
			// looks up "key". Each message, and what is left after each removed prefix, must be
			// non-empty because mes[0] is read.
			if(mes[0] == '!'){
				mes = mes.Substring(1);
				eventList.Add(idx);
			}
			if(mes[0] == '#'){
				mes = mes.Substring(1);
				hideImageList.Add(idx);
			}
			if(mes[0] == '{'){
				string path = mes.Substring(1, mes.IndexOf("}")-1);
				mes = mes.Substring(mes.IndexOf("}")+1);
				showImageList.Add(idx,path);
			}
			if(mes[0] == '@'){
				mes = StringManager.GetString(mes.Substring(1));
			}
			TutorialController.fairyDialog.AddMessage(mes);
			idx++;
		}
		TutorialController.fairyDialog.Play();
		
		int nowIdx = -1;
		while(true){
			if(!TutorialController.fairyDialog.gameObject.activeSelf){
				break;
			}
			// nowIdx starts at -1 so that message 0 is handled. Because the test is >=, the
			// current index is handled again every frame: tutorialEvent is reset and then set only
			// if that index carries '!'.
			if(TutorialController.fairyDialog.NowStringNo >= nowIdx){
				TutorialController.tutorialEvent = false;
				nowIdx = TutorialController.fairyDialog.NowStringNo;
				if(eventList.Contains(nowIdx)){
					TutorialController.tutorialEvent = true;
				}
				if(hideImageList.Contains(nowIdx)){
					if(TutorialController.dialogImage != null){
						TutorialController.dialogImage.SetActive(false);
					}
				}
				if(showImageList.ContainsKey(nowIdx)){
					if(TutorialController.dialogImage != null){
						Sprite sp = Resources.Load<Sprite>(showImageList[nowIdx]);
						if(sp != null){
							UI2DSprite s = TutorialController.dialogImage.GetComponent<UI2DSprite>();
							if(s != null){
								s.sprite2D = sp;
								TutorialController.dialogImage.SetActive(true);
							}
						}
					}
				}
			}
			yield return 0;
		}
		if(TutorialController.dialogImage != null){
			TutorialController.dialogImage.SetActive(false);
		}
		
		GameObject endDialog = Util.UIFindName("Panel(80_System)/TutorialEndConfirmDialog");
		if(endDialog != null){
			endDialog.SetActive(true);
		}
		
		DestroyThis();
		
		yield break;
	}
	
	public void OnClosed()
	{
		onClosed = true;
	}
	
	public void DestroyThis()
	{
		TutorialController.ExitTutorial();

		Object.Destroy(this.gameObject);
	}
}
