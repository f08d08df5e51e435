/*
 * Checks the named integer preference every frame and finishes once it equals prefsValue; if it
 * never does, the step never ends.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 変数が指定の値になったら処理を継続するコンポーネント.
/// </summary>
[AddComponentMenu("Tutorial/TutorialValuePause")]
public class TutorialValuePause : TutorialBehavior
{
	public string prefsName;
	public int prefsValue;
	
	IEnumerator Start()
	{
		StartTutorial();

		while (PellevoLib.CS.PlayerPrefs.GetInt(prefsName) != prefsValue)
		{
			yield return 0;
		}
		FinishTutorial();
	}
}
