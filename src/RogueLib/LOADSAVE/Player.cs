/*
 * Holds one player's saved state as a flat value type: scalar stats, per-status counters, turn
 * flags, tallies and several fixed-length arrays. The array fields are null in a default instance,
 * so Reset must run before any of them is indexed. Reset fills only the arrays and leaves every
 * scalar and string field as it was.
 */
using UnityEngine;

namespace RogueLib.LOADSAVE
{
	/// <summary>
	/// Because this is a struct, assigning it copies every scalar field but only the references of
	/// the arrays. Two copies therefore share the same element and fang arrays until one of them is
	/// Reset.
	/// </summary>
	internal struct Player
	{
		public string	exParam			;
		public float	recoveryPoint	;
		public float	stepRate		;
		public float	burstRate		;
		public float	goldRate		;
		public float	expRate			;
		public uint		experience		;
		public uint		visitRoomBit	;
		public uint		gold			;
		/// <summary>
		/// These ushort fields hold 0 to 65535. C# does arithmetic on them in int, so storing a
		/// result back needs an explicit cast, and an unchecked cast wraps values above that range.
		/// </summary>
		public ushort	fang			;
		public ushort	hitPoint		;
		public ushort	maxHitPoint		;
		public ushort	tacticalPoint	;
		public ushort	attack			;
		public ushort	defense			;
		public ushort	maxHP_adjust	;
		public ushort	attack_adjust	;
		public ushort	defense_adjust	;
		public ushort	critical_adjust	;
		public ushort	miss_adjust		;
		public ushort	sneak_adjust	;
		public ushort	cure_rate_adjust;
		public ushort	getgold_adjust	;
		public ushort	maxCost			;
		public ushort	cost			;
		public ushort	playerFangCount	;
		public ushort	satiety			;
		public ushort	satiety_adjust	;
		public ushort	maxSatiety		;
		public short	agilityCounter	;
		public short	agility			;
		public string	name			;
		public string	getFangs		;
		public string	getFangsList	;
		public string	getFangsLevelList;
		/// <summary>
		/// The byte fields from here on hold 0 to 255, so a value stored back through an unchecked
		/// cast wraps past 255.
		/// </summary>
		public byte		position_x		;
		public byte		position_y		;
		public byte		direction		;
		public byte		attackPercent	;
		public byte		defensePercent	;
		public byte		strengthPercent	;
		public byte		inRoomNo		;
		public byte		turnCounter		;
		public byte		level			;
		public byte		arrow			;
		public byte		continueCount	;
		public byte		sleepRateCount	;
		public byte		deepSleepRateCount;
		public byte		dormantRateCount;
		public byte		bindRateCount	;
		public byte		stunRateCount	;
		public byte		poisonRateCount	;
		public byte		paralysisRateCount;
		public byte		blindRateCount	;
		public byte		hallucinatoryRateCount;
		public byte		confuseRateCount;
		public byte		petrificationRateCount;
		public byte		weakenedRateCount;
		public byte		powerUpRateCount;
		public byte		powerDownRateCount;
		public byte		berserkRateCount;
		public byte		protectRateCount;
		public byte		silenceRateCount;
		public byte		shellRateCount	;
		public byte		sneakRateCount	;
		public byte		invisibleRateCount;
		public byte		regenRateCount	;
		public byte		hasteRateCount	;
		public byte		slowRateCount	;
		public byte		mapEyeRateCount	;
		public byte		enemyEyeRateCount;
		public byte		itemEyeRateCount;
		public byte		trapEyeRateCount;
		public byte		invincibleRateCount;
		public byte		sleepParalysisRateCount;
		public byte		keepBraveRateCount;
		public byte		strength		;
		public byte		maxStrength		;
		public byte		additionalHunger;
		public byte		hungerCounter	;
		public bool		nextAttackMustHit;
		public bool		nextAttackMustCritical;
		public bool		braveChainInTurn;
		public bool		braveSkillInTurn;
		public byte		braveSkillsInTurnBit0;
		public byte		braveSkillsInTurnBit1;
		public byte		braveSkillsInTurnBit2;
		public int		killCountInTurn	;
		public int		killChainCount	;
		public int		overkillCount	;
		public int		killType		;
		public int		killTypeParam	;
		public int		braveChainCount	;
		public byte		isBit1			;
		public byte		isBit2			;
		/// <summary>
		/// Reset gives both element arrays 8 entries each.
		/// </summary>
		public short[]	elementAttack;
		public short[]	elementDefense;
		/// <summary>
		/// The six fang arrays are parallel: Reset gives each of them 3 slots, so one index picks
		/// the same slot in all of them.
		/// </summary>
		public string[]	fangSkillparam;
		public int[]	fangId;
		public int[]	fangBurstCost;
		public bool[]	fangBursted;
		public int[]	fangBurstPoint;
		public int[]	fangSkillCooldown;

		public int		countKilledEnemy;
		public int		countSwingStaff;
		public int		countShotArrow;
		public int		countReadScrool;
		public int		countDrinkPotion;
		public int		countUseSkill;
		public int		countBootedTrap;
		public int		countMaxCombo;
		public int		countMaxHitPoint;
		public int		count9;

		public byte		isActiveTurnBit;
		public byte		isNightEyeBit;
		public byte		isCompulsionTurnRecoveryBit;
		public byte		isUsedItemBit;
		public byte		isUsedSkillBit;

		/// <summary>
		/// Allocates fresh arrays instead of clearing the old ones, so any copy still holding the
		/// previous arrays keeps its values. fangSkillparam slots start as empty strings rather
		/// than null, and the other arrays start at 0 or false. Called on a copy, such as a struct
		/// read from a property, it changes only that copy.
		/// </summary>
		public void Reset()
		{
			elementAttack = new short[8];
			elementDefense= new short[8];
			fangSkillparam = new string[3] { string.Empty, string.Empty, string.Empty };
			fangId = new int[3];
			fangBurstCost = new int[3];
			fangBursted = new bool[3];
			fangBurstPoint = new int[3];
			fangSkillCooldown = new int[3];
		}
	}
}
