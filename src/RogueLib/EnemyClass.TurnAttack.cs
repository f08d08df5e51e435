/*
 * Resolves one enemy's attack turn against PlayerData, then decides whether and how the enemy acts
 * on its next move. TurnAttack runs one or two bouts, and each bout goes through facing, a hit
 * roll, avoidance checks, and then either a boot skill or a normal attack with its damage,
 * follow-up enchant and counter. Nothing is shown here directly: each outcome is appended to the
 * COMMAND.Helper queue, so the order of the Add calls is the order of playback. When the loaded
 * scene is "03_Game" the code works through PlayerManager; in any other scene it uses the
 * PVPEngine and PVPPlayerManager objects and updates pvpData counters. CheckSkillOnDie fires a
 * defeated enemy's on-death skill. IsExecuteMove gathers decision data, refreshes IsViewPlayer,
 * and picks actionMode before a script can override it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RogueLib;
using UnityEngine;

namespace RogueLib
{
    // ---------------------------------------------------------------------
    // EnemyClass data class
    // ---------------------------------------------------------------------
    public partial class EnemyClass : ENEMY.DATA
    {
        /// <summary>
        /// クラス名：EnemyClass
        /// 概　　要：ターン攻撃実行
        /// 引　　数：isCounterAttack - 反撃の場合True
        /// 備　　考：
        /// </summary>
        public bool TurnAttack(bool isCounterAttack = false)
        {
            // Once the player is dead, an ordinary attack has nothing to do, so the turn is marked
            // complete and reported as handled with nothing queued. A special boot skill skips
            // this exit and still runs against a dead player.
            if (!decision.isSpecialBootSkill && PlayerData.IsDead)
            {
                isTurnCompletedAttackCheckFlag = true;
                return true;
            }

            // 攻撃回数
            int boutCount = (decision.bootSkillCommand != string.Empty) ? 1 : ((!IsDriverParam("DOUBLEATTACK")) ? 1 : 2);

            //------------------------------------------
            // ドライバーパラメーター SUICIDE確認
            // SUICIDE：自殺
            //------------------------------------------
            if (decision.isSpecialBootSkill && decision.bootSkillCommand == "SUICIDE")
            {
                // The suicide counts as a death that no attacker caused. Clearing this flag before
                // KilledEnemy keeps that call from treating the player as the one who landed the
                // last hit.
                IsLastAttackedPlayer = false; // どのモンスターにも、やられた判定にしない。
                // The enemy removes itself and the method returns at once. No bout runs, and
                // isTurnCompletedAttackCheckFlag is not set on this path.
                PlayerManager.Instance.KilledEnemy(enemyNo, true, true);
                return true;
            }

            // 攻撃
            if (boutCount > 0)
            {
                //------------------------------------------
                // 連続攻撃確認
                //------------------------------------------
                var displayPosition = new POINT(this.position);
                // Both positions are taken before any bout runs. From the second bout on, each is
                // compared with the current position, so a second DOUBLEATTACK bout is skipped if
                // the first bout moved either side, for example by knockback or a warp skill.
                var displayPlayerPosition = new POINT(PlayerData.position);

                // 連続攻撃回数分攻撃する
                for (int k = 0; k < boutCount; k++)
                {
                    // The enemy can die partway through the turn, for example from a counter
                    // during the first bout. The turn is then marked complete and the remaining
                    // bouts do nothing.
                    if (IsDead)
                    {
                        isTurnCompletedAttackCheckFlag = true;
                    }
                    else if (!decision.isSpecialBootSkill && PlayerData.IsDead)
                    {
                        isTurnCompletedAttackCheckFlag = true;
                    }
                    else
                    {
                        //------------------------------------------
                        // 2度目以降の攻撃時の追加判定
                        //------------------------------------------
                        if (k > 0)
                        {
                            // 移動できない場合
                            if (!this.position.Equals(displayPosition)){ continue; }

                            // プレーヤーとの間に障害物がある場合
                            if (!PlayerData.position.Equals(displayPlayerPosition)){ continue; }
                            
                            // 眠れない、未行動、スタン、麻痺、混乱、幻覚の場合
                            if (!DoNotSleep || IsStun || IsParalysis || IsHallucinatory || IsConfuse){ continue; }

                            // 視界から消えた場合
                            if (IsEscapePlayer){ continue; }

                            // 攻撃不可ドライバーパラメーター
                            if (IsDriverParam("NotATTACK")){ continue; }
                        }

                        //------------------------------------------
                        // 敵の向きをプレイヤー方向に合わせる
                        //------------------------------------------
                        if (!IsDriverParam("NotDIRECTION"))
                        {
                            // The heading is stored in saveNewDirection as well as direction. The
                            // FromToDirection and FromDirection calls below read direction, so the
                            // facing must be set before any command is built.
                            this.saveNewDirection = DirectionHelper.CalcHeadToward(this.position, PlayerData.position);
                            this.direction = this.saveNewDirection;
                        }

                        //------------------------------------------
                        // 命中率
                        //------------------------------------------
                        int hitRate = this.excelEnemyData.attackRate;
                        //--プレーヤー回避率規定分減算
                        if(Application.loadedLevelName == "03_Game"){
                            // Only a positive miss adjustment lowers the chance, and the result is
                            // clamped to at least 1 so an attack can still land. Example:
                            // attackRate 90 with miss 95 gives -5, which is raised to 1.
                            if (PlayerManager.Instance.playerClass.adjust.miss > 0)
                            {
                                hitRate -= PlayerManager.Instance.playerClass.adjust.miss;
                                hitRate = Mathf.Max(1, hitRate);
                            }
                        }else if(this.pvpData.fang != null){
                            // Outside 03_Game, when pvpData.fang is set, the ATTACK_RATE driver
                            // value is added, defaulting to 0 when absent. No clamp is applied on
                            // this path, so a negative value can push hitRate below zero.
                            int addHitRate = this.GetDriverParamValue("ATTACK_RATE", 0);
                            hitRate += addHitRate;
                        }

                        //--盲目時は命中率2割
                        if (IsBlind)
                        {
                            // Blindness is applied after the miss and ATTACK_RATE adjustments. A
                            // boot skill whose rate roll succeeds then sets hitRate to 100 below,
                            // which overrides this reduction.
                            hitRate = Calculation.CalcPercent(hitRate, 20);
                        }

                        // ボットスキル発動判定
                        if (decision.bootSkillCommand != string.Empty && decision.bootSkillRate != 0)
                        {
                            // The boot skill fires only when this roll succeeds. A skill with rate
                            // 0 skips the roll entirely and keeps the hitRate computed above.
                            bool result = RogueDataManager.Random.Probability(decision.bootSkillRate);
                            if (!result)
                            {
                                // 単純追跡攻撃に変更
                                decision.CancelBootSkill(false);
                                // After the skill is cancelled, the enemy falls back to a direct
                                // attack. The direction is recomputed from the current positions
                                // to check that the player is still within plain attack range.
                                decision.directionAttackDirect = CalcDirectAttackToPlayer();

                                // 敵の攻撃発動範囲にプレイヤーがいない
                                if (decision.directionAttackDirect == DIRECTION.NONE)
                                {
                                    isTurnCompletedAttackCheckFlag = true;
                                    // This is the only path on which TurnAttack returns false: the
                                    // boot skill roll failed and no direct attack line to the
                                    // player exists.
                                    return false;
                                }
                            }
                            else
                            {
                                // 必ず命中
                                hitRate = 100;
                            }
                        }

                        // プレイヤーの行動を遅らせる
                        if (Application.loadedLevelName == "03_Game")
                        {
                            // In 03_Game the player's dash is stopped and the input wait is reset
                            // before the hit roll. This happens on hits and misses alike, so the
                            // player's pending movement never runs over the attack's playback.
                            PlayerManager.Instance.StopDashMode();
                            PlayerManager.Instance.SetResetInputWait();
                            //-- プレーヤーへの相対Positionで視界を更新するコマンドしないと、残像が残る。
                            COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S03");
                        }

                        // The hit roll happens here. A miss queues the avoid sound and the E02
                        // message, then moves on to the next bout.
                        if (!RogueDataManager.Random.Probability(hitRate))
                        {
                            //------------------------------------------
                            // ミスした場合の処理
                            //------------------------------------------
                            isTurnCompletedAttackCheckFlag = true;

                            // 回避時SE
                            COMMAND.Helper.AddSE("playerAvoid");

                            // ミス表示
                            COMMAND.DATA data = new COMMAND.DATA(COMMAND.ACTION.ATTACK, "E02", "{\"0\":\"" + this.Name + "\"}", string.Empty);
                            // On a miss the payload reports the current HP of both sides and a
                            // damage of 0. The miss message carries the same fields as a hit so
                            // whatever reads them can treat both alike.
                            data.dataYml = "{" + "\"playerHitPoint\":" + this.PlayerData.hitPoint + "," + "\"playerMaxHitPoint\":" + this.PlayerData.maxHitPoint + "," + "\"enemyHitPoint\":" + this.hitPoint + "," + "\"damage\":" + 0 + "}";
                            data.targetNo = this.enemyNo;
                            if(Application.loadedLevelName != "03_Game"){
                                // Outside 03_Game the miss also names the PVP player class's
                                // enemyNo as a second target. The avoidance miss further down does
                                // not set this field.
                                data.targetNo2 = PVPPlayerManager.Instance.playerClass.enemyNo;
                            }
                            //コマンド情報の修正
                            data.FromToDirection(position, position, direction);
                            // From and to are both the enemy's own position, with the facing set
                            // above, so the miss plays back at the attacker.
                            COMMAND.Helper.Add(data);

                            //モンスターを味方識別する
                            if (Application.loadedLevelName == "03_Game"){
                                if (PlayerManager.Instance.playerClass.playerDamagedEnemyNo == 0)
                                {
                                    // playerDamagedEnemyNo keeps the first enemy that swung at the
                                    // player, and a value of 0 means none has been recorded yet. A
                                    // later attacker never replaces an earlier one, even on a
                                    // miss.
                                    PlayerManager.Instance.playerClass.playerDamagedEnemyNo = this.enemyNo;
                                }
                            }

                            // A miss uses up this bout. With DOUBLEATTACK the second bout still
                            // runs its own checks and its own hit roll.
                            continue;
                        } // 命中していなければ中身飛ばす

                        //------------------------------------------
                        // 命中した場合
                        //------------------------------------------
                        if (decision.bootSkillCommand == string.Empty)
                        {
                            //------------------------------------------
                            // フードによる攻撃回避判定
                            // 対象プレイヤー
                            //------------------------------------------
                            bool isAvoid = false;
                            // Only plain attacks reach this point, since both checks sit inside
                            // the test for an empty bootSkillCommand. Boot skills go straight to
                            // the skill branch once the hit roll succeeds.
                            bool isEmergency = false;

                            // The fang ATTACK protection applies only in 03_Game and only when the
                            // player is on a direct attack line. Because && stops at the first
                            // false test, FangProtectCheck is never called for a ranged position.
                            if (Application.loadedLevelName == "03_Game" &&
                                CalcDirectAttackToPlayer() != DIRECTION.NONE &&
                                PlayerManager.Instance.FangProtectCheck("ATTACK", true) > 0)
                            {
                                // When the fang protection blocks the attack, the emergency check
                                // below is skipped completely, so no emergency roll is made.
                                isAvoid = true;
                            }

                            if (!isAvoid)
                            {
                                //------------------------------------------
                                // 緊急時スキルによる攻撃回避判定
                                // 対象プレイヤー
                                //------------------------------------------
                                int threshold = 0; // HP(％)
                                // This is the default emergency chance in percent. A fang that
                                // uses the three-part parameter form can replace it with its own
                                // value.
                                int projability = 30; // 確率

                                string facngName = string.Empty;
                                string partName = string.Empty;

                                if (Application.loadedLevelName == "03_Game")
                                {
                                    // Every equipped fang is scanned with no break, so if several
                                    // fangs carry EMERGENCY, the last matching one sets the
                                    // threshold, chance and names. Null slots, and fangs without a
                                    // passive skill, are skipped.
                                    foreach(var eq in PlayerManager.Instance.playerClass.equippedFangs) {
                                        if(eq != null && eq.fang != null && eq.fang.PSkill != null){
                                            // An exact "EMERGENCY" parameter takes its HP
                                            // threshold from BurstPow when the fang is bursted and
                                            // from Pow otherwise. The chance is reset to 30 even
                                            // if an earlier fang had set a different value.
                                            if (eq.fang.PSkill.Param == "EMERGENCY") {
                                                if(eq.bursted){
                                                    threshold = eq.fang.PSkill.BurstPow;
                                                }else{
                                                    threshold = eq.fang.PSkill.Pow;
                                                }

                                                facngName = eq.fang.Name;
                                                partName = eq.fang.PSkill.Name;

                                                projability = 30;
                                            }else
                                            {
                                                // Any other parameter is read as a comma list; a
                                                // bursted fang uses BurstParam in place of Param. An
                                                // entry shaped NAME:threshold:percent, such as
                                                // "EMERGENCY:40:50", sets threshold 40 and chance
                                                // 50.
                                                var burstParam = eq.fang.PSkill.Param;
                                                if(eq.bursted){
                                                    burstParam = eq.fang.PSkill.BurstParam;
                                                }
                                                if(burstParam.Contains("EMERGENCY"))
                                                {
                                                    var burstParams = burstParam.Split(',');
                                                    for(int i=0;i<burstParams.Length;i++)
                                                    {
                                                        if(burstParams[i].Contains("EMERGENCY"))
                                                        {
                                                            var parsParams = burstParams[i].Split(':');
                                                            // Entries that do not have exactly three colon parts
                                                            // are ignored. In a three-part entry, int.Parse
                                                            // throws a FormatException if either number is not
                                                            // an integer, which ends the turn with an exception.
                                                            if(parsParams.Length == 3)
                                                            {
                                                                facngName = eq.fang.Name;
                                                                partName = eq.fang.PSkill.Name;

                                                                // threshold
                                                                threshold = int.Parse(parsParams[1]);
                                                                // percent
                                                                projability = int.Parse(parsParams[2]);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // The threshold is a percentage of max HP, computed with integer
                                // division. Example: maxHitPoint 57 and threshold 30 give 1710/100
                                // = 17, so HP 16 qualifies and HP 17 does not. Outside 03_Game the
                                // threshold stays 0, so no emergency roll happens there.
                                if (threshold > 0 && PlayerData.hitPoint < (PlayerData.maxHitPoint * threshold / 100))
                                {
                                    // Being below the threshold only opens the chance: the roll
                                    // with projability decides whether the emergency skill fires.
                                    isEmergency = RogueDataManager.Random.Probability(projability);
                                    if (isEmergency)
                                    {
                                        COMMAND.Helper.AddSE("monsterSkillAttack");
                                        // The P77 message names both the fang and its passive
                                        // skill. These strings are written into the JSON text as
                                        // they are, with no escaping.
                                        COMMAND.Helper.Add("P77", "{\"0\":\"" + facngName + "\",\"1\":\"" + partName + "\"}");
                                        //"モンスターはひるんだ。"
                                    }
                                }
                            }

                            // A fang block or an emergency trigger plays out exactly like a missed
                            // roll: the turn is marked complete, the avoid sound and E02 message
                            // are queued, and the bout ends with no damage.
                            if (isAvoid || isEmergency)
                            {
                                //------------------------------------------
                                // ミスした場合の処理
                                //------------------------------------------
                                isTurnCompletedAttackCheckFlag = true;

                                // 回避時SE
                                COMMAND.Helper.AddSE("playerAvoid");

                                // ミス表示
                                COMMAND.DATA data = new COMMAND.DATA(COMMAND.ACTION.ATTACK, "E02", "{\"0\":\"" + this.Name + "\"}", string.Empty);
                                // The payload matches the earlier miss, with current HP values and
                                // damage 0, so playback cannot tell an avoidance apart from a
                                // missed roll.
                                data.dataYml = "{" + "\"playerHitPoint\":" + this.PlayerData.hitPoint + "," + "\"playerMaxHitPoint\":" + this.PlayerData.maxHitPoint + "," + "\"enemyHitPoint\":" + this.hitPoint + "," + "\"damage\":" + 0 + "}";
                                data.targetNo = this.enemyNo;
                                //コマンド情報の修正
                                data.FromToDirection(position, position, direction);
                                COMMAND.Helper.Add(data);

                                //モンスターを味方識別する
                                if (Application.loadedLevelName == "03_Game" && PlayerManager.Instance.playerClass.playerDamagedEnemyNo == 0)
                                {
                                    // The attacker is recorded even though nothing landed, but
                                    // only if no enemy has been recorded yet.
                                    PlayerManager.Instance.playerClass.playerDamagedEnemyNo = this.enemyNo;
                                }

                                // Only this bout ends. A second DOUBLEATTACK bout still rolls
                                // again, and so does the emergency check.
                                continue;
                            }
                        }

                        // After a successful hit, a non-empty bootSkillCommand selects the skill
                        // path. Otherwise the normal damage path runs. This test reads decision
                        // again, after any CancelBootSkill call made above.
                        if (decision.bootSkillCommand != string.Empty)
                        {
                            //------------------------------------------
                            // 特殊攻撃
                            //------------------------------------------
                            // 攻撃完了
                            isTurnCompletedAttackCheckFlag = true;
                            // 戦術ポイントをリセット
                            this.tacticalPoint = 50;

                            //------------------------------------------
                            // 使用攻撃スキル前
                            // プレイヤースクリプト実行
                            //------------------------------------------
                            this.ExecuteScript("BeforeSkillAttack", new object[] { this, PlayerData });

                            //------------------------------------------
                            // 攻撃スキルメッセージ表示
                            //------------------------------------------
                            if (decision.bootSkillName != string.Empty)
                            {
                                // The skill sound is queued before the E05 message, so both play
                                // together when the skill is announced. No message or sound is
                                // queued when the skill has no name.
                                COMMAND.DATA data;
                                COMMAND.Helper.AddSE(decision.bootSkillSound);

                                // 特殊スキル名：~~~
                                data = new COMMAND.DATA("E05", "{\"0\":\"" + this.Name + "\",\"1\":\"" + decision.bootSkillName + "\"}");
                                data.targetNo = this.enemyNo;

                                data.FromToDirection(position, position, direction);
                                // The skill name is shown at the enemy's own tile, using the
                                // facing set at the start of the bout.
                                COMMAND.Helper.Add(data);
                            }

                            //------------------------------------------
                            // 特殊スキル
                            //------------------------------------------

                            //------------------------------------------
                            // Ifスキル
                            //------------------------------------------
                            if (decision.bootSkillCommand.StartsWith("{"))
                            {
                                // A command that starts with "{" is a skill definition passed to
                                // UseSkill. A special boot skill first queues the S18 system
                                // command with this enemy as the target and counts a skill use. A
                                // non-special one only bumps the special counter.
                                if(decision.isSpecialBootSkill){
                                    // This debug log runs only under the "Dev" configuration and
                                    // only outside 03_Game, where it looks up the caster's
                                    // partyNo.
                                    Configure.Condition("Dev", () => {
                                        if (Application.loadedLevelName != "03_Game")
                                        {
                                            var target = PVPEngine.characters.Get(enemyNo);
                                            int id = target.partyNo;

                                            Debug.Log("enemyNo:" + enemyNo + "{p=" + id + ") " + "<color=red><b>PVP Special Skill !!</b></color>");
                                        }
                                    });

                                    //特殊スキルをトリガー。S18情報は引数情報に特殊技発動者情報を与えることで本数判定などに使用。
                                    COMMAND.DATA data = new COMMAND.DATA(COMMAND.ACTION.SYSTEM, "S18");
                                    data.targetNo = this.enemyNo;
                                    COMMAND.Helper.Add(data);
                                    pvpData.useSkillCountUp();
                                }else{pvpData.specialCountUp();}
                                // The skill runs after the S18 trigger and the counter updates, so
                                // the queued S18 command comes before any commands the skill
                                // itself adds.
                                UseSkill(decision.bootSkillCommand);  //特殊スキルでの動き。ドライバーパラメータの駆動点 
                            }
                            else
                            {
                                //------------------------------------------
                                // ビルドインスキル
                                //------------------------------------------

                                if (Application.loadedLevelName == "03_Game")
                                {
                                    // 攻撃対象プレイヤーのレイ NONE以外は攻撃距離以内にいる
                                    int distance = DirectionHelper.CalcRayLine(PlayerManager.Instance.playerClass.position, this.position);
                                    // The ray distance picks which record to fill. At distance 1
                                    // the enemy is kept as a melee attacker. At distance 2 or more
                                    // it is kept as a ranged attacker along with the distance. A
                                    // ray result of 0 or less records nothing.
                                    if (distance == 1)
                                    {
                                        //------------------------------------------
                                        // モンスターを味方識別する
                                        //------------------------------------------
                                        if (PlayerManager.Instance.playerClass.playerDamagedEnemyNo == 0)
                                        {
                                            PlayerManager.Instance.playerClass.playerDamagedEnemyNo = this.enemyNo;
                                        }
                                    }
                                    else if (distance > 1)
                                    {
                                        //------------------------------------------
                                        // モンスターを味方識別する
                                        //------------------------------------------
                                        if (PlayerManager.Instance.playerClass.playerDamagedRangeEnemyNo == 0)
                                        {
                                            // The enemy number and the distance are set together,
                                            // and only when no ranged attacker has been recorded
                                            // yet. The first ranged hit of the sequence is
                                            // therefore the one that is kept.
                                            PlayerManager.Instance.playerClass.playerDamagedRangeEnemyNo = this.enemyNo;
                                            // The stored distance is the raw ray length. Example:
                                            // an archer three tiles away stores 3.
                                            PlayerManager.Instance.playerClass.playerDamagedRange = distance;
                                        }
                                    }
                                }

                                //--戦闘カウンターをあげる
                                pvpData.specialCountUp();
                                //------------------------------------------
                                // 使用特殊スキルごとの実行処理
                                //------------------------------------------
                                if (decision.bootSkillCommand == "STEALITEM")
                                {
                                    // アイテム強奪
                                    SkillStealItem();
                                }
                                else if (decision.bootSkillCommand == "STEALGOLD")
                                {
                                    // お金強奪
                                    // 強奪後逃げ去るならopt=1
                                    SkillStealGold(decision.bootSkillOption);
                                }
                                else if (decision.bootSkillCommand == "DRAGON")
                                {
                                    // 竜の加護
                                    SkillDragonBless();
                                }
                                else if (decision.bootSkillCommand == "BOMB")
                                {
                                    // 爆弾魔の友
                                    COMMAND.Helper.Add("E41", "{\"0\":\"" + this.Name + "\"}");
                                    // BOMB announces itself with E41 and then reuses this enemy's
                                    // enchant attack command as its skill, instead of calling a
                                    // routine of its own.
                                    UseSkill(this.ExcelData.enchantAttackCommand);
                                }
                                else if (decision.bootSkillCommand == "ARCHER")
                                {
                                    // 射る
                                    SkillShotArrow();
                                }
                                else if (Application.loadedLevelName == "03_Game")
                                {
                                    // 未定義の場合はプレーヤークラスに委ねる。
                                    PlayerManager.Instance.EnemySkillAttackCommand(this, decision.bootSkillCommand);
                                }
                            }

                            //SILENCE2は、tの値をカウントに設定。
                            if (IsDriverParam("SILENCE2")){
                                // Entries of the SILENCE2 driver parameter keyed "SILENCE2" or "t"
                                // set silence2RateCount. Values that are not integers are skipped
                                // by TryParse. If both keys parse, the one enumerated last wins.
                                var param = this.GetDriverParam("SILENCE2");
                                foreach (var item in param){
                                    if (item.Key == "SILENCE2" || item.Key == "t" ){
                                        int dcount = 0;
                                        if (int.TryParse(item.Value, out dcount)){
                                            Configure.Condition("Game.System.DriverParam", () =>
                                            {
                                                Debug.Log("[DriverParam] SILENCE2 t発動:"+dcount+" enemyNo;"+this.enemyNo);
                                            });

                                            // Only skill attacks set this count, and the normal
                                            // attack path never touches it.
                                            silence2RateCount = dcount;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            //------------------------------------------
                            //
                            // 通常攻撃
                            //
                            //------------------------------------------

                            // 攻撃回数生存判定に影響を与えるためカウントはすべて通常攻撃で行う
                            isTurnCompletedAttackCheckFlag = true;

                            // 戦術ポイント操作
                            AddTacticalPoint(this.excelEnemyData.attackAdditionalTacticalPoint);

                            // クリティカルヒット判定
                            bool isCtritical = false;
                            // A default DamageInfo is a placeholder that both scene paths
                            // overwrite before the value is read.
                            DamageInfo damageInfo = default(DamageInfo);

                            if (Application.loadedLevelName == "03_Game")
                            {
                            // In 03_Game the critical roll comes from PlayerManager using this
                            // enemy's excelId, and the damage from the dedicated enemy-to-player
                            // formula. The critical flag must be known before
                            // CalcDamageEnemyToPlayer runs, because it is passed in.
                            isCtritical = PlayerManager.Instance.IfDefenseCriticalHit(this.excelId);
                            damageInfo = 
                                CalculationBattle.CalcDamageEnemyToPlayer(this, isCtritical);
                            }else{
                            // Outside 03_Game, damage is computed with the generic
                            // attacker-versus-target formula against PlayerData. The element is
                            // then stamped from GetElement.
                            isCtritical = PVPPlayerManager.Instance.IfDefenseCriticalHit(this,this.excelId);
                            damageInfo = 
                                CalculationBattle.CalcDamage(this, PlayerData, isCtritical);
                                // Only the PvP path sets Element here; the 03_Game formula result
                                // is used exactly as returned.
                                damageInfo.Element = this.GetElement();
                            }

                            // Invincibility zeroes BaseNum before the multipliers run, so power-up
                            // and weakening leave it at zero.
                            if (PlayerData.IsInvincible)
                            {
                                // 何が有っても負けない
                                damageInfo.BaseNum = 0;
                            }
                            
                            // Driver Params
                            if (IsPowerUp) {
                                // The power-up factor is applied and the result truncated.
                                // Example: BaseNum 15 with powerUpValue 1.5 gives 22.5, stored as
                                // 22.
                                damageInfo.BaseNum = (int)(damageInfo.BaseNum * powerUpValue);
                            } 
                            
                            if (IsWeakened) {
                                // Weakening keeps 30 percent, truncated, and stacks after any
                                // power-up. Example: 22 becomes 6.6, stored as 6. On its own, 15
                                // becomes 4.
                                damageInfo.BaseNum = (int)(damageInfo.BaseNum * 0.3f);
                            }

                            //--クリティカルヒット処理。
                            if (isCtritical)
                            {
                                // A critical hit increments both the attack and critical counters
                                // on this enemy. Its target's damage counters are also updated,
                                // with the target found by PVPPlayerManager's targetEnemyNo.
                                pvpData.attackCountUp();
                                pvpData.criticalCountUp();
                                // The counterpart is looked up through PVPEngine.enemyManager by
                                // the PVP player manager's current target. Its damage and
                                // critical-damage counters mirror this enemy's counters.
                                var ptarget = PVPEngine.enemyManager.FindEnemy(PVPPlayerManager.Instance.targetEnemyNo);
                                ptarget.pvpData.damageCountUp();
                                ptarget.pvpData.criticalDamageCountUp();

                                COMMAND.DATA datac;
                                if (Application.loadedLevelName == "03_Game")
                                {
                                    // The critical notice is E33 in 03_Game and P33 in other
                                    // scenes. Either way it is placed at the player's position.
                                    datac= new COMMAND.DATA("E33");
                                }
                                else
                                {
                                    datac= new COMMAND.DATA("P33");
                                }
                                datac.targetNo = this.enemyNo;
                                datac.FromDirection(PlayerData.position, direction);
                                // The critical notice is queued before the damage message, with
                                // its sound effect between them.
                                COMMAND.Helper.Add(datac); //--Damageコマンドの直前にこのメッセージが入ることでクリティカル演出の形になる

                            }
                            else
                            {
                                // A normal hit counts one attack on this enemy and one damage
                                // taken on the looked-up target. The critical counters are left
                                // untouched.
                                pvpData.attackCountUp();
                                var ptarget = PVPEngine.enemyManager.FindEnemy(PVPPlayerManager.Instance.targetEnemyNo);
                                // The target found here is the same one the critical branch uses,
                                // so both branches update the same counterpart.
                                ptarget.pvpData.damageCountUp();
                            }

                            //--クリティカルヒット時は、SEが変わる。
                            if (isCtritical)
                            {
                                // The sound carrier is a command with action NONE. A critical hit
                                // plays "criticalHit"; any other hit plays the enemy's own attack
                                // sound.
                                COMMAND.DATA criticalSeData = new COMMAND.DATA(COMMAND.ACTION.NONE);
                                criticalSeData.SE("criticalHit");
                                criticalSeData.targetNo = this.enemyNo;
                                COMMAND.Helper.Add(criticalSeData);
                            }
                            else
                            {
                                // SE追加
                                COMMAND.DATA seData = new COMMAND.DATA(COMMAND.ACTION.NONE);
                                // attackSoundName comes from the enemy's table data, so each enemy
                                // type can have its own hit sound.
                                seData.SE(this.excelEnemyData.attackSoundName);
                                seData.targetNo = this.enemyNo;
                                COMMAND.Helper.Add(seData);
                            }

                            //------------------------------------------
                            // ダメージ表示
                            //------------------------------------------
                            if (damageInfo.Num == 0 && PlayerData.IsInvincible)
                            {
                                // 何が有っても負けない
                                COMMAND.DATA data = new COMMAND.DATA(COMMAND.ACTION.ATTACK, "E08", "{\"0\":\"" + this.Name + "\",\"1\":\"" + damageInfo.Num + "\"}", string.Empty);
                                // The E08 message is used only when the damage is zero and the
                                // player is invincible. The payload predicts the player's HP as
                                // hitPoint minus Num because the damage is applied only after the
                                // message is queued.
                                data.dataYml = "{" + "\"playerHitPoint\":" + (PlayerData.hitPoint - damageInfo.Num) + "," + "\"playerMaxHitPoint\":" + this.PlayerData.maxHitPoint + "," + "\"enemyHitPoint\":" + this.hitPoint + "," + "\"damage\":" + damageInfo.Num + "}";
                                // The full DamageInfo rides on the command, so playback gets the
                                // critical and element details along with the number.
                                data.obj = (object)damageInfo;
                                data.targetNo = this.enemyNo;
                                //コマンド情報の修正
                                data.FromToDirection(position, position, direction);
                                COMMAND.Helper.Add(data);
                            }
                            else
                            {
                                // Any other hit, including a zero-damage hit on a player who is
                                // not invincible, uses E01 with the damage number as its second
                                // argument.
                                COMMAND.DATA data = new COMMAND.DATA(COMMAND.ACTION.ATTACK, "E01", "{\"0\":\"" + this.Name + "\",\"1\":\"" + damageInfo.Num + "\"}", string.Empty);
                                // The HP shown after the hit is computed before the damage is
                                // applied, so it can drop below zero when the hit is lethal.
                                data.dataYml = "{" + "\"playerHitPoint\":" + (PlayerData.hitPoint - damageInfo.Num) + "," + "\"playerMaxHitPoint\":" + this.PlayerData.maxHitPoint + "," + "\"enemyHitPoint\":" + this.hitPoint + "," + "\"damage\":" + damageInfo.Num + "}";
                                data.obj = (object)damageInfo;
                                data.targetNo = this.enemyNo;
                                //コマンド情報の修正
                                data.FromToDirection(position, position, direction);
                                COMMAND.Helper.Add(data);
                            }

                            //------------------------------------------
                            // 攻撃処理
                            //------------------------------------------
                            if (Application.loadedLevelName == "03_Game")
                            {
                                // The damage is applied only after its messages are queued. The
                                // PlayerData.IsDead checks below therefore see the HP left by this
                                // hit.
                                PlayerManager.Instance.addDamage(damageInfo, false);
                            
                            }else{
                                // In PvP the damage goes straight onto PlayerData. Num is then
                                // added to this enemy's yoDamageAdd total and to the PvP player
                                // class's hiDamageAdd total.
                                PlayerData.AddDamage(damageInfo); //ここでダメージ算出
                                pvpData.yoDamageAdd(damageInfo.Num);
                                PVPEngine.playerManager.playerClass.pvpData.hiDamageAdd(damageInfo.Num);
                                // This runs after the damage lands, so the player class sees the
                                // hit that was just taken.
                                PVPEngine.playerManager.playerClass.IsBeforeWasAttackedSleepParalysis();
                            }

                            if(Application.loadedLevelName == "03_Game"){
                                //モンスターを味方識別する
                                if (PlayerManager.Instance.playerClass.playerDamagedEnemyNo == 0)
                                {
                                    // The attacker is recorded after the damage is applied, again
                                    // only if no attacker has been recorded yet.
                                    PlayerManager.Instance.playerClass.playerDamagedEnemyNo = this.enemyNo;
                                }
                            
                                //------------------------------------------
                                // フードによる体力バインド
                                //------------------------------------------
                                bool isBind = false;
                                if (!PlayerData.IsDead)
                                {
                                    // The player's fang BIND value is a percentage, and any
                                    // positive value counts as a bind. isBind is set even when the
                                    // enemy resists, so a resisted bind still blocks the enchant
                                    // attack below.
                                    int targetBindPercent = PlayerManager.Instance.GetFangProtectBurstRefrect("BIND");
                                    if (targetBindPercent > 0)
                                    {
                                        isBind = true;
                                        if (!IsProtected("BIND"))
                                        {
                                            // The bind percentage is applied to this enemy only
                                            // when it lacks BIND protection.
                                            UpdateBind(targetBindPercent);
                                        }
                                        else
                                        {
                                            //------------------------------------------
                                            // フードによる体力バインドを受け付けない
                                            //------------------------------------------
                                            //"{0}は拘束に対する耐性を持っている"
                                            COMMAND.DATA data = new COMMAND.DATA("P141", "{\"0\":\"" + this.Name + "\"}");
                                            // The resistance message P141 is placed at the enemy's
                                            // own tile.
                                            data.FromDirection(this.position, direction);
                                            COMMAND.Helper.Add(data);
                                        }
                                    }
                                }

                                // The enchant attack needs all of these: no silence, no bind this
                                // bout, a living player, a positive enchant rate, USE_ENCHANT
                                // present and NotENCHANT absent. Only then is the rate rolled.
                                // Because && stops at the first false test, no random number is
                                // drawn when an earlier condition fails.
                                if (!IsSilence && !IsSilence2 &&
                                    !isBind && !PlayerData.IsDead &&
                                    this.excelEnemyData.enchantAttackStatusRate > 0 &&
                                    IsDriverParam("USE_ENCHANT") && !IsDriverParam("NotENCHANT") &&
                                    RogueDataManager.Random.Probability(this.excelEnemyData.enchantAttackStatusRate))
                                {
                                    bool res = false;
                                    // A trimmed command starting with "{" is a skill definition.
                                    // Its message is formatted with this enemy's name inside a
                                    // queued step, and the enchant counts as done no matter what
                                    // the skill does.
                                    if (this.excelEnemyData.enchantAttackCommand.Trim().StartsWith("{"))
                                    {
                                        //スキルスタイル
                                        COMMAND.Helper.Do(()=>
                                        {
                                            // The format string comes from enchantAttackName with
                                            // {0} as the enemy name. The message is built only
                                            // when the queued step runs, not when it is added.
                                            MonoSingleton<GameManager>.instance.AddMessage(string.Format(this.excelEnemyData.enchantAttackName, this.Name));
                                            return 0.0f;
                                        });
                                        COMMAND.Helper.AddSE(this.excelEnemyData.enchantAttackSoundName);

                                        // The skill runs after the message step and the sound are
                                        // queued, so its own commands follow them.
                                        this.UseSkill(this.excelEnemyData.enchantAttackCommand);
                                        res = true;
                                    }
                                    else
                                    {
                                        //ロジックスタイル
                                        COMMAND.DATA data = new COMMAND.DATA("E40", "{\"0\":\"" + this.Name + "\",\"1\":\"" + this.excelEnemyData.enchantAttackName + "\"}");
                                        // A command without the leading "{" is a logic-style
                                        // enchant. It queues the E40 message and sound, and then
                                        // PlayerManager resolves it. Only a true result from
                                        // EnemyEnchantAttack counts it as done.
                                        data.targetNo = this.enemyNo;
                                        data.FromToDirection(position, position, direction);
                                        COMMAND.Helper.Add(data);
                                        COMMAND.Helper.AddSE(this.excelEnemyData.enchantAttackSoundName);

                                        if (PlayerManager.Instance.EnemyEnchantAttack(this)){

                                            res = true;}
                                    }
                                
                                    //SILENCE2は、３ターンは、e.enchantAttackを無効化。
                                    if (res && IsDriverParam("SILENCE2")){
                                        // After a completed enchant, SILENCE2 entries keyed
                                        // "SILENCE2" or "e" become a NotENCHANT driver parameter
                                        // whose "turn" value is that count. Example: e=3 sets
                                        // NotENCHANT with turn "3".
                                        var param = this.GetDriverParam("SILENCE2");
                                        foreach (var item in param){
                                            if (item.Key == "SILENCE2" || item.Key == "e" ){
                                                int dcount = 0;
                                                if (int.TryParse(item.Value, out dcount)){
                                                    Configure.Condition("Game.System.DriverParam", () =>
                                                    {
                                                        Debug.Log("[DriverParam] SILENCE2 e発動:"+dcount+" enemyNo;"+this.enemyNo);
                                                    });

                                                    var param2 = new Dictionary<string, string>();
                                                    param2.Add("turn", dcount.ToString());
                                                    // Every matching entry that parses calls
                                                    // UpdateDriverParam, so with both keys present the
                                                    // last one enumerated sets the turn count.
                                                    UpdateDriverParam("NotENCHANT", param2);
                                                }
                                            }
                                        }
                                    }
                                }
                                //----------------------------------------
                                // フードによる攻撃カウンター
                                //----------------------------------------
                                if (!PlayerManager.Instance.playerClass.IsDead && !IsDriverParam("NotCOUNTER") && PlayerManager.Instance.CheckFangCounter(this))
                                {
                                    //----------------------------------------
                                    // フードによる攻撃カウンター
                                    //----------------------------------------
                                    if (IsDriverParam("SILENCE2")){
                                        // Only a fang counter, which CheckFangCounter must
                                        // confirm, feeds the SILENCE2 "c" or "SILENCE2" entries
                                        // into a NotCOUNTER driver parameter. CheckFangCounter is
                                        // not called when the player is dead or NotCOUNTER is
                                        // already set.
                                        var param = this.GetDriverParam("SILENCE2");
                                        foreach (var item in param){
                                            if (item.Key == "SILENCE2" || item.Key == "c" ){
                                                int dcount = 0;
                                                if (int.TryParse(item.Value, out dcount)){
                                                    Configure.Condition("Game.System.DriverParam", () =>
                                                    {
                                                        Debug.Log("[DriverParam] SILENCE2 c発動:"+dcount+" enemyNo;"+this.enemyNo);
                                                    });

                                                    var param2 = new Dictionary<string, string>();
                                                    param2.Add("turn", dcount.ToString());
                                                    // The same dictionary shape is used as for
                                                    // NotENCHANT: a single "turn" entry holding the
                                                    // parsed count.
                                                    UpdateDriverParam("NotCOUNTER", param2);
                                                }
                                            }
                                        }
                                    }
                                }
                            }else{
                                //通信用のコネクト
                                if (!IsSilence && !IsSilence2 &&
                                    !PlayerData.IsDead &&
                                    this.excelEnemyData.enchantAttackStatusRate > 0 &&
                                    IsDriverParam("USE_ENCHANT") && !IsDriverParam("NotENCHANT") &&
                                    RogueDataManager.Random.Probability(this.excelEnemyData.enchantAttackStatusRate))
                                {
                                    // The PvP enchant uses the same conditions as the 03_Game
                                    // version, except that there is no bind check.
                                    bool res = false;
                                    if (this.excelEnemyData.enchantAttackCommand.Trim().StartsWith("{"))
                                    {
                                        //スキルスタイル
                                        COMMAND.Helper.Do(()=>
                                        {
                                            MonoSingleton<GameManager>.instance.AddMessage(string.Format(this.excelEnemyData.enchantAttackName, this.Name));
                                            return 0.0f;
                                        });
                                        COMMAND.Helper.AddSE(this.excelEnemyData.enchantAttackSoundName);

                                        // As in 03_Game, the skill-style enchant counts as done as
                                        // soon as UseSkill is called.
                                        this.UseSkill(this.excelEnemyData.enchantAttackCommand);
                                        res = true;
                                    }
                                    else
                                    {
                                        //ロジックスタイル
                                        COMMAND.DATA data = new COMMAND.DATA("E40", "{\"0\":\"" + this.Name + "\",\"1\":\"" + this.excelEnemyData.enchantAttackName + "\"}");
                                        data.targetNo = this.enemyNo;
                                        data.FromToDirection(position, position, direction);
                                        COMMAND.Helper.Add(data);
                                        COMMAND.Helper.AddSE(this.excelEnemyData.enchantAttackSoundName);

                                        // This is the same PlayerManager resolution as in 03_Game,
                                        // and its result decides whether the enchant counts as
                                        // done.
                                        if (PlayerManager.Instance.EnemyEnchantAttack(this)){

                                            res = true;}
                                    }

                                    // Only a completed enchant bumps the special counter and
                                    // applies the SILENCE2 NotENCHANT turns.
                                    if(res)
                                    {
                                        //pvpカウントを加算
                                        pvpData.specialCountUp();
                                        //SILENCE2は、３ターンは、e.enchantAttackを無効化。
                                        if (IsDriverParam("SILENCE2")){
                                            var param = this.GetDriverParam("SILENCE2");
                                            foreach (var item in param){
                                                if (item.Key == "SILENCE2" || item.Key == "e" ){
                                                    int dcount = 0;
                                                    if (int.TryParse(item.Value, out dcount)){
                                                        Configure.Condition("Game.System.DriverParam", () =>
                                                        {
                                                            Debug.Log("[DriverParam] SILENCE2 e発動:"+dcount+" enemyNo;"+this.enemyNo);
                                                        });

                                                        var param2 = new Dictionary<string, string>();
                                                        param2.Add("turn", dcount.ToString());
                                                        UpdateDriverParam("NotENCHANT", param2);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                //PvPの反撃と、Playerのアフター処理
                                if (!PlayerData.IsDead && !IsDriverParam("NotCOUNTER") &&
                                    PVPEngine.playerManager.playerClass.AfterAttacked()
                                    ){
                                    // AfterAttacked is evaluated last, only while the player lives
                                    // and NotCOUNTER is absent. A true result counts as a special
                                    // action and can apply the SILENCE2 NotCOUNTER turns.
                                    pvpData.specialCountUp();
                                    if (IsDriverParam("SILENCE2")){
                                        // Keys "SILENCE2" or "c" are read in the same way as in
                                        // the 03_Game counter branch.
                                        var param = this.GetDriverParam("SILENCE2");
                                        foreach (var item in param){
                                            if (item.Key == "SILENCE2" || item.Key == "c" ){
                                                int dcount = 0;
                                                if (int.TryParse(item.Value, out dcount)){
                                                    Configure.Condition("Game.System.DriverParam", () =>
                                                    {
                                                        Debug.Log("[DriverParam] SILENCE2 c発動:"+dcount+" enemyNo;"+this.enemyNo);
                                                    });

                                                    var param2 = new Dictionary<string, string>();
                                                    param2.Add("turn", dcount.ToString());
                                                    UpdateDriverParam("NotCOUNTER", param2);
                                                }
                                            }
                                        }
                                    }

                                }
                                //プレイヤー死亡ctrl
                                if (PlayerData.IsDead)
                                {
                                    // A lethal hit in PvP raises this enemy's kill count. The
                                    // defeated side is found through the PVP player manager's
                                    // target number.
                                    pvpData.killCountUp();
                                    var killEnemy = PVPEngine.enemyManager.FindEnemy(PVPEngine.playerManager.targetEnemyNo);

                                    // The defeated enemy's own death sound is queued before the
                                    // P04 message.
                                    COMMAND.Helper.AddSE(killEnemy.ExcelData.deadSoundName);

                                    var seData = new COMMAND.DATA(COMMAND.ACTION.NONE, "P04",
                                        "{\"0\":\"" + ExcelDataManager.Instance.GetEnemyName(killEnemy.excelId) + "\"}",
                                        string.Empty );
                                    // The payload names the message and adds a delay so the defeat
                                    // is noticed before the character disappears.
                                    seData.dataYml = "{\"messageId\":\"P04\",\"addTime\":2000}"; // -- 死亡時に、わずかな間を入れる。いきなり消えては、死亡に気づかないため。
                                    // targetNo is set to the defeated side, and the command runs
                                    // from this enemy's tile toward the player's tile, using the
                                    // player's facing.
                                    seData.targetNo = PVPEngine.playerManager.targetEnemyNo;
                                    seData.FromToDirection( position, PlayerData.position, PlayerData.direction);
                                    COMMAND.Helper.Add(seData);

                                    // Once the defeat is announced, the defeated enemy may fire
                                    // its on-death skill.
                                    CheckSkillOnDie(killEnemy);
                                }
                            }
                        }
                    }
                }
            }
            // Every path that finishes the bout loop returns true, including paths where each bout
            // missed or was skipped.
            return true;
        }

        /// <summary>
        /// Acts on the target enemy passed in, not on this instance. The skill needs SKILL_ON_DIE,
        /// no silence of either kind, and a roll against the target's enchant rate. The message is
        /// formatted right away and shown only when the enchant name is not empty, but the enchant
        /// command runs whenever the roll succeeds.
        /// </summary>
        public void CheckSkillOnDie(EnemyClass target)
        {
            if (target.IsDriverParam("SKILL_ON_DIE") && !target.IsSilence && !target.IsSilence2 &&
                RogueDataManager.Random.Probability(target.ExcelData.enchantAttackStatusRate))
            {
                if (target.ExcelData.enchantAttackName != string.Empty)
                {
                    // The message string is built at this point and captured, so the queued step
                    // shows the name as it was at the moment of defeat.
                    string message = string.Format(target.ExcelData.enchantAttackName, target.Name);

                    COMMAND.Helper.Do(() =>
                    {
                        MonoSingleton<GameManager>.instance.AddMessage(message);
                        return 0.0f;
                    });
                }

                // The skill runs even when there is no message, for example with an empty enchant
                // name.
                target.UseSkill(target.ExcelData.enchantAttackCommand);
            }
        }

        /// <summary>
        /// クラス名：EnemyClass
        /// 概　　要：行動判定及び行動タイプの決定
        /// 引　　数：
        /// 備　　考：
        /// </summary>
        public bool IsExecuteMove()
        {
            // An enemy whose turn counter is below 1 does not act this turn. It returns false
            // before any information is gathered, so actionMode keeps its previous value.
            if (this.turnCounter < 1)
            {
                return false;
            }

            // 情報収集
            decision.GatherInformation(this, PlayerData);

            // 現在のプレイヤー発見情報更新
            if (!decision.isTargetViewFlag)
            {
                // If the target is not in view, the enemy stops seeing the player. Being in the
                // same room, or the player being within 2 in front, makes the enemy see the
                // player.
                this.IsViewPlayer = false;
            }
            else if (decision.isSameRoomFlag)
            {
                this.IsViewPlayer = true;
            }
            else if (this.IsViewPlayerFront(2))
            {
                this.IsViewPlayer = true;
            }
            else if (this.IsViewPlayer)
            {
                // An enemy that already saw the player keeps seeing it until the player leaves the
                // visibility area for its current facing. An enemy that did not see the player and
                // meets none of the earlier tests stays unseeing.
                if (!DirectionHelper.CheckVisibilityArea(this.position, direction, PlayerData.position))
                {
                    this.IsViewPlayer = false;
                }
            }

            // アクションモード決定
            actionMode = CalcActionMode();

            // The script hook runs after actionMode has been computed, so it sees the chosen mode
            // and can replace it.
            this.ExecuteScript("OverrideMoveAction", new object[] { this, PlayerData });

            // True means the enemy acts this turn.
            return true;
        }
    }
}
