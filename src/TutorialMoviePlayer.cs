/*
 * Plays a movie once through the movie player manager, optionally skippable. It finishes only
 * after playback stops, checking every 0.2 seconds rather than every frame.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ムービーを再生するコンポーネント.
/// </summary>
[AddComponentMenu("Tutorial/TutorialMoviePlayer")]
public class TutorialMoviePlayer : TutorialBehavior
{
	public string fileName;		//--- 再生するムービーファイル名（拡張子なし）
	public bool isSkip = false;	//--- スキップ可能かどうか

	IEnumerator Start()
	{
		StartTutorial();

		MoviePlayerManager.Instance.PlayOneShot(fileName, isSkip);
		while (MoviePlayerManager.Instance.isPlay)
		{
			yield return new WaitForSeconds(0.2f);
		}
		
		FinishTutorial();
		yield break;
	}
}
