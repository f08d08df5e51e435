/*
 * Decides an enemy's action mode for the turn, chooses and moves toward a target for that mode,
 * and resolves the player's hits on the enemy by melee, thrown item, wand or fed item.
 * CalcActionMode reads status flags, driver params and the `decision` snapshot and returns a mode.
 * TurnMove acts on the stored actionMode: it calls the SetTargetTo* helpers when targetPosition is
 * empty or reached, then MoveToTarget, and leaves its result in saveNewPosition and
 * saveNewDirection. WasAttacked and WasAttackedForItem change hitPoint and sleep or dormant state
 * and queue COMMAND.DATA entries through COMMAND.Helper. The IsBefore* helpers run before damage
 * is applied, and much of the PlayerManager work runs only when the loaded level is "03_Game".
 */
using System.Collections.Generic;
using System;
using static ExcelItems;
using UnityEngine;
using System.Linq;
using PellevoLib;
using RogueLib.PLAYER;
using PellevoLib.CS;
using System.Security.AccessControl;
using System.Security.Cryptography;
using RogueLib.Algorithm.AStar;

namespace RogueLib {
    public partial class EnemyClass : ENEMY.DATA {
        // act mode
        private ENEMY.ACTION_MODE CalcActionMode() {
            // Cached for the MOVEGOLD checks below; some other branches call MapManager.Instance
            // directly.
            MapManager mapManager = MapManager.Instance;

            // The order sets precedence. NotMOVE beats everything. An enemy without DoNotSleep
            // stays asleep. Both return before the BOMB handling, so a sleeping bomb enemy never
            // changes its dormancy here.
            if(IsDriverParam("NotMOVE"))
                return ENEMY.ACTION_MODE.WAIT;
            if(!DoNotSleep)
                return ENEMY.ACTION_MODE.SLEEP;

            // 爆弾状態を変更する
            if(IsDriverParam("BOMB")) {
                // Float division so partial health counts: 10/20 gives 0.5 and turns dormant,
                // while 11/20 gives 0.55 and stays awake. Integer division would give 0 for any
                // hitPoint below maxHitPoint.
                float rate = (float)hitPoint / (float)maxHitPoint;
                if(rate <= 0.5f) {
                    // The notification is queued only on the change into dormancy, not on every
                    // turn spent below half. The duration passed is Calculation.ContinuousState.
                    if(!IsDormant) {
                        COMMAND.DATA data = new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "E47");
                        data.targetNo = enemyNo;
                        data.FromDirection(position, direction);
                        COMMAND.Helper.Add(data);
                        UpdateDormant(Calculation.ContinuousState);
                    }
                } else {
                    // Healing back above half clears dormancy and queues the same notification as
                    // going dormant.
                    if(IsDormant) {
                        COMMAND.DATA data = new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "E47");
                        data.targetNo = enemyNo;
                        data.FromDirection(position, direction);
                        COMMAND.Helper.Add(data);
                        ClearDormant();
                    }
                }
            }

            // Checked after the BOMB update so a dormancy that changed this turn takes effect at
            // once.
            if(IsDormant)
                return ENEMY.ACTION_MODE.SLEEP;
            else if(IsDriverParam("TRAPGOLD") && !IsRevelation)
                return ENEMY.ACTION_MODE.HIDE;
            else if(IsBind || IsBind2 || IsStun || IsParalysis)
                return ENEMY.ACTION_MODE.WAIT;

            // 向き固定移動
            else if(IsDriverParam("FIX_DIR_MOVE"))
                return ENEMY.ACTION_MODE.ACTIVEMOVE;

            // 混乱
            else if(IsHallucinatory) {
                // While hallucinating, an invisible player cannot be fled from. MOVEAROUND and
                // MOVEPLAYER enemies keep roaming, and the others wander at random.
                if(PlayerData.IsInvisible) {
                    if(IsDriverParam("MOVEAROUND") || IsDriverParam("MOVEPLAYER")) {
                        // A target that equals the player's square is cleared. TurnMove only picks
                        // a new target when targetPosition is zero or already reached, so a stale
                        // player target would otherwise keep being followed.
                        if(targetPosition.Equals(PlayerData.position))
                            targetPosition.Clear();
                        return ENEMY.ACTION_MODE.ACTIVE;
                    } else {
                        targetPosition.Clear();
                        return ENEMY.ACTION_MODE.RANDOM;
                    }
                } else {
                    // A visible player is fled from. A target on the player's square is dropped
                    // for the same reason as above.
                    if(targetPosition.Equals(PlayerData.position))
                        targetPosition.Clear();
                    return ENEMY.ACTION_MODE.ESCAPE;
                }
            // 目眩状態
            } else if(IsConfuse) {
                // RANDOM8 differs from RANDOM only in TurnMove, where it skips SetTargetToRandom5
                // and goes straight to SetTargetToRandom.
                targetPosition.Clear();
                return ENEMY.ACTION_MODE.RANDOM8;

            // 瀕死状態
            } else if(!IsDangerEscape && IsDriverParam("DANGER_ESCAPE")) {
                Debug.Log("DANGER_ESCAPE");
                Dictionary<string, string> dic = GetDriverParam("DANGER_ESCAPE");
                // The dictionary indexer throws if "req" or "type" is missing. If "rate" fails to
                // parse, TryParse leaves rate at 0. The threshold is CalcPercent of maxHitPoint at
                // that rate, and hitPoint at or below it starts the escape.
                if(dic["req"] == "hp" && dic["type"] == "lessthan") {
                    int rate = 0;
                    int.TryParse(dic["rate"], out rate);
                    int checkHp = Calculation.CalcPercent(maxHitPoint, rate);
                    if(hitPoint <= checkHp)
                        IsDangerEscape = true;
                }
            }

            // Escape priority: flee when the player is visible in the same room, follow the exit
            // pathway from a door, move into the room from a door entrance, flee when the player
            // is adjacent, and otherwise wander. Danger escape clears the target every turn so a
            // fresh flight target is picked each time.
            if(IsEscapePlayer || IsDangerEscape) {
                if(IsDangerEscape) targetPosition.Clear();
                if(decision.isSameRoomFlag && decision.isTargetViewFlag) {
                    if(targetPosition.Equals(PlayerData.position))
                        targetPosition.Clear();
                    return ENEMY.ACTION_MODE.ESCAPE;
                } else if(IsDoorExitPosition() && SetTargetToExitPathway()) {
                    return ENEMY.ACTION_MODE.ACTIVE;
                } else if(IsDoorEnterPosition() && SetTargetToInRoom()) {
                    return ENEMY.ACTION_MODE.ACTIVE;
                } else if(decision.distanceToPlayer == 1) {
                    if(targetPosition.Equals(PlayerData.position))
                        targetPosition.Clear();
                    return ENEMY.ACTION_MODE.ESCAPE;
                } else {
                    return ENEMY.ACTION_MODE.RANDOM;
                }
            } else if(decision.isKeepDistanceMode == AiCommand.KEEP_DISTANCE.TO_ESCAPE) {
                // A roomNo other than 0 means the enemy stands in a room, and only then is the
                // target cleared. In a corridor the current target is kept while the enemy moves
                // away.
                if(MapManager.Instance.mapArray[position.x, position.y].roomNo != 0)
                    targetPosition.Clear();
                return ENEMY.ACTION_MODE.LEAVE;
            } else if(decision.isKeepDistanceMode == AiCommand.KEEP_DISTANCE.NONE && IsDriverParam("MOVEGOLD")) {
                // Gold seeker order. Standing on gold, it hides there with its own square as
                // target. After stealing, it flees. While its target still holds gold, it keeps
                // going. Otherwise it searches for the nearest floor gold.
                if(mapManager.IsItemGold(position.x, position.y)) {
                    targetPosition.Set(position);
                    return ENEMY.ACTION_MODE.HIDE;
                } else if(IsSteal) {
                    if(targetPosition.Equals(PlayerData.position))
                        targetPosition.Clear();
                    return ENEMY.ACTION_MODE.ESCAPE;
                } else if(mapManager.IsCheckCleanGold(targetPosition)) {
                    return ENEMY.ACTION_MODE.ACTIVE;
                } else {
                    POINT point = FindTargetNearFloorGoldPoint();
                    // A zero POINT means no gold was found, and the enemy falls back to SPECIAL
                    // mode with a target chosen below.
                    if(!point.IsZero) {
                        targetPosition.Set(point);
                        return ENEMY.ACTION_MODE.ACTIVE;
                    } else if(actionMode != ENEMY.ACTION_MODE.SPECIAL) {
                        targetPosition.Clear();
                        if(decision.isSameRoomFlag && decision.isTargetViewFlag)
                            SetTargetToPlayer();
                        else if(IsDoorExitPosition() || 0 == MapManager.Instance.IsInRoom(position))
                            SetTargetToExitPathway();
                        else
                            SetTargetToDoor();
                    } else if(decision.isSameRoomFlag && decision.isTargetViewFlag) {
                        SetTargetToPlayer();
                    } else if(targetPosition.Equals(PlayerData.position)) {
                        targetPosition.Clear();
                        // 違う部屋でドアについたら
                        if(IsDoorExitPosition() || 0 == MapManager.Instance.IsInRoom(position))
                            SetTargetToExitPathway();
                        else
                            SetTargetToDoor();
                    }
                    // Every branch past the gold search returns SPECIAL, including the ones that
                    // keep the existing target.
                    return ENEMY.ACTION_MODE.SPECIAL;
                }
            }

            // The same invisible-player rule as in the hallucination branch, applied to every
            // enemy that reaches this point.
            if(PlayerData.IsInvisible) {
                if(IsDriverParam("MOVEAROUND") || IsDriverParam("MOVEPLAYER")) {
                    if(targetPosition.Equals(PlayerData.position))
                        targetPosition.Clear();
                    return ENEMY.ACTION_MODE.ACTIVE;
                } else {
                    targetPosition.Clear();
                    return ENEMY.ACTION_MODE.RANDOM;
                }
            }

            // Random movement applies only when no keep-distance mode is active. MOVERANDOM always
            // gives RANDOM. MOVERANDOM50 gives RANDOM when either of two Probability(25) rolls
            // succeeds.
            if(decision.isKeepDistanceMode == AiCommand.KEEP_DISTANCE.NONE) {
                if(IsDriverParam("MOVERANDOM") || (IsDriverParam("MOVERANDOM50") && RogueDataManager .Random .Probability(25))) {
                    targetPosition.Clear();
                    return ENEMY.ACTION_MODE.RANDOM;
                } else if(IsDriverParam("MOVERANDOM50") && RogueDataManager .Random .Probability(25)) {
                    targetPosition.Clear();
                    return ENEMY.ACTION_MODE.RANDOM;
                }
            }
            // An enemy in the player's room or with the player in view gets ANGER, which TurnMove
            // aims at the player. Otherwise it is ACTIVE.
            if(IsSameRoomTarget(PlayerData))
                return ENEMY.ACTION_MODE.ANGER;
            else if(IsViewPlayer)
                return ENEMY.ACTION_MODE.ANGER;
            else
                return ENEMY.ACTION_MODE.ACTIVE;
        }

        // ターン開始時の行動
        public bool TurnMove() {
            // Returns true even though the enemy does nothing, just as it does on a normal turn.
            if(PlayerData.IsDead)
                return true; // すでにプレイヤーが倒れていたら終了

            // A new target is chosen only when none is set or the enemy has reached it. Otherwise
            // the existing route is kept, apart from the ANGER refresh in the else branch.
            if(targetPosition.IsZero || targetPosition.Equals(position)) {
                // 敵
                switch(actionMode) {
                    // 眠ってる
                    case ENEMY.ACTION_MODE.SLEEP: break;
                    // 待機
                    case ENEMY.ACTION_MODE.WAIT: break;
                    // 活動
                    case ENEMY.ACTION_MODE.ACTIVE: 
                        // The SetTargetTo* helpers return whether they found a target, so each
                        // chain tries fallbacks in order until one succeeds.
                        if(IsDriverParam("MOVEAROUND")) {
                            if(!SetTargetToExitPathway() && !SetTargetToDoor())
                                SetTargetToInRoom();
                        } else if(IsDriverParam("MOVEPLAYER")) {
                            // MOVEPLAYER heads for the player and falls back to a point in the
                            // room only when that fails.
                            if(!SetTargetToPlayer())
                                SetTargetToInRoom();
                        } else if(IsDriverParam("MOVEROOM")) {
                            SetTargetToInRoom();
                        } else {
                            // The default ACTIVE behaviour prefers leaving by an exit pathway and
                            // otherwise picks a point in the room.
                            if(!SetTargetToExitPathway())
                                SetTargetToInRoom();
                        }
                        break;
                    // 違う部屋の相手も追跡
                    case ENEMY.ACTION_MODE.ANGER: SetTargetToPlayer();
                        break;
                    case ENEMY.ACTION_MODE.ATTACK: SetTargetToPlayer(); break;
                    // 逃げる
                    case ENEMY.ACTION_MODE.ESCAPE:
                        // Flight tries exit pathway, feel, leaving the player, then Random5, and
                        // only uses plain SetTargetToRandom when all of them fail.
                        if(!SetTargetToExitPathway() && !SetTargetToFeel() && !SetTargetToLeavePlayer() && !SetTargetToRandom5()) {
                            SetTargetToRandom();
                        }
                        break;
                    // 逃げる間はドア以外の部屋でもかまわない
                    case ENEMY.ACTION_MODE.LEAVE:
                        // LEAVE uses the same order as ESCAPE but without SetTargetToFeel.
                        if(!SetTargetToExitPathway() && !SetTargetToLeavePlayer() && !SetTargetToRandom5()) {
                            SetTargetToRandom();
                        }
                        break;
                    case ENEMY.ACTION_MODE.RANDOM:
                        // The break shares a line with the fallback call but ends the case whether
                        // or not SetTargetToRandom5 succeeded.
                        if(!SetTargetToRandom5())
                            SetTargetToRandom(); break;
                    case ENEMY.ACTION_MODE.RANDOM8: SetTargetToRandom(); break;
                    case ENEMY.ACTION_MODE.SPECIAL:
                        // SPECIAL keeps following an exit pathway when it has one. Without one it
                        // chases a visible same-room player, then a door, then a point in the
                        // room.
                        if(!SetTargetToExitPathway()) {
                            if(decision.isSameRoomFlag && decision.isTargetViewFlag)
                                SetTargetToPlayer();
                            else if(!SetTargetToDoor())
                                SetTargetToInRoom();
                        }
                        break;
                    // HIDE keeps the target set in CalcActionMode and does not move.
                    case ENEMY.ACTION_MODE.HIDE: break;
                    // 向き固定移動
                    case ENEMY.ACTION_MODE.ACTIVEMOVE: SetTargetToStraight(); break;
                }
            } else {
                // 敵
                switch(actionMode) {
                    // 違う部屋の相手も追跡
                    case ENEMY.ACTION_MODE.ANGER:
                        // With an existing target, ANGER still re-aims at the player. Nulling
                        // routePath makes the path be recomputed. In "03_Game" that happens only
                        // on an IsKillEnemyTurn turn, and in any other scene it happens every
                        // turn.
                        SetTargetToPlayer();
                        if(Application.loadedLevelName == "03_Game") {
                            if(EnemyManager.Instance.IsKillEnemyTurn)
                                routePath = null;
                        } else
                            routePath = null;
                        break;
                }
            }

            // Sleeping and waiting enemies record their current square and direction as this
            // turn's result and skip movement.
            if(actionMode == ENEMY.ACTION_MODE.SLEEP ||
                actionMode == ENEMY.ACTION_MODE.WAIT) {
                saveNewPosition.Set(position);
                saveNewDirection = direction;
                return true; // 眠っていたら終了
            } else if(actionMode == ENEMY.ACTION_MODE.HIDE) {
                // A hiding enemy stays put but always faces SOUTH.
                saveNewPosition.Set(position);
                saveNewDirection = DIRECTION.SOUTH;
                return true; // 眠っていたら終了
            }

            // When the normal move fails during ANGER, MoveToTargetForPlayerDistance is tried as a
            // second attempt.
            if(!MoveToTarget() && 
                actionMode == ENEMY.ACTION_MODE.ANGER) MoveToTargetForPlayerDistance();

            // プレイヤーを見る
            if(!IsDriverParam("NotDIRECTION") && 
                !IsDriverParam("NotLOOKPLAYER") && 
                inRoomNo == 0 && 
                !position.Equals(saveNewPosition) && 
                direction == saveNewDirection) {
                // Applies only in a corridor (inRoomNo 0), after the enemy moved without its
                // direction changing. If the player is orthogonally next to the new square, the
                // enemy turns toward them. Diagonal neighbours are not checked.
                if(PlayerData.position.Equals(saveNewPosition.x - 1, saveNewPosition.y) ||
                    PlayerData.position.Equals(saveNewPosition.x + 1, saveNewPosition.y) ||
                    PlayerData.position.Equals(saveNewPosition.x, saveNewPosition.y - 1) ||
                    PlayerData.position.Equals(saveNewPosition.x, saveNewPosition.y + 1))
                    saveNewDirection = DirectionHelper.CalcHeadToward(saveNewPosition, PlayerData.position);
            }

            // TurnMove returns true on every path shown.
            return true;
        }

        // プレイヤーに殴られた
        public bool WasAttacked(bool isDirectAttack) {
            // Computed first but acted on only after the sleep and facing updates. When a hidden
            // trap-gold enemy is exposed, it is still marked as attacked and turned toward the
            // player before the attack ends.
            bool retBool = IsBeforeWasAttacked();

            IsAttackedPlayer = true;
            // The result is ignored. The call only clears sleep paralysis before the checks that
            // follow.
            IsBeforeWasAttackedSleepParalysis();
            // Wakes an enemy held in continuous sleep. The returned flag later feeds the fang
            // bonus and the temporary sleepRateCount.
            bool isBeforeWasAttackedSleep = IsBeforeWasAttackedSleep();

            if(DoNotSleep && !IsSleepParalysis)
                isTurnAttackedFromPlayerFlag = true;

            // 向きを逆向きにする
            if(!IsDriverParam("NotDIRECTION") && !IsSleep && !IsDeepSleep && !IsDormant && !IsParalysis && !IsStun && !IsPetrification && !IsSleepParalysis)
                saveNewDirection = DirectionHelper.CalcHeadToward(position, PlayerData.position);

            // Revealing a trap-gold enemy uses up the attack, and false tells the caller nothing
            // hit.
            if(retBool)
                return false;

            // Hit chance starts at 100 percent. Only blindness lowers it, through CalcPercent with
            // 20.
            int probability = 100;

            // Invincibility turns every attack into a miss with the protected effect. No attack
            // command is queued and false is returned.
            if(IsInvincible) {
                COMMAND.Helper.AddSE("playerAttackMiss");
                SpecialUtil.ShowEffect(position, null, "protected", -1, StringManager.Format("P170", Name));
                return false;
            }

            //命中率の低下
            if(PlayerData.IsBlind)
                probability = Calculation.CalcPercent(probability, 20);

            //命中か、プレイヤーがnextAttackMustHit持ってるなら命中
            if(RogueDataManager .Random .Probability(probability) || PlayerData.nextAttackMustHit) {
                // A guaranteed hit is used up by any successful hit, whether the dice or the flag
                // caused it.
                PlayerData.nextAttackMustHit = false;

                int random = 1;
                bool isCritical = false;
                // クリティカルヒット判定
                if(Application.loadedLevelName == "03_Game") {
                    // Critical hits are rolled only in "03_Game". Outside it isCritical stays
                    // false. random is passed by reference but not read afterwards here.
                    isCritical = PlayerManager.Instance.IfAttackCriticalHit(ref random, excelId);
                }

                //ダメージ計算
                DamageInfo[] damages = CalculationBattle.CalcDamagesToEnemy(this, isCritical);
                // One multiplier for each of the four damage entries. Entries 1 to 3 use fang
                // slots 0 to 2, and entry 0 is the bare-handed entry.
                float[] fangAmp = new float[] { 1, 1, 1, 1 };

                if(isDirectAttack) {
                    // When the enemy was asleep before the hit, sleepRateCount is held at 1 while
                    // the fang corrections run. The saved value is restored when the block ends.
                    int saveSleepRateCount = sleepRateCount;
                    if(isBeforeWasAttackedSleep) {
                        sleepRateCount = 1;
                    }
                    // 牙効果
                    if(Application.loadedLevelName == "03_Game") {
                        int reteFang = PlayerManager.Instance.FangDirectAttackCorrection(100, this, isBeforeWasAttackedSleep);
                        for(int i = 0; i < 4; i++) {
                            // reteFang is a percent, so 150 multiplies each entry's Amplifier by
                            // 1.5.
                            damages[i].Amplifier *= reteFang / 100f;
                            if(i != 0) {
                                List<PlayerManager.SpecialFangPair> attackPassiveSkillList = PlayerManager.Instance.CollectPassiveSkills("on_attack", i - 1);
                                foreach(PlayerManager.SpecialFangPair p in attackPassiveSkillList) {
                                    var info = p.Special.AmplifyDamage(this);
                                    if(info.ShowFlash) {
                                        PlayerManager.Instance.SoulInvoke(p.Fang.Name, p.Fang.PSkill.Name, null);
                                    }
                                    // Each on_attack skill adds its Amplifier to its own slot and
                                    // a third of it to entry 0. Example: a slot-0 skill giving 0.3
                                    // makes fangAmp[1] 1.3 and fangAmp[0] 1.1.
                                    fangAmp[i] += info.Amplifier;
                                    fangAmp[0] += (info.Amplifier / 3f);    // 素手のときは1/3効果
                                    if(info.Amplifier > 0) {
                                        damages[i].IsAmplifiedByAttribute = true;
                                        damages[0].IsAmplifiedByAttribute = true;
                                    }
                                }
                                // Applied once per slot, after every passive skill has added to
                                // the slot's multiplier.
                                damages[i].Amplifier *= fangAmp[i];
                            }
                        }
                    }
                    sleepRateCount = saveSleepRateCount;
                }

                // Assigned rather than multiplied, so entry 0 ends with just the summed bare-hand
                // multiplier. Without a direct attack this is 1.
                damages[0].Amplifier = fangAmp[0];
                int total = damages[0].Num + damages[1].Num + damages[2].Num + damages[3].Num;
                // The hitPoint from before the damage, kept for the overkill calculation.
                int checkHp = hitPoint;

                AddHitPoint(-total);

                // Counts bursted equipped fangs. The count goes to the presentation only, through
                // dataYml.
                int burstCount = 0;
                if(Application.loadedLevelName == "03_Game") {
                    foreach(FANG fang in PlayerManager.Instance.playerClass.equippedFangs) {
                        if(null != fang) {
                            if(fang.bursted) burstCount++;
                        }
                    }
                }

                var checkDamage = total;
                if(IsDead) {
                    // The amount dealt past zero, scaled by 5 over maxHitPoint with integer
                    // division. Example: hitPoint 10, total 50, maxHitPoint 40 gives 40*5/40 = 5.
                    // Overkill under a fifth of max health adds nothing.
                    int overKillDmg = Math.Abs(checkHp - total) * 5 / maxHitPoint;
                    if(overKillDmg > 0 && Application.loadedLevelName == "03_Game") {
                        PlayerManager.Instance.playerClass.overkillCount += overKillDmg;
                    }
                }
                // The critical message needs positive damage, but the critical sound below plays
                // even when the damage is 0.
                if(isCritical && checkDamage > 0) {
                    COMMAND.DATA wCommand = new COMMAND.DATA("P33");
                    wCommand.targetNo = enemyNo;
                    wCommand.FromDirection(PlayerData.position, DirectionHelper.InvertDirection(PlayerData.direction));
                    COMMAND.Helper.Add(wCommand);
                }

                if(isCritical) {
                    COMMAND.Helper.AddSE("criticalHit");
                } else {
                    // プレイヤーの攻撃の種類によってSEを変更する
                    if(PlayerData.attack > 0)
                        COMMAND.Helper.AddSE("playerAttackWeapon");
                    else
                        COMMAND.Helper.AddSE("playerAttackPhysics");
                }

                //攻撃コマンド
                COMMAND.DATA command = new COMMAND.DATA(COMMAND.ACTION.ATTACK, "P01");
                // Hand-built JSON: argument 0 is the player's name, 1 the enemy's name and 2 the
                // total damage.
                command.paramYml = "{\"0\":\"" + PlayerData.Name + "\",\"1\":\"" + Name + "\",\"2\":\"" + total + "\"}";
                command.dataYml = "{\"playerHitPoint\":" + PlayerData.hitPoint + ",\"playerMaxHitPoint\":" + PlayerData.maxHitPoint + ",\"enemyHitPoint\":" + hitPoint + ",\"burstCount\":" + burstCount + "}";
                // The damage entries travel with the command so the presentation can show each of
                // them.
                command.obj = damages;
                command.targetNo = enemyNo;
                command.FromDirection(PlayerData.position, DirectionHelper.InvertDirection(PlayerData.direction));
                COMMAND.Helper.Add(command);

                // Each successful hit lowers the cooldown of the first three fang slots that have
                // a skill by one, stopping at 0. This happens only while the player is neither
                // invisible nor invincible.
                if(Application.loadedLevelName == "03_Game" && !PlayerManager.Instance.playerClass.IsInvisible && !PlayerManager.Instance.playerClass.IsInvincible) {
                    for(int i = 0; i < 3; i++) {
                        FANG fang = PlayerManager.Instance.playerClass.equippedFangs[i];
                        if(null == fang || null == fang.fang || null == fang.fang.Skill) continue;
                        if(fang.skillCooldown > 0) fang.skillCooldown--;
                    }
                }

                // Runs after the attack command is queued, so anything AfterDamaged queues comes
                // after the damage display.
                AfterDamaged();

                return true;
            }

            // The miss path queues an attack command with damage 0 and returns false.
            COMMAND.Helper.AddSE("playerAttackMiss");
            //攻撃コマンド
            COMMAND.DATA c = new COMMAND.DATA(COMMAND.ACTION.ATTACK, "P02", "{\"0\":\""
                + PlayerData.Name + "\"}", string.Empty);
            c.dataYml = "{\"playerHitPoint\":" + PlayerData.hitPoint + ",\"playerMaxHitPoint\":" + PlayerData.maxHitPoint + ",\"enemyHitPoint\":" + hitPoint + ",\"damage\":" + 0 + "}";
            c.targetNo = enemyNo;
            c.FromDirection(PlayerData.position, DirectionHelper.InvertDirection(PlayerData.direction));
            COMMAND.Helper.Add(c);

            return false;
        }

        // プレイヤーのアイテムを食わされる
        public void WasAttackedEatItem(int itemId, int count) {
            // Feeding and throwing share one handler. A throw with no count uses 1.
            WasAttackedForItem(itemId, count);
        }

        // アイテム投擲に当たる
        public void WasAttackedSlingItem(int itemId, int count = 1) {
            WasAttackedForItem(itemId, count);
        }

        void WasAttackedForItem(int itemId, int count) {
            ExcelDataManager excelData = ExcelDataManager.Instance;

            // Raised to at least 1.
            count = Math.Max(1, count);

            // 向きを逆向きにする
            if(!IsDriverParam("NotDIRECTION") && !IsSleep && !IsDeepSleep && !IsDormant && !IsParalysis && !IsStun && !IsPetrification)
                saveNewDirection = DirectionHelper.CalcHeadToward(position, PlayerData.position);

            // The return value is ignored here, so exposing a trap-gold enemy does not stop the
            // item's effect, unlike a melee hit.
            IsBeforeWasAttacked();

            // Item hits clear sleep paralysis directly, with no early return.
            ClearSleepParalysis(false);

            IsAttackedPlayer = true;

            bool isBeforeWasAttackedSleep = IsBeforeWasAttackedSleep();

            // The item's type string picks one of three branches: SLING, WAND or ITEM. Any other
            // type has no effect beyond the waking and flags above.
            ExcelItems.Item item = excelData.GetItemData(itemId);

            // 飛道具
            if(item.type == "SLING") {
                if(IsInvincible) {
                    SpecialUtil.ShowEffect(position, null, "protected", -1, StringManager.Format("P170", Name));
                    return;
                }

                // A thrown item starts from the full enemy damage and is then cut to a percentage,
                // 60 unless a fang raises it.
                int damage = CalculationBattle.CalcTotalDamageToEnemy(this);

                // 牙効果で飛び道具ダメージがあがる
                float percent = 60f;
                if(Application.loadedLevelName == "03_Game") {
                    damage = PlayerManager.Instance.FangSlingAttackCorrection(damage, this, isBeforeWasAttackedSleep);

                    foreach(FANG fang in PlayerManager.Instance.playerClass.equippedFangs) {
                        if(null == fang || null == fang.fang) continue;
                        // A passive skill whose Param contains "BOW" can raise the percent to its
                        // Pow, or to BurstPow when the fang is bursted. Only a value higher than
                        // the current one replaces it.
                        if(fang.fang.PSkill != null && fang.fang.PSkill.Param.Contains("BOW")) {
                            float rate = fang.bursted ? fang.fang.PSkill.BurstPow : fang.fang.PSkill.Pow;
                            if(rate > percent) percent = rate;
                        }
                        List<PlayerManager.SpecialFangPair> attackPassiveSkillList =
                            PlayerManager.Instance.CollectPassiveSkills("on_bow");
                        foreach(PlayerManager.SpecialFangPair p in attackPassiveSkillList) {
                            var info = p.Special.AmplifyDamage(this);
                            // An on_bow Amplifier of 0.8 becomes 80 and replaces the percent only
                            // if higher. The list is collected again for each non-null fang.
                            percent = Math.Max(percent, (int)(info.Amplifier * 100));
                        }
                    }
                }
                // Example: 50 damage with percent 60 goes through CalcPercent(50, 60).
                damage = Calculation.CalcPercent(damage, percent);
                var checkHp = hitPoint;

                AddHitPoint(-damage);

                if(IsDead) {
                    // The same overkill rule as melee, based on the hitPoint before the throw.
                    int overKillDmg = Math.Abs(checkHp - damage) * 5 / maxHitPoint;
                    if(overKillDmg > 0 && Application.loadedLevelName == "03_Game") {
                        PlayerManager.Instance.playerClass.overkillCount += overKillDmg;
                    }
                }

                // Only a positive throw queues the damage message and calls AfterDamaged. Zero
                // damage queues the no-damage message instead.
                if(damage > 0) {
                    //攻撃コマンド
                    COMMAND.DATA command = new COMMAND.DATA(COMMAND.ACTION.ATTACK, "P16", "{\"0\":\""
                        + PlayerData.Name + "\",\"1\":\"" + Name + "\",\"2\":\"" + damage + "\"}", string.Empty);
                    command.dataYml = "{\"playerHitPoint\":" + PlayerData.hitPoint + ",\"playerMaxHitPoint\":" + PlayerData.maxHitPoint + ",\"enemyHitPoint\":" + hitPoint + ",\"damage\":" + damage + "}";
                    command.targetNo = enemyNo;
                    command.FromDirection(PlayerData.position,
                        DirectionHelper.InvertDirection(PlayerData.direction));
                    COMMAND.Helper.Add(command);

                    AfterDamaged();
                } else {
                    //攻撃コマンド
                    COMMAND.DATA command = new COMMAND.DATA(COMMAND.ACTION.ATTACK, "P17", "{\"0\":\""
                        + PlayerData.Name + "\"}", string.Empty);
                    command.dataYml = "{\"playerHitPoint\":" + PlayerData.hitPoint + ",\"playerMaxHitPoint\":" + PlayerData.maxHitPoint + ",\"enemyHitPoint\":" + hitPoint + ",\"damage\":" + 0 + "}";
                    command.targetNo = enemyNo;
                    command.FromDirection(PlayerData.position,
                        DirectionHelper.InvertDirection(PlayerData.direction));
                    COMMAND.Helper.Add(command);
                }

                // 杖
            } else if(item.type == "WAND") {
                // The item's param is split on commas. A key containing "spell" names the element
                // and a key containing "turn" gives a duration. int.Parse throws on a non-numeric
                // turn value.
                Dictionary<string, string> dic = StringToDictionary.Parse(item.param, ",");
                ELEMENT.TYPE type = ELEMENT.TYPE.NONE;
                int elementCheckTurn = 0;
                foreach(KeyValuePair<string, string> kv in dic) {
                    if(kv.Key.Contains("spell")) {
                        type = ELEMENT.Element.GetType(kv.Value);

                        // チェック
                    } else if(kv.Key.Contains("turn")) {
                        elementCheckTurn = int.Parse(kv.Value);
                    }
                }

                // Element protection is checked before invincibility and returns silently, with no
                // effect shown.
                if(IsProtectedForElementType(type)) return;
                if(IsInvincible) {
                    SpecialUtil.ShowEffect(position, null, "protected", -1, StringManager.Format("P170", Name));
                    return;
                }

                // A true result means the element was handled as a status effect and no damage is
                // dealt.
                if(ExecuteStatusDamage(type, elementCheckTurn)) {
                    return;
                } else {
                    //ダメージ
                    if(Application.loadedLevelName == "03_Game") {
                        // Damage goes through PlayerManager only in "03_Game" and only for these
                        // five element types. Any other type, including NONE, does nothing here.
                        if(type == ELEMENT.TYPE.FIRE) {
                            PlayerManager.Instance.EnemyDamage(enemyNo, type, item.attackDice, item.attackCount, item.attackAdjust, elementCheckTurn, false);
                        } else if(type == ELEMENT.TYPE.WATER) {
                            PlayerManager.Instance.EnemyDamage(enemyNo, type, item.attackDice, item.attackCount, item.attackAdjust, elementCheckTurn, false);
                        } else if(type == ELEMENT.TYPE.WOOD) {
                            PlayerManager.Instance.EnemyDamage(enemyNo, type, item.attackDice, item.attackCount, item.attackAdjust, elementCheckTurn, false);
                        } else if(type == ELEMENT.TYPE.LIGHT) {
                            PlayerManager.Instance.EnemyDamage(enemyNo, type, item.attackDice, item.attackCount, item.attackAdjust, elementCheckTurn, false);
                        } else if(type == ELEMENT.TYPE.DARK) {
                            PlayerManager.Instance.EnemyDamage(enemyNo, type, item.attackDice, item.attackCount, item.attackAdjust, elementCheckTurn, false);
                        }
                    }
                }

                //アイテム
            } else if(item.type == "ITEM") {
                Dictionary<string, string> dic = StringToDictionary.Parse(item.param, ",");
                ELEMENT.TYPE type = ELEMENT.TYPE.NONE;
                int elementCheckTurn = 0;
                // Health changes are applied to a working copy. Each key goes through
                // CalcValueMaxMin with maxHitPoint and 1 as the limits.
                int retHitPoint = hitPoint;
                foreach(KeyValuePair<string, string> kv in dic) {
                    if(kv.Key == "hitpoint") {
                        retHitPoint = Calculation.CalcValueMaxMin(retHitPoint, int.Parse(kv.Value), maxHitPoint, 1);
                    } else if(kv.Key == "hitpointPercent") {
                        retHitPoint = Calculation.CalcValueMaxMin(retHitPoint, Calculation.CalcPercent(maxHitPoint, int.Parse(kv.Value)), maxHitPoint, 1);
                    } else if(kv.Key.Contains("spell")) {
                        type = ELEMENT.Element.GetType(kv.Value);
                        // チェック
                    } else if(kv.Key.Contains("turn")) {
                        elementCheckTurn = int.Parse(kv.Value);
                    }
                }
                // Written straight to hitPoint rather than through AddHitPoint.
                hitPoint = retHitPoint;
                // The same half-health bomb rule as in CalcActionMode, applied at once after the
                // change. Leaving dormancy here uses UpdateDormant(0), and the notification is
                // queued after the state change.
                if(IsDriverParam("BOMB")) {
                    float rate = (float)hitPoint / (float)maxHitPoint;
                    if(rate <= 0.5f) {
                        if(!IsDormant) {
                            UpdateDormant(Calculation.ContinuousState);
                            COMMAND.DATA data = new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "E47");
                            data.targetNo = enemyNo;
                            data.FromDirection(position, direction);
                            COMMAND.Helper.Add(data);
                        }
                    } else {
                        if(IsDormant) {
                            UpdateDormant(0);
                            COMMAND.DATA data = new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "E47");
                            data.targetNo = enemyNo;
                            data.FromDirection(position, direction);
                            COMMAND.Helper.Add(data);
                        }
                    }
                }
                // Checked after the health change, so a protected or invincible enemy still
                // receives the item's health effect.
                if(IsProtectedForElementType(type)) return;
                if(IsInvincible) {
                    SpecialUtil.ShowEffect(position, null, "protected", -1, StringManager.Format("P170", Name));
                    return;
                }
                // The result is ignored because nothing follows.
                ExecuteStatusDamage(type, elementCheckTurn);
            }
        }

        // 攻撃を受けたとき
        public bool IsBeforeWasAttacked() {
            bool retBool = false;

            // 初見でトラップの金貨について調べた
            if(IsDriverParam("TRAPGOLD")) {
                // Only a hidden trap-gold enemy is exposed. It queues a message with its name,
                // wakes, refreshes the item traps and its status icon, and switches to ACTIVE.
                if(!IsRevelation) {
                    COMMAND.DATA data = new COMMAND.DATA("E43", "{\"0\":\"" + Name + "\"}");
                    data.targetNo = enemyNo;
                    data.direction = direction;
                    COMMAND.Helper.Add(data);

                    RevelationFlag = true;
                    WakedUp();
                    MonoSingleton<GameManager>.instance.updateItemTrap();
                    MonoSingleton<GameManager>.instance.UpdateEnemyStatusIcon(enemyNo);
                    actionMode = ENEMY.ACTION_MODE.ACTIVE;
                    // True tells WasAttacked to end the attack without damage.
                    retBool = true;
                }

                // Runs for every TRAPGOLD enemy that is hit, exposed already or not.
                IsMinimap = false;
            }

            return retBool;
        }

        // 攻撃を受けたとき・起こされる
        public bool IsBeforeWasAttackedSleepParalysis() {
            bool retBool = false;

            // 麻痺中なら麻痺を消す
            if(IsSleepParalysis) {
                // Returns true only when sleep paralysis was present and has been cleared.
                ClearSleepParalysis(false);
                return true;
            }

            return retBool;
        }

        // 攻撃を受けたとき
        public bool IsBeforeWasAttackedSleep() {
            // Only sleep held at Calculation.ContinuousState, normal or deep, wakes the enemy with
            // a system message. Other sleep counts return false and leave it as it is.
            if(sleepRateCount == Calculation.ContinuousState || deepSleepRateCount == Calculation.ContinuousState) {
                COMMAND.DATA data = new COMMAND.DATA(COMMAND.ACTION.SYSTEM, "S06");
                data.targetNo = enemyNo;
                COMMAND.Helper.Add(data);
                WakedUp();
                return true;
            }
            return false;
        }

    }
}
