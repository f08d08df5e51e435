/*
 * Decodes one version-8 save stream from a BinaryReader into the shared readBuffer. Sections are
 * read strictly in stream order: game header, stage header, floor grid, delay events, trigger
 * events, player, bag, enemies, items, then three map-data blocks. Every section after the game
 * header opens with a length-prefixed tag string that must match exactly. Byte counts stored in
 * the stage header decide how many delay, trigger, bag, enemy and item records follow. The method
 * returns true only after the last block; a tag mismatch or any exception returns false, and
 * readBuffer may already be partly filled because it is written as reading goes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
using PellevoLib.CS;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RogueLib
{
    public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager>
    {
		/// <summary>
		/// Expects the reader to sit on the first byte of the game header. The read order below is
		/// the format itself, so inserting, removing or reordering one read shifts every later
		/// field, and that usually shows up as a tag mismatch further on.
		/// </summary>
		private bool LoadBufferVersion8(BinaryReader reader)
		{
			try
			{
				// GameHeader
				readBuffer.gameHeaderData.isStartBit = reader.ReadByte();
				readBuffer.gameHeaderData.gameSeed = reader.ReadInt32();
				// String fields use BinaryReader's length-prefixed encoding, so from here on no
				// field has a fixed byte offset and each read depends on all the reads before it.
				readBuffer.gameHeaderData.stageDropFangs = reader.ReadString();
				readBuffer.gameHeaderData.bgmAfterContinue = reader.ReadString();
				readBuffer.gameHeaderData.playGuid = reader.ReadString();
				readBuffer.gameHeaderData.exParam = reader.ReadString();
				readBuffer.gameHeaderData.playTime = reader.ReadSingle();
				readBuffer.gameHeaderData.stageStepCount = reader.ReadUInt16();
				readBuffer.gameHeaderData.floorStepCount = reader.ReadUInt16();
				// exParam holds free-form JSON; an empty string skips parsing entirely and leaves
				// isClear untouched.
				if (readBuffer.gameHeaderData.exParam != string.Empty)
				{
					try
					{
						// Malformed JSON is only logged through Unity's Debug.Log and does not
						// abort the load; isClear then keeps whatever value it already had. The
						// fallback passed for a missing "clear" key is false.
						JObject exParam = JsonConvert.DeserializeObject<JObject>(readBuffer.gameHeaderData.exParam);
						readBuffer.gameHeaderData.isClear = exParam.GetOrDefault("clear", false);
					}
					catch (Exception e)
					{
						Debug.Log(e);
					}
				}

				// StageHeaderRecord

				if (reader.ReadString() != "stage")
				{
					// Tags are compared with ordinal string equality. A mismatch means the stream
					// is misaligned or not in this layout, so reading on would only fill fields
					// with unrelated bytes; the method stops here.
					DebugPrint("v8 read中 header not found stage");
					return false; //中断
				}
				readBuffer.stageHeaderData.exParam = reader.ReadString();
				readBuffer.stageHeaderData.stageSeed = reader.ReadInt32();
				readBuffer.stageHeaderData.randomCounter = reader.ReadInt32();
				readBuffer.stageHeaderData.dungeonId = reader.ReadInt32();
				readBuffer.stageHeaderData.stageId = reader.ReadInt32();
				readBuffer.stageHeaderData.nextStageId = reader.ReadInt32();
				readBuffer.stageHeaderData.isTeleportReadyFlag = reader.ReadBoolean();
				// These five counts are single bytes, so each dependent record list holds at most
				// 255 entries. They drive the loops for delay events, trigger events, bag, enemies
				// and items later on, in that order.
				readBuffer.stageHeaderData.delayEventCount = reader.ReadByte();
				readBuffer.stageHeaderData.triggerEventCount = reader.ReadByte();
				readBuffer.stageHeaderData.playerBagCount = reader.ReadByte();
				readBuffer.stageHeaderData.enemyCount = reader.ReadByte();
				readBuffer.stageHeaderData.itemCount = reader.ReadByte();

				// FloorRecord
				if (reader.ReadString() != "floor")
				{
					DebugPrint("v8 read中 header not found floor");
					return false; //中断
				}
				// x, y and chk_bit are scratch variables shared across sections; mapdata1,
				// mapdata2 and mapdata3 reuse them after the grid loops finish.
				int x, y;
				int chk_bit;
				// Cells are stored row by row, with y as the outer loop and x as the inner one, so
				// cell (1,0) follows (0,0). mapdata1 relies on the same order.
				for (y = 0; y < MAP.CONST.MAX_HEIGHT; y++)
				{
					for (x = 0; x < MAP.CONST.MAX_WIDTH; x++)
					{
                        // Each cell record is two strings, four UInt16 map chip ids, then a run of
                        // single bytes; only the string lengths make its width vary.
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
                        // These two fields are not part of the v8 cell record, so they are set to
                        // 0 without consuming any bytes.
                        readBuffer.floorData[x, y].isObstacles = 0;
                        readBuffer.floorData[x, y].isSlantProtection = 0;
                        readBuffer.floorData[x, y].isBit1 = reader.ReadByte();
                        readBuffer.floorData[x, y].isBit2 = reader.ReadByte();
                        // One byte after isBit2 is read and dropped; removing this read would
                        // shift every following cell.
                        reader.ReadByte();

                        // Each flag below is one masked bit of isBit1 or isBit2, normalised to 0
                        // or 1, while the raw bytes stay in isBit1 and isBit2. For isBit1 = 0xC1
                        // this gives isDoorBit 1, isWalkBit 1, isTeleportBit 0, isHazeBit 1,
                        // isFogBit 0 and isMistBit 0.
                        chk_bit = readBuffer.floorData[x, y].isBit1;
                        chk_bit &= 0x80;
                        readBuffer.floorData[x, y].isDoorBit = (byte)(chk_bit == 0 ? 0 : 1);
                        chk_bit = readBuffer.floorData[x, y].isBit1;
                        chk_bit &= 0x40;
                        readBuffer.floorData[x, y].isWalkBit = (byte)(chk_bit == 0 ? 0 : 1);
                        chk_bit = readBuffer.floorData[x, y].isBit1;
                        chk_bit &= 0x20;
                        readBuffer.floorData[x, y].isTeleportBit = (byte)(chk_bit == 0 ? 0 : 1);
                        chk_bit = readBuffer.floorData[x, y].isBit1;
                        chk_bit &= 0x01;
                        readBuffer.floorData[x, y].isHazeBit = (byte)(chk_bit == 0 ? 0 : 1);
                        chk_bit = readBuffer.floorData[x, y].isBit1;
                        chk_bit &= 0x02;
                        readBuffer.floorData[x, y].isFogBit = (byte)(chk_bit == 0 ? 0 : 1);
                        chk_bit = readBuffer.floorData[x, y].isBit1;
                        chk_bit &= 0x04;
                        readBuffer.floorData[x, y].isMistBit = (byte)(chk_bit == 0 ? 0 : 1);
                        // From isBit2 only bits 0x02 through 0x80 become named flags; bit 0x01 is
                        // not unpacked here.
                        chk_bit = readBuffer.floorData[x, y].isBit2;
                        chk_bit &= 0x02;
                        readBuffer.floorData[x, y].isMonsterHouseBit = (byte)(chk_bit == 0 ? 0 : 1);
                        chk_bit = readBuffer.floorData[x, y].isBit2;
                        chk_bit &= 0x04;
                        readBuffer.floorData[x, y].isViewTrapBit = (byte)(chk_bit == 0 ? 0 : 1);
                        chk_bit = readBuffer.floorData[x, y].isBit2;
                        chk_bit &= 0x08;
                        readBuffer.floorData[x, y].isBossHouseBit = (byte)(chk_bit == 0 ? 0 : 1);
                        chk_bit = readBuffer.floorData[x, y].isBit2;
                        chk_bit &= 0x10;
                        readBuffer.floorData[x, y].isWalkmapBit = (byte)(chk_bit == 0 ? 0 : 1);
                        chk_bit = readBuffer.floorData[x, y].isBit2;
                        chk_bit &= 0x20;
                        readBuffer.floorData[x, y].isViewmapBit = (byte)(chk_bit == 0 ? 0 : 1);
                        chk_bit = readBuffer.floorData[x, y].isBit2;
                        chk_bit &= 0x40;
                        readBuffer.floorData[x, y].isMinimapBit = (byte)(chk_bit == 0 ? 0 : 1);
                        chk_bit = readBuffer.floorData[x, y].isBit2;
                        chk_bit &= 0x80;
                        readBuffer.floorData[x, y].isPlusTurnBit = (byte)(chk_bit == 0 ? 0 : 1);
                    }
                }

				// DelayEventRecord[]

				if (reader.ReadString() != "delayEvent")
				{
					DebugPrint("v8 read中 header not found delayEvent");
					return false; //中断
				}
				int i;
				// Exactly delayEventCount records are read. A count of 0 reads none, but the tag
				// above is still required.
				for (i = 0; i < readBuffer.stageHeaderData.delayEventCount; i++)
				{
                    LOADSAVE.DelayEvent task = new LOADSAVE.DelayEvent();
                    task.function = reader.ReadString();
                    task.param = reader.ReadString();
                    task.delayTime = reader.ReadSingle();
                    task.deleteFlag = reader.ReadBoolean();
                    task.position_x = reader.ReadByte();
                    task.position_y = reader.ReadByte();

                    // Records are appended with Add; this method does not clear the list first.
                    readBuffer.delayEventList.Add(task);
                }

                // TriggerEventRecord[]

                if (reader.ReadString() != "triggerEvent")
                {
                    DebugPrint("v8 read中 header not found triggerEvent");
                    return false; //中断
                }
                int j;
                // triggerEventCount from the stage header sets the record count; each record is
                // three strings followed by four single bytes.
                for (j = 0; j < readBuffer.stageHeaderData.triggerEventCount; j++)
                {
                    LOADSAVE.TriggerEvent task = new LOADSAVE.TriggerEvent();
                    task.targetId = reader.ReadString();
                    task.command = reader.ReadString();
                    task.goalCommand = reader.ReadString();
                    task.position_x = reader.ReadByte();
                    task.position_y = reader.ReadByte();
                    task.triggerType = reader.ReadByte();
                    task.isActiveBit = reader.ReadByte();

                    readBuffer.triggerEventList.Add(task);
                }

                // PlayerRecord

                if (reader.ReadString() != "player")
				{
					DebugPrint("v8 read中 header not found player");
					return false; //中断
				}
				// Reset runs before any player field is read, so any player field not assigned
				// below keeps whatever Reset leaves in it.
				readBuffer.playerData.Reset();
				readBuffer.playerData.exParam = reader.ReadString();
				readBuffer.playerData.recoveryPoint = reader.ReadSingle();
				readBuffer.playerData.stepRate = reader.ReadSingle();
				readBuffer.playerData.burstRate = reader.ReadSingle();
				readBuffer.playerData.goldRate = reader.ReadSingle();
				readBuffer.playerData.expRate = reader.ReadSingle();
				// experience and visitRoomBit are 32-bit unsigned. Most stats that follow are
				// unsigned 16-bit, while agilityCounter and agility are signed 16-bit.
				readBuffer.playerData.experience = reader.ReadUInt32();
				readBuffer.playerData.visitRoomBit = reader.ReadUInt32();
				readBuffer.playerData.gold = reader.ReadUInt16();
				readBuffer.playerData.fang = reader.ReadUInt16();
				readBuffer.playerData.hitPoint= reader.ReadUInt16();
				readBuffer.playerData.maxHitPoint = reader.ReadUInt16();
				readBuffer.playerData.tacticalPoint = reader.ReadUInt16();
				readBuffer.playerData.attack = reader.ReadUInt16();
				readBuffer.playerData.defense= reader.ReadUInt16();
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
				readBuffer.playerData.agilityCounter = reader.ReadInt16();
				readBuffer.playerData.agility = reader.ReadInt16();
                readBuffer.playerData.name = reader.ReadString();
				readBuffer.playerData.getFangs= reader.ReadString();
				readBuffer.playerData.position_x = reader.ReadByte();
				readBuffer.playerData.position_y= reader.ReadByte();
				readBuffer.playerData.direction= reader.ReadByte();
				readBuffer.playerData.attackPercent = reader.ReadByte();
				readBuffer.playerData.defensePercent= reader.ReadByte();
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
				// keepBraveRateCount is not in the v8 player record, so it is set to 0 without
				// reading a byte. The brave flags, braveChainCount and the count fields below are
				// handled the same way.
				readBuffer.playerData.keepBraveRateCount = 0;
				readBuffer.playerData.strength = reader.ReadByte();
				readBuffer.playerData.maxStrength = reader.ReadByte();
				readBuffer.playerData.additionalHunger = reader.ReadByte();
				readBuffer.playerData.hungerCounter = reader.ReadByte();
				// ReadBoolean consumes one byte each.
				readBuffer.playerData.nextAttackMustHit = reader.ReadBoolean();
				readBuffer.playerData.nextAttackMustCritical = reader.ReadBoolean();
				readBuffer.playerData.braveChainInTurn = false;
				readBuffer.playerData.braveSkillInTurn = false;
				readBuffer.playerData.braveSkillsInTurnBit0 = 0;
				readBuffer.playerData.braveSkillsInTurnBit1 = 0;
				readBuffer.playerData.braveSkillsInTurnBit2 = 0;
				readBuffer.playerData.killCountInTurn = reader.ReadInt32();
				readBuffer.playerData.killChainCount = reader.ReadInt32();
				readBuffer.playerData.overkillCount = reader.ReadInt32();
				readBuffer.playerData.killType = reader.ReadInt32();
				readBuffer.playerData.killTypeParam = reader.ReadInt32();
				readBuffer.playerData.braveChainCount = 0;
				readBuffer.playerData.isBit1 = reader.ReadByte();
				readBuffer.playerData.isBit2 = reader.ReadByte();
				readBuffer.playerData.countKilledEnemy = 0;
				readBuffer.playerData.countSwingStaff = 0;
				readBuffer.playerData.countShotArrow = 0;
				readBuffer.playerData.countReadScrool = 0;
				readBuffer.playerData.countDrinkPotion = 0;
				readBuffer.playerData.countUseSkill = 0;
				readBuffer.playerData.countBootedTrap = 0;
				readBuffer.playerData.countMaxCombo = 0;
				readBuffer.playerData.countMaxHitPoint = 0;
				readBuffer.playerData.count9 = 0;
				// There are a fixed three fang slots, each read as a string, four Int32 values and
				// a bool. The arrays need at least three elements, or the assignment throws and
				// the load ends with false.
				for (i = 0; i < 3; i++)
				{
					readBuffer.playerData.fangSkillparam[i] = reader.ReadString();
					readBuffer.playerData.fangId[i] = reader.ReadInt32();
					readBuffer.playerData.fangBurstCost[i] = reader.ReadInt32();
					readBuffer.playerData.fangBurstPoint[i] = reader.ReadInt32();
					readBuffer.playerData.fangSkillCooldown[i] = reader.ReadInt32();
					readBuffer.playerData.fangBursted[i] = reader.ReadBoolean();
				}
				// Eight element entries are interleaved: attack then defense for index 0, then
				// index 1, and so on, all signed 16-bit.
				for (i = 0; i < 8; i++)
				{
					readBuffer.playerData.elementAttack[i] = reader.ReadInt16();
					readBuffer.playerData.elementDefense[i] = reader.ReadInt16();
				}

				// Only bit 0x01 of isBit1 and bits 0x01 to 0x08 of isBit2 are unpacked. For
				// example, isBit2 = 0x05 gives isNightEyeBit 1, isCompulsionTurnRecoveryBit 0,
				// isUsedItemBit 1 and isUsedSkillBit 0.
				chk_bit = readBuffer.playerData.isBit1;
				chk_bit &= 0x01;
				readBuffer.playerData.isActiveTurnBit = (byte)(chk_bit == 0 ? 0 : 1);
				chk_bit = readBuffer.playerData.isBit2;
				chk_bit &= 0x01;
				readBuffer.playerData.isNightEyeBit = (byte)(chk_bit == 0 ? 0 : 1);
				chk_bit = readBuffer.playerData.isBit2;
				chk_bit &= 0x02;
				readBuffer.playerData.isCompulsionTurnRecoveryBit = (byte)(chk_bit == 0 ? 0 : 1);
				chk_bit = readBuffer.playerData.isBit2;
				chk_bit &= 0x04;
				readBuffer.playerData.isUsedItemBit = (byte)(chk_bit == 0 ? 0 : 1);
				chk_bit = readBuffer.playerData.isBit2;
				chk_bit &= 0x08;
				readBuffer.playerData.isUsedSkillBit = (byte)(chk_bit == 0 ? 0 : 1);

				// PlayerBagRecord[]
				if (reader.ReadString() != "playerBag")
				{
					DebugPrint("v8 read中 header not found playerBag");
					return false; //中断
				}
				// playerBagCount sets the number of bag records. Here stackCount is one byte read
				// late in the record, unlike ItemRecord, where it is 16-bit and read right after
				// excelId.
				for (i = 0;i< readBuffer.stageHeaderData.playerBagCount; i++)
				{
					LOADSAVE.PlayerBag task = new LOADSAVE.PlayerBag();
					task.exParam = reader.ReadString();
					task.sortValue = reader.ReadInt64();
					task.excelId = reader.ReadUInt16();
					task.itemNo = reader.ReadByte();
					task.durability = reader.ReadByte();
					task.attackAdjust = reader.ReadByte();
					task.defenseAdjust = reader.ReadByte();
					task.attackPercent = reader.ReadByte();
					task.defensePercent = reader.ReadByte();
					task.stackCount = reader.ReadByte();
					// isBit packs six flags in bits 0x01 to 0x20. For isBit = 0x0A, isEquipmentBit
					// (0x02) and isCurseBit (0x08) are 1 and the other four are 0.
					task.isBit = reader.ReadByte();
					chk_bit = task.isBit;
					chk_bit &= 0x01;
					task.isGetNotificationBit = (byte)(chk_bit == 0 ? 0 : 1);
					chk_bit = task.isBit;
					chk_bit &= 0x02;
					task.isEquipmentBit = (byte)(chk_bit == 0 ? 0 : 1);
					chk_bit = task.isBit;
					chk_bit &= 0x04;
					task.isJudgeBit = (byte)(chk_bit == 0 ? 0 : 1);
					chk_bit = task.isBit;
					chk_bit &= 0x08;
					task.isCurseBit = (byte)(chk_bit == 0 ? 0 : 1);
					chk_bit = task.isBit;
					chk_bit &= 0x10;
					task.isCoatingBit = (byte)(chk_bit == 0 ? 0 : 1);
					chk_bit = task.isBit;
					chk_bit &= 0x20;
					task.isPickupedBit = (byte)(chk_bit == 0 ? 0 : 1);

					readBuffer.playerBagList.Add(task);
				}

				// EnemyRecord[]

				if (reader.ReadString() != "enemy")
				{
					DebugPrint("v8 read中 header not found enemy");
					return false; //中断
				}
				// enemyCount fixes the record count. Each record opens with two strings, five
				// floats and six Int32 values, then 16-bit stats and a long run of single-byte
				// counters that must stay in exactly this order.
				for (i = 0; i < readBuffer.stageHeaderData.enemyCount; i++)
				{
					LOADSAVE.Enemy task = new LOADSAVE.Enemy();
					task.exParam = reader.ReadString();
					task.driverParam = reader.ReadString();
					task.powerUpValue = reader.ReadSingle();
					task.param1Float = reader.ReadSingle();
					task.param2Float= reader.ReadSingle();
					task.param3Float= reader.ReadSingle();
					task.param4Float = reader.ReadSingle();
					task.param1Int = reader.ReadInt32();
					task.param2Int = reader.ReadInt32();
					task.param3Int = reader.ReadInt32();
					task.param4Int = reader.ReadInt32();
					task.excelId = reader.ReadInt32();
					task.mimeticExcelId = reader.ReadInt32();
					task.hitPoint = reader.ReadUInt16();
					task.maxHitPoint = reader.ReadUInt16();
					task.tacticalPoint = reader.ReadUInt16();
					task.attack = reader.ReadUInt16();
					task.defense = reader.ReadUInt16();
					task.haveExperience = reader.ReadUInt16();
					task.haveGold = reader.ReadUInt16();
					task.haveFangNo = reader.ReadUInt16();
					task.haveFangLevel = reader.ReadUInt16();
					task.haveFangPlusHp = reader.ReadUInt16();
					task.haveFangPlusAttack = reader.ReadUInt16();
					task.haveFangPlusDefense = reader.ReadUInt16();
					task.agilityCounter = reader.ReadInt16();
					task.agility = reader.ReadInt16();
					task.enemyNo = reader.ReadByte();
					task.position_x = reader.ReadByte();
					task.position_y = reader.ReadByte();
					task.targetPosition_x = reader.ReadByte();
					task.targetPosition_y = reader.ReadByte();
					task.direction = reader.ReadByte();
					task.level = reader.ReadByte();
					task.moveWaitCounter = reader.ReadByte();
					task.sleepRateCount = reader.ReadByte();
					task.deepSleepRateCount = reader.ReadByte();
					task.dormantRateCount = reader.ReadByte();
					task.bindRateCount = reader.ReadByte();
					task.stunRateCount = reader.ReadByte();
					task.poisonRateCount = reader.ReadByte();
					task.paralysisRateCount = reader.ReadByte();
					task.blindRateCount = reader.ReadByte();
					task.hallucinatoryRateCount = reader.ReadByte();
					task.confuseRateCount = reader.ReadByte();
					task.petrificationRateCount = reader.ReadByte();
					task.weakenedRateCount = reader.ReadByte();
					task.powerUpRateCount = reader.ReadByte();
					task.powerDownRateCount = reader.ReadByte();
					task.berserkRateCount = reader.ReadByte();
					task.protectRateCount = reader.ReadByte();
					task.silenceRateCount = reader.ReadByte();
					task.shellRateCount = reader.ReadByte();
					task.sneakRateCount = reader.ReadByte();
					task.invisibleRateCount = reader.ReadByte();
					task.regenRateCount = reader.ReadByte();
					task.hasteRateCount = reader.ReadByte();
					task.slowRateCount = reader.ReadByte();
					task.invincibleRateCount = reader.ReadByte();
					task.sleepParalysisRateCount = reader.ReadByte();
					task.haveItemNo = reader.ReadByte();
					task.inRoomNo = reader.ReadByte();
					task.turnCounter = reader.ReadByte();
					task.elementType = reader.ReadByte();
					task.actionMode = reader.ReadByte();
					task.moveStopCounter = reader.ReadByte();
					// paramBit is kept raw; only bit 0x01 of isBit1 and bits 0x01 to 0x08 of
					// isBit2 become named flags.
					task.isBit1 = reader.ReadByte();
					task.isBit2 = reader.ReadByte();
					task.paramBit = reader.ReadByte();
					chk_bit = task.isBit1;
					chk_bit &= 0x01;
					task.isActiveTurnBit = (byte)(chk_bit == 0 ? 0 : 1);
					chk_bit = task.isBit2;
					chk_bit &= 0x01;
					task.isViewPlayerBit = (byte)(chk_bit == 0 ? 0 : 1);
					chk_bit = task.isBit2;
					chk_bit &= 0x02;
					task.isAttackedPlayerBit = (byte)(chk_bit == 0 ? 0 : 1);
					chk_bit = task.isBit2;
					chk_bit &= 0x04;
					task.isMinimapBit = (byte)(chk_bit == 0 ? 0 : 1);
					chk_bit = task.isBit2;
					chk_bit &= 0x08;
					task.isEscapePlayerBit = (byte)(chk_bit == 0 ? 0 : 1);
					// isDangerEscapeBit has no bit in the v8 enemy record and is forced to 0.
					task.isDangerEscapeBit = 0;

					readBuffer.enemyList.Add(task);
				}

				// ItemRecord[]

				if (reader.ReadString() != "item")
				{
					DebugPrint("v8 read中 header not found item");
					return false; //中断
				}
				// itemCount from the stage header sets the record count. The field order differs
				// from the bag record: excelId and a 16-bit stackCount come right after exParam,
				// and there is no sortValue.
				for (i = 0; i < readBuffer.stageHeaderData.itemCount; i++)
				{
					LOADSAVE.Item task = new LOADSAVE.Item();
					task.exParam = reader.ReadString();
					task.excelId = reader.ReadUInt16();
					task.stackCount = reader.ReadUInt16();
					task.itemNo = reader.ReadByte();
					task.durability = reader.ReadByte();
					task.attackAdjust = reader.ReadByte();
					task.defenseAdjust = reader.ReadByte();
					task.attackPercent = reader.ReadByte();
					task.defensePercent = reader.ReadByte();
					// Flags use bits 0x01 to 0x20 plus 0x80, and bit 0x40 is not unpacked.
					// isFloorBit takes bit 0x02, which the bag record uses for isEquipmentBit. For
					// isBit = 0x81, isGetNotificationBit and isShowBit are 1.
					task.isBit = reader.ReadByte();
					chk_bit = task.isBit;
					chk_bit &= 0x01;
					task.isGetNotificationBit = (byte)(chk_bit == 0 ? 0 : 1);
					chk_bit = task.isBit;
					chk_bit &= 0x02;
					task.isFloorBit = (byte)(chk_bit == 0 ? 0 : 1);
					chk_bit = task.isBit;
					chk_bit &= 0x04;
					task.isJudgeBit = (byte)(chk_bit == 0 ? 0 : 1);
					chk_bit = task.isBit;
					chk_bit &= 0x08;
					task.isCurseBit = (byte)(chk_bit == 0 ? 0 : 1);
					chk_bit = task.isBit;
					chk_bit &= 0x10;
					task.isCoatingBit = (byte)(chk_bit == 0 ? 0 : 1);
					chk_bit = task.isBit;
					chk_bit &= 0x20;
					task.isPickupedBit = (byte)(chk_bit == 0 ? 0 : 1);
					chk_bit = task.isBit;
					chk_bit &= 0x80;
					task.isShowBit = (byte)(chk_bit == 0 ? 0 : 1);

					readBuffer.itemList.Add(task);
				}

				// SpawnTeleportMapData
				if (reader.ReadString() != "mapdata1")
				{
					DebugPrint("v8 read中 header not found mapdata1");
					return false; //中断
				}
				// One byte per cell, in the same row-by-row order as the floor grid. Bit 0x10
				// marks a start point, bit 0x20 a teleport point, and the low four bits a goal
				// value from 1 to 15, where 0 means none. A byte of 0x23 adds the cell to
				// teleportPointList and to goalPointList with value 3; 0x10 adds only a start
				// point. One cell can land in all three lists.
				for (y = 0; y < MAP.CONST.MAX_HEIGHT; y++)
				{
					for (x = 0; x < MAP.CONST.MAX_WIDTH; x++)
					{
						chk_bit = reader.ReadByte();
						if ((chk_bit & 0b00010000) != 0)
						{
							readBuffer.startPointList.Add(new POINT(x, y));
						}
						if ((chk_bit & 0b00100000) != 0)
						{
							readBuffer.teleportPointList.Add(new POINT(x, y));
						}
						// Masking after the two flag tests keeps only the goal nibble, so bits
						// 0x40 and 0x80 are ignored.
						chk_bit &= 0b00001111;
						if (chk_bit != 0)
						{
							readBuffer.goalPointList.Add(new POINTINT(x, y, (byte)chk_bit));
						} 
					}
				}

				// RoomDataMapData
				if (reader.ReadString() != "mapdata2")
				{
					DebugPrint("v8 read中 header not found mapdata2");
					return false; //中断
				}
				// Rooms are numbered from 1 up to maxRoomNo inclusive: a value of 0 reads no room
				// records, and 3 reads rooms 1, 2 and 3.
				readBuffer.maxRoomNo = reader.ReadUInt16();
				int roomNo;
				MAP.ROOM.DATA roomData;
				int cnt;
				POINT pos;
				// Each room is an event string, a UInt16 count of UInt16 (x, y) positions, then a
				// UInt16 count of UInt16 (x, y) pairs passed to maskPattern.Add.
				for (roomNo = 1; roomNo <= readBuffer.maxRoomNo; roomNo++)
				{
					roomData = new MAP.ROOM.DATA();
					roomData.eventCommand = reader.ReadString();
					cnt = reader.ReadUInt16();
					while (cnt > 0)
					{
						pos = new POINT();
						pos.x = reader.ReadUInt16();
						pos.y = reader.ReadUInt16();
						roomData.position.Add(pos);
						cnt--;
					}
					cnt = reader.ReadUInt16();
					while (cnt > 0)
					{
						// x and y are reused from the grid loops, which have finished by this
						// point.
						x = reader.ReadUInt16();
						y = reader.ReadUInt16();
						roomData.maskPattern.Add(x, y);
						cnt--;
					}
					// Dictionary.Add throws if roomNo is already a key, such as when roomDict
					// still holds rooms from an earlier load. The outer catch turns that into a
					// false result.
					readBuffer.roomDict.Add(roomNo, roomData);
				}

				// EnemyTypeMapData
				if (reader.ReadString() != "mapdata3")
				{
					DebugPrint("v8 read中 header not found mapdata3");
					return false; //中断
				}
				// The entry count is a single byte, so there are at most 255 entries. x is reused
				// as the loop counter and i as the UInt16 dictionary key.
				for (cnt = reader.ReadByte(), x = 0; x < cnt; x++)
				{
					i = reader.ReadUInt16();
					// len is the number of points for this key, and the list capacity is preset to
					// it. Each point is an x byte, a y byte and an Int32 value.
					int len = reader.ReadUInt16();
					var list = new List<POINTINT>(len);
					while (len > 0)
					{
						POINTINT tpos = new POINTINT();
						tpos.x = reader.ReadByte();
						tpos.y = reader.ReadByte();
						tpos.Value = reader.ReadInt32();
						list.Add(tpos);
						len--;
					}
					// A repeated key makes Add throw, which ends the load with false.
					readBuffer.enemyTypeDict.Add(i, list);
				}
				// Reaching here means every tag matched and every count was honoured. Bytes left
				// in the stream after mapdata3 are not checked.
				return true;
			}
			catch (Exception e)
			{
				// Reader exceptions, such as EndOfStreamException on a truncated stream, and
				// exceptions from the collection Adds end up here. The error is logged and control
				// falls through to return false.
				DebugPrint("v8 read中 error:" + e);
			}
			return false;
		}
    }
}
