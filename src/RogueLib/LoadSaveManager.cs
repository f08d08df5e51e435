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
      // Reads one version-1 save stream into readBuffer, field by field, in the exact order the
      // stream holds them. Every section is introduced by a string marker that must match, or the
      // load returns false. Any read past the end of the stream, or any other exception, is caught
      // and also reported as false, so callers only ever see true or false. readBuffer is filled
      // in place and is not cleared here, so a failed load can leave it partly filled.
      try {
        readBuffer.gameHeaderData.isStartBit = reader.ReadByte();
        readBuffer.gameHeaderData.gameSeed = reader.ReadInt32();
        readBuffer.gameHeaderData.stageDropFangs = reader.ReadString();
        readBuffer.gameHeaderData.bgmAfterContinue = reader.ReadString();
        // This string is read and dropped only to move the stream past it; deleting the read would
        // shift every later field by one string.
        reader.ReadString();
        if (reader.ReadString() != "stage") {
          return false;
        }

        readBuffer.stageHeaderData.stageSeed = reader.ReadInt32();
        readBuffer.stageHeaderData.randomCounter = reader.ReadInt32();
        readBuffer.stageHeaderData.dungeonId = reader.ReadInt32();
        readBuffer.stageHeaderData.stageId = reader.ReadInt32();
        readBuffer.stageHeaderData.isTeleportReadyFlag = reader.ReadBoolean();
        readBuffer.stageHeaderData.delayEventCount = reader.ReadByte();
        readBuffer.stageHeaderData.triggerEventCount = reader.ReadByte();
        readBuffer.stageHeaderData.playerBagCount = reader.ReadByte();
        readBuffer.stageHeaderData.enemyCount = reader.ReadByte();
        readBuffer.stageHeaderData.itemCount = reader.ReadByte();
        // Version-1 data stores no next stage, so it is set to -1 here instead of being read.
        readBuffer.stageHeaderData.nextStageId = -1;
        // The section checks compare against exact literals, and the comparison is case-sensitive,
        // so "Floor" fails just as a missing marker does.
        if (reader.ReadString() != "floor") {
          return false;
        }

        int bit;
        int bit2;
        int bit3;
        // The floor is 68 rows of 42 tiles with the row loop outside, while the array is indexed
        // [column, row]. The stream holds 68 * 42 = 2856 tile records, and swapping the loops
        // would put each tile in the wrong cell.
        for (bit2 = 0; bit2 < 68; bit2++) {
          for (bit3 = 0; bit3 < 42; bit3++) {
            readBuffer.floorData[bit3, bit2].eventCommand = reader.ReadString();
            readBuffer.floorData[bit3, bit2].goalCommand = reader.ReadString();
            readBuffer.floorData[bit3, bit2].baseMapChipId = reader.ReadUInt16();
            readBuffer.floorData[bit3, bit2].backMapChipId = reader.ReadUInt16();
            readBuffer.floorData[bit3, bit2].backFrontMapChipId = reader.ReadUInt16();
            readBuffer.floorData[bit3, bit2].frontMapChipId = reader.ReadUInt16();
            readBuffer.floorData[bit3, bit2].roomNo = reader.ReadByte();
            readBuffer.floorData[bit3, bit2].enemyNo = reader.ReadByte();
            readBuffer.floorData[bit3, bit2].itemNo = reader.ReadByte();
            readBuffer.floorData[bit3, bit2].trapExcelId = reader.ReadByte();
            readBuffer.floorData[bit3, bit2].floorBit = reader.ReadByte();
            readBuffer.floorData[bit3, bit2].elementPositiveBit = reader.ReadByte();
            readBuffer.floorData[bit3, bit2].elementNegativeBit = reader.ReadByte();
            readBuffer.floorData[bit3, bit2].walkMoveBit = reader.ReadByte();
            readBuffer.floorData[bit3, bit2].flyMoveBit = reader.ReadByte();
            readBuffer.floorData[bit3, bit2].directAttackBit = reader.ReadByte();
            readBuffer.floorData[bit3, bit2].rangeAttackBit = reader.ReadByte();
            // These three fields have no bytes in version 1, so they start at zero rather than
            // keeping an older tile's values.
            readBuffer.floorData[bit3, bit2].enemyDirection = 0;
            readBuffer.floorData[bit3, bit2].isObstacles = 0;
            readBuffer.floorData[bit3, bit2].isSlantProtection = 0;
            readBuffer.floorData[bit3, bit2].isBit1 = reader.ReadByte();
            readBuffer.floorData[bit3, bit2].isBit2 = reader.ReadByte();
            // isBit1 packs several flags. Bits 128, 64 and 32 give the door, walk and teleport
            // flags, and bits 1, 2 and 4 give haze, fog and mist. Each masked result is turned
            // into exactly 0 or 1. For example, 0xC1 gives door 1, walk 1, teleport 0, haze 1.
            bit = readBuffer.floorData[bit3, bit2].isBit1;
            bit &= 128;
            readBuffer.floorData[bit3, bit2].isDoorBit = (byte)((bit == 0) ? 0 : 1);
            bit = readBuffer.floorData[bit3, bit2].isBit1;
            bit &= 64;
            readBuffer.floorData[bit3, bit2].isWalkBit = (byte)((bit == 0) ? 0 : 1);
            bit = readBuffer.floorData[bit3, bit2].isBit1;
            bit &= 32;
            readBuffer.floorData[bit3, bit2].isTeleportBit = (byte)((bit == 0) ? 0 : 1);
            bit = readBuffer.floorData[bit3, bit2].isBit1;
            bit &= 1;
            readBuffer.floorData[bit3, bit2].isHazeBit = (byte)((bit == 0) ? 0 : 1);
            bit = readBuffer.floorData[bit3, bit2].isBit1;
            bit &= 2;
            readBuffer.floorData[bit3, bit2].isFogBit = (byte)((bit == 0) ? 0 : 1);
            bit = readBuffer.floorData[bit3, bit2].isBit1;
            bit &= 4;
            readBuffer.floorData[bit3, bit2].isMistBit = (byte)((bit == 0) ? 0 : 1);
            // isBit2 supplies flags from bits 2, 4, 16, 32, 64 and 128. Bits 1 and 8 are not read
            // into any flag here.
            bit = readBuffer.floorData[bit3, bit2].isBit2;
            bit &= 2;
            readBuffer.floorData[bit3, bit2].isMonsterHouseBit = (byte)((bit == 0) ? 0 : 1);
            bit = readBuffer.floorData[bit3, bit2].isBit2;
            bit &= 4;
            readBuffer.floorData[bit3, bit2].isViewTrapBit = (byte)((bit == 0) ? 0 : 1);
            bit = readBuffer.floorData[bit3, bit2].isBit2;
            bit &= 16;
            readBuffer.floorData[bit3, bit2].isWalkmapBit = (byte)((bit == 0) ? 0 : 1);
            bit = readBuffer.floorData[bit3, bit2].isBit2;
            bit &= 32;
            readBuffer.floorData[bit3, bit2].isViewmapBit = (byte)((bit == 0) ? 0 : 1);
            bit = readBuffer.floorData[bit3, bit2].isBit2;
            bit &= 64;
            readBuffer.floorData[bit3, bit2].isMinimapBit = (byte)((bit == 0) ? 0 : 1);
            bit = readBuffer.floorData[bit3, bit2].isBit2;
            bit &= 128;
            readBuffer.floorData[bit3, bit2].isPlusTurnBit = (byte)((bit == 0) ? 0 : 1);
          }
        }

        if (reader.ReadString() != "delayEvent") {
          return false;
        }

        // The loop counts come from single header bytes, so each list holds at most 255 entries.
        // Entries are appended, and the lists are not emptied first.
        for (int i = 0; i < readBuffer.stageHeaderData.delayEventCount; i++) {
          LOADSAVE.DelayEvent temp1 = new LOADSAVE.DelayEvent();
          temp1.function = reader.ReadString();
          temp1.param = reader.ReadString();
          temp1.delayTime = reader.ReadSingle();
          temp1.deleteFlag = reader.ReadBoolean();
          temp1.position_x = reader.ReadByte();
          temp1.position_y = reader.ReadByte();
          readBuffer.delayEventList.Add(temp1);
        }

        if (reader.ReadString() != "triggerEvent") {
          return false;
        }

        for (int i = 0; i < readBuffer.stageHeaderData.triggerEventCount; i++) {
          LOADSAVE.TriggerEvent temp2 = new LOADSAVE.TriggerEvent();
          temp2.targetId = reader.ReadString();
          temp2.command = reader.ReadString();
          temp2.goalCommand = reader.ReadString();
          temp2.position_x = reader.ReadByte();
          temp2.position_y = reader.ReadByte();
          temp2.triggerType = reader.ReadByte();
          temp2.isActiveBit = reader.ReadByte();
          readBuffer.triggerEventList.Add(temp2);
        }

        if (reader.ReadString() != "player") {
          return false;
        }

        // Player fields that version 1 does not store rely on this Reset or on the explicit
        // zeroing further down.
        readBuffer.playerData.Reset();
        readBuffer.gameHeaderData.playTime = reader.ReadSingle();
        readBuffer.playerData.recoveryPoint = reader.ReadSingle();
        readBuffer.playerData.stepRate = reader.ReadSingle();
        readBuffer.playerData.burstRate = reader.ReadSingle();
        readBuffer.playerData.goldRate = reader.ReadSingle();
        readBuffer.playerData.expRate = reader.ReadSingle();
        readBuffer.playerData.experience = reader.ReadUInt32();
        readBuffer.playerData.visitRoomBit = reader.ReadUInt32();
        // floorStepCount is not in the stream and always starts at 0 after this load.
        readBuffer.gameHeaderData.stageStepCount = reader.ReadUInt16();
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
        // These five UInt16 values take up 10 bytes in the stream and are skipped. They still have
        // to be read to keep the stream aligned.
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
        // This extra byte is used only as a fallback. It becomes hasteRateCount when the value
        // read above is 0, and otherwise it is thrown away.
        byte temp = reader.ReadByte();
        if (readBuffer.playerData.hasteRateCount == 0) {
          readBuffer.playerData.hasteRateCount = temp;
        }

        readBuffer.playerData.invincibleRateCount = reader.ReadByte();
        // The counters, brave-chain state and statistics that are set to constants in this section
        // are not part of version 1 and always load as zero or false.
        readBuffer.playerData.sleepParalysisRateCount = 0;
        readBuffer.playerData.keepBraveRateCount = 0;
        readBuffer.playerData.strength = reader.ReadByte();
        readBuffer.playerData.maxStrength = reader.ReadByte();
        readBuffer.playerData.additionalHunger = reader.ReadByte();
        readBuffer.playerData.hungerCounter = reader.ReadByte();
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
        // Exactly three fang slots follow, each with a fixed field order. The arrays must already
        // be allocated with at least 3 entries, and at least 8 for the element arrays below.
        for (bit = 0; bit < 3; bit++) {
          readBuffer.playerData.fangSkillparam[bit] = reader.ReadString();
          readBuffer.playerData.fangId[bit] = reader.ReadInt32();
          readBuffer.playerData.fangBurstCost[bit] = reader.ReadInt32();
          readBuffer.playerData.fangBursted[bit] = reader.ReadBoolean();
          readBuffer.playerData.fangBurstPoint[bit] = reader.ReadByte();
          readBuffer.playerData.fangSkillCooldown[bit] = reader.ReadByte();
        }

        for (bit = 0; bit < 8; bit++) {
          readBuffer.playerData.elementAttack[bit] = reader.ReadInt16();
          readBuffer.playerData.elementDefense[bit] = reader.ReadInt16();
        }

        // Only bit 1 of each player flag byte is decoded here. The other bits are kept only in
        // isBit1 and isBit2.
        bit = readBuffer.playerData.isBit1;
        bit &= 1;
        readBuffer.playerData.isActiveTurnBit = (byte)((bit == 0) ? 0 : 1);
        bit = readBuffer.playerData.isBit2;
        bit &= 1;
        readBuffer.playerData.isNightEyeBit = (byte)((bit == 0) ? 0 : 1);
        readBuffer.playerData.isUsedItemBit = 0;
        readBuffer.playerData.isUsedSkillBit = 0;
        if (reader.ReadString() != "playerBag") {
          return false;
        }

        for (int i = 0; i < readBuffer.stageHeaderData.playerBagCount; i++) {
          LOADSAVE.PlayerBag temp3 = new LOADSAVE.PlayerBag();
          // The leading string and the byte after itemNo are skipped. Bag entries always load with
          // isPickupedBit set to 1.
          reader.ReadString();
          temp3.sortValue = reader.ReadInt64();
          temp3.excelId = reader.ReadUInt16();
          temp3.itemNo = reader.ReadByte();
          reader.ReadByte();
          temp3.durability = reader.ReadByte();
          temp3.attackAdjust = reader.ReadByte();
          temp3.defenseAdjust = reader.ReadByte();
          temp3.attackPercent = reader.ReadByte();
          temp3.defensePercent = reader.ReadByte();
          temp3.stackCount = reader.ReadByte();
          reader.ReadByte();
          temp3.isBit = reader.ReadByte();
          // Bag flags come from bit 1, which gives the notification flag, and bit 32, which gives
          // the use-select flag.
          bit = temp3.isBit;
          bit &= 1;
          temp3.isGetNotificationBit = (byte)((bit == 0) ? 0 : 1);
          bit = temp3.isBit;
          bit &= 32;
          temp3.isUseSelectBit = (byte)((bit == 0) ? 0 : 1);
          temp3.isPickupedBit = 1;
          readBuffer.playerBagList.Add(temp3);
        }

        if (reader.ReadString() != "enemy") {
          return false;
        }

        for (int i = 0; i < readBuffer.stageHeaderData.enemyCount; i++) {
          LOADSAVE.Enemy temp4 = new LOADSAVE.Enemy();
          temp4.hitPoint = reader.ReadUInt16();
          temp4.maxHitPoint = reader.ReadUInt16();
          temp4.tacticalPoint = reader.ReadUInt16();
          temp4.attack = reader.ReadUInt16();
          temp4.defense = reader.ReadUInt16();
          temp4.haveExperience = reader.ReadUInt16();
          temp4.haveGold = reader.ReadUInt16();
          temp4.excelId = reader.ReadUInt16();
          temp4.mimeticExcelId = reader.ReadUInt16();
          temp4.haveFangNo = reader.ReadUInt16();
          temp4.haveFangLevel = reader.ReadUInt16();
          temp4.enemyNo = reader.ReadByte();
          temp4.position_x = reader.ReadByte();
          temp4.position_y = reader.ReadByte();
          temp4.targetPosition_x = reader.ReadByte();
          temp4.targetPosition_y = reader.ReadByte();
          temp4.direction = reader.ReadByte();
          temp4.level = reader.ReadByte();
          temp4.agility = reader.ReadByte();
          temp4.agilityCounter = reader.ReadByte();
          temp4.moveWaitCounter = reader.ReadByte();
          temp4.sleepRateCount = reader.ReadByte();
          temp4.deepSleepRateCount = reader.ReadByte();
          temp4.bindRateCount = reader.ReadByte();
          temp4.stunRateCount = reader.ReadByte();
          temp4.poisonRateCount = reader.ReadByte();
          temp4.paralysisRateCount = reader.ReadByte();
          temp4.blindRateCount = reader.ReadByte();
          temp4.hallucinatoryRateCount = reader.ReadByte();
          temp4.confuseRateCount = reader.ReadByte();
          temp4.petrificationRateCount = reader.ReadByte();
          temp4.dormantRateCount = reader.ReadByte();
          temp4.weakenedRateCount = reader.ReadByte();
          temp4.berserkRateCount = reader.ReadByte();
          temp4.protectRateCount = reader.ReadByte();
          temp4.silenceRateCount = reader.ReadByte();
          temp4.invisibleRateCount = reader.ReadByte();
          temp4.regenRateCount = reader.ReadByte();
          temp4.hasteRateCount = reader.ReadByte();
          temp4.slowRateCount = reader.ReadByte();
          temp4.haveItemNo = reader.ReadByte();
          temp4.inRoomNo = reader.ReadByte();
          temp4.turnCounter = reader.ReadByte();
          temp4.elementType = reader.ReadByte();
          temp4.actionMode = reader.ReadByte();
          temp4.isBit1 = reader.ReadByte();
          temp4.paramBit = reader.ReadByte();
          // Enemy flags come from bits 1, 2, 4, 8 and 16 of isBit1. paramBit is stored as it is,
          // and isDangerEscapeBit always starts at 0.
          bit = temp4.isBit1;
          bit &= 1;
          temp4.isActiveTurnBit = (byte)((bit == 0) ? 0 : 1);
          bit = temp4.isBit1;
          bit &= 2;
          temp4.isViewPlayerBit = (byte)((bit == 0) ? 0 : 1);
          bit = temp4.isBit1;
          bit &= 4;
          temp4.isAttackedPlayerBit = (byte)((bit == 0) ? 0 : 1);
          bit = temp4.isBit1;
          bit &= 8;
          temp4.isMinimapBit = (byte)((bit == 0) ? 0 : 1);
          bit = temp4.isBit1;
          bit &= 16;
          temp4.isEscapePlayerBit = (byte)((bit == 0) ? 0 : 1);
          temp4.isDangerEscapeBit = 0;
          readBuffer.enemyList.Add(temp4);
        }

        if (reader.ReadString() != "item") {
          return false;
        }

        // Floor items are stored like bag entries but without the sort value, and stackCount here
        // is a UInt16 rather than a byte. isPickupedBit is still set to 1 for every floor item.
        for (int i = 0; i < readBuffer.stageHeaderData.itemCount; i++) {
          LOADSAVE.Item temp5 = new LOADSAVE.Item();
          reader.ReadString();
          temp5.excelId = reader.ReadUInt16();
          temp5.stackCount = reader.ReadUInt16();
          temp5.itemNo = reader.ReadByte();
          reader.ReadByte();
          temp5.durability = reader.ReadByte();
          temp5.attackAdjust = reader.ReadByte();
          temp5.defenseAdjust = reader.ReadByte();
          temp5.attackPercent = reader.ReadByte();
          temp5.defensePercent = reader.ReadByte();
          reader.ReadByte();
          temp5.isBit = reader.ReadByte();
          // Item flags come from bit 1 (notification), bit 2 (floor) and bit 128 (shown).
          bit = temp5.isBit;
          bit &= 1;
          temp5.isGetNotificationBit = (byte)((bit == 0) ? 0 : 1);
          bit = temp5.isBit;
          bit &= 2;
          temp5.isFloorBit = (byte)((bit == 0) ? 0 : 1);
          bit = temp5.isBit;
          bit &= 128;
          temp5.isShowBit = (byte)((bit == 0) ? 0 : 1);
          temp5.isPickupedBit = 1;
          readBuffer.itemList.Add(temp5);
        }

        if (reader.ReadString() != "mapdata1") {
          return false;
        }

        // Each tile has one map-point byte, read in the same row-then-column order as the floor
        // records. Bit 16 marks a start point and bit 32 marks a teleport point. The low 4 bits,
        // in the range 1 to 15, give a goal point that carries that number. For example, 0x23 adds
        // a teleport point and a goal with value 3.
        for (bit2 = 0; bit2 < 68; bit2++) {
          for (bit3 = 0; bit3 < 42; bit3++) {
            bit = reader.ReadByte();
            if ((bit & 16) != 0) {
              readBuffer.startPointList.Add(new POINT(bit3, bit2));
            }

            if ((bit & 32) != 0) {
              readBuffer.teleportPointList.Add(new POINT(bit3, bit2));
            }

            // Masking with 15 drops the start and teleport bits, so only the goal number is left,
            // and a 0 result means the tile has no goal.
            bit = (byte)(bit & 15);
            if (bit != 0) {
              readBuffer.goalPointList.Add(new POINTINT(bit3, bit2, bit));
            }
          }
        }

        if (reader.ReadString() != "mapdata2") {
          return false;
        }

        // Room numbers start at 1 and run up to maxRoomNo. When maxRoomNo is 0, no rooms are read.
        readBuffer.maxRoomNo = reader.ReadUInt16();
        for (int i = 1; i <= readBuffer.maxRoomNo; i++) {
          RogueLib.MAP.ROOM.DATA temp12 = new RogueLib.MAP.ROOM.DATA();
          temp12.eventCommand = reader.ReadString();
          // Each room has a UInt16 count of positions, given as x, y pairs, followed by a UInt16
          // count of mask entries, given as key, value pairs.
          bit = reader.ReadUInt16();
          while (bit > 0) {
            POINT temp13 = new POINT();
            temp13.x = reader.ReadUInt16();
            temp13.y = reader.ReadUInt16();
            temp12.position.Add(temp13);
            bit--;
          }

          bit = reader.ReadUInt16();
          while (bit > 0) {
            int bit4 = reader.ReadUInt16();
            bit3 = reader.ReadUInt16();
            // If the same mask key appears twice, or a room number is already in roomDict, Add
            // throws and the whole load returns false.
            temp12.maskPattern.Add(bit4, bit3);
            bit--;
          }

          readBuffer.roomDict.Add(i, temp12);
        }

        return true;
      } catch {
        return false;
      }
    }
  }
}
