/*
 * Rebuilds a saved game from a version-1 binary stream into the shared readBuffer.
 * LoadBufferVersion1 reads fixed sections in a fixed order: game and stage headers, floor cells,
 * delay events, trigger events, player, bag, enemies, items and two map tables. Before each
 * section it reads a string tag and checks it. The counts read in the stage header decide how many
 * records the later list sections read. Fields this format does not carry are set to fixed
 * defaults. A tag mismatch or any exception returns false, and whatever was already written into
 * readBuffer is left there.
 */
namespace RogueLib {
  using System.IO;
  using UnityEngine;
  using SysUtils = System.Collections;




  /// <summary>セーブデータの読込と書込を管理するクラスです。</summary>
  public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager> {




    /// <summary>セーブデータのバッファです。</summary>
    private byte[] saveData;

    /// <summary>読込バッファです。</summary>
    private ReadBuffer readBuffer = new ReadBuffer();

    /// <summary>セーブジョブ用の時間変数です。</summary>
    private float nextSaveTime;

    /// <summary>このフラグが有効な時、セーブ機能が働きます。</summary>
    public bool isEnableSaveFlag = true;

    /// <summary>インスペクタには表示しない自動開始フラグです。</summary>
    [HideInInspector] public bool isAutoStartFlag = true;

    /// <summary>file version</summary>
    private static readonly byte VERSION = 18;

    /// <summary>RGBの暗号鍵です。</summary>
    private static readonly string rgbKey = "REPLACE_WITH_RGB_KEY";

    /// <summary>XORの暗号鍵です。</summary>
    private static readonly string xorKey = "REPLACE_WITH_XOR_KEY";

    /// <summary>次回のセーブ時間です。</summary>
    private static readonly float NEXT_SAVE_TIME = 10.0f;




    /// <summary>バージョン1形式のセーブデータを読込バッファに読み込みます。</summary>
    /// <param name="reader">読込元です。</param>
    /// <returns>読込に成功した場合はtrueです。</returns>
    private bool LoadBufferVersion1(BinaryReader reader) {
      // Every read below must match the writer byte for byte. Skipping or reordering one read
      // shifts every later field, which usually shows up as a failed tag check or an end-of-stream
      // exception.
      try {
        readBuffer.gameHeaderData.isStartBit = reader.ReadByte();
        readBuffer.gameHeaderData.gameSeed = reader.ReadInt32();
        readBuffer.gameHeaderData.stageDropFangs = reader.ReadString();
        readBuffer.gameHeaderData.bgmAfterContinue = reader.ReadString();
        // This string is read and thrown away; the read is still needed so the stream reaches the
        // "stage" tag.
        reader.ReadString();
        // Each section starts with a tag string. A mismatch means the stream is not laid out as
        // expected, so loading stops with false.
        if (reader.ReadString() != "stage") {
          return false;
        }

        readBuffer.stageHeaderData.stageSeed = reader.ReadInt32();
        readBuffer.stageHeaderData.randomCounter = reader.ReadInt32();
        readBuffer.stageHeaderData.dungeonId = reader.ReadInt32();
        readBuffer.stageHeaderData.stageId = reader.ReadInt32();
        readBuffer.stageHeaderData.isTeleportReadyFlag = reader.ReadBoolean();
        // These five counts are single bytes, so each later list section holds at most 255
        // records, and a count of zero skips that loop.
        readBuffer.stageHeaderData.delayEventCount = reader.ReadByte();
        readBuffer.stageHeaderData.triggerEventCount = reader.ReadByte();
        readBuffer.stageHeaderData.playerBagCount = reader.ReadByte();
        readBuffer.stageHeaderData.enemyCount = reader.ReadByte();
        readBuffer.stageHeaderData.itemCount = reader.ReadByte();
        // The format has no next-stage value, so it is set to -1 rather than read.
        readBuffer.stageHeaderData.nextStageId = -1;
        if (reader.ReadString() != "floor") {
          return false;
        }

        int bit;
        int y;
        int x;
        // The stream is row by row, with y outer and x inner, while the array is indexed [x, y].
        // Exactly MAX_WIDTH times MAX_HEIGHT cell records are read, and the same order is used
        // again for mapdata1.
        for (y = 0; y < MAP.CONST.MAX_HEIGHT; y++) {
          for (x = 0; x < MAP.CONST.MAX_WIDTH; x++) {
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
            // Direction, obstacle and slant-protection values are not stored in this format and
            // start at zero.
            readBuffer.floorData[x, y].enemyDirection = 0;
            readBuffer.floorData[x, y].isObstacles = 0;
            readBuffer.floorData[x, y].isSlantProtection = 0;
            // Two packed flag bytes are kept raw in isBit1 and isBit2, then split into one 0-or-1
            // field per flag below.
            readBuffer.floorData[x, y].isBit1 = reader.ReadByte();
            readBuffer.floorData[x, y].isBit2 = reader.ReadByte();
            // isBit1 uses mask 128 for door, 64 for walk, 32 for teleport, and 1, 2 and 4 for
            // haze, fog and mist. For example, isBit1 = 193 (128+64+1) gives door 1, walk 1,
            // teleport 0, haze 1, fog 0, mist 0.
            bit = readBuffer.floorData[x, y].isBit1;
            bit &= 128;
            readBuffer.floorData[x, y].isDoorBit = (byte)((bit == 0) ? 0 : 1);
            bit = readBuffer.floorData[x, y].isBit1;
            bit &= 64;
            readBuffer.floorData[x, y].isWalkBit = (byte)((bit == 0) ? 0 : 1);
            bit = readBuffer.floorData[x, y].isBit1;
            bit &= 32;
            readBuffer.floorData[x, y].isTeleportBit = (byte)((bit == 0) ? 0 : 1);
            bit = readBuffer.floorData[x, y].isBit1;
            bit &= 1;
            readBuffer.floorData[x, y].isHazeBit = (byte)((bit == 0) ? 0 : 1);
            bit = readBuffer.floorData[x, y].isBit1;
            bit &= 2;
            readBuffer.floorData[x, y].isFogBit = (byte)((bit == 0) ? 0 : 1);
            bit = readBuffer.floorData[x, y].isBit1;
            bit &= 4;
            readBuffer.floorData[x, y].isMistBit = (byte)((bit == 0) ? 0 : 1);
            // isBit2 uses masks 2, 4, 16, 32, 64 and 128. Masks 1 and 8 are not split out here and
            // stay only in the raw isBit2 value.
            bit = readBuffer.floorData[x, y].isBit2;
            bit &= 2;
            readBuffer.floorData[x, y].isMonsterHouseBit = (byte)((bit == 0) ? 0 : 1);
            bit = readBuffer.floorData[x, y].isBit2;
            bit &= 4;
            readBuffer.floorData[x, y].isViewTrapBit = (byte)((bit == 0) ? 0 : 1);
            bit = readBuffer.floorData[x, y].isBit2;
            bit &= 16;
            readBuffer.floorData[x, y].isWalkmapBit = (byte)((bit == 0) ? 0 : 1);
            bit = readBuffer.floorData[x, y].isBit2;
            bit &= 32;
            readBuffer.floorData[x, y].isViewmapBit = (byte)((bit == 0) ? 0 : 1);
            bit = readBuffer.floorData[x, y].isBit2;
            bit &= 64;
            readBuffer.floorData[x, y].isMinimapBit = (byte)((bit == 0) ? 0 : 1);
            bit = readBuffer.floorData[x, y].isBit2;
            bit &= 128;
            readBuffer.floorData[x, y].isPlusTurnBit = (byte)((bit == 0) ? 0 : 1);
          }
        }

        // Each delay-event record is two strings, a float, a bool and two position bytes, and the
        // count comes from delayEventCount.
        if (reader.ReadString() != "delayEvent") {
          return false;
        }

        // Records are appended to delayEventList, and nothing here clears the list first.
        for (int i = 0; i < readBuffer.stageHeaderData.delayEventCount; i++) {
          LOADSAVE.DelayEvent delayEvent = new LOADSAVE.DelayEvent();
          delayEvent.function = reader.ReadString();
          delayEvent.param = reader.ReadString();
          delayEvent.delayTime = reader.ReadSingle();
          delayEvent.deleteFlag = reader.ReadBoolean();
          delayEvent.position_x = reader.ReadByte();
          delayEvent.position_y = reader.ReadByte();
          readBuffer.delayEventList.Add(delayEvent);
        }

        if (reader.ReadString() != "triggerEvent") {
          return false;
        }

        // Each trigger-event record is three strings and four bytes, repeated triggerEventCount
        // times.
        for (int i = 0; i < readBuffer.stageHeaderData.triggerEventCount; i++) {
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

        // The player section also carries playTime, which is stored in the game header, not in
        // playerData.
        if (reader.ReadString() != "player") {
          return false;
        }

        // playerData is reset first, so any field this section does not read or set keeps its
        // reset value.
        readBuffer.playerData.Reset();
        readBuffer.gameHeaderData.playTime = reader.ReadSingle();
        readBuffer.playerData.recoveryPoint = reader.ReadSingle();
        readBuffer.playerData.stepRate = reader.ReadSingle();
        readBuffer.playerData.burstRate = reader.ReadSingle();
        readBuffer.playerData.goldRate = reader.ReadSingle();
        readBuffer.playerData.expRate = reader.ReadSingle();
        readBuffer.playerData.experience = reader.ReadUInt32();
        readBuffer.playerData.visitRoomBit = reader.ReadUInt32();
        readBuffer.gameHeaderData.stageStepCount = reader.ReadUInt16();
        // The floor step count is not stored in this format and restarts at zero.
        readBuffer.gameHeaderData.floorStepCount = 0;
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
        // Five 16-bit values are read and discarded only to stay aligned with the layout.
        reader.ReadUInt16();
        reader.ReadUInt16();
        reader.ReadUInt16();
        reader.ReadUInt16();
        reader.ReadUInt16();
        readBuffer.playerData.maxCost = reader.ReadUInt16();
        readBuffer.playerData.cost = reader.ReadUInt16();
        readBuffer.playerData.playerFangCount = reader.ReadUInt16();
        readBuffer.playerData.satiety = reader.ReadUInt16();
        readBuffer.playerData.satiety_adjust = reader.ReadUInt16();
        readBuffer.playerData.maxSatiety = reader.ReadUInt16();
        readBuffer.playerData.name = reader.ReadString();
        readBuffer.playerData.getFangsList = reader.ReadString();
        readBuffer.playerData.getFangsLevelList = reader.ReadString();
        readBuffer.playerData.position_x = reader.ReadByte();
        readBuffer.playerData.position_y = reader.ReadByte();
        readBuffer.playerData.direction = reader.ReadByte();
        readBuffer.playerData.agilityCounter = reader.ReadByte();
        readBuffer.playerData.attackPercent = reader.ReadByte();
        readBuffer.playerData.defensePercent = reader.ReadByte();
        readBuffer.playerData.strengthPercent = reader.ReadByte();
        // One byte between strengthPercent and inRoomNo is read and discarded.
        reader.ReadByte();
        readBuffer.playerData.inRoomNo = reader.ReadByte();
        readBuffer.playerData.turnCounter = reader.ReadByte();
        readBuffer.playerData.level = reader.ReadByte();
        readBuffer.playerData.agility = reader.ReadByte();
        readBuffer.playerData.arrow = reader.ReadByte();
        readBuffer.playerData.sleepRateCount = reader.ReadByte();
        readBuffer.playerData.deepSleepRateCount = reader.ReadByte();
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
        // This extra byte is used as hasteRateCount only when the value read earlier is zero. For
        // example, earlier 0 and extra 5 gives 5, but earlier 3 and extra 5 keeps 3.
        byte temp = reader.ReadByte();
        if (readBuffer.playerData.hasteRateCount == 0) {
          readBuffer.playerData.hasteRateCount = temp;
        }

        readBuffer.playerData.invincibleRateCount = reader.ReadByte();
        // These two status counters are not in this format and start at zero.
        readBuffer.playerData.sleepParalysisRateCount = 0;
        readBuffer.playerData.keepBraveRateCount = 0;
        readBuffer.playerData.strength = reader.ReadByte();
        readBuffer.playerData.maxStrength = reader.ReadByte();
        readBuffer.playerData.additionalHunger = reader.ReadByte();
        readBuffer.playerData.hungerCounter = reader.ReadByte();
        readBuffer.playerData.nextAttackMustHit = reader.ReadBoolean();
        readBuffer.playerData.nextAttackMustCritical = reader.ReadBoolean();
        // Per-turn brave state is not in the stream, so it is cleared.
        readBuffer.playerData.braveChainInTurn = false;
        readBuffer.playerData.braveSkillInTurn = false;
        readBuffer.playerData.braveSkillsInTurnBit0 = 0;
        readBuffer.playerData.braveSkillsInTurnBit1 = 0;
        readBuffer.playerData.braveSkillsInTurnBit2 = 0;
        // These five kill-tracking values are 32-bit signed integers, unlike the byte and UInt16
        // fields around them.
        readBuffer.playerData.killCountInTurn = reader.ReadInt32();
        readBuffer.playerData.killChainCount = reader.ReadInt32();
        readBuffer.playerData.overkillCount = reader.ReadInt32();
        readBuffer.playerData.killType = reader.ReadInt32();
        readBuffer.playerData.killTypeParam = reader.ReadInt32();
        readBuffer.playerData.braveChainCount = 0;
        readBuffer.playerData.isBit1 = reader.ReadByte();
        readBuffer.playerData.isBit2 = reader.ReadByte();
        // None of the play counters are stored in this format, and all ten start at zero.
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
        // bit is reused as the loop index. Exactly three fang slots are read, each as string,
        // Int32, Int32, bool, byte, byte, and the per-slot arrays must hold at least three
        // entries.
        for (bit = 0; bit < 3; bit++) {
          readBuffer.playerData.fangSkillparam[bit] = reader.ReadString();
          readBuffer.playerData.fangId[bit] = reader.ReadInt32();
          readBuffer.playerData.fangBurstCost[bit] = reader.ReadInt32();
          readBuffer.playerData.fangBursted[bit] = reader.ReadBoolean();
          readBuffer.playerData.fangBurstPoint[bit] = reader.ReadByte();
          readBuffer.playerData.fangSkillCooldown[bit] = reader.ReadByte();
        }

        // Eight element entries follow, with attack and defense interleaved as a pair of Int16
        // values per element.
        for (bit = 0; bit < 8; bit++) {
          readBuffer.playerData.elementAttack[bit] = reader.ReadInt16();
          readBuffer.playerData.elementDefense[bit] = reader.ReadInt16();
        }

        // Only bit 0 of each player flag byte is split out; all other bits stay only in the raw
        // bytes.
        bit = readBuffer.playerData.isBit1;
        bit &= 1;
        readBuffer.playerData.isActiveTurnBit = (byte)((bit == 0) ? 0 : 1);
        bit = readBuffer.playerData.isBit2;
        bit &= 1;
        readBuffer.playerData.isNightEyeBit = (byte)((bit == 0) ? 0 : 1);
        // The used-item and used-skill flags are not stored and start at zero.
        readBuffer.playerData.isUsedItemBit = 0;
        readBuffer.playerData.isUsedSkillBit = 0;
        if (reader.ReadString() != "playerBag") {
          return false;
        }

        // Each bag record starts with a string that is skipped. Two more bytes are skipped, one
        // after itemNo and one after stackCount, and stackCount is a byte here.
        for (int i = 0; i < readBuffer.stageHeaderData.playerBagCount; i++) {
          LOADSAVE.PlayerBag playerBag = new LOADSAVE.PlayerBag();
          reader.ReadString();
          playerBag.sortValue = reader.ReadInt64();
          playerBag.excelId = reader.ReadUInt16();
          playerBag.itemNo = reader.ReadByte();
          reader.ReadByte();
          playerBag.durability = reader.ReadByte();
          playerBag.attackAdjust = reader.ReadByte();
          playerBag.defenseAdjust = reader.ReadByte();
          playerBag.attackPercent = reader.ReadByte();
          playerBag.defensePercent = reader.ReadByte();
          playerBag.stackCount = reader.ReadByte();
          reader.ReadByte();
          playerBag.isBit = reader.ReadByte();
          // The bag flag byte uses mask 1 for get-notification and 32 for use-select.
          bit = playerBag.isBit;
          bit &= 1;
          playerBag.isGetNotificationBit = (byte)((bit == 0) ? 0 : 1);
          bit = playerBag.isBit;
          bit &= 32;
          playerBag.isUseSelectBit = (byte)((bit == 0) ? 0 : 1);
          // Every bag entry loaded is marked as already picked up, whatever its stored flags say.
          playerBag.isPickupedBit = 1;
          readBuffer.playerBagList.Add(playerBag);
        }

        if (reader.ReadString() != "enemy") {
          return false;
        }

        // Each enemy record is eleven UInt16 values followed by a run of single bytes, ending with
        // the flag byte and paramBit.
        for (int i = 0; i < readBuffer.stageHeaderData.enemyCount; i++) {
          LOADSAVE.Enemy enemy = new LOADSAVE.Enemy();
          enemy.hitPoint = reader.ReadUInt16();
          enemy.maxHitPoint = reader.ReadUInt16();
          enemy.tacticalPoint = reader.ReadUInt16();
          enemy.attack = reader.ReadUInt16();
          enemy.defense = reader.ReadUInt16();
          enemy.haveExperience = reader.ReadUInt16();
          enemy.haveGold = reader.ReadUInt16();
          enemy.excelId = reader.ReadUInt16();
          enemy.mimeticExcelId = reader.ReadUInt16();
          enemy.haveFangNo = reader.ReadUInt16();
          enemy.haveFangLevel = reader.ReadUInt16();
          enemy.enemyNo = reader.ReadByte();
          enemy.position_x = reader.ReadByte();
          enemy.position_y = reader.ReadByte();
          enemy.targetPosition_x = reader.ReadByte();
          enemy.targetPosition_y = reader.ReadByte();
          enemy.direction = reader.ReadByte();
          enemy.level = reader.ReadByte();
          enemy.agility = reader.ReadByte();
          enemy.agilityCounter = reader.ReadByte();
          enemy.moveWaitCounter = reader.ReadByte();
          enemy.sleepRateCount = reader.ReadByte();
          enemy.deepSleepRateCount = reader.ReadByte();
          enemy.bindRateCount = reader.ReadByte();
          enemy.stunRateCount = reader.ReadByte();
          enemy.poisonRateCount = reader.ReadByte();
          enemy.paralysisRateCount = reader.ReadByte();
          enemy.blindRateCount = reader.ReadByte();
          enemy.hallucinatoryRateCount = reader.ReadByte();
          enemy.confuseRateCount = reader.ReadByte();
          enemy.petrificationRateCount = reader.ReadByte();
          enemy.dormantRateCount = reader.ReadByte();
          enemy.weakenedRateCount = reader.ReadByte();
          enemy.berserkRateCount = reader.ReadByte();
          enemy.protectRateCount = reader.ReadByte();
          enemy.silenceRateCount = reader.ReadByte();
          enemy.invisibleRateCount = reader.ReadByte();
          enemy.regenRateCount = reader.ReadByte();
          enemy.hasteRateCount = reader.ReadByte();
          enemy.slowRateCount = reader.ReadByte();
          enemy.haveItemNo = reader.ReadByte();
          enemy.inRoomNo = reader.ReadByte();
          enemy.turnCounter = reader.ReadByte();
          enemy.elementType = reader.ReadByte();
          enemy.actionMode = reader.ReadByte();
          enemy.isBit1 = reader.ReadByte();
          enemy.paramBit = reader.ReadByte();
          // The enemy flag byte uses masks 1, 2, 4, 8 and 16. For example, 10 (8+2) sets
          // isViewPlayerBit and isMinimapBit only.
          bit = enemy.isBit1;
          bit &= 1;
          enemy.isActiveTurnBit = (byte)((bit == 0) ? 0 : 1);
          bit = enemy.isBit1;
          bit &= 2;
          enemy.isViewPlayerBit = (byte)((bit == 0) ? 0 : 1);
          bit = enemy.isBit1;
          bit &= 4;
          enemy.isAttackedPlayerBit = (byte)((bit == 0) ? 0 : 1);
          bit = enemy.isBit1;
          bit &= 8;
          enemy.isMinimapBit = (byte)((bit == 0) ? 0 : 1);
          bit = enemy.isBit1;
          bit &= 16;
          enemy.isEscapePlayerBit = (byte)((bit == 0) ? 0 : 1);
          // The danger-escape flag is not stored and starts at zero.
          enemy.isDangerEscapeBit = 0;
          readBuffer.enemyList.Add(enemy);
        }

        if (reader.ReadString() != "item") {
          return false;
        }

        // An item record skips a leading string and two bytes. Unlike a bag entry, its stackCount
        // is read as a UInt16.
        for (int i = 0; i < readBuffer.stageHeaderData.itemCount; i++) {
          LOADSAVE.Item item = new LOADSAVE.Item();
          reader.ReadString();
          item.excelId = reader.ReadUInt16();
          item.stackCount = reader.ReadUInt16();
          item.itemNo = reader.ReadByte();
          reader.ReadByte();
          item.durability = reader.ReadByte();
          item.attackAdjust = reader.ReadByte();
          item.defenseAdjust = reader.ReadByte();
          item.attackPercent = reader.ReadByte();
          item.defensePercent = reader.ReadByte();
          reader.ReadByte();
          item.isBit = reader.ReadByte();
          // The item flag byte uses mask 1 for get-notification, 2 for floor and 128 for show.
          bit = item.isBit;
          bit &= 1;
          item.isGetNotificationBit = (byte)((bit == 0) ? 0 : 1);
          bit = item.isBit;
          bit &= 2;
          item.isFloorBit = (byte)((bit == 0) ? 0 : 1);
          bit = item.isBit;
          bit &= 128;
          item.isShowBit = (byte)((bit == 0) ? 0 : 1);
          // Items are also marked as picked up regardless of their stored flags.
          item.isPickupedBit = 1;
          readBuffer.itemList.Add(item);
        }

        if (reader.ReadString() != "mapdata1") {
          return false;
        }

        // mapdata1 has one byte per cell, in the same row-by-row order as the floor section. Mask
        // 16 adds a start point, mask 32 adds a teleport point, and the low four bits give a goal
        // value.
        for (y = 0; y < MAP.CONST.MAX_HEIGHT; y++) {
          for (x = 0; x < MAP.CONST.MAX_WIDTH; x++) {
            bit = reader.ReadByte();
            if ((bit & 16) != 0) {
              readBuffer.startPointList.Add(new POINT(x, y));
            }

            if ((bit & 32) != 0) {
              readBuffer.teleportPointList.Add(new POINT(x, y));
            }

            // The low nibble, 1 to 15, becomes the goal value stored with the cell. For example,
            // byte 35 (32+3) adds a teleport point and a goal with value 3, but no start point.
            bit = (byte)(bit & 15);
            if (bit != 0) {
              readBuffer.goalPointList.Add(new POINTINT(x, y, bit));
            }
          }
        }

        if (reader.ReadString() != "mapdata2") {
          return false;
        }

        // Rooms are numbered from 1 up to and including maxRoomNo, so a value of 0 reads no room
        // records.
        readBuffer.maxRoomNo = reader.ReadUInt16();
        for (int i = 1; i <= readBuffer.maxRoomNo; i++) {
          RogueLib.MAP.ROOM.DATA room = new RogueLib.MAP.ROOM.DATA();
          room.eventCommand = reader.ReadString();
          // bit is reused as the count of room positions. It is a UInt16 read from the stream, and
          // the loop counts it down to zero.
          bit = reader.ReadUInt16();
          while (bit > 0) {
            POINT position = new POINT();
            position.x = reader.ReadUInt16();
            position.y = reader.ReadUInt16();
            room.position.Add(position);
            bit--;
          }

          // A second UInt16 count gives the number of key and value pairs that follow for the
          // room's mask pattern.
          bit = reader.ReadUInt16();
          while (bit > 0) {
            int maskKey = reader.ReadUInt16();
            int maskValue = reader.ReadUInt16();
            room.maskPattern.Add(maskKey, maskValue);
            bit--;
          }

          // Rooms are keyed by their number. Dictionary.Add throws on a key that already exists,
          // and the catch below turns that into false.
          readBuffer.roomDict.Add(i, room);
        }

        // true is returned only after every section tag matched and every record was read.
        return true;
      } catch {
        return false;
      }
    }
  }
}
