/*
 * Reads one save in the version-9 binary layout from a BinaryReader into the shared readBuffer,
 * one field at a time, in a fixed order that the stream must follow exactly. The stream is split
 * into sections (stage, floor, delayEvent, triggerEvent, player, playerBag, enemy, item, mapdata1
 * to mapdata3). Each section is preceded by a length-prefixed tag string that is checked before
 * the section is read, so a read that has drifted out of step shows up as a tag mismatch at the
 * next section. Counts read in the stage section decide how many records the later list sections
 * read, while the floor and mapdata1 grids cover the fixed MAP.CONST width and height. Packed flag
 * bytes are kept as read and also unpacked into one field per bit. The method returns true only
 * after the last section; a tag mismatch or any exception returns false and leaves readBuffer
 * holding whatever was read up to that point.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;



using RogueLib.LOADSAVE;

namespace RogueLib
{
    public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager>
    {
        /// <summary>
        /// Load v9
        /// </summary>
        private bool LoadBufferVersion9(BinaryReader reader)
        {
            // Any exception thrown while reading lands in the catch below and becomes a false
            // return, for example EndOfStreamException from a truncated stream.
            try
            {
                // Header データ
                readBuffer.gameHeaderData.isStartBit = reader.ReadByte();
                // The header has no tag of its own, so reading runs straight on from the start
                // byte. Each ReadString consumes a 7-bit-encoded length prefix and then that many
                // bytes, so strings take variable space and every later offset depends on their
                // lengths.
                readBuffer.gameHeaderData.gameSeed = reader.ReadInt32();
                readBuffer.gameHeaderData.stageDropFangs = reader.ReadString();
                readBuffer.gameHeaderData.bgmAfterContinue = reader.ReadString();
                readBuffer.gameHeaderData.playGuid = reader.ReadString();
                readBuffer.gameHeaderData.exParam = reader.ReadString();
                // ReadSingle consumes four bytes. The two step counts below are UInt16, so each
                // holds 0 to 65535.
                readBuffer.gameHeaderData.playTime = reader.ReadSingle();
                readBuffer.gameHeaderData.stageStepCount = reader.ReadUInt16();
                readBuffer.gameHeaderData.floorStepCount = reader.ReadUInt16();
                // The packed byte is stored as read, and its bits are also unpacked into separate
                // fields.
                readBuffer.gameHeaderData.isBit1 = reader.ReadByte();
                // Only bit 0 is tested here. For example, isBit1 = 0x05 masks to 1, so isClear
                // becomes true, and isBit1 = 0x04 masks to 0, so isClear becomes false.
                var _bd1 = readBuffer.gameHeaderData.isBit1;
                _bd1 &= (1 << 0); readBuffer.gameHeaderData.isClear = _bd1 == 0 ? false : true;

                // ステージ数カウントヘッダチェック
                if (reader.ReadString() != "stage") { DebugPrint("v9 read中 header not found stage"); return false; }

                // ステージデータ
                readBuffer.stageHeaderData.exParam = reader.ReadString();
                // Seed, random counter and the three ids are four-byte little-endian signed
                // integers, as BinaryReader always reads them.
                readBuffer.stageHeaderData.stageSeed = reader.ReadInt32();
                readBuffer.stageHeaderData.randomCounter = reader.ReadInt32();
                readBuffer.stageHeaderData.dungeonId = reader.ReadInt32();
                readBuffer.stageHeaderData.stageId = reader.ReadInt32();
                readBuffer.stageHeaderData.nextStageId = reader.ReadInt32();
                // ReadBoolean consumes one byte and treats any non-zero value as true.
                readBuffer.stageHeaderData.isTeleportReadyFlag = reader.ReadBoolean();
                // These five one-byte counts, 0 to 255 each, set how many records the delayEvent,
                // triggerEvent, playerBag, enemy and item sections read later. They must therefore
                // be read here, before those sections, and in this order.
                readBuffer.stageHeaderData.delayEventCount = reader.ReadByte();
                readBuffer.stageHeaderData.triggerEventCount = reader.ReadByte();
                readBuffer.stageHeaderData.playerBagCount = reader.ReadByte();
                readBuffer.stageHeaderData.enemyCount = reader.ReadByte();
                readBuffer.stageHeaderData.itemCount = reader.ReadByte();

                // 床グリッド情報ヘッダチェック
                if (reader.ReadString() != "floor") { DebugPrint("v9 read中 header not found floor"); return false; }

                // 床グリッド情報
                for (var y = 0; y < MAP.CONST.MAX_HEIGHT; ++y)
                {
                    // The grid is read row by row with x as the inner loop, so cell (1,0) follows
                    // (0,0), and (0,1) comes only after the whole first row.
                    for (var x = 0; x < MAP.CONST.MAX_WIDTH; ++x)
                    {
                        // Each cell begins with its two variable-length strings and then has 24
                        // fixed bytes: four UInt16 chip ids and sixteen single bytes.
                        readBuffer.floorData[x, y].eventCommand = reader.ReadString();
                        readBuffer.floorData[x, y].goalCommand = reader.ReadString();

                        // The four map chip ids are UInt16 values, two bytes each, read in base,
                        // back, back-front, front order.
                        readBuffer.floorData[x, y].baseMapChipId = reader.ReadUInt16();
                        readBuffer.floorData[x, y].backMapChipId = reader.ReadUInt16();
                        readBuffer.floorData[x, y].backFrontMapChipId = reader.ReadUInt16();
                        readBuffer.floorData[x, y].frontMapChipId = reader.ReadUInt16();

                        // Room, enemy and item numbers and the trap id are one byte each, so each
                        // is limited to 0 to 255.
                        readBuffer.floorData[x, y].roomNo = reader.ReadByte();
                        readBuffer.floorData[x, y].enemyNo = reader.ReadByte();
                        readBuffer.floorData[x, y].itemNo = reader.ReadByte();
                        readBuffer.floorData[x, y].trapExcelId = reader.ReadByte();

                        // The remaining per-cell bytes are stored exactly as read; none of them is
                        // unpacked here except the two isBit bytes below.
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

                        // Both packed bytes are kept raw, and the steps that follow copy single
                        // bits into 0/1 byte fields.
                        readBuffer.floorData[x, y].isBit1 = reader.ReadByte();
                        readBuffer.floorData[x, y].isBit2 = reader.ReadByte();

                        // Each flag reloads the raw byte before masking, because the mask
                        // overwrites _b. For example, isBit1 = 0x83 gives isDoorBit = 1 from bit
                        // 7, and gives isHazeBit = 1 and isFogBit = 1 from bits 0 and 1, while
                        // walk, teleport and mist stay 0.
                        var _b = readBuffer.floorData[x, y].isBit1;
                        _b &= 1 << 7; readBuffer.floorData[x, y].isDoorBit = (byte)(_b == 0 ? 0 : 1);
                        _b = readBuffer.floorData[x, y].isBit1;
                        _b &= 1 << 6; readBuffer.floorData[x, y].isWalkBit = (byte)(_b == 0 ? 0 : 1);
                        _b = readBuffer.floorData[x, y].isBit1;
                        _b &= 1 << 5; readBuffer.floorData[x, y].isTeleportBit = (byte)(_b == 0 ? 0 : 1);
                        _b = readBuffer.floorData[x, y].isBit1;
                        // Haze, fog and mist come from the low bits 0 to 2. Bits 3 and 4 of isBit1
                        // are not turned into fields here.
                        _b &= 1 << 0; readBuffer.floorData[x, y].isHazeBit = (byte)(_b == 0 ? 0 : 1);
                        _b = readBuffer.floorData[x, y].isBit1;
                        _b &= 1 << 1; readBuffer.floorData[x, y].isFogBit = (byte)(_b == 0 ? 0 : 1);
                        _b = readBuffer.floorData[x, y].isBit1;
                        _b &= 1 << 2; readBuffer.floorData[x, y].isMistBit = (byte)(_b == 0 ? 0 : 1);

                        // From isBit2 only bits 1 to 7 are unpacked, one flag each. For example,
                        // isBit2 = 0x22 sets isMonsterHouseBit from bit 1 and isViewmapBit from
                        // bit 5.
                        _b = readBuffer.floorData[x, y].isBit2;
                        _b &= 1 << 1; readBuffer.floorData[x, y].isMonsterHouseBit = (byte)(_b == 0 ? 0 : 1);
                        _b = readBuffer.floorData[x, y].isBit2;
                        _b &= 1 << 2; readBuffer.floorData[x, y].isViewTrapBit = (byte)(_b == 0 ? 0 : 1);
                        _b = readBuffer.floorData[x, y].isBit2;
                        _b &= 1 << 3; readBuffer.floorData[x, y].isBossHouseBit = (byte)(_b == 0 ? 0 : 1);
                        _b = readBuffer.floorData[x, y].isBit2;
                        _b &= 1 << 4; readBuffer.floorData[x, y].isWalkmapBit = (byte)(_b == 0 ? 0 : 1);
                        _b = readBuffer.floorData[x, y].isBit2;
                        _b &= 1 << 5; readBuffer.floorData[x, y].isViewmapBit = (byte)(_b == 0 ? 0 : 1);
                        _b = readBuffer.floorData[x, y].isBit2;
                        _b &= 1 << 6; readBuffer.floorData[x, y].isMinimapBit = (byte)(_b == 0 ? 0 : 1);
                        _b = readBuffer.floorData[x, y].isBit2;
                        _b &= 1 << 7; readBuffer.floorData[x, y].isPlusTurnBit = (byte)(_b == 0 ? 0 : 1);
                    }
                }

                // 遅延イベント情報ヘッダチェック
                if (reader.ReadString() != "delayEvent") { DebugPrint("v9 read中 header not found delayEvent"); return false; }
        
                // 遅延イベント情報
                for (var i = 0; i < readBuffer.stageHeaderData.delayEventCount; ++i)
                {
                    // A fresh DelayEvent is built for each of the delayEventCount records that the
                    // stage header announced. When the count is 0, no bytes are read between the
                    // two tags.
                    DelayEvent _dat = new DelayEvent();

                    _dat.function = reader.ReadString();
                    _dat.param = reader.ReadString();
                    // Delay time is a four-byte float and the delete flag is a one-byte bool. The
                    // position is two bytes, so each coordinate is 0 to 255.
                    _dat.delayTime = reader.ReadSingle();
                    _dat.deleteFlag = reader.ReadBoolean();
                    _dat.position_x = reader.ReadByte();
                    _dat.position_y = reader.ReadByte();

                    // Add appends, so the records are placed after anything
                    // readBuffer.delayEventList already held.
                    readBuffer.delayEventList.Add(_dat);
                }

                // 判定イベント情報ヘッダチェック
                if (reader.ReadString() != "triggerEvent") { DebugPrint("v9 read中 header not found triggerEvent"); return false; }

                // 判定イベント情報
                for (var i = 0; i < readBuffer.stageHeaderData.triggerEventCount; ++i)
                {
                    // One TriggerEvent is read for each of triggerEventCount records, in the same
                    // append-only way as the delay events.
                    TriggerEvent _dat = new TriggerEvent();

                    _dat.targetId = reader.ReadString();
                    _dat.command = reader.ReadString();
                    _dat.goalCommand = reader.ReadString();
                    _dat.position_x = reader.ReadByte();
                    _dat.position_y = reader.ReadByte();
                    // Trigger type and the active flag are single bytes stored as read, without
                    // unpacking.
                    _dat.triggerType = reader.ReadByte();
                    _dat.isActiveBit = reader.ReadByte();

                    readBuffer.triggerEventList.Add(_dat);
                }

                // プレイヤー情報ヘッダチェック
                if (reader.ReadString() != "player") { DebugPrint("v9 read中 header not found player"); return false; }

                // プレイヤー情報
                readBuffer.playerData.Reset();

                // Every field assigned after Reset is read from the stream, except the brave-skill
                // bits and counters that are set to 0 further down.
                readBuffer.playerData.exParam = reader.ReadString();
                // Five consecutive four-byte floats: recovery point and then the step, burst, gold
                // and exp rates.
                readBuffer.playerData.recoveryPoint = reader.ReadSingle();
                readBuffer.playerData.stepRate = reader.ReadSingle();
                readBuffer.playerData.burstRate = reader.ReadSingle();
                readBuffer.playerData.goldRate = reader.ReadSingle();
                readBuffer.playerData.expRate = reader.ReadSingle();
                // Experience and visitRoomBit are unsigned 32-bit values, so visitRoomBit has room
                // for 32 separate bits.
                readBuffer.playerData.experience = reader.ReadUInt32();
                readBuffer.playerData.visitRoomBit = reader.ReadUInt32();

                // From here the core stats and the adjust values are all UInt16, two bytes each,
                // read in the listed order.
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

                // The agility values are signed 16-bit, unlike the unsigned stats around them, so
                // negative values survive the load.
                readBuffer.playerData.agilityCounter = reader.ReadInt16();
                readBuffer.playerData.agility = reader.ReadInt16();

                // The two strings sit between the numeric fields, so their lengths shift the
                // offset of every byte that follows.
                readBuffer.playerData.name = reader.ReadString();
                readBuffer.playerData.getFangs = reader.ReadString();

                // Position and direction are single bytes, so player coordinates are limited to 0
                // to 255.
                readBuffer.playerData.position_x = reader.ReadByte();
                readBuffer.playerData.position_y = reader.ReadByte();
                readBuffer.playerData.direction = reader.ReadByte();

                readBuffer.playerData.attackPercent = reader.ReadByte();
                readBuffer.playerData.defensePercent = reader.ReadByte();
                readBuffer.playerData.strengthPercent = reader.ReadByte();
                readBuffer.playerData.inRoomNo = reader.ReadByte();
                // Each status counter that follows takes exactly one byte. Their order must match
                // the stream one for one, because inserting or dropping one shifts every later
                // player field.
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
                // Four one-byte bools, where any non-zero byte counts as true.
                readBuffer.playerData.nextAttackMustHit = reader.ReadBoolean();
                readBuffer.playerData.nextAttackMustCritical = reader.ReadBoolean();
                readBuffer.playerData.braveChainInTurn = reader.ReadBoolean();
                readBuffer.playerData.braveSkillInTurn = reader.ReadBoolean();

                // These three bit fields are not read from the stream in this layout. They are set
                // to zero so that they do not keep earlier values.
                readBuffer.playerData.braveSkillsInTurnBit0 = 0;
                readBuffer.playerData.braveSkillsInTurnBit1 = 0;
                readBuffer.playerData.braveSkillsInTurnBit2 = 0;

                // Six signed four-byte kill and chain counters.
                readBuffer.playerData.killCountInTurn = reader.ReadInt32();
                readBuffer.playerData.killChainCount = reader.ReadInt32();
                readBuffer.playerData.overkillCount = reader.ReadInt32();
                readBuffer.playerData.killType = reader.ReadInt32();
                readBuffer.playerData.killTypeParam = reader.ReadInt32();
                readBuffer.playerData.braveChainCount = reader.ReadInt32();

                // Both packed bytes are read now, but they are unpacked only after the fang and
                // element loops. Reading them later would misplace them, because the loops consume
                // bytes.
                readBuffer.playerData.isBit1 = reader.ReadByte();
                readBuffer.playerData.isBit2 = reader.ReadByte();

                // These counters are not read from the stream in this layout. They are zeroed
                // here, and no bytes are consumed for them.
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
                // Three fang slots are read one slot at a time, with all six values for slot 0
                // before slot 1. Each slot is a string, four Int32s and a bool.
                for (var i = 0; i < 3; ++i)
                {
                    readBuffer.playerData.fangSkillparam[i] = reader.ReadString();
                    readBuffer.playerData.fangId[i] = reader.ReadInt32();
                    readBuffer.playerData.fangBurstCost[i] = reader.ReadInt32();
                    readBuffer.playerData.fangBurstPoint[i] = reader.ReadInt32();
                    readBuffer.playerData.fangSkillCooldown[i] = reader.ReadInt32();
                    readBuffer.playerData.fangBursted[i] = reader.ReadBoolean();
                }
                // Eight element pairs are read interleaved, attack[0] then defense[0], then
                // attack[1], and so on. They are signed 16-bit values.
                for (var i = 0; i < 8; ++i)
                {
                    readBuffer.playerData.elementAttack[i] = reader.ReadInt16();
                    readBuffer.playerData.elementDefense[i] = reader.ReadInt16();
                }
                // Only bit 0 of isBit1 is used, and bits 0 to 3 of isBit2. For example, isBit2 =
                // 0x0A sets isCompulsionTurnRecoveryBit and isUsedSkillBit to 1, while
                // isNightEyeBit and isUsedItemBit stay 0.
                _bd1 = readBuffer.playerData.isBit1;
                _bd1 &= (1 << 0); readBuffer.playerData.isActiveTurnBit = _bd1 == 0 ? (byte)0 : (byte)1;
                _bd1 = readBuffer.playerData.isBit2;
                _bd1 &= (1 << 0); readBuffer.playerData.isNightEyeBit = _bd1 == 0 ? (byte)0 : (byte)1;
                _bd1 = readBuffer.playerData.isBit2;
                _bd1 &= (1 << 1); readBuffer.playerData.isCompulsionTurnRecoveryBit = _bd1 == 0 ? (byte)0 : (byte)1;
                _bd1 = readBuffer.playerData.isBit2;
                _bd1 &= (1 << 2); readBuffer.playerData.isUsedItemBit = _bd1 == 0 ? (byte)0 : (byte)1;
                _bd1 = readBuffer.playerData.isBit2;
                _bd1 &= (1 << 3); readBuffer.playerData.isUsedSkillBit = _bd1 == 0 ? (byte)0 : (byte)1;

                // プレイヤーバッグヘッダチェック
                if (reader.ReadString() != "playerBag") { DebugPrint("v9 read中 header not found playerBag"); return false; }

                // Reads playerBagCount entries. The count was fixed back in the stage header, so a
                // mismatch here would surface as a wrong "enemy" tag.
                for (var i = 0; i < readBuffer.stageHeaderData.playerBagCount; ++i)
                {
                    PlayerBag _dat = new PlayerBag();

                    _dat.exParam = reader.ReadString();
                    // sortValue is the only eight-byte integer in the bag record.
                    _dat.sortValue = reader.ReadInt64();
                    _dat.excelId = reader.ReadUInt16();
                    _dat.itemNo = reader.ReadByte();
                    _dat.durability = reader.ReadByte();
                    _dat.attackAdjust = reader.ReadByte();
                    _dat.defenseAdjust = reader.ReadByte();
                    _dat.attackPercent = reader.ReadByte();
                    _dat.defensePercent = reader.ReadByte();
                    _dat.stackCount = reader.ReadByte();
                    // The packed flag byte is last in the record, and it is also unpacked below.
                    _dat.isBit = reader.ReadByte();

                    // Bits 0 to 5 map to six flags. For example, isBit = 0x0A gives isEquipmentBit
                    // = 1 and isCurseBit = 1, and the rest 0. Bits 6 and 7 are not unpacked.
                    var _b = _dat.isBit;
                    _b &= 1 << 0; 
                    _dat.isGetNotificationBit = (byte)(_b == 0 ? 0 : 1);
                    _b = _dat.isBit;
                    _b &= 1 << 1; 
                    _dat.isEquipmentBit = (byte)(_b == 0 ? 0 : 1);
                    _b = _dat.isBit;
                    _b &= 1 << 2; 
                    _dat.isJudgeBit = (byte)(_b == 0 ? 0 : 1);
                    _b = _dat.isBit;
                    _b &= 1 << 3; 
                    _dat.isCurseBit = (byte)(_b == 0 ? 0 : 1);
                    _b = _dat.isBit;
                    _b &= 1 << 4; 
                    _dat.isCoatingBit = (byte)(_b == 0 ? 0 : 1);
                    _b = _dat.isBit;
                    _b &= 1 << 5; 
                    _dat.isPickupedBit = (byte)(_b == 0 ? 0 : 1);

                    // Each bag entry is appended in stream order.
                    readBuffer.playerBagList.Add(_dat);
                }

                // エネミーヘッダチェック
                if (reader.ReadString() != "enemy") { DebugPrint("v9 read中 header not found enemy"); return false; }

                // One Enemy is read for each of enemyCount records, with the same append-only
                // handling as the other lists.
                for (var i = 0; i < readBuffer.stageHeaderData.enemyCount; ++i)
                {
                    Enemy _dat = new Enemy();

                    _dat.exParam = reader.ReadString();
                    _dat.driverParam = reader.ReadString();
                    // Five floats come first, then four Int32 parameters, then the two Int32 ids.
                    _dat.powerUpValue = reader.ReadSingle();
                    _dat.param1Float = reader.ReadSingle();
                    _dat.param2Float = reader.ReadSingle();
                    _dat.param3Float = reader.ReadSingle();
                    _dat.param4Float = reader.ReadSingle();

                    _dat.param1Int = reader.ReadInt32();
                    _dat.param2Int = reader.ReadInt32();
                    _dat.param3Int = reader.ReadInt32();
                    _dat.param4Int = reader.ReadInt32();

                    _dat.excelId = reader.ReadInt32();
                    _dat.mimeticExcelId = reader.ReadInt32();

                    // Stats and held values are UInt16, and the two agility values after them are
                    // signed Int16.
                    _dat.hitPoint = reader.ReadUInt16();
                    _dat.maxHitPoint = reader.ReadUInt16();
                    _dat.tacticalPoint = reader.ReadUInt16();
                    _dat.attack = reader.ReadUInt16();
                    _dat.defense = reader.ReadUInt16();

                    _dat.haveExperience = reader.ReadUInt16();
                    _dat.haveGold = reader.ReadUInt16();
                    _dat.haveFangNo = reader.ReadUInt16();
                    _dat.haveFangLevel = reader.ReadUInt16();
                    _dat.haveFangPlusHp = reader.ReadUInt16();
                    _dat.haveFangPlusAttack = reader.ReadUInt16();
                    _dat.haveFangPlusDefense = reader.ReadUInt16();
                    _dat.agilityCounter = reader.ReadInt16();
                    _dat.agility = reader.ReadInt16();

                    // Everything from here to paramBit is one byte per field, including the
                    // positions, so coordinates range from 0 to 255.
                    _dat.enemyNo = reader.ReadByte();
                    _dat.position_x = reader.ReadByte();
                    _dat.position_y = reader.ReadByte();
                    _dat.targetPosition_x = reader.ReadByte();
                    _dat.targetPosition_y = reader.ReadByte();
                    _dat.direction = reader.ReadByte();
                    _dat.level = reader.ReadByte();
                    _dat.moveWaitCounter = reader.ReadByte();
                    _dat.sleepRateCount = reader.ReadByte();
                    _dat.deepSleepRateCount = reader.ReadByte();
                    _dat.dormantRateCount = reader.ReadByte();
                    _dat.bindRateCount = reader.ReadByte();
                    // The enemy record has bind2 and silence2 counters and no eye counters, so its
                    // byte run differs from the player's and cannot be read with the player's
                    // order.
                    _dat.bind2RateCount = reader.ReadByte();
                    _dat.stunRateCount = reader.ReadByte();
                    _dat.poisonRateCount = reader.ReadByte();
                    _dat.paralysisRateCount = reader.ReadByte();
                    _dat.blindRateCount = reader.ReadByte();
                    _dat.hallucinatoryRateCount = reader.ReadByte();
                    _dat.confuseRateCount = reader.ReadByte();
                    _dat.petrificationRateCount = reader.ReadByte();
                    _dat.weakenedRateCount = reader.ReadByte();
                    _dat.powerUpRateCount = reader.ReadByte();
                    _dat.powerDownRateCount = reader.ReadByte();
                    _dat.berserkRateCount = reader.ReadByte();
                    _dat.protectRateCount = reader.ReadByte();
                    _dat.silenceRateCount = reader.ReadByte();
                    _dat.silence2RateCount = reader.ReadByte();
                    _dat.shellRateCount = reader.ReadByte();
                    _dat.sneakRateCount = reader.ReadByte();
                    _dat.invisibleRateCount = reader.ReadByte();
                    _dat.regenRateCount = reader.ReadByte();
                    _dat.hasteRateCount = reader.ReadByte();
                    _dat.slowRateCount = reader.ReadByte();
                    _dat.invincibleRateCount = reader.ReadByte();
                    _dat.sleepParalysisRateCount = reader.ReadByte();

                    _dat.haveItemNo = reader.ReadByte();
                    _dat.inRoomNo = reader.ReadByte();
                    _dat.turnCounter = reader.ReadByte();
                    _dat.elementType = reader.ReadByte();
                    _dat.actionMode = reader.ReadByte();
                    _dat.moveStopCounter = reader.ReadByte();
                    // The two packed bytes and paramBit are stored raw. Only isBit1 and isBit2 are
                    // unpacked below.
                    _dat.isBit1 = reader.ReadByte();
                    _dat.isBit2 = reader.ReadByte();
                    _dat.paramBit = reader.ReadByte();

                    // isActiveTurnBit comes from bit 0 of isBit1, and bits 0 to 3 of isBit2 give
                    // the other four flags. For example, isBit2 = 0x05 sets isViewPlayerBit and
                    // isMinimapBit.
                    var _b = _dat.isBit1;
                    _b &= 1 << 0; 
                    _dat.isActiveTurnBit = (byte)(_b == 0 ? 0 : 1);
                    _b = _dat.isBit2;
                    _b &= 1 << 0; 
                    _dat.isViewPlayerBit = (byte)(_b == 0 ? 0 : 1);
                    _b = _dat.isBit2;
                    _b &= 1 << 1; 
                    _dat.isAttackedPlayerBit = (byte)(_b == 0 ? 0 : 1);
                    _b = _dat.isBit2;
                    _b &= 1 << 2; 
                    _dat.isMinimapBit = (byte)(_b == 0 ? 0 : 1);
                    _b = _dat.isBit2;
                    _b &= 1 << 3; 
                    _dat.isEscapePlayerBit = (byte)(_b == 0 ? 0 : 1);
                    // This flag is not read from the stream in this layout and always starts at 0
                    // after loading.
                    _dat.isDangerEscapeBit = 0;

                    readBuffer.enemyList.Add(_dat);
                }

                // アイテムヘッダチェック
                if (reader.ReadString() != "item") { DebugPrint("v9 read中 header not found item"); return false; }

                // One Item is read for each of itemCount records.
                for (var i = 0; i < readBuffer.stageHeaderData.itemCount; ++i)
                {
                    Item _dat = new Item();

                    _dat.exParam = reader.ReadString();
                    _dat.excelId = reader.ReadUInt16();
                    // Here stackCount is a UInt16, while the bag record reads its stackCount as a
                    // single byte, so the two records are not interchangeable.
                    _dat.stackCount = reader.ReadUInt16();
                    _dat.itemNo = reader.ReadByte();
                    _dat.durability = reader.ReadByte();
                    _dat.attackAdjust = reader.ReadByte();
                    _dat.defenseAdjust = reader.ReadByte();
                    _dat.attackPercent = reader.ReadByte();
                    _dat.defensePercent = reader.ReadByte();
                    // The packed flags come last in the record, and they are also unpacked below.
                    _dat.isBit = reader.ReadByte();

                    // Bits 0 to 5 and bit 7 are unpacked, and bit 6 is skipped. For example, isBit
                    // = 0x82 gives isFloorBit = 1 and isShowBit = 1.
                    var _b = _dat.isBit;
                    _b &= 1 << 0; _dat.isGetNotificationBit = (byte)(_b == 0 ? 0 : 1);
                    _b = _dat.isBit;
                    _b &= 1 << 1; _dat.isFloorBit = (byte)(_b == 0 ? 0 : 1);
                    _b = _dat.isBit;
                    _b &= 1 << 2; _dat.isJudgeBit = (byte)(_b == 0 ? 0 : 1);
                    _b = _dat.isBit;
                    _b &= 1 << 3; _dat.isCurseBit = (byte)(_b == 0 ? 0 : 1);
                    _b = _dat.isBit;
                    _b &= 1 << 4; _dat.isCoatingBit = (byte)(_b == 0 ? 0 : 1);
                    _b = _dat.isBit;
                    _b &= 1 << 5; _dat.isPickupedBit = (byte)(_b == 0 ? 0 : 1);
                    _b = _dat.isBit;
                    _b &= 1 << 7; _dat.isShowBit = (byte)(_b == 0 ? 0 : 1);

                    readBuffer.itemList.Add(_dat);
                }
                // マップデータヘッダチェック
                if (reader.ReadString() != "mapdata1") { DebugPrint("v9 read中 header not found mapdata1"); return false; }

                // One byte per cell, in the same row-major order as the floor grid.
                for (var y = 0; y < MAP.CONST.MAX_HEIGHT; ++y)
                {
                    for (var x = 0; x < MAP.CONST.MAX_WIDTH; ++x)
                    {
                        // Bit 4 marks a start point and bit 5 marks a teleport point. The low four
                        // bits hold a goal value from 1 to 15, and 0 means there is no goal. For
                        // example, 0x23 adds a teleport point and a goal with value 3 at (x, y).
                        // Bits 6 and 7 are ignored.
                        var _b = reader.ReadByte();
                        if ((_b & 0b00010000) != 0) readBuffer.startPointList.Add(new POINT(x, y));
                        if ((_b & 0b00100000) != 0) readBuffer.teleportPointList.Add(new POINT(x, y));
                        _b &= 0b00001111;
                        if (_b != 0) readBuffer.goalPointList.Add(new POINTINT(x, y, _b));
                    }
                }

                // マップデータヘッダチェック
                if (reader.ReadString() != "mapdata2") { DebugPrint("v9 read中 header not found mapdata2"); return false; }

                // The room count is a UInt16. When it is 0, the loop reads nothing and the next
                // tag follows directly.
                readBuffer.maxRoomNo = reader.ReadUInt16();
                // Rooms are numbered from 1 up to and including maxRoomNo and are stored under
                // that number. For example, maxRoomNo = 3 reads rooms 1, 2 and 3.
                for (var No = 1; No <= readBuffer.maxRoomNo; No++)
                {
                    var _dat = new MAP.ROOM.DATA();
                    _dat.eventCommand = reader.ReadString();

                    // A UInt16 count comes first, and then that many (x, y) pairs of two bytes
                    // each, counted down to zero.
                    var _count = reader.ReadUInt16();
                    for (; _count > 0; _count--)
                    {
                        var _POINT = new POINT();
                        // Room coordinates are UInt16 here, unlike the single-byte coordinates
                        // used everywhere else.
                        _POINT.x = reader.ReadUInt16();
                        _POINT.y = reader.ReadUInt16();
                        _dat.position.Add(_POINT);
                    }
                    // The mask list has its own count, read after all positions, and is followed
                    // by its own two-byte coordinate pairs.
                    _count = reader.ReadUInt16();
                    for (; _count > 0; _count--)
                    {
                        var _x = reader.ReadUInt16();
                        var _y = reader.ReadUInt16();
                        _dat.maskPattern.Add(_x, _y);
                    }
                    readBuffer.roomDict.Add(No, _dat);
                }

                // マップデータヘッダチェック
                if (reader.ReadString() != "mapdata3") { DebugPrint("v9 read中 header not found mapdata3"); return false; }


                // The number of enemy-type groups is a single byte, 0 to 255.
                var _typeCount = reader.ReadByte();
                for (var typeIndex = 0; typeIndex < _typeCount; ++typeIndex)
                {
                    // Each group has a UInt16 type key and a UInt16 entry count.
                    int enemyType = reader.ReadUInt16();
                    int _dataCount = reader.ReadUInt16();
                    // The list is created with the exact entry count as its capacity, so it does
                    // not need to grow while it is filled.
                    List<POINTINT> _dataList = new List<POINTINT>(_dataCount);
                    for (; _dataCount > 0; _dataCount--)
                    {
                        POINTINT _dat = new POINTINT();
                        // Each entry is a one-byte x, a one-byte y and a signed four-byte value.
                        _dat.x = reader.ReadByte();
                        _dat.y = reader.ReadByte();
                        _dat.Value = reader.ReadInt32();
                        _dataList.Add(_dat);
                    }
                    // Each group's list is stored under its type key once all its entries are
                    // read.
                    readBuffer.enemyTypeDict.Add(enemyType, _dataList);
                }

                // True is returned only here, after every section, including the last mapdata3
                // group, has been read in order.
                return true;
            }
            catch (Exception e)
            {
                // Concatenating the exception calls its ToString, so the printed text includes the
                // exception type, message and stack trace.
                DebugPrint("v9 read中 error:" + e);
            }
            // This line is reached only from the catch. A tag mismatch returns false earlier,
            // inside the try.
            return false;
        }

        //ロード失敗原因
        public string ErrorMessage { get; private set; }
    }
}
