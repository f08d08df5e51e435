/*
 * Darkens the screen except around a chosen object, enables its buttons, and waits until the
 * object is tapped, moved or hidden, or a tutorial event fires. The object comes from objectName
 * or, when that is empty, from TutorialController.selectObject. Before showing the filter it waits
 * for the object's position to settle, measures its bounds in the filter's local space, and locks
 * the nearest enabled scroll view above it. On exit it restores the buttons' enabled states,
 * re-enables the scroll view and hides the filter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 画面を制限するコンポーネント.
/// </summary>
[AddComponentMenu("Tutorial/TutorialRestrictScreen")]
public class TutorialRestrictScreen : TutorialBehavior
{
	public string objectName;		//--- 指定オブジェクトの周りだけ暗転しない状態にする
	public bool hierarchySize;		//--- 指定オブジェクトの下層を含めた状態にする
	public float	sizeOffset;		//--- 暗転しない部分の拡大値
	public TutorialController.ShowCursorPosition showCursor;	//--- カーソルの出現位置
	public TutorialController.ShowCursorPosition showBalloon;	//--- カーソル上の吹き出しの表示、非表示
	public float balloonWidth;	//--- カーソル上の吹き出し幅
	public string balloonString;//--- カーソル上の吹き出しに出す文字列
	public bool touchWait;		//--- 暗転しない部分でタッチしたときにさらにタッチ待ち状態にするかどうか
	public bool checkUIButton = true;		//--- UIButtonの有効化処理を行う
	public bool showCircle = true;			//--- 注目円を表示する
	public bool automaticWait = true;		//--- 次のチュートリアル処理への移行を自動で行う
	public Vector2 ballonOffset = Vector2.zero; // 吹きだしのオフセットを指定

	IEnumerator Start()
	{
		//--- 指定オブジェクトがいればその周辺だけ暗転状態を解除、またはTutorialController.selectObjectを暗転を解除する。
		//--- この場合は以下の状態が解除される。
		GameObject selected;
		if (string.IsNullOrEmpty(objectName))
		{
			selected = TutorialController.selectObject;
		}
		else
		{
			selected = GameObject.Find(objectName);
		}

		//--- さらに以下の状態を限定解除する。
		//--- ・指定オブジェクトの下層すべてのオブジェクトを暗転しない状態にする。
		//--- ・指定オブジェクト、または下層のオブジェクトに貼り付いているUIButtonを有効化する。
		Dictionary<UIButton, bool> uiButtons = new Dictionary<UIButton, bool>();
		if (selected != null)
		{
			//--- uGUIの座標位置が確定するまで待つ
			Vector3 pos = selected.transform.position;
			// Advances one frame at a time until two consecutive frames report the same position,
			// so early layout movement does not misplace the bright area.
			while (true)
			{
				yield return 0;
				Vector3 npos = selected.transform.position;
				if(pos == npos)break;
				pos = npos;
			}

			Transform trans = selected.transform;
			// If no widget or collider is found, the bounds stay empty at the object's pivot,
			// giving a bright area of only sizeOffset around it.
			Bounds bounds = new Bounds();
			if (hierarchySize)
			{
				// 下層のオブジェクトを含めた大きさを返す.
				if (checkUIButton)
				{
					foreach (UIButton btn in selected.GetComponentsInChildren<UIButton>())
					{
						uiButtons.Add(btn, btn.enabled);
						btn.enabled = true;
					}
				}

				bounds = NGUIMath.CalculateRelativeWidgetBounds(trans, false);
			}
			else
			{
				if (checkUIButton)
				{
					foreach (UIButton btn in selected.GetComponents<UIButton>())
					{
						uiButtons.Add(btn, btn.enabled);
						btn.enabled = true;
					}
				}

				UIWidget widget = selected.GetComponent<UIWidget>();
				if (widget != null)
				{
					// 自分自身の大きさを返す.
					bounds = widget.CalculateBounds();
				}
				else
				{
					//ワールド空間オブジェクト用の当たり判定でシュミレーション
					BoxCollider collider = (BoxCollider)selected.GetComponent<Collider>();
					if (collider != null)
					{
						// These bounds are in the object's local space; the matrix below turns
						// them into world space.
						bounds = new Bounds(collider.center, collider.size);
					}
				}
			}

			Vector3 min = trans.localToWorldMatrix.MultiplyPoint(bounds.min);
			Vector3 max = trans.localToWorldMatrix.MultiplyPoint(bounds.max);

			if (TutorialController.screenFilter != null)
			{
				// Util.RenderObjectとの互換性を持たせるためワールド空間内に配置したuiCameraを前提とした座標系の矩形を与える。
				Transform tr = TutorialController.screenFilter.transform;
				Vector3 minr = tr.worldToLocalMatrix.MultiplyPoint(min);
				Vector3 maxr = tr.worldToLocalMatrix.MultiplyPoint(max);

				Rect r = new Rect();
				// sizeOffset grows the rectangle on every side, so with sizeOffset 10 a 100 by 40
				// rectangle becomes 120 by 60.
				r.min = new Vector2(minr.x - sizeOffset, minr.y - sizeOffset);
				r.max = new Vector2(maxr.x + sizeOffset, maxr.y + sizeOffset);

				// 暗転しない矩形-砦の吹き出し-指先を表示する位置の指定-砦の吹き出しを表示するかどうか-注目円を用いるかどうか-次のシーンへ進むためにタッチする必要があるかどうか
				TutorialController.SetScreenFilterRect(r, ballonOffset, showCursor, showBalloon, balloonWidth, balloonString, showCircle, touchWait);
				TutorialController.isShowCircle = showCircle;
			}

			//--- スクロール禁止
			lockScrollView = null;
			Transform parent = selected.transform.parent;
			while (parent != null)
			{
				UIScrollView sv = parent.gameObject.GetComponent<UIScrollView>();
				if (sv != null)
				{
					if( sv.enabled )
					{
						lockScrollView = sv;
						lockScrollView.enabled = false;
					}
					break;
				}
				parent = parent.parent;
			}

		}

		// StartTutorial is called only after the settling wait and filter setup, which can take
		// several frames.
		StartTutorial();

		//--- 次のチュートリアルへ行かないやつ
		if (!automaticWait)
		{
			// With automaticWait off, FinishTutorial(true) is called here, before the wait, and
			// the final call after the wait is skipped.
			FinishTutorial( true );
		}

		// This is the starting position; any later movement of the object ends the wait.
		Vector3 selectedPos = selected != null ? selected.transform.position : Vector3.zero;
		FilterTutorial screenFilter = null;
		if (TutorialController.screenFilter != null)
		{
			screenFilter = TutorialController.screenFilter.GetComponent<FilterTutorial>();
		}
		if (screenFilter != null)
		{
			// 機能解除.
			screenFilter.touchFilter = false;
		}

		foreach (UIButton uiBtn in uiButtons.Keys)
		{
			uiBtn.isOnClick = false;	//--- 以前のタッチでisOnClickがtrueのままになっているのを防ぐため
		}
		bool onClick;
		while (true)
		{
			onClick = false;
			foreach (UIButton uiBtn in uiButtons.Keys)
			{
				if (uiBtn.isOnClick)
				{
					onClick = true;
				}
			}
			// A null selected object ends the wait at once. Otherwise it ends when the object goes
			// inactive, when a filter touch arrives (touchWait only), when any tracked button is
			// clicked, when the object moves, or when tutorialEvent is raised.
			if (selected == null || !selected.activeSelf || !selected.activeInHierarchy || (touchWait && screenFilter != null && screenFilter.touchFilter) || onClick || selectedPos != selected.transform.position || TutorialController.tutorialEvent)
			{
				break;
			}

			yield return 0;
		}

		foreach (var p in uiButtons)
		{
			p.Key.enabled = p.Value;
		}

		//--- 暗転を元に戻す
		TutorialController.isShowCircle = false;
		if (lockScrollView != null)
		{
			lockScrollView.enabled = true;
		}
		if (TutorialController.screenFilter != null)
		{
			TutorialController.screenFilter.SetActive(false);
		}

		if (automaticWait)
		{
			FinishTutorial();
		}
		
		yield break;
	}
	
	/// <summary>
	/// Holds the scroll view this step disabled, so the same instance is re-enabled at the end.
	/// </summary>
	UIScrollView lockScrollView = null;
}
