/*
 * Calls a named method on a scene object found by name, passing param only when it is non-empty.
 * If no object has that name, nothing is sent and the step still finishes.
 */
using UnityEngine;

/// <summary>
/// 指定のオブジェクトのメソッドを呼ぶコンポーネント.
/// </summary>
[AddComponentMenu("Tutorial/TutorialSendMessage")]
public class TutorialSendMessage : TutorialBehavior
{
	public string objectName;	//--- メソッドを呼びたいオブジェクト
	public string methodName;	//--- メソッド名
	public string param;		//--- メソッドに渡す文字列
	
	void Start()
	{
		StartTutorial();
		
		GameObject obj = GameObject.Find(objectName);
		if (obj != null)
		{
			if (string.IsNullOrEmpty(param))
			{
				obj.SendMessage(methodName);
			}
			else
			{
				obj.SendMessage(methodName, param);
			}
		}

		FinishTutorial();
	}
}
