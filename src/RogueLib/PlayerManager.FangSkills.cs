/*
 * Handles the player's monster-fang ("soul") skills for PlayerManager. It covers arrow shots along
 * the facing line, adjacent-enemy checks, and lookups over the equipped fang slots that read each
 * fang's passive skill. While a fang is bursted, BurstParam and BurstPow are read in place of
 * Param and Pow. Keyword parameters such as APPEND, ATTACK, STATUS, EXPLOSION, BURSTHP and BOW
 * give summed or first-match powers. JSON parameters that begin with "{" and each fang's
 * CustomSouls become Special objects keyed by event name, which run against targets found by their
 * scope. Whenever a skill fires, soulInvoke queues the P77 message and sound through
 * COMMAND.Helper, and status bonuses are rebuilt by resetting playerClass.adjust and adding each
 * STATUS fang's power again.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using static ExcelItems;
using static RogueLib.RogueEngine;
using RogueLib.PLAYER;

using PellevoLib.CS;

using Item = ExcelItems.Item;
using COMMAND = RogueLib.COMMAND.DATA;
using POINT = RogueLib.POINT;
using POINTINT = RogueLib.POINTINT;

namespace RogueLib
{
    public partial class PlayerManager
    {
        //
        // private

        // class 用
        private enum COMMANDLIST
        {
            /// <summary>
            /// Values after NONE are numbered implicitly from 1 in declaration order, matching the
            /// numbers in the trailing comments, so inserting a member shifts every later value.
            /// </summary>
            NONE = 0,
            SWING,       // １：攻撃
            SHOT,        // ２：射撃
            PICKUP,      // ３：拾う
            UNDERFOOT,   // ４：足元を調査
            DROP,        // ５：置く
            THROW,       // ６：投げる
            USE,         // ７：使う
            SKILL,       // ８：能力を使う
            FLOORTHROW,  // ９：踏んで投げる
            FLOORUSE,    // 10：踏んで使う
            PICKUPANDPUTDOWN, // 11：拾って置く
        }

        /// <summary>
        /// Moves one cell at a time in the facing direction until it reaches a NO_SHOT floor bit,
        /// an enemy, or more than MaxShot steps. A hit damages the enemy with the B01 item and is
        /// counted. A miss asks MapManager.throwPlayer where the arrow lands and may drop a B01
        /// item there.
        /// </summary>
        private void shotArrow()
        {
            // Stays false here, so the loop breaks at the first enemy hit; if it were true, one
            // arrow would go on and hit every enemy along the line.
            bool isShotCosume = false;
            // The loop exits once shotCount exceeds 255, that is after 256 steps, if nothing else
            // stops the arrow first.
            int MaxShot = 255;

            int pos_x = playerClass.position.x;
            int pos_y = playerClass.position.y;
            // vec8 rows are indexed by this value; column 0 holds the x step and column 1 the y
            // step.
            int dirIndex = DirectionHelper.ConvDirectionToIndex(playerClass.direction);
            bool isHitOrHalfWase = false;
            int shotCount = 0;
            while (true)
            {
                // The step comes before any check, so the player's own tile is never tested. Map
                // bounds are not checked here; NO_SHOT cells are what end the path.
                pos_x += DirectionHelper.vec8[dirIndex, 0];
                pos_y += DirectionHelper.vec8[dirIndex, 1];

                if ((MapManager.Instance.mapArray[pos_x, pos_y].floorBit & (byte)FloorBit.NO_SHOT) != 0)
                {
                    break;
                }
                if (MapManager.Instance.mapArray[pos_x, pos_y].enemyNo != 0)
                {
                    // Each equipped fang that has a Skill with skillCooldown above zero loses one
                    // cooldown point per hit, unless the player is invisible or invincible. Empty
                    // slots and fangs without a Skill are skipped.
                    if (!playerClass.IsInvisible && !playerClass.IsInvincible)
                    {
                        for (int fangIndex = 0; fangIndex < 3; fangIndex++)
                        {
                            var far_at_index = playerClass.equippedFangs[fangIndex];
                            if (far_at_index == null || far_at_index.fang == null || far_at_index.fang.Skill == null) continue;
                            if (far_at_index.skillCooldown > 0) far_at_index.skillCooldown--;
                        }
                    }
                    int enemyNo = MapManager.Instance.mapArray[pos_x, pos_y].enemyNo;
                    EnemyClass enemyClass = EnemyManager.Instance.enemyClasses[enemyNo];

                    // Marks the shot as a hit, so the landing branch below is skipped and
                    // CountupShotArrow runs instead.
                    isHitOrHalfWase = true;

                    // The arrow item is looked up by code B01, and its id is passed with 1 to
                    // WasAttackedSlingItem. IsLastAttackedPlayer is set before that call.
                    Item arrowItem = ExcelDataManager.Instance.GetItemFromItemCode("B01");
                    enemyClass.IsLastAttackedPlayer = true;
                    enemyClass.WasAttackedSlingItem(arrowItem.id, 1);
                    // KilledEnemy runs only when the attack left the enemy dead.
                    if (enemyClass.IsDead)
                    {
                        KilledEnemy(enemyNo, true, true);
                    }
                    if (!isShotCosume)
                    {
                        break;
                    }
                }
                shotCount++;
                if (shotCount > MaxShot)
                {
                    break;
                }
            }

            // No enemy was hit, so the arrow is handled as a thrown item that may land on the map.
            if (!isHitOrHalfWase)
            {
                pos_x -= DirectionHelper.vec8[dirIndex, 0];
                pos_y -= DirectionHelper.vec8[dirIndex, 1];

                POINTINT itemID, itemType;
                // throwPlayer starts from the player's own position and direction, not from pos_x
                // and pos_y, and reports its landing result through itemID.
                MapManager.Instance.throwPlayer(
                    playerClass.position.x, playerClass.position.y,
                    playerClass.direction, 0,
                    out itemID, out itemType
                );
                // B01 is dropped at itemID's x,y only when Value is 0 and both coordinates are
                // nonzero; a result with x or y equal to 0 drops nothing.
                if (itemID.Value == 0 && itemID.x != 0 && itemID.y != 0)
                {
                    POINT pos = new POINT(itemID.x, itemID.y);
                    RogueEngine.Instance.DropItem("B01", pos, true);
                }
            }
            else
            {
                // CountupShotArrow runs only for shots that hit.
                playerClass.CountupShotArrow();
            }
        }

        // 今向く方向に敵がいるかどうかをチェック
        // 横一列１マスのときDIRECTION．１，３，５，７の値が帰ってくる
        // 横２列でDIRECTION．２，４，６，８の値
        // そうでない場合 0が帰ってくる
        public DIRECTION IsReadyAttackForEnemy(int dx, int dy)
        {
            // Returns the direction toward the neighbour cell (dx, dy) when the player's tile
            // allows a direct attack that way and an enemy stands in that cell; otherwise it
            // returns DIRECTION.NONE.
            MapManager mapManager = MapManager.Instance;

            // A NONE result from CalcAdjoinDirection ends the check before the map is read at the
            // offset.
            DIRECTION pos = DirectionHelper.CalcAdjoinDirection(dx, dy);
            if (pos == DIRECTION.NONE)
            {
                return DIRECTION.NONE;
            }

            // directAttackBit is a per-tile mask tested with the direction's byte value as the
            // bit; a clear bit means no direct attack from this tile in that direction.
            if ((mapManager.mapArray[playerClass.position.x, playerClass.position.y].directAttackBit & (byte)pos) == 0)
            {
                return DIRECTION.NONE;
            }
            // １）攻撃判定
            int enemyNo = mapManager.mapArray[playerClass.position.x + dx, playerClass.position.y + dy].enemyNo;
            // Throughout this file, enemyNo 0 marks a cell with no enemy.
            if (enemyNo == 0)
            {
                return DIRECTION.NONE;
            }

            return pos;
        }


        //
        //  方向ターンでのコマンド処理ここから。俺のコードで、追加を書き足して行け

        // 装着した武器の付帯スキルをチェック
        // 引数は、スキルの名前
        // 戻り値は、スキルの大きさ。整数に対するパーセンテージ
        public int fangAppendCheck(string name, bool is_command = true)
        {
            // Sums Pow (BurstPow when bursted) over every APPEND fang whose Param (BurstParam when
            // bursted) equals name. For example, two matching fangs with Pow 10 and 15 give 25,
            // and no match gives 0.
            var pow = 0;
            foreach (var fang in playerClass.equippedFangs)
            {
                if (fang == null || fang.fang == null || fang.fang.PSkill == null || fang.fang.PSkill.Type != "APPEND") continue;
                var param = fang.fang.PSkill.Param;
                var turn = fang.fang.PSkill.Pow;
                if (fang.bursted)
                {
                    param = fang.fang.PSkill.BurstParam;
                    turn = fang.fang.PSkill.BurstPow;
                }
                string monster_name = fang.fang.Name;
                string skill_name = fang.fang.PSkill.Name;
                // Each matching fang adds its power. With is_command false, the sum is returned
                // without queuing the soul-invoke message and sound.
                if (param == name)
                {
                    // soulInvokeすると、必ずエフェクトが出る。パッシブかどうかで、よぶかどうか決める。
                    // 正直、変えなくてすむならその方がいい・・
                    if (is_command)
                    {
                        soulInvoke(monster_name, skill_name);
                    }

                    pow += turn;
                }
            }
            return pow;
        }

        /// <summary>
        /// One passive Special built from a fang's event JSON, together with the fang and the skill
        /// it came from (PSkill or a CustomSouls entry).
        /// </summary>
        public struct SpecialFangPair
        {
            public MonsterFang Fang;
            public PassiveSkill PSkill;
            public Special Special;
        }

        /// <summary>
        /// Collects Specials for event_type from each equipped fang's PSkill JSON and its
        /// CustomSouls. fang_no -1 means all slots; any other value means only that slot.
        /// CreatePassiveSpecial may give several Specials for one entry, and each becomes its own
        /// pair.
        /// </summary>
        public List<SpecialFangPair> CollectPassiveSkills(string event_type, int fang_no = -1)
        {
            var result = new List<SpecialFangPair>();
            var fi = 0;
            foreach (var fang in playerClass.equippedFangs)
            {
                // A fang without a PSkill is skipped entirely, including its CustomSouls.
                if (fang != null && fang.fang != null && fang.fang.PSkill != null)
                {
                    // fi counts every slot, including empty ones, so fang_no matches the slot
                    // index and not the position among filled slots.
                    if (fang_no == -1 || fi == fang_no)
                    {
                        var param = fang.bursted ? fang.fang.PSkill.BurstParam : fang.fang.PSkill.Param;
                        // Only parameters that start with "{" after trimming are parsed as JSON;
                        // plain keyword parameters such as those read by fangAppendCheck are
                        // ignored here. JToken.Parse throws on malformed JSON.
                        if (param.Trim().StartsWith("{"))
                        {
                            var jdata = JToken.Parse(param);
                            if (jdata[event_type] != null)
                            {
                                var specials = SpecialUtil.CreatePassiveSpecial(jdata[event_type], playerClass);
                                foreach (var special in specials)
                                {
                                    result.Add(new SpecialFangPair { Fang = fang.fang, PSkill = fang.fang.PSkill, Special = special });
                                }
                            }
                        }
                        // CustomSouls are read even when PSkill's own parameter is not JSON;
                        // ParamWithBurst is given the burst state to choose the parameter.
                        foreach (var skill in fang.fang.CustomSouls)
                        {
                            var param2 = skill.ParamWithBurst(fang.bursted);
                            if (param2[event_type] != null)
                            {
                                var specials = SpecialUtil.CreatePassiveSpecial(param2[event_type], playerClass);
                                foreach (var special in specials)
                                {
                                    result.Add(new SpecialFangPair { Fang = fang.fang, PSkill = skill, Special = special });
                                }
                            }
                        }
                    }
                }
                fi++;
            }
            return result;
        }

        /// <summary>
        /// Calls OnEvent(arg) on every collected Special and keeps the largest non-null result,
        /// starting from 0. For example, results 0.2, null and 0.5 give 0.5; negative results or no
        /// skills give 0.
        /// </summary>
        public float CollectPassiveSkillMax(string eventName, JToken arg = null)
        {
            var max = 0f;
            foreach (var skill in CollectPassiveSkills(eventName))
            {
                var r = skill.Special.OnEvent(arg);
                if (r != null)
                {
                    max = Math.Max(max, (float)r);
                }
            }
            return max;
        }

        /// <summary>
        /// Index is the equipped slot. Param is the event's JSON sub-object, later read for keys
        /// such as only_dead and target_only. Special is the runnable skill built from Param.
        /// </summary>
        public struct CollectSkillsResult
        {
            public int Index;
            public MonsterFang Fang;
            public Special Special;
            public Newtonsoft.Json.Linq.JToken Param;
            public PassiveSkill PassiveSkill;
        }

        /// <summary>
        /// Walks the slots the same way as CollectPassiveSkills, but each event entry becomes one
        /// Special from CreateSpecialFromSkillJson, aimed at enemies with the fang as source, and
        /// the slot index and raw parameter are kept. The whole list is built before it is
        /// returned.
        /// </summary>
        public IEnumerable<CollectSkillsResult> CollectSkills(string event_type, int fang_no = -1)
        {
            var result = new List<CollectSkillsResult>();
            var fi = 0;
            foreach (var fang in playerClass.equippedFangs)
            {
                if (fang != null && fang.fang != null && fang.fang.PSkill != null)
                {
                    if (fang_no == -1 || fi == fang_no)
                    {
                        var param = fang.bursted ? fang.fang.PSkill.BurstParam : fang.fang.PSkill.Param;
                        if (param.Trim().StartsWith("{")) // JSON
                        {
                            var jdata = JToken.Parse(param);
                            if (jdata[event_type] != null)
                            {
                                var special = SpecialUtil.CreateSpecialFromSkillJson(jdata[event_type], MapManager.Instance, SpecialScope.TargetType.ENEMY, fang.fang);
                                result.Add(new CollectSkillsResult
                                {
                                    Index = fi,
                                    Fang = fang.fang,
                                    Special = special,
                                    Param = jdata[event_type],
                                    PassiveSkill = fang.fang.PSkill,
                                });
                            }
                        }
                        foreach (var skill in fang.fang.CustomSouls)
                        {
                            var jdata = skill.ParamWithBurst(fang.bursted);
                            if (jdata[event_type] != null)
                            {
                                var special = SpecialUtil.CreateSpecialFromSkillJson(jdata[event_type], MapManager.Instance, SpecialScope.TargetType.ENEMY, fang.fang);
                                result.Add(new CollectSkillsResult
                                {
                                    Index = fi,
                                    Fang = fang.fang,
                                    Special = special,
                                    Param = jdata[event_type],
                                    PassiveSkill = skill,
                                });
                            }
                        }
                    }
                }
                fi++;
            }
            return result;
        }

        /// <summary>
        /// 指定イベントのパッシブスキルを発動する。
        /// </summary>
        public bool CollectInvokePskills(string eventName, int fangNo = -1, Predicate<CollectSkillsResult> filter = null, EnemyClass target = null, Action<CollectSkillsResult> beforeAction = null)
        {
            // Fires every collected skill for eventName that passes its checks and its chance
            // roll, and returns true if at least one fired. Order per skill: filter predicate,
            // only_samurai, target checks, chance roll, turn toward the target, find targets,
            // effect, Execute.
            var inv = false;
            foreach (var skill in CollectSkills(eventName, fangNo))
            {
                if (filter != null && !filter(skill)) continue;
                // only_samurai defaults to false, so skills without the key are not limited.
                if (skill.Param.GetOrDefault("only_samurai", false) && !isSamurai()) continue;
                // Target checks run only when a target is given; without one, every skill goes
                // straight to the chance roll.
                if (target != null)
                {
                    // 汎用 targetフィルタ

                    // only_dead は発動条件が死亡したとき
                    // for_dead は発動条件が死亡していないとき
                    // 両方ふくまれていない場合は通常は死亡していない時
                    // on_killの場合には、死んでいることが前提なので、何もチェックしない
                    if (eventName != "on_kill")
                    {
                        // With neither key, a dead target is skipped. only_dead requires a dead
                        // target that lacks the ROCK driver param. for_dead accepts the target
                        // dead or alive. on_kill skips all of this; for example, an only_dead
                        // skill on a living target is skipped.
                        var only_dead = skill.Param.GetOrDefault("only_dead", false);
                        var for_dead = skill.Param.GetOrDefault("for_dead", false);
                        if (only_dead)
                        {
                            if (!target.IsDead) continue;
                            if (target.IsDriverParam("ROCK")) continue; // メモ：潰された埴輪は死なないので
                        }
                        else if (!for_dead && target.IsDead)
                        {
                            continue;
                        }
                    }
                    // target_without skips the skill if the target has any listed attribute;
                    // target_only skips it unless the target has at least one of them.
                    if (skill.Param["target_without"] != null)
                    {
                        var attrs = skill.Param["target_without"].ToJArray();
                        if (attrs.Any(v => target.HasAttribute((string)v))) continue;
                    }
                    if (skill.Param["target_only"] != null)
                    {
                        var attrs = skill.Param["target_only"].ToJArray();
                        if (!attrs.Any(v => target.HasAttribute((string)v))) continue;
                    }
                }
                // Special.Prob is passed to Probability as it stands, and the
                // Game.DebugAlwaysInvokeSoul setting makes every skill fire.
                if (RogueDataManager.Random.Probability(skill.Special.Prob) || Configure.GetBool("Game.DebugAlwaysInvokeSoul", false))
                {
                    if (target != null)
                    {
                        // ターゲットの方向に向く
                        playerClass.direction = DirectionHelper.CalcHeadToward(playerClass.position, target.position);
                    }
                    // Targets are fixed here, within range 255, before beforeAction or the effect
                    // runs.
                    var targets = skill.Special.Scope.FindTargets(playerClass.position, playerClass.direction, 255);
                    // A beforeAction replaces the built-in effect completely, including the
                    // soul-invoke message. no_effect drops the built-in effect without putting
                    // anything in its place.
                    if (beforeAction != null)
                    {
                        beforeAction(skill);
                    }
                    else if (!skill.Param.GetOrDefault("no_effect", false))
                    {
                        soulInvoke(skill.Fang.Name, skill.PassiveSkill.Name);
                        DIRECTION targetDir = DIRECTION.NONE;
                        if (target != null)
                        {
                            // Kept in a local so the lambda given to Helper.Do reads this value
                            // rather than whatever playerClass.direction holds when the lambda
                            // runs; fangIndex is kept the same way.
                            targetDir = DirectionHelper.CalcHeadToward(playerClass.position, target.position);
                        }
                        var fangIndex = skill.Index;
                        RogueLib.COMMAND.Helper.Do(() =>
                        {
                            if (target != null)
                            {
                                // ターゲットの方向に向く
                                playerClass.direction = targetDir;
                                MonoSingleton<PlayerDispManager>.instance.SetDirection(targetDir);
                                MonoSingleton<PlayerDispManager>.instance.SetSlash();
                            }
                            GameManager.instance._playerManager.SetFangAttack(fangIndex);
                            return 0f;
                        });
                    }
                    // Execute runs for every fired skill, whichever effect branch was taken.
                    skill.Special.Execute(playerClass.position, targets, playerClass.direction);
                    inv = true;
                }
            }
            return inv;
        }

        // 武器スキル　ＳＵＲＰＲＩＳＥ　敵が眠っている時、バインド済みの時に、
        // 攻撃力が上がる
        public int FangDirectAttackCorrection(int damage, EnemyClass enemyObject, bool sleeped)
        {
            // Adds a bonus for each ATTACK fang whose parameter is SURPRISE when sleeped is set or
            // the enemy is bound, asleep or deeply asleep. Each bonus is CalcPercent of the
            // unchanged input, so several fangs add their percentages instead of compounding.
            int original = damage;	// パーセンテージをかけられた時、センを切るために
            foreach (var fang in playerClass.equippedFangs)
            {
                // Only PSkill.Type ATTACK counts, and Param/BurstParam and Pow/BurstPow switch
                // together when bursted.
                if (fang == null || fang.fang == null || fang.fang.PSkill == null || fang.fang.PSkill.Type != "ATTACK") continue;
                var param = fang.fang.PSkill.Param;
                var pow = fang.fang.PSkill.Pow;
                if (fang.bursted)
                {
                    param = fang.fang.PSkill.BurstParam;
                    pow = fang.fang.PSkill.BurstPow;
                }
                if (param == "SURPRISE")
                {
                    string monster_name = fang.fang.Name;
                    string skill_name = fang.fang.PSkill.Name;
                    if (sleeped || enemyObject.IsBind || enemyObject.IsSleep || enemyObject.IsDeepSleep)
                    {
                        soulInvoke(monster_name, skill_name);
                        damage += Calculation.CalcPercent(original, pow);
                    }
                }
            }
            return damage;
        }

        // 武器スキル　ＳＮＩＰＥＲ　敵が眠っている時、バインド済みの時に、
        // 攻撃力が上がる
        public int FangSlingAttackCorrection(int damage, EnemyClass enemyObject, bool sleeped)
        {
            // Same rule as FangDirectAttackCorrection, with SNIPER in place of SURPRISE, applied
            // to sling attacks.
            int original = damage;	// パーセンテージをかけられた時、センを切るために

            foreach (var fang in playerClass.equippedFangs)
            {
                if (fang == null || fang.fang == null || fang.fang.PSkill == null || fang.fang.PSkill.Type != "ATTACK") continue;
                var param = fang.fang.PSkill.Param;
                var pow = fang.fang.PSkill.Pow;
                if (fang.bursted)
                {
                    param = fang.fang.PSkill.BurstParam;
                    pow = fang.fang.PSkill.BurstPow;
                }
                if (param == "SNIPER")
                {
                    string monster_name = fang.fang.Name;
                    string skill_name = fang.fang.PSkill.Name;
                    if (sleeped || enemyObject.IsBind || enemyObject.IsSleep || enemyObject.IsDeepSleep)
                    {
                        soulInvoke(monster_name, skill_name);
                        damage += Calculation.CalcPercent(original, pow);
                    }
                }
            }
            return damage;
        }

        // 武器スキルの弓道
        public void fangBowPlus()
        {
            // For every fang whose parameter contains BOW, adds the number after the first ':' to
            // the player's arrows, capped at 99, and reports the actual gain. For example, 95
            // arrows with BOW:10 gives 99 and a P119 message of 4.
            foreach (var fang in playerClass.equippedFangs)
            {
                if (fang == null || fang.fang == null || fang.fang.PSkill == null) continue;
                var param = fang.fang.PSkill.Param;
                if (fang.bursted)
                {
                    param = fang.fang.PSkill.BurstParam;
                }
                string monster_name = fang.fang.Name;
                string skill_name = fang.fang.PSkill.Name;
                if (param.Contains("BOW"))
                {
                    int count = playerClass.arrow;
                    // Without ':' nothing is added. The second piece must be an integer or
                    // int.Parse throws, and any third piece is ignored.
                    if (param.Contains(":"))
                    {
                        string[] splitBufSkill = param.Split(new char[] { ':' });
                        playerClass.arrow += int.Parse(splitBufSkill[1]);
                        if (playerClass.arrow > 99)
                        {
                            playerClass.arrow = 99;
                        }
                    }
                    // The soul effect and message appear only for a real gain, so a player already
                    // at 99 arrows sees nothing.
                    if (playerClass.arrow - count > 0)
                    {
                        soulInvoke(monster_name, skill_name);
                        // P119 carries the gain as field 0 of a JSON string built by hand.
                        COMMAND.Helper.Add("P119", "{\"0\":\"" + (playerClass.arrow - count).ToString() + "\"}");
                    }
                }
            }

        }

        // 戦士用 武器スキルBURST用
        // BURSTHPはHP回復
        // プレイヤータンに使うこと
        // この═ command判定のあとに置かないと、いかんのですよ
        private void checkBurstRecovery()
        {
            // First fires the on_burst JSON skills. It then scans the fangs into a table of burst
            // effects and applies the table in slot order: HP recovery, clearing weakness, and
            // self-buffs issued as skill JSON through UseSkill.
            var skillSoulInvokeTableList = new List<SkillSoulInvokeTableData>();

            CollectInvokePskills("on_burst");

            string[] splitBufSkill;
            int fangIndex = -1;	// pskill用
            foreach (var fang in playerClass.equippedFangs)
            {
                fangIndex++;
                if (fang == null || fang.fang == null || fang.fang.PSkill == null) continue;
                // This exact check reads Param even when the fang is bursted; burst state then
                // picks Pow or BurstPow.
                if (fang.fang.PSkill.Param == "BURSTHP")
                {
                    var dat = new SkillSoulInvokeTableData("BURSTHP", fang.fang.Name, fang.fang.PSkill.Name);
                    if (fang.bursted) dat.value = fang.fang.PSkill.BurstPow;
                    else dat.value = fang.fang.PSkill.Pow;
                    skillSoulInvokeTableList.Add(dat);
                }
                else if (fang.fang.PSkill.Type == "PROTECT" && (fang.fang.PSkill.Param == "ACID" || fang.fang.PSkill.Param == "WEAKENDED"))
                {
                    var dat = new SkillSoulInvokeTableData("PROTECTACID", fang.fang.Name, fang.fang.PSkill.Name);
                    skillSoulInvokeTableList.Add(dat);
                }
                else
                {
                    // Colon form NAME:BUFF:TURNS. For example, BURSTHP:POWERUP:5 heals by Pow or
                    // BurstPow and adds a POWERUP entry with value 5. For the three buff names,
                    // the third piece must exist and parse as an integer, or the index or
                    // int.Parse throws.
                    if (fang.bursted)
                    {
                        splitBufSkill = fang.fang.PSkill.BurstParam.Split(new char[] { ':' });
                    }
                    else
                    {
                        splitBufSkill = fang.fang.PSkill.Param.Split(new char[] { ':' });
                    }
                    if (splitBufSkill.Count() > 1 && splitBufSkill[0] == "BURSTHP")
                    {
                        var dat = new SkillSoulInvokeTableData("BURSTHP", fang.fang.Name, fang.fang.PSkill.Name);
                        if (fang.bursted) dat.value = fang.fang.PSkill.BurstPow;
                        else dat.value = fang.fang.PSkill.Pow;
                        skillSoulInvokeTableList.Add(dat);

                        // A second piece other than POWERUP, PROTECT or INVISIBLE still gives the
                        // heal, but no buff.
                        string burstName = splitBufSkill[1].Trim();	// ２番目がバーストスキルの名前
                        if (burstName == "POWERUP")
                        {
                            dat = new SkillSoulInvokeTableData("POWERUP", fang.fang.Name, fang.fang.PSkill.Name);
                            dat.value = int.Parse(splitBufSkill[2]);
                            skillSoulInvokeTableList.Add(dat);
                        }
                        else if (burstName == "PROTECT")
                        {
                            dat = new SkillSoulInvokeTableData("PROTECT", fang.fang.Name, fang.fang.PSkill.Name);
                            dat.value = int.Parse(splitBufSkill[2]);
                            skillSoulInvokeTableList.Add(dat);
                        }
                        else if (burstName == "INVISIBLE")
                        {
                            dat = new SkillSoulInvokeTableData("INVISIBLE", fang.fang.Name, fang.fang.PSkill.Name);
                            dat.value = int.Parse(splitBufSkill[2]);
                            skillSoulInvokeTableList.Add(dat);
                        }
                    }
                }
            }

            // Entries are applied in the order collected, so a fang's heal comes before its buff.
            for (int i = 0; i < skillSoulInvokeTableList.Count; i++)
            {
                if (skillSoulInvokeTableList[i].name == "BURSTHP")
                {
                    // A value of zero or less skips the heal and its soul effect.
                    if (skillSoulInvokeTableList[i].value > 0)
                    {
                        soulInvoke(skillSoulInvokeTableList[i].monster_name, skillSoulInvokeTableList[i].skill_name);
                        int calcHP = playerClass.hitPoint;
                        playerClass.AddHitPoint(skillSoulInvokeTableList[i].value);
                        // HP is compared before and after AddHitPoint, and the P63 message reports
                        // the actual increase, so no message is sent when nothing was gained.
                        if (playerClass.hitPoint > calcHP)	// 最大値が出ているかどうか
                        {
                            int healPoint = playerClass.hitPoint - calcHP;
                            var data = new RogueLib.COMMAND.DATA("P63", "{\"0\":\"" + playerClass.name + "\",\"1\":\"" + healPoint + "\"}");
                            data.FromDirection(playerClass.position, playerClass.direction);
                            COMMAND.Helper.Add(data);
                        }
                    }
                }
                else if (skillSoulInvokeTableList[i].name == "PROTECTACID" || skillSoulInvokeTableList[i].name == "PROTECT_WEAKENDED")
                {
                    // The soul effect and P106 message appear only when the player was actually
                    // weakened.
                    if (playerClass.IsWeakened)
                    {
                        soulInvoke(skillSoulInvokeTableList[i].monster_name, skillSoulInvokeTableList[i].skill_name);
                        playerClass.ClearWeakened();
                        var data = new RogueLib.COMMAND.DATA("P106", "{\"0\":\"" + playerClass.name + "\"}");
                        data.FromDirection(playerClass.position, playerClass.direction);
                        COMMAND.Helper.Add(data);
                    }
                }
                else if (skillSoulInvokeTableList[i].name == "POWERUP")
                {
                    // POWERUP is not applied again while a power-up is active; PROTECT and
                    // INVISIBLE are issued every time.
                    if (!playerClass.IsPowerUp)
                    {
                        // The buff is built as a self-scope skill JSON, with value as the turn
                        // count, and run through UseSkill without effect.
                        UseSkill("{\"scope\":\"self\", \"special\":{\"type\":\"powerup\", \"turn\":" + skillSoulInvokeTableList[i].value + "}}");
                    }
                }
                else if (skillSoulInvokeTableList[i].name == "PROTECT")
                {
                    UseSkill("{\"scope\":\"self\", \"special\":{\"type\":\"protect\", \"turn\":" + skillSoulInvokeTableList[i].value + "}}");
                }
                else if (skillSoulInvokeTableList[i].name == "INVISIBLE")
                {
                    UseSkill("{\"scope\":\"self\", \"special\":{\"type\":\"invisible\", \"turn\":" + skillSoulInvokeTableList[i].value + "}}");
                }
            }

        }

        // この部分はステータスっと言うより、ステータスウインドウに移動すべき。(本家と違う！)
        // 一応ここで計算しているつもりです(ステータスウインドウに移動しました)。最終結果はステータスウインドウが出すね。
        // 装備中のスキルによるステータスの変更
        // スキルなのにいいのか・・！
        private class SkillSoulInvokeTableData
        {
            /// <summary>
            /// Entry produced while scanning fangs. name selects the effect, monster_name and
            /// skill_name feed the soul-invoke message, and value holds a power or turn count (0 by
            /// default).
            /// </summary>
            public SkillSoulInvokeTableData() : this(string.Empty, string.Empty, string.Empty) { }
            public SkillSoulInvokeTableData(string name, string monsterName, string skillName)
            {
                this.name = name;
                monster_name = monsterName;
                skill_name = skillName;
            }
            public string name;
            public string monster_name;
            public string skill_name;
            public int value;
        }

        /// <summary>
        /// Resets playerClass.adjust, copies the three UserData.EquipFangs into the equipped slots,
        /// then adds each STATUS fang's bonus again. Bonuses are added with +=, so the reset must
        /// come first or repeated calls would stack. Returns the entries that changed a stat.
        /// </summary>
        private List<SkillSoulInvokeTableData> calcStatusByFangSkill(bool isReset)
        {
            var skillSoulInvokeTableList = new List<SkillSoulInvokeTableData>();

            // リセット
            playerClass.adjust.Reset(isReset);

            for (int i = 0; i < 3; i++)
            {
                // Each equippedFangs slot object must already exist; only its fang reference is
                // replaced, so the slot's own state, such as bursted, is kept.
                playerClass.equippedFangs[i].fang = Singleton<UserData>.Instance.EquipFangs[i];
                // STATEとかに入ってるウェポンデータ参照するやつらを変更すると・・ウインドウ見ないと!
            }
            // 武器のスキルを、ひとつずつ見る

            for (int i = 0; i < 3; i++)
            {
                addStatusByFangSkill(i, ref skillSoulInvokeTableList);
            }

            return skillSoulInvokeTableList;
        }

        /// <summary>
        /// Adds one slot's STATUS power to the matching adjust field and records the entry. Other
        /// skill types and unknown parameter names change nothing and add no entry. For example,
        /// ATTACK with Pow 10 raises adjust.attack by 10.
        /// </summary>
        private void addStatusByFangSkill(int fang_no, ref List<SkillSoulInvokeTableData> skillSoulInvokeTableList)
        {
            RogueLib.PLAYER.FANG fang = playerClass.equippedFangs[fang_no];

            // 武器と付帯スキルと、スキル自体のタイプが存在することが前提
            if (fang != null && fang.fang != null && fang.fang.PSkill != null && fang.fang.PSkill.Type == "STATUS")
            {
                var param = fang.fang.PSkill.Param;
                var pow = fang.fang.PSkill.Pow;
                if (fang.bursted)
                {
                    param = fang.fang.PSkill.BurstParam;
                    pow = fang.fang.PSkill.BurstPow;
                }

                // The entry's name is the parameter in effect, which is BurstParam when bursted.
                var socket = new SkillSoulInvokeTableData
                {
                    name = param,
                    monster_name = fang.fang.Name,
                    skill_name = fang.fang.PSkill.Name
                };

                switch (param)
                {
                    case "HP":
                        playerClass.adjust.cureRate += pow;
                        skillSoulInvokeTableList.Add(socket);
                        break;
                    case "TURN":
                        playerClass.adjust.satiety += pow;
                        skillSoulInvokeTableList.Add(socket);
                        break;
                    case "ATTACK":
                        playerClass.adjust.attack += pow;
                        skillSoulInvokeTableList.Add(socket);
                        break;
                    case "DEFENSE":
                        playerClass.adjust.defense += pow;
                        skillSoulInvokeTableList.Add(socket);
                        break;
                    case "CRITICAL":
                        playerClass.adjust.critical += pow;
                        skillSoulInvokeTableList.Add(socket);
                        break;
                    case "UPGOLD":
                        playerClass.adjust.getGold += pow;
                        skillSoulInvokeTableList.Add(socket);
                        break;
                    case "SNEAK":
                        playerClass.adjust.sneak += pow;
                        skillSoulInvokeTableList.Add(socket);
                        break;
                    case "MISSUP":
                        playerClass.adjust.miss += pow;
                        skillSoulInvokeTableList.Add(socket);
                        break;
                }
            }
        }

        // 069
        // 「ちゃんと専用のカスタム防具がつける時は、この関数が末尾になりましたので、気をつけて下さい」
        // 消滅の防具を身につけている場合に階段移動時、ダンジョン生成時に存在する敵(ボス、固定モンナシ)以外を消滅させる(パーセンテージは防具で決める)
        public int fangSkillExplosionRegist()
        {
            // Checks slots 0 to 2 in order and returns the power of the first EXPLOSION fang whose
            // Probability(pow) roll succeeds, after its soul effect. Once one succeeds, later
            // fangs are not rolled, and 0 means none fired. The same power serves as both the
            // chance and the result.
            for (int i = 0; i < 3; i++)
            {
                RogueLib.PLAYER.FANG fang = playerClass.equippedFangs[i];
                if (fang != null && fang.fang != null && fang.fang.PSkill != null)
                {
                    string param = fang.fang.PSkill.Param;
                    int pow = fang.fang.PSkill.Pow;
                    if (fang.bursted)
                    {
                        param = fang.fang.PSkill.BurstParam;
                        pow = fang.fang.PSkill.BurstPow;
                    }
                    string monster_name = fang.fang.Name;
                    string skill_name = fang.fang.PSkill.Name;
                    if (param == "EXPLOSION" && RogueDataManager.Random.Probability(pow))
                    {
                        soulInvoke(monster_name, skill_name);
                        return pow;
                    }
                }
            }
            return 0;
        }

        // 068
        // 「ちゃんと専用のカスタム防具がつける時は、この関数が末尾になりましたので、気をつけて下さい」
        // 「洞窟ジェットの攻撃が当たった際のダメージ調整の為、返り値がダメージ計算に入りました。」
        // 剛力の防具を身につけている場合にダメージ量が上がる (パーセンテージは防具で決める) 
        public int FangPowerCheck(string name)
        {
            // Returns the power of the first fang, in slot order, whose parameter in effect equals
            // name, whatever its skill type and with no chance roll. The soul effect is queued on
            // every call that finds a match, and 0 means no match.
            foreach (var fang in playerClass.equippedFangs)
            {
                if (fang == null || fang.fang == null || fang.fang.PSkill == null) continue;
                var param = fang.fang.PSkill.Param;
                var pow = fang.fang.PSkill.Pow;
                if (fang.bursted)
                {
                    param = fang.fang.PSkill.BurstParam;
                    pow = fang.fang.PSkill.BurstPow;
                }
                string monster_name = fang.fang.Name;
                string skill_name = fang.fang.PSkill.Name;
                if (param == name)
                {
                    soulInvoke(monster_name, skill_name);
                    return pow;
                }
            }
            return 0;
        }

        // 魂憑き発動
        //
        private void soulInvoke(string monster_name, string skill_name, PassiveSkill skill = null)
        {
            // Queues the monsterSkillAttack sound and a P77 message with the monster and skill
            // names as fields 0 and 1; a MAP-type skill marks the message with eventNo 1.
            RogueLib.COMMAND.Helper.AddSE("monsterSkillAttack");
            var data = new RogueLib.COMMAND.DATA("P77", "{\"0\":\"" + monster_name + "\",\"1\":\"" + skill_name + "\"}");
            if (skill != null && skill.Type == "MAP")
            {
                data.eventNo = 1;
            }
            COMMAND.Helper.Add(data);
        }

        /// <summary>
        /// Public entry point to soulInvoke for callers outside this class.
        /// </summary>
        public void SoulInvoke(string monster_name, string skill_name, PassiveSkill skill = null)
        {
            soulInvoke(monster_name, skill_name, skill);
        }

        // プレイヤーの前に敵がいるかどうか
        public bool IsEnemyAttackPosition()
        {
            // The cell ahead comes from adding the player's direction to the position; no bounds
            // check is made before mapArray is read.
            POINT enemyPosition = playerClass.position + playerClass.direction;
            if (MapManager.Instance.mapArray[enemyPosition.x, enemyPosition.y].enemyNo != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>スキルを使う</summary>
        /// <param name="param">スキルのパラメーター</param>
        /// <param name="withEffect">アクションの前にSEや魂憑き演出を行うかどうか。
        /// CollectInvokePskillsであらかじめ条件判定して発動させるときは必要。</param>
        /// <param name="fangNo">withEffect指定時の戦士の魂憑きの武器番号(-1でプレイヤー)</param>
        public void UseSkill(string param, bool withEffect = false, int fangNo = -1)
        {
            // Parses the text as a JSON object and passes it on; malformed text makes JsonConvert
            // throw.
            var jdata = JsonConvert.DeserializeObject<JObject>(param);
            UseSkill(jdata, withEffect, fangNo);
        }

        public void UseSkill(Newtonsoft.Json.Linq.JObject param, bool withEffect = false, int fangNo = -1)
        {
            // The Special is built with no source fang, unlike the fang skills built in
            // CollectSkills.
            var special = SpecialUtil.CreateSpecialFromSkillJson(param, MapManager.Instance, SpecialScope.TargetType.ENEMY, null);
            UseSkill(special, withEffect, fangNo);
        }

        /// <summary>
        /// Plays the zone_soul sound and the square skill animation on the player, and returns 0f
        /// in the same shape as the Helper.Do lambdas in this file.
        /// </summary>
        private static float playZoneSoulEffect()
        {
            SoundManager.PlaySE("zone_soul");
            MonoSingleton<PlayerDispManager>.instance.SkillSquarePlayer();
            return 0f;
        }

        public void UseSkill(Special special, bool withEffect = false, int fangNo = -1)
        {
            // Targets are found within range 255 from the player's current position and facing,
            // before any effect is queued.
            var targets = special.Scope.FindTargets(playerClass.position, playerClass.direction, 255);
            // withEffect only queues SetFangAttack(fangNo); no soul-invoke message is sent here.
            if (withEffect)
            {
                RogueLib.COMMAND.Helper.Do(() =>
                {
                    GameManager.instance._playerManager.SetFangAttack(fangNo);
                    return 0f;
                });
            }
            special.Execute(playerClass.position, targets, playerClass.direction);
        }
    }
}
