/*
 * Tutorial step that disables the UIButton components on each object named in disableButtons, then
 * enables them on each object named in enableButtons. It finishes without restoring the screen
 * barrier, so input stays open.
 */
using UnityEngine;

[AddComponentMenu("Tutorial/TutorialButtonControl")]
public class TutorialButtonControl : TutorialBehavior
{
	public string[] disableButtons;
	public string[] enableButtons;
	
	// Use this for initialization
	void Start ()
	{
		if(disableButtons != null){
			foreach(var s in disableButtons){
				string oname = s;
				GameObject obj = Util.UIFindName(oname);
				// Logs each lookup only under the Dev condition. The per-iteration copy oname
				// gives each logging lambda its own name.
				Configure.Condition("Dev", () => {Debug.Log("disabe object="+oname+":" + obj);});
				Util.SetComponentsEnable<UIButton>(obj,false);
			}
		}
		if(enableButtons != null){
			foreach(var s in enableButtons){
				string oname = s;
				GameObject obj = Util.UIFindName(oname);
				Configure.Condition("Dev", () => {Debug.Log("enable object="+oname+":" + obj);});
				Util.SetComponentsEnable<UIButton>(obj,true);
			}
		}
		FinishTutorial(false);
	}
}
