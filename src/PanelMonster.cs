/*
 * Slides the monster menu belt panel in and out. Show sets the belt mode, activates the object and
 * plays the tween forward. ClosePanel plays the tween in reverse and stores a callback, which
 * OnDisable runs when the object is deactivated.
 */
using UnityEngine;
using System;

// モンスターメニュー ベルトコンベヤ パネル
public class PanelMonster : MonoBehaviour
{
	public MonsterMenuBeltManager monsterMenuBeltManager;
    
    private Action disableAction;
    
	public MonsterMenuBeltManager.MODE Mode { get { return monsterMenuBeltManager.GetMode(); } }

    void OnDisable()
    {
        // InvokeメソッドはGameObjectがInActiveだと動かない
        if (disableAction != null)
        {
            disableAction();
            // The callback is cleared after running so it fires at most once, and Show and Hide
            // also clear it so a stale one never runs.
            disableAction = null;
        }
    }

	public void Show(MonsterMenuBeltManager.MODE mode)
	{
        this.disableAction = null;
		monsterMenuBeltManager.SetMode(mode);
		gameObject.SetActive(true);
		GetComponent<TweenPosition>().PlayForward ();
	}

	public void Hide()
	{
        disableAction = null;
		gameObject.SetActive(false);
	}
	
	public void ClosePanel(Action disableAction=null)
	{
		if (gameObject.activeSelf == true)
		{
            this.disableAction = disableAction;
			GetComponent<MoveEndClose>().isClose = true;
			GetComponent<TweenPosition>().PlayReverse ();
		}
	}
}
