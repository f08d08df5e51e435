/*
 * Picks the child of a named map parent that sits at a grid offset from a reference object. It
 * stores that child in TutorialController.selectObject, which a screen-restriction step reads when
 * it has no objectName; the value stays null if nothing matches.
 */
using UnityEngine;

/// <summary>
/// マップオブジェクト情報を指定して指定位置にいるオブジェクトを選択するコンポーネント.
/// </summary>
[AddComponentMenu("Tutorial/TutorialMapObjectSelector")]
public class TutorialMapObjectSelector : TutorialBehavior
{
	//--- exp：「プレイヤーが接触している中央のオブジェクトの下側(px, -1, -1)にいるオブジェクトを選ぶ」
	public string focusOnObject;	//--- 基準オブジェクト
	public string parent;	//--- 処理オブジェクトの親
	public int xpos; //--- 基準オブジェクト位置からのオブジェクトの位置を１マス辺りを１とした値(-3から3)
	public int ypos; //--- 基準オブジェクト位置からのオブジェクトの位置を１マス辺りを１とした値(-4から4)
	
	void Start()
	{
		// If the reference object is not found, offsets are measured from the world origin.
		float posX = 0;
		float posY = 0;

		//--- 基準オブジェクトの位置の取得
		if (!string.IsNullOrEmpty(focusOnObject))
		{
			GameObject origin = GameObject.Find(focusOnObject);
			if (origin != null)
			{
				posX = origin.transform.position.x;
				posY = origin.transform.position.y;
			}
		}

		//--- 基準オブジェクトとの相対位置を取る場合、範囲は7X9とする
		xpos = Mathf.Max(Mathf.Min(xpos, 3), -3);
		ypos = Mathf.Max(Mathf.Min(ypos, 4), -4);

		//--- マップの親から対象となる位置にいるオブジェクトを探して選択
		GameObject map = GameObject.Find(parent);
		if (map != null)
		{
			TutorialController.selectObject = null;
			foreach (Transform tra in map.transform)
			{
				// One grid cell is 0.2 world units, hence the factor of 5. A child 0.4 right of
				// and 0.2 below the reference gives (2, -1), matched within 0.3.
				float x = (tra.position.x - posX) * 5f;
				float y = (tra.position.y - posY) * 5f;
				if (xpos >= x - 0.3f && xpos <= x + 0.3f && ypos >= y - 0.3f && ypos <= y + 0.3f)
				{
					TutorialController.selectObject = tra.gameObject;
					break;
				}
			}
		}
		
		FinishTutorial(false);
	}
}
