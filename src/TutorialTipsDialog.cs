/*
 * Loads the messages into the tips dialog and shows it. It can then wait until the dialog object
 * is deactivated before finishing.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 妖精のメッセージを表示するコンポーネント.
/// </summary>
[AddComponentMenu("Tutorial/TutorialTipsDialog")]
public class TutorialTipsDialog : TutorialBehavior
{
	public string[] messages;
	public bool waitDialog = true;
	
	IEnumerator Start()
	{
		StartTutorial();
		
		TutorialController.tipsDialog.ClearMessage();
		foreach (string message in messages)
		{
			string mes = message;
			// A leading '@' marks a string key: "@intro" is looked up as "intro" through
			// StringManager, and other messages are shown as written.
			if (!string.IsNullOrEmpty(message) && message[0] == '@')
			{
				mes = StringManager.GetString(message.Substring(1));
			}
			TutorialController.tipsDialog.AddMessage(mes);
		}
		TutorialController.tipsDialog.DispMessage();
		TutorialController.tipsDialog.isBackFairy = true;
		// Waits one frame after showing the dialog before the active check begins.
		yield return 0;

		while (waitDialog)
		{
			if (!TutorialController.tipsDialog.gameObject.activeSelf)
			{
				break;
			}
			yield return 0;
		}

		FinishTutorial();
		yield break;
	}
}
