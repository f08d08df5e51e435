/*
 * Rebuilds one saved run from a binary stream into the shared readBuffer, reading a fixed layout
 * field by field with BinaryReader. The layout is the game header, then sections tagged "stage",
 * "floor", "delayEvent", "triggerEvent", "player", "playerBag", "enemy", "item", "mapdata1",
 * "mapdata2" and "mapdata3", which must appear in exactly that order. Counts read in the stage
 * header decide how many records the event, bag, enemy and item sections hold, so that header has
 * to be read before them. Packed flag bytes are split into one-byte 0/1 flags as they are read,
 * and fields with no bytes in this layout are set to fixed defaults. A wrong section tag or any
 * exception ends the load with false, and readBuffer keeps whatever was filled in before that
 * point.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using PellevoLib.CS;
using LS = RogueLib.LOADSAVE;

#pragma warning disable 162   // 経路なし警告 

namespace RogueLib {
    /// <summary>
    /// LoadSaveManager
    /// </summary>
    public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager> {
        #region //********************** 通常クラス ***********************
        /// <summary>
        /// BufferVersion4読込 1.08
		/// [24.08.01] void => bool
        /// </summary>
        /// <param name="reader"></param>
        private bool LoadBufferVersion4(BinaryReader reader) {
            // Everything runs inside one try so that any exception during the read (for example
            // BinaryReader hitting the end of a truncated stream) is caught by the outer handler
            // and turned into a false result instead of leaving this method.
            try {
                // Scratch value reused by every bit-splitting step below; it is overwritten before
                // each use, so nothing carries over between fields.
                int at = 0;

                // ゲームヘッダーデータ
                readBuffer.gameHeaderData.isStartBit = reader.ReadByte();
                // Reads must match the writer's byte order and widths exactly: a single wrong
                // width (for example ReadUInt16 where the writer stored an Int32) shifts every
                // later field and usually makes the next section tag check fail.
                readBuffer.gameHeaderData.gameSeed = reader.ReadInt32();
                // ReadString reads a length-prefixed string, so these strings take a variable
                // number of bytes; the fixed-width fields after them still line up because the
                // prefix tells the reader where each string ends.
                readBuffer.gameHeaderData.stageDropFangs = reader.ReadString();
                readBuffer.gameHeaderData.bgmAfterContinue = reader.ReadString();
                readBuffer.gameHeaderData.exParam = reader.ReadString();
                readBuffer.gameHeaderData.playTime = reader.ReadSingle();
                readBuffer.gameHeaderData.stageStepCount = reader.ReadUInt16();
                readBuffer.gameHeaderData.floorStepCount = reader.ReadUInt16();
                #region 1.16 プレイ用のGUID
                // Parsing the game header's extra-parameter string consumes no stream bytes, so
                // whether it succeeds or not, the binary reads that follow stay aligned.
                if (readBuffer.gameHeaderData.exParam != string.Empty) {
                    try {
                        // The string is parsed as a JSON object, and the play GUID is taken from
                        // its "g" entry.
                        var json = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(readBuffer.gameHeaderData.exParam);
                        // The fallback argument is evaluated before the call, so a new GUID is
                        // generated on every load even when the "g" entry exists.
                        readBuffer.gameHeaderData.playGuid = json.GetOrDefault("g", Guid.NewGuid().ToString());
                    } catch (Exception e) {
                        // A JSON failure is only logged and does not stop the load; playGuid then
                        // keeps whatever value it already had, because the assignment above never
                        // runs.
                        UnityEngine.Debug.Log(e);
                    }
                }
                #endregion
                // ステージヘッダーデータ
                if (reader.ReadString() != "stage") {
                    // Each section begins with a tag string, and a mismatch here means the stream
                    // is not in this layout or is already misaligned, so the load stops with
                    // false.
                    DebugPrint("v4 read中 header not found stage");
                    return false;
                }
                // The stage header holds the seeds and ids for the stage, followed by five
                // one-byte counts that decide how many records the later sections contain.
                readBuffer.stageHeaderData.exParam = reader.ReadString();
                readBuffer.stageHeaderData.stageSeed = reader.ReadInt32();
                readBuffer.stageHeaderData.randomCounter = reader.ReadInt32();
                readBuffer.stageHeaderData.dungeonId = reader.ReadInt32();
                readBuffer.stageHeaderData.stageId = reader.ReadInt32();
                readBuffer.stageHeaderData.nextStageId = reader.ReadInt32();
                readBuffer.stageHeaderData.isTeleportReadyFlag = reader.ReadBoolean();
                // These counts are single bytes, so each of those sections can hold at most 255
                // records; a count of 0 makes the matching loop below read nothing, although its
                // tag is still required.
                readBuffer.stageHeaderData.delayEventCount = reader.ReadByte();
                readBuffer.stageHeaderData.triggerEventCount = reader.ReadByte();
                readBuffer.stageHeaderData.playerBagCount = reader.ReadByte();
                readBuffer.stageHeaderData.enemyCount = reader.ReadByte();
                readBuffer.stageHeaderData.itemCount = reader.ReadByte();
                // フロア
                if (reader.ReadString() != "floor") {
                    // At this point only the game and stage headers have been filled; later
                    // sections are not touched, so readBuffer is left partly loaded.
                    DebugPrint("v4 read中 header not found floor");
                    return false;
                }
                // Tiles are stored with y as the outer loop (68 rows) and x as the inner loop
                // (42 columns), written into floorData[x, y]. Swapping the loops would put every
                // tile in the wrong place.
                for (int y = 0; y < MAP.CONST.MAX_HEIGHT; y++) {
                    for (int x = 0; x < MAP.CONST.MAX_WIDTH; x++) {
                        // The fields of each tile are read in a fixed order: two strings, four
                        // UInt16 map chip ids, thirteen single bytes, then the two packed flag
                        // bytes.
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
                        // These three tile fields have no bytes in this layout, so they are set to
                        // 0 rather than read, and no stream position is consumed for them.
                        readBuffer.floorData[x, y].enemyDirection = 0;
                        readBuffer.floorData[x, y].isObstacles = 0;
                        readBuffer.floorData[x, y].isSlantProtection = 0;
                        // Both raw flag bytes are stored as they were read, and each derived flag
                        // below is 1 if its mask bit is set and 0 if it is not.
                        readBuffer.floorData[x, y].isBit1 = reader.ReadByte();
                        readBuffer.floorData[x, y].isBit2 = reader.ReadByte();
                        // From isBit1, 0x80 gives the door flag, 0x40 walk, 0x20 teleport, 0x01
                        // haze, 0x02 fog and 0x04 mist. For example, 0xC1 yields door=1, walk=1,
                        // teleport=0, haze=1, fog=0, mist=0. Bits 0x08 and 0x10 produce no flag
                        // here.
                        at = readBuffer.floorData[x, y].isBit1;
                        at &= 0x80;
                        readBuffer.floorData[x, y].isDoorBit = (byte)(at == 0 ? 0 : 1);
                        at = readBuffer.floorData[x, y].isBit1;
                        at &= 0x40;
                        readBuffer.floorData[x, y].isWalkBit = (byte)(at == 0 ? 0 : 1);
                        at = readBuffer.floorData[x, y].isBit1;
                        at &= 0x20;
                        readBuffer.floorData[x, y].isTeleportBit = (byte)(at == 0 ? 0 : 1);
                        at = readBuffer.floorData[x, y].isBit1;
                        at &= 0x01;
                        readBuffer.floorData[x, y].isHazeBit = (byte)(at == 0 ? 0 : 1);
                        at = readBuffer.floorData[x, y].isBit1;
                        at &= 0x02;
                        readBuffer.floorData[x, y].isFogBit = (byte)(at == 0 ? 0 : 1);
                        at = readBuffer.floorData[x, y].isBit1;
                        at &= 0x04;
                        readBuffer.floorData[x, y].isMistBit = (byte)(at == 0 ? 0 : 1);
                        // From isBit2, the bits 0x02 through 0x80 map in order to monster house,
                        // view trap, boss house, walkmap, viewmap, minimap and plus turn; bit 0x01
                        // produces no flag here.
                        at = readBuffer.floorData[x, y].isBit2;
                        at &= 0x02;
                        readBuffer.floorData[x, y].isMonsterHouseBit = (byte)(at == 0 ? 0 : 1);
                        at = readBuffer.floorData[x, y].isBit2;
                        at &= 0x04;
                        readBuffer.floorData[x, y].isViewTrapBit = (byte)(at == 0 ? 0 : 1);
                        at = readBuffer.floorData[x, y].isBit2;
                        at &= 0x08;
                        readBuffer.floorData[x, y].isBossHouseBit = (byte)(at == 0 ? 0 : 1);
                        at = readBuffer.floorData[x, y].isBit2;
                        at &= 0x10;
                        readBuffer.floorData[x, y].isWalkmapBit = (byte)(at == 0 ? 0 : 1);
                        at = readBuffer.floorData[x, y].isBit2;
                        at &= 0x20;
                        readBuffer.floorData[x, y].isViewmapBit = (byte)(at == 0 ? 0 : 1);
                        at = readBuffer.floorData[x, y].isBit2;
                        at &= 0x40;
                        readBuffer.floorData[x, y].isMinimapBit = (byte)(at == 0 ? 0 : 1);
                        at = readBuffer.floorData[x, y].isBit2;
                        at &= 0x80;
                        readBuffer.floorData[x, y].isPlusTurnBit = (byte)(at == 0 ? 0 : 1);
                    }
                }

                // 遅延イベント
                if (reader.ReadString() != "delayEvent") {
                    DebugPrint("v4 read中 header not found delayEvent");
                    return false;
                }
                // The loop runs exactly the number of times given by the stage header's
                // delayEventCount, so it relies on that count matching the number of records the
                // writer actually stored.
                for (int i = 0; i < readBuffer.stageHeaderData.delayEventCount; i++) {
                    LS.DelayEvent data = new LS.DelayEvent();

                    // Each delay event is two strings, a float delay, a delete flag and a byte x/y
                    // position, so positions range from 0 to 255.
                    data.function = reader.ReadString();
                    data.param = reader.ReadString();
                    data.delayTime = reader.ReadSingle();
                    data.deleteFlag = reader.ReadBoolean();
                    data.position_x = reader.ReadByte();
                    data.position_y = reader.ReadByte();

                    // New records are added to the end of the existing list; this method never
                    // clears the list, so any entries already in it stay in front of the loaded
                    // ones.
                    readBuffer.delayEventList.Add(data);
                }

                // トリガーイベント
                if (reader.ReadString() != "triggerEvent") {
                    DebugPrint("v4 read中 header not found triggerEvent");
                    return false;
                }
                // Each trigger event is three strings followed by four bytes (position x, position
                // y, trigger type and active flag), repeated triggerEventCount times.
                for (int i = 0; i < readBuffer.stageHeaderData.triggerEventCount; i++) {
                    LS.TriggerEvent data = new LS.TriggerEvent();

                    data.targetId = reader.ReadString();
                    data.command = reader.ReadString();
                    data.goalCommand = reader.ReadString();
                    data.position_x = reader.ReadByte();
                    data.position_y = reader.ReadByte();
                    data.triggerType = reader.ReadByte();
                    data.isActiveBit = reader.ReadByte();

                    readBuffer.triggerEventList.Add(data);
                }

                // プレイヤー
                if (reader.ReadString() != "player") {
                    DebugPrint("v4 read中 header not found player");
                    return false;
                }
                // Reset runs before any player field is assigned, so any field that this layout
                // neither reads nor sets explicitly keeps the value Reset gives it.
                readBuffer.playerData.Reset();
                readBuffer.playerData.exParam = reader.ReadString();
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
                // The status counters are single bytes read in a fixed order; the same order is
                // used again, with slight differences, in the enemy section.
                readBuffer.playerData.sleepRateCount = reader.ReadByte();      // 睡眠
                readBuffer.playerData.deepSleepRateCount = reader.ReadByte();
                readBuffer.playerData.dormantRateCount = reader.ReadByte();
                readBuffer.playerData.bindRateCount = reader.ReadByte();
                readBuffer.playerData.stunRateCount = reader.ReadByte();
                readBuffer.playerData.poisonRateCount = reader.ReadByte();     // 猛毒
                readBuffer.playerData.paralysisRateCount = reader.ReadByte();
                readBuffer.playerData.blindRateCount = reader.ReadByte();
                readBuffer.playerData.hallucinatoryRateCount = reader.ReadByte();
                readBuffer.playerData.confuseRateCount = reader.ReadByte();    // 錯乱
                readBuffer.playerData.petrificationRateCount = reader.ReadByte();
                readBuffer.playerData.weakenedRateCount = reader.ReadByte();   // 衰弱
                readBuffer.playerData.powerUpRateCount = reader.ReadByte();
                readBuffer.playerData.powerDownRateCount = reader.ReadByte();
                readBuffer.playerData.berserkRateCount = reader.ReadByte();
                readBuffer.playerData.protectRateCount = reader.ReadByte();    // プロテス1.05
                readBuffer.playerData.silenceRateCount = reader.ReadByte();    // 封印
                readBuffer.playerData.shellRateCount = reader.ReadByte();      // シェル
                readBuffer.playerData.sneakRateCount = reader.ReadByte();      // ステルス
                readBuffer.playerData.invisibleRateCount = reader.ReadByte();
                readBuffer.playerData.regenRateCount = reader.ReadByte();      // リジェネ
                readBuffer.playerData.hasteRateCount = reader.ReadByte();      // ヘイスト
                readBuffer.playerData.slowRateCount = reader.ReadByte();       // スロー
                readBuffer.playerData.mapEyeRateCount = reader.ReadByte();     // マップ
                readBuffer.playerData.enemyEyeRateCount = reader.ReadByte();
                readBuffer.playerData.itemEyeRateCount = reader.ReadByte();    // 識物
                readBuffer.playerData.trapEyeRateCount = reader.ReadByte();    // 識トラ
                readBuffer.playerData.invincibleRateCount = reader.ReadByte();
                // These two counters have no bytes in this layout, so they are set to 0 instead of
                // being read.
                readBuffer.playerData.sleepParalysisRateCount = 0;             // 睡眠麻痺1.18
                readBuffer.playerData.keepBraveRateCount = 0;                  // キープブレイブ1.18
                readBuffer.playerData.strength = reader.ReadByte();
                readBuffer.playerData.maxStrength = reader.ReadByte();
                readBuffer.playerData.additionalHunger = reader.ReadByte();    // 満腹度
                readBuffer.playerData.hungerCounter = reader.ReadByte();       // 満腹度
                readBuffer.playerData.nextAttackMustHit = reader.ReadBoolean();
                readBuffer.playerData.nextAttackMustCritical = reader.ReadBoolean();
                // The brave values for the current turn, and the chain count further down, are not
                // stored in this layout and always start from zeroed or false values after a load.
                readBuffer.playerData.braveChainInTurn = false;       // ブレイブ要素1.03
                readBuffer.playerData.braveSkillInTurn = false;       // ブレイブ要素1.03
                readBuffer.playerData.braveSkillsInTurnBit0 = 0;      // ブレイブ要素1.03 1.07初期化対象
                readBuffer.playerData.braveSkillsInTurnBit1 = 0;      // ブレイブ要素1.03 1.07初期化対象
                readBuffer.playerData.braveSkillsInTurnBit2 = 0;      // ブレイブ要素1.03 1.07初期化対象
                // The kill statistics are five Int32 values read one after another.
                readBuffer.playerData.killCountInTurn = reader.ReadInt32();
                readBuffer.playerData.killChainCount = reader.ReadInt32();
                readBuffer.playerData.overkillCount = reader.ReadInt32();     // オーバーキル
                readBuffer.playerData.killType = reader.ReadInt32();
                readBuffer.playerData.killTypeParam = reader.ReadInt32();
                readBuffer.playerData.braveChainCount = 0;           // ブレイブ要素1.03
                // The two packed player flag bytes are read here but only split into individual
                // flags after the fang and element arrays have been read; the split uses only the
                // stored bytes, so the delay does not change the result.
                readBuffer.playerData.isBit1 = reader.ReadByte();
                readBuffer.playerData.isBit2 = reader.ReadByte();
                // The ten general skill counters are not stored in this layout and are all set to
                // 0.
                readBuffer.playerData.countKilledEnemy = 0;       // スキルで使う汎用カウンタ1.05
                readBuffer.playerData.countSwingStaff = 0;        // スキルで使う汎用カウンタ1.05
                readBuffer.playerData.countShotArrow = 0;         // スキルで使う汎用カウンタ1.05
                readBuffer.playerData.countReadScrool = 0;        // スキルで使う汎用カウンタ1.05
                readBuffer.playerData.countDrinkPotion = 0;       // スキルで使う汎用カウンタ1.05
                readBuffer.playerData.countUseSkill = 0;          // スキルで使う汎用カウンタ1.05
                readBuffer.playerData.countBootedTrap = 0;        // スキルで使う汎用カウンタ1.05
                readBuffer.playerData.countMaxCombo = 0;          // スキルで使う汎用カウンタ1.11
                readBuffer.playerData.countMaxHitPoint = 0;       // スキルで使う汎用カウンタ1.13
                readBuffer.playerData.count9 = 0;                 // スキルで使う汎用カウンタ1.13
                // Exactly 3 fang slots are read. This method writes into arrays that already exist
                // and does not create them, so each array needs at least 3 slots, or the index
                // throws and the outer catch returns false.
                for (int i = 0; i < 3; i++) {
                    readBuffer.playerData.fangSkillparam[i] = reader.ReadString();
                    readBuffer.playerData.fangId[i] = reader.ReadInt32();
                    readBuffer.playerData.fangBurstCost[i] = reader.ReadInt32();
                    readBuffer.playerData.fangBurstPoint[i] = reader.ReadInt32();
                    readBuffer.playerData.fangSkillCooldown[i] = reader.ReadInt32();
                    readBuffer.playerData.fangBursted[i] = reader.ReadBoolean();
                }
                // Element attack and defense are read as interleaved Int16 pairs for 8 elements,
                // so the attack and defense arrays both need at least 8 slots.
                for (int i = 0; i < 8; i++) {
                    readBuffer.playerData.elementAttack[i] = reader.ReadInt16();
                    readBuffer.playerData.elementDefense[i] = reader.ReadInt16();
                }
                // The turn-active flag uses only bit 0x01 of isBit1. From isBit2, bits 0x01, 0x02,
                // 0x04 and 0x08 give night eye, compulsory turn recovery, used item and used
                // skill.
                at = readBuffer.playerData.isBit1;
                at &= 0x01;
                readBuffer.playerData.isActiveTurnBit = (byte)(at == 0 ? 0 : 1);
                at = readBuffer.playerData.isBit2;
                at &= 0x01;
                readBuffer.playerData.isNightEyeBit = (byte)(at == 0 ? 0 : 1);
                at = readBuffer.playerData.isBit2;
                at &= 0x02;
                readBuffer.playerData.isCompulsionTurnRecoveryBit = (byte)(at == 0 ? 0 : 1);
                at = readBuffer.playerData.isBit2;
                at &= 0x04;
                readBuffer.playerData.isUsedItemBit = (byte)(at == 0 ? 0 : 1);
                at = readBuffer.playerData.isBit2;
                at &= 0x08;
                readBuffer.playerData.isUsedSkillBit = (byte)(at == 0 ? 0 : 1);

                // 所持アイテム
                if (reader.ReadString() != "playerBag") {
                    DebugPrint("v4 read中 header not found playerBag");
                    return false;
                }
                // Bag entries are read in a count given by playerBagCount. Each entry is a string,
                // an Int64 sort value, a UInt16 excel id and eight single bytes, ending with the
                // packed flag byte.
                for (int i = 0; i < readBuffer.stageHeaderData.playerBagCount; i++) {
                    LS.PlayerBag data = new LS.PlayerBag();

                    data.exParam = reader.ReadString();
                    data.sortValue = reader.ReadInt64();
                    data.excelId = reader.ReadUInt16();
                    data.itemNo = reader.ReadByte();
                    data.durability = reader.ReadByte();
                    data.attackAdjust = reader.ReadByte();
                    data.defenseAdjust = reader.ReadByte();
                    data.attackPercent = reader.ReadByte();
                    data.defensePercent = reader.ReadByte();
                    // In the bag the stack count is one byte, while in the floor item section
                    // below it is a UInt16, so the two record layouts are not interchangeable.
                    data.stackCount = reader.ReadByte();
                    data.isBit = reader.ReadByte();
                    // The bag flags come from isBit bits 0x01 to 0x20 in order: get notification,
                    // equipment, judge, curse, coating and picked up. For example, 0x06 gives
                    // equipment=1 and judge=1, with every other flag 0.
                    at = data.isBit;
                    at &= 0x01;
                    data.isGetNotificationBit = (byte)(at == 0 ? 0 : 1);
                    at = data.isBit;
                    at &= 0x02;
                    data.isEquipmentBit = (byte)(at == 0 ? 0 : 1);
                    at = data.isBit;
                    at &= 0x04;
                    data.isJudgeBit = (byte)(at == 0 ? 0 : 1);
                    at = data.isBit;
                    at &= 0x08;
                    data.isCurseBit = (byte)(at == 0 ? 0 : 1);
                    at = data.isBit;
                    at &= 0x10;
                    data.isCoatingBit = (byte)(at == 0 ? 0 : 1);
                    at = data.isBit;
                    at &= 0x20;
                    data.isPickupedBit = (byte)(at == 0 ? 0 : 1);

                    readBuffer.playerBagList.Add(data);
                }

                // 敵人
                if (reader.ReadString() != "enemy") {
                    DebugPrint("v4 read中 header not found enemy");
                    return false;
                }
                // Enemy records are read in a count given by enemyCount. Each is a string, five
                // floats, four Int32s, fourteen UInt16s, two Int16s and then a long run of single
                // bytes that ends with the three packed bytes.
                for (int i = 0; i < readBuffer.stageHeaderData.enemyCount; i++) {
                    LS.Enemy data = new LS.Enemy();

                    data.exParam = reader.ReadString();
                    data.powerUpValue = reader.ReadSingle();
                    data.param1Float = reader.ReadSingle();
                    data.param2Float = reader.ReadSingle();
                    data.param3Float = reader.ReadSingle();
                    data.param4Float = reader.ReadSingle();
                    data.param1Int = reader.ReadInt32();
                    data.param2Int = reader.ReadInt32();
                    data.param3Int = reader.ReadInt32();
                    data.param4Int = reader.ReadInt32();
                    data.hitPoint = reader.ReadUInt16();
                    data.maxHitPoint = reader.ReadUInt16();
                    data.tacticalPoint = reader.ReadUInt16();
                    data.attack = reader.ReadUInt16();
                    data.defense = reader.ReadUInt16();
                    data.haveExperience = reader.ReadUInt16();
                    data.haveGold = reader.ReadUInt16();
                    data.excelId = reader.ReadUInt16();
                    data.mimeticExcelId = reader.ReadUInt16();      // ミミック
                    data.haveFangNo = reader.ReadUInt16();
                    data.haveFangLevel = reader.ReadUInt16();
                    data.haveFangPlusHp = reader.ReadUInt16();
                    data.haveFangPlusAttack = reader.ReadUInt16();
                    data.haveFangPlusDefense = reader.ReadUInt16();
                    data.agilityCounter = reader.ReadInt16();
                    data.agility = reader.ReadInt16();
                    data.enemyNo = reader.ReadByte();
                    data.position_x = reader.ReadByte();
                    data.position_y = reader.ReadByte();
                    data.targetPosition_x = reader.ReadByte();
                    data.targetPosition_y = reader.ReadByte();
                    data.direction = reader.ReadByte();
                    data.level = reader.ReadByte();
                    data.moveWaitCounter = reader.ReadByte();
                    data.sleepRateCount = reader.ReadByte();        // 睡眠
                    data.deepSleepRateCount = reader.ReadByte();
                    data.dormantRateCount = reader.ReadByte();
                    data.bindRateCount = reader.ReadByte();
                    data.stunRateCount = reader.ReadByte();
                    data.poisonRateCount = reader.ReadByte();       // 猛毒
                    data.paralysisRateCount = reader.ReadByte();
                    data.blindRateCount = reader.ReadByte();
                    data.hallucinatoryRateCount = reader.ReadByte();
                    data.confuseRateCount = reader.ReadByte();      // 錯乱
                    data.petrificationRateCount = reader.ReadByte();
                    data.weakenedRateCount = reader.ReadByte();     // 衰弱
                    data.powerUpRateCount = reader.ReadByte();
                    data.powerDownRateCount = reader.ReadByte();
                    data.berserkRateCount = reader.ReadByte();      // 狂気
                    data.protectRateCount = reader.ReadByte();      // プロテス1.05
                    data.silenceRateCount = reader.ReadByte();      // 封印
                    data.shellRateCount = reader.ReadByte();         // シェル
                    data.sneakRateCount = reader.ReadByte();        // ステルス
                    data.invisibleRateCount = reader.ReadByte();
                    data.regenRateCount = reader.ReadByte();        // リジェネ
                    data.hasteRateCount = reader.ReadByte();        // ヘイスト
                    data.slowRateCount = reader.ReadByte();         // スロー
                    // Unlike the player, enemies have no map, enemy, item or trap eye counters, so
                    // invincibleRateCount follows slowRateCount directly.
                    data.invincibleRateCount = reader.ReadByte();
                    data.haveItemNo = reader.ReadByte();
                    data.inRoomNo = reader.ReadByte();
                    data.turnCounter = reader.ReadByte();
                    data.elementType = reader.ReadByte();
                    data.actionMode = reader.ReadByte();
                    data.moveStopCounter = reader.ReadByte();
                    data.isBit1 = reader.ReadByte();
                    data.isBit2 = reader.ReadByte();
                    data.paramBit = reader.ReadByte();
                    // The enemy turn-active flag uses bit 0x01 of isBit1. From isBit2, bits 0x01
                    // to 0x08 give view player, attacked player, minimap and escape player.
                    // paramBit is stored raw and is not split here.
                    at = data.isBit1;
                    at &= 0x01;
                    data.isActiveTurnBit = (byte)(at == 0 ? 0 : 1);
                    at = data.isBit2;
                    at &= 0x01;
                    data.isViewPlayerBit = (byte)(at == 0 ? 0 : 1);
                    at = data.isBit2;
                    at &= 0x02;
                    data.isAttackedPlayerBit = (byte)(at == 0 ? 0 : 1);
                    at = data.isBit2;
                    at &= 0x04;
                    data.isMinimapBit = (byte)(at == 0 ? 0 : 1);
                    at = data.isBit2;
                    at &= 0x08;
                    data.isEscapePlayerBit = (byte)(at == 0 ? 0 : 1);
                    // The danger-escape flag has no bit in this layout and always starts at 0.
                    data.isDangerEscapeBit = 0;
                    readBuffer.enemyList.Add(data);
                }

                // アイテム
                if (reader.ReadString() != "item") {
                    DebugPrint("v4 read中 header not found item");
                    return false;
                }
                // Floor items are read in a count given by itemCount. Each is a string, two
                // UInt16s (excel id and stack count), six single bytes and the packed flag byte.
                for (int i = 0; i < readBuffer.stageHeaderData.itemCount; i++) {
                    LS.Item data = new LS.Item();

                    data.exParam = reader.ReadString();
                    data.excelId = reader.ReadUInt16();
                    data.stackCount = reader.ReadUInt16();
                    data.itemNo = reader.ReadByte();
                    data.durability = reader.ReadByte();
                    data.attackAdjust = reader.ReadByte();
                    data.defenseAdjust = reader.ReadByte();
                    data.attackPercent = reader.ReadByte();
                    data.defensePercent = reader.ReadByte();
                    data.isBit = reader.ReadByte();
                    // The item flags come from isBit: 0x01 get notification, 0x02 floor, 0x04
                    // judge, 0x08 curse, 0x10 coating, 0x20 picked up and 0x80 show; bit 0x40
                    // produces no flag.
                    at = data.isBit;
                    at &= 0x01;
                    data.isGetNotificationBit = (byte)(at == 0 ? 0 : 1);
                    at = data.isBit;
                    at &= 0x02;
                    data.isFloorBit = (byte)(at == 0 ? 0 : 1);
                    at = data.isBit;
                    at &= 0x04;
                    data.isJudgeBit = (byte)(at == 0 ? 0 : 1);
                    at = data.isBit;
                    at &= 0x08;
                    data.isCurseBit = (byte)(at == 0 ? 0 : 1);
                    at = data.isBit;
                    at &= 0x10;
                    data.isCoatingBit = (byte)(at == 0 ? 0 : 1);
                    at = data.isBit;
                    at &= 0x20;
                    data.isPickupedBit = (byte)(at == 0 ? 0 : 1);
                    at = data.isBit;
                    at &= 0x80;
                    data.isShowBit = (byte)(at == 0 ? 0 : 1);

                    readBuffer.itemList.Add(data);
                }

                // マップデータ１
                if (reader.ReadString() != "mapdata1") {
                    DebugPrint("v4 read中 header not found mapdata1");
                    return false;
                }
                // This section has one byte per cell: 68 outer iterations × 42 inner = 2856 bytes.
                // Its loop nesting and point coordinates are the same as the floor grid's above.
                for (int y = 0; y < MAP.CONST.MAX_HEIGHT; y++) {
                    for (int x = 0; x < MAP.CONST.MAX_WIDTH; x++) {
                        // Each cell byte packs three things: bit 0x10 marks a start point, bit
                        // 0x20 a teleport point, and the low four bits hold a goal value from 0 to
                        // 15.
                        at = reader.ReadByte();
                        if ((at & 0x10) != 0) { readBuffer.startPointList.Add(new POINT(x, y)); }
                        if ((at & 0x20) != 0) { readBuffer.teleportPointList.Add(new POINT(x, y)); }
                        // Bits 0x40 and 0x80 are dropped by this mask. For example, 0x23 adds the
                        // cell to the teleport list and adds a goal point with value 3, while 0x10
                        // adds only a start point because its low nibble is 0.
                        at = at & 0x0f;
                        if (at != 0) {
                            readBuffer.goalPointList.Add(new POINTINT(x, y, at));
                        }
                    }
                }

                // マップデータ２
                if (reader.ReadString() != "mapdata2") {
                    DebugPrint("v4 read中 header not found mapdata2");
                    return false;
                }
                // Rooms are numbered from 1 to maxRoomNo inclusive, so a stored value of 0 reads
                // no room records at all.
                readBuffer.maxRoomNo = reader.ReadUInt16();
                for (int i = 1; i <= readBuffer.maxRoomNo; i++) {
                    MAP.ROOM.DATA newData = new MAP.ROOM.DATA();

                    newData.eventCommand = reader.ReadString();

                    // Each room stores its own UInt16 count of positions, followed by that many
                    // UInt16 x/y pairs; the loop counts down until the count reaches 0.
                    int posCount = reader.ReadUInt16();
                    for (; posCount > 0; posCount--) {
                        POINT data = new POINT();
                        data.x = reader.ReadUInt16();
                        data.y = reader.ReadUInt16();
                        newData.position.Add(data);
                    }

                    // The mask pattern uses the same layout of a UInt16 count followed by UInt16
                    // x/y pairs, and each pair is passed straight to maskPattern.Add.
                    int maskCount = reader.ReadUInt16();
                    for (; maskCount > 0; maskCount--) {
                        int x = reader.ReadUInt16();
                        int y = reader.ReadUInt16();
                        newData.maskPattern.Add(x, y);
                    }
                    // The loop index becomes the room key, so room data is keyed 1, 2, 3 and so on
                    // in the order it was stored.
                    readBuffer.roomDict.Add(i, newData);
                }

                // マップデータ３
                if (reader.ReadString() != "mapdata3") {
                    DebugPrint("v4 read中 header not found mapdata3");
                    return false;
                }
                // The number of groups is a single byte, so at most 255 groups can be stored.
                int allownum = reader.ReadByte();
                for (int n = 0; n < allownum; n++) {
                    // Each group is a UInt16 key and a UInt16 entry count, followed by that many
                    // entries of byte x, byte y and an Int32 value.
                    int mKey = reader.ReadUInt16();
                    int count = reader.ReadUInt16();
                    // The list's capacity is set to the stored count up front; count is then used
                    // as the loop counter and ends at 0.
                    List<POINTINT> alloc = new List<POINTINT>(count);
                    for (; count > 0; count--) {
                        POINTINT data = new POINTINT();
                        data.x = reader.ReadByte();
                        data.y = reader.ReadByte();
                        data.Value = reader.ReadInt32();
                        alloc.Add(data);
                    }
                    readBuffer.enemyTypeDict.Add(mKey, alloc);
                }
                // True is returned only after every section, including mapdata3, has been read
                // without a tag mismatch or an exception.
                return true;
            } catch (Exception e) {
                // The exception is only logged, and readBuffer keeps whatever was read before the
                // failure.
                DebugPrint("v4 read中 error:" + e);
            }
            // This is reached only through the catch above; a tag mismatch returns false earlier,
            // directly from its own check.
            return false;
        }
        #endregion
    }
}
