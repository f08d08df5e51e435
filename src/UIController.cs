/*
 * Turns taps on the dungeon buttons into input flags that last one frame. Each button handler sets
 * a flag, game code reads it through the Is...Press queries, and LateUpdate clears every flag. The
 * direction-change toggle decides whether a direction tap counts as a move or as a turn.
 */
using UnityEngine;

/// <summary>
/// ダンジョンの操作パネル（方向・攻撃・スキップ・アイテム・射撃・方向転換ボタン）。
/// ボタンは押したフレームだけ押下として読まれ、LateUpdate で離される。
/// 方向は 0 が上で時計回りに 7 まで。
/// </summary>
public class UIController : MonoBehaviour {

	/// <summary>操作ボタン一式</summary>
	public GameObject panelButtons;
	/// <summary>メニュー・ミニマップなど、メッセージ待ちでも隠さないもの以外</summary>
	public GameObject panelMenu;
	/// <summary>足元のアイテムを拾うボタン</summary>
	public GameObject buttonPickUp;
	/// <summary>方向転換モード中の表示</summary>
	public GameObject changeDirectionMark;
	/// <summary>ミニマップ固定中の表示</summary>
	public GameObject miniMapLockMark;
	/// <summary>縦画面・横画面それぞれのボタン配置</summary>
	public GameObject layoutPortrait;
	public GameObject layoutLandscape;

	public bool pushAttack;
	bool pushSkip;
	bool pushItem;
	bool pushArrow;
	/// <summary>
	/// -1 means no direction was pressed this frame; a tap stores a value from 0 to 7.
	/// </summary>
	int pushDirection = -1;
	bool changeDirectionMode;

	/// <summary>
	/// Clearing here, after the frame's Update calls have read the flags, keeps one tap from being
	/// counted on later frames.
	/// </summary>
	void LateUpdate() {
		pushAttack = false;
		pushSkip = false;
		pushItem = false;
		pushArrow = false;
		pushDirection = -1;
	}

	// ---- ボタン ----
	public void OnDirectionButton(int direction) {
		pushDirection = direction;
	}
	public void OnAttackButton() {
		pushAttack = true;
	}
	public void OnSkipButton() {
		pushSkip = true;
	}
	public void OnItemButton() {
		pushItem = true;
	}
	public void OnArrowButton() {
		pushArrow = true;
	}
	public void OnChangeDirectionButton() {
		changeDirectionMode = !changeDirectionMode;
		changeDirectionMark.SetActive(changeDirectionMode);
	}
	public void OnLockMiniMapButton() {
		miniMapLockMark.SetActive(!miniMapLockMark.activeSelf);
	}

	// ---- 入力 ----
	/// <summary>方向転換モード中は移動にならない</summary>
	public bool IsDirectionButtonPress(int direction) {
		// The same tap counts as a move only while the mode is off, and as a turn only while it is
		// on. For example, direction 2 during the mode makes IsChangeDirectionButtonPress(2) true
		// and IsDirectionButtonPress(2) false.
		return !changeDirectionMode && pushDirection == direction;
	}
	public bool IsChangeDirectionButtonPress(int direction) {
		return changeDirectionMode && pushDirection == direction;
	}
	public bool IsAttackButtonPress() {
		return pushAttack;
	}
	public bool IsSkipButtonPress() {
		return pushSkip;
	}
	public bool IsItemButtonPress() {
		return pushItem;
	}
	public bool IsArrowButtonPress() {
		return pushArrow;
	}

	public void unsetChangeDirectionMode() {
		changeDirectionMode = false;
		changeDirectionMark.SetActive(false);
	}

	// ---- 表示 ----
	public void SetActiveUI(bool active) {
		panelButtons.SetActive(active);
		panelMenu.SetActive(active);
		// Hiding also hides the pick-up button, but showing does not bring it back;
		// SetPickUpButton has to do that.
		if (!active) {
			buttonPickUp.SetActive(false);
		}
	}

	/// <summary>操作ボタンだけを出し入れする</summary>
	public void SetHalfActiveUI(bool active) {
		panelButtons.SetActive(active);
	}

	public void SetPickUpButton() {
		buttonPickUp.SetActive(true);
	}

	public void ResetLockMiniMap() {
		miniMapLockMark.SetActive(false);
	}

	public void SetLandscapeMode() {
		layoutPortrait.SetActive(false);
		layoutLandscape.SetActive(true);
	}

	public void SetPortraitMode() {
		layoutLandscape.SetActive(false);
		layoutPortrait.SetActive(true);
	}
}
