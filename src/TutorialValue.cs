/*
 * Stores an integer under the named preference key and flushes it at once before finishing.
 */
using UnityEngine;

/// <summary>
/// シーン変数を変更するコンポーネント.
/// </summary>
[AddComponentMenu("Tutorial/TutorialValue")]
public class TutorialValue : TutorialBehavior
{
	public string prefsName;
	public int prefsValue;
	
	void Start()
	{
		StartTutorial();
		
		PellevoLib.CS.PlayerPrefs.SetInt(prefsName, prefsValue);
		PellevoLib.CS.PlayerPrefs.Flush();

		FinishTutorial();
	}
}
