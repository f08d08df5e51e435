/*
 * Reads a version-2 binary save stream into the shared readBuffer, one section at a time, in a
 * fixed order: game header, stage header, floor cells, delay events, trigger events, player,
 * player bag, enemies, floor items, map point flags, and rooms. Every section after the game
 * header starts with a string tag that must match exactly, and a mismatch returns false at once.
 * The stage header's byte counts set how many records the later list sections read, so it must be
 * parsed before them. Fields this format does not store are set to defaults, and packed flag bytes
 * are split into separate 0/1 fields. Any exception ends the parse with false, and readBuffer
 * keeps whatever was filled before the failure.
 */
using UnityEngine;
using System.IO;

namespace RogueLib
{
	public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager>
	{

		/// <summary>
		/// Returns true only when every tag matched and every read succeeded. It adds to
		/// readBuffer's lists and room collection and never clears them, so entries from an earlier
		/// load stay unless they are cleared before this call.
		/// </summary>
		bool LoadBufferVersion2( BinaryReader reader )
		{
			// Every read sits inside this try, so a truncated stream or a malformed string length
			// prefix ends in the bare catch below and returns false instead of throwing to the
			// caller.
			try
			{
				// The game header has no tag of its own and is read directly in the writer's field
				// order: a byte, an Int32, then four length-prefixed strings.
				readBuffer.gameHeaderData.isStartBit		= reader.ReadByte();
				readBuffer.gameHeaderData.gameSeed			= reader.ReadInt32();
				readBuffer.gameHeaderData.stageDropFangs	= reader.ReadString();
				readBuffer.gameHeaderData.bgmAfterContinue	= reader.ReadString();
				// This string is read and thrown away, but it must still be consumed so every
				// later read stays aligned with the stream.
				reader.ReadString();
				readBuffer.gameHeaderData.exParam			= reader.ReadString();

				// Tags are length-prefixed strings compared with exact, case-sensitive equality,
				// so "Stage" would fail here.
				if ( reader.ReadString() != "stage" ) { return false; }
				readBuffer.stageHeaderData.exParam				= reader.ReadString();
				readBuffer.stageHeaderData.stageSeed			= reader.ReadInt32();
				readBuffer.stageHeaderData.randomCounter		= reader.ReadInt32();
				readBuffer.stageHeaderData.dungeonId			= reader.ReadInt32();
				readBuffer.stageHeaderData.stageId				= reader.ReadInt32();
				readBuffer.stageHeaderData.isTeleportReadyFlag	= reader.ReadBoolean();
				// These five counts are single bytes, so each list section can hold at most 255
				// records, and each count fixes how many records the matching loop reads further
				// down.
				readBuffer.stageHeaderData.delayEventCount		= reader.ReadByte();
				readBuffer.stageHeaderData.triggerEventCount	= reader.ReadByte();
				readBuffer.stageHeaderData.playerBagCount		= reader.ReadByte();
				readBuffer.stageHeaderData.enemyCount			= reader.ReadByte();
				readBuffer.stageHeaderData.itemCount			= reader.ReadByte();
				// The next stage id is not stored in this format, so it is reset to -1 on every
				// load.
				readBuffer.stageHeaderData.nextStageId			= -1;

				if ( reader.ReadString() != "floor" ) { return false; }
				// One scratch byte is reused for every mask-and-test below, for floor cells, the
				// player, bag entries, enemies and items.
				byte bits;
				// The outer loop runs over y and the inner over x, so cells are stored row by
				// row: 68 rows of 42 cells, 2856 cells in all. The array is indexed [x,y],
				// and swapping the loop order would misplace every cell.
				for ( int y = 0; y < MAP.CONST.MAX_HEIGHT; ++y )
				{
					for ( int x = 0; x < MAP.CONST.MAX_WIDTH; ++x )
					{
						// The per-cell layout must match the writer exactly: two strings, four
						// UInt16 chip ids, eleven single bytes, then the two packed flag bytes.
						// That is 21 fixed bytes plus the two strings for each cell.
						readBuffer.floorData[x,y].eventCommand			= reader.ReadString();
						readBuffer.floorData[x,y].goalCommand			= reader.ReadString();
						readBuffer.floorData[x,y].baseMapChipId			= reader.ReadUInt16();
						readBuffer.floorData[x,y].backMapChipId			= reader.ReadUInt16();
						readBuffer.floorData[x,y].backFrontMapChipId	= reader.ReadUInt16();
						readBuffer.floorData[x,y].frontMapChipId		= reader.ReadUInt16();
						readBuffer.floorData[x,y].roomNo				= reader.ReadByte();
						readBuffer.floorData[x,y].enemyNo				= reader.ReadByte();
						readBuffer.floorData[x,y].itemNo				= reader.ReadByte();
						readBuffer.floorData[x,y].trapExcelId			= reader.ReadByte();
						readBuffer.floorData[x,y].floorBit				= reader.ReadByte();
						readBuffer.floorData[x,y].elementPositiveBit	= reader.ReadByte();
						readBuffer.floorData[x,y].elementNegativeBit	= reader.ReadByte();
						readBuffer.floorData[x,y].walkMoveBit			= reader.ReadByte();
						readBuffer.floorData[x,y].flyMoveBit			= reader.ReadByte();
						readBuffer.floorData[x,y].directAttackBit		= reader.ReadByte();
						readBuffer.floorData[x,y].rangeAttackBit		= reader.ReadByte();

						// These three cell fields are not part of version 2 and are zeroed, so
						// values left by an earlier load do not carry over.
						readBuffer.floorData[x,y].enemyDirection		= 0;
						readBuffer.floorData[x,y].isObstacles			= 0;
						readBuffer.floorData[x,y].isSlantProtection		= 0;

						// Both packed bytes are kept raw in isBit1 and isBit2, as well as being
						// split into the single-flag fields below.
						readBuffer.floorData[x,y].isBit1				= reader.ReadByte();
						readBuffer.floorData[x,y].isBit2				= reader.ReadByte();

						// Each flag is taken from a fresh copy of isBit1, so one mask does not
						// disturb the next. For example, isBit1 = 0xC1 gives door 1, walk 1,
						// teleport 0, haze 1, fog 0 and mist 0. Bits 0x08 and 0x10 are not
						// unpacked.
						bits = readBuffer.floorData[x,y].isBit1;
						bits &= 0x80; readBuffer.floorData[x,y].isDoorBit				= (bits == 0x00)? (byte)0 : (byte)1;
						bits = readBuffer.floorData[x,y].isBit1;
						bits &= 0x40; readBuffer.floorData[x,y].isWalkBit				= (bits == 0x00)? (byte)0 : (byte)1;
						bits = readBuffer.floorData[x,y].isBit1;
						bits &= 0x20; readBuffer.floorData[x,y].isTeleportBit			= (bits == 0x00)? (byte)0 : (byte)1;
						bits = readBuffer.floorData[x,y].isBit1;
						bits &= 0x01; readBuffer.floorData[x,y].isHazeBit				= (bits == 0x00)? (byte)0 : (byte)1;
						bits = readBuffer.floorData[x,y].isBit1;
						bits &= 0x02; readBuffer.floorData[x,y].isFogBit				= (bits == 0x00)? (byte)0 : (byte)1;
						bits = readBuffer.floorData[x,y].isBit1;
						bits &= 0x04; readBuffer.floorData[x,y].isMistBit				= (bits == 0x00)? (byte)0 : (byte)1;

						// isBit2 supplies six flags from masks 0x02, 0x04, 0x10, 0x20, 0x40 and
						// 0x80, while bits 0x01 and 0x08 are not unpacked. For example, 0x12 sets
						// only the monster-house and walk-map flags.
						bits = readBuffer.floorData[x,y].isBit2;
						bits &= 0x02; readBuffer.floorData[x,y].isMonsterHouseBit		= (bits == 0x00)? (byte)0 : (byte)1;
						bits = readBuffer.floorData[x,y].isBit2;
						bits &= 0x04; readBuffer.floorData[x,y].isViewTrapBit			= (bits == 0x00)? (byte)0 : (byte)1;
						bits = readBuffer.floorData[x,y].isBit2;
						bits &= 0x10; readBuffer.floorData[x,y].isWalkmapBit			= (bits == 0x00)? (byte)0 : (byte)1;
						bits = readBuffer.floorData[x,y].isBit2;
						bits &= 0x20; readBuffer.floorData[x,y].isViewmapBit			= (bits == 0x00)? (byte)0 : (byte)1;
						bits = readBuffer.floorData[x,y].isBit2;
						bits &= 0x40; readBuffer.floorData[x,y].isMinimapBit			= (bits == 0x00)? (byte)0 : (byte)1;
						bits = readBuffer.floorData[x,y].isBit2;
						bits &= 0x80; readBuffer.floorData[x,y].isPlusTurnBit			= (bits == 0x00)? (byte)0 : (byte)1;
					}
				}

				// The tag is required even when delayEventCount is zero. In that case the loop
				// reads nothing and parsing moves straight to the trigger-event tag.
				if ( reader.ReadString() != "delayEvent" ) { return false; }
				LOADSAVE.DelayEvent delayEvent;
				// The loop trusts the header count. If the count disagrees with the records
				// actually written, later reads drift into other data, and the parse usually stops
				// at the next tag check or an exception.
				for ( int i = 0; i < readBuffer.stageHeaderData.delayEventCount; ++i )
				{
					delayEvent						= new LOADSAVE.DelayEvent();
					delayEvent.function				= reader.ReadString();
					delayEvent.param				= reader.ReadString();
					// delayTime is a 4-byte single, read between the two strings and the flag byte
					// as the writer laid them out.
					delayEvent.delayTime			= reader.ReadSingle();
					delayEvent.deleteFlag			= reader.ReadBoolean();
					delayEvent.position_x			= reader.ReadByte();
					delayEvent.position_y			= reader.ReadByte();

					readBuffer.delayEventList.Add( delayEvent );
				}

				if ( reader.ReadString() != "triggerEvent" ) { return false; }
				LOADSAVE.TriggerEvent triggerEvent;
				for ( int i = 0; i < readBuffer.stageHeaderData.triggerEventCount; ++i )
				{
					triggerEvent					= new LOADSAVE.TriggerEvent();
					triggerEvent.targetId			= reader.ReadString();
					triggerEvent.command			= reader.ReadString();
					triggerEvent.goalCommand		= reader.ReadString();
					triggerEvent.position_x			= reader.ReadByte();
					triggerEvent.position_y			= reader.ReadByte();
					triggerEvent.triggerType		= reader.ReadByte();
					triggerEvent.isActiveBit		= reader.ReadByte();

					readBuffer.triggerEventList.Add( triggerEvent );
				}

				if ( reader.ReadString() != "player" ) { return false; }
				// Reset runs before the reads, so player fields this format never touches keep
				// Reset's values instead of values from an earlier load.
				readBuffer.playerData.Reset();
				readBuffer.playerData.exParam					= reader.ReadString();
				// Play time is stored inside the player section but belongs to the game header.
				// Floor step count is not stored and is zeroed.
				readBuffer.gameHeaderData.playTime				= reader.ReadSingle();
				readBuffer.playerData.recoveryPoint				= reader.ReadSingle();
				readBuffer.playerData.stepRate					= reader.ReadSingle();
				readBuffer.playerData.burstRate					= reader.ReadSingle();
				readBuffer.playerData.goldRate					= reader.ReadSingle();
				readBuffer.playerData.expRate					= reader.ReadSingle();
				readBuffer.playerData.experience				= reader.ReadUInt32();
				readBuffer.playerData.visitRoomBit				= reader.ReadUInt32();
				readBuffer.gameHeaderData.stageStepCount		= reader.ReadUInt16();
				readBuffer.gameHeaderData.floorStepCount		= 0;
				readBuffer.playerData.gold						= reader.ReadUInt16();
				readBuffer.playerData.fang						= reader.ReadUInt16();
				readBuffer.playerData.hitPoint					= reader.ReadUInt16();
				readBuffer.playerData.maxHitPoint				= reader.ReadUInt16();
				readBuffer.playerData.tacticalPoint				= reader.ReadUInt16();
				readBuffer.playerData.attack					= reader.ReadUInt16();
				readBuffer.playerData.defense					= reader.ReadUInt16();
				readBuffer.playerData.maxHP_adjust				= reader.ReadUInt16();
				readBuffer.playerData.attack_adjust				= reader.ReadUInt16();
				readBuffer.playerData.defense_adjust			= reader.ReadUInt16();
				readBuffer.playerData.critical_adjust			= reader.ReadUInt16();
				readBuffer.playerData.miss_adjust				= reader.ReadUInt16();
				readBuffer.playerData.sneak_adjust				= reader.ReadUInt16();
				readBuffer.playerData.cure_rate_adjust			= reader.ReadUInt16();
				readBuffer.playerData.getgold_adjust			= reader.ReadUInt16();
				// Five UInt16 values, 10 bytes in all, are read and discarded to keep the
				// following fields aligned.
				reader.ReadUInt16();
				reader.ReadUInt16();
				reader.ReadUInt16();
				reader.ReadUInt16();
				reader.ReadUInt16();
				readBuffer.playerData.maxCost					= reader.ReadUInt16();
				readBuffer.playerData.cost						= reader.ReadUInt16();
				readBuffer.playerData.playerFangCount			= reader.ReadUInt16();
				readBuffer.playerData.satiety					= reader.ReadUInt16();
				readBuffer.playerData.satiety_adjust			= reader.ReadUInt16();
				readBuffer.playerData.maxSatiety				= reader.ReadUInt16();
				readBuffer.playerData.name						= reader.ReadString();
				readBuffer.playerData.getFangsList				= reader.ReadString();
				readBuffer.playerData.getFangsLevelList			= reader.ReadString();
				readBuffer.playerData.position_x				= reader.ReadByte();
				readBuffer.playerData.position_y				= reader.ReadByte();
				readBuffer.playerData.direction					= reader.ReadByte();
				readBuffer.playerData.agilityCounter			= reader.ReadByte();
				readBuffer.playerData.attackPercent				= reader.ReadByte();
				readBuffer.playerData.defensePercent			= reader.ReadByte();
				readBuffer.playerData.strengthPercent			= reader.ReadByte();
				// A single byte between strengthPercent and inRoomNo is read and discarded.
				reader.ReadByte();
				readBuffer.playerData.inRoomNo					= reader.ReadByte();
				readBuffer.playerData.turnCounter				= reader.ReadByte();
				readBuffer.playerData.level						= reader.ReadByte();
				readBuffer.playerData.agility					= reader.ReadByte();
				readBuffer.playerData.arrow						= reader.ReadByte();
				readBuffer.playerData.sleepRateCount			= reader.ReadByte();
				readBuffer.playerData.deepSleepRateCount		= reader.ReadByte();
				readBuffer.playerData.bindRateCount				= reader.ReadByte();
				readBuffer.playerData.stunRateCount				= reader.ReadByte();
				readBuffer.playerData.poisonRateCount			= reader.ReadByte();
				readBuffer.playerData.paralysisRateCount		= reader.ReadByte();
				readBuffer.playerData.blindRateCount			= reader.ReadByte();
				readBuffer.playerData.hallucinatoryRateCount	= reader.ReadByte();
				readBuffer.playerData.confuseRateCount			= reader.ReadByte();
				readBuffer.playerData.petrificationRateCount	= reader.ReadByte();
				readBuffer.playerData.weakenedRateCount			= reader.ReadByte();
				readBuffer.playerData.powerUpRateCount			= reader.ReadByte();
				readBuffer.playerData.berserkRateCount			= reader.ReadByte();
				readBuffer.playerData.protectRateCount			= reader.ReadByte();
				readBuffer.playerData.silenceRateCount			= reader.ReadByte();
				readBuffer.playerData.shellRateCount			= reader.ReadByte();
				readBuffer.playerData.sneakRateCount			= reader.ReadByte();
				readBuffer.playerData.invisibleRateCount		= reader.ReadByte();
				readBuffer.playerData.regenRateCount			= reader.ReadByte();
				readBuffer.playerData.hasteRateCount			= reader.ReadByte();
				readBuffer.playerData.slowRateCount				= reader.ReadByte();
				readBuffer.playerData.mapEyeRateCount			= reader.ReadByte();
				readBuffer.playerData.enemyEyeRateCount			= reader.ReadByte();
				readBuffer.playerData.itemEyeRateCount			= reader.ReadByte();
				readBuffer.playerData.trapEyeRateCount			= reader.ReadByte();
				// This extra byte is used only as a fallback. If hasteRateCount read above is 0,
				// it takes this value, so 0 and 5 give 5. A nonzero count keeps its value, so 3
				// and 5 give 3.
				byte haste_haste								= reader.ReadByte();
				if ( readBuffer.playerData.hasteRateCount == 0 ) { readBuffer.playerData.hasteRateCount = haste_haste; }
				readBuffer.playerData.invincibleRateCount		= reader.ReadByte();
				// These two status counters are not stored in version 2 and are zeroed.
				readBuffer.playerData.sleepParalysisRateCount	= 0;
				readBuffer.playerData.keepBraveRateCount		= 0;
				readBuffer.playerData.strength					= reader.ReadByte();
				readBuffer.playerData.maxStrength				= reader.ReadByte();
				readBuffer.playerData.additionalHunger			= reader.ReadByte();
				readBuffer.playerData.hungerCounter				= reader.ReadByte();
				readBuffer.playerData.nextAttackMustHit			= reader.ReadBoolean();
				readBuffer.playerData.nextAttackMustCritical	= reader.ReadBoolean();
				// The per-turn brave state is not stored in this format. It is cleared here,
				// together with braveChainCount further down.
				readBuffer.playerData.braveChainInTurn			= false;
				readBuffer.playerData.braveSkillInTurn			= false;
				readBuffer.playerData.braveSkillsInTurnBit0		= 0;
				readBuffer.playerData.braveSkillsInTurnBit1		= 0;
				readBuffer.playerData.braveSkillsInTurnBit2		= 0;
				// The five kill-tracking values are full 4-byte Int32s, unlike the byte-sized
				// status counters before them.
				readBuffer.playerData.killCountInTurn			= reader.ReadInt32();
				readBuffer.playerData.killChainCount			= reader.ReadInt32();
				readBuffer.playerData.overkillCount				= reader.ReadInt32();
				readBuffer.playerData.killType					= reader.ReadInt32();
				readBuffer.playerData.killTypeParam				= reader.ReadInt32();
				readBuffer.playerData.braveChainCount			= 0;
				readBuffer.playerData.isBit1					= reader.ReadByte();
				readBuffer.playerData.isBit2					= reader.ReadByte();
				// None of these statistics counters is stored in this format, and all of them
				// start at zero after a load.
				readBuffer.playerData.countKilledEnemy			= 0;
				readBuffer.playerData.countSwingStaff			= 0;
				readBuffer.playerData.countShotArrow			= 0;
				readBuffer.playerData.countReadScrool			= 0;
				readBuffer.playerData.countDrinkPotion			= 0;
				readBuffer.playerData.countUseSkill				= 0;
				readBuffer.playerData.countBootedTrap			= 0;
				readBuffer.playerData.countMaxCombo				= 0;
				readBuffer.playerData.countMaxHitPoint			= 0;
				readBuffer.playerData.count9					= 0;
				// Three fang slots are read, each as a string, two Int32s, a bool and two more
				// Int32s. The six arrays need at least three elements, or the resulting exception
				// makes the load fail.
				for ( int i = 0; i < 3; ++i )
				{
					readBuffer.playerData.fangSkillparam[i]		= reader.ReadString();
					readBuffer.playerData.fangId[i]				= reader.ReadInt32();
					readBuffer.playerData.fangBurstCost[i]		= reader.ReadInt32();
					readBuffer.playerData.fangBursted[i]		= reader.ReadBoolean();
					readBuffer.playerData.fangBurstPoint[i]		= reader.ReadInt32();
					readBuffer.playerData.fangSkillCooldown[i]	= reader.ReadInt32();
				}
				// Attack and defense values are interleaved per element: for each of the eight
				// indexes, an Int16 attack value is read and then an Int16 defense value.
				for ( int i = 0; i < 8; ++i )
				{
					readBuffer.playerData.elementAttack[i]		= reader.ReadInt16();
					readBuffer.playerData.elementDefense[i]		= reader.ReadInt16();
				}

				// Only bit 0x01 of each player flag byte is unpacked, and the item-used and
				// skill-used flags are cleared rather than read.
				bits = readBuffer.playerData.isBit1;
				bits &= 0x01; readBuffer.playerData.isActiveTurnBit		= (bits == 0x00)? (byte)0 : (byte)1;
				bits = readBuffer.playerData.isBit2;
				bits &= 0x01; readBuffer.playerData.isNightEyeBit		= (bits == 0x00)? (byte)0 : (byte)1;
				readBuffer.playerData.isUsedItemBit				= 0;
				readBuffer.playerData.isUsedSkillBit			= 0;

				if ( reader.ReadString() != "playerBag" ) { return false; }
				LOADSAVE.PlayerBag playerBag;
				for ( int i = 0; i < readBuffer.stageHeaderData.playerBagCount; ++i )
				{
					playerBag						= new LOADSAVE.PlayerBag();
					playerBag.exParam				= reader.ReadString();
					// sortValue is an 8-byte Int64, the only 64-bit field in the file.
					playerBag.sortValue				= reader.ReadInt64();
					playerBag.excelId				= reader.ReadUInt16();
					playerBag.itemNo				= reader.ReadByte();
					playerBag.durability			= reader.ReadByte();
					playerBag.attackAdjust			= reader.ReadByte();
					playerBag.defenseAdjust			= reader.ReadByte();
					playerBag.attackPercent			= reader.ReadByte();
					playerBag.defensePercent		= reader.ReadByte();
					playerBag.stackCount			= reader.ReadByte();
					playerBag.isBit					= reader.ReadByte();
					// Bag entries unpack flags from masks 0x01 and 0x20 only. isPickupedBit is set
					// to 1 for every bag entry, while floor items below get 0.
					bits							= playerBag.isBit;
					bits &= 0x01; playerBag.isGetNotificationBit	= (bits == 0x00)? (byte)0 : (byte)1;
					bits = playerBag.isBit;
					bits &= 0x20; playerBag.isUseSelectBit			= (bits == 0x00)? (byte)0 : (byte)1;
					playerBag.isPickupedBit			= 1;

					readBuffer.playerBagList.Add( playerBag );
				}

				if ( reader.ReadString() != "enemy" ) { return false; }
				LOADSAVE.Enemy enemy;
				for ( int i = 0; i < readBuffer.stageHeaderData.enemyCount; ++i )
				{
					enemy							= new LOADSAVE.Enemy();
					// An enemy record holds one string, eleven UInt16 stats and ids, and then
					// single-byte fields up to the two flag bytes. The order must match the writer
					// exactly.
					enemy.exParam					= reader.ReadString();
					enemy.hitPoint					= reader.ReadUInt16();
					enemy.maxHitPoint				= reader.ReadUInt16();
					enemy.tacticalPoint				= reader.ReadUInt16();
					enemy.attack					= reader.ReadUInt16();
					enemy.defense					= reader.ReadUInt16();
					enemy.haveExperience			= reader.ReadUInt16();
					enemy.haveGold					= reader.ReadUInt16();
					enemy.excelId					= reader.ReadUInt16();
					enemy.mimeticExcelId			= reader.ReadUInt16();
					enemy.haveFangNo				= reader.ReadUInt16();
					enemy.haveFangLevel				= reader.ReadUInt16();
					enemy.enemyNo					= reader.ReadByte();
					enemy.position_x				= reader.ReadByte();
					enemy.position_y				= reader.ReadByte();
					enemy.targetPosition_x			= reader.ReadByte();
					enemy.targetPosition_y			= reader.ReadByte();
					enemy.direction					= reader.ReadByte();
					enemy.level						= reader.ReadByte();
					enemy.agility					= reader.ReadByte();
					enemy.agilityCounter			= reader.ReadByte();
					enemy.moveWaitCounter			= reader.ReadByte();
					enemy.sleepRateCount			= reader.ReadByte();
					enemy.deepSleepRateCount		= reader.ReadByte();
					enemy.bindRateCount				= reader.ReadByte();
					enemy.stunRateCount				= reader.ReadByte();
					enemy.poisonRateCount			= reader.ReadByte();
					enemy.paralysisRateCount		= reader.ReadByte();
					enemy.blindRateCount			= reader.ReadByte();
					enemy.hallucinatoryRateCount	= reader.ReadByte();
					enemy.confuseRateCount			= reader.ReadByte();
					enemy.petrificationRateCount	= reader.ReadByte();
					enemy.dormantRateCount			= reader.ReadByte();
					enemy.weakenedRateCount			= reader.ReadByte();
					enemy.berserkRateCount			= reader.ReadByte();
					enemy.protectRateCount			= reader.ReadByte();
					enemy.silenceRateCount			= reader.ReadByte();
					enemy.invisibleRateCount		= reader.ReadByte();
					enemy.regenRateCount			= reader.ReadByte();
					enemy.hasteRateCount			= reader.ReadByte();
					enemy.slowRateCount				= reader.ReadByte();
					enemy.haveItemNo				= reader.ReadByte();
					enemy.inRoomNo					= reader.ReadByte();
					enemy.turnCounter				= reader.ReadByte();
					enemy.elementType				= reader.ReadByte();
					enemy.actionMode				= reader.ReadByte();
					enemy.isBit1					= reader.ReadByte();
					enemy.paramBit					= reader.ReadByte();
					// Only the five low bits of isBit1 (0x01 to 0x10) become flags. For example,
					// 0x0A sets view-player and minimap only. paramBit is kept raw, and the
					// danger-escape flag is zeroed.
					bits							= enemy.isBit1;
					bits &= 0x01; enemy.isActiveTurnBit			= (bits == 0x00)? (byte)0 : (byte)1;
					bits = enemy.isBit1;
					bits &= 0x02; enemy.isViewPlayerBit			= (bits == 0x00)? (byte)0 : (byte)1;
					bits = enemy.isBit1;
					bits &= 0x04; enemy.isAttackedPlayerBit		= (bits == 0x00)? (byte)0 : (byte)1;
					bits = enemy.isBit1;
					bits &= 0x08; enemy.isMinimapBit			= (bits == 0x00)? (byte)0 : (byte)1;
					bits = enemy.isBit1;
					bits &= 0x10; enemy.isEscapePlayerBit		= (bits == 0x00)? (byte)0 : (byte)1;
					enemy.isDangerEscapeBit			= 0;

					readBuffer.enemyList.Add( enemy );
				}

				if ( reader.ReadString() != "item" ) { return false; }
				LOADSAVE.Item item;
				for ( int i = 0; i < readBuffer.stageHeaderData.itemCount; ++i )
				{
					item							= new LOADSAVE.Item();
					item.exParam					= reader.ReadString();
					item.excelId					= reader.ReadUInt16();
					// Floor items store stackCount as a UInt16, while bag entries store it as a
					// single byte, so the two record kinds are not interchangeable.
					item.stackCount					= reader.ReadUInt16();
					item.itemNo						= reader.ReadByte();
					item.durability					= reader.ReadByte();
					item.attackAdjust				= reader.ReadByte();
					item.defenseAdjust				= reader.ReadByte();
					item.attackPercent				= reader.ReadByte();
					item.defensePercent				= reader.ReadByte();
					item.isBit						= reader.ReadByte();
					// Item flags come from masks 0x01, 0x02 and 0x80. Floor items always load as
					// not picked up.
					bits							= item.isBit;
					bits &= 0x01; item.isGetNotificationBit		= (bits == 0x00)? (byte)0 : (byte)1;
					bits = item.isBit;
					bits &= 0x02; item.isFloorBit				= (bits == 0x00)? (byte)0 : (byte)1;
					bits = item.isBit;
					bits &= 0x80; item.isShowBit				= (bits == 0x00)? (byte)0 : (byte)1;
					item.isPickupedBit				= 0;

					readBuffer.itemList.Add( item );
				}

				if ( reader.ReadString() != "mapdata1" ) { return false; }
				int num;
				// Same row-by-row order as the floor section: one byte per cell, 2856 bytes.
				for ( int y = 0; y < MAP.CONST.MAX_HEIGHT; ++y )
				{
					for ( int x = 0; x < MAP.CONST.MAX_WIDTH; ++x )
					{
						// Each cell byte packs several things: 0x10 marks a start point, 0x20 a
						// teleport point, and the low nibble holds a goal value from 1 to 15,
						// where 0 means no goal. For example, 0x23 adds a teleport point and a
						// goal with value 3 at (x, y). Bits 0x40 and 0x80 are ignored.
						num = reader.ReadByte();
						if ( ( num & 0x10 ) != 0 ) { readBuffer.startPointList.Add( new POINT( x, y ) ); }
						if ( ( num & 0x20 ) != 0 ) { readBuffer.teleportPointList.Add( new POINT( x ,y ) ); }
						// Masking with 0x0f removes the start and teleport bits, so they cannot
						// leak into the goal value. One cell can still land in all three lists.
						num				= (byte)( num & 0x0f );
						if ( num != 0 ) { readBuffer.goalPointList.Add( new POINTINT( x, y, num ) ); }
					}
				}

				if ( reader.ReadString() != "mapdata2" ) { return false; }
				// maxRoomNo sets how many room records follow. A value of 0 reads no rooms but
				// still counts as success.
				readBuffer.maxRoomNo	= reader.ReadUInt16();
				MAP.ROOM.DATA			room;
				int count, maskKey, maskValue;
				POINT point;
				// Rooms are numbered from 1 to maxRoomNo inclusive and stored under that number,
				// so no room is stored under key 0.
				for ( int i = 1; i <= readBuffer.maxRoomNo; ++i )
				{
					room					= new MAP.ROOM.DATA();
					room.eventCommand		= reader.ReadString();
					// Room positions are stored as a UInt16 count followed by that many UInt16 x,y
					// pairs, so a room can list at most 65535 positions.
					count					= reader.ReadUInt16();
					while ( count > 0 )
					{
						point = new POINT();
						point.x = reader.ReadUInt16();
						point.y = reader.ReadUInt16();
						room.position.Add( point );
						--count;
					}
					// The mask pattern uses the same count-prefixed layout, with UInt16 key and
					// value pairs added to the room's maskPattern in stream order.
					count					= reader.ReadUInt16();
					while ( count > 0 )
					{
						maskKey = reader.ReadUInt16();
						maskValue = reader.ReadUInt16();
						room.maskPattern.Add( maskKey, maskValue );
						--count;
					}

					readBuffer.roomDict.Add( i, room );
				}
				// Success is reported once the last room has been read. Any bytes left after the
				// room section are not checked.
				return true;
			}
			catch{}
			// This line is reached only when the catch has swallowed an exception from a read or
			// from filling readBuffer.
			return false;
		}
	}
}
