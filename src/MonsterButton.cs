/*
 * Shows one owned monster as a tappable grid icon: SetMonster fills the sprites and caches its
 * stats, and ClearMonster turns the slot into an empty placeholder. A short tap asks the
 * MonsterManager on the grandparent object to open details. Holding the press for more than 0.36 s
 * opens the detail view from Update, unless a drag of the enclosing scroll view resets the timer.
 * Callers pick which cached stat the single labelLevel shows with one SetParam* call. They can
 * then narrow what is selectable with the marker and enable/disable methods.
 */
using UnityEngine;
using System;

public class MonsterButton : MonoBehaviour {
	public UISprite spriteMonster;
	public UISprite spriteMonsterCircle;
	public UISprite spriteMonsterBack;
	public UISprite spriteProtect;
	public UISprite spriteFang;
	public UISprite spriteMark;
	public UISprite spritePlus;
	public UISprite spriteEquip;
	public UISprite spritePVPEquip;
	public UISprite spriteAttribute;
	public UILabel labelLevel;
	public UILabel labelPlus;
	public UILabel labelSpecial;

	/// <summary>
	/// Cleared by ClearMonster so that OnClick ignores taps on an empty slot.
	/// </summary>
	private bool isActive = true;
	private int button_no;
	private long uid;
	private long deadAtSecond;
	private long lastDispRecoverTime;
	private bool isProtect;
	private UIButton myButton;
	private int paramLevel = 1;
	private int paramCost;
	private int paramAttack;
	private int paramDefense;
	private int paramRarity;
	private int paramHp;
	private int paramGold;
	private int paramPlus;
	private int paramLimitBreak;
	private const int life_recovery_time = 600;
	/// <summary>
	/// Sentinel stored in paramLevel for a monster already at its level cap, so SetParamLevel can
	/// tell it apart from a real level.
	/// </summary>
	private const int maxLevelNumber = 9999;
	public MonsterFang Fang;
	private float pressTime;
	/// <summary>
	/// Latch that lets one continuous press open the detail view only once, until the button is
	/// released.
	/// </summary>
	private bool isOpenDetail = true;
	private UIScrollView _scrollView;
	/// <summary>
	/// Set for display-only icons; these skip the long press, the click handler and the object
	/// renaming.
	/// </summary>
	private bool isNotButton;

	void Start () {
		myButton = gameObject.GetComponent<UIButton>();
		_scrollView = gameObject.GetComponent<UIDragScrollView>().scrollView;
		pressTime = 0;
	}
	
	void Update () {
		// No long press during the tutorial and nothing to show for an empty slot.
		if (TutorialController.isTutorial) { return; }

		if (Fang == null) {
			return;
		}

		if (isNotButton) {
			return;
		}

		// Dragging the list restarts the hold timer, so scrolling with a finger resting on an icon
		// is not taken as a long press.
		if (_scrollView != null) {
			if (_scrollView.isDragging) {
				pressTime = 0;
			}
		}
		if (myButton.state == UIButtonColor.State.Pressed) {
			if (isOpenDetail) {
				pressTime += Time.deltaTime;
				// Accumulated frame time must pass 0.36 s; at 60 fps that is about 22 pressed
				// frames.
				if (pressTime > 0.36f) {
					if (HomeManager.instance._monsterManager.IsListMode()) {
						HomeManager.instance._monsterManager._detailManager.Open(Fang, 0);
					}
					else {
						HomeManager.instance._monsterManager._detailManager.Open(Fang, 5);
					}
					isOpenDetail = false;
				}
			}
		}
		else {
			// Any non-pressed state rearms the long press.
			pressTime = 0;
			isOpenDetail = true;
		}

		return;
	}

	/// <summary>
	/// Must run before any SetParam* call, because those only print the values cached here.
	/// </summary>
	public void SetMonster(int no, MonsterFang fang, bool notButton = false, bool isNew = false) {
		Fang = fang;
		spriteMonster.gameObject.SetActive(true);
		spriteMonsterCircle.gameObject.SetActive(false);
		labelLevel.gameObject.SetActive(true);
		isActive = true;
		isNotButton = notButton;
		if (!notButton) {
			// D5 pads the number, so no 12 gives "monster00012".
			gameObject.name = "monster" + no.ToString("D5");
		}
		button_no = no;
		uid = fang.Id;

		// アイコン変更
		string spriteName = "fang_icon_" + fang.CardId;

		UIAtlas atlas = FangIconManager.Instance.GetAtlas(spriteName);
		// If no atlas holds the icon, the previous sprite stays on screen.
		if(atlas != null) {
			spriteMonster.atlas = atlas;
			spriteMonster.spriteName = spriteName;
			gameObject.GetComponent<UIButton>().normalSprite = spriteName;
		}


		isProtect = fang.Protected;
		spriteProtect.gameObject.SetActive(isProtect);

		spriteMark.gameObject.SetActive(false);
		spriteEquip.gameObject.SetActive(false);
		if (spriteAttribute != null) {
			spriteAttribute.gameObject.SetActive(false);
		}

		paramLevel = fang.Level;
		// For example Level 50 with MaxLevel 50 stores 9999 rather than 50.
		if (fang.Level >= fang.MaxLevel) {
			paramLevel = MonsterButton.maxLevelNumber;
		}
		paramCost = fang.Cost;
		paramAttack = fang.Attack;
		paramDefense = fang.Defense;
		paramRarity = fang.Rarity;
		paramHp = fang.Hp;
		paramGold = fang.Gold;

		// Total of the three bonus stats, e.g. PlusHp 2, PlusAttack 3 and PlusDefense 0 show "+5";
		// the bonus badge is hidden at 0.
		paramPlus = fang.PlusHp + fang.PlusAttack + fang.PlusDefense;
		paramLimitBreak = fang.LimitBreakCount;

		spriteMonsterBack.spriteName = FangIconManager.Instance.GetFangBackSpriteName(fang.Property, paramRarity);

		// The "Sprite(Kira)" child object must exist under spriteMonster; it is shown for rarity 5
		// and above.
		if (paramRarity >= 5) {
			spriteMonster.transform.FindChild("Sprite(Kira)").gameObject.SetActive(true);
		}
		else {
			spriteMonster.transform.FindChild("Sprite(Kira)").gameObject.SetActive(false);
		}

		spriteFang.gameObject.SetActive(fang.Unopen);

		spritePlus.gameObject.SetActive(true);
		spritePlus.gameObject.GetComponent<UISprite>().spriteName = "fang_icon_rare_" + paramRarity;

		if (paramPlus > 0) {
			labelPlus.text = "+" + paramPlus;
			labelPlus.transform.parent.gameObject.SetActive(true);
		}
		else {
			labelPlus.transform.parent.gameObject.SetActive(false);
		}

		// Display-only mode runs after the general setup and overrides it. It blanks the level,
		// hides the rarity and bonus badges, and shows the fang marker from isNew instead of
		// fang.Unopen.
		if (notButton) {
			labelLevel.text = string.Empty;
			spritePlus.gameObject.SetActive(false);
			spriteFang.gameObject.SetActive(isNew);
			labelPlus.transform.parent.gameObject.SetActive(false);
		}

		if (labelSpecial != null) {
			labelSpecial.text = string.Empty;
			if (!string.IsNullOrEmpty(fang.SpecialLabel)) {
				labelSpecial.text = fang.SpecialLabel;
			}
		}
	}

	/// <summary>
	/// Shows the max-level text only when paramLevel holds the sentinel set in SetMonster.
	/// </summary>
	public void SetParamLevel() {
		if (paramLevel == MonsterButton.maxLevelNumber) {
			labelLevel.text = "[FFE600]Lv最大[FFFFFF]";
		}
		else {
			labelLevel.text = "Lv." + paramLevel;
		}
	}

	/// <summary>
	/// Each SetParam* method writes into the same labelLevel, so the last one called decides which
	/// stat is visible.
	/// </summary>
	public void SetParamCost() {
		labelLevel.text = string.Empty + paramCost;
	}

	public void SetParamAttack() {
		labelLevel.text = string.Empty + paramAttack;
	}

	public void SetParamDefense() {
		labelLevel.text = string.Empty + paramDefense;
	}

	public void SetParamRarity() {
		labelLevel.text = string.Empty + paramRarity;
	}

	public void SetParamHp() {
		labelLevel.text = string.Empty + paramHp;
	}

	public void SetParamPlus() {
		labelLevel.text = string.Empty + paramPlus;
	}

	public void SetParamGold() {
		labelLevel.text = string.Empty + paramGold;
	}

	public void SetParamLimitBreak() {
		labelLevel.text = string.Empty + paramLimitBreak;
	}

	/// <summary>
	/// Hides every overlay and shows the empty circle. Nulling Fang stops Update from opening
	/// details, and the later SetAttribute and limit-break filters do nothing for this slot.
	/// </summary>
	public void ClearMonster() {
		isActive = false;

		spriteMonster.gameObject.SetActive(false);
		spriteMonsterCircle.gameObject.SetActive(true);
		spriteFang.gameObject.SetActive(false);
		spriteProtect.gameObject.SetActive(false);
		spriteMark.gameObject.SetActive(false);
		labelLevel.gameObject.SetActive(false);
		spritePlus.gameObject.SetActive(false);
		spriteEquip.gameObject.SetActive(false);
		spritePVPEquip.gameObject.SetActive(false);
		if (spriteAttribute != null) {
			spriteAttribute.gameObject.SetActive(false);
		}

		labelPlus.transform.parent.gameObject.SetActive(false);
		if (labelSpecial != null) {
			labelSpecial.text = string.Empty;
		}

		Fang = null;
	}

	void OnClick () {
		if (isNotButton) {
			return;
		}

		if (!isActive) {
			return;
		}

		// Requires the MonsterManager two levels up in the hierarchy. After the tap the fang
		// marker is hidden.
		transform.parent.transform.parent.gameObject.GetComponent<MonsterManager>().OpenDetail(button_no, uid);
		spriteFang.gameObject.SetActive(false);
	}

	public void SetSelected(int mark_no, bool selectable = true) {
		// Marker sprites are numbered from 1, so mark_no 0 uses "select_mark1".
		spriteMark.spriteName = "select_mark"+(mark_no+1);
		spriteMark.MakePixelPerfect();
		spriteMark.gameObject.SetActive(true);
		if (selectable) {
			SetEnable();
		}
		else {
			SetDisable();
		}
	}

	public void UnsetSelected() {
		spriteMark.gameObject.SetActive(false);
		SetEnable();
	}

	public void SetDisable() {
		gameObject.GetComponent<UIButton>().isEnabled = false;
	}

	public void SetEnable() {
		gameObject.GetComponent<UIButton>().isEnabled = true;
	}
	private string make_recovery_text(){
		long second_now = DateTime.Now.Ticks/10000000;
		lastDispRecoverTime = life_recovery_time - ( second_now - deadAtSecond );
		return "あと" + lastDispRecoverTime +"秒";
	}

	public void SetCostOver() {
		spriteMark.spriteName = "icon_costover";
		spriteMark.MakePixelPerfect();
		spriteMark.gameObject.SetActive(true);
		gameObject.GetComponent<UIButton>().isEnabled = false;
	}

	public void SetBusy() {
		gameObject.GetComponent<UIButton>().isEnabled = false;
		spriteEquip.gameObject.SetActive(true);
	}

	public void SetBusyPVP() {
		spriteEquip.gameObject.SetActive(true);
	}

	public void SetPVPBusy() {
		gameObject.GetComponent<UIButton>().isEnabled = false;
		spritePVPEquip.gameObject.SetActive(true);
	}

	public void SetBaseMonster() {
		spriteMark.spriteName = "icon_base";
		spriteMark.MakePixelPerfect();
		spriteMark.gameObject.SetActive(true);
		gameObject.GetComponent<UIButton>().isEnabled = false;
	}

	public void SetProtect() {
		// Uses the Protected flag captured in the last SetMonster call and, unlike the limit-break
		// filters, can re-enable the button.
		if (isProtect) {
			gameObject.GetComponent<UIButton>().isEnabled = false;
		}
		else {
			gameObject.GetComponent<UIButton>().isEnabled = true;
		}
	}

	public void SetEquip() {
		spriteEquip.gameObject.SetActive(true);
	}

	public void SetPVPEquip() {
		spritePVPEquip.gameObject.SetActive(true);
	}

	public void SetAttribute() {
		if (Fang != null) {
			if (Fang.PvpAttributes != null) {
				// Only the first attribute whose Id contains "type" is shown; the others are
				// ignored.
				foreach (PvpAttribute pvpAttribute in Fang.PvpAttributes) {
					if (pvpAttribute.Id.Contains("type")) {
						string spriteName = "fang_icon_" + pvpAttribute.Id;
						spriteAttribute.atlas = FangIconManager.Instance.GetAtlas(spriteName);
						spriteAttribute.spriteName = spriteName;
						spriteAttribute.MakePixelPerfect();
						spriteAttribute.gameObject.SetActive(true);
						break;
					}
				}
			}
		}
	}

	public void SetLimitBreakAvailable() {
		// Returns early if the button is already disabled, so these filters can only switch
		// buttons off. Chained calls therefore act as a logical AND.
		if (!gameObject.GetComponent<UIButton>().isEnabled) {
			return;
		}
		if (Fang != null) {
			this.gameObject.GetComponent<UIButton>().isEnabled = Fang.LimitBreakReady;
		}
	}

	public void SetLimitBreakFeeds(int card_id) {
		if (!gameObject.GetComponent<UIButton>().isEnabled) {
			return;
		}
		if (Fang != null) {
			// Only monsters of the given card id stay selectable, e.g. card_id 120 keeps CardId
			// 120 and disables the rest.
			this.gameObject.GetComponent<UIButton>().isEnabled = Fang.CardId == card_id;
		}
	}

	public void SetLimitBreakItem() {
		if (!gameObject.GetComponent<UIButton>().isEnabled) {
			return;
		}
		if (Fang != null) {
			this.gameObject.GetComponent<UIButton>().isEnabled = Fang.LimitBreakItem == 0;
		}
	}

}
