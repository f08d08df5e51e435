/*
 * Runs the player's side of each dungeon turn: moving with its room and corridor checks, HP
 * regeneration and hunger, kill-chain and brave-chain decay, status countdowns, items and traps
 * underfoot, floor events, and fang-driven enchant and burst effects. Changes to the player and
 * map are made directly on playerClass and MapManager's mapArray. What the screen shows is queued
 * through Helper as DATA messages, sound effects and deferred lambdas. The flags isMoveFlag,
 * isSkipFlag and isMoved decide what the move, trap and event steps do. turnExecuteMove must
 * update the position before turnExecuteTrap and CheckExecuteEvent read the player's tile. The
 * event steps end by setting RogueEngine's phase to ENEMY_MOVE, except when a goal command runs or
 * an event wait is pending.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RogueLib;
using RogueLib.COMMAND;
using RogueLib.ELEMENT;
using RogueLib.MAP;
using RogueLib.MAP.TRAP;
using RogueLib.PLAYER;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using DATA = RogueLib.COMMAND.DATA;
using KILLTYPE = RogueLib.PLAYER.DATA.KILLTYPE;
using TYPE = RogueLib.MAP.TRAP.TYPE;
using ElementType = RogueLib.ELEMENT.TYPE;

namespace RogueLib
{
    public partial class PlayerManager
    {
        //===============================================
        #region 牙スキル
        public void InvokeEnchantSoul(EnemyClass enemyObject, bool is_dead)
        {
            // Nothing happens once the player is dead. The enemy's own IsDead, read next, decides
            // which branch of the enchant result applies.
            if (playerClass.IsDead)
                return;
            bool checkingDead = enemyObject.IsDead;
            // The result is read three ways: text starting with a brace after trimming is parsed
            // as a JSON skill, any other non-empty text is treated as an element name, and an
            // empty string does nothing.
            string ret = fangEnchantCheck(checkingDead, enemyObject);
            if (ret.Trim().StartsWith("{"))
            {
                var skill = JsonConvert.DeserializeObject<JObject>(ret);
                // Against a dead enemy, only skills whose JSON has for_dead set to true are used,
                // and a missing key counts as false. Against a living enemy, any skill is used.
                if (checkingDead)
                {
                    if (skill["for_dead"] != null
                    && (bool)skill["for_dead"])
                    {
                        UseSkill(skill);
                    }
                }
                else
                {
                    UseSkill(skill);
                }
            }
            else if (ret != string.Empty)
            {
                // Element effects apply only to living enemies, so a dead target ends the method
                // here.
                if (checkingDead) { return; }
                var elemType = Element.GetType(ret);
                // An enemy protected against the element is left untouched. Each listed element
                // applies a fixed count, and an element not listed below does nothing.
                if (!enemyObject.IsProtectedForElementType(elemType))
                {
                    if (elemType == ElementType.SLEEP)
                    {
                        enemyObject.UpdateSleep(3);
                    }
                    else if (elemType == ElementType.POISON)
                    {
                        // Poison halves HP with integer division but never kills: 5 becomes 2, and
                        // 1 becomes 0 and is then raised back to 1.
                        enemyObject.hitPoint /= 2;
                        if (enemyObject.hitPoint == 0)
                        {
                            enemyObject.hitPoint = 1;
                        }
                    }
                    else if (elemType == ElementType.SLOW)
                    {
                        // Slow is the only element that also calls RetryTurn(false) on the enemy,
                        // before the slow count of 10 is set.
                        enemyObject.RetryTurn(false);
                        enemyObject.UpdateSlow(10);
                    }
                    else if (elemType == ElementType.ACID || elemType == ElementType.WEAKENDED)
                    {
                        // ACID and WEAKENDED share one effect: both set the enemy's weakened count
                        // to 10.
                        enemyObject.UpdateWeakened(10);
                    }
                    else if (elemType == ElementType.BIND)
                    {
                        enemyObject.UpdateBind(6);
                    }
                    else if (elemType == ElementType.HALLUCINATORY)
                    {
                        enemyObject.UpdateHallucinatory(5);
                    }
                    else if (elemType == ElementType.BLIND)
                    {
                        enemyObject.UpdateBlind(10);
                    }
                    else if (elemType == ElementType.SILENCE)
                    {
                        enemyObject.UpdateSilence(10);
                    }
                    else if (elemType == ElementType.CONFUSE)
                    {
                        enemyObject.UpdateConfuse(5);
                    }
                }
            }
        }
        #endregion
        //===============================================
        #region ターンイベント
        public void turnExecuteMove()
        {
            //------------------------------------
            // 初期化
            //------------------------------------
            MapManager mapManager = MapManager.Instance;
            // A turnCounter below 1 skips the whole step, including regeneration, hunger and the
            // combo reset. turnExecuteTrap and turnExecuteEvent use the same guard.
            if (playerClass.turnCounter < 1)
                return;
            // The first call after isOnStartRoomFlag is set only clears that flag and keeps
            // wakeupCall. Every later call zeroes wakeupCall.
            if (isOnStartRoomFlag)
                isOnStartRoomFlag = false;
            else
                playerClass.wakeupCall = 0;
            //------------------------------------
            // 移動イベントチェック
            // →移動できる場所を壁とか敵とかだった場合は
            // →キャンセルされるので注意
            //------------------------------------
            if (isMoveFlag)
            {
                // A nonzero walkMoveBit on the target cell lets the move go ahead. A zero value
                // drops the move and stops dash mode, and HP and hunger processing below still run
                // for this turn.
                if (mapManager.mapArray[playerClass.saveNewPosition.x, playerClass.saveNewPosition.y].walkMoveBit != 0)
                {
                    // A skipped move plays the skip sound instead of the floor's walking sound.
                    // Further down, it also bypasses the room and corridor checks.
                    if (!isSkipFlag)
                        Helper.AddSE(mapManager.getWakeSoundName());
                    else
                        Helper.AddSE("skip");
                    // The move message is built before the position is overwritten, so it carries
                    // the old tile as its origin and the saved tile and direction as its target.
                    var mData = new DATA(ACTION.MOVEPLAYER);
                    mData.FromToDirection(playerClass.position, playerClass.saveNewPosition, playerClass.saveNewDirection);
                    Helper.Add(mData);
                    //------------------------------------
                    // バインド時はバインド解除
                    //------------------------------------
                    if (playerClass.bindRateCount != 0)
                    {
                        // Bind is broken only by changing tile. Turning in place with the same
                        // saved position leaves bindRateCount unchanged.
                        if (playerClass.position.x != playerClass.saveNewPosition.x ||
                            playerClass.position.y != playerClass.saveNewPosition.y)
                        {
                            playerClass.bindRateCount = 0;
                        }
                    }
                    // isMoved is set here when the tile really changes and is later passed to
                    // ExecuteEventCommandForPlayerPosition. This method never clears it.
                    if (!playerClass.position.Equals(playerClass.saveNewPosition))
                        playerClass.isMoved = true;
                    //------------------------------------------
                    // 更新前の情報をバックアップする
                    //------------------------------------------
                    bool wasInRoomFlag = mapManager.mapArray[playerClass.position.x, playerClass.position.y].roomNo != 0 ? true : false;
                    bool wasOnDoorFlag = mapManager.mapArray[playerClass.position.x, playerClass.position.y].isDoorBit != 0 ? true : false;
                    //------------------------------------------
                    // 位置情報の更新
                    //------------------------------------------
                    playerClass.position.Set(playerClass.saveNewPosition);
                    playerClass.direction = playerClass.saveNewDirection;
                    // The step count rises for every accepted move, including a skip and a move
                    // onto the same tile.
                    RogueEngine.Instance.AddStepCount();
                    //------------------------------------------
                    // 空き地チェック
                    // 通路踏破チェック
                    //------------------------------------------
                    if (playerClass.isMoved && !isSkipFlag)
                    {
                        bool isInRoomFlag = mapManager.mapArray[playerClass.position.x, playerClass.position.y].roomNo != 0 ? true : false;
                        bool isOnDoorFlag = mapManager.mapArray[playerClass.position.x, playerClass.position.y].isDoorBit != 0 ? true : false;
                        if (wasInRoomFlag)
                        {
                            if (isInRoomFlag)
                            {
                                if (!wasOnDoorFlag && isOnDoorFlag)
                                {
                                    CheckNewAisle(playerClass.position.x, playerClass.position.y);
                                }
                                else if (wasInRoomFlag && !isOnDoorFlag)
                                {
                                    bool isMonster = mapManager.mapArray[playerClass.position.x, playerClass.position.y].isMonsterHouseBit != 0 ? true : false;
                                    CheckNewRoom(mapManager.mapArray[playerClass.position.x, playerClass.position.y].roomNo, isMonster);
                                }
                            }
                        }
                        playerClass.inRoomNo = mapManager.mapArray[playerClass.position.x, playerClass.position.y].roomNo;
                    }
                }
                else
                {
                    StopDashMode();
                }
            }
            //------------------------------------
            // 満腹度による回復
            //------------------------------------
            if (playerClass.satiety == 0 || playerClass.poisonRateCount > 0)
            {
                if (playerClass.satiety == 0 && playerClass.braveChainCount == 0)
                {
                    bool healringOn = false;
                    // The search stops at the first matching fang. Null slots, and slots without a
                    // fang or passive skill, are passed over.
                    foreach (var fang in playerClass.equippedFangs)
                    {
                        if (fang != null 
                            && fang.fang != null 
                            && fang.fang.PSkill != null 
                            && fang.fang.PSkill.Type == "STATUS" 
                            && fang.fang.PSkill.Param == "HP")
                        {
                            healringOn = true;
                            break;
                        }
                    }
                    if (healringOn)
                    {
                        playerClass.recoveryPoint -= 1f;
                    }
                    else
                    {
                        playerClass.recoveryPoint -= (playerClass.maxHitPoint * 0.01f);
                    }
                }
                if (playerClass.poisonRateCount > 0)
                {
                    playerClass.recoveryPoint -= (playerClass.maxHitPoint * 0.01f);
                }
            }
            else
            {
                //------------------------------------
                // 修練の印バフ
                //------------------------------------
                var base_recovery = playerClass.maxHitPoint / 100f;
                if (playerClass.adjust.cureRate > 0)
                    base_recovery *= (100 + playerClass.adjust.cureRate) / 100f;
                float recoveryPoint = base_recovery;
                //------------------------------------
                // 得物で回復ブースト
                //------------------------------------
                foreach (var slot in CollectPassiveSkills("on_walk_recover"))
                {
                    var res = slot.Special.OnEvent();
                    if (res != null)
                    {
                        recoveryPoint += base_recovery * (float)res / 100f;
                    }
                }
                playerClass.recoveryPoint += recoveryPoint;
            }
            //------------------------------------
            if (playerClass.recoveryPoint >= 1f)
            {
                int recovery = Mathf.FloorToInt(playerClass.recoveryPoint);
                playerClass.recoveryPoint -= recovery;
                if (!playerClass.IsDead)
                {
                    playerClass.hitPoint += recovery;
                    if (playerClass.hitPoint > playerClass.maxHitPoint)
                    {
                        playerClass.hitPoint = playerClass.maxHitPoint;
                    }
                }
            }
            else if (playerClass.recoveryPoint <= -1f)
            {
                int damage = Mathf.FloorToInt(-1 * playerClass.recoveryPoint);
                playerClass.recoveryPoint += damage;
                playerClass.hitPoint -= damage;
                // Death from drain queues the knockout, stops dashing, refreshes the player and
                // returns early. Hunger and the combo reset are skipped for this turn.
                if (playerClass.IsDead)
                {
                    //--------------------------------------
                    // 倒れている
                    var pData = new DATA(ACTION.KNOCKOUT);
                    pData.eventNo = 3; // 空腹
                    pData.FromDirection(playerClass.position, playerClass.direction);
                    Helper.Add(pData);
                    StopDashMode();
                    MapManager.Instance.UpdatePlayer();
                    return;
                    //--------------------------------------
                }
            }
            //------------------------------------
            // 満腹度減少
            //------------------------------------
            playerClass.hungerCounter += playerClass.additionalHunger;
            if (playerClass.hungerCounter >= 2 && playerClass.braveChainCount == 0)
            {
                playerClass.hungerCounter = 0;
                playerClass.satiety -= 1;
                if (playerClass.satiety <= 0)
                {
                    playerClass.satiety = 0;
                }
            }
            // Every move turn that is not ended by the knockout above goes through ResetCombo, so
            // kill-chain and brave-chain decay follow the move step.
            ResetCombo();
            MapManager.Instance.UpdatePlayer();
        }
        public void ResetCombo()
        {
            // A turn with no kills ends the kill chain and queues a message. The per-turn kill
            // count and the three per-turn brave skill flags are cleared for the next turn either
            // way.
            if (playerClass.killCountInTurn == 0)
            {
                playerClass.killChainCount = 0;
                Helper.Add("P120");
            }
            playerClass.killCountInTurn = 0;
            for (int i = 0; i < 3; i++)
            {
                playerClass.braveSkillsInTurn[i] = false;
            }

            // If the brave chain was advanced this turn, only the flag is cleared: there is no
            // decay and no gauge update. Otherwise the chain drops by one, unless the samurai
            // check passes and wins a Probability roll using the largest on_brave_down value, or
            // IsKeepBrave holds.
            if (playerClass.braveChainInTurn)
            {
                playerClass.braveChainInTurn = false;
            }
            else
            {
                if (playerClass.braveChainCount > 0)
                {
                    if (isSamurai()
                    && RogueDataManager.Random.Probability((int)CollectPassiveSkillMax("on_brave_down")))
                    {
                        // 武士の魂ダウン効果を防いだ
                    }
                    else if (playerClass.IsKeepBrave)
                    {
                        // 勇猛の呼吸ダウン効果を防いだ
                    }
                    else
                    {
                        playerClass.braveChainCount--;
                    }
                }
                // The lambda captures local copies of chain and bonus, so the gauge shows the
                // values computed now even if the fields change before it runs. A chain of 0 or
                // less deactivates gearLock.
                int chain = playerClass.braveChainCount;
                float bonus = playerClass.braveChainBonus();
                Helper.Do(() =>
                {
                    MonoSingleton<BraveChainGuage>.instance.Guage = chain;
                    MonoSingleton<BraveChainGuage>.instance.AttackBonus = bonus;
                    if (chain <= 0)
                    {
                        MonoSingleton<GameManager>.instance._playerManager.gearLock.SetActive(false);
                    }
                    return 0f;
                });
            }
        }
        public bool isSamurai()
        {
            // True only when FindAround at radius 1 with FloorIsFlyable returns exactly 8 cells.
            // Any other count gives false.
            return MapManager.Instance.PathFinder.FindAround(playerClass.position, 1, false, MapManager.Instance.FloorIsFlyable).Count == 8;
        }
        private void calcKillBonus(int burstPoint)
        {
            //-----------------------------------
            playerClass.killType = KILLTYPE.NONE;
            // Every kill extends killChainCount and offers it as a new max combo. From the second
            // kill on, the multiplier grows by Game.ChainKillBonus per extra kill, with at most 19
            // extra kills counted. With the default 0.5, a third kill gives 1 + 0.5 * 2 = 2.0, and
            // the cap gives at most 10.5.
            playerClass.killChainCount++;
            float point = burstPoint;
            float bonusMagnification = 1;
            playerClass.killType = KILLTYPE.NORMAL;
            DATA pData;
            playerClass.UpdateCountMaxCombo(playerClass.killChainCount);
            if (playerClass.killChainCount >= 2)
            {
                playerClass.killType = KILLTYPE.CHAIN;
                playerClass.killTypeParam = playerClass.killChainCount;
                bonusMagnification += Configure.GetFloat("Game.ChainKillBonus", 0.5f) * Math.Min(19, playerClass.killChainCount - 1);
            }
            // killType is NORMAL or CHAIN at this point, so this message is queued for every kill.
            // eventNo is the multiplier in hundredths, so 2.0 becomes 200, and the value is capped
            // at 999.
            if (playerClass.killType != KILLTYPE.NONE)
            {
                pData = new DATA("P109");
                pData.fromPosition = new POINT(playerClass.position);
                pData.itemNo = (int)playerClass.killType;
                pData.targetNo = playerClass.killChainCount;
                pData.eventNo = Math.Min((int)Math.Round(bonusMagnification * 100.0f), 999);
                Helper.Add(pData);
            }
            // Burst gain is the base point times the chain multiplier, the player's burstRate and
            // Game.BurstRate, truncated to int. For example, 40 points at 2.0 with both rates at 1
            // adds 80.
            if (!playerClass.IsDead)
            { // 死亡時はバースト加算が行われない
                AddBurstPoint((int)(point * bonusMagnification * playerClass.burstRate * Configure.GetFloat("Game.BurstRate", 1f)));
            }
            playerClass.overkillCount = 0;
        }
        public void AddBurstPoint(int n)
        {
            // Points fill the three fang slots in order and skip empty or already bursted slots. A
            // slot takes only what it can still hold. With n at 30, a slot at 90 of 100 takes 10
            // and bursts, and the other 20 go to the next eligible slot. Points left after the
            // third slot are dropped.
            for (int i = 0; i < 3 && n > 0; i++)
            {
                var fp = playerClass.equippedFangs[i];
                if (fp.bursted
                || fp.fang == null)
                {
                    continue;
                }
                int g = Math.Min(n, fp.burstCost - fp.burstPoint);
                n -= g;
                fp.burstPoint += g;
                // A filled slot is marked bursted. Equipment stats, fang skill status and burst
                // recovery are then recalculated in that order before the notification. A bursted
                // slot is skipped by the loop from then on.
                if (fp.burstPoint >= fp.burstCost)
                {
                    var data = new DATA("P96", "{\"0\":\"" + fp.fang.Name + "\"}");
                    data.targetNo = i;
                    data.itemNo = fp.burstPoint;
                    Helper.Add(data);
                    fp.bursted = true;
                    calcEquipPlayer();
                    calcStatusByFangSkill(false);
                    checkBurstRecovery();
                    Helper.Add(ACTION.NOTIFICATION, "S13");
                }
                else
                {
                    // A partly filled slot only updates its medal display. The slot index and
                    // points are copied to locals so the deferred lambda reads this iteration's
                    // values.
                    var fang_no2 = i;
                    var burstPoint = fp.burstPoint;
                    Helper.Do(() =>
                    {
                        MonoSingleton<FangMedalManager>.Instance.UpdateFangBurstPoint(fang_no2, burstPoint);
                        return 0;
                    });
                }
            }
        }
        public void turnExecuteStatusRecovery()
        {
            // 寝ている、バインド中、逃げられない
            // 消化の判定
            if (playerClass.sleepRateCount != 0 || playerClass.deepSleepRateCount != 0)
            {
                // Any sleep resets the combo on each turn spent asleep. Deep sleep is counted down
                // first, and regular sleep waits while deep sleep lasts. When both reach zero, the
                // wake message is queued and agilityCounter is cleared. Otherwise a still-asleep
                // message is queued.
                ResetCombo();
                if (playerClass.deepSleepRateCount != 0)
                {
                    playerClass.DigestionDeepSleep();
                }
                else if (playerClass.sleepRateCount != 0)
                {
                    playerClass.DigestionSleep();
                }
                if (playerClass.sleepRateCount == 0 && playerClass.deepSleepRateCount == 0)
                {
                    Helper.AddSE("information");
                    var pData = new DATA("P36", "{\"0\":\"" + playerClass.Name + "\"}");
                    pData.FromDirection(playerClass.position, playerClass.direction);
                    Helper.Add(pData);
                    playerClass.agilityCounter = 0;
                }
                else
                {
                    var pData = new DATA("P82", "{\"0\":\"" + playerClass.Name + "\"}");
                    pData.FromDirection(playerClass.position, playerClass.direction);
                    Helper.Add(pData);
                }
            }

            // The message is queued only when DigestionBind returns false. Confuse and map sensing
            // below follow the same pattern with their own Digestion results.
            if (playerClass.bindRateCount != 0 && !playerClass.DigestionBind())
            {
                Helper.AddSE("information");
                var pData = new DATA("P35", "{\"0\":\"" + playerClass.Name + "\"}");
                pData.FromDirection(playerClass.position, playerClass.direction);
                Helper.Add(pData);
            }

            // 絡まれている
            if (playerClass.stunRateCount != 0)
            {
                // Each remaining status is passed to its Digestion method only while its count is
                // nonzero. The order of these blocks is the order in which the effects are
                // processed within a turn.
                playerClass.DigestionStun();
            }

            // どく状態
            if (playerClass.poisonRateCount != 0)
            {
                playerClass.DigestionPoison();
            }

            //マヒッテル
            if (playerClass.paralysisRateCount != 0)
            {
                playerClass.DigestionParalysis();
            }

            //全然見えない
            if (playerClass.blindRateCount != 0)
            {
                playerClass.DigestionBlind();
            }

            //幻惑状態
            if (playerClass.hallucinatoryRateCount != 0)
            {
                playerClass.DigestionHallucinatory();
            }

            // 攻撃力アップだ！
            if (playerClass.powerUpRateCount != 0)
            {
                playerClass.DigestionPowerUp();
            }

            // パンチがきいてる
            if (playerClass.keepBraveRateCount != 0)
            {
                playerClass.DigestionKeepBrave();
            }

            // 混乱っす
            if (playerClass.confuseRateCount != 0 && !playerClass.DigestionConfuse())
            {
                var pData = new DATA("P60", "{\"0\":\"" + playerClass.Name + "\"}");
                pData.FromDirection(playerClass.position, playerClass.direction);
                Helper.Add(pData);
            }

            // 石化
            if (playerClass.petrificationRateCount != 0)
            {
                playerClass.DigestionPetrification();
            }

            // 弱体化中
            if (playerClass.weakenedRateCount != 0)
            {
                playerClass.DigestionWeakened();
            }

            // 暴走中
            if (playerClass.berserkRateCount != 0)
            {
                playerClass.DigestionBerserk();
            }

            // 庇護を受けてる
            if (playerClass.protectRateCount != 0)
            {
                playerClass.DigestionProtect();
            }

            // 黙っている
            if (playerClass.silenceRateCount != 0)
            {
                playerClass.DigestionSilence();
            }

            // 敵ドロップがバラマキ状態
            if (playerClass.shellRateCount != 0)
            {
                playerClass.DigestionShell();
            }
            // スニーク状態
            if (playerClass.sneakRateCount != 0)
            {
                playerClass.DigestionSneak();
            }
            // HP自動回復中
            if (playerClass.regenRateCount != 0)
            {
                playerClass.DigestionRegen();
            }
            // 無敵時間中
            if (playerClass.invincibleRateCount != 0)
            {
                playerClass.DigestionInvincible();
            }
            // 透明中
            if (playerClass.invisibleRateCount != 0)
            {
                playerClass.DigestionInvisible();
            }
            //------------------------------------
            // マップ感知
            //------------------------------------
            if (playerClass.mapEyeRateCount != 0 && !playerClass.DigestionMapEye())
            {
                MapManager.Instance.SetDrawMapMode("UNVIEWMAP");
                MapManager.Instance.UpdatePlayer();
            }
            //------------------------------------
            //------------------------------------
            // 敵感知
            if (playerClass.enemyEyeRateCount != 0)
            {
                playerClass.DigestionEnemyEye();
            }
            //------------------------------------
            // 道具察知
            if (playerClass.itemEyeRateCount != 0)
            {
                playerClass.DigestionItemEye();
            }
            // 罠察知
            if (playerClass.trapEyeRateCount != 0)
            {
                playerClass.DigestionTrapEye();
            }
        }
        #endregion
        //===============================================
        #region トラップ関連
        public void turnExecuteTrap()
        {
            //------------------------------------
            // 初期化
            //------------------------------------
            if (playerClass.turnCounter < 1)
                return;
            // 武士道秘奥義
            CheckBraveZoneSoul();
            // CheckBraveZoneSoul runs on every counted turn, even without a move. Traps are
            // checked only after a real, non-skip move. CheckUnderfootForItem returns true
            // whenever the tile holds an item, so such a tile is not checked for a trap in the
            // same call.
            if (isMoveFlag && !isSkipFlag && !CheckUnderfootForItem())
            {
                CheckUnderfootForTrap();
            }
        }
        #endregion
        //===============================================
        #region アイテムチェック
        private bool CheckUnderfootForItem()
        {
            // itemNo 0 marks a tile without an item. Otherwise fittingType is tested as substrings
            // in a fixed order, so a type containing both money and arrow is handled as money.
            int itemNo = MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].itemNo;
            if (itemNo == 0)
            {
                return false;
            }
            RogueLib.MAP.ITEM.DATA itemData = MapManager.Instance.itemDict[itemNo];
            ExcelItems.Item excelData = ExcelDataManager.Instance.GetItemData(itemData.excelId);
            if (excelData.fittingType.Contains("money"))
            {
                pickupGold(itemNo, itemData, excelData, true);
            }
            else if (excelData.fittingType.Contains("arrow"))
            {
                pickupArrow(itemNo, itemData, excelData, true);
            }
            else if (excelData.fittingType.Contains("fang"))
            {
                // Fang items are not picked up here. Only a message naming the item, with its id,
                // is queued.
                DATA pData = new DATA("P46", "{\"0\":\"" + excelData.name + "\"}");
                pData.itemNo = excelData.id;
                pData.FromDirection(playerClass.position, playerClass.direction);
                Helper.Add(pData);
            }
            else
            {
                // A staff not yet picked up gains durability from WAND and WAND_S fang appends,
                // but only when findNewItemNoForBag returns a nonzero slot. The bonus is applied
                // before pickupItem, which then receives the updated item data.
                if (excelData.fittingType.Contains("staff") && !itemData.IsPickuped)
                {
                    int inventoryNo = findNewItemNoForBag();
                    if (inventoryNo != 0)
                    {
                        int additionalDurability = 0;
                        additionalDurability += fangAppendCheck("WAND", true);
                        additionalDurability += fangAppendCheck("WAND_S", true);
                        if (additionalDurability > 0)
                        {
                            itemData.AddDurability(additionalDurability);
                            Helper.Add("P125", "{\"0\":\"" + additionalDurability.ToString() + "\"}");
                        }
                    }
                }
                pickupItem(itemNo, itemData, excelData, true);
            }
            // true means an item lay here and was handled, which makes turnExecuteTrap skip the
            // trap check.
            return true;
        }
        #endregion
        //===============================================
        #region トラップチェック
        public bool CheckUnderfootForTrap()
        {
            //--------------------------------------
            // ツボ系列
            //--------------------------------------
            if (MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].eventCommand != string.Empty)
            {
                return false;
            }
            //--------------------------------------
            int trapExcelNo = MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].trapExcelId;
            if (trapExcelNo == 0)
            {
                return false;
            }
            //--------------------------------------
            bool activateFlag = true;
            ExcelTraps.Trap trapData = ExcelDataManager.Instance.GetTrapData(trapExcelNo);
            TYPE type = Trap.getType(trapData.driverName);
            // driverParameter is split on commas. Branches that roll a duration or damage parse
            // para[0] and para[1] with int.Parse as the range bounds, so those trap types need at
            // least two integer fields. SPECIAL passes the unsplit string to ExecuteSkill.
            string[] para = trapData.driverParameter.Split(new char[] { ',' });
            // A TRAP protecting fang reveals the trap instead of triggering it and skips
            // everything below, including removal. TELEPORTATIONENSURE ignores this protection.
            if (type != TYPE.TELEPORTATIONENSURE)
            {
                if (FangProtectCheck("TRAP", true) > 0)
                {
                    Helper.Add("P90");
                    MapManager.Instance.findTrap(playerClass.position.x, playerClass.position.y);
                    activateFlag = false;
                }
            }
            //--------------------------------------
            // トラップを踏んだ
            //--------------------------------------
            if (activateFlag)
            {
                StopDashMode();
                // floorPosition is a new POINT built from the coordinates before any effect runs.
                // The removal at the end therefore targets the tile that was stepped on.
                POINT floorPosition = new POINT(playerClass.position.x, playerClass.position.y);
                MapManager.Instance.caughtTrap(playerClass.position.x, playerClass.position.y);
                //--------------------------------------
                // 効果音
                //--------------------------------------
                Helper.AddSE("floorTrap");

                POINT trapPosition = playerClass.position;
                Helper.Do(() =>
                {
                    MonoSingleton<GameManager>.instance.updateTrap(trapPosition);
                    return 0f;
                });
                //--------------------------------------
                // 罠だ！
                //--------------------------------------
                DATA tData = new DATA("P51", "{\"0\":\"" + ExcelDataManager.Instance.GetTrapName(trapData.id) + "\"}");
                tData.trapExcelId = trapExcelNo;
                tData.FromDirection(playerClass.position, playerClass.direction);
                Helper.Add(tData);
                //-------------------------------------------
                // 成功可否判定
                if (type != TYPE.TELEPORTATIONENSURE)
                {
                    if (type == TYPE.TELEPORTATION && !RogueEngine.Instance.Stage.isTeleportReadyFlag)
                    {
                        tData = new DATA("P52");
                        tData.trapExcelId = trapExcelNo;
                        tData.FromDirection(playerClass.position, playerClass.direction);
                        Helper.Add(tData);
                        activateFlag = false;
                    }
                    else if (playerClass.invincibleRateCount > 0 && type != TYPE.TELEPORTATION)
                    {
                        // 無敵
                        Helper.Add("P170", "{\"0\":\"" + playerClass.Name + "\"}");
                        activateFlag = false;
                    }
                    else if (!RogueDataManager.Random.Probability(trapData.probability))
                    { // 確率で失敗
                        // 失敗
                        tData = new DATA("P52");
                        tData.trapExcelId = trapExcelNo;
                        tData.FromDirection(playerClass.position, playerClass.direction);
                        Helper.Add(tData);
                        activateFlag = false;
                    }
                }
                //--------------------------------------
                // 効果音
                //--------------------------------------
                if (activateFlag)
                {
                    Helper.AddSE(trapData.soundName);
                    playerClass.CountupBootedTrap();
                    //--------------------------------------
                    // 罠ごとの処理
                    //--------------------------------------
                    if (type == TYPE.SPECIAL)
                    {
                        Helper.Do(() =>
                        {
                            MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one, null);
                            MonoSingleton<PlayerDispManager>.instance.SetDamegeMotion();
                            return 0.5f;
                        });
                        MonoSingleton<GameManager>.instance.ExecuteSkill(trapData.driverParameter, playerClass.position, DIRECTION.NONE, SpecialScope.TargetType.BOTH, null);
                    }
                    else if (type == TYPE.LANDMINE)
                    { //地雷ダメージ
                        Helper.Add("P93");
                        // Half of current HP is computed by integer division before rounding, so 7
                        // HP gives 3. A nonzero result from fangSkillExplosionRegist cancels this
                        // part. The explosion rolled from para afterwards goes through
                        // explosionDamage either way.
                        int damage = Mathf.RoundToInt(playerClass.hitPoint / 2);
                        //------------------------------------------
                        // 取引の牙でスルー
                        int dealCount = fangSkillExplosionRegist();
                        if (dealCount != 0)
                        {
                            tData = new DATA("P76");
                            tData.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(tData);
                            damage = 0;
                        }
                        if (damage > 0)
                        {
                            addDamage(DAMAGESOURCE.TRAP, trapData.id, damage, false, true, true);
                        }
                        damage = RogueDataManager.Random.RangeInt(int.Parse(para[0]), int.Parse(para[1]));
                        // 爆発
                        explosionDamage(damage, 1);
                    }
                    else if (type == TYPE.RUST)
                    { //錆
                        // Rust first cancels an active power-up. Only with no power-up, no
                        // existing weakness and the player awake does it set a rolled weakened
                        // count. The message is queued in every unprotected case, even when
                        // nothing changed.
                        if (FangProtectCheck("ACID", true) == 0)
                        {
                            if (playerClass.powerUpRateCount > 0)
                            {
                                playerClass.powerUpRateCount = 0;
                            }
                            else if (playerClass.weakenedRateCount == 0 && !playerClass.IsSleep)
                            {
                                playerClass.weakenedRateCount = RogueDataManager.Random.RangeInt(int.Parse(para[0]), int.Parse(para[1]));
                            }
                            tData = new DATA("P104", "{\"0\":\"" + playerClass.Name + "\"}");
                            tData.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(tData);
                        }
                        else
                        {
                            tData = new DATA("P76");
                            tData.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(tData);
                        }
                    }
                    else if (type == TYPE.SLEEPINGGAS)
                    { //眠りガス
                        if (FangProtectCheck("SLEEP", true) == 0)
                        {
                            // Sleep gas clears conflicting ailments through
                            // ResetStatusAilmentForSleep and sets a rolled count only when the
                            // player is in neither sleep state, so existing sleep is never
                            // extended.
                            if (playerClass.sleepRateCount == 0 && playerClass.deepSleepRateCount == 0)
                            {
                                playerClass.ResetStatusAilmentForSleep();
                                playerClass.sleepRateCount = RogueDataManager.Random.RangeInt(int.Parse(para[0]), int.Parse(para[1]));
                            }
                            tData = new DATA("P43", "{\"0\":\"" + playerClass.Name + "\"}");
                            tData.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(tData);
                        }
                        else
                        {
                            tData = new DATA("P76");
                            tData.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(tData);
                        }
                    }
                    else if (type == TYPE.POISON)
                    { //毒ガス
                        if (FangProtectCheck("POISON", true) == 0)
                        {
                            // Poison is set only when the player is not already poisoned and not
                            // asleep. Otherwise only the message appears.
                            if (playerClass.poisonRateCount == 0 && !playerClass.IsSleep)
                            {
                                playerClass.poisonRateCount = RogueDataManager.Random.RangeInt(int.Parse(para[0]), int.Parse(para[1]));
                            }
                            tData = new DATA("P42", "{\"0\":\"" + playerClass.Name + "\"}");
                            tData.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(tData);
                        }
                        else
                        {
                            tData = new DATA("P76");
                            tData.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(tData);
                        }
                    }
                    else if (type == TYPE.TELEPORTATION)
                    { //ワープ
                        if (!RogueEngine.Instance.Stage.isTeleportReadyFlag)
                        {
                            // ワープ作動済み
                            tData = new DATA("P138");
                            tData.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(tData);
                        }
                        else if (FangProtectCheck("TELEPORT", true) == 0)
                        {
                            positionTeleport(true);
                        }
                        else
                        {
                            tData = new DATA("P76");
                            tData.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(tData);
                        }
                    }
                    else if (type == TYPE.TELEPORTATIONENSURE)
                    { //確定ワープ
                        positionTeleport(true);
                    }
                    else if (type == TYPE.PIT)
                    { //落し穴
                        // The pit is handed to MapManager at the current tile, with no fang
                        // protection check.
                        MapManager.Instance.SetPitfall(playerClass.position.x, playerClass.position.y);
                    }
                    else if (type == TYPE.BEARTRAP)
                    { //闇バサミ
                        if (FangProtectCheck("BIND", true) == 0)
                        {
                            // A bear trap never extends or replaces an existing bind, but the
                            // message is still queued.
                            if (playerClass.bindRateCount == 0)
                            {
                                playerClass.bindRateCount = RogueDataManager.Random.RangeInt(int.Parse(para[0]), int.Parse(para[1]));
                            }
                            tData = new DATA("P61", "{\"0\":\"" + playerClass.Name + "\"}");
                            tData.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(tData);
                        }
                        else
                        {
                            tData = new DATA("P76");
                            tData.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(tData);
                        }
                    }
                    else if (type == TYPE.EXPLOSION)
                    { //爆弾
                        // The bomb trap's effect is applied by broadcasting EXPLOSION to the
                        // inventory instead of being handled in this method.
                        broadcastInventory(EXECUTE_EQUIP_VALUE.EXPLOSION);
                    }
                }
                //--------------------------------------
                // 罠の消滅
                if (trapData.probability > 100)
                {
                    MapManager.Instance.mapArray[floorPosition.x, floorPosition.y].trapExcelId = 0;
                    tData = new DATA(ACTION.NOTIFICATION, "S14");
                    tData.trapExcelId = trapExcelNo;
                    tData.fromPosition = new POINT(floorPosition);
                    Helper.Add(tData);
                    tData = new DATA("P146");
                    tData.trapExcelId = trapExcelNo;
                    tData.FromDirection(floorPosition, playerClass.direction);
                    Helper.Add(tData);
                }
            }
            return true;
        }
        #endregion
        //=============================================== 
        #region イベントチェック
        public void turnExecuteEvent()
        {
            //------------------------------------
            // 初期化
            //------------------------------------
            if (playerClass.turnCounter < 1)
            {
                // 敵とのエンカウント無視
                RogueEngine.Instance.phase = PHASE.ENEMY_MOVE;
                return;
            }
            // CheckExecuteEvent is called with its default argument, so it sets the phase itself
            // on every path except a goal command that returns true.
            CheckExecuteEvent();
        }

        public void CheckExecuteEvent(bool changePhaseFlag = true)
        {
            //------------------------------------
            // 方向キーを押したときのみ
            // うつ伏せポーズを終了させるため
            // MoveFlagで分ける
            //------------------------------------
            int tmpInRoomNo = playerClass.inRoomNo;
            if (MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].isDoorBit != 0)
            {
                tmpInRoomNo = 0;
            }
            // With no room trigger, cell event, goal command or monster house bit, the method only
            // advances the phase when asked to.
            if (!MapManager.Instance.CheckTriggerEventForRoom(tmpInRoomNo)
            && MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].eventCommand == string.Empty
            && MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].goalCommand == string.Empty
            && MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].isMonsterHouseBit == 0)
            {
                if (changePhaseFlag)
                {
                    RogueEngine.Instance.phase = PHASE.ENEMY_MOVE;
                }
                return;
            }
            // A goal command is tried only after a move. When it returns true, the method returns
            // at once and leaves the phase unchanged.
            if (isMoveFlag)
            {
                if (MapManager.Instance.ExecuteGoalCommandForPlayerPosition(false))
                {
                    return;
                }
            }
            bool monsterHouseFlag = false;
            // Room events come first, and the cell's event command runs only when the room reports
            // none. A true monsterHouseFlag from the room event suppresses the monster house BGM
            // and message below.
            if (!MapManager.Instance.ExecuteEventCommandForRoom(tmpInRoomNo, out monsterHouseFlag))
            {
                MapManager.Instance.ExecuteEventCommandForPlayerPosition(playerClass.isMoved);
            }
            if (MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].isMonsterHouseBit != 0)
            {
                if (!monsterHouseFlag)
                {
                    Helper.AddBGM("monsterhouse");
                    var eData = new DATA("R01");
                    eData.eventNo = 192;//モンスターハウスだ！
                    eData.FromDirection(playerClass.position, playerClass.direction);
                    Helper.Add(eData);
                }
                // The room number is read from the tile again. This replaces the door-adjusted
                // value so roomDict is indexed by the real room.
                tmpInRoomNo = MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].roomNo;
                EnemyManager.Instance.RoomWarning(tmpInRoomNo);
                int roomPosCount = MapManager.Instance.roomDict[tmpInRoomNo].position.Count;
                // The monster house bit is cleared on every cell of the room, so the house
                // triggers only once. isPassTillNextTurnFlag is set afterwards.
                for (int i = 0; i < roomPosCount; i++)
                {
                    MapManager.Instance.mapArray[MapManager.Instance.roomDict[tmpInRoomNo].position[i].x, MapManager.Instance.roomDict[tmpInRoomNo].position[i].y].isMonsterHouseBit = 0;
                }
                isPassTillNextTurnFlag = true;
            }
            if (changePhaseFlag)
            {
                RogueEngine.Instance.phase = PHASE.ENEMY_MOVE;
            }
        }

        public void turnExecuteEventWait()
        {
            // While isEventWaltFlag is set, the phase stays unchanged. Calls after removeEventWait
            // clears the flag move it to ENEMY_MOVE.
            if (isEventWaltFlag)
            {
                return;
            }
            RogueEngine.Instance.phase = PHASE.ENEMY_MOVE;
        }

        #endregion
        //===============================================
        #region プレイヤーイベント制御
        public void removeEventWait()
        {
            isEventWaltFlag = false;
        }
        #endregion
        //===========================================================
        #region ダメージ
        public void addDamage(DAMAGESOURCE damageSource, int excelid, int damage, bool damageItemFlag, bool instantDeathFlag, bool damageMessageFlag)
        {
            bool instantDeath = instantDeathFlag;
            // Wraps the raw damage in a DamageInfo with multiplier 1, no element and
            // instantDeathFlag passed through, then hands it and damageMessageFlag to the
            // DamageInfo overload.
            addDamage(new DamageInfo(damage, 1f, ElementType.NONE, instantDeath, false, false, string.Empty), damageMessageFlag);
        }
        #endregion
        //===========================================================
    }
}
