/*
 * Reads one saved game from a BinaryReader into the readBuffer field, in a fixed order: game
 * header, stage header, floor grid, delay events, trigger events, player, bag contents, enemies,
 * floor items, and three map sections. Every section after the first two headers opens with a tag
 * string that must match exactly. The stage header supplies the byte-sized counts that size the
 * event, bag, enemy and item loops, so the writer must emit every field in this order and type.
 * Packed flag bytes are kept raw and also unpacked into separate 0/1 fields, and any tag mismatch
 * or exception yields false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

namespace RogueLib
{
	public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager>
	{
		/// <summary>
		/// Returns true only when every section down to mapdata3 has been read; bytes left after
		/// that are not examined. The reader must sit at the first game header field, since no tag
		/// precedes it. Lists and collections in readBuffer are only appended to here, never
		/// cleared, so a caller reusing readBuffer must empty them first or entries from an earlier
		/// load stay ahead of these.
		/// </summary>
		private bool LoadBufferVersion12(BinaryReader reader)
		{
			// Every read below can throw, for example EndOfStreamException on a truncated stream.
			// The catch turns any such exception into a false result instead of letting it escape.
			try
			{
				// BinaryReader reads numbers little-endian and strings with a length prefix, so
				// the type of each Read call fixes how many bytes it consumes. Changing one call
				// shifts every field after it.
				readBuffer.gameHeaderData.isStartBit = reader.ReadByte();
				readBuffer.gameHeaderData.gameSeed = reader.ReadInt32();
				readBuffer.gameHeaderData.stageDropFangs = reader.ReadString();
				readBuffer.gameHeaderData.bgmAfterContinue = reader.ReadString();
				readBuffer.gameHeaderData.playGuid = reader.ReadString();
				readBuffer.gameHeaderData.exParam = reader.ReadString();
				readBuffer.gameHeaderData.playTime = reader.ReadSingle();
				readBuffer.gameHeaderData.stageStepCount = reader.ReadUInt16();
				readBuffer.gameHeaderData.floorStepCount = reader.ReadUInt16();
				// The raw flag byte is stored as well as decoded; only bit 0 is interpreted here.
				readBuffer.gameHeaderData.isBit1 = reader.ReadByte();
				int bits = readBuffer.gameHeaderData.isBit1;
				bits &= 1;
				// Example: isBit1 = 0x05 gives 0x05 & 1 = 1, so isClear is true; 0x04 gives 0 and
				// false.
				readBuffer.gameHeaderData.isClear = (bits == 0) ? false : true;
				// If the stream is out of step, this tag comparison fails and the method stops
				// before filling more fields from misaligned bytes.
				if (reader.ReadString() != "stage")
				{
					DebugPrint("v12 read中 header not found stage");
					return false;
				}
				readBuffer.stageHeaderData.exParam = reader.ReadString();
				readBuffer.stageHeaderData.stageSeed = reader.ReadInt32();
				readBuffer.stageHeaderData.randomCounter = reader.ReadInt32();
				readBuffer.stageHeaderData.dungeonId = reader.ReadInt32();
				readBuffer.stageHeaderData.stageId = reader.ReadInt32();
				readBuffer.stageHeaderData.nextStageId = reader.ReadInt32();
				readBuffer.stageHeaderData.isTeleportReadyFlag = reader.ReadBoolean();
				// These five counts are single bytes, so each section they size holds at most 255
				// entries. They must be read before the sections that loop over them.
				readBuffer.stageHeaderData.delayEventCount = reader.ReadByte();
				readBuffer.stageHeaderData.triggerEventCount = reader.ReadByte();
				readBuffer.stageHeaderData.playerBagCount = reader.ReadByte();
				readBuffer.stageHeaderData.enemyCount = reader.ReadByte();
				readBuffer.stageHeaderData.itemCount = reader.ReadByte();
				if (reader.ReadString() != "floor")
				{
					DebugPrint("v12 read中 header not found floor");
					return false;
				}
				// The grid is walked row by row, y outer and x inner, while the array is indexed
				// [x, y]; a writer using another traversal would put cells in the wrong place.
				// Every cell is read, so this section always holds MAX_WIDTH times MAX_HEIGHT
				// records of two strings plus fixed-size fields.
				for (int y = 0; y < MAP.CONST.MAX_HEIGHT; y++)
				{
					for (int x = 0; x < MAP.CONST.MAX_WIDTH; x++)
					{
						readBuffer.floorData[x, y].eventCommand = reader.ReadString();
						readBuffer.floorData[x, y].goalCommand = reader.ReadString();
						readBuffer.floorData[x, y].baseMapChipId = reader.ReadUInt16();
						readBuffer.floorData[x, y].backMapChipId = reader.ReadUInt16();
						readBuffer.floorData[x, y].backFrontMapChipId = reader.ReadUInt16();
						readBuffer.floorData[x, y].frontMapChipId = reader.ReadUInt16();
						readBuffer.floorData[x, y].roomNo = reader.ReadByte();
						readBuffer.floorData[x, y].enemyNo = reader.ReadByte();
						readBuffer.floorData[x, y].itemNo = reader.ReadByte();
						readBuffer.floorData[x, y].trapExcelId = reader.ReadByte();
						readBuffer.floorData[x, y].floorBit = reader.ReadByte();
						readBuffer.floorData[x, y].elementPositiveBit = reader.ReadByte();
						readBuffer.floorData[x, y].elementNegativeBit = reader.ReadByte();
						readBuffer.floorData[x, y].walkMoveBit = reader.ReadByte();
						readBuffer.floorData[x, y].flyMoveBit = reader.ReadByte();
						readBuffer.floorData[x, y].directAttackBit = reader.ReadByte();
						readBuffer.floorData[x, y].rangeAttackBit = reader.ReadByte();
						readBuffer.floorData[x, y].enemyDirection = reader.ReadByte();
						readBuffer.floorData[x, y].isObstacles = reader.ReadByte();
						readBuffer.floorData[x, y].isSlantProtection = reader.ReadByte();
						// Two packed flag bytes end each cell. The decode lines below read no
						// further bytes; they only copy selected bits into separate 0/1 fields.
						readBuffer.floorData[x, y].isBit1 = reader.ReadByte();
						readBuffer.floorData[x, y].isBit2 = reader.ReadByte();
						// bits is reloaded from the raw byte before each mask because the previous
						// mask overwrote it.
						bits = readBuffer.floorData[x, y].isBit1;
						bits &= 128;	// 1<<7
						// Example: isBit1 = 0xC1 (bits 7, 6 and 0 set) gives isDoorBit 1,
						// isWalkBit 1, isTeleportBit 0, isHazeBit 1, isFogBit 0 and isMistBit 0.
						// Bits 3 and 4 of isBit1 and bit 0 of isBit2 are not unpacked and survive
						// only in the raw bytes.
						readBuffer.floorData[x, y].isDoorBit = (byte)((bits == 0) ? 0 : 1);
						bits = readBuffer.floorData[x, y].isBit1;
						bits &= 64;	// 1<<6
						readBuffer.floorData[x, y].isWalkBit = (byte)((bits == 0) ? 0 : 1);
						bits = readBuffer.floorData[x, y].isBit1;
						bits &= 32;	// 1<<5
						readBuffer.floorData[x, y].isTeleportBit = (byte)((bits == 0) ? 0 : 1);
						bits = readBuffer.floorData[x, y].isBit1;
						bits &= 1;	// 1<<0
						readBuffer.floorData[x, y].isHazeBit = (byte)((bits == 0) ? 0 : 1);
						bits = readBuffer.floorData[x, y].isBit1;
						bits &= 2;	// 1<<1
						readBuffer.floorData[x, y].isFogBit = (byte)((bits == 0) ? 0 : 1);
						bits = readBuffer.floorData[x, y].isBit1;
						bits &= 4;	// 1<<2
						readBuffer.floorData[x, y].isMistBit = (byte)((bits == 0) ? 0 : 1);
						bits = readBuffer.floorData[x, y].isBit2;
						bits &= 2;	// 1<<1
						readBuffer.floorData[x, y].isMonsterHouseBit = (byte)((bits == 0) ? 0 : 1);
						bits = readBuffer.floorData[x, y].isBit2;
						bits &= 4;	// 1<<2
						readBuffer.floorData[x, y].isViewTrapBit = (byte)((bits == 0) ? 0 : 1);
						bits = readBuffer.floorData[x, y].isBit2;
						bits &= 8;	// 1<<3
						readBuffer.floorData[x, y].isBossHouseBit = (byte)((bits == 0) ? 0 : 1);
						bits = readBuffer.floorData[x, y].isBit2;
						bits &= 16;	// 1<<4
						readBuffer.floorData[x, y].isWalkmapBit = (byte)((bits == 0) ? 0 : 1);
						bits = readBuffer.floorData[x, y].isBit2;
						bits &= 32;	// 1<<5
						readBuffer.floorData[x, y].isViewmapBit = (byte)((bits == 0) ? 0 : 1);
						bits = readBuffer.floorData[x, y].isBit2;
						bits &= 64;	// 1<<6
						readBuffer.floorData[x, y].isMinimapBit = (byte)((bits == 0) ? 0 : 1);
						bits = readBuffer.floorData[x, y].isBit2;
						bits &= 128;	// 1<<7
						readBuffer.floorData[x, y].isPlusTurnBit = (byte)((bits == 0) ? 0 : 1);
					}
				}
				// Entries are appended to delayEventList in stream order; with a count of zero
				// only this tag is read.
				if (reader.ReadString() != "delayEvent")
				{
					DebugPrint("v12 read中 header not found delayEvent");
					return false;
				}
				for (int i = 0; i < readBuffer.stageHeaderData.delayEventCount; i++)
				{
					LOADSAVE.DelayEvent delayEvent = new LOADSAVE.DelayEvent();
					delayEvent.function = reader.ReadString();
					delayEvent.param = reader.ReadString();
					delayEvent.delayTime = reader.ReadSingle();
					delayEvent.deleteFlag = reader.ReadBoolean();
					// Event positions are single bytes, as in the trigger, player, enemy and
					// mapdata3 sections.
					delayEvent.position_x = reader.ReadByte();
					delayEvent.position_y = reader.ReadByte();
					readBuffer.delayEventList.Add(delayEvent);
				}
				if (reader.ReadString() != "triggerEvent")
				{
					DebugPrint("v12 read中 header not found triggerEvent");
					return false;
				}
				for (int i = 0; i < readBuffer.stageHeaderData.triggerEventCount; i++)
				{
					LOADSAVE.TriggerEvent triggerEvent = new LOADSAVE.TriggerEvent();
					triggerEvent.targetId = reader.ReadString();
					triggerEvent.command = reader.ReadString();
					triggerEvent.goalCommand = reader.ReadString();
					triggerEvent.position_x = reader.ReadByte();
					triggerEvent.position_y = reader.ReadByte();
					triggerEvent.triggerType = reader.ReadByte();
					triggerEvent.isActiveBit = reader.ReadByte();
					readBuffer.triggerEventList.Add(triggerEvent);
				}
				if (reader.ReadString() != "player")
				{
					DebugPrint("v12 read中 header not found player");
					return false;
				}
				// Reset runs on playerData before any of its fields are filled; no other section
				// gets such a call in this method.
				readBuffer.playerData.Reset();
				readBuffer.playerData.exParam = reader.ReadString();
				readBuffer.playerData.recoveryPoint = reader.ReadSingle();
				readBuffer.playerData.stepRate = reader.ReadSingle();
				readBuffer.playerData.burstRate = reader.ReadSingle();
				readBuffer.playerData.goldRate = reader.ReadSingle();
				readBuffer.playerData.expRate = reader.ReadSingle();
				// experience, visitRoomBit and gold are unsigned 32-bit, while the stats that
				// follow are unsigned 16-bit.
				readBuffer.playerData.experience = reader.ReadUInt32();
				readBuffer.playerData.visitRoomBit = reader.ReadUInt32();
				readBuffer.playerData.gold = reader.ReadUInt32();
				readBuffer.playerData.fang = reader.ReadUInt16();
				readBuffer.playerData.hitPoint = reader.ReadUInt16();
				readBuffer.playerData.maxHitPoint = reader.ReadUInt16();
				readBuffer.playerData.tacticalPoint = reader.ReadUInt16();
				readBuffer.playerData.attack = reader.ReadUInt16();
				readBuffer.playerData.defense = reader.ReadUInt16();
				readBuffer.playerData.maxHP_adjust = reader.ReadUInt16();
				readBuffer.playerData.attack_adjust = reader.ReadUInt16();
				readBuffer.playerData.defense_adjust = reader.ReadUInt16();
				readBuffer.playerData.critical_adjust = reader.ReadUInt16();
				readBuffer.playerData.miss_adjust = reader.ReadUInt16();
				readBuffer.playerData.sneak_adjust = reader.ReadUInt16();
				readBuffer.playerData.cure_rate_adjust = reader.ReadUInt16();
				readBuffer.playerData.getgold_adjust = reader.ReadUInt16();
				readBuffer.playerData.maxCost = reader.ReadUInt16();
				readBuffer.playerData.cost = reader.ReadUInt16();
				readBuffer.playerData.playerFangCount = reader.ReadUInt16();
				readBuffer.playerData.satiety = reader.ReadUInt16();
				readBuffer.playerData.satiety_adjust = reader.ReadUInt16();
				readBuffer.playerData.maxSatiety = reader.ReadUInt16();
				// agilityCounter and agility are signed 16-bit, unlike the unsigned stats above,
				// so they can hold negative values.
				readBuffer.playerData.agilityCounter = reader.ReadInt16();
				readBuffer.playerData.agility = reader.ReadInt16();
				readBuffer.playerData.name = reader.ReadString();
				readBuffer.playerData.getFangs = reader.ReadString();
				readBuffer.playerData.position_x = reader.ReadByte();
				readBuffer.playerData.position_y = reader.ReadByte();
				readBuffer.playerData.direction = reader.ReadByte();
				readBuffer.playerData.attackPercent = reader.ReadByte();
				readBuffer.playerData.defensePercent = reader.ReadByte();
				readBuffer.playerData.strengthPercent = reader.ReadByte();
				readBuffer.playerData.inRoomNo = reader.ReadByte();
				readBuffer.playerData.turnCounter = reader.ReadByte();
				readBuffer.playerData.level = reader.ReadByte();
				readBuffer.playerData.arrow = reader.ReadByte();
				readBuffer.playerData.continueCount = reader.ReadByte();
				readBuffer.playerData.sleepRateCount = reader.ReadByte();
				readBuffer.playerData.deepSleepRateCount = reader.ReadByte();
				readBuffer.playerData.dormantRateCount = reader.ReadByte();
				readBuffer.playerData.bindRateCount = reader.ReadByte();
				readBuffer.playerData.stunRateCount = reader.ReadByte();
				readBuffer.playerData.poisonRateCount = reader.ReadByte();
				readBuffer.playerData.paralysisRateCount = reader.ReadByte();
				readBuffer.playerData.blindRateCount = reader.ReadByte();
				readBuffer.playerData.hallucinatoryRateCount = reader.ReadByte();
				readBuffer.playerData.confuseRateCount = reader.ReadByte();
				readBuffer.playerData.petrificationRateCount = reader.ReadByte();
				readBuffer.playerData.weakenedRateCount = reader.ReadByte();
				readBuffer.playerData.powerUpRateCount = reader.ReadByte();
				readBuffer.playerData.powerDownRateCount = reader.ReadByte();
				readBuffer.playerData.berserkRateCount = reader.ReadByte();
				readBuffer.playerData.protectRateCount = reader.ReadByte();
				readBuffer.playerData.silenceRateCount = reader.ReadByte();
				readBuffer.playerData.shellRateCount = reader.ReadByte();
				readBuffer.playerData.sneakRateCount = reader.ReadByte();
				readBuffer.playerData.invisibleRateCount = reader.ReadByte();
				readBuffer.playerData.regenRateCount = reader.ReadByte();
				readBuffer.playerData.hasteRateCount = reader.ReadByte();
				readBuffer.playerData.slowRateCount = reader.ReadByte();
				readBuffer.playerData.mapEyeRateCount = reader.ReadByte();
				readBuffer.playerData.enemyEyeRateCount = reader.ReadByte();
				readBuffer.playerData.itemEyeRateCount = reader.ReadByte();
				readBuffer.playerData.trapEyeRateCount = reader.ReadByte();
				readBuffer.playerData.invincibleRateCount = reader.ReadByte();
				readBuffer.playerData.sleepParalysisRateCount = reader.ReadByte();
				readBuffer.playerData.keepBraveRateCount = reader.ReadByte();
				readBuffer.playerData.strength = reader.ReadByte();
				readBuffer.playerData.maxStrength = reader.ReadByte();
				readBuffer.playerData.additionalHunger = reader.ReadByte();
				readBuffer.playerData.hungerCounter = reader.ReadByte();
				readBuffer.playerData.nextAttackMustHit = reader.ReadBoolean();
				readBuffer.playerData.nextAttackMustCritical = reader.ReadBoolean();
				readBuffer.playerData.braveChainInTurn = reader.ReadBoolean();
				readBuffer.playerData.braveSkillInTurn = reader.ReadBoolean();
				// This byte is not stored itself; only bits 0 to 2 are kept, each as a separate
				// 0/1 field. Example: b = 0x06 gives Bit0 = 0, Bit1 = 1 and Bit2 = 1.
				byte b = reader.ReadByte();
				bits = b;
				bits &= 1;	// 1<<0
				readBuffer.playerData.braveSkillsInTurnBit0 = (byte)((bits == 0) ? 0 : 1);
				bits = b;
				bits &= 2;	// 1<<1
				readBuffer.playerData.braveSkillsInTurnBit1 = (byte)((bits == 0) ? 0 : 1);
				bits = b;
				bits &= 4;	// 1<<2
				readBuffer.playerData.braveSkillsInTurnBit2 = (byte)((bits == 0) ? 0 : 1);
				readBuffer.playerData.killCountInTurn = reader.ReadInt32();
				readBuffer.playerData.killChainCount = reader.ReadInt32();
				readBuffer.playerData.overkillCount = reader.ReadInt32();
				readBuffer.playerData.killType = reader.ReadInt32();
				readBuffer.playerData.killTypeParam = reader.ReadInt32();
				readBuffer.playerData.braveChainCount = reader.ReadInt32();
				// These two flag bytes are read here in stream order but unpacked only after the
				// fang and element arrays. The delay is harmless because unpacking consumes no
				// bytes.
				readBuffer.playerData.isBit1 = reader.ReadByte();
				readBuffer.playerData.isBit2 = reader.ReadByte();
				readBuffer.playerData.countKilledEnemy = reader.ReadInt32();
				readBuffer.playerData.countSwingStaff = reader.ReadInt32();
				readBuffer.playerData.countShotArrow = reader.ReadInt32();
				readBuffer.playerData.countReadScrool = reader.ReadInt32();
				readBuffer.playerData.countDrinkPotion = reader.ReadInt32();
				readBuffer.playerData.countUseSkill = reader.ReadInt32();
				readBuffer.playerData.countBootedTrap = reader.ReadInt32();
				readBuffer.playerData.countMaxCombo = reader.ReadInt32();
				readBuffer.playerData.countMaxHitPoint = reader.ReadInt32();
				readBuffer.playerData.count9 = reader.ReadInt32();
				// The stream carries no length for these arrays: there are always three fang slots
				// and eight element pairs. The arrays must already exist with at least these
				// lengths, or the index throws and the load fails through the catch.
				for (int i = 0; i < 3; i++)
				{
					// Each fang slot is read whole (string, four ints, bool) before the next slot,
					// so the arrays are interleaved by index in the stream.
					readBuffer.playerData.fangSkillparam[i] = reader.ReadString();
					readBuffer.playerData.fangId[i] = reader.ReadInt32();
					readBuffer.playerData.fangBurstCost[i] = reader.ReadInt32();
					readBuffer.playerData.fangBurstPoint[i] = reader.ReadInt32();
					readBuffer.playerData.fangSkillCooldown[i] = reader.ReadInt32();
					readBuffer.playerData.fangBursted[i] = reader.ReadBoolean();
				}
				for (int i = 0; i < 8; i++)
				{
					// Attack and defense alternate per element index rather than forming two
					// separate runs.
					readBuffer.playerData.elementAttack[i] = reader.ReadInt16();
					readBuffer.playerData.elementDefense[i] = reader.ReadInt16();
				}
				// Only bit 0 of isBit1 and bits 0 to 3 of isBit2 are unpacked for the player.
				bits = readBuffer.playerData.isBit1;
				bits &= 1;	// 1<<0
				readBuffer.playerData.isActiveTurnBit = (byte)((bits == 0) ? 0 : 1);
				bits = readBuffer.playerData.isBit2;
				bits &= 1;	// 1<<0
				readBuffer.playerData.isNightEyeBit = (byte)((bits == 0) ? 0 : 1);
				bits = readBuffer.playerData.isBit2;
				bits &= 2;	// 1<<1
				readBuffer.playerData.isCompulsionTurnRecoveryBit = (byte)((bits == 0) ? 0 : 1);
				bits = readBuffer.playerData.isBit2;
				bits &= 4;	// 1<<2
				readBuffer.playerData.isUsedItemBit = (byte)((bits == 0) ? 0 : 1);
				bits = readBuffer.playerData.isBit2;
				bits &= 8;	// 1<<3
				readBuffer.playerData.isUsedSkillBit = (byte)((bits == 0) ? 0 : 1);
				if (reader.ReadString() != "playerBag")
				{
					DebugPrint("v12 read中 header not found playerBag");
					return false;
				}
				for (int i = 0; i < readBuffer.stageHeaderData.playerBagCount; i++)
				{
					LOADSAVE.PlayerBag playerBag = new LOADSAVE.PlayerBag();
					playerBag.exParam = reader.ReadString();
					// sortValue is the only 64-bit field in this format.
					playerBag.sortValue = reader.ReadInt64();
					playerBag.excelId = reader.ReadUInt16();
					playerBag.itemNo = reader.ReadByte();
					playerBag.durability = reader.ReadByte();
					playerBag.attackAdjust = reader.ReadByte();
					playerBag.defenseAdjust = reader.ReadByte();
					playerBag.attackPercent = reader.ReadByte();
					playerBag.defensePercent = reader.ReadByte();
					playerBag.stackCount = reader.ReadByte();
					// Bits 0 to 5 are unpacked below; bits 6 and 7 stay only in isBit. Example:
					// isBit = 0x0A gives isEquipmentBit 1 and isCurseBit 1, and 0 for the rest.
					playerBag.isBit = reader.ReadByte();
					bits = playerBag.isBit;
					bits &= 1;	// 1<<0
					playerBag.isGetNotificationBit = (byte)((bits == 0) ? 0 : 1);
					bits = playerBag.isBit;
					bits &= 2;	// 1<<1
					playerBag.isEquipmentBit = (byte)((bits == 0) ? 0 : 1);
					bits = playerBag.isBit;
					bits &= 4;	// 1<<2
					playerBag.isJudgeBit = (byte)((bits == 0) ? 0 : 1);
					bits = playerBag.isBit;
					bits &= 8;	// 1<<3
					playerBag.isCurseBit = (byte)((bits == 0) ? 0 : 1);
					bits = playerBag.isBit;
					bits &= 16;	// 1<<4
					playerBag.isCoatingBit = (byte)((bits == 0) ? 0 : 1);
					bits = playerBag.isBit;
					bits &= 32;	// 1<<5
					playerBag.isPickupedBit = (byte)((bits == 0) ? 0 : 1);
					readBuffer.playerBagList.Add(playerBag);
				}
				if (reader.ReadString() != "enemy")
				{
					DebugPrint("v12 read中 header not found enemy");
					return false;
				}
				for (int i = 0; i < readBuffer.stageHeaderData.enemyCount; i++)
				{
					// The layout of each enemy record is fixed: two strings, then floats, ints,
					// 16-bit values and a long run of bytes. Its size therefore varies only with
					// the string lengths.
					LOADSAVE.Enemy enemy = new LOADSAVE.Enemy();
					enemy.exParam = reader.ReadString();
					enemy.driverParam = reader.ReadString();
					enemy.powerUpValue = reader.ReadSingle();
					enemy.param1Float = reader.ReadSingle();
					enemy.param2Float = reader.ReadSingle();
					enemy.param3Float = reader.ReadSingle();
					enemy.param4Float = reader.ReadSingle();
					enemy.param1Int = reader.ReadInt32();
					enemy.param2Int = reader.ReadInt32();
					enemy.param3Int = reader.ReadInt32();
					enemy.param4Int = reader.ReadInt32();
					enemy.excelId = reader.ReadInt32();
					enemy.mimeticExcelId = reader.ReadInt32();
					enemy.hitPoint = reader.ReadUInt16();
					enemy.maxHitPoint = reader.ReadUInt16();
					enemy.tacticalPoint = reader.ReadUInt16();
					enemy.attack = reader.ReadUInt16();
					enemy.defense = reader.ReadUInt16();
					enemy.haveExperience = reader.ReadUInt16();
					enemy.haveGold = reader.ReadUInt16();
					enemy.haveFangNo = reader.ReadUInt16();
					enemy.haveFangLevel = reader.ReadUInt16();
					enemy.haveFangPlusHp = reader.ReadUInt16();
					enemy.haveFangPlusAttack = reader.ReadUInt16();
					enemy.haveFangPlusDefense = reader.ReadUInt16();
					enemy.agilityCounter = reader.ReadInt16();
					enemy.agility = reader.ReadInt16();
					enemy.enemyNo = reader.ReadByte();
					enemy.position_x = reader.ReadByte();
					enemy.position_y = reader.ReadByte();
					enemy.targetPosition_x = reader.ReadByte();
					enemy.targetPosition_y = reader.ReadByte();
					enemy.direction = reader.ReadByte();
					enemy.level = reader.ReadByte();
					enemy.moveWaitCounter = reader.ReadByte();
					enemy.sleepRateCount = reader.ReadByte();
					enemy.deepSleepRateCount = reader.ReadByte();
					enemy.dormantRateCount = reader.ReadByte();
					enemy.bindRateCount = reader.ReadByte();
					enemy.bind2RateCount = reader.ReadByte();
					enemy.stunRateCount = reader.ReadByte();
					enemy.poisonRateCount = reader.ReadByte();
					enemy.paralysisRateCount = reader.ReadByte();
					enemy.blindRateCount = reader.ReadByte();
					enemy.hallucinatoryRateCount = reader.ReadByte();
					enemy.confuseRateCount = reader.ReadByte();
					enemy.petrificationRateCount = reader.ReadByte();
					enemy.weakenedRateCount = reader.ReadByte();
					enemy.powerUpRateCount = reader.ReadByte();
					enemy.powerDownRateCount = reader.ReadByte();
					enemy.berserkRateCount = reader.ReadByte();
					enemy.protectRateCount = reader.ReadByte();
					enemy.silenceRateCount = reader.ReadByte();
					enemy.silence2RateCount = reader.ReadByte();
					enemy.shellRateCount = reader.ReadByte();
					enemy.sneakRateCount = reader.ReadByte();
					enemy.invisibleRateCount = reader.ReadByte();
					enemy.regenRateCount = reader.ReadByte();
					enemy.hasteRateCount = reader.ReadByte();
					enemy.slowRateCount = reader.ReadByte();
					enemy.invincibleRateCount = reader.ReadByte();
					enemy.sleepParalysisRateCount = reader.ReadByte();
					enemy.haveItemNo = reader.ReadByte();
					enemy.inRoomNo = reader.ReadByte();
					enemy.turnCounter = reader.ReadByte();
					enemy.elementType = reader.ReadByte();
					enemy.actionMode = reader.ReadByte();
					enemy.moveStopCounter = reader.ReadByte();
					enemy.isBit1 = reader.ReadByte();
					enemy.isBit2 = reader.ReadByte();
					// paramBit is read but not unpacked in this method.
					enemy.paramBit = reader.ReadByte();
					// Only bit 0 of isBit1 and bits 0 to 4 of isBit2 are unpacked. Example: isBit2
					// = 0x11 gives isViewPlayerBit 1 and isDangerEscapeBit 1, and 0 for the other
					// three.
					bits = enemy.isBit1;
					bits &= 1;	// 1<<0
					enemy.isActiveTurnBit = (byte)((bits == 0) ? 0 : 1);
					bits = enemy.isBit2;
					bits &= 1;	// 1<<0
					enemy.isViewPlayerBit = (byte)((bits == 0) ? 0 : 1);
					bits = enemy.isBit2;
					bits &= 2;	// 1<<1
					enemy.isAttackedPlayerBit = (byte)((bits == 0) ? 0 : 1);
					bits = enemy.isBit2;
					bits &= 4;	// 1<<2
					enemy.isMinimapBit = (byte)((bits == 0) ? 0 : 1);
					bits = enemy.isBit2;
					bits &= 8;	// 1<<3
					enemy.isEscapePlayerBit = (byte)((bits == 0) ? 0 : 1);
					bits = enemy.isBit2;
					bits &= 16;	// 1<<4
					enemy.isDangerEscapeBit = (byte)((bits == 0) ? 0 : 1);
					readBuffer.enemyList.Add(enemy);
				}
				if (reader.ReadString() != "item")
				{
					DebugPrint("v12 read中 header not found item");
					return false;
				}
				for (int i = 0; i < readBuffer.stageHeaderData.itemCount; i++)
				{
					LOADSAVE.Item item = new LOADSAVE.Item();
					item.exParam = reader.ReadString();
					item.excelId = reader.ReadUInt16();
					// Unlike a bag entry, a floor item's stackCount is 16-bit, and it has no
					// sortValue.
					item.stackCount = reader.ReadUInt16();
					item.itemNo = reader.ReadByte();
					item.durability = reader.ReadByte();
					item.attackAdjust = reader.ReadByte();
					item.defenseAdjust = reader.ReadByte();
					item.attackPercent = reader.ReadByte();
					item.defensePercent = reader.ReadByte();
					// Bits 0 to 5 and bit 7 are unpacked, and bit 6 is left only in isBit. Bit 1
					// maps to isFloorBit here, where the bag layout puts isEquipmentBit.
					item.isBit = reader.ReadByte();
					bits = item.isBit;
					bits &= 1;	// 1<<0
					item.isGetNotificationBit = (byte)((bits == 0) ? 0 : 1);
					bits = item.isBit;
					bits &= 2;	// 1<<1
					item.isFloorBit = (byte)((bits == 0) ? 0 : 1);
					bits = item.isBit;
					bits &= 4;	// 1<<2
					item.isJudgeBit = (byte)((bits == 0) ? 0 : 1);
					bits = item.isBit;
					bits &= 8;	// 1<<3
					item.isCurseBit = (byte)((bits == 0) ? 0 : 1);
					bits = item.isBit;
					bits &= 16;	// 1<<4
					item.isCoatingBit = (byte)((bits == 0) ? 0 : 1);
					bits = item.isBit;
					bits &= 32;	// 1<<5
					item.isPickupedBit = (byte)((bits == 0) ? 0 : 1);
					bits = item.isBit;
					bits &= 128;	// 1<<7
					item.isShowBit = (byte)((bits == 0) ? 0 : 1);
					readBuffer.itemList.Add(item);
				}
				if (reader.ReadString() != "mapdata1")
				{
					DebugPrint("v12 read中 header not found mapdata1");
					return false;
				}
				// One byte per cell, in the same y-outer, x-inner order as the floor section. Bit
				// 4 marks a start point and bit 5 a teleport point, and the low four bits, if
				// nonzero, give a goal value from 1 to 15. Example: 0x23 adds (x, y) to
				// teleportPointList and a goal entry with value 3, and no start point. Bits 6 and
				// 7 are ignored.
				for (int y = 0; y < MAP.CONST.MAX_HEIGHT; y++)
				{
					for (int x = 0; x < MAP.CONST.MAX_WIDTH; x++)
					{
						bits = reader.ReadByte();
						if ((bits & 16) != 0)	// 1<<4
						{
							// Points are added in scan order, so the first entry in each list has
							// the lowest y, then the lowest x.
							readBuffer.startPointList.Add(new POINT(x, y));
						}
						if ((bits & 32) != 0)	// 1<<5
						{
							readBuffer.teleportPointList.Add(new POINT(x, y));
						}
						// Masking after the two tests drops bits 4 to 7, so only the goal value
						// remains.
						bits &= 15;
						if (bits != 0)
						{
							readBuffer.goalPointList.Add(new POINTINT(x, y, bits));
						}
					}
				}
				if (reader.ReadString() != "mapdata2")
				{
					DebugPrint("v12 read中 header not found mapdata2");
					return false;
				}
				// Rooms are numbered from 1 to maxRoomNo, so a stored 0 reads no rooms. Each
				// number is added once, in ascending order.
				readBuffer.maxRoomNo = reader.ReadUInt16();
				for (int roomNo = 1; roomNo <= readBuffer.maxRoomNo; roomNo++)
				{
					MAP.ROOM.DATA data = new MAP.ROOM.DATA();
					data.eventCommand = reader.ReadString();
					int count = reader.ReadUInt16();
					// count is tested and then decremented, so the loop runs exactly count times and
					// a count of 0 reads nothing.
					while (0 < count--)
					{
						POINT position = new POINT();
						// Room cell coordinates are 16-bit here, unlike the byte coordinates
						// elsewhere in the format.
						position.x = reader.ReadUInt16();
						position.y = reader.ReadUInt16();
						data.position.Add(position);
					}
					// count is reused for the mask pattern pairs, which follow the position list
					// of the same room.
					count = reader.ReadUInt16();
					while (0 < count--)
					{
						int key = reader.ReadUInt16();
						int value = reader.ReadUInt16();
						data.maskPattern.Add(key, value);
					}
					// The room is added only after both of its lists are read, so a failure
					// partway through a room leaves that room out of roomDict.
					readBuffer.roomDict.Add(roomNo, data);
				}
				if (reader.ReadString() != "mapdata3")
				{
					DebugPrint("v12 read中 header not found mapdata3");
					return false;
				}
				// typeCount is a single byte, so at most 255 enemy types are read. Each type
				// carries its own 16-bit point count, which also presets the list's capacity.
				int typeCount = reader.ReadByte();
				for (int i = 0; i < typeCount; i++)
				{
					int enemyType = reader.ReadUInt16();
					int count = reader.ReadUInt16();
					List<POINTINT> list = new List<POINTINT>(count);
					while (0 < count--)
					{
						POINTINT point = new POINTINT();
						point.x = reader.ReadByte();
						point.y = reader.ReadByte();
						// Each point is two byte coordinates followed by a signed 32-bit value.
						point.Value = reader.ReadInt32();
						list.Add(point);
					}
					readBuffer.enemyTypeDict.Add(enemyType, list);
				}
				return true;
			}
			catch (Exception e)
			{
				// The exception text is appended to the message. Fields and entries already
				// assigned stay in readBuffer; nothing is rolled back.
				DebugPrint("v12 read中 error:" + e);
			}
			// Reached only from the catch, since each tag mismatch returns false directly.
			return false;
		}
	}
}
