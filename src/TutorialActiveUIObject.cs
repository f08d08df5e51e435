/*
 * Tutorial step that sets a named UI object active or inactive according to activeFlag. If
 * methodName is set, it then sends that message to the object, passing param only when param is
 * non-empty.
 */
using UnityEngine;

[AddComponentMenu("Tutorial/TutorialActiveUIObject")]
public class TutorialActiveUIObject : TutorialBehavior
{
	public string objectName;
	public string methodName;
	public string param;
	public bool activeFlag = true;
	
	// Use this for initialization
	void Start ()
	{
		StartTutorial();

		GameObject go = Util.UIFindName(objectName);
		if(go != null){
			go.SetActive(activeFlag);
			// 指定した関数を呼ぶ
			if(!string.IsNullOrEmpty(methodName))
			{
				if(string.IsNullOrEmpty(param)){
					go.SendMessage(methodName);
				}else{
					go.SendMessage(methodName,param);
				}
			}

		}
		
		FinishTutorial();
	}
}
