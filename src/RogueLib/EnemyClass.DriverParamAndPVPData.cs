/*
 * Adds enemy AI helpers to EnemyClass: map scans for the nearest unclaimed gold tile in the
 * enemy's room, a straight-line sight check toward the player, and door-tile checks for facing
 * into or out of a room. It also holds PVP skill readiness checks, the character-base overrides,
 * and a string-keyed driver-param store. Driver params live in cachedDriverParamDict, mirrored by
 * the keysCache array. Every add or remove rebuilds keysCache, and the lookup methods search only
 * keysCache, so changes must go through AddDriverParam or RemoveDriverParam. The TYPE param names
 * the script prefix that ExecuteScript builds into "TYPE.funcName". The nested PVPData keeps
 * per-enemy battle tallies, and each tally also feeds configured amounts into skill charge.
 */
using static ExcelEnemys;
using Newtonsoft.Json.Linq;
using RogueLib;
using RogueLib.Algorithm.AStar;
using RoguePVP;
using System;
using System.Collections.Generic;
using System.Text;
using PellevoLib.CS;
using UnityEngine;

namespace RogueLib
{
    /// <summary>
    /// エネミークラス
    /// </summary>
    public partial class EnemyClass : ENEMY.DATA
    {
        /* ==============================================================================
         * ＬＵＡ用の情報表示
         * ============================================================================== */

        /// <summary>
        /// 同じ部屋で最も近い荷物のある床を探し、そこまでのルートを保存する
        /// </summary>
        /// <returns></returns>
        private POINT FindTargetNearFloorGoldPoint()
        {
            // The map array is indexed [x, y] throughout this file, matching position.x and
            // position.y.
            MAP.FLOOR[,] mapInfo = MapManager.Instance.mapArray;
            Dictionary<int, MAP.ITEM.DATA> itemDict = MapManager.Instance.itemDict;
            // This is the item definition for gold; a tile is a candidate only when its item's
            // excelId equals this id.
            ExcelItems.Item itemExcelData = ExcelDataManager.Instance.GetItemDataforGold();
            bool isExitGroundEnemy = false;

            // An enemy standing on a room tile (roomNo != 0) that has the NotEXIT param skips door
            // tiles as targets, so it never chooses to walk onto an exit.
            if (mapInfo[position.x, position.y].roomNo != 0 && this.IsDriverParam("NotEXIT"))
            {
                isExitGroundEnemy = true;
            }

            int itemNo;
            List<POINT> checkList = new List<POINT>(255);
            // The scan covers only x 2..40 and y 4..64 inclusive, so gold outside that box is
            // never a candidate. Order is row by row, y outer and x inner.
            for (int y = 4; y <= 64; y++)
            {
                for (int x = 2; x <= 40; x++)
                {
                    itemNo = mapInfo[x, y].itemNo;
                    // itemNo 0 means the tile has no item. Any nonzero itemNo must be a key in
                    // itemDict, or the dictionary lookup below throws.
                    if (itemNo != 0)
                    {
                        // inRoomNo does not depend on x or y. An enemy outside any room (inRoomNo
                        // 0) therefore collects no candidates, and the method returns the default
                        // POINT.
                        if (itemDict[itemNo].excelId == itemExcelData.id   // 荷物データ
                            && mapInfo[x, y].enemyNo == 0   // 他の人が持ってない
                            && this.inRoomNo != 0   // 自分が部屋の中にいる
                            && mapInfo[x, y].roomNo == this.inRoomNo)   // 同じ部屋
                        {
                            if (isExitGroundEnemy
                                && mapInfo[x, y].isDoorBit != 0)   // IsDriverParam("NotEXIT")：出入口は除く
                            {
                                continue;
                            }

                            checkList.Add(new POINT(x, y));   // 候補のポイント
                        }
                    }
                }
            }

            // Each candidate gets a path from the current position. Of the paths whose second node
            // (index 1, the next step) has no enemy on it, the one with the fewest nodes is kept.
            // Example: paths of 5 and 3 nodes keep the 3-node one unless its index-1 tile is
            // occupied. Because the test is strictly less-than, ties keep the earlier candidate in
            // scan order.
            List<PathFinderNode> targetFounded = null;
            for (int i = 0; i < checkList.Count; i++)
            {
                List<PathFinderNode> tmp_path;
                // The scene decides which manager builds paths: the scene "03_Game" uses
                // EnemyManager.Instance, and any other scene uses PVPEngine.enemyManager.
                if (UnityEngine.Application.loadedLevelName == "03_Game")
                {
                    tmp_path = EnemyManager.Instance.GeneratePath(walkflyType, position, checkList[i], true);
                }
                else
                {
                    tmp_path = PVPEngine.enemyManager.GeneratePath(walkflyType, position, checkList[i], true);
                }
                // Count >= 2 guarantees index 1 exists; a one-node path would give no next step to
                // check.
                if (tmp_path != null 
                    && tmp_path.Count >= 2
                    && mapInfo[tmp_path[1].X, tmp_path[1].Y].enemyNo == 0)  // 次のマスに他の人がいない
                {
                    if (targetFounded == null 
                        || tmp_path.Count < targetFounded.Count)  // もっとも近い荷物のある床を算出
                    {
                        targetFounded = tmp_path;
                    }
                }
            }

            // routePath is overwritten only when a target was found. Otherwise the previous
            // routePath stays in place and a default-constructed POINT is returned instead of a
            // target.
            if (targetFounded != null)
            {
                this.routePath = targetFounded;
                // The last node of the chosen path is the candidate tile itself, so the returned
                // point is the gold tile's coordinates.
                PathFinderNode pn = this.routePath[this.routePath.Count - 1];
                return new POINT(pn.X, this.routePath[this.routePath.Count - 1].Y);
            }

            return new POINT();
        }

        /// <summary>
        /// プレイヤーが前方に見えている時にｔrueを返すなど（ 前方範囲が壁だと通らない ）
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        private bool IsViewPlayerFront(int range)
        {
            // The helper gives one direction index per ray to scan from the enemy's facing. Null
            // means the facing could not be converted, and nothing is scanned.
            int[] searchDirectionArray = DirectionHelper.ConvDirectionToIndexStraight(this.direction);
            if (searchDirectionArray == null)
            {
                // ありえない方角
                return false;
            }

            // This uses the same NotEXIT rule as the gold search: it applies only while the enemy
            // stands on a room tile.
            bool isExitGroundEnemy = false;
            if (MapManager.Instance.mapArray[position.x, position.y].roomNo != 0 && this.IsDriverParam("NotEXIT"))
            {
                isExitGroundEnemy = true;
            }

            MAP.FLOOR[,] mapInfo = MapManager.Instance.mapArray;
            POINT playerPoint = this.PlayerData.position;
            POINT vp = new POINT();
            // Each ray steps 1..range tiles and stops at the first on-map tile that is neither
            // FLOOR nor WATER. Off-map steps are skipped, but the ray keeps stepping. Example:
            // range 3 facing east, with x+1 floor and x+2 wall, stops at x+2, so a player at x+3
            // is not seen.
            for (int i = 0; i < searchDirectionArray.Length; i++)
            {
                // vp is reset to the enemy's position for every ray, so each ray starts from the
                // enemy rather than from where the previous ray ended.
                vp.Set(this.position);
                for (int k = 1; k <= range; k++)
                {
                    vp.AddDirectionVec8(searchDirectionArray[i]);
                    if (vp.InMapPoint())
                    {
                        FLOOR.TYPE floorType = (FLOOR.TYPE)mapInfo[vp.x, vp.y].floorBit;

                        // 床、または水辺ならチェック
                        if (floorType != FLOOR.TYPE.FLOOR && floorType != FLOOR.TYPE.WATER)
                        {
                            // 立ち止まる場所はすべて終了
                            break;
                        }

                        if (playerPoint.Equals(vp))
                        {
                            // A NotEXIT enemy in a room rejects a player it can see when the
                            // player's inRoomNo differs, which includes a player in a corridor
                            // (0). It returns false at once, since the player occupies only one
                            // tile.
                            if (isExitGroundEnemy
                                && PlayerManager.Instance.playerClass.inRoomNo != this.inRoomNo)   // IsDriverParam("NotEXIT")：出入口の外に行きたくない
                            {
                                return false;
                            }

                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 部屋への入口にいるか
        /// </summary>
        /// <returns></returns>
        private bool IsDoorEnterPosition()
        {
            // This is true only when the enemy stands on a door tile, the tile one step ahead in
            // its facing is on the map and belongs to a room, and that tile's floorBit is neither
            // 16 nor 48.
            MAP.FLOOR[,] mapInfo = MapManager.Instance.mapArray;
            if (mapInfo[this.position.x, this.position.y].isDoorBit == 0)
            {
                return false;
            }

            POINT fp = new POINT(this.position);
            fp.AddDirectionVec8(DirectionHelper.ConvDirectionToIndex(this.direction));
            if (!fp.InMapPoint())
            {
                return false;
            }

            if (mapInfo[fp.x, fp.y].roomNo != 0   // 目の前に部屋
                && mapInfo[fp.x, fp.y].floorBit != 16
                && mapInfo[fp.x, fp.y].floorBit != 48)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 部屋からの出口にいるか
        /// </summary>
        /// <returns></returns>
        private bool IsDoorExitPosition()
        {
            // This mirrors IsDoorEnterPosition except that the tile ahead must have roomNo 0. For
            // the same position and facing, at most one of the two can be true.
            MAP.FLOOR[,] mapInfo = MapManager.Instance.mapArray;
            if (mapInfo[this.position.x, this.position.y].isDoorBit == 0)
            {
                return false;
            }

            POINT fp = new POINT(this.position);
            fp.AddDirectionVec8(DirectionHelper.ConvDirectionToIndex(this.direction));
            if (!fp.InMapPoint())
            {
                return false;
            }

            if (mapInfo[fp.x, fp.y].roomNo == 0   // 目の前は部屋じゃない
                && mapInfo[fp.x, fp.y].floorBit != 16
                && mapInfo[fp.x, fp.y].floorBit != 48)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// ＰＶＰスキルを発動できるかどうかチェック
        /// </summary>
        /// <returns></returns>
        public bool IsProvidedPvpSkill()
        {
            // The check fails when the skill was already used this battle or when any link of
            // fang.PvpSkill.Param is missing.
            if (pvpData.IsUsePvpSkill
                || pvpData.fang == null
                || pvpData.fang.PvpSkill == null
                || pvpData.fang.PvpSkill.Param == null)
            {
                // 既に使ったか、使えない時はチェックなし
                return false;
            }

            // Any of these six status conditions blocks the skill even when it is charged.
            if (IsConfuse || IsHallucinatory || IsSilence || IsSleep || IsSleepParalysis || IsDeepSleep)
            {
                // 更にそれらの状態の時は使えなくする
                return false;
            }

            // Param["provided"] is a list of condition entries, and every entry must pass. Each
            // entry is first checked by providedPvpSkill and then rolled against its prob, which
            // defaults to 100. Evaluation stops at the first failure, so later entries are not
            // checked or rolled. An empty list returns true. Any exception returns false and is
            // logged only under the "Dev" condition.
            try
            {
                JToken jtoken = pvpData.fang.PvpSkill.Param["provided"];
                if (jtoken == null)
                {
                    return false;
                }

                foreach (var provided in jtoken)
                {
                    // providedPvpSkill may bump a party skill counter in TURN mode, and it runs
                    // once for each entry reached here.
                    if (!this.providedPvpSkill(provided))
                    {
                        return false;
                    }

                    var prob = provided.GetOrDefault<int>("prob", 100);
                    if (!RogueDataManager.Random.Probability(prob))
                    {
                        return false;
                    }
                }
            }
            catch
            {
                Configure.Condition("Dev", () =>
                {
                    Debug.Log("<color=red><b>PVPスキル展開エラー</b></color>");
                });
                return false;
            }

            return true;
        }

        private bool providedPvpSkill(JToken provided)
        {
            string target = provided.GetOrDefault<string>("target", string.Empty);
            string type = provided.GetOrDefault<string>("type", string.Empty);
            float percentage = provided.GetOrDefault<float>("percentage", 0f);
            Party party;

            // The charge rule comes from the config key "PVP.Rule.ChargeSkillMode". A null or
            // unrecognised mode falls through to false.
            string skillChargeMode = Configure.Get("PVP.Rule.ChargeSkillMode", null);
            if (skillChargeMode != null)
            {
                switch (skillChargeMode)
                {
                    // In TURN mode the skill is ready only when skillTurn is exactly 0. When ready
                    // and Charge is 3, 5 or 8, the owning party's matching counter is incremented.
                    // Any other Charge value still returns true but counts nothing.
                    case "TURN":   // ターン
                        if (this.pvpData.skillTurn == 0)
                        {
                            if (this.pvpData.fang.PvpSkill.Charge == 3)
                            {
                                party = PVPEngine.partys.FromEnemy(this.enemyNo);
                                party.countupSkill3();
                            }
                            else if (this.pvpData.fang.PvpSkill.Charge == 5)
                            {
                                party = PVPEngine.partys.FromEnemy(this.enemyNo);
                                party.countupSkill5();
                            }
                            else if (this.pvpData.fang.PvpSkill.Charge == 8)
                            {
                                party = PVPEngine.partys.FromEnemy(this.enemyNo);
                                party.countupSkill8();
                            }

                            return true;
                        }
                        break;

                    // In GAUGE mode the skill is ready once chargedSkillPower reaches Charge.
                    // Example: with Charge 30, a power of 30 passes and 29 fails.
                    case "GAUGE":  // ゲージ
                        if (this.pvpData.chargedSkillPower >= this.pvpData.fang.PvpSkill.Charge)
                        {
                            return true;
                        }
                        break;
                }
            }

            return false; // 通らない
        }

        /// <summary>
        /// Luaから向きを設定
        /// </summary>
        /// <param name="idx"></param>
        public void SetDirectionFromLua(int idx)
        {
            // The position is unchanged and only the facing becomes dir8[idx]. The facing is
            // applied to the model immediately, and a MOVEENEMY command from position to the same
            // position is queued so the display turns the enemy without moving it.
            this.saveNewPosition.Set(this.position);
            this.saveNewDirection = DirectionHelper.dir8[idx];
            this.direction = this.saveNewDirection;

            COMMAND.DATA command = COMMAND.Helper.CreateAction("MOVEENEMY");
            command.targetNo = this.enemyNo;
            command.FromToDirection(this.position, this.saveNewPosition, this.saveNewDirection);
            COMMAND.Helper.Add(command);
        }
        /// <summary>
        /// This runs the script "TYPE.funcName" with this enemy as the only argument. It returns
        /// false when there is no TYPE param or no such script function.
        /// </summary>
        public bool FuncLua(string funcName)
        {
            return this.ExecuteScript(funcName, new object[] { this });
        }

        public void SetSSAnimationNoLoop(string animName)
        {
            SetSSAnimation(animName, false);
        }
        public void SetSSAnimation(string animName)
        {
            SetSSAnimation(animName, true);
        }
        /// <summary>
        /// Both public overloads forward here and differ only in the loop flag. The animation is
        /// played on the BOSSPanel singleton, not on a per-enemy object.
        /// </summary>
        private void SetSSAnimation(string animName, bool isLoop)
        {
                BOSSPanel.Instance.SetPTN(animName, isLoop);
        }


        /* ==============================================================================
         * プロパティ
         * ============================================================================== */

        /// <summary>
        /// このキャラクタデータのタイプを返す
        /// </summary>
        public override CharacterType Type
        {
            get { return CharacterType.Enemy; }
        }

        /// <summary>
        /// 表示する名前
        /// </summary>
        public override string Name
        {
            // The display name is resolved from both excelId and mimeticExcelId.
            get { return ExcelDataManager.Instance.GetEnemyName(this.excelId, this.mimeticExcelId); }
        }

        /// <summary>
        /// ターン単位での更新処理
        /// </summary>
        public override void Update()
        {
            // Each turn this queues a MOVEENEMY whose from and to are both the current position,
            // with the current facing.
            COMMAND.DATA command = new COMMAND.DATA(COMMAND.ACTION.MOVEENEMY);
            command.targetNo = this.enemyNo;
            command.FromToDirection(this.position, this.position, this.direction);
            COMMAND.Helper.Add(command);
        }

        /// <summary>
        /// 指定の座標へ移動させます
        /// </summary>
        /// <param name="to"></param>
        public override void MoveTo(POINT to, bool damaged = false)
        {
            // The move is delegated entirely to MapManager, which receives this enemy and the
            // target point.
            MapManager.Instance.MoveEnemy(this, to);
        }

        /// <summary>
        /// ダメージを受ける処理
        /// </summary>
        /// <param name="damage"></param>
        /// <returns></returns>
        public override bool AddDamage(DamageInfo damage)
        {
            // Only EXPLOSION keeps its element; every other element is passed to AddDamaged as
            // NONE. AfterDamaged runs only when AddDamaged returns true. The return value is
            // IsDead after all of this has run.
            if (damage.Element == ELEMENT.TYPE.EXPLOSION)
            {
                if (AddDamaged(ELEMENT.TYPE.EXPLOSION, damage, 0))
                {
                    AfterDamaged(false, true);
                }
            }
            else
            {
                if (AddDamaged(ELEMENT.TYPE.NONE, damage, 0))
                {
                    AfterDamaged(false, true);
                }
            }
            return this.IsDead;
        }

        /// <summary>
        /// 自滅ダメージ
        /// </summary>
        /// <param name="damage"></param>
        public override void AddDamageNoAfterCheck(DamageInfo damage)
        {
            // This takes the same path as non-explosion damage in AddDamage, but AfterDamaged is
            // never called.
            AddDamaged(ELEMENT.TYPE.NONE, damage, 0);
        }

        /// <summary>
        /// 攻撃を受けたときの処理
        /// </summary>
        /// <param name="target"></param>
        public override void OnAfterDamaged(CharacterData target)
        {
            // Post-damage processing runs on the target only when it is an EnemyClass; any other
            // target gets nothing here.
            if (target is EnemyClass)
            {
                ((EnemyClass)target).AfterDamaged(false, true);
            }
        }

        /// <summary>
        /// ターゲットを倒した時のExpやコインの付与処理
        /// </summary>
        /// <param name="target"></param>
        public override void OnKillEntity(CharacterData target)
        {
            // The kill is credited through the manager for the current scene: PlayerManager in
            // "03_Game", PVPPlayerManager anywhere else. Non-enemy targets are ignored.
            if (target is EnemyClass)
            {
                if (UnityEngine.Application.loadedLevelName == "03_Game")
                {
                    PlayerManager.Instance.KilledEnemy((target as EnemyClass).enemyNo, true, false);
                }
                else
                {
                    PVPPlayerManager.Instance.KilledEnemy((target as EnemyClass).enemyNo, true, false);
                }
            }
        }


        /// <summary>
        /// キャラクタの場合の属性
        /// </summary>
        /// <returns></returns>
        public override ELEMENT.TYPE GetElement()
        {
            return (ELEMENT.TYPE)this.elementType;
        }

        /// <summary>
        /// ステータスアイコンを強制更新
        /// </summary>
        public override void UpdateStatusIcon()
        {
            // This builds a JSON snapshot of every status counter plus an enemy flag and enemyNo.
            // It is serialized without indentation and queued as a SYSTEM command with code "S16".
            // A new status counter must get a key here to be included in that snapshot.
            JObject jobj = new JObject();

            jobj["sleepRateCount"] = this.sleepRateCount;
            jobj["deepSleepRateCount"] = this.deepSleepRateCount;
            jobj["poisonRateCount"] = this.poisonRateCount;
            jobj["bindRateCount"] = this.bindRateCount;
            jobj["stunRateCount"] = this.stunRateCount;
            jobj["hasteRateCount"] = this.hasteRateCount;
            jobj["slowRateCount"] = this.slowRateCount;
            jobj["blindRateCount"] = this.blindRateCount;
            jobj["weakenedRateCount"] = this.weakenedRateCount;
            jobj["protectRateCount"] = this.protectRateCount;
            jobj["silenceRateCount"] = this.silenceRateCount;
            jobj["invincibleRateCount"] = this.invincibleRateCount;
            jobj["confuseRateCount"] = this.confuseRateCount;
            jobj["hallucinatoryRateCount"] = this.hallucinatoryRateCount;
            jobj["powerUpRateCount"] = this.powerUpRateCount;
            jobj["dormantRateCount"] = this.dormantRateCount;
            jobj["sleepParalysisRateCount"] = this.sleepParalysisRateCount;
            jobj["enemy"] = true;
            jobj["enemyNo"] = this.enemyNo;

            var sendvalue = Newtonsoft.Json.JsonConvert.SerializeObject(jobj, Newtonsoft.Json.Formatting.None);

            COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S16", sendvalue);
        }

        /// <summary>
        /// スキップターン
        /// -1 はリフレッシュ
        /// </summary>
        /// <param name="n"></param>
        public override void SkipTurn(int n)
        {
            // n == -1 resets the counter to 0. Otherwise the counter becomes the larger of n and
            // half the current value, using integer division. Example: counter 10 with n 3 gives
            // max(3, 5) = 5; counter 4 with n 3 gives 3.
            if (n == -1)
            {
                this.turnCounter = 0;
            }
            else
            {
                this.turnCounter = Mathf.Max(n, this.turnCounter / 2);
            }
        }

        /// <summary>
        /// 種族チェック
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public override bool IsRaceType(string type)
        {
            // raceType is a comma-separated list, and each piece must equal type exactly. The
            // match is case-sensitive and untrimmed, so "A, B" does not match "B" because of the
            // space.
            if (this.ExcelData.raceType != string.Empty)
            {
                var races = this.ExcelData.raceType.Split(',');
                foreach (string race in races)
                {
                    if (race == type)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// プロパティ種族チェック
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public override bool IsProperty(string type)
        {
            // type is upper-cased before comparison, and "ALL" matches every enemy. Any other
            // value matches only when property holds the same upper-case text.
            type = type.ToUpperInvariant();
            if (type == "ALL")
            {
                // 全般の種族
                return true;
            }

            return this.ExcelData.property == type;
        }

        /// <summary>
        /// 最後の攻撃者が誰か判定する
        /// </summary>
        /// <param name="from"></param>
        public override void FromAttacked(CharacterData from)
        {
            // Any attacker that is not an EnemyClass, including a null attacker, sets
            // IsLastAttackedPlayer to true.
            EnemyClass enemy = from as EnemyClass;
            if (enemy != null)
            {
                this.IsLastAttackedPlayer = false;
            }
            else
            {
                // プレイヤー想定のため、それ以外なら攻撃者はプレイヤーだと決め打ち
                this.IsLastAttackedPlayer = true;
            }
        }

        /// <summary>
        /// 攻撃を受ける前の状態処理
        /// </summary>
        public override void BeforeWasAttacked()
        {
            // The three pre-attack status checks run in this fixed order.
            this.IsBeforeWasAttacked();
            this.IsBeforeWasAttackedSleepParalysis();
            this.IsBeforeWasAttackedSleep();
        }


        /* ==============================================================================
         * 行動
         * ============================================================================== */

        /// <summary>
        /// 行動をＤＢ向けに文字列展開する。 "TYPE:ANEMOI&TARGET=kill&DIRECTION2=straight&ATTACK=N&RATE=50,GUARD"　が例
        /// </summary>
        /// <returns></returns>
        public string DriverParamToString()
        {
            // Entries are written as "key" or "key:value", joined by commas, which is the same
            // shape AddDriverParam parses. Example: {TYPE:"ANEMOI&TARGET=kill", GUARD:""} becomes
            // "TYPE:ANEMOI&TARGET=kill,GUARD". The order follows the dictionary's enumeration.
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in this.cachedDriverParamDict)
            {
                if (sb.Length > 0)
                {
                    sb.Append(",");
                }
                sb.Append(pair.Key);
                if (pair.Value != string.Empty)
                {
                    sb.Append(":").Append(pair.Value);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 行動Ｄ（にキーワードが含まれている）を検索して、あるかどうかを返す
        /// </summary>
        /// <param name="findKey"></param>
        /// <returns></returns>
        public override bool IsContainsDriverParam(string findKey)
        {
            // This is a prefix match, so findKey "RA" matches a key "RATE". Both this and
            // IsDriverParam require keysCache to have been built.
            for (int i = 0; i < this.keysCache.Length; i++)
            {
                if (this.keysCache[i].StartsWith(findKey))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 行動Ｄを検索して、あるかどうかを返す
        /// </summary>
        /// <param name="findKey"></param>
        /// <returns></returns>
        public override bool IsDriverParam(string findKey)
        {
            // This is an exact, case-sensitive key match against keysCache, not against the
            // dictionary.
            for (int i = 0; i < this.keysCache.Length; i++)
            {
                if (this.keysCache[i] == findKey)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 行動パラメータを操作する。意味わからない文字列ならなにか足りないデータ。消しちゃダメ
        /// </summary>
        /// <param name="paramText"></param>
        public void AddDriverParam(string paramText)
        {
            // Input such as "A:1,B,C:x&y=2" is split on commas, then each part on colons. Existing
            // keys are overwritten and new keys are added. A part without a colon stores an empty
            // value. Only the text between the first and second colon is kept, so "A:1:2" stores
            // "1". Only the whole string is trimmed, not each part.
            var parameters = paramText.Trim().Split(',');
            foreach (string parameter in parameters)
            {
                var kvpair = parameter.Split(':');
                if (this.cachedDriverParamDict.ContainsKey(kvpair[0]))
                {
                    if (kvpair.Length > 1)
                    {
                        this.cachedDriverParamDict[kvpair[0]] = kvpair[1];
                    }
                    else
                    {
                        this.cachedDriverParamDict[kvpair[0]] = string.Empty;
                    }
                }
                else
                {
                    if (kvpair.Length > 1)
                    {
                        this.cachedDriverParamDict.Add(kvpair[0], kvpair[1]);
                    }
                    else
                    {
                        this.cachedDriverParamDict.Add(kvpair[0], string.Empty);
                    }
                }
            }
            // keysCache is rebuilt from the dictionary after every add so the key-lookup methods
            // see the change.
            this.keysCache = new string[this.cachedDriverParamDict.Keys.Count];
            this.cachedDriverParamDict.Keys.CopyTo(this.keysCache, 0);
        }

        /// <summary>
        /// 指定した行動Ｄを削除する
        /// </summary>
        /// <param name="findKey"></param>
        public void RemoveDriverParam(string findKey)
        {
            // Removing a key that does not exist is a no-op, and keysCache is rebuilt only when
            // something was removed.
            if (this.cachedDriverParamDict.ContainsKey(findKey))
            {
                this.cachedDriverParamDict.Remove(findKey);
                this.keysCache = new string[this.cachedDriverParamDict.Keys.Count];
                this.cachedDriverParamDict.Keys.CopyTo(this.keysCache, 0);
            }
        }

        /// <summary>
        /// 行動Ｄを取得する
        /// </summary>
        /// <param name="findKey"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetDriverParam(string findKey)
        {
            // The value is split on '&', and each "k=v" piece becomes k:v while a piece without
            // '=' becomes piece:"". A single-piece value "k=v" gives {k:v}, and one without '='
            // gives {findKey:value}. So findKey itself is a result key only for a single piece
            // without '='. Example: "ANEMOI&TARGET=kill" gives {ANEMOI:"", TARGET:"kill"}. A
            // repeated subkey such as "a=1&a=2" makes Add throw.
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (this.keysCache != null)
            {
                for (int i = 0; i < this.keysCache.Length; i++)
                {
                    string key = this.keysCache[i];
                    if (key == findKey)
                    {
                        var targetValue = this.cachedDriverParamDict[findKey];
                        var sp2 = targetValue.Split('&');  // a&b&c
                        if (sp2.Length > 1)
                        {
                            for (int k = 0; k < sp2.Length; k++)
                            {
                                var sp3 = sp2[k].Split('=');  // 分解して入れなおし
                                if (sp3.Length >= 2)
                                {
                                    result.Add(sp3[0], sp3[1]);
                                }
                                else
                                {
                                    result.Add(sp2[k], string.Empty);
                                }
                            }
                        }
                        else
                        {
                            var sp3 = targetValue.Split('=');  // 分解して入れなおし
                            if (sp3.Length >= 2)
                            {
                                result.Add(sp3[0], sp3[1]);
                            }
                            else
                            {
                                result.Add(findKey, targetValue);
                            }
                        }
                        return result;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 行動Ｄのタイプを返す
        /// </summary>
        /// <returns></returns>
        public string GetDriverParamType()
        {
            // This returns the TYPE value only when TYPE holds a single piece without '=', such as
            // "TYPE:ANEMOI"; otherwise it returns an empty string.
            Dictionary<string, string> paramList = this.GetDriverParam("TYPE");
            if (paramList.ContainsKey("TYPE"))
            {
                return paramList["TYPE"];
            }
            return string.Empty;
        }

        /// <summary>
        /// スクリプトを実行
        /// </summary>
        /// <param name="funcName"></param>
        /// <param name="parameters"></param>
        public bool ExecuteScript(string funcName, params object[] parameters)
        {
            // True means the function existed and was run, whatever the script returned. Use
            // ExecuteScriptBool when the script's answer matters.
            Dictionary<string, string> includeColler = this.GetDriverParam("TYPE");
            if (includeColler.ContainsKey("TYPE"))
            {
                string func = includeColler["TYPE"] + "." + funcName;
                if (ScriptMachine.Instance.HasFunction(func))
                {
                    ScriptMachine.Instance.Execute(func, parameters);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// スクリプトを実行Boolean型
        /// </summary>
        /// <param name="funcName"></param>
        /// <param name="parameters"></param>
        public bool ExecuteScriptBool(string funcName, params object[] parameters)
        {
            // The script's result is used only when it is a bool. A missing TYPE, a missing
            // function or a non-bool result all give false.
            Dictionary<string, string> includeColler = this.GetDriverParam("TYPE");
            if (includeColler.ContainsKey("TYPE"))
            {
                string func = includeColler["TYPE"] + "." + funcName;
                if (ScriptMachine.Instance.HasFunction(func))
                {
                    var value = ScriptMachine.Instance.Execute(func, parameters);
                    if (value != null && value is bool)
                    {
                        return (bool)value;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// parameterのフラグを見て、ランダムパーセンテージ設定があるなら確率計算してその結果を返す
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool IsCheckDriverParamRate(string name)
        {
            // A flag that is absent returns false. Its value is parsed as an int, and unparsable
            // or empty text gives 0. Values of 0 or less, or of 100 or more, always pass; 1..99
            // are rolled as a percentage. Example: "GUARD" passes, while "GUARD:30" passes about
            // 30% of the time.
            if (!this.IsDriverParam(name))
            {
                return false;
            }

            Dictionary<string, string> param = this.GetDriverParam(name);
            int parameter = 0;
            Int32.TryParse(param[name], out parameter);

            if (parameter <= 0 || 100 <= parameter)  // 確率欄が無い、0％以下、または100％以上の時
            {
                return true;
            }

            if (RogueDataManager.Random.Probability(parameter))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 特定パラメータのキーの値を返す
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public T GetDriverParamValue<T>(string name, T defaultValue)
        {
            // The value is parsed as a double. A missing key, unparsable text or 0 returns
            // defaultValue, so an explicit 0 cannot be told apart from the default. Example:
            // "SPEED:2.5" read as int gives 2, because Convert rounds half to even.
            if (!this.IsDriverParam(name))
            {
                return defaultValue;
            }

            Dictionary<string, string> param = this.GetDriverParam(name);
            double parameter = 0;
            Double.TryParse(param[name], out parameter);
            if (parameter == 0)
            {
                return defaultValue;
            }

            return (T) Convert.ChangeType(parameter, typeof(T));
        }

        /// <summary>
        /// 行動パラメータを更新（ 古いのを消して新しく加える ）
        /// </summary>
        /// <param name="param"></param>
        public void UpdateDriverParam(string funcName, Dictionary<string, string> param)
        {
            // This rebuilds the map as "k=v&k=v" and replaces the whole key. Keys and values must
            // not contain ',', ':', '&' or '=', or AddDriverParam and GetDriverParam would split
            // them differently on the way back.
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> p in param)
            {
                if (sb.Length == 0)
                {
                    sb.Append(p.Key + "=" + p.Value);
                }
                else
                {
                    sb.Append("&" + p.Key + "=" + p.Value);
                }
            }
            this.RemoveDriverParam(funcName);
            this.AddDriverParam(funcName + ":" + sb.ToString());
        }

        /// <summary>
        /// ＰＶＰ用の行動パラメータを加算する
        /// </summary>
        /// <param name="funcName"></param>
        /// <param name="value"></param>
        public void AddPVPDriverParam(string funcName, int value)
        {
            // HP_UP is a percentage of the current maximum and also refills hitPoint to the new
            // maximum. Example: maxHitPoint 200 with value 10 adds (int)(200 * 0.1f) = 20, giving
            // 220. ATTACK_UP and DEFENSE_UP add value flat.
            switch (funcName)
            {
                case "HP_UP":   // 最大ＨＰを割合で上げる
                    int hpBonus = (int)(this.maxHitPoint * (value / 100f));
                    this.MaxHitPoint = this.maxHitPoint + hpBonus;
                    this.hitPoint = this.maxHitPoint;
                    break;
                case "ATTACK_UP":  // 攻撃力
                    int bonusAttack = value;
                    this.attack += bonusAttack;
                    break;
                case "DEFENSE_UP":  // 防御力
                    int bonusDefense = value;
                    this.defense += bonusDefense;
                    break;
                default:
                    // Any other name is treated as a numeric driver param. If it exists with an
                    // integer value, value is added to it; "POWER:3" plus 2 becomes "POWER:5". If
                    // it exists but is not a bare integer, it stays unchanged. If it is absent, it
                    // is added as "name:value".
                    if (this.IsDriverParam(funcName))
                    {
                        Dictionary<string, string> param = this.GetDriverParam(funcName);
                        if (param.ContainsKey(funcName))
                        {
                            int parameter = 0;
                            if (Int32.TryParse(param[funcName], out parameter))
                            {
                                parameter += value;
                                this.AddDriverParam(funcName + ":" + parameter);
                            }
                        }
                    }
                    else
                    {
                        this.AddDriverParam(funcName + ":" + value);
                    }
                    break;
            }
        }

        /// <summary>
        /// ＰＶＰ用データ
        /// </summary>
        public partial class PVPData
        {
            /* ==============================================================================
             * プロパティ
             * ============================================================================== */

            /// <summary>
            /// モンスターＩＤ
            /// </summary>
            public int enemyNo;

            /// <summary>
            /// ＰＴＹＩＤ
            /// </summary>
            public int partyNo;

            /// <summary>
            /// モンスター情報
            /// </summary>
            public MonsterFang fang;

            /// <summary>
            /// リーダー判定
            /// </summary>
            private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _isLeader = false;
            /// <summary>
            /// The leader flag is stored in an ObscuredBool field and exposed as a plain bool
            /// property; the other flags below follow the same pattern.
            /// </summary>
            public bool IsLeader
            {
                get { return this._isLeader; }
                set { this._isLeader = value; }
            }

            /// <summary>
            /// リーダースキルを使用した判定
            /// </summary>
            private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _isUseLeaderSkill = false;
            public bool IsUseLeaderSkill
            {
                get { return this._isUseLeaderSkill; }
                set { this._isUseLeaderSkill = value; }
            }

            /// <summary>
            /// PVPスキルを使用した判定
            /// </summary>
            private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _isUsePvpSkill = false;
            public bool IsUsePvpSkill
            {
                get { return this._isUsePvpSkill; }
                set { this._isUsePvpSkill = value; }
            }

            /// <summary>
            /// 与えたダメージの累積
            /// </summary>
            private CodeStage.AntiCheat.ObscuredTypes.ObscuredLong _yoDamage = 0;
            /// <summary>
            /// This is read-only from outside; yoDamageAdd is the only way to change it.
            /// </summary>
            public long yoDamage
            {
                get { return this._yoDamage; }
            }

            /// <summary>
            /// 与えたダメージを加算
            /// </summary>
            public void yoDamageAdd(int value)
            {
                // Zero or negative values are ignored. Logging happens only when enemyNo is
                // nonzero. The sum is kept in a long, so int additions accumulate without int
                // overflow.
                if (value <= 0)
                {
                    if (this.enemyNo != 0)
                    {
                        Debug.Log("[POINT] enemyNo:" + this.enemyNo + " yoDamageが0以下(<color=green>" + value + "</color>)なので加算なし");
                    }
                    return;
                }
                long newValue = this._yoDamage + value;
                if (this.enemyNo != 0)
                {
                    Debug.Log("[POINT] enemyNo:" + this.enemyNo + " yoDamage + <color=green>" + value + "</color> => " + newValue);
                }
                this._yoDamage = newValue;
            }

            /// <summary>
            /// 受けたダメージの累積
            /// </summary>
            private CodeStage.AntiCheat.ObscuredTypes.ObscuredLong _hiDamage = 0;
            public long hiDamage
            {
                get { return this._hiDamage; }
            }

            /// <summary>
            /// 受けたダメージを加算
            /// </summary>
            public void hiDamageAdd(int value)
            {
                // This follows the same rules as yoDamageAdd: non-positive values are ignored,
                // logging depends on enemyNo, and the total is a long.
                if (value <= 0)
                {
                    if (this.enemyNo != 0)
                    {
                        Debug.Log("[POINT] enemyNo:" + this.enemyNo + " hiDamageが0以下(<color=red>" + value + "</color>)なので加算なし");
                    }
                    return;
                }
                long newValue = this._hiDamage + value;
                if (this.enemyNo != 0)
                {
                    Debug.Log("[POINT] enemyNo:" + this.enemyNo + " hiDamage + <color=red>" + value + "</color> => " + newValue);
                }
                this._hiDamage = newValue;
            }

            /// <summary>
            /// 攻撃した回数
            /// </summary>
            private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _attackCount = 0;
            public int attackCount
            {
                get { return this._attackCount; }
            }
            /// <summary>
            /// Each call adds 1 to the count and adds chargeSkillbyAttack to this enemy's own skill
            /// charge. It also passes the party-attack amount to skillPowerChargeParty.
            /// </summary>
            public void attackCountUp()
            {
                if (this.enemyNo != 0)
                {
                    Debug.Log("[POINT] enemyNo:" + this.enemyNo + " attackCount + 1 -> " + (this._attackCount + 1));
                }
                this._attackCount++;
                this._chargedSkillPower += this.chargeSkillbyAttack;
                this.skillPowerChargeParty(this.chargeSkillbyPartyAttack);
            }
            private int chargeSkillbyAttack;

            /// <summary>
            /// クリティカルで攻撃した回数
            /// </summary>
            private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _criticalCount = 0;
            public int criticalCount
            {
                get { return this._criticalCount; }
            }
            /// <summary>
            /// This works like attackCountUp but uses the critical-attack amounts for both the own
            /// charge and the party charge.
            /// </summary>
            public void criticalCountUp()
            {
                if (this.enemyNo != 0)
                {
                    Debug.Log("[POINT] enemyNo:" + this.enemyNo + " _criticalCount + 1 -> " + (this._criticalCount + 1));
                }
                this._criticalCount++;
                this._chargedSkillPower += this.chargeSkillbyAttackCritical;
                this.skillPowerChargeParty(this.chargeSkillbyPartyAttackCritical);
            }
            private int chargeSkillbyAttackCritical;

            /// <summary>
            /// キルした回数
            /// </summary>
            private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _killCount = 0;
            public int killCount
            {
                get { return this._killCount; }
            }
            /// <summary>
            /// A kill adds chargeSkillbyKill to the own charge, which defaults to 0. It also passes
            /// the party-dead and enemy-dead amounts to the party and enemy charge helpers.
            /// </summary>
            public void killCountUp()
            {
                if (this.enemyNo != 0)
                {
                    Debug.Log("[POINT] enemyNo:" + this.enemyNo + " _killCount + 1 -> " + (this._killCount + 1));
                }
                this._killCount++;
                this._chargedSkillPower += this.chargeSkillbyKill;
                this.skillPowerChargeParty(this.chargeSkillbyPartyDead);
                this.skillPowerChargeEnemy(this.chargeSkillbyEnemyDead);
            }
            private int chargeSkillbyKill;

            /// <summary>
            /// スキルを利用した回数
            /// </summary>
            private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _useSkillCount = 0;
            public int useSkillCount
            {
                get { return this._useSkillCount; }
            }
            /// <summary>
            /// Using a skill adds nothing to this enemy's own charge; only the enemy-use-skill
            /// amount is passed on to skillPowerChargeEnemy.
            /// </summary>
            public void useSkillCountUp()
            {
                if (this.enemyNo != 0)
                {
                    Debug.Log("[POINT] enemyNo:" + this.enemyNo + " _useSkillCount + 1 -> " + (this._useSkillCount + 1));
                }
                this._useSkillCount++;
                this.skillPowerChargeEnemy(this.chargeSkillbyEnemyUseSkill);
            }
            private int chargeSkillbyEnemyUseSkill;

            /// <summary>
            /// ダメージを受けた回数
            /// </summary>
            private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _damageCount = 0;
            public int damageCount
            {
                get { return this._damageCount; }
            }
            public void damageCountUp()
            {
                if (this.enemyNo != 0)
                {
                    Debug.Log("[POINT] enemyNo:" + this.enemyNo + " damageCount + 1 -> " + (this._damageCount + 1));
                }
                // chargeSkillbyDamage defaults to 0, so unless config sets it, being hit charges
                // only through the party amount.
                this._damageCount++;
                this._chargedSkillPower += this.chargeSkillbyDamage;
                this.skillPowerChargeParty(this.chargeSkillbyPartyDamage);
            }
            private int chargeSkillbyDamage;

            /// <summary>
            /// クリティカルダメージを受けた回数
            /// </summary>
            private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _criticalDamageCount = 0;
            /// <summary>
            /// No method shown here increments this count.
            /// </summary>
            public int criticalDamageCount
            {
                get { return this._criticalDamageCount; }
            }
            private int chargeSkillbyDamageCritical;

            /// <summary>
            /// 固有スキルを使用した回数
            /// </summary>
            private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _specialCount = 0;
            /// <summary>
            /// These per-event charge amounts are all loaded in the constructor from
            /// "PVP.Correction.ChargeSkill.*" config keys.
            /// </summary>
            private int chargeSkillbySpecialAttack;
            private int chargeSkillbyPartyAttack;
            private int chargeSkillbyPartyAttackCritical;
            private int chargeSkillbyPartySpecialAttack;
            private int chargeSkillbyPartyDamage;
            private int chargeSkillbyPartyDamageCritical;
            private int chargeSkillbyPartySpecialDamage;
            private int chargeSkillbyPartyDead;
            private int chargeSkillbyEnemyDead;

            /// <summary>
            /// スキルを発動させるために必要な値
            /// </summary>
            private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _chargedSkillPower = 0;

            /// <summary>
            /// スキルを発動させるためのターン数記録
            /// </summary>
            private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _skillTurn = -1;


            /* ==============================================================================
             * コンストラクタ処理
             * ============================================================================== */

            /// <summary>
            /// 初期化
            /// </summary>
            public PVPData()
            {
                // Every tally starts at 0 and skillTurn at -1. In TURN mode, providedPvpSkill
                // needs skillTurn == 0, so a fresh PVPData is not ready until something sets it.
                this._yoDamage = 0;
                this._hiDamage = 0;
                this._attackCount = 0;
                this._criticalCount = 0;
                this._killCount = 0;
                this._useSkillCount = 0;
                this._damageCount = 0;
                this._criticalDamageCount = 0;
                this._specialCount = 0;
                this._skillTurn = -1;
                // Charge amounts are read from config once per instance, so a config change
                // affects only PVPData created afterwards. By default, own attacks and criticals
                // add 10, party events add 5, and damage, critical damage, kill and enemy-skill
                // events add 0.
                this.chargeSkillbyAttack = Configure.GetInt("PVP.Correction.ChargeSkill.Attack", 10);   // 攻撃（ミスしない）したとき
                this.chargeSkillbyAttackCritical = Configure.GetInt("PVP.Correction.ChargeSkill.AttackCritical", 10);
                this.chargeSkillbyDamage = Configure.GetInt("PVP.Correction.ChargeSkill.Damage", 0);
                this.chargeSkillbyDamageCritical = Configure.GetInt("PVP.Correction.ChargeSkill.DamageCritical", 0);
                this.chargeSkillbyPartyAttack = Configure.GetInt("PVP.Correction.ChargeSkill.PartyAttack", 5);
                this.chargeSkillbyPartyAttackCritical = Configure.GetInt("PVP.Correction.ChargeSkill.PartyAttackCritical", 5);
                this.chargeSkillbyPartyDamage = Configure.GetInt("PVP.Correction.ChargeSkill.PartyDamage", 0);
                this.chargeSkillbyPartyDamageCritical = Configure.GetInt("PVP.Correction.ChargeSkill.PartyDamageCritical", 0);
                this.chargeSkillbySpecialAttack = Configure.GetInt("PVP.Correction.ChargeSkill.SpecialAttack", 10);
                this.chargeSkillbyPartySpecialAttack = Configure.GetInt("PVP.Correction.ChargeSkill.PartySpecialAttack", 5);
                this.chargeSkillbyPartySpecialDamage = Configure.GetInt("PVP.Correction.ChargeSkill.PartySpecialDamage", 5);
                this.chargeSkillbyPartyDead = Configure.GetInt("PVP.Correction.ChargeSkill.PartyDead", 5);
                this.chargeSkillbyEnemyDead = Configure.GetInt("PVP.Correction.ChargeSkill.EnemyDead", 5);
                this.chargeSkillbyKill = Configure.GetInt("PVP.Correction.ChargeSkill.Kill", 0);
                this.chargeSkillbyEnemyUseSkill = Configure.GetInt("PVP.Correction.ChargeSkill.EnemyUseSkill", 0);
            }
        }
    }
}
