/*
 * Holds the state of one inventory item: ids, stack count, durability, attack and defense
 * adjustments and percentages, and five flags. Each value sits in an obscured field behind a plain
 * property, and conversion happens implicitly at that boundary. Every flag has a raw byte property
 * and a bool property over the same field, so a write through either one is seen by the other. The
 * parameterless constructor calls Reset for defaults. The copy constructor and FromCopy duplicate
 * another instance field by field.
 */
using CodeStage.AntiCheat.ObscuredTypes;
namespace RogueLib.PLAYER
{
	public class BAG : IItemData {
		/// <summary>
		/// sortValue is the only value not kept in an obscured field. Callers can write it
		/// directly, and Reset sets it to 0.
		/// </summary>
		public long sortValue;
		ObscuredByte _isEquipmentBit;
		ObscuredInt _itemNo;
		ObscuredInt _excelId;
		ObscuredInt _durability;
		ObscuredInt _attackAdjust;
		ObscuredInt _defenseAdjust;
		ObscuredInt _attackPercent;
		ObscuredInt _defensePercent;
		ObscuredInt _stackCount;
		ObscuredByte _isGetNotificationBit;
		ObscuredByte _isPickupedBit;
		ObscuredByte _isJudgeBit;
		ObscuredByte _isCurseBit;
		ObscuredByte _isCoatingBit;

		public BAG() {
			Reset();
		}
		/// <summary>
		/// Copies through the properties, so each value is read out of master's obscured fields and
		/// written into this instance's own fields. master must not be null. A field added to the
		/// class must be added here, in FromCopy and in Reset.
		/// </summary>
		public BAG(BAG master) {
			sortValue = master.sortValue;
			isEquipmentBit = master.isEquipmentBit;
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

		/// <summary>
		/// Raw byte view of the flag. IsEquipment treats any nonzero byte as true, so a stored 2
		/// reads as true, while setting IsEquipment to true stores exactly 1.
		/// </summary>
		public byte isEquipmentBit {
			get{
				return _isEquipmentBit;
			}
			set{
				_isEquipmentBit = value;
			}
		}

		public bool IsEquipment {
			get{
				return _isEquipmentBit != 0;
			}
			set{
				_isEquipmentBit = value? (byte)1 : (byte)0;
			}
		}
		public int itemNo {
			get{
				return _itemNo;
			}
			set{
				_itemNo = value;
			}
		}
		public int excelId {
			get{
				return _excelId;
			}
			set{
				_excelId = value;
			}
		}
		public int durability {
			get{
				return _durability;
			}
			set{
				_durability = value;
			}
		}
		public int attackAdjust {
			get{
				return _attackAdjust;
			}
			set{
				_attackAdjust = value;
			}
		}
		public int defenseAdjust {
			get{
				return _defenseAdjust;
			}
			set{
				_defenseAdjust = value;
			}
		}
		public int attackPercent {
			get{
				return _attackPercent;
			}
			set{
				_attackPercent = value;
			}
		}
		public int defensePercent {
			get{
				return _defensePercent;
			}
			set{
				_defensePercent = value;
			}
		}
		public int stackCount {
			get{
				return _stackCount;
			}
			set{
				_stackCount = value;
			}
		}
		public byte isGetNotificationBit {
			get{
				return _isGetNotificationBit;
			}
			set{
				_isGetNotificationBit = value;
			}
		}

		/// <summary>
		/// Same byte-backed pattern as IsEquipment: a nonzero byte reads true, and a true write
		/// stores 1.
		/// </summary>
		public bool IsGetNotification {
			get{
				return _isGetNotificationBit != 0;
			}
			set{
				_isGetNotificationBit = value? (byte)1 : (byte)0;
			}
		}
		public byte isPickupedBit {
			get{
				return _isPickupedBit;
			}
			set{
				_isPickupedBit = value;
			}
		}

		public bool IsPickuped {
			get{
				return _isPickupedBit != 0;
			}
			set{
				_isPickupedBit = value? (byte)1 : (byte)0;
			}
		}
		public byte isJudgeBit {
			get{
				return _isJudgeBit;
			}
			set{
				_isJudgeBit = value;
			}
		}

		public bool IsJudge {
			get{
				return _isJudgeBit != 0;
			}
			set{
				_isJudgeBit = value? (byte)1 : (byte)0;
			}
		}
		public byte isCurseBit {
			get{
				return _isCurseBit;
			}
			set{
				_isCurseBit = value;
			}
		}

		public bool IsCurse {
			get{
				return _isCurseBit != 0;
			}
			set{
				_isCurseBit = value? (byte)1 : (byte)0;
			}
		}

		public byte isCoatingBit {
			get{
				return _isCoatingBit;
			}
			set{
				_isCoatingBit = value;
			}
		}

		public bool IsCoating {
			get{
				return _isCoatingBit != 0;
			}
			set{
				_isCoatingBit = value? (byte)1 : (byte)0;
			}
		}
		/// <summary>
		/// durability, attackPercent and defensePercent start at 100; every other number and every
		/// flag starts at 0. A reset item therefore has full percentages, no flat adjustments and a
		/// stack count of 0.
		/// </summary>
		public void Reset () {
			sortValue = 0;
			isEquipmentBit = 0;
			itemNo = 0;
			excelId = 0;
			durability = 100;
			attackAdjust = 0;
			defenseAdjust = 0;
			attackPercent = 100;
			defensePercent = 100;
			stackCount = 0;
			isGetNotificationBit = 0;
			isPickupedBit = 0;
			isJudgeBit = 0;
			isCurseBit = 0;
			isCoatingBit = 0;
		}
		/// <summary>
		/// Does the same copy as the copy constructor, but into an existing instance. It overwrites
		/// all fifteen values, sortValue included, and master must not be null.
		/// </summary>
		public void FromCopy(BAG master) {
			sortValue = master.sortValue;
			isEquipmentBit = master.isEquipmentBit;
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
	}
}
