/*
 * Serializable save record for one item in the player's inventory. Compared with the world Item
 * record, it adds equipment, use-selection and carrying flags and a long sortValue.
 */
using System;

namespace RogueLib.LOADSAVE
{
	/// <summary>
	/// プレイヤーの所持アイテム情報
	/// </summary>
	[Serializable]
	internal struct PlayerBag
	{
		public ushort excelId;
		public byte itemNo;

		public byte	durability;
		public byte	attackAdjust;
		public byte defenseAdjust;
		public byte attackPercent;
		public byte defensePercent;
		/// <summary>
		/// Only a byte, so a stack larger than 255 cannot be saved as it is.
		/// </summary>
		public byte stackCount;

		public byte isBit;		//フラグ全て

		public byte isGetNotificationBit;
		public byte isEquipmentBit;	//装備しているか
		public byte isJudgeBit;		//鑑定フラグ
		public byte isCurseBit;		//呪い
		public byte isCoatingBit;	//コーティング
		public byte isUseSelectBit;	//使用選択
		public byte isCarryingBit;	//馬車持ち
		public byte isPickupedBit;	//拾った履歴

		public string exParam;
		public long sortValue;
	}
}
