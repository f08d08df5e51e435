/*
 * Rebuilds a saved game from readBuffer into the RogueEngine, MapManager, PlayerManager and
 * EnemyManager singletons. Load runs its stages in a fixed order: engine header, stage setup, the
 * per-cell map grid, delay and trigger events, map regeneration, floor items, the player, then
 * enemies. Each stage has its own try block, and an exception there is logged through DebugPrint
 * and makes Load return false. Stages that already ran are not rolled back. Only when every stage
 * succeeds is the buffer reset and, if isAutoStartFlag is set, the stage started.
 */
namespace RogueLib
{
    using UnityEngine;
    using System;
    using static PLAYER.DATA;
    using ENEMY;
    using MAP;
    using Newtonsoft.Json;
    using PellevoLib.CS;

    public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager>
    {
        /// <summary>セーブデータの読み込み</summary>
        public bool Load()
        {
            // Cleared up front so a message from an earlier attempt does not linger. The stages
            // below report their failures only through DebugPrint and the false return, not
            // through this property.
            this.ErrorMessage = string.Empty;

            PlayerClass player;
            LOADSAVE.DelayEvent pDe;
            MAP.DELAYEVENT.DelayEvent cDe;
            LOADSAVE.TriggerEvent pTe;
            MAP.TRIGGEREVENT.TriggerEvent cTe;
            MAP.ITEM.DATA cIt;
            int i, j;
            int num;
            int bit;

            // Every stage below reads readBuffer, so it has to be filled before anything else
            // runs. If this call reports failure, Load returns false before any manager has been
            // reset or written to.
            if (!this.LoadBuffer())
            {
                return false;
            }

            // The four singletons are fetched once and reused. Each later stage writes into one or
            // more of them, and the player and enemy stages depend on map state set up earlier
            // through mm.
            var re = RogueEngine.Instance;
            var mm = MapManager.Instance;
            var pm = PlayerManager.Instance;
            var em = EnemyManager.Instance;

            // Engine state is restored first. Game-wide values such as seed, play time, step
            // counts and clear flag come from gameHeaderData, and stage-specific values such as
            // dungeon, stage, stage seed and random counter come from stageHeaderData. An
            // exception here ends the load before the map is reset.
            try
            {
                //RogueEngine dataの展開
                re.StateLoadReset(this.readBuffer.gameHeaderData.gameSeed,
                                  this.readBuffer.gameHeaderData.stageDropFangs,
                                  this.readBuffer.gameHeaderData.bgmAfterContinue,
                                  this.readBuffer.gameHeaderData.playGuid,
                                  this.readBuffer.gameHeaderData.playTime,
                                  this.readBuffer.gameHeaderData.stageStepCount,
                                  this.readBuffer.gameHeaderData.floorStepCount,
                                  this.readBuffer.gameHeaderData.isClear,
                                  this.readBuffer.stageHeaderData.dungeonId,
                                  this.readBuffer.stageHeaderData.stageId,
                                  this.readBuffer.stageHeaderData.stageSeed,
                                  this.readBuffer.stageHeaderData.randomCounter,
                                  this.readBuffer.stageHeaderData.isTeleportReadyFlag);
            }
            catch (Exception exception)
            {
                // Each catch logs a different fixed prefix, so the log line shows which stage
                // failed.
                DebugPrint("load展開中 rogueEngine error:" + exception);
                return false;
            }

            try
            {
                //Map dataの展開
                mm.Reset();
                // LoadExcelStage runs after mm.Reset and before the nextStageId check, because
                // that check reads mm.StageData, which this call fills for the saved stageId.
                mm.LoadExcelStage(this.readBuffer.stageHeaderData.stageId);
                // A stored nextStageId of -1 means it was not fixed at save time, so it is worked
                // out from the stage data and written back into the buffer before mm.NextStageId
                // is set. For example, nextStageParam "3,7" splits into {3,7}, and index 1 gives
                // 7. An empty parameter gives 0. A parameter with only one entry, or with a
                // non-numeric entry, throws, and the catch below makes Load fail.
                if (this.readBuffer.stageHeaderData.nextStageId == -1)
                {
                    num = 0;
                    if (mm.StageData.nextStageParam != string.Empty)
                    {
                        int[] arra = Array.ConvertAll(mm.StageData.nextStageParam.Split(new char[] { ',' }), value => int.Parse(value));
                        num = arra[1];
                    }
                    this.readBuffer.stageHeaderData.nextStageId = num;
                }
                mm.NextStageId = this.readBuffer.stageHeaderData.nextStageId;
                // The saved start points are copied into a new list, and the first one becomes the
                // current startPoint. With an empty list, startPoint is not assigned here and
                // keeps whatever value it already had.
                mm.startPointList = new System.Collections.Generic.List<POINT>(this.readBuffer.startPointList);
                if (mm.startPointList.Count > 0)
                {
                    mm.startPoint = new POINT(mm.startPointList[0].x, mm.startPointList[0].y);
                }
                mm.teleportPointList = new System.Collections.Generic.List<POINT>(this.readBuffer.teleportPointList);
                mm.goalPointList = new System.Collections.Generic.List<POINTINT>(this.readBuffer.goalPointList);
                mm.maxRoomNo = this.readBuffer.maxRoomNo;
                // The room table is rebuilt as a new dictionary filled key by key from the saved
                // rooms. Saved keys are unique in their own dictionary, so Add cannot hit a
                // duplicate here.
                mm.roomDict = new System.Collections.Generic.Dictionary<int, MAP.ROOM.DATA>();
                foreach (int key in this.readBuffer.roomDict.Keys)
                {
                    mm.roomDict.Add(key, this.readBuffer.roomDict[key]);
                }
                // Unlike the point lists and room table above, this is assigned straight from the
                // buffer's field without building a new collection.
                mm.enemyPointDictList = this.readBuffer.enemyTypeDict;
            }
            catch (Exception exception)
            {
                DebugPrint("load展開中 map,iten,trap,event error:" + exception);
                return false;
            }

            try
            {
                // The outer loop walks rows (y up to MAX_HEIGHT) and the inner loop walks columns
                // (x up to MAX_WIDTH), but both arrays are indexed [x, y]. Both mm.mapArray and
                // floorData must cover the full MAX_WIDTH by MAX_HEIGHT range. A smaller saved
                // grid throws IndexOutOfRangeException, which the catch turns into a failed load.
                for (i = 0; i < MAP.CONST.MAX_HEIGHT; i++)
                {
                    for (j = 0; j < MAP.CONST.MAX_WIDTH; j++)
                    {
                        mm.mapArray[j, i].eventCommand = this.readBuffer.floorData[j, i].eventCommand;
                        mm.mapArray[j, i].goalCommand = this.readBuffer.floorData[j, i].goalCommand;
                        mm.mapArray[j, i].baseMapChipId = this.readBuffer.floorData[j, i].baseMapChipId;
                        mm.mapArray[j, i].backMapChipId = this.readBuffer.floorData[j, i].backMapChipId;
                        mm.mapArray[j, i].backFrontMapChipId = this.readBuffer.floorData[j, i].backFrontMapChipId;
                        mm.mapArray[j, i].frontMapChipId = this.readBuffer.floorData[j, i].frontMapChipId;
                        mm.mapArray[j, i].roomNo = this.readBuffer.floorData[j, i].roomNo;
                        mm.mapArray[j, i].enemyNo = this.readBuffer.floorData[j, i].enemyNo;
                        mm.mapArray[j, i].itemNo = this.readBuffer.floorData[j, i].itemNo;
                        mm.mapArray[j, i].trapExcelId = this.readBuffer.floorData[j, i].trapExcelId;
                        mm.mapArray[j, i].floorBit = this.readBuffer.floorData[j, i].floorBit;
                        mm.mapArray[j, i].elementPositiveBit = this.readBuffer.floorData[j, i].elementPositiveBit;
                        mm.mapArray[j, i].elementNegativeBit = this.readBuffer.floorData[j, i].elementNegativeBit;
                        mm.mapArray[j, i].walkMoveBit = this.readBuffer.floorData[j, i].walkMoveBit;
                        mm.mapArray[j, i].flyMoveBit = this.readBuffer.floorData[j, i].flyMoveBit;
                        mm.mapArray[j, i].directAttackBit = this.readBuffer.floorData[j, i].directAttackBit;
                        mm.mapArray[j, i].rangeAttackBit = this.readBuffer.floorData[j, i].rangeAttackBit;
                        // The direction is stored as a plain number and cast back to DIRECTION.
                        // The cast does not check the value, so any stored number is accepted.
                        mm.mapArray[j, i].enemyDirection = (DIRECTION)this.readBuffer.floorData[j, i].enemyDirection;
                        mm.mapArray[j, i].isObstacles = this.readBuffer.floorData[j, i].isObstacles;
                        mm.mapArray[j, i].isSlantProtection = this.readBuffer.floorData[j, i].isSlantProtection;
                        mm.mapArray[j, i].isDoorBit = this.readBuffer.floorData[j, i].isDoorBit;
                        mm.mapArray[j, i].isWalkBit = this.readBuffer.floorData[j, i].isWalkBit;
                        mm.mapArray[j, i].isTeleportBit = this.readBuffer.floorData[j, i].isTeleportBit;
                        mm.mapArray[j, i].isHazeBit = this.readBuffer.floorData[j, i].isHazeBit;
                        mm.mapArray[j, i].isFogBit = this.readBuffer.floorData[j, i].isFogBit;
                        mm.mapArray[j, i].isMistBit = this.readBuffer.floorData[j, i].isMistBit;
                        mm.mapArray[j, i].isMonsterHouseBit = this.readBuffer.floorData[j, i].isMonsterHouseBit;
                        mm.mapArray[j, i].isBossHouseBit = this.readBuffer.floorData[j, i].isBossHouseBit;
                        mm.mapArray[j, i].isViewTrapBit = this.readBuffer.floorData[j, i].isViewTrapBit;
                        mm.mapArray[j, i].isWalkmapBit = this.readBuffer.floorData[j, i].isWalkmapBit;
                        mm.mapArray[j, i].isViewmapBit = this.readBuffer.floorData[j, i].isViewmapBit;
                        mm.mapArray[j, i].isMinimapBit = this.readBuffer.floorData[j, i].isMinimapBit;
                        mm.mapArray[j, i].isPlusTurnBit = this.readBuffer.floorData[j, i].isPlusTurnBit;
                    }
                }
            }
            catch (Exception exception)
            {
                DebugPrint("load展開中 map error:" + exception);
                return false;
            }

            try
            {
                //DelayEvent dataの展開
                num = this.readBuffer.delayEventList.Count;
                // The delay event list is replaced, not appended to. Each saved record is turned
                // into a fresh DelayEvent, copying timing, function, parameter and delete flag.
                mm.delayEventList = new System.Collections.Generic.List<MAP.DELAYEVENT.DelayEvent>();
                for (i = 0; i < num; i++)
                {
                    pDe = this.readBuffer.delayEventList[i];
                    cDe = new MAP.DELAYEVENT.DelayEvent();
                    cDe.delayTime = pDe.delayTime;
                    cDe.function = pDe.function;
                    cDe.param = pDe.param;
                    // Saved positions are kept as separate coordinates and cast to int to build
                    // the POINT.
                    cDe.point = new POINT((int)pDe.position_x, (int)pDe.position_y);
                    cDe.deleteFlag = pDe.deleteFlag;
                    mm.delayEventList.Add(cDe);
                }
            }
            catch (Exception exception)
            {
                DebugPrint("load展開中 delayEvent error:" + exception);
                return false;
            }

            try
            {
                //TriggerEvent dataの展開
                num = this.readBuffer.triggerEventList.Count;
                // The capacity is set to the saved count because exactly num entries are added
                // below.
                mm.triggerEventList = new System.Collections.Generic.List<MAP.TRIGGEREVENT.TriggerEvent>(num);
                for (i = 0; i < num; i++)
                {
                    pTe = this.readBuffer.triggerEventList[i];
                    cTe = new MAP.TRIGGEREVENT.TriggerEvent();
                    cTe.point = new POINT((int)pTe.position_x, (int)pTe.position_y);
                    cTe.command = pTe.command;
                    cTe.goalCommand = pTe.goalCommand;
                    // triggerType is stored numerically and cast to the TYPE enum without a range
                    // check. The saved targetId is copied into the TargetId property.
                    cTe.triggerType = (MAP.TRIGGEREVENT.TYPE)pTe.triggerType;
                    cTe.isActiveBit = pTe.isActiveBit;
                    cTe.TargetId = pTe.targetId;
                    mm.triggerEventList.Add(cTe);
                }
            }
            catch (Exception exception)
            {
                DebugPrint("load展開中 triggerEvent error:" + exception);
                return false;
            }

            try
            {
                //落ちているアイテムは再生成する
                mm.generateFromStateLoad();
            }
            catch (Exception exception)
            {
                DebugPrint("load展開中 MAP初期化 error:" + exception);
                return false;
            }

            try
            {
                //Item dataの展開
                num = this.readBuffer.itemList.Count;
                // Each saved floor item becomes a new ITEM.DATA keyed by its itemNo.
                for (i = 0; i < num; i++)
                {
                    var it = this.readBuffer.itemList[i];
                    cIt = new MAP.ITEM.DATA();
                    // Reset runs before the copy so fields the save does not hold start from the
                    // type's defaults, not from leftover values.
                    cIt.Reset();
                    cIt.itemNo = it.itemNo;
                    cIt.excelId = it.excelId;
                    cIt.durability = it.durability;
                    // The adjust values are stored as bytes and widened to int through
                    // Calculation.ByteToInt. The same conversion is used for bag items below.
                    cIt.attackAdjust = Calculation.ByteToInt(ref it.attackAdjust);
                    cIt.defenseAdjust = Calculation.ByteToInt(ref it.defenseAdjust);
                    cIt.attackPercent = it.attackPercent;
                    cIt.defensePercent = it.defensePercent;
                    cIt.stackCount = it.stackCount;
                    cIt.isGetNotificationBit = it.isGetNotificationBit;
                    cIt.isFloorBit = it.isFloorBit;
                    cIt.isJudgeBit = it.isJudgeBit;
                    cIt.isCurseBit = it.isCurseBit;
                    cIt.isCoatingBit = it.isCoatingBit;
                    cIt.isPickupedBit = it.isPickupedBit;
                    cIt.isShowBit = it.isShowBit;

                    // Dictionary.Add throws on a key that is already present. A repeated itemNo,
                    // whether repeated in the save or already in itemDict, raises
                    // ArgumentException, and the catch makes Load fail.
                    mm.itemDict.Add(cIt.itemNo, cIt);
                }
            }
            catch (Exception exception)
            {
                DebugPrint("load展開中 item error:" + exception);
                return false;
            }

            try
            {
                //Player dataの展開
                pm.Reset();
                // The player stage starts with Reset followed by GenerateFromStateLoad.
                // playerClass is read only after these calls and is then overwritten field by
                // field from playerData.
                pm.GenerateFromStateLoad();

                player = pm.playerClass;

                // These rate values are copied as stored, with no conversion.
                player.recoveryPoint = this.readBuffer.playerData.recoveryPoint;
                player.stepRate = this.readBuffer.playerData.stepRate;
                player.burstRate = this.readBuffer.playerData.burstRate;
                player.goldRate = this.readBuffer.playerData.goldRate;
                player.expRate = this.readBuffer.playerData.expRate;

                // Experience, visited-room bits and gold are stored in another numeric type and
                // narrowed to int by explicit casts. The values that follow are stored as ushort
                // and widened with Calculation.UShortToInt.
                player.experience = (int)this.readBuffer.playerData.experience;
                player.visitRoomBit = (int)this.readBuffer.playerData.visitRoomBit;
                player.gold = (int)this.readBuffer.playerData.gold;
                player.fang = Calculation.UShortToInt(ref this.readBuffer.playerData.fang);
                player.hitPoint = Calculation.UShortToInt(ref this.readBuffer.playerData.hitPoint);
                player.MaxHitPoint = Calculation.UShortToInt(ref this.readBuffer.playerData.maxHitPoint);
                player.tacticalPoint = Calculation.UShortToInt(ref this.readBuffer.playerData.tacticalPoint);
                player.attack = Calculation.UShortToInt(ref this.readBuffer.playerData.attack);
                player.defense = Calculation.UShortToInt(ref this.readBuffer.playerData.defense);
                // The eight adjust values fill the player's adjust block one to one from the
                // matching playerData fields.
                player.adjust.maxHP = Calculation.UShortToInt(ref this.readBuffer.playerData.maxHP_adjust);
                player.adjust.satiety = Calculation.UShortToInt(ref this.readBuffer.playerData.satiety_adjust);
                player.adjust.attack = Calculation.UShortToInt(ref this.readBuffer.playerData.attack_adjust);
                player.adjust.defense = Calculation.UShortToInt(ref this.readBuffer.playerData.defense_adjust);
                player.adjust.critical = Calculation.UShortToInt(ref this.readBuffer.playerData.critical_adjust);
                player.adjust.miss = Calculation.UShortToInt(ref this.readBuffer.playerData.miss_adjust);
                player.adjust.cureRate = Calculation.UShortToInt(ref this.readBuffer.playerData.cure_rate_adjust);
                player.adjust.getGold = Calculation.UShortToInt(ref this.readBuffer.playerData.getgold_adjust);
                player.maxCost = Calculation.UShortToInt(ref this.readBuffer.playerData.maxCost);
                player.cost = Calculation.UShortToInt(ref this.readBuffer.playerData.cost);
                player.satiety = Calculation.UShortToInt(ref this.readBuffer.playerData.satiety);
                player.maxSatiety = Calculation.UShortToInt(ref this.readBuffer.playerData.maxSatiety);
                player.name = this.readBuffer.playerData.name;
                // Collected fangs are kept in the save as JSON text and deserialized into a list
                // of DropFangs. Text that Json.NET cannot parse throws, and the catch below makes
                // the player stage fail.
                player.getFangs = JsonConvert.DeserializeObject<System.Collections.Generic.List<MAP.Spawn.Enemys.DropFangs>>(this.readBuffer.playerData.getFangs);
                // The position is rebuilt from separately stored coordinates, and the direction is
                // cast back from its stored number.
                player.position = new POINT((int)this.readBuffer.playerData.position_x, (int)this.readBuffer.playerData.position_y);
                player.direction = (DIRECTION)this.readBuffer.playerData.direction;

                player.agilityCounter = this.readBuffer.playerData.agilityCounter;
                player.attackPercent = this.readBuffer.playerData.attackPercent;
                player.defensePercent = this.readBuffer.playerData.defensePercent;
                player.strengthPercent = this.readBuffer.playerData.strengthPercent;
                player.inRoomNo = this.readBuffer.playerData.inRoomNo;
                player.turnCounter = this.readBuffer.playerData.turnCounter;
                player.level = this.readBuffer.playerData.level;
                player.agility = this.readBuffer.playerData.agility;
                player.arrow = this.readBuffer.playerData.arrow;
                player.continueCount = this.readBuffer.playerData.continueCount;

                // Each status-effect counter is copied one to one, so a counter that was running
                // when the game was saved continues from the same value.
                player.sleepRateCount = this.readBuffer.playerData.sleepRateCount;
                player.deepSleepRateCount = this.readBuffer.playerData.deepSleepRateCount;
                player.dormantRateCount = this.readBuffer.playerData.dormantRateCount;
                player.bindRateCount = this.readBuffer.playerData.bindRateCount;
                player.stunRateCount = this.readBuffer.playerData.stunRateCount;
                player.poisonRateCount = this.readBuffer.playerData.poisonRateCount;
                player.paralysisRateCount = this.readBuffer.playerData.paralysisRateCount;
                player.blindRateCount = this.readBuffer.playerData.blindRateCount;
                player.hallucinatoryRateCount = this.readBuffer.playerData.hallucinatoryRateCount;
                player.confuseRateCount = this.readBuffer.playerData.confuseRateCount;
                player.petrificationRateCount = this.readBuffer.playerData.petrificationRateCount;
                player.weakenedRateCount = this.readBuffer.playerData.weakenedRateCount;
                player.powerUpRateCount = this.readBuffer.playerData.powerUpRateCount;
                player.powerDownRateCount = this.readBuffer.playerData.powerDownRateCount;
                player.berserkRateCount = this.readBuffer.playerData.berserkRateCount;
                player.protectRateCount = this.readBuffer.playerData.protectRateCount;
                player.silenceRateCount = this.readBuffer.playerData.silenceRateCount;
                player.shellRateCount = this.readBuffer.playerData.shellRateCount;
                player.sneakRateCount = this.readBuffer.playerData.sneakRateCount;
                player.invisibleRateCount = this.readBuffer.playerData.invisibleRateCount;
                player.regenRateCount = this.readBuffer.playerData.regenRateCount;
                player.hasteRateCount = this.readBuffer.playerData.hasteRateCount;
                player.slowRateCount = this.readBuffer.playerData.slowRateCount;
                player.mapEyeRateCount= this.readBuffer.playerData.mapEyeRateCount;
                player.enemyEyeRateCount = this.readBuffer.playerData.enemyEyeRateCount;
                player.itemEyeRateCount = this.readBuffer.playerData.itemEyeRateCount;
                player.trapEyeRateCount = this.readBuffer.playerData.trapEyeRateCount;
                player.invincibleRateCount = this.readBuffer.playerData.invincibleRateCount;
                player.sleepParalysisRateCount = this.readBuffer.playerData.sleepParalysisRateCount;
                player.keepBraveRateCount = this.readBuffer.playerData.keepBraveRateCount;

                player.strength = this.readBuffer.playerData.strength;
                player.maxStrength = this.readBuffer.playerData.maxStrength;
                player.additionalHunger = this.readBuffer.playerData.additionalHunger;
                player.hungerCounter = this.readBuffer.playerData.hungerCounter;
                player.nextAttackMustHit = this.readBuffer.playerData.nextAttackMustHit;
                player.nextAttackMustCritical = this.readBuffer.playerData.nextAttackMustCritical;
                player.braveChainInTurn = this.readBuffer.playerData.braveChainInTurn;
                player.braveSkillInTurn = this.readBuffer.playerData.braveSkillInTurn;
                // The three per-turn brave-skill flags are stored as separate numbers. Any nonzero
                // value counts as true, so for example 1 and 255 both restore as true.
                player.braveSkillsInTurn[0] = (this.readBuffer.playerData.braveSkillsInTurnBit0 != 0) ? true : false;
                player.braveSkillsInTurn[1] = (this.readBuffer.playerData.braveSkillsInTurnBit1 != 0) ? true : false;
                player.braveSkillsInTurn[2] = (this.readBuffer.playerData.braveSkillsInTurnBit2 != 0) ? true : false;
                player.killCountInTurn = this.readBuffer.playerData.killCountInTurn;
                player.killChainCount = this.readBuffer.playerData.killChainCount;
                player.overkillCount = this.readBuffer.playerData.overkillCount;
                player.killType = (KILLTYPE)this.readBuffer.playerData.killType;
                player.killTypeParam = this.readBuffer.playerData.killTypeParam;
                player.braveChainCount = this.readBuffer.playerData.braveChainCount;
                // These player flags use the same rule: zero restores as false and any other
                // stored value as true.
                player.IsActiveTurn = (this.readBuffer.playerData.isActiveTurnBit != 0) ? true : false;
                player.IsNightEye = (this.readBuffer.playerData.isNightEyeBit != 0) ? true : false;
                player.IsCompulsionTurnRecovery = (this.readBuffer.playerData.isCompulsionTurnRecoveryBit != 0) ? true : false;
                player.IsUsedItem = (this.readBuffer.playerData.isUsedItemBit != 0) ? true : false;
                player.IsUsedSkill = (this.readBuffer.playerData.isUsedSkillBit != 0) ? true : false;
                // The play statistics (kills, staff swings, arrows, scrolls, potions, skills,
                // traps, max combo, max hit points) are restored as stored.
                player.countKilledEnemy = this.readBuffer.playerData.countKilledEnemy;
                player.countSwingStaff = this.readBuffer.playerData.countSwingStaff;
                player.countShotArrow = this.readBuffer.playerData.countShotArrow;
                player.countReadScrool = this.readBuffer.playerData.countReadScrool;
                player.countDrinkPotion = this.readBuffer.playerData.countDrinkPotion;
                player.countUseSkill = this.readBuffer.playerData.countUseSkill;
                player.countBootedTrap = this.readBuffer.playerData.countBootedTrap;
                player.countMaxCombo = this.readBuffer.playerData.countMaxCombo;
                player.countMaxHitPoint = this.readBuffer.playerData.countMaxHitPoint;

                // A new three-entry array is always allocated here, so the saved fangSkillparam
                // must hold at least three entries. A shorter array throws and the player stage
                // fails.
                player.fangskillparam = new string[3];
                player.fangskillparam[0] = this.readBuffer.playerData.fangSkillparam[0];
                player.fangskillparam[1] = this.readBuffer.playerData.fangSkillparam[1];
                player.fangskillparam[2] = this.readBuffer.playerData.fangSkillparam[2];

                // There are three fang slots. A stored fangId of 0 marks an empty slot: its
                // equippedFangs entry is not touched and keeps what GenerateFromStateLoad
                // produced. For a filled slot, the fang is looked up through UserData by its id,
                // and its burst and cooldown state is restored.
                for (i = 0; i < 3; i++)
                {
                    //牙装備
                    if (this.readBuffer.playerData.fangId[i] != 0)
                    {
                        player.equippedFangs[i].fang = UserData.Instance.FindFangById(this.readBuffer.playerData.fangId[i]);
                        player.equippedFangs[i].burstCost = this.readBuffer.playerData.fangBurstCost[i];
                        player.equippedFangs[i].bursted = this.readBuffer.playerData.fangBursted[i];
                        player.equippedFangs[i].burstPoint = this.readBuffer.playerData.fangBurstPoint[i];
                        player.equippedFangs[i].skillCooldown = this.readBuffer.playerData.fangSkillCooldown[i];
                    }
                }

                // The element attack and defense tables each have eight entries, copied index by
                // index. Both saved arrays must have at least eight entries.
                for (i = 0; i < 8; i++)
                {
                    player.elementAttack[i] = this.readBuffer.playerData.elementAttack[i];
                    player.elementDefense[i] = this.readBuffer.playerData.elementDefense[i];
                }
                // Saved bag entries fill player.bag from index 0 in order. Slots past the saved
                // count are left as they were after GenerateFromStateLoad. More saved entries than
                // the bag has slots would throw and fail the stage.
                num = this.readBuffer.playerBagList.Count;
                for (i = 0; i < num; i++)
                {
                    var bi = this.readBuffer.playerBagList[i];
                    player.bag[i].sortValue = bi.sortValue;
                    player.bag[i].excelId = bi.excelId;
                    player.bag[i].itemNo = bi.itemNo;
                    player.bag[i].durability = bi.durability;
                    player.bag[i].attackAdjust = Calculation.ByteToInt(ref bi.attackAdjust);
                    player.bag[i].defenseAdjust = Calculation.ByteToInt(ref bi.defenseAdjust);
                    player.bag[i].attackPercent = bi.attackPercent;
                    player.bag[i].defensePercent = bi.defensePercent;
                    player.bag[i].stackCount = bi.stackCount;
                    player.bag[i].isGetNotificationBit = bi.isGetNotificationBit;
                    player.bag[i].isEquipmentBit = bi.isEquipmentBit;
                    player.bag[i].isJudgeBit = bi.isJudgeBit;
                    player.bag[i].isCurseBit = bi.isCurseBit;
                    player.bag[i].isCoatingBit = bi.isCoatingBit;
                    player.bag[i].isPickupedBit = bi.isPickupedBit;
                }
                // This runs only after every player field and bag slot has been assigned, so it
                // sees the fully restored player.
                pm.CheckFromStateLoad();
            }
            catch (Exception err)
            {
                DebugPrint("load展開中 player error:" + err);
                return false;
            }

            try
            {
                //Enemy dataの展開
                em.Reset();
                // The enemy slots are reset and generated before the saved list is read. Each
                // saved record then fills an existing slot in enemyClasses rather than creating a
                // new object.
                em.GenerateFromStateLoad();
                num = this.readBuffer.enemyList.Count;
                for (i = 0; i < num; i++)
                {
                    var e = this.readBuffer.enemyList[i];
                    // The saved enemyNo is cast to int and used directly as the slot index. An
                    // index outside enemyClasses throws, and the catch below fails the load.
                    EnemyClass cEnemy = em.enemyClasses[(int)e.enemyNo];
                    // Each slot is reset before being filled, so fields the save does not hold
                    // begin from their defaults.
                    cEnemy.Reset();
                    cEnemy.powerUpValue = e.powerUpValue;
                    cEnemy.floatParam1 = e.param1Float;
                    cEnemy.floatParam2 = e.param2Float;
                    cEnemy.floatParam3 = e.param3Float;
                    cEnemy.floatParam4 = e.param4Float;
                    cEnemy.intParam1 = e.param1Int;
                    cEnemy.intParam2 = e.param2Int;
                    cEnemy.intParam3 = e.param3Int;
                    cEnemy.intParam4 = e.param4Int;
                    // As for the player, hit points, tactical points, attack and defense are
                    // stored as ushort and widened with Calculation.UShortToInt.
                    cEnemy.hitPoint = Calculation.UShortToInt(ref e.hitPoint);
                    cEnemy.MaxHitPoint = Calculation.UShortToInt(ref e.maxHitPoint);
                    cEnemy.tacticalPoint = Calculation.UShortToInt(ref e.tacticalPoint);
                    cEnemy.attack = Calculation.UShortToInt(ref e.attack);
                    cEnemy.defense = Calculation.UShortToInt(ref e.defense);
                    cEnemy.haveExperience = e.haveExperience;
                    cEnemy.gold = e.haveGold;
                    cEnemy.excelId = e.excelId;
                    cEnemy.mimeticExcelId = e.mimeticExcelId;
                    cEnemy.haveFangNo = e.haveFangNo;
                    cEnemy.haveFangLevel = e.haveFangLevel;
                    cEnemy.haveFangPlusHp = e.haveFangPlusHp;
                    cEnemy.haveFangPlusAttack = e.haveFangPlusAttack;
                    cEnemy.haveFangPlusDefense = e.haveFangPlusDefense;
                    // Position and target position are set coordinate by coordinate on the
                    // existing points rather than replaced with new ones.
                    cEnemy.position.x = e.position_x;
                    cEnemy.position.y = e.position_y;
                    cEnemy.targetPosition.x = e.targetPosition_x;
                    cEnemy.targetPosition.y = e.targetPosition_y;
                    cEnemy.direction = (DIRECTION)e.direction;
                    cEnemy.level = e.level;
                    cEnemy.agility = e.agility;
                    cEnemy.agilityCounter = e.agilityCounter;
                    cEnemy.moveWaitCounter = e.moveWaitCounter;
                    cEnemy.sleepRateCount = e.sleepRateCount;
                    cEnemy.deepSleepRateCount = e.deepSleepRateCount;
                    cEnemy.dormantRateCount = e.dormantRateCount;
                    cEnemy.bindRateCount = e.bindRateCount;
                    cEnemy.bind2RateCount = e.bind2RateCount;
                    cEnemy.stunRateCount = e.stunRateCount;
                    cEnemy.poisonRateCount = e.poisonRateCount;
                    cEnemy.paralysisRateCount = e.paralysisRateCount;
                    cEnemy.blindRateCount = e.blindRateCount;
                    cEnemy.hallucinatoryRateCount = e.hallucinatoryRateCount;
                    cEnemy.confuseRateCount = e.confuseRateCount;
                    cEnemy.petrificationRateCount = e.petrificationRateCount;
                    cEnemy.weakenedRateCount = e.weakenedRateCount;
                    cEnemy.powerUpRateCount = e.powerUpRateCount;
                    cEnemy.powerDownRateCount = e.powerDownRateCount;
                    cEnemy.berserkRateCount = e.berserkRateCount;
                    cEnemy.protectRateCount = e.protectRateCount;
                    cEnemy.silenceRateCount = e.silenceRateCount;
                    cEnemy.silence2RateCount = e.silence2RateCount;
                    cEnemy.shellRateCount = e.shellRateCount;
                    cEnemy.sneakRateCount = e.sneakRateCount;
                    cEnemy.invisibleRateCount = e.invisibleRateCount;
                    cEnemy.regenRateCount = e.regenRateCount;
                    cEnemy.hasteRateCount = e.hasteRateCount;
                    cEnemy.slowRateCount = e.slowRateCount;
                    cEnemy.invincibleRateCount = e.invincibleRateCount;
                    cEnemy.sleepParalysisRateCount = e.sleepParalysisRateCount;
                    cEnemy.haveItemNo = e.haveItemNo;
                    cEnemy.inRoomNo = e.inRoomNo;
                    cEnemy.turnCounter = e.turnCounter;
                    cEnemy.elementType = e.elementType;
                    // actionMode is stored as a number and cast back to ACTION_MODE without a
                    // range check.
                    cEnemy.actionMode = (ENEMY.ACTION_MODE)e.actionMode;
                    // moveStopCounter is stored as a byte and widened with Calculation.ByteToInt,
                    // the same helper used for item adjusts.
                    cEnemy.moveStopCounter = Calculation.ByteToInt(ref e.moveStopCounter);
                    cEnemy.IsActiveTurn = (e.isActiveTurnBit != 0) ? true : false;
                    cEnemy.IsViewPlayer = (e.isViewPlayerBit != 0) ? true : false;
                    cEnemy.IsAttackedPlayer = (e.isAttackedPlayerBit != 0) ? true : false;
                    cEnemy.IsMinimap = (e.isMinimapBit != 0) ? true : false;
                    cEnemy.IsEscapePlayer = (e.isEscapePlayerBit != 0) ? true : false;
                    cEnemy.IsDangerEscape = (e.isEscapePlayerBit != 0) ? true : false;
                    // paramBit packs eight flags. Bit k sets IsBitParam(k+1), tested by masking a
                    // fresh copy each time. For example, paramBit 5 (binary 101) sets IsBitParam1
                    // and IsBitParam3 true and the other six false. Bits above bit 7 are ignored.
                    bit = (int)e.paramBit;
                    bit &= 1 << 0;

                    cEnemy.IsBitParam1 = (bit != 0) ? true : false;

                    bit = (int)e.paramBit;
                    bit &= 1 << 1;
                    cEnemy.IsBitParam2 = (bit != 0) ? true : false;

                    bit = (int)e.paramBit;
                    bit &= 1 << 2;
                    cEnemy.IsBitParam3 = (bit != 0) ? true : false;

                    bit = (int)e.paramBit;
                    bit &= 1 << 3;
                    cEnemy.IsBitParam4 = (bit != 0) ? true : false;

                    bit = (int)e.paramBit;
                    bit &= 1 << 4;
                    cEnemy.IsBitParam5 = (bit != 0) ? true : false;

                    bit = (int)e.paramBit;
                    bit &= 1 << 5;
                    cEnemy.IsBitParam6 = (bit != 0) ? true : false;

                    bit = (int)e.paramBit;
                    bit &= 1 << 6;
                    cEnemy.IsBitParam7 = (bit != 0) ? true : false;

                    bit = (int)e.paramBit;
                    bit &= 1 << 7;
                    cEnemy.IsBitParam8 = (bit != 0) ? true : false;

                    // Each enemy goes through the common setup with null as its first argument,
                    // the saved driverParam, and false for both flags. If setup fails, Load
                    // returns false at once with no exception text, and enemies set up earlier in
                    // this loop stay in the active list.
                    if (cEnemy.SetEnemyCommonProcessing(null, e.driverParam, false, false) == false)
                    {
                        DebugPrint("load展開中 enemy create error");
                        return false;
                    }
                    // An enemy joins the active list only after its setup has succeeded.
                    EnemyManager.Instance.AddActiveList(cEnemy);
                }
            }
            catch (Exception exception)
            {
                DebugPrint("load展開中 enemy error:" + exception);
                return false;
            }

            // The buffer is reset only on full success. Every early return above leaves readBuffer
            // holding the data that was loaded.
            this.readBuffer.Reset();
            // Starting the stage depends on isAutoStartFlag. When it is false, StartStage is not
            // called here even though all state has been restored.
            if (isAutoStartFlag == true)
            {
                re.StartStage();
            }

            // true is returned only after every stage has finished without an exception and every
            // enemy setup has succeeded.
            return true;
        }
    }
}
