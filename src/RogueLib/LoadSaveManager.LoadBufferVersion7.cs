/*
 * Reads one version 7 save image from a BinaryReader into the shared readBuffer, section by
 * section, and reports success as a bool. A fixed header comes first, then eleven sections, each
 * opened by a marker string that must match exactly, or the method stops and returns false. The
 * stage section supplies byte-sized counts that set how many delay events, trigger events, bag
 * entries, enemies and items are read later, while the floor and mapdata1 sections walk the whole
 * map grid in rows of y and columns of x. Packed flag bytes are split into separate 0/1 fields as
 * they are read, and several fields absent from this layout are set to zero. Any exception, such
 * as a truncated stream, is caught and also yields false, leaving readBuffer holding whatever was
 * read before the failure.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using PellevoLib.CS;

namespace RogueLib
{
    public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager>
    {
        #region ロード
        /// <summary>
        /// Version7のロード処理
        /// </summary>
        /// <param name="reader">Reader.</param>
        private bool LoadBufferVersion7(BinaryReader reader)
        {
            // Every read below advances the stream, so the field order and sizes must match the
            // writer byte for byte; one extra or missing read shifts everything after it.
            try
            {
                #region Header
                // Header fields have no marker string and start at the reader's current position.
                // ReadString consumes a length prefix and then the characters, so the strings here
                // have no fixed width.
                readBuffer.gameHeaderData.isStartBit = reader.ReadByte();
                readBuffer.gameHeaderData.gameSeed = reader.ReadInt32();
                readBuffer.gameHeaderData.stageDropFangs = reader.ReadString();
                readBuffer.gameHeaderData.bgmAfterContinue = reader.ReadString();
                readBuffer.gameHeaderData.playGuid = reader.ReadString();
                readBuffer.gameHeaderData.exParam = reader.ReadString();
                readBuffer.gameHeaderData.playTime = reader.ReadSingle();
                // Both step counters are unsigned 16-bit, so they hold 0 to 65535.
                readBuffer.gameHeaderData.stageStepCount = reader.ReadUInt16();
                readBuffer.gameHeaderData.floorStepCount = reader.ReadUInt16();
                #endregion

                #region stage
                // The marker doubles as a sync check: if the header consumed the wrong number of
                // bytes, this string is read from the wrong place and the comparison fails, or
                // ReadString throws and the outer catch returns false.
                if (reader.ReadString() != "stage")
                {
                    DebugPrint("v7 read中 header not found stage");
                    return false;
                }
                readBuffer.stageHeaderData.exParam = reader.ReadString();
                readBuffer.stageHeaderData.stageSeed = reader.ReadInt32();
                readBuffer.stageHeaderData.randomCounter = reader.ReadInt32();
                readBuffer.stageHeaderData.dungeonId = reader.ReadInt32();
                readBuffer.stageHeaderData.stageId = reader.ReadInt32();
                readBuffer.stageHeaderData.nextStageId = reader.ReadInt32();
                readBuffer.stageHeaderData.isTeleportReadyFlag = reader.ReadBoolean();
                // These five counts are single bytes, so each list section can hold at most 255
                // records; they are the loop bounds of the delay event, trigger event, player bag,
                // enemy and item sections further down.
                readBuffer.stageHeaderData.delayEventCount = reader.ReadByte();
                readBuffer.stageHeaderData.triggerEventCount = reader.ReadByte();
                readBuffer.stageHeaderData.playerBagCount = reader.ReadByte();
                readBuffer.stageHeaderData.enemyCount = reader.ReadByte();
                readBuffer.stageHeaderData.itemCount = reader.ReadByte();
                #endregion
                #region floor
                if (reader.ReadString() != "floor")
                {
                    DebugPrint("v7 read中 header not found floor");
                    return false;
                }
                // x is scratch space for masking flag bytes and is reused in the player, bag,
                // enemy and item sections; ybase and xbase are reused by the mapdata1 loop.
                int x;
                int ybase;
                int xbase;
                // The outer loop runs over y and the inner one over x, so cells come in row order:
                // every x of row 0, then every x of row 1, and so on. The writer must use the same
                // order, and floorData must be at least MAX_WIDTH by MAX_HEIGHT, or indexing
                // throws and the load fails.
                for (ybase = 0; ybase < MAP.CONST.MAX_HEIGHT; ybase++)
                {
                    for (xbase = 0; xbase < MAP.CONST.MAX_WIDTH; xbase++)
                    {
                        // Each cell record is two length-prefixed strings, four unsigned 16-bit
                        // ids, then a run of single bytes ending with the two packed flag bytes.
                        readBuffer.floorData[xbase, ybase].eventCommand = reader.ReadString();
                        readBuffer.floorData[xbase, ybase].goalCommand = reader.ReadString();
                        readBuffer.floorData[xbase, ybase].baseMapChipId = reader.ReadUInt16();
                        readBuffer.floorData[xbase, ybase].backMapChipId = reader.ReadUInt16();
                        readBuffer.floorData[xbase, ybase].backFrontMapChipId = reader.ReadUInt16();
                        readBuffer.floorData[xbase, ybase].frontMapChipId = reader.ReadUInt16();
                        readBuffer.floorData[xbase, ybase].roomNo = reader.ReadByte();
                        readBuffer.floorData[xbase, ybase].enemyNo = reader.ReadByte();
                        readBuffer.floorData[xbase, ybase].itemNo = reader.ReadByte();
                        readBuffer.floorData[xbase, ybase].trapExcelId = reader.ReadByte();
                        readBuffer.floorData[xbase, ybase].floorBit = reader.ReadByte();
                        readBuffer.floorData[xbase, ybase].elementPositiveBit = reader.ReadByte();
                        readBuffer.floorData[xbase, ybase].elementNegativeBit = reader.ReadByte();
                        readBuffer.floorData[xbase, ybase].walkMoveBit = reader.ReadByte();
                        readBuffer.floorData[xbase, ybase].flyMoveBit = reader.ReadByte();
                        readBuffer.floorData[xbase, ybase].directAttackBit = reader.ReadByte();
                        readBuffer.floorData[xbase, ybase].rangeAttackBit = reader.ReadByte();
                        readBuffer.floorData[xbase, ybase].enemyDirection = reader.ReadByte();
                        // These two fields are not part of the version 7 cell record, so they are
                        // zeroed instead of read; the next byte in the stream is isBit1.
                        readBuffer.floorData[xbase, ybase].isObstacles = 0;
                        readBuffer.floorData[xbase, ybase].isSlantProtection = 0;
                        readBuffer.floorData[xbase, ybase].isBit1 = reader.ReadByte();
                        readBuffer.floorData[xbase, ybase].isBit2 = reader.ReadByte();

                        // Each flag is isolated with a single-bit mask and normalised to 0 or 1.
                        // For example isBit1 = 193 (128+64+1) gives isDoorBit 1, isWalkBit 1,
                        // isTeleportBit 0, isHazeBit 1, isFogBit 0 and isMistBit 0. Masks 8 and 16
                        // of isBit1 are not split out here; they remain only in the raw byte.
                        x = readBuffer.floorData[xbase, ybase].isBit1;
                        x &= 128;
                        readBuffer.floorData[xbase, ybase].isDoorBit = (byte)(x == 0 ? 0 : 1);
                        x = readBuffer.floorData[xbase, ybase].isBit1;
                        x &= 64;
                        readBuffer.floorData[xbase, ybase].isWalkBit = (byte)(x == 0 ? 0 : 1);
                        x = readBuffer.floorData[xbase, ybase].isBit1;
                        x &= 32;
                        readBuffer.floorData[xbase, ybase].isTeleportBit = (byte)(x == 0 ? 0 : 1);
                        x = readBuffer.floorData[xbase, ybase].isBit1;
                        x &= 1;
                        readBuffer.floorData[xbase, ybase].isHazeBit = (byte)(x == 0 ? 0 : 1);
                        x = readBuffer.floorData[xbase, ybase].isBit1;
                        x &= 2;
                        readBuffer.floorData[xbase, ybase].isFogBit = (byte)(x == 0 ? 0 : 1);
                        x = readBuffer.floorData[xbase, ybase].isBit1;
                        x &= 4;
                        readBuffer.floorData[xbase, ybase].isMistBit = (byte)(x == 0 ? 0 : 1);
                        // isBit2 is split on masks 2 through 128, and its lowest bit remains only
                        // in the raw byte. For example isBit2 = 6 sets isMonsterHouseBit and
                        // isViewTrapBit and clears the other five.
                        x = readBuffer.floorData[xbase, ybase].isBit2;
                        x &= 2;
                        readBuffer.floorData[xbase, ybase].isMonsterHouseBit = (byte)(x == 0 ? 0 : 1);
                        x = readBuffer.floorData[xbase, ybase].isBit2;
                        x &= 4;
                        readBuffer.floorData[xbase, ybase].isViewTrapBit = (byte)(x == 0 ? 0 : 1);
                        x = readBuffer.floorData[xbase, ybase].isBit2;
                        x &= 8;
                        readBuffer.floorData[xbase, ybase].isBossHouseBit = (byte)(x == 0 ? 0 : 1);
                        x = readBuffer.floorData[xbase, ybase].isBit2;
                        x &= 16;
                        readBuffer.floorData[xbase, ybase].isWalkmapBit = (byte)(x == 0 ? 0 : 1);
                        x = readBuffer.floorData[xbase, ybase].isBit2;
                        x &= 32;
                        readBuffer.floorData[xbase, ybase].isViewmapBit = (byte)(x == 0 ? 0 : 1);
                        x = readBuffer.floorData[xbase, ybase].isBit2;
                        x &= 64;
                        readBuffer.floorData[xbase, ybase].isMinimapBit = (byte)(x == 0 ? 0 : 1);
                        x = readBuffer.floorData[xbase, ybase].isBit2;
                        x &= 128;
                        readBuffer.floorData[xbase, ybase].isPlusTurnBit = (byte)(x == 0 ? 0 : 1);
                    }
                }
                #endregion
                #region 遅延イベント
                if (reader.ReadString() != "delayEvent")
                {
                    DebugPrint("v7 read中 header not found delayEvent");
                    return false;
                }
                int i;
                LOADSAVE.DelayEvent tmpDE;
                // The loop runs exactly delayEventCount times, as read in the stage section; a
                // count of 0 reads no records, but the marker above is still required. Records are
                // appended, so entries already in delayEventList are not removed here.
                for (i = 0; i < readBuffer.stageHeaderData.delayEventCount; i++)
                {
                    tmpDE = new LOADSAVE.DelayEvent();
                    // Record layout: two strings, a float delay, a bool, then x and y as single
                    // bytes, so positions range from 0 to 255.
                    tmpDE.function = reader.ReadString();
                    tmpDE.param = reader.ReadString();
                    tmpDE.delayTime = reader.ReadSingle();
                    tmpDE.deleteFlag = reader.ReadBoolean();
                    tmpDE.position_x = reader.ReadByte();
                    tmpDE.position_y = reader.ReadByte();

                    readBuffer.delayEventList.Add(tmpDE);
                }
                #endregion

                #region トリガーイベント
                if (reader.ReadString() != "triggerEvent")
                {
                    DebugPrint("v7 read中 header not found triggerEvent");
                    return false;
                }
                int k;
                LOADSAVE.TriggerEvent tmpTE;
                // Same pattern as the delay events, bounded by triggerEventCount. Each record ends
                // with triggerType and isActiveBit, which are stored as read, without the masking
                // applied to the other bit fields.
                for (k = 0; k < readBuffer.stageHeaderData.triggerEventCount; k++)
                {
                    tmpTE = new LOADSAVE.TriggerEvent();
                    tmpTE.targetId = reader.ReadString();
                    tmpTE.command = reader.ReadString();
                    tmpTE.goalCommand = reader.ReadString();
                    tmpTE.position_x = reader.ReadByte();
                    tmpTE.position_y = reader.ReadByte();
                    tmpTE.triggerType = reader.ReadByte();
                    tmpTE.isActiveBit = reader.ReadByte();
                    readBuffer.triggerEventList.Add(tmpTE);
                }
                #endregion

                #region プレイヤー
                
                // If this marker fails, the delay and trigger lists have already been appended to,
                // even though the method returns false.
                if (reader.ReadString() != "player")
                {
                    DebugPrint("v7 read中 header not found player");
                    return false;
                }
                // Reset runs before any field is filled, so a field this layout never carries
                // keeps whatever Reset gives it, unless it is zeroed explicitly below.
                readBuffer.playerData.Reset();

                readBuffer.playerData.exParam = reader.ReadString();
                readBuffer.playerData.recoveryPoint = reader.ReadSingle();
                readBuffer.playerData.stepRate = reader.ReadSingle();
                readBuffer.playerData.burstRate = reader.ReadSingle();
                readBuffer.playerData.goldRate = reader.ReadSingle();
                readBuffer.playerData.expRate = reader.ReadSingle();
                // experience and visitRoomBit are unsigned 32-bit; the stats that follow are
                // unsigned 16-bit, capped at 65535.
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
                // agilityCounter and agility are the only signed 16-bit values in the player
                // record, so they may be negative.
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
                // keepBraveRateCount has no slot in this layout, so it is set to 0 between
                // sleepParalysisRateCount and strength without consuming a byte.
                readBuffer.playerData.keepBraveRateCount = 0;
                readBuffer.playerData.strength = reader.ReadByte();
                readBuffer.playerData.maxStrength = reader.ReadByte();
                readBuffer.playerData.additionalHunger = reader.ReadByte();
                readBuffer.playerData.hungerCounter = reader.ReadByte();
                readBuffer.playerData.nextAttackMustHit = reader.ReadBoolean();
                readBuffer.playerData.nextAttackMustCritical = reader.ReadBoolean();
                // The per-turn brave state is likewise not stored in this layout and is cleared;
                // the stream continues with killCountInTurn.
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
                // None of these ten counters is present in the stream; all are set to 0.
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
                int ii;
                // Three slots are read on every load, whether or not they are in use, each as a
                // string, four Int32 values and a bool. The fang arrays need at least three
                // elements, or the indexed writes throw and the load returns false.
                for (ii = 0; ii < 3; ii++)
                {
                    readBuffer.playerData.fangSkillparam[ii] = reader.ReadString();
                    readBuffer.playerData.fangId[ii] = reader.ReadInt32();
                    readBuffer.playerData.fangBurstCost[ii] = reader.ReadInt32();
                    readBuffer.playerData.fangBurstPoint[ii] = reader.ReadInt32();
                    readBuffer.playerData.fangSkillCooldown[ii] = reader.ReadInt32();
                    readBuffer.playerData.fangBursted[ii] = reader.ReadBoolean();
                }
                // Eight signed 16-bit pairs follow, interleaved as attack then defense for each
                // index rather than as two separate blocks.
                for (ii = 0; ii < 8; ii++)
                {
                    readBuffer.playerData.elementAttack[ii] = reader.ReadInt16();
                    readBuffer.playerData.elementDefense[ii] = reader.ReadInt16();
                }
                // For the player only mask 1 of isBit1 and masks 1 to 8 of isBit2 become flags.
                // For example isBit2 = 10 (8+2) sets isCompulsionTurnRecoveryBit and
                // isUsedSkillBit and clears isNightEyeBit and isUsedItemBit.
                x = readBuffer.playerData.isBit1;
                x &= 1;
                readBuffer.playerData.isActiveTurnBit = (byte)(x == 0 ? 0 : 1);
                x = readBuffer.playerData.isBit2;
                x &= 1;
                readBuffer.playerData.isNightEyeBit = (byte)(x == 0 ? 0 : 1);
                x = readBuffer.playerData.isBit2;
                x &= 2;
                readBuffer.playerData.isCompulsionTurnRecoveryBit = (byte)(x == 0 ? 0 : 1);
                x = readBuffer.playerData.isBit2;
                x &= 4;
                readBuffer.playerData.isUsedItemBit = (byte)(x == 0 ? 0 : 1);
                x = readBuffer.playerData.isBit2;
                x &= 8;
                readBuffer.playerData.isUsedSkillBit = (byte)(x == 0 ? 0 : 1);
                #endregion
                #region プレイヤー持ち物
                if (reader.ReadString() != "playerBag")
                {
                    DebugPrint("v7 read中 header not found playerBag");
                    return false;
                }
                int j;
                LOADSAVE.PlayerBag tmpPB;
                // Bounded by playerBagCount from the stage header. Each entry starts with a string
                // and a signed 64-bit sortValue; stackCount is a single byte here, whereas floor
                // items store it as 16 bits.
                for (j = 0; j < readBuffer.stageHeaderData.playerBagCount; j++)
                {
                    tmpPB = new LOADSAVE.PlayerBag();
                    tmpPB.exParam = reader.ReadString();
                    tmpPB.sortValue = reader.ReadInt64();
                    tmpPB.excelId = reader.ReadUInt16();
                    tmpPB.itemNo = reader.ReadByte();
                    tmpPB.durability = reader.ReadByte();
                    tmpPB.attackAdjust = reader.ReadByte();
                    tmpPB.defenseAdjust = reader.ReadByte();
                    tmpPB.attackPercent = reader.ReadByte();
                    tmpPB.defensePercent = reader.ReadByte();
                    tmpPB.stackCount = reader.ReadByte();
                    tmpPB.isBit = reader.ReadByte();

                    // Bag flags use masks 1 to 32, and masks 64 and 128 remain only in the raw
                    // isBit. For example isBit = 3 marks the entry as notified and equipped and
                    // clears the other four flags.
                    x = tmpPB.isBit;
                    x &= 1;
                    tmpPB.isGetNotificationBit = (byte)(x == 0 ? 0 : 1);
                    x = tmpPB.isBit;
                    x &= 2;
                    tmpPB.isEquipmentBit = (byte)(x == 0 ? 0 : 1);
                    x = tmpPB.isBit;
                    x &= 4;
                    tmpPB.isJudgeBit = (byte)(x == 0 ? 0 : 1);
                    x = tmpPB.isBit;
                    x &= 8;
                    tmpPB.isCurseBit = (byte)(x == 0 ? 0 : 1);
                    x = tmpPB.isBit;
                    x &= 16;
                    tmpPB.isCoatingBit = (byte)(x == 0 ? 0 : 1);
                    x = tmpPB.isBit;
                    x &= 32;
                    tmpPB.isPickupedBit = (byte)(x == 0 ? 0 : 1);
                    readBuffer.playerBagList.Add(tmpPB);
                }
                #endregion

                #region 敵
                if (reader.ReadString() != "enemy")
                {
                    DebugPrint("v7 read中 header not found enemy");
                    return false;
                }
                int m;
                LOADSAVE.Enemy tmpEnemy;
                // Bounded by enemyCount. Each enemy record is a string, five floats, six Int32
                // values, twelve unsigned and two signed 16-bit values, and then a long run of
                // single bytes ending with three flag bytes.
                for (m = 0; m < readBuffer.stageHeaderData.enemyCount; m++)
                {
                    tmpEnemy = new LOADSAVE.Enemy();
                    tmpEnemy.exParam = reader.ReadString();
                    tmpEnemy.powerUpValue = reader.ReadSingle();
                    tmpEnemy.param1Float = reader.ReadSingle();
                    tmpEnemy.param2Float = reader.ReadSingle();
                    tmpEnemy.param3Float = reader.ReadSingle();
                    tmpEnemy.param4Float = reader.ReadSingle();
                    tmpEnemy.param1Int = reader.ReadInt32();
                    tmpEnemy.param2Int = reader.ReadInt32();
                    tmpEnemy.param3Int = reader.ReadInt32();
                    tmpEnemy.param4Int = reader.ReadInt32();
                    tmpEnemy.excelId = reader.ReadInt32();
                    tmpEnemy.mimeticExcelId = reader.ReadInt32();

                    tmpEnemy.hitPoint = reader.ReadUInt16();
                    tmpEnemy.maxHitPoint = reader.ReadUInt16();
                    tmpEnemy.tacticalPoint = reader.ReadUInt16();
                    tmpEnemy.attack = reader.ReadUInt16();
                    tmpEnemy.defense = reader.ReadUInt16();
                    tmpEnemy.haveExperience = reader.ReadUInt16();
                    tmpEnemy.haveGold = reader.ReadUInt16();
                    tmpEnemy.haveFangNo = reader.ReadUInt16();
                    tmpEnemy.haveFangLevel = reader.ReadUInt16();
                    tmpEnemy.haveFangPlusHp = reader.ReadUInt16();
                    tmpEnemy.haveFangPlusAttack = reader.ReadUInt16();
                    tmpEnemy.haveFangPlusDefense = reader.ReadUInt16();
                    tmpEnemy.agilityCounter = reader.ReadInt16();
                    tmpEnemy.agility = reader.ReadInt16();
                    
                    tmpEnemy.enemyNo = reader.ReadByte();
                    tmpEnemy.position_x = reader.ReadByte();
                    tmpEnemy.position_y = reader.ReadByte();
                    tmpEnemy.targetPosition_x = reader.ReadByte();
                    tmpEnemy.targetPosition_y = reader.ReadByte();
                    tmpEnemy.direction = reader.ReadByte();
                    tmpEnemy.level = reader.ReadByte();
                    tmpEnemy.moveWaitCounter = reader.ReadByte();
                    tmpEnemy.sleepRateCount = reader.ReadByte();
                    tmpEnemy.deepSleepRateCount = reader.ReadByte();
                    tmpEnemy.dormantRateCount = reader.ReadByte();
                    tmpEnemy.bindRateCount = reader.ReadByte();
                    tmpEnemy.stunRateCount = reader.ReadByte();
                    tmpEnemy.poisonRateCount = reader.ReadByte();
                    tmpEnemy.paralysisRateCount = reader.ReadByte();
                    tmpEnemy.blindRateCount = reader.ReadByte();
                    tmpEnemy.hallucinatoryRateCount = reader.ReadByte();
                    tmpEnemy.confuseRateCount = reader.ReadByte();
                    tmpEnemy.petrificationRateCount = reader.ReadByte();
                    tmpEnemy.weakenedRateCount = reader.ReadByte();
                    tmpEnemy.powerUpRateCount = reader.ReadByte();
                    tmpEnemy.powerDownRateCount = reader.ReadByte();
                    tmpEnemy.berserkRateCount = reader.ReadByte();
                    tmpEnemy.protectRateCount = reader.ReadByte();
                    tmpEnemy.silenceRateCount = reader.ReadByte();
                    tmpEnemy.shellRateCount = reader.ReadByte();
                    tmpEnemy.sneakRateCount = reader.ReadByte();
                    tmpEnemy.invisibleRateCount = reader.ReadByte();
                    tmpEnemy.regenRateCount = reader.ReadByte();
                    tmpEnemy.hasteRateCount = reader.ReadByte();
                    tmpEnemy.slowRateCount = reader.ReadByte();
                    tmpEnemy.invincibleRateCount = reader.ReadByte();
                    tmpEnemy.sleepParalysisRateCount = reader.ReadByte();
                    tmpEnemy.haveItemNo = reader.ReadByte();
                    tmpEnemy.inRoomNo = reader.ReadByte();
                    tmpEnemy.turnCounter = reader.ReadByte();
                    tmpEnemy.elementType = reader.ReadByte();
                    tmpEnemy.actionMode = reader.ReadByte();
                    tmpEnemy.moveStopCounter = reader.ReadByte();
                    tmpEnemy.isBit1 = reader.ReadByte();
                    tmpEnemy.isBit2 = reader.ReadByte();
                    // paramBit is stored raw and is not split into flags here.
                    tmpEnemy.paramBit = reader.ReadByte();
                    // Only mask 1 of isBit1 and masks 1 to 8 of isBit2 become enemy flags. For
                    // example isBit2 = 5 (4+1) sets isViewPlayerBit and isMinimapBit and clears
                    // isAttackedPlayerBit and isEscapePlayerBit.
                    x = tmpEnemy.isBit1;
                    x &= 1;
                    tmpEnemy.isActiveTurnBit = (byte)(x == 0 ? 0 : 1);
                    x = tmpEnemy.isBit2;
                    x &= 1;
                    tmpEnemy.isViewPlayerBit = (byte)(x == 0 ? 0 : 1);
                    x = tmpEnemy.isBit2;
                    x &= 2;
                    tmpEnemy.isAttackedPlayerBit = (byte)(x == 0 ? 0 : 1);
                    x = tmpEnemy.isBit2;
                    x &= 4;
                    tmpEnemy.isMinimapBit = (byte)(x == 0 ? 0 : 1);
                    x = tmpEnemy.isBit2;
                    x &= 8;
                    tmpEnemy.isEscapePlayerBit = (byte)(x == 0 ? 0 : 1);
                    // isDangerEscapeBit has no slot in the record and is cleared.
                    tmpEnemy.isDangerEscapeBit = 0;
                    // exParam is parsed as JSON only when it is non-empty; ReadString returns an
                    // empty string rather than null for a zero-length entry, so that case skips
                    // parsing.
                    if (tmpEnemy.exParam != string.Empty)
                    {
                        // The parse has its own catch, so malformed JSON in one enemy is logged
                        // and that enemy is still added, with driverParam left unset by this step,
                        // instead of failing the whole load.
                        try
                        {
                            Newtonsoft.Json.Linq.JObject jObj = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(tmpEnemy.exParam);
                            // driverParam takes the "dp" entry, with an empty string passed as the
                            // default.
                            tmpEnemy.driverParam = jObj.GetOrDefault<string>("dp", string.Empty);
                        }
                        catch (Exception e)
                        {
                            Debug.Log(e);
                        }
                    }
                    readBuffer.enemyList.Add(tmpEnemy);
                }
                #endregion

                #region 落ちているアイテム
                if (reader.ReadString() != "item")
                {
                    DebugPrint("v7 read中 header not found item");
                    return false;
                }
                int p;
                LOADSAVE.Item tmpItem;
                // Bounded by itemCount. Unlike bag entries, floor items carry no sortValue and
                // store stackCount as an unsigned 16-bit value, so it can exceed 255.
                for (p = 0; p < readBuffer.stageHeaderData.itemCount; p++)
                {
                    tmpItem = new LOADSAVE.Item();
                    tmpItem.exParam = reader.ReadString();
                    tmpItem.excelId = reader.ReadUInt16();
                    tmpItem.stackCount = reader.ReadUInt16();
                    tmpItem.itemNo = reader.ReadByte();
                    tmpItem.durability = reader.ReadByte();
                    tmpItem.attackAdjust = reader.ReadByte();
                    tmpItem.defenseAdjust = reader.ReadByte();
                    tmpItem.attackPercent = reader.ReadByte();
                    tmpItem.defensePercent = reader.ReadByte();
                    tmpItem.isBit = reader.ReadByte();

                    // Item flags use masks 1 to 32 and 128, and mask 64 remains only in the raw
                    // isBit. Mask 2 becomes isFloorBit here, where a bag entry uses the same mask
                    // for isEquipmentBit.
                    x = tmpItem.isBit;
                    x &= 1;
                    tmpItem.isGetNotificationBit = (byte)(x == 0 ? 0 : 1);
                    x = tmpItem.isBit;
                    x &= 2;
                    tmpItem.isFloorBit = (byte)(x == 0 ? 0 : 1);
                    x = tmpItem.isBit;
                    x &= 4;
                    tmpItem.isJudgeBit = (byte)(x == 0 ? 0 : 1);
                    x = tmpItem.isBit;
                    x &= 8;
                    tmpItem.isCurseBit = (byte)(x == 0 ? 0 : 1);
                    x = tmpItem.isBit;
                    x &= 16;
                    tmpItem.isCoatingBit = (byte)(x == 0 ? 0 : 1);
                    x = tmpItem.isBit;
                    x &= 32;
                    tmpItem.isPickupedBit = (byte)(x == 0 ? 0 : 1);
                    x = tmpItem.isBit;
                    x &= 128;
                    tmpItem.isShowBit = (byte)(x == 0 ? 0 : 1);
                    readBuffer.itemList.Add(tmpItem);
                }
                #endregion

                #region mapdata1
                if (reader.ReadString() != "mapdata1")
                {
                    DebugPrint("v7 read中 header not found mapdata1");
                    return false;
                }
                int pointValue;
                // A second full-grid pass, in the same row order as the floor section, with
                // exactly one byte per cell.
                for (ybase = 0; ybase < MAP.CONST.MAX_HEIGHT; ybase++)
                {
                    for (xbase = 0; xbase < MAP.CONST.MAX_WIDTH; xbase++)
                    {
                        pointValue = reader.ReadByte();
                        // Bits 16 and 32 mark start and teleport points, and the low four bits
                        // carry a goal value from 1 to 15. For example 35 (32+2+1) adds the cell
                        // to teleportPointList and to goalPointList with value 3, but not to
                        // startPointList. Bits 64 and 128 are ignored.
                        if ((pointValue & 16) != 0)
                        {//開始地点flag
                            readBuffer.startPointList.Add(new POINT(xbase, ybase));
                        }
                        if ((pointValue & 32) != 0)
                        {//テレポート可能地点flag
                            readBuffer.teleportPointList.Add(new POINT(xbase, ybase));
                        }
                        // The mask must come after the two flag tests, because it clears bits 16
                        // and 32 from pointValue.
                        pointValue &= 15;
                        if (pointValue != 0)
                        {//ゴール地点flag
                            readBuffer.goalPointList.Add(new POINTINT(xbase, ybase, pointValue));
                        }
                    }
                }
                #endregion
                #region mapdata2

                if (reader.ReadString() != "mapdata2")
                {
                    DebugPrint("v7 read中 header not found mapdata2");
                    return false;
                }
                // maxRoomNo is unsigned 16-bit; rooms are numbered from 1 to maxRoomNo inclusive
                // and used as roomDict keys, so a value of 0 reads no rooms.
                readBuffer.maxRoomNo = reader.ReadUInt16();
                int roomNo;
                MAP.ROOM.DATA roomData;
                int pointCount;
                POINT pos;
                for (roomNo = 1; roomNo <= readBuffer.maxRoomNo; roomNo++)
                {
                    roomData = new MAP.ROOM.DATA();
                    roomData.eventCommand = reader.ReadString();
                    // Each room holds two counted lists, each prefixed by an unsigned 16-bit
                    // count: the position points, then the maskPattern pairs. Coordinates here are
                    // 16-bit, unlike the byte positions used elsewhere in this method.
                    pointCount = (int)reader.ReadUInt16();
                    // The loop counts the prefix down to zero, so a count of 0 reads nothing and
                    // the next count follows at once.
                    for (; pointCount > 0; pointCount--)
                    {
                        pos = new POINT();
                        pos.x = reader.ReadUInt16();
                        pos.y = reader.ReadUInt16();
                        roomData.position.Add(pos);
                    }
                    pointCount = (int)reader.ReadUInt16();
                    int xx, yy;
                    for (; pointCount > 0; pointCount--)
                    {
                        xx = reader.ReadUInt16();
                        yy = reader.ReadUInt16();
                        roomData.maskPattern.Add(xx, yy);
                    }
                    readBuffer.roomDict.Add(roomNo, roomData);
                }

                #endregion

                #region mapdata3
                if (reader.ReadString() != "mapdata3")
                {
                    DebugPrint("v7 read中 header not found mapdata3");
                    return false;
                }
                System.Int32 typeDictKeys;
                POINTINT pint;
                // The number of keys is a single byte, so at most 255 lists are read; m, last used
                // for enemies, is reused as the counter.
                for (typeDictKeys = ((int)reader.ReadByte()), m = 0; m < typeDictKeys; m++)
                {
                    int key;
                    int pdValue;
                    key = reader.ReadUInt16();
                    // Each key has an unsigned 16-bit entry count, followed by that many records
                    // of byte x, byte y and an Int32 value; the list is created with that count as
                    // its capacity.
                    pdValue = reader.ReadUInt16();
                    List<POINTINT> pi = new List<POINTINT>(pdValue);
                    for (; pdValue > 0; pdValue--)
                    {
                        pint = new POINTINT();
                        pint.x = reader.ReadByte();
                        pint.y = reader.ReadByte();
                        pint.Value = reader.ReadInt32();
                        pi.Add(pint);
                    }
                    readBuffer.enemyTypeDict.Add(key, pi);
                }

                #endregion

                // This is reached only after all eleven marker sections matched and were read
                // without an exception.
                return true;
            }
            catch (Exception e)
            {
                // The exception text goes to DebugPrint and control falls through to return false,
                // while readBuffer keeps the partial data already read.
                DebugPrint("v7 read中 error:" + e);
            }

            return false;
        }

        #endregion

    }
}
