/*
 * Applies the configured point as the rogue engine's move restriction when an engine exists, then
 * finishes at once.
 */
using UnityEngine;

/// <summary>
/// プレイヤーの移動範囲を指定するコンポーネント.
/// </summary>
[AddComponentMenu("Tutorial/TutorialMoveRestriction")]
public class TutorialMoveRestriction : TutorialBehavior
{
	public int x;
	public int y;
	
	void Start()
	{
		StartTutorial();
		if (RogueLib.RogueEngine.Instance != null)
		{
			RogueLib.RogueEngine.Instance.MoveRestriction = new RogueLib.POINT(x, y);
		}
		
		FinishTutorial();
	}
}
