/*
 * Shows the belt panel in dialog or equip mode, keeps that mode for IsMode, and passes the panel's
 * actions on to its MonsterSwordManager. Show sets up the manager before activating and tweening
 * in, while Hide deactivates at once with no tween.
 */
using UnityEngine;

/// <summary>
/// ファング装着のベルトのパネル。出発前の確認（ダイアログ）と装着の編集の二つの出し方がある。
/// 中身は MonsterSwordManager が受け持つ。
/// </summary>
public class PanelBeltDialog : MonoBehaviour {

	/// <summary>出し方。MonsterSword はどちらの出し方にも含まれる</summary>
	[System.Flags]
	public enum SHOW_MODE {
		None = 0,
		MonsterSword = 1,
		MonsterSword_EquipMode = MonsterSword | 2,
		MonsterSword_DialogMode = MonsterSword | 4,
	}

	public MonsterSwordManager monsterSwordManager;

	SHOW_MODE mode;

	public void Show(SHOW_MODE mode) {
		this.mode = mode;
		// Only exact DialogMode selects the dialog setup; EquipMode, plain MonsterSword and None
		// all get the equip setup.
		if (mode == SHOW_MODE.MonsterSword_DialogMode) {
			monsterSwordManager.SetDialogMode();
		} else {
			monsterSwordManager.SetEquipMode();
		}
		gameObject.SetActive(true);
		var tween = GetComponent<TweenPosition>();
		if (tween != null) {
			tween.PlayForward();
		}
	}

	public void Hide() {
		mode = SHOW_MODE.None;
		gameObject.SetActive(false);
	}

	/// <summary>今の出し方が mode を含む</summary>
	public bool IsMode(SHOW_MODE mode) {
		// With DialogMode (5), MonsterSword (1) matches but EquipMode (6) does not, and None
		// always matches.
		return (this.mode & mode) == mode;
	}

	public void ClosePanel(bool gotoHome) {
		monsterSwordManager.ClosePanel(gotoHome);
	}

	public void UpdateFangSet() {
		monsterSwordManager.UpdateFangSet();
	}

	public void SetCurrentSetNow() {
		monsterSwordManager.SetCurrentSetNow();
	}

	public void OnBackEquip() {
		monsterSwordManager.OnBackEquip();
	}

	public MonsterSwordManager GetMonsterSwordManager() {
		return monsterSwordManager;
	}
}
