/*
 * Serializable save snapshot of one enemy, flattened into primitive fields so it can be written
 * and restored. Field sizes are narrow: most stats are ushort (0 to 65535), while positions, level
 * and counters are bytes (0 to 255). A value outside those ranges cannot be stored as it is.
 */
using System;

namespace RogueLib.LOADSAVE
{
	/// <summary>
	/// 敵情報
	/// </summary>
	[Serializable]
	internal struct Enemy
	{
		public string exParam;
		public string driverParam;

		public float powerUpValue;
		public float param1Float;
		public float param2Float;
		public float param3Float;
		public float param4Float;

		public int param1Int;
		public int param2Int;
		public int param3Int;
		public int param4Int;

		public int excelId;
		public int mimeticExcelId;

		public ushort hitPoint;
		public ushort maxHitPoint;
		public ushort tacticalPoint;
		public ushort attack;
		public ushort defense;
		public ushort haveExperience;
		public ushort haveGold;
		public ushort haveFangNo;
		public ushort haveFangLevel;
		public ushort haveFangPlusHp;
		public ushort haveFangPlusAttack;
		public ushort haveFangPlusDefense;

		/// <summary>
		/// Signed 16-bit fields, unlike the unsigned stat fields above, so these two can hold
		/// negative values.
		/// </summary>
		public short agilityCounter;
		public short agility;

		/// <summary>
		/// The byte index limits enemies to 256 distinct numbers.
		/// </summary>
		public byte enemyNo;
		/// <summary>
		/// Byte coordinates limit map positions to 0 to 255 on each axis.
		/// </summary>
		public byte position_x;			//位置情報
		public byte position_y;
		public byte targetPosition_x;
		public byte targetPosition_y;
		public byte direction;
		public byte level;
		public byte moveWaitCounter;

		/// <summary>
		/// One byte for each status counter, so each one saturates its storage at 255.
		/// </summary>
		public byte sleepRateCount;
		public byte deepSleepRateCount;
		public byte dormantRateCount;
		public byte bindRateCount;
		public byte bind2RateCount;
		public byte stunRateCount;
		public byte poisonRateCount;
		public byte paralysisRateCount;
		public byte blindRateCount;
		public byte hallucinatoryRateCount;
		public byte confuseRateCount;
		public byte petrificationRateCount;
		public byte weakenedRateCount;
		public byte powerUpRateCount;
		public byte powerDownRateCount;
		public byte berserkRateCount;
		public byte protectRateCount;
		public byte silenceRateCount;
		public byte silence2RateCount;
		public byte shellRateCount;
		public byte sneakRateCount;
		public byte invisibleRateCount;
		public byte regenRateCount;
		public byte hasteRateCount;
		public byte slowRateCount;
		public byte nitroRateCount;
		public byte invincibleRateCount;
		public byte sleepParalysisRateCount;

		public byte haveItemNo;
		public byte inRoomNo;
		public byte turnCounter;
		public byte elementType;
		public byte actionMode;
		public byte moveStopCounter;

		/// <summary>
		/// Packed byte fields, whose bit meanings are set by the code that fills them.
		/// </summary>
		public byte isBit1;
		public byte isBit2;
		public byte paramBit;

		/// <summary>
		/// Per-condition flags, each kept in its own byte rather than as a bool.
		/// </summary>
		public byte isActiveTurnBit;
		public byte isViewPlayerBit;
		public byte isAttackedPlayerBit;
		public byte isMinimapBit;
		public byte isEscapePlayerBit;
		public byte isDangerEscapeBit;
	}
}
