/*
 * Rebuilds a saved game from a version 10 binary stream by reading fields with a BinaryReader into
 * the shared readBuffer, in the exact order they sit in the stream. After an untagged game header,
 * the stream is a chain of sections, each opened by a string tag: stage, floor, delayEvent,
 * triggerEvent, player, playerBag, enemy, item, mapdata1, mapdata2 and mapdata3. The counts read
 * in the stage section decide how many records the later list sections hold. Packed flag bytes are
 * kept raw and also split into one 0/1 byte per flag. The method returns true only after the last
 * section; a wrong tag or any exception returns false and leaves readBuffer partly filled.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.IO.Compression;

///<summary>
/// セーブ・ロード
/// 
/// ゲーム進行中データの保存・復帰
/// </summary>
namespace RogueLib {
    public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager> {
        #region 読み込みバッファ v10対応

        /// <summary>
        /// Reads one version 10 save image from reader into readBuffer and reports success. Every
        /// read consumes a fixed number of bytes or a length-prefixed string. If one field here is
        /// added, removed or reordered, every later read shifts, and the load usually ends at a tag
        /// check or an end-of-stream exception. Nothing here clears the lists or dictionaries in
        /// readBuffer, so records are added to whatever they already hold; only playerData is reset
        /// below.
        /// </summary>
        private bool LoadBufferVersion10(BinaryReader reader) {
            // The whole read sits in one try block. A truncated or corrupt stream makes
            // BinaryReader throw, for example EndOfStreamException past the end, and the catch
            // below turns that into a logged false result instead of letting it escape to the
            // caller.
            try {
                // The game header has no tag and is read from the current stream position.
                // BinaryReader reads numbers little-endian. ReadString reads a length prefix
                // encoded seven bits at a time, followed by that many bytes.
                readBuffer.gameHeaderData.isStartBit = reader.ReadByte();
                readBuffer.gameHeaderData.gameSeed = reader.ReadInt32();
                readBuffer.gameHeaderData.stageDropFangs = reader.ReadString();
                readBuffer.gameHeaderData.bgmAfterContinue = reader.ReadString();
                readBuffer.gameHeaderData.playGuid = reader.ReadString();
                readBuffer.gameHeaderData.exParam = reader.ReadString();
                readBuffer.gameHeaderData.playTime = reader.ReadSingle();
                readBuffer.gameHeaderData.stageStepCount = reader.ReadUInt16();
                readBuffer.gameHeaderData.floorStepCount = reader.ReadUInt16();
                readBuffer.gameHeaderData.isBit1 = reader.ReadByte();
                // workBit is an int scratch value reused through the whole method: first for flag
                // masking, later as a per-cell byte and as a countdown in mapdata2.
                int workBit = readBuffer.gameHeaderData.isBit1;

                // Only bit 0 of the game header flag byte is decoded, and the raw byte stays in
                // isBit1. For example, isBit1 = 0x03 gives isClear = true.
                workBit &= 0x01;
                readBuffer.gameHeaderData.isClear = (workBit == 0) ? false : true;

                // Each section tag is compared exactly. A mismatch means the reader is out of step
                // with the layout, so reading stops with false rather than filling later fields
                // from misaligned bytes.
                if (reader.ReadString() != "stage") {
                    DebugPrint("v10 read中 header not found stage");
                    return false;
                }

                readBuffer.stageHeaderData.exParam = reader.ReadString();
                readBuffer.stageHeaderData.stageSeed = reader.ReadInt32();
                readBuffer.stageHeaderData.randomCounter = reader.ReadInt32();
                readBuffer.stageHeaderData.dungeonId = reader.ReadInt32();
                readBuffer.stageHeaderData.stageId = reader.ReadInt32();
                readBuffer.stageHeaderData.nextStageId = reader.ReadInt32();
                readBuffer.stageHeaderData.isTeleportReadyFlag = reader.ReadBoolean();
                // These five counts are single bytes, so each of the delay event, trigger event,
                // bag, enemy and item sections holds at most 255 records. The loops further down
                // read exactly this many records, because those sections carry no count of their
                // own.
                readBuffer.stageHeaderData.delayEventCount = reader.ReadByte();
                readBuffer.stageHeaderData.triggerEventCount = reader.ReadByte();
                readBuffer.stageHeaderData.playerBagCount = reader.ReadByte();
                readBuffer.stageHeaderData.enemyCount = reader.ReadByte();
                readBuffer.stageHeaderData.itemCount = reader.ReadByte();

                if (reader.ReadString() != "floor") {
                    DebugPrint("v10 read中 header not found floor");
                    return false;
                }

                // The floor grid is stored row by row, with y in the outer loop and x in the inner
                // loop, while floorData is indexed [x, y]. Each cell record is two strings, four
                // UInt16 chip ids and sixteen bytes. The grid size comes from MAP.CONST, so
                // changing those constants changes how many bytes this section consumes.
                for (int y = 0; y < MAP.CONST.MAX_HEIGHT; ++y) {
                    for (int x = 0; x < MAP.CONST.MAX_WIDTH; ++x) {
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
                        readBuffer.floorData[x, y].isBit1 = reader.ReadByte();
                        readBuffer.floorData[x, y].isBit2 = reader.ReadByte();

                        // The raw isBit1 and isBit2 bytes are kept, then split into separate 0/1
                        // bytes. From isBit1, 0x80 is door, 0x40 walk, 0x20 teleport, 0x01 haze,
                        // 0x02 fog and 0x04 mist; the other bits are not split out. For example,
                        // isBit1 = 0xC1 gives door 1, walk 1, teleport 0, haze 1, fog 0 and mist
                        // 0.
                        workBit = readBuffer.floorData[x, y].isBit1;
                        workBit &= 0x80;
                        readBuffer.floorData[x, y].isDoorBit = (byte)((workBit == 0) ? 0 : 1);
                        workBit = readBuffer.floorData[x, y].isBit1;
                        workBit &= 0x40;
                        readBuffer.floorData[x, y].isWalkBit = (byte)((workBit == 0) ? 0 : 1);
                        workBit = readBuffer.floorData[x, y].isBit1;
                        workBit &= 0x20;
                        readBuffer.floorData[x, y].isTeleportBit = (byte)((workBit == 0) ? 0 : 1);
                        workBit = readBuffer.floorData[x, y].isBit1;
                        workBit &= 0x01;
                        readBuffer.floorData[x, y].isHazeBit = (byte)((workBit == 0) ? 0 : 1);
                        workBit = readBuffer.floorData[x, y].isBit1;
                        workBit &= 0x02;
                        readBuffer.floorData[x, y].isFogBit = (byte)((workBit == 0) ? 0 : 1);
                        workBit = readBuffer.floorData[x, y].isBit1;
                        workBit &= 0x04;
                        readBuffer.floorData[x, y].isMistBit = (byte)((workBit == 0) ? 0 : 1);
                        // From isBit2, bits 0x02 through 0x80 map in order to monster house, view
                        // trap, boss house, walk map, view map, minimap and plus turn. Bit 0x01 is
                        // not split out. For example, isBit2 = 0x42 sets only isMonsterHouseBit
                        // and isMinimapBit.
                        workBit = readBuffer.floorData[x, y].isBit2;
                        workBit &= 0x02;
                        readBuffer.floorData[x, y].isMonsterHouseBit = (byte)((workBit == 0) ? 0 : 1);
                        workBit = readBuffer.floorData[x, y].isBit2;
                        workBit &= 0x04;
                        readBuffer.floorData[x, y].isViewTrapBit = (byte)((workBit == 0) ? 0 : 1);
                        workBit = readBuffer.floorData[x, y].isBit2;
                        workBit &= 0x08;
                        readBuffer.floorData[x, y].isBossHouseBit = (byte)((workBit == 0) ? 0 : 1);
                        workBit = readBuffer.floorData[x, y].isBit2;
                        workBit &= 0x10;
                        readBuffer.floorData[x, y].isWalkmapBit = (byte)((workBit == 0) ? 0 : 1);
                        workBit = readBuffer.floorData[x, y].isBit2;
                        workBit &= 0x20;
                        readBuffer.floorData[x, y].isViewmapBit = (byte)((workBit == 0) ? 0 : 1);
                        workBit = readBuffer.floorData[x, y].isBit2;
                        workBit &= 0x40;
                        readBuffer.floorData[x, y].isMinimapBit = (byte)((workBit == 0) ? 0 : 1);
                        workBit = readBuffer.floorData[x, y].isBit2;
                        workBit &= 0x80;
                        readBuffer.floorData[x, y].isPlusTurnBit = (byte)((workBit == 0) ? 0 : 1);
                    }
                }

                if (reader.ReadString() != "delayEvent") {
                    DebugPrint("v10 read中 header not found delayEvent");
                    return false;
                }

                // Each delay event record is two strings, a Single, a Boolean and two position
                // bytes, in that order. Records are appended to delayEventList in stream order.
                for (int i = 0; i < readBuffer.stageHeaderData.delayEventCount; ++i) {
                    LOADSAVE.DelayEvent workDelayEvent = new LOADSAVE.DelayEvent();

                    workDelayEvent.function = reader.ReadString();
                    workDelayEvent.param = reader.ReadString();
                    workDelayEvent.delayTime = reader.ReadSingle();
                    workDelayEvent.deleteFlag = reader.ReadBoolean();
                    workDelayEvent.position_x = reader.ReadByte();
                    workDelayEvent.position_y = reader.ReadByte();
                    readBuffer.delayEventList.Add(workDelayEvent);
                }

                if (reader.ReadString() != "triggerEvent") {
                    DebugPrint("v10 read中 header not found triggerEvent");
                    return false;
                }

                // Each trigger event record is three strings followed by four bytes: position x,
                // position y, trigger type and active flag. isActiveBit is kept as the raw byte
                // with no masking.
                for (int i = 0; i < readBuffer.stageHeaderData.triggerEventCount; ++i) {
                    LOADSAVE.TriggerEvent workTriggerEvent = new LOADSAVE.TriggerEvent();

                    workTriggerEvent.targetId = reader.ReadString();
                    workTriggerEvent.command = reader.ReadString();
                    workTriggerEvent.goalCommand = reader.ReadString();
                    workTriggerEvent.position_x = reader.ReadByte();
                    workTriggerEvent.position_y = reader.ReadByte();
                    workTriggerEvent.triggerType = reader.ReadByte();
                    workTriggerEvent.isActiveBit = reader.ReadByte();
                    readBuffer.triggerEventList.Add(workTriggerEvent);
                }

                if (reader.ReadString() != "player") {
                    DebugPrint("v10 read中 header not found player");
                    return false;
                }

                // playerData is the only target reset before filling. Any player field this layout
                // does not carry therefore ends at whatever Reset gives it, not at a value left
                // from an earlier load.
                readBuffer.playerData.Reset();

                readBuffer.playerData.exParam = reader.ReadString();
                readBuffer.playerData.recoveryPoint = reader.ReadSingle();
                readBuffer.playerData.stepRate = reader.ReadSingle();
                readBuffer.playerData.burstRate = reader.ReadSingle();
                readBuffer.playerData.goldRate = reader.ReadSingle();
                readBuffer.playerData.expRate = reader.ReadSingle();
                // experience and visitRoomBit are UInt32. The run of stats from gold through
                // maxSatiety is UInt16, so each holds 0 to 65535, while agilityCounter and agility
                // are signed Int16.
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

                // The status counters are thirty consecutive bytes, one per status, in this fixed
                // order. They are followed by strength, maxStrength, additionalHunger and
                // hungerCounter, also one byte each.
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
                // One byte packs three per-turn brave skill flags in bits 0x01, 0x02 and 0x04;
                // higher bits are read but not kept. For example, 0x05 gives bit0 = 1, bit1 = 0
                // and bit2 = 1.
                byte braveSkillAndElements = reader.ReadByte();
                workBit = braveSkillAndElements;
                workBit &= 0x01;
                readBuffer.playerData.braveSkillsInTurnBit0 = (byte)((workBit == 0) ? 0 : 1);
                workBit = braveSkillAndElements;
                workBit &= 0x02;
                readBuffer.playerData.braveSkillsInTurnBit1 = (byte)((workBit == 0) ? 0 : 1);
                workBit = braveSkillAndElements;
                workBit &= 0x04;
                readBuffer.playerData.braveSkillsInTurnBit2 = (byte)((workBit == 0) ? 0 : 1);

                readBuffer.playerData.killCountInTurn = reader.ReadInt32();
                readBuffer.playerData.killChainCount = reader.ReadInt32();
                readBuffer.playerData.overkillCount = reader.ReadInt32();
                readBuffer.playerData.killType = reader.ReadInt32();
                readBuffer.playerData.killTypeParam = reader.ReadInt32();
                readBuffer.playerData.braveChainCount = reader.ReadInt32();
                readBuffer.playerData.isBit1 = reader.ReadByte();
                readBuffer.playerData.isBit2 = reader.ReadByte();
                // The play counters are not part of the version 10 layout. They are set to zero
                // here instead of being read, and no bytes are consumed for them.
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

                // Exactly three fang slots follow, each a string, four Int32 values and a Boolean.
                // The fang arrays on playerData need at least three entries; otherwise the index
                // exception is caught below and the load fails.
                for (int fang = 0; fang < 3; ++fang) {
                    readBuffer.playerData.fangSkillparam[fang] = reader.ReadString();
                    readBuffer.playerData.fangId[fang] = reader.ReadInt32();
                    readBuffer.playerData.fangBurstCost[fang] = reader.ReadInt32();
                    readBuffer.playerData.fangBurstPoint[fang] = reader.ReadInt32();
                    readBuffer.playerData.fangSkillCooldown[fang] = reader.ReadInt32();
                    readBuffer.playerData.fangBursted[fang] = reader.ReadBoolean();
                }

                // Eight element pairs follow, stored interleaved as attack then defense for each
                // element index, not as all attacks followed by all defenses.
                for (int i = 0; i < 8; ++i) {
                    readBuffer.playerData.elementAttack[i] = reader.ReadInt16();
                    readBuffer.playerData.elementDefense[i] = reader.ReadInt16();
                }

                // The player flag bytes are split here, but their raw values were read earlier
                // with the other player fields, so this position does not affect the stream. From
                // isBit1 only 0x01 is used. From isBit2, bits 0x01 to 0x08 give night eye,
                // compulsion turn recovery, used item and used skill.
                workBit = readBuffer.playerData.isBit1;
                workBit &= 0x01;
                readBuffer.playerData.isActiveTurnBit = (byte)((workBit == 0) ? 0 : 1);
                workBit = readBuffer.playerData.isBit2;
                workBit &= 0x01;
                readBuffer.playerData.isNightEyeBit = (byte)((workBit == 0) ? 0 : 1);
                workBit = readBuffer.playerData.isBit2;
                workBit &= 0x02;
                readBuffer.playerData.isCompulsionTurnRecoveryBit = (byte)((workBit == 0) ? 0 : 1);
                workBit = readBuffer.playerData.isBit2;
                workBit &= 0x04;
                readBuffer.playerData.isUsedItemBit = (byte)((workBit == 0) ? 0 : 1);
                workBit = readBuffer.playerData.isBit2;
                workBit &= 0x08;
                readBuffer.playerData.isUsedSkillBit = (byte)((workBit == 0) ? 0 : 1);

                if (reader.ReadString() != "playerBag") {
                    DebugPrint("v10 read中 header not found playerBag");
                    return false;
                }

                // playerBagCount from the stage header sets the number of bag records. Each record
                // is a string, an Int64 sort value, a UInt16 id and eight bytes; the last byte
                // packs six flags in bits 0x01 to 0x20.
                for (int i = 0; i < readBuffer.stageHeaderData.playerBagCount; ++i) {
                    LOADSAVE.PlayerBag workPlayerBag = new LOADSAVE.PlayerBag();
                    workPlayerBag.exParam = reader.ReadString();
                    workPlayerBag.sortValue = reader.ReadInt64();
                    workPlayerBag.excelId = reader.ReadUInt16();
                    workPlayerBag.itemNo = reader.ReadByte();
                    workPlayerBag.durability = reader.ReadByte();
                    workPlayerBag.attackAdjust = reader.ReadByte();
                    workPlayerBag.defenseAdjust = reader.ReadByte();
                    workPlayerBag.attackPercent = reader.ReadByte();
                    workPlayerBag.defensePercent = reader.ReadByte();
                    workPlayerBag.stackCount = reader.ReadByte();
                    workPlayerBag.isBit = reader.ReadByte();

                    // For example, isBit = 0x0A marks the entry as equipment (0x02) and cursed
                    // (0x08) and leaves the other four flags at 0.
                    workBit = workPlayerBag.isBit;
                    workBit &= 0x01;
                    workPlayerBag.isGetNotificationBit = (byte)((workBit == 0) ? 0 : 1);
                    workBit = workPlayerBag.isBit;
                    workBit &= 0x02;
                    workPlayerBag.isEquipmentBit = (byte)((workBit == 0) ? 0 : 1);
                    workBit = workPlayerBag.isBit;
                    workBit &= 0x04;
                    workPlayerBag.isJudgeBit = (byte)((workBit == 0) ? 0 : 1);
                    workBit = workPlayerBag.isBit;
                    workBit &= 0x08;
                    workPlayerBag.isCurseBit = (byte)((workBit == 0) ? 0 : 1);
                    workBit = workPlayerBag.isBit;
                    workBit &= 0x10;
                    workPlayerBag.isCoatingBit = (byte)((workBit == 0) ? 0 : 1);
                    workBit = workPlayerBag.isBit;
                    workBit &= 0x20;
                    workPlayerBag.isPickupedBit = (byte)((workBit == 0) ? 0 : 1);
                    readBuffer.playerBagList.Add(workPlayerBag);
                }

                if (reader.ReadString() != "enemy") {
                    DebugPrint("v10 read中 header not found enemy");
                    return false;
                }

                // Each enemy record has a fixed shape: two strings, five Singles, six Int32
                // values, twelve UInt16 stats, two Int16 agility values, then forty-four bytes
                // ending with isBit1, isBit2 and paramBit.
                for (int i = 0; i < readBuffer.stageHeaderData.enemyCount; ++i) {
                    LOADSAVE.Enemy workEnemy = new LOADSAVE.Enemy();
                    workEnemy.exParam = reader.ReadString();
                    workEnemy.driverParam = reader.ReadString();
                    workEnemy.powerUpValue = reader.ReadSingle();
                    workEnemy.param1Float = reader.ReadSingle();
                    workEnemy.param2Float = reader.ReadSingle();
                    workEnemy.param3Float = reader.ReadSingle();
                    workEnemy.param4Float = reader.ReadSingle();
                    workEnemy.param1Int = reader.ReadInt32();
                    workEnemy.param2Int = reader.ReadInt32();
                    workEnemy.param3Int = reader.ReadInt32();
                    workEnemy.param4Int = reader.ReadInt32();
                    workEnemy.excelId = reader.ReadInt32();
                    workEnemy.mimeticExcelId = reader.ReadInt32();
                    workEnemy.hitPoint = reader.ReadUInt16();
                    workEnemy.maxHitPoint = reader.ReadUInt16();
                    workEnemy.tacticalPoint = reader.ReadUInt16();
                    workEnemy.attack = reader.ReadUInt16();
                    workEnemy.defense = reader.ReadUInt16();
                    workEnemy.haveExperience = reader.ReadUInt16();
                    workEnemy.haveGold = reader.ReadUInt16();
                    workEnemy.haveFangNo = reader.ReadUInt16();
                    workEnemy.haveFangLevel = reader.ReadUInt16();
                    workEnemy.haveFangPlusHp = reader.ReadUInt16();
                    workEnemy.haveFangPlusAttack = reader.ReadUInt16();
                    workEnemy.haveFangPlusDefense = reader.ReadUInt16();
                    workEnemy.agilityCounter = reader.ReadInt16();
                    workEnemy.agility = reader.ReadInt16();
                    workEnemy.enemyNo = reader.ReadByte();
                    workEnemy.position_x = reader.ReadByte();
                    workEnemy.position_y = reader.ReadByte();
                    workEnemy.targetPosition_x = reader.ReadByte();
                    workEnemy.targetPosition_y = reader.ReadByte();
                    workEnemy.direction = reader.ReadByte();
                    workEnemy.level = reader.ReadByte();
                    workEnemy.moveWaitCounter = reader.ReadByte();
                    workEnemy.sleepRateCount = reader.ReadByte();
                    workEnemy.deepSleepRateCount = reader.ReadByte();
                    workEnemy.dormantRateCount = reader.ReadByte();
                    workEnemy.bindRateCount = reader.ReadByte();
                    workEnemy.bind2RateCount = reader.ReadByte();
                    workEnemy.stunRateCount = reader.ReadByte();
                    workEnemy.poisonRateCount = reader.ReadByte();
                    workEnemy.paralysisRateCount = reader.ReadByte();
                    workEnemy.blindRateCount = reader.ReadByte();
                    workEnemy.hallucinatoryRateCount = reader.ReadByte();
                    workEnemy.confuseRateCount = reader.ReadByte();
                    workEnemy.petrificationRateCount = reader.ReadByte();
                    workEnemy.weakenedRateCount = reader.ReadByte();
                    workEnemy.powerUpRateCount = reader.ReadByte();
                    workEnemy.powerDownRateCount = reader.ReadByte();
                    workEnemy.berserkRateCount = reader.ReadByte();
                    workEnemy.protectRateCount = reader.ReadByte();
                    workEnemy.silenceRateCount = reader.ReadByte();
                    workEnemy.silence2RateCount = reader.ReadByte();
                    workEnemy.shellRateCount = reader.ReadByte();
                    workEnemy.sneakRateCount = reader.ReadByte();
                    workEnemy.invisibleRateCount = reader.ReadByte();
                    workEnemy.regenRateCount = reader.ReadByte();
                    workEnemy.hasteRateCount = reader.ReadByte();
                    workEnemy.slowRateCount = reader.ReadByte();
                    workEnemy.invincibleRateCount = reader.ReadByte();
                    workEnemy.sleepParalysisRateCount = reader.ReadByte();
                    workEnemy.haveItemNo = reader.ReadByte();
                    workEnemy.inRoomNo = reader.ReadByte();
                    workEnemy.turnCounter = reader.ReadByte();
                    workEnemy.elementType = reader.ReadByte();
                    workEnemy.actionMode = reader.ReadByte();
                    workEnemy.moveStopCounter = reader.ReadByte();
                    workEnemy.isBit1 = reader.ReadByte();
                    workEnemy.isBit2 = reader.ReadByte();
                    workEnemy.paramBit = reader.ReadByte();
                    // Only bit 0x01 of isBit1 and bits 0x01 to 0x08 of isBit2 are split out.
                    // paramBit is kept raw.
                    workBit = workEnemy.isBit1;
                    workBit &= 0x01;
                    workEnemy.isActiveTurnBit = (byte)((workBit == 0) ? 0 : 1);
                    workBit = workEnemy.isBit2;
                    workBit &= 0x01;
                    workEnemy.isViewPlayerBit = (byte)((workBit == 0) ? 0 : 1);
                    workBit = workEnemy.isBit2;
                    workBit &= 0x02;
                    workEnemy.isAttackedPlayerBit = (byte)((workBit == 0) ? 0 : 1);
                    workBit = workEnemy.isBit2;
                    workBit &= 0x04;
                    workEnemy.isMinimapBit = (byte)((workBit == 0) ? 0 : 1);
                    workBit = workEnemy.isBit2;
                    workBit &= 0x08;
                    workEnemy.isEscapePlayerBit = (byte)((workBit == 0) ? 0 : 1);
                    // isDangerEscapeBit has no stored source in this layout, so it always starts
                    // at 0 after a version 10 load.
                    workEnemy.isDangerEscapeBit = 0;
                    readBuffer.enemyList.Add(workEnemy);
                }

                if (reader.ReadString() != "item") {
                    DebugPrint("v10 read中 header not found item");
                    return false;
                }

                // Item records resemble bag records, but they have no sort value and store
                // stackCount as a UInt16 read right after the id, before the byte fields.
                for (int i = 0; i < readBuffer.stageHeaderData.itemCount; ++i) {
                    LOADSAVE.Item workItem = new LOADSAVE.Item();
                    workItem.exParam = reader.ReadString();
                    workItem.excelId = reader.ReadUInt16();
                    workItem.stackCount = reader.ReadUInt16();
                    workItem.itemNo = reader.ReadByte();
                    workItem.durability = reader.ReadByte();
                    workItem.attackAdjust = reader.ReadByte();
                    workItem.defenseAdjust = reader.ReadByte();
                    workItem.attackPercent = reader.ReadByte();
                    workItem.defensePercent = reader.ReadByte();
                    workItem.isBit = reader.ReadByte();

                    // Item flags use bits 0x01 to 0x20 and 0x80; bit 0x40 is not split out. Here
                    // 0x02 is the floor flag, whereas bag entries use 0x02 for equipment.
                    workBit = workItem.isBit;
                    workBit &= 0x01;
                    workItem.isGetNotificationBit = (byte)((workBit == 0) ? 0 : 1);
                    workBit = workItem.isBit;
                    workBit &= 0x02;
                    workItem.isFloorBit = (byte)((workBit == 0) ? 0 : 1);
                    workBit = workItem.isBit;
                    workBit &= 0x04;
                    workItem.isJudgeBit = (byte)((workBit == 0) ? 0 : 1);
                    workBit = workItem.isBit;
                    workBit &= 0x08;
                    workItem.isCurseBit = (byte)((workBit == 0) ? 0 : 1);
                    workBit = workItem.isBit;
                    workBit &= 0x10;
                    workItem.isCoatingBit = (byte)((workBit == 0) ? 0 : 1);
                    workBit = workItem.isBit;
                    workBit &= 0x20;
                    workItem.isPickupedBit = (byte)((workBit == 0) ? 0 : 1);
                    workBit = workItem.isBit;
                    workBit &= 0x80;
                    workItem.isShowBit = (byte)((workBit == 0) ? 0 : 1);
                    readBuffer.itemList.Add(workItem);
                }

                if (reader.ReadString() != "mapdata1") {
                    DebugPrint("v10 read中 header not found mapdata1");
                    return false;
                }

                // mapdata1 holds one byte per cell, in the same y-outer, x-inner order as the
                // floor grid. Bit 0x10 marks a start point and 0x20 a teleport point. The low four
                // bits hold a goal value from 1 to 15, with 0 meaning no goal.
                for (int y = 0; y < MAP.CONST.MAX_HEIGHT; ++y) {
                    for (int x = 0; x < MAP.CONST.MAX_WIDTH; ++x) {
                        workBit = reader.ReadByte();

                        if ((workBit & 0x10) != 0) {
                            readBuffer.startPointList.Add(new POINT(x, y));
                        }

                        if ((workBit & 0x20) != 0) {
                            readBuffer.teleportPointList.Add(new POINT(x, y));
                        }

                        // Masking after the two point checks leaves only the goal nibble. For
                        // example, a byte of 0x23 at (4, 7) adds (4, 7) to teleportPointList and a
                        // goal (4, 7, 3) to goalPointList, while a byte of 0x10 adds only a start
                        // point.
                        workBit &= 0x0f;

                        if (workBit != 0) {
                            readBuffer.goalPointList.Add(new POINTINT(x, y, workBit));
                        }
                    }
                }

                if (reader.ReadString() != "mapdata2") {
                    DebugPrint("v10 read中 header not found mapdata2");
                    return false;
                }

                // Rooms are numbered from 1 to maxRoomNo inclusive. A maxRoomNo of 0 reads no
                // rooms, and roomDict gains no entries here.
                readBuffer.maxRoomNo = reader.ReadUInt16();

                for (int roomNo = 1; roomNo <= readBuffer.maxRoomNo; ++roomNo) {
                    MAP.ROOM.DATA data = new MAP.ROOM.DATA();

                    // Each room is an event string, then a UInt16 count of cells stored as two
                    // UInt16 coordinates each, then a UInt16 count of mask key/value pairs stored
                    // as UInt16s. workBit counts down in both loops, so a count of 0 skips the
                    // loop.
                    data.eventCommand = reader.ReadString();
                    workBit = reader.ReadUInt16();

                    for (; workBit > 0; --workBit) {
                        POINT point = new POINT();

                        point.x = reader.ReadUInt16();
                        point.y = reader.ReadUInt16();
                        data.position.Add(point);
                    }

                    workBit = reader.ReadUInt16();

                    for (; workBit > 0; --workBit) {
                        int key = reader.ReadUInt16();
                        int value = reader.ReadUInt16();

                        data.maskPattern.Add(key, value);
                    }

                    readBuffer.roomDict.Add(roomNo, data);
                }

                if (reader.ReadString() != "mapdata3") {
                    DebugPrint("v10 read中 header not found mapdata3");
                    return false;
                }

                // The number of enemy kinds is a single byte, read once when the loop starts. Each
                // kind is a UInt16 id, a UInt16 count, then that many entries of an x byte, a y
                // byte and an Int32 value, with the list sized to count up front. For example,
                // kind count 1, id 12 and count 2 yield one dictionary entry holding two points.
                for (int enemycountOfKind = reader.ReadByte(), i = 0; i < enemycountOfKind; ++i) {
                    int excelId = reader.ReadUInt16();
                    int count = reader.ReadUInt16();
                    List<POINTINT> list = new List<POINTINT>(count);
                    
                    for (; count > 0; --count) {
                        POINTINT value = new POINTINT();

                        value.x = reader.ReadByte();
                        value.y = reader.ReadByte();
                        value.Value = reader.ReadInt32();
                        list.Add(value);
                    }
                    readBuffer.enemyTypeDict.Add(excelId, list);
                }

                // Reaching here means every section tag matched and every record was read. Any
                // bytes after mapdata3 are not examined.
                return true;
            } catch (Exception e) {
                // The exception text goes only to the debug log. The caller sees only false, and
                // readBuffer keeps whatever was read before the failure.
                DebugPrint("v10 read中 error:" + e);
            }
            return false;
        }
        #endregion 読み込みバッファ v10対応
    }
}
