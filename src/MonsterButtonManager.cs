/*
 * Drives one row of five MonsterButton cells. SetMonster looks up a monster in the user's list by
 * its overall index, and SetMonsterFang fills the cell for that index or clears it when no monster
 * exists. The other methods forward state changes to a cell addressed directly by its 0–4
 * position.
 */
using UnityEngine;
using System;

using PellevoLib.CS;

public class MonsterButtonManager : MonoBehaviour {
	private MonsterFang fang;
	public MonsterButton[] monsterButton = new MonsterButton[5];
	private int[] monsterCost = new int[5];
	
	void Start () {
		
	}
	
	void Update () {
		
	}

	public void SetMonsterFang(MonsterFang _fang, int button_no) {
		fang = _fang;
		// The global index picks the cell, e.g. button_no 12 goes to cell 2. The full number is
		// still passed on for naming and taps.
		int setCell = button_no % 5;
		
		if (fang != null) {
			monsterButton[setCell].SetMonster(button_no, fang);
			// Cached so SetCostLimit can compare costs without the fang.
			monsterCost[setCell] = fang.Cost;

			// The level is written first and the last sort key may overwrite it. PROPERTY and
			// unlisted keys keep showing the level.
			monsterButton[setCell].SetParamLevel();
			SortOption LastSortOption = Singleton<UserData>.Instance.GetLastSortOption();

			switch (LastSortOption.SortKey) {
				case SortKey.RANK:
					monsterButton[setCell].SetParamRarity();
					break;
				case SortKey.ATTACK:
					monsterButton[setCell].SetParamAttack();
					break;
				case SortKey.DEFENSE:
					monsterButton[setCell].SetParamDefense();
					break;
				case SortKey.COST:
					monsterButton[setCell].SetParamCost();
					break;
				case SortKey.GOLD:
					monsterButton[setCell].SetParamGold();
					break;
				case SortKey.PROPERTY:
					monsterButton[setCell].SetParamLevel();
					break;
				case SortKey.HP:
					monsterButton[setCell].SetParamHp();
					break;
				case SortKey.PLUS:
					monsterButton[setCell].SetParamPlus();
					break;
				case SortKey.LIMIT_BREAK:
					monsterButton[setCell].SetParamLimitBreak();
					break;
				default:
					break;
			}
		}
		else {
			monsterButton[setCell].ClearMonster();
		}
	}

	public void SetMonster(int no, int button_no) {
		System.Collections.Generic.List<MonsterFang> dataList = Singleton<UserData>.Instance.Fangs;

		// An index past the end of the list becomes an empty cell rather than an error.
		try {
			MonsterFang Fang = dataList[button_no];
			SetMonsterFang(Fang, button_no);
		}
		catch (ArgumentOutOfRangeException) {
			SetMonsterFang(null, button_no);
		}

		return;
	}

	public void SetSelected(int no, int mark_no, bool selectable=true) {
		monsterButton[no].SetSelected(mark_no, selectable);
	}

	public void UnsetSelected(int no) {
		monsterButton[no].UnsetSelected();
	}

	public void SetEnable(int no) {
		monsterButton[no].SetEnable();
	}

	public void SetDisable(int no) {
		monsterButton[no].SetDisable();
	}

	public void SetCostLimit(int no, int cost) {
		// Only a cost strictly above the limit is flagged, e.g. cost 12 with limit 10 marks cost
		// over and disables the cell, while 10 does not.
		if (monsterCost[no] <= cost) {
			return;
		}
		monsterButton[no].SetCostOver();
	}

	public void SetProtect(int no) {
		monsterButton[no].SetProtect();
	}

	public void SetEquip(int no) {
		monsterButton[no].SetEquip();
	}

	public void SetAttribute(int no) {
		monsterButton[no].SetAttribute();
	}

	public void SetBusy(int no) {
		monsterButton[no].SetBusy();
	}

	public void SetBusyPVP(int no) {
		monsterButton[no].SetBusyPVP();
	}

	public void SetBaseMonster(int no) {
		monsterButton[no].SetBaseMonster();
	}

	public void SetLimitBreakAvailable(int no) {
		monsterButton[no].SetLimitBreakAvailable();
	}

	public void SetLimitBreakFeeds(int no, int card_id) {
		monsterButton[no].SetLimitBreakFeeds(card_id);
	}

	public void SetLimitBreakItem(int no) {
		monsterButton[no].SetLimitBreakItem();
	}

}
