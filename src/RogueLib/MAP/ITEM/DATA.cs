/*
 * Holds the state of one item: its number and data id, durability, attack and defense adjustments
 * and percentages, stack count, and byte flags. The numbers are kept in ObscuredInt fields from
 * the anti-cheat library and read and written through int properties. Each flag has a byte
 * property and a bool twin. The bool twin reads any nonzero byte as true and writes 1 or 0.
 * ItemName asks ExcelDataManager for the base name and adds the signed adjustments.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

//! @file
/*! @brief アイテムデータクラス
*/
namespace RogueLib.MAP.ITEM {
	/// アイテム共通データ
	public class DATA : IItemData {
		public byte _isFloorBit;
		public byte _isShowBit;

		private ObscuredInt _itemNo;
		private ObscuredInt _excelId;
		private ObscuredInt _durability;
		private ObscuredInt _attackAdjust;
		private ObscuredInt _defenseAdjust;
		private ObscuredInt _attackPercent;
		private ObscuredInt _defensePercent;
		private ObscuredInt _stackCount;

		private byte _isGetNotificationBit;
		private byte _isPickupedBit;
		private byte _isJudgeBit;
		private byte _isCurseBit;
		private byte _isCoatingBit;
		/// <summary>
		/// Calls Reset so a new item starts with durability and both percentages at 100 rather than
		/// 0.
		/// </summary>
		public DATA() {
			Reset();
		}
		/// <summary>
		/// The copy goes through the public properties, so every field is copied from master.
		/// </summary>
		public DATA(DATA master) {
			isFloorBit = master.isFloorBit;
			isShowBit = master.isShowBit;
			itemNo = master.itemNo;
			excelId = master.excelId;
			durability = master.durability;
			attackAdjust = master.attackAdjust;
			defenseAdjust = master.defenseAdjust;
			attackPercent = master.attackPercent;
			defensePercent = master.defensePercent;
			stackCount = master.stackCount;
			isGetNotificationBit = master.isGetNotificationBit;
			isPickupedBit = master.isPickupedBit;
			isJudgeBit = master.isJudgeBit;
			isCurseBit = master.isCurseBit;
			isCoatingBit = master.isCoatingBit;
		}

		public byte isFloorBit { get { return _isFloorBit; } set { _isFloorBit = value; }}
		/// <summary>
		/// The byte setter stores any value, but the bool setter writes only 1 or 0, so a byte of 2
		/// still reads as true.
		/// </summary>
		public bool IsFloor { get { return (_isFloorBit != 0 ? true : false); } set { _isFloorBit = (value ? (byte)1 : (byte)0); }}
		public byte isShowBit { get { return _isShowBit; } set { _isShowBit = value; }}
		public bool IsShow { get { return (_isShowBit != 0 ? true : false); } set { _isShowBit = (value ? (byte)1 : (byte)0); }}
		public int itemNo { get { return (int)_itemNo; } set { _itemNo = (ObscuredInt)value; }}
		public int excelId { get { return (int)_excelId; } set { _excelId = (ObscuredInt)value; }}
		public int durability { get { return (int)_durability; } set { _durability = (ObscuredInt)value; }}
		/// <summary>
		/// Adds value, clamps durability to 0..99, and returns the change actually applied. For
		/// example, 10 plus -15 gives 0 and returns old (10). 95 plus 10 gives 99 and returns 4. 50
		/// plus -5 stays in range and returns -5.
		/// </summary>
		public int AddDurability(int value) {
			int old = (int)_durability;
			_durability += value;
			if ((int)_durability < 0) {
				_durability = 0;
				return old;
			} else if ((int)_durability > 99) {
				_durability = 99;
				return (int)_durability - old;
			} else {
				return value;
			}
		}
		public int attackAdjust { get { return (int)_attackAdjust; } set { _attackAdjust = (ObscuredInt)value; }}
		public int defenseAdjust { get { return (int)_defenseAdjust; } set { _defenseAdjust = (ObscuredInt)value; }}
		public int attackPercent { get { return (int)_attackPercent; } set { _attackPercent = (ObscuredInt)value; }}
		public int defensePercent { get { return (int)_defensePercent; } set { _defensePercent = (ObscuredInt)value; }}
		public int stackCount { get { return (int)_stackCount; } set { _stackCount= (ObscuredInt)value; }}
		public byte isGetNotificationBit { get { return _isGetNotificationBit; } set { _isGetNotificationBit = value; }}
		public bool IsGetNotification { get { return (_isGetNotificationBit != 0 ? true : false); } set { _isGetNotificationBit = (value ? (byte)1 : (byte)0); }}
		public byte isPickupedBit { get { return _isPickupedBit; } set { _isPickupedBit = value; }}
		public bool IsPickuped { get { return (_isPickupedBit != 0 ? true : false); } set { _isPickupedBit = (value ? (byte)1 : (byte)0); }}
		public byte isJudgeBit { get { return _isJudgeBit; } set { _isJudgeBit = value; }}
		public bool IsJudge { get { return (_isJudgeBit != 0 ? true : false); } set { _isJudgeBit = (value ? (byte)1 : (byte)0); }}
		public byte isCurseBit { get { return _isCurseBit; } set { _isCurseBit = value; }}
		public bool IsCurse { get { return (_isCurseBit != 0 ? true : false); } set { _isCurseBit = (value ? (byte)1 : (byte)0); }}
		public byte isCoatingBit { get { return _isCoatingBit; } set { _isCoatingBit = value; }}
		public bool IsCoating { get { return (_isCoatingBit != 0 ? true : false); } set { _isCoatingBit = (value ? (byte)1 : (byte)0); }}
		/// <summary>
		/// Example: base name "Sword" with attackAdjust 3 and defenseAdjust -2 gives "Sword+3-2". A
		/// zero adjustment adds nothing.
		/// </summary>
		public string ItemName {
			get {
				string str = ExcelDataManager.Instance.GetItemName(excelId);
				if (attackAdjust > 0) {
					str += string.Format("+{0}", attackAdjust);
				} else if (attackAdjust < 0) {
					// Mathf.Abs is used with an explicit "-" so a negative number is not printed
					// with two minus signs.
					str += string.Format("-{0}", Mathf.Abs(attackAdjust));
				}
				if (defenseAdjust > 0) {
					str += string.Format("+{0}", defenseAdjust);
				} else if (defenseAdjust < 0) {
					str += string.Format("-{0}", Mathf.Abs(defenseAdjust));
				}
				return str;
			}
		}

		/// 初期化
		public void Reset() {
			_isFloorBit = 0;
			_isShowBit = 0;

			_itemNo = 0;
			_excelId = 0;
			// The defaults are durability 100, both percentages 100, and a stack count of 0.
			_durability = 100;
			_attackAdjust = 0;
			_defenseAdjust = 0;
			_attackPercent = 100;
			_defensePercent = 100;
			_stackCount = 0;

			_isGetNotificationBit = 0;
			_isPickupedBit = 0;
			_isJudgeBit = 0;
			_isCurseBit = 0;
			_isCoatingBit = 0;
		}
	}
}
