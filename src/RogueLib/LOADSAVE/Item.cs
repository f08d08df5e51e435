/*
 * Serializable save record for one item lying in the world, with byte-sized stats and a separate
 * byte for each flag.
 */
using System;

namespace RogueLib.LOADSAVE
{
	/// <summary>
	/// アイテム情報
	/// </summary>
	[Serializable]
	internal struct Item
	{
		
		/// <summary>
		/// A byte here, while IItemData.itemNo is an int, so numbers above 255 cannot be saved.
		/// </summary>
		public byte itemNo;
		public ushort excelId;

		public byte	durability;
		public byte	attackAdjust;
		public byte	defenseAdjust;
		public byte	attackPercent;
		public byte	defensePercent;
		/// <summary>
		/// ushort here, whereas PlayerBag stores stackCount in only a byte.
		/// </summary>
		public ushort stackCount;

		public byte isBit;		//フラグ

		public byte isGetNotificationBit;
		public byte isFloorBit;		//床にあるか
		public byte isJudgeBit;	//鑑定フラグ
		public byte isCurseBit;		//呪い
		public byte isCoatingBit;	//コーティング
		public byte isPickupedBit;	//拾った履歴
		public byte isShowBit;

		public string exParam;
	}
}
