/*
 * Tutorial step that gives the player each item in itemNames, in order, between StartTutorial and
 * FinishTutorial.
 */
using UnityEngine;

[AddComponentMenu("Tutorial/TutorialAddItem")]
public class TutorialAddItem : TutorialBehavior
{
	public string[] itemNames;
	
	// Use this for initialization
	void Start ()
	{
		StartTutorial();
		
		foreach(var add_item in itemNames){
			RogueLib.PlayerManager.Instance.setItemAdd(add_item);
		}
		
		FinishTutorial();
	}
}
