/*
 * Restores one saved play session from a version 6 binary stream into the shared readBuffer, one
 * section at a time, in the exact byte order of that layout. LoadBufferVersion6 reads a game
 * header and then a stage header. The stage header's byte counts set how many records the later
 * event, bag, enemy and item loops read. Every section after the game header starts with a marker
 * string that must match, so a misaligned stream is caught at the next marker and the method
 * returns false. Packed flag bytes are split into one-byte 0/1 fields as they are read, and fields
 * that have no bytes in this layout get fixed defaults.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using RogueLib.MAP;
using ROOM = RogueLib.MAP.ROOM;
using RogueLib.LOADSAVE;

namespace RogueLib
{
	public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager>
	{
        /// <summary>
        /// Returns true only when every section through mapdata3 has been read, and false on a
        /// wrong marker or any exception. The reader must be positioned at the start of the game
        /// header. The readBuffer lists are only added to here, so any entries they hold before the
        /// call are kept and the new ones follow them.
        /// </summary>
        private bool LoadBufferVersion6(BinaryReader reader)
        {
            // Every read below is inside this try. An EndOfStreamException from a short stream, or
            // any other exception from a bad length or index, ends in the catch and gives false
            // rather than reaching the caller.
            try
            {
                // ゲームデータ
                readBuffer.gameHeaderData.isStartBit = reader.ReadByte();
                // isStartBit is kept as a raw byte and not split into flags. BinaryReader always
                // reads multi-byte numbers little-endian, so ReadInt32 consumes exactly four bytes
                // here.
                readBuffer.gameHeaderData.gameSeed = reader.ReadInt32();
                // ReadString reads a length-prefixed string, so each string consumes its encoded
                // length plus its bytes. A wrong width on any earlier field shifts every later
                // read.
                readBuffer.gameHeaderData.stageDropFangs = reader.ReadString();
                readBuffer.gameHeaderData.bgmAfterContinue = reader.ReadString();
                readBuffer.gameHeaderData.playGuid = reader.ReadString();

                readBuffer.gameHeaderData.exParam = reader.ReadString();

                // playTime is a four-byte float. The two step counts are UInt16, so they range
                // from 0 to 65535.
                readBuffer.gameHeaderData.playTime = reader.ReadSingle();
                readBuffer.gameHeaderData.stageStepCount = reader.ReadUInt16();
                readBuffer.gameHeaderData.floorStepCount = reader.ReadUInt16();

                
                // This is the first marker check. Markers are the only sync points in the stream:
                // if the writer added, removed or resized a header field, this string would not
                // read as "stage" and loading stops here.
                if(reader.ReadString() != "stage")
                {
                    // Each marker failure logs the section that was expected and returns false
                    // without throwing.
                    DebugPrint("v6 read中 header not found stage");
                    return false;
                }

                // ダンジョンデータ
                readBuffer.stageHeaderData.exParam = reader.ReadString();

                // Five four-byte signed values follow in a fixed order, then one ReadBoolean,
                // which consumes one byte and gives true for any nonzero value.
                readBuffer.stageHeaderData.stageSeed = reader.ReadInt32();
                readBuffer.stageHeaderData.randomCounter = reader.ReadInt32();
                readBuffer.stageHeaderData.dungeonId = reader.ReadInt32();
                readBuffer.stageHeaderData.stageId = reader.ReadInt32();
                readBuffer.stageHeaderData.nextStageId = reader.ReadInt32();
                readBuffer.stageHeaderData.isTeleportReadyFlag = reader.ReadBoolean();

                // These five counts are single bytes, so each list filled below holds at most 255
                // entries. They are read now and used only later to set the delayEvent,
                // triggerEvent, playerBag, enemy and item loop lengths, so they must equal the
                // number of records the writer stored.
                readBuffer.stageHeaderData.delayEventCount = reader.ReadByte();
                readBuffer.stageHeaderData.triggerEventCount = reader.ReadByte();
                readBuffer.stageHeaderData.playerBagCount = reader.ReadByte();
                readBuffer.stageHeaderData.enemyCount = reader.ReadByte();
                readBuffer.stageHeaderData.itemCount = reader.ReadByte();

                // The floor section is the largest block. A wrong marker here usually means a
                // field in the stage header above was resized.
                if (reader.ReadString() != "floor")
                {
                    DebugPrint("v6 read中 header not found floor");
                    return false;
                }

                // i, j and k are reused throughout the method: i and j as loop counters, k as a
                // scratch int for bit masking and later as a map byte.
                int i, j, k;
                // Cells are stored row by row: the outer loop walks y over MAX_HEIGHT and the
                // inner loop walks x over MAX_WIDTH, while floorData is indexed [x, y]. So the
                // cell at x=3, y=0 is read fourth, before any cell of row 1.
                for (i = 0; i < MAP.CONST.MAX_HEIGHT; ++i)
                {
                    for (j = 0; j < MAP.CONST.MAX_WIDTH; ++j)
                    {
                        // Each cell record is two strings, four UInt16 map chip ids, twelve single
                        // bytes and two flag bytes. Its length varies with the two string lengths.
                        readBuffer.floorData[j, i].eventCommand = reader.ReadString();
                        readBuffer.floorData[j, i].goalCommand = reader.ReadString();
                        readBuffer.floorData[j, i].baseMapChipId = reader.ReadUInt16();
                        readBuffer.floorData[j, i].backMapChipId = reader.ReadUInt16();
                        readBuffer.floorData[j, i].backFrontMapChipId = reader.ReadUInt16();
                        readBuffer.floorData[j, i].frontMapChipId = reader.ReadUInt16();
                        readBuffer.floorData[j, i].roomNo = reader.ReadByte();
                        readBuffer.floorData[j, i].enemyNo = reader.ReadByte();
                        readBuffer.floorData[j, i].itemNo = reader.ReadByte();
                        readBuffer.floorData[j, i].trapExcelId = reader.ReadByte();
                        readBuffer.floorData[j, i].floorBit = reader.ReadByte();
                        readBuffer.floorData[j, i].elementPositiveBit = reader.ReadByte();
                        readBuffer.floorData[j, i].elementNegativeBit = reader.ReadByte();
                        readBuffer.floorData[j, i].walkMoveBit = reader.ReadByte();
                        readBuffer.floorData[j, i].flyMoveBit = reader.ReadByte();
                        readBuffer.floorData[j, i].directAttackBit = reader.ReadByte();
                        readBuffer.floorData[j, i].rangeAttackBit = reader.ReadByte();
                        readBuffer.floorData[j, i].enemyDirection = reader.ReadByte();
                        // isObstacles and isSlantProtection are set to 0 without reading anything,
                        // so the next byte read is isBit1.
                        readBuffer.floorData[j, i].isObstacles = 0;
                        readBuffer.floorData[j, i].isSlantProtection = 0;
                        readBuffer.floorData[j, i].isBit1 = reader.ReadByte();
                        readBuffer.floorData[j, i].isBit2 = reader.ReadByte();

                        // isBit1の分解
                        k = readBuffer.floorData[j, i].isBit1;
                        // Each flag masks one bit of isBit1 and maps any nonzero result to 1. For
                        // isBit1 = 193 (128+64+1), isDoorBit = 1, isWalkBit = 1, isTeleportBit =
                        // 0, isHazeBit = 1, isFogBit = 0 and isMistBit = 0. Bits 8 and 16 are not
                        // split out and remain only in isBit1.
                        k = k & 128;
                        readBuffer.floorData[j, i].isDoorBit = (byte)((k == 0) ? 0 : 1);
                        k = readBuffer.floorData[j, i].isBit1;
                        k = k & 64;
                        readBuffer.floorData[j, i].isWalkBit = (byte)((k == 0) ? 0 : 1);
                        k = readBuffer.floorData[j, i].isBit1;
                        k = k & 32;
                        readBuffer.floorData[j, i].isTeleportBit = (byte)((k == 0) ? 0 : 1);
                        k = readBuffer.floorData[j, i].isBit1;
                        k = k & 1;
                        readBuffer.floorData[j, i].isHazeBit = (byte)((k == 0) ? 0 : 1);
                        k = readBuffer.floorData[j, i].isBit1;
                        k = k & 2;
                        readBuffer.floorData[j, i].isFogBit = (byte)((k == 0) ? 0 : 1);
                        k = readBuffer.floorData[j, i].isBit1;
                        k = k & 4;
                        readBuffer.floorData[j, i].isMistBit = (byte)((k == 0) ? 0 : 1);

                        // isBit2の分解
                        k = readBuffer.floorData[j, i].isBit2;
                        // From isBit2 the masks 2 through 128 give seven flags, and bit 1 remains
                        // only in isBit2. For isBit2 = 10 (8+2), isMonsterHouseBit and
                        // isBossHouseBit are 1 and the other five are 0.
                        k = k & 2;
                        readBuffer.floorData[j, i].isMonsterHouseBit = (byte)((k == 0) ? 0 : 1);
                        k = readBuffer.floorData[j, i].isBit2;
                        k = k & 4;
                        readBuffer.floorData[j, i].isViewTrapBit = (byte)((k == 0) ? 0 : 1);
                        k = readBuffer.floorData[j, i].isBit2;
                        k = k & 8;
                        readBuffer.floorData[j, i].isBossHouseBit = (byte)((k == 0) ? 0 : 1);
                        k = readBuffer.floorData[j, i].isBit2;
                        k = k & 16;
                        readBuffer.floorData[j, i].isWalkmapBit = (byte)((k == 0) ? 0 : 1);
                        k = readBuffer.floorData[j, i].isBit2;
                        k = k & 32;
                        readBuffer.floorData[j, i].isViewmapBit = (byte)((k == 0) ? 0 : 1);
                        k = readBuffer.floorData[j, i].isBit2;
                        k = k & 64;
                        readBuffer.floorData[j, i].isMinimapBit = (byte)((k == 0) ? 0 : 1);
                        k = readBuffer.floorData[j, i].isBit2;
                        k = k & 128;
                        readBuffer.floorData[j, i].isPlusTurnBit = (byte)((k == 0) ? 0 : 1);
                    }
                }
                
                // After the fixed-size floor grid, the stream must continue with the delayEvent
                // marker.
                if(reader.ReadString() != "delayEvent")
                {
                    DebugPrint("v6 read中 header not found delayEvent");
                    return false;
                }
                
                // Reads exactly delayEventCount records. With a count of 0 the loop is skipped,
                // and the next bytes must already be the triggerEvent marker.
                for (i = 0; i < readBuffer.stageHeaderData.delayEventCount; ++i)
                {
                    // Each record is two strings, a four-byte float, a one-byte bool and two
                    // one-byte coordinates, so positions range from 0 to 255. Records are appended
                    // to delayEventList in file order.
                    DelayEvent data = new DelayEvent();
                    data.function = reader.ReadString();
                    data.param = reader.ReadString();
                    data.delayTime = reader.ReadSingle();
                    data.deleteFlag = reader.ReadBoolean();
                    data.position_x = reader.ReadByte();
                    data.position_y = reader.ReadByte();
                    readBuffer.delayEventList.Add(data);
                }
                

                if (reader.ReadString() != "triggerEvent")
                {
                    DebugPrint("v6 read中 header not found triggerEvent");
                    return false;
                }

                // Reads exactly triggerEventCount records, which may be zero.
                for (i = 0; i < readBuffer.stageHeaderData.triggerEventCount; ++i)
                {
                    TriggerEvent data = new TriggerEvent();
                    data.targetId = reader.ReadString();
                    data.command = reader.ReadString();
                    data.goalCommand = reader.ReadString();

                    // Coordinates, trigger type and isActiveBit are one byte each. isActiveBit is
                    // kept packed and is not split into flags.
                    data.position_x = reader.ReadByte();
                    data.position_y = reader.ReadByte();
                    data.triggerType = reader.ReadByte();
                    data.isActiveBit = reader.ReadByte();
                    readBuffer.triggerEventList.Add(data);
                }
                

                // プレイヤーデータ
                if (reader.ReadString() != "player")
                {
                    DebugPrint("v6 read中 header not found player");
                    return false;
                }
                else
                {
                    // Reset runs only after the player marker matches and before any player field
                    // is read. Every field assigned below overwrites what Reset left, and any
                    // player field not assigned here keeps its reset value.
                    readBuffer.playerData.Reset();
                }

                readBuffer.playerData.exParam = reader.ReadString();
                // Five floats, then two UInt32 values, then a run of UInt16 stats. Gold, hit
                // points and the adjust values therefore range from 0 to 65535 and cannot be
                // negative in this layout.
                readBuffer.playerData.recoveryPoint = reader.ReadSingle();
                readBuffer.playerData.stepRate = reader.ReadSingle();
                readBuffer.playerData.burstRate = reader.ReadSingle();
                readBuffer.playerData.goldRate = reader.ReadSingle();
                readBuffer.playerData.expRate = reader.ReadSingle();
                readBuffer.playerData.experience = reader.ReadUInt32();
                readBuffer.playerData.visitRoomBit = reader.ReadUInt32();
                readBuffer.playerData.gold = reader.ReadUInt16();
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
                // agilityCounter and agility are the only signed 16-bit player values and are read
                // with ReadInt16.
                readBuffer.playerData.agilityCounter = reader.ReadInt16();
                readBuffer.playerData.agility = reader.ReadInt16();
                readBuffer.playerData.name = reader.ReadString();
                readBuffer.playerData.getFangs = reader.ReadString();
                // Position, direction and all the status counters that follow are single bytes.
                // Their order must match the writer exactly: swapping two of them would silently
                // exchange the counters instead of failing a marker check.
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
                // keepBraveRateCount is set to 0 without a read, between sleepParalysisRateCount
                // and strength, so the next byte goes to strength.
                readBuffer.playerData.keepBraveRateCount = 0;
                readBuffer.playerData.strength = reader.ReadByte();
                readBuffer.playerData.maxStrength = reader.ReadByte();
                readBuffer.playerData.additionalHunger = reader.ReadByte();
                readBuffer.playerData.hungerCounter = reader.ReadByte();
                // Each of these two bools consumes one byte.
                readBuffer.playerData.nextAttackMustHit = reader.ReadBoolean();
                readBuffer.playerData.nextAttackMustCritical = reader.ReadBoolean();
                // The brave-turn flags and skill bits are cleared without reading, so the read
                // after nextAttackMustCritical is killCountInTurn.
                readBuffer.playerData.braveChainInTurn = false;
                readBuffer.playerData.braveSkillInTurn = false;
                readBuffer.playerData.braveSkillsInTurnBit0 = 0;
                readBuffer.playerData.braveSkillsInTurnBit1 = 0;
                readBuffer.playerData.braveSkillsInTurnBit2 = 0;
                // Five four-byte signed kill values follow in this order.
                readBuffer.playerData.killCountInTurn = reader.ReadInt32();
                readBuffer.playerData.killChainCount = reader.ReadInt32();
                readBuffer.playerData.overkillCount = reader.ReadInt32();
                readBuffer.playerData.killType = reader.ReadInt32();
                readBuffer.playerData.killTypeParam = reader.ReadInt32();
                // braveChainCount is likewise cleared without a read.
                readBuffer.playerData.braveChainCount = 0;
                readBuffer.playerData.isBit1 = reader.ReadByte();
                readBuffer.playerData.isBit2 = reader.ReadByte();
                // The ten counters from countKilledEnemy to count9 are not read from the stream
                // and start at 0 after a version 6 load.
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


                // The three fang slots are read interleaved: all six fields of slot 0, then slot
                // 1, then slot 2. Each fang array must already hold at least three entries, or the
                // index error ends in the catch and the method returns false.
                for (i = 0; i < 3; ++i)
                {
                    readBuffer.playerData.fangSkillparam[i] = reader.ReadString();
                    readBuffer.playerData.fangId[i] = reader.ReadInt32();
                    readBuffer.playerData.fangBurstCost[i] = reader.ReadInt32();
                    readBuffer.playerData.fangBurstPoint[i] = reader.ReadInt32();
                    readBuffer.playerData.fangSkillCooldown[i] = reader.ReadInt32();
                    readBuffer.playerData.fangBursted[i] = reader.ReadBoolean();
                    
                }

                // Eight attack and defense pairs are read interleaved by index as signed 16-bit
                // values. Both arrays need at least eight entries.
                for (i = 0; i < 8; ++i)
                {
                    readBuffer.playerData.elementAttack[i] = reader.ReadInt16();
                    readBuffer.playerData.elementDefense[i] = reader.ReadInt16();
                }

                // playerDataのisBitの分解
                k = readBuffer.playerData.isBit1;
                // Only bit 1 of isBit1 is split out, into isActiveTurnBit. The rest of that byte
                // stays packed.
                k = k & 1;
                readBuffer.playerData.isActiveTurnBit = (byte)((k == 0) ? 0 : 1);

                // From isBit2, masks 1 to 8 give four flags. For isBit2 = 5 (4+1), isNightEyeBit =
                // 1, isCompulsionTurnRecoveryBit = 0, isUsedItemBit = 1 and isUsedSkillBit = 0.
                k = readBuffer.playerData.isBit2;
                k = k & 1;
                readBuffer.playerData.isNightEyeBit = (byte)((k == 0) ? 0 : 1);
                k = readBuffer.playerData.isBit2;
                k = k & 2;
                readBuffer.playerData.isCompulsionTurnRecoveryBit = (byte)((k == 0) ? 0 : 1);
                k = readBuffer.playerData.isBit2;
                k = k & 4;
                readBuffer.playerData.isUsedItemBit = (byte)((k == 0) ? 0 : 1);
                k = readBuffer.playerData.isBit2;
                k = k & 8;
                readBuffer.playerData.isUsedSkillBit = (byte)((k == 0) ? 0 : 1);

                // プレイヤーのもちものデータ
                if (reader.ReadString() != "playerBag")
                {
                    DebugPrint("v6 read中 header not found playerBag");
                    return false;
                }
                // A new PlayerBag is created for each entry and appended in file order. The list
                // is not sorted by sortValue here.
                for (i = 0; i < readBuffer.stageHeaderData.playerBagCount; ++i)
                {
                    PlayerBag playerBag = new PlayerBag();

                    playerBag.exParam = reader.ReadString();
                    // sortValue is the only eight-byte field in a bag record. stackCount is a
                    // single byte here, unlike Item.stackCount, which is read as UInt16.
                    playerBag.sortValue = reader.ReadInt64();
                    playerBag.excelId = reader.ReadUInt16();
                    playerBag.itemNo = reader.ReadByte();
                    playerBag.durability = reader.ReadByte();
                    playerBag.attackAdjust = reader.ReadByte();
                    playerBag.defenseAdjust = reader.ReadByte();
                    playerBag.attackPercent = reader.ReadByte();
                    playerBag.defensePercent = reader.ReadByte();
                    playerBag.stackCount = reader.ReadByte();
                    playerBag.isBit = reader.ReadByte();

                    // PlayerBagのisBitの分解
                    k = playerBag.isBit;
                    // Masks 1 through 32 give six flags, and bits 64 and 128 remain only in isBit.
                    // For isBit = 6 (4+2), isEquipmentBit and isJudgeBit are 1 and the other four
                    // are 0.
                    k = k & 1;
                    playerBag.isGetNotificationBit = (byte)((k == 0) ? 0 : 1);
                    k = playerBag.isBit;
                    k = k & 2;
                    playerBag.isEquipmentBit = (byte)((k == 0) ? 0 : 1);
                    k = playerBag.isBit;
                    k = k & 4;
                    playerBag.isJudgeBit = (byte)((k == 0) ? 0 : 1);
                    k = playerBag.isBit;
                    k = k & 8;
                    playerBag.isCurseBit = (byte)((k == 0) ? 0 : 1);
                    k = playerBag.isBit;
                    k = k & 16;
                    playerBag.isCoatingBit = (byte)((k == 0) ? 0 : 1);
                    k = playerBag.isBit;
                    k = k & 32;
                    playerBag.isPickupedBit = (byte)((k == 0) ? 0 : 1);

                    readBuffer.playerBagList.Add(playerBag);
                }

                // エネミーデータ
                if (reader.ReadString() != "enemy")
                {
                    DebugPrint("v6 read中 header not found enemy");
                    return false;
                }
                // Reads exactly enemyCount records, which may be zero.
                for (i = 0; i < readBuffer.stageHeaderData.enemyCount; ++i)
                {
                    Enemy enemy = new Enemy();

                    // Each enemy record is one string, five floats, six Int32 values, twelve
                    // UInt16 values and two Int16 values, followed by a run of single bytes ending
                    // with isBit1, isBit2 and paramBit.
                    enemy.exParam = reader.ReadString();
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
                    // The enemy status counters follow the player's order but leave out the four
                    // eye counters, going straight from slowRateCount to invincibleRateCount.
                    // Reading code copied from the player block would misalign here.
                    enemy.sleepRateCount = reader.ReadByte();
                    enemy.deepSleepRateCount = reader.ReadByte();
                    enemy.dormantRateCount = reader.ReadByte();
                    enemy.bindRateCount = reader.ReadByte();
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
                    // paramBit is kept packed and is not split into flags.
                    enemy.paramBit = reader.ReadByte();

                    // Enemyのbit部分の分解
                    k = enemy.isBit1;
                    // isBit1 gives only isActiveTurnBit, and isBit2 gives four flags from masks 1
                    // to 8. For isBit2 = 9 (8+1), isViewPlayerBit and isEscapePlayerBit are 1 and
                    // the other two are 0.
                    k = k & 1;
                    enemy.isActiveTurnBit = (byte)((k == 0) ? 0 : 1);
                    k = enemy.isBit2;
                    k = k & 1;
                    enemy.isViewPlayerBit = (byte)((k == 0) ? 0 : 1);
                    k = enemy.isBit2;
                    k = k & 2;
                    enemy.isAttackedPlayerBit = (byte)((k == 0) ? 0 : 1);
                    k = enemy.isBit2;
                    k = k & 4;
                    enemy.isMinimapBit = (byte)((k == 0) ? 0 : 1);
                    k = enemy.isBit2;
                    k = k & 8;
                    enemy.isEscapePlayerBit = (byte)((k == 0) ? 0 : 1);
                    // isDangerEscapeBit has no bit in this layout and is set to 0.
                    enemy.isDangerEscapeBit = 0;

                    readBuffer.enemyList.Add(enemy);
                }

                // アイテムデータ
                if (reader.ReadString() != "item")
                {
                    DebugPrint("v6 read中 header not found item");
                    return false;
                }
                // Reads exactly itemCount records, which may be zero.
                for (i = 0; i < readBuffer.stageHeaderData.itemCount; ++i)
                {
                    Item item = new Item();
                    item.exParam = reader.ReadString();
                    item.excelId = reader.ReadUInt16();
                    // A floor item's stackCount is a UInt16 and the record has no sortValue, so it
                    // differs from a bag record in both size and field order.
                    item.stackCount = reader.ReadUInt16();
                    item.itemNo = reader.ReadByte();
                    item.durability = reader.ReadByte();
                    item.attackAdjust = reader.ReadByte();
                    item.defenseAdjust = reader.ReadByte();
                    item.attackPercent = reader.ReadByte();
                    item.defensePercent = reader.ReadByte();
                    item.isBit = reader.ReadByte();

                    // Itemのisbit部分の分解
                    k = item.isBit;
                    // Masks 1 to 32 and 128 give seven flags, and bit 64 is not split out. For
                    // isBit = 130 (128+2), isFloorBit and isShowBit are 1 and the rest are 0.
                    k = k & 1;
                    item.isGetNotificationBit = (byte)((k == 0) ? 0 : 1);
                    k = item.isBit;
                    k = k & 2;
                    item.isFloorBit = (byte)((k == 0) ? 0 : 1);
                    k = item.isBit;
                    k = k & 4;
                    item.isJudgeBit = (byte)((k == 0) ? 0 : 1);
                    k = item.isBit;
                    k = k & 8;
                    item.isCurseBit = (byte)((k == 0) ? 0 : 1);
                    k = item.isBit;
                    k = k & 16;
                    item.isCoatingBit = (byte)((k == 0) ? 0 : 1);
                    k = item.isBit;
                    k = k & 32;
                    item.isPickupedBit = (byte)((k == 0) ? 0 : 1);
                    k = item.isBit;
                    k = k & 128;
                    item.isShowBit = (byte)((k == 0) ? 0 : 1);

                    readBuffer.itemList.Add(item);
                }

                if (reader.ReadString() != "mapdata1")
                {
                    DebugPrint("v6 read中 header not found mapdata1");
                    return false;
                }
                // One byte per cell is read here, in the same row-by-row order as the floor
                // section.
                for (i = 0; i < MAP.CONST.MAX_HEIGHT; ++i)
                {
                    for (j = 0; j < MAP.CONST.MAX_WIDTH; ++j)
                    {
                        // Bit 16 marks a start point and bit 32 a teleport point. The low four
                        // bits are a goal value from 1 to 15, and 0 means no goal. Bits 64 and 128
                        // are ignored.
                        k = reader.ReadByte();

                        if ((k & 16) != 0)
                        {
                            readBuffer.startPointList.Add(new POINT(j, i));
                        }
                        if ((k & 32) != 0)
                        {
                            readBuffer.teleportPointList.Add(new POINT(j, i));
                        }

                        // For example, k = 35 (32+2+1) adds a teleport point at (j, i), no start
                        // point, and a goal entry with value 3. One cell can appear in all three
                        // lists.
                        k = (byte)(k & 15);
                        if (k != 0)
                        {
                            readBuffer.goalPointList.Add(new POINTINT(j, i, k));
                        }
                    }
                }

                if (reader.ReadString() != "mapdata2")
                {
                    DebugPrint("v6 read中 header not found mapdata2");
                    return false;
                }
                // Rooms are numbered from 1 to maxRoomNo and stored under those keys. With
                // maxRoomNo = 3, keys 1, 2 and 3 are added and there is no key 0. With 0, no room
                // is read.
                readBuffer.maxRoomNo = reader.ReadUInt16();
                for (i = 1; i <= readBuffer.maxRoomNo; ++i)
                {
                    ROOM.DATA roomData = new ROOM.DATA();
                    roomData.eventCommand = reader.ReadString();
                    // j is reused as a down-counter. A UInt16 position count is followed by that
                    // many x,y pairs, and each coordinate is a UInt16 rather than a byte.
                    j = reader.ReadUInt16();
                    for (; j > 0; --j)
                    {
                        POINT point = new POINT();
                        point.x = reader.ReadUInt16();
                        point.y = reader.ReadUInt16();
                        roomData.position.Add(point);
                    }
                    // A second UInt16 count gives the number of mask pairs. Each pair is two
                    // UInt16 values, passed to maskPattern.Add in read order.
                    j = reader.ReadUInt16();
                    int ii, jj;
                    for (; j > 0; --j)
                    {
                        ii = reader.ReadUInt16();
                        jj = reader.ReadUInt16();
                        roomData.maskPattern.Add(ii, jj);
                    }

                    readBuffer.roomDict.Add(i, roomData);
                }

                if (reader.ReadString() != "mapdata3")
                {
                    DebugPrint("v6 read中 header not found mapdata3");
                    return false;
                }
                // i is reused as a down-counter starting from a one-byte count, so there are at
                // most 255 enemy-type entries. A count of 0 leaves this section empty.
                for (i = reader.ReadByte(); i > 0; --i)
                {
                    int createEnemyNo;
                    int point_length;
                    List<POINTINT> point_list;
                    createEnemyNo = reader.ReadUInt16();
                    point_length = reader.ReadUInt16();
                    // The list is created with capacity point_length before the loop counts that
                    // variable down to 0. Each point is a byte x, a byte y and a four-byte Value,
                    // so these coordinates are narrower than the room positions above.
                    point_list = new List<POINTINT>(point_length);
                    for (; point_length > 0; --point_length)
                    {
                        POINTINT point = new POINTINT();
                        point.x = reader.ReadByte();
                        point.y = reader.ReadByte();
                        point.Value = reader.ReadInt32();
                        point_list.Add(point);
                    }
                    // Each point list is stored under its UInt16 enemy number.
                    readBuffer.enemyTypeDict.Add(createEnemyNo, point_list);
                }

                // true is reached only after mapdata3. No end marker is checked, so any bytes
                // after this section are left unread in the stream.
                return true;
            }
            catch (Exception e)
            {
                // The exception text is logged with the version tag, and control then falls
                // through to return false. Sections read before the failure remain in readBuffer.
                DebugPrint("v6 read中 error:" + e);
            }
            return false;
        }
	}
}
