/*
 * Runs an enemy's skill actions and chooses where it should move. The skill methods first check
 * the player's state and turn the enemy. They then queue display commands through COMMAND.Helper
 * and hand the effects to PlayerManager, and several act only in the "03_Game" scene, using
 * PVPEngine.enemyManager and PlayerData otherwise. Each SetTargetTo* method writes targetPosition,
 * and sometimes routePath or saveNewDirection, and reports whether a target was set. MoveToTarget
 * turns targetPosition into a one-cell step in saveNewPosition and saveNewDirection, while
 * MoveToTargetForPlayerDistance picks its step from the player's position directly. routePath,
 * targetPosition and moveStopCounter carry over between calls, and the NotEXIT and NotDIRECTION
 * driver params change most choices.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ENEMY = RogueLib.ENEMY;
using MAP = RogueLib.MAP;
using MAPROOM = RogueLib.MAP.ROOM;
using FLOOR = RogueLib.FLOOR;
using ACTION = RogueLib.COMMAND.ACTION;

using PellevoLib.CS;

using UnityEngine;

using RogueLib.Algorithm.AStar;

namespace RogueLib
{
    // 個体
    public partial class EnemyClass : ENEMY.DATA
    {
        /// <summary>
        /// Every random choice in this file goes through this property, so all draws come from the
        /// one generator RogueDataManager holds and follow its sequence.
        /// </summary>
        private static RogueLib.Random.RandomXS Random { get { return RogueDataManager.Random; } }
        /// <summary>
        /// Fires the DRAGONBLESS skill at the player. It rolls the damage in every scene, but only
        /// the "03_Game" scene hands it to PlayerManager, and true is returned in both cases.
        /// </summary>
        public bool SkillDragonBless()
        {
            ExcelDataManager edmInstance = ExcelDataManager.Instance;

            // A dead player ends the skill at once with false, before the facing changes or any
            // command is queued.
            if (PlayerData.IsDead) {
                return false;
            }

            // Unless the enemy has the NotDIRECTION driver param, it turns to face the player
            // before acting; enemies with that param keep their current facing.
            if (!IsDriverParam("NotDIRECTION")) {
                direction = DirectionHelper.CalcHeadToward(position, PlayerData.position);
            }

            if (Application.loadedLevelName == "03_Game")
            {
                // Dash mode is stopped and the S03 system command is queued before any of the
                // skill's own commands are added.
                PlayerManager.Instance.StopDashMode();

                COMMAND.Helper.Add(ACTION.SYSTEM, "S03");
            }

            ExcelEnemys.Enemy enemyData = edmInstance.GetEnemyData(excelId);
            // skillAttackCommand is a comma-separated config string parsed into key/value pairs;
            // the DRAGONBLESS entry must exist, because the dictionary indexer below throws when a
            // key is absent.
            Dictionary<string, string> skillAttackCommand = StringToDictionary.Parse(enemyData.skillAttackCommand, ",");

            int volume = int.Parse(skillAttackCommand["DRAGONBLESS"]);
            // The base volume is scaled by rand taken as a percentage and then floored: with a
            // base of 50 and a roll of 95, 50 * 95 / 100f = 47.5, which floors to 47. The product
            // is an int, but dividing by 100f keeps the fraction until FloorToInt.
            int rand = Random.RangeInt(90, 111);
            volume = Mathf.FloorToInt(volume * rand / 100f);

            if (Application.loadedLevelName == "03_Game")
            {
                PlayerManager.Instance.EnemySkillAttackDragonBless(
                    excelId,
                    volume,
                    enemyData.attribute
                );
            }

            return true;
        }

        /// <summary>
        /// Fires an arrow at the player. It returns false only when the player is dead; otherwise
        /// it faces the player, queues the skill sound and the E07 command, and works out damage
        /// when the config has a SHOTARROW entry. True is returned whether or not that entry
        /// exists, so without it only the sound and command are queued.
        /// </summary>
        public bool SkillShotArrow()
        {
            ExcelDataManager edmInstance = ExcelDataManager.Instance;

            if (PlayerData.IsDead)
            {
                return false;
            }

            if (!IsDriverParam("NotDIRECTION")) {
                direction = DirectionHelper.CalcHeadToward(position, PlayerData.position);
            }

            if (Application.loadedLevelName == "03_Game")
            {
                PlayerManager.Instance.StopDashMode();

                COMMAND.Helper.Add(ACTION.SYSTEM, "S03");
            }

            ExcelEnemys.Enemy enemyData = edmInstance.GetEnemyData(excelId);

            COMMAND.Helper.AddSE(enemyData.skillAttackSoundName);
            // The command's parameter is built as a small JSON object whose key "0" holds the
            // enemy's Name.
            COMMAND.DATA cd = new COMMAND.DATA(
                "E07",
                @"{""0"":""" + Name + @"""}"
            );
            // targetNo ties the command to this enemy, and FromToDirection gives it the enemy's
            // cell, the player's cell and the facing just chosen.
            cd.targetNo = enemyNo;
            cd.FromToDirection(position, PlayerData.position, direction);
            COMMAND.Helper.Add(cd);

            Dictionary<string, string> skillAttackCommand = StringToDictionary.Parse(enemyData.skillAttackCommand, ",");

            if (skillAttackCommand.ContainsKey("SHOTARROW"))
            {
                int percent = int.Parse(skillAttackCommand["SHOTARROW"]);
                DamageInfo damageInfo;

                // In the "03_Game" scene damage comes from the enemy-to-player calculation;
                // elsewhere the generic CalcDamage is run against PlayerData. Both produce a
                // DamageInfo that is scaled the same way next.
                if (Application.loadedLevelName == "03_Game") {
                    damageInfo = CalculationBattle.CalcDamageEnemyToPlayer(this, false);
                } else {
                    damageInfo = CalculationBattle.CalcDamage(this, PlayerData, false);
                }

                // SHOTARROW is a percentage applied to the damage multiplier: 150 multiplies
                // Amplifier by 1.5 and 50 halves it. Dividing by 100f keeps this in float, whereas
                // an int divide would turn 150 into 1.
                damageInfo.Amplifier = damageInfo.Amplifier * (percent / 100f);

                if (Application.loadedLevelName == "03_Game") {
                    // Only the "03_Game" scene applies the hit through PlayerManager, passing
                    // damageInfo.Num together with the enemy's attribute.
                    PlayerManager.Instance.EnemySkillAttackShotArrow(
                        excelId,
                        damageInfo.Num,
                        enemyData.attribute
                    );
                }
            }

            return true;
        }

        /// <summary>
        /// 所持金を奪う
        /// </summary>
        public bool SkillStealGold(int gold)
        {
            // Tries to steal gold and works only in the "03_Game" scene; elsewhere, or when the
            // player is dead, it returns false. The reflect check and the guard check come first,
            // and each returns true, so a blocked steal still ends as a finished action without
            // the steal request being sent.
            if (Application.loadedLevelName != "03_Game") {
                return false;
            }

            PlayerClass playerClass = PlayerManager.Instance.playerClass;

            if (playerClass.IsDead) {
                return false;
            }

            // 盗み呪い反射
            int thief_blessing = PlayerManager.Instance.GetFangProtectBurstRefrect("STEALGOLD");
            // A positive reflect value is passed to UpdateConfuse on this enemy, and the method
            // stops before the guard check or any command is queued.
            if (thief_blessing > 0) {
                UpdateConfuse(thief_blessing);
                return true;
            }

            // 守りの牙
            if (PlayerManager.Instance.FangProtectCheck("STEALGOLD", true) > 0) {
                // The guard check is reached only when nothing was reflected; a positive result
                // queues only P76 and ends the steal.
                COMMAND.Helper.Add("P76");
                return true;
            }

            if (!IsDriverParam("NotDIRECTION")) {
                // The facing comes from decision.directionAttackSkill rather than from the
                // player's position, and saveNewDirection is set to the same value so the stored
                // next facing agrees with it.
                direction = decision.directionAttackSkill;
                saveNewDirection = direction;
            }

            // playerDamagedEnemyNo is filled only while it is 0, so a number another enemy already
            // recorded there is kept.
            if (playerClass.playerDamagedEnemyNo == 0) {
                playerClass.playerDamagedEnemyNo = enemyNo;
            }

            PlayerManager.Instance.StopDashMode();

            COMMAND.Helper.Add(ACTION.SYSTEM, "S03");

            // This command carries the enemy's normal attack sound and its targetNo. It is queued
            // after S03 and before PlayerManager receives the steal request.
            COMMAND.DATA cdPlayerDamagedEnemyStart = new COMMAND.DATA();
            cdPlayerDamagedEnemyStart.SE(excelEnemyData.attackSoundName);
            cdPlayerDamagedEnemyStart.targetNo = enemyNo;
            COMMAND.Helper.Add(cdPlayerDamagedEnemyStart);

            // The request is passed as text: with gold 100 the string is "STEALGOLD,100".
            PlayerManager.Instance.EnemySkillAttackCommand(this, string.Format("STEALGOLD,{0}", gold));

            return true;
        }

        /// <summary>
        /// アイテムを奪う INVENTRYERASERT
        /// </summary>
        public bool SkillStealItem()
        {
            // Tries to take an item from the player's bag. Like the gold steal, it works only in
            // the "03_Game" scene, returns false when the player is dead, and returns true after a
            // reflect or guard check stops it. Past those checks it always queues the sound
            // command and returns true, but the item changes hands only when every condition in
            // the block below holds.
            if (Application.loadedLevelName != "03_Game") {
                return false;
            }

            PlayerClass playerClass = PlayerManager.Instance.playerClass;
            MapManager mDataManager = MapManager.Instance;

            if (playerClass.IsDead) {
                return false;
            }

            // 盗み呪い反射
            int thief_blessing = PlayerManager.Instance.GetFangProtectBurstRefrect("STEALITEM");
            if (thief_blessing > 0) {
                UpdateConfuse(thief_blessing);
                return true;
            }

            // 守りの牙
            if (PlayerManager.Instance.FangProtectCheck("STEALITEM", true) > 0) {
                COMMAND.Helper.Add("P76");
                return true;
            }

            if (!IsDriverParam("NotDIRECTION")) {
                direction = decision.directionAttackSkill;
                saveNewDirection = direction;
            }

            PlayerManager.Instance.StopDashMode();

            COMMAND.Helper.Add(ACTION.SYSTEM, "S03");

            COMMAND.DATA cdPlayerDamagedEnemyStart = new COMMAND.DATA();
            cdPlayerDamagedEnemyStart.SE(excelEnemyData.attackSoundName);
            cdPlayerDamagedEnemyStart.targetNo = enemyNo;
            COMMAND.Helper.Add(cdPlayerDamagedEnemyStart);

            {
                // The steal needs three things in turn: the enemy holds no item (haveItemNo 0),
                // the player has an item to take (itemNo above 0), and a teleport point exists,
                // where a zero POINT from FindTeleportPoint means none was found. The point is
                // found before the item is moved, so a failed search leaves the bag untouched.
                int itemNo = PlayerManager.Instance.GetRandomItemNo();
                if (haveItemNo == 0 && itemNo > 0)
                {
                    POINT warpPosition = FindTeleportPoint(true, false);
                    if (!warpPosition.IsZero)
                    {
                        // ChangeBagToEnemyItem gives the item's number as held by the enemy; only
                        // a nonzero result is stored in haveItemNo and drives the rest of the
                        // steal.
                        int eItemNo = PlayerManager.Instance.ChangeBagToEnemyItem(itemNo);
                        if (eItemNo != 0) {
                            haveItemNo = eItemNo;
                            // The E42 message carries the enemy name under "0" and the item name
                            // under "1". The name is looked up through itemDict with the new
                            // number, so this step must come after ChangeBagToEnemyItem.
                            cdPlayerDamagedEnemyStart = new COMMAND.DATA(
                                "E42",
                                @"{""0"":""" + Name + @""",""1"":""" + ExcelDataManager.Instance.GetItemName(mDataManager.itemDict[eItemNo].excelId) + @"""}"
                            );
                            cdPlayerDamagedEnemyStart.targetNo = enemyNo;
                            // Both ends of FromToDirection are the enemy's own cell, and the
                            // direction is the reverse of its current facing.
                            cdPlayerDamagedEnemyStart.FromToDirection(position, position, DirectionHelper.InvertDirection(direction));
                            COMMAND.Helper.Add(cdPlayerDamagedEnemyStart);
                            COMMAND.Helper.Add(ACTION.SYSTEM, "S12");

                            // AfterTeleport is given warpPosition only after the messages and S12
                            // are queued, and DropHaveItem is called last.
                            AfterTeleport(warpPosition);
                            DropHaveItem();
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// プレイヤーに近づくために移動する
        /// </summary>
        private bool MoveToTarget()
        {
            // Makes one step toward targetPosition, writing the cell to saveNewPosition and the
            // facing to saveNewDirection, and returns true only when a step was found. It reuses
            // routePath while that path still fits; otherwise it builds a fresh one. Each blocked
            // attempt adds to moveStopCounter, and once the counter passes 3 the enemy gives up:
            // targetPosition becomes its own cell and it turns around.
            MapManager mDataManager = MapManager.Instance;
            POINT playerPosition = PlayerData.position;

            // A cached path is reused only when it has at least two nodes, its first node is the
            // current cell and its last node is the current target. A path from an earlier
            // position or toward an old target is rebuilt below.
            if (routePath != null && routePath.Count > 1)
            {
                int endRoutePath = routePath.Count - 1;
                if (position.Equals(routePath[0].X, routePath[0].Y)
                    && targetPosition.Equals(routePath[endRoutePath].X, routePath[endRoutePath].Y)
                    )
                {
                    // routePath[1] is the next step. If the enemy can enter it, the step is taken
                    // and the head node dropped, so the list again starts at the cell being moved
                    // to, which the cache check expects on the next call.
                    if (mDataManager.IsMovableEnemy(walkflyType, routePath[1].X, routePath[1].Y)) {
                        saveNewPosition.Set(routePath[1].X, routePath[1].Y);
                        if (!IsDriverParam("NotDIRECTION")) {
                            saveNewDirection = DirectionHelper.CalcHeadToward(position, saveNewPosition);
                        }
                        routePath.RemoveAt(0);
                        return true;
                    }
                    else
                    {
                        // A blocked cached step counts toward giving up, but in ACTIVEMOVE mode
                        // the reset below is skipped, so the enemy just waits in place with its
                        // facing unchanged.
                        ++moveStopCounter;

                        if (moveStopCounter > 3 && actionMode != ENEMY.ACTION_MODE.ACTIVEMOVE)
                        {
                            // Setting targetPosition to the enemy's own cell drops the goal. The
                            // enemy stays put and, unless NotDIRECTION is set, faces the opposite
                            // way. Example: with moveStopCounter at 3, one more block raises it to
                            // 4, which passes the > 3 test.
                            targetPosition.Set(position);

                            saveNewPosition.Set(position);
                            if (!IsDriverParam("NotDIRECTION")) {
                                saveNewDirection = DirectionHelper.InvertDirection(direction);
                            }
                            return false;
                        }

                        saveNewPosition.Set(position);
                        if (!IsDriverParam("NotDIRECTION")) {
                            saveNewDirection = direction;
                        }
                        return false;
                    }
                }
            }

            // Outside the "03_Game" scene, paths come from PVPEngine.enemyManager instead of
            // EnemyManager.Instance; both get the same arguments, and the result replaces
            // routePath either way.
            if (Application.loadedLevelName == "03_Game") {
                routePath = EnemyManager.Instance.GeneratePath(
                    walkflyType,
                    position,
                    targetPosition,
                    false
                );
            } else {
                routePath = PVPEngine.enemyManager.GeneratePath(
                    walkflyType,
                    position,
                    targetPosition,
                    false
                );
            }

            // The fresh path is unusable when it is null, has only the start node, or its next
            // cell holds another enemy or the player. The short-circuit order means routePath[1]
            // is read only after Count >= 2 has been checked.
            if (routePath == null || routePath.Count < 2 || (mDataManager.mapArray[routePath[1].X, routePath[1].Y].enemyNo != 0 || playerPosition.Equals(routePath[1].X, routePath[1].Y)))
            {
                ++moveStopCounter;

                // Unlike the cached branch, this give-up applies in every action mode, ACTIVEMOVE
                // included.
                if (moveStopCounter > 3)
                {
                    targetPosition.Set(position);

                    saveNewPosition.Set(position);
                    if (!IsDriverParam("NotDIRECTION")) {
                        saveNewDirection = DirectionHelper.InvertDirection(direction);
                    }
                    return false;
                }
                else
                {
                    if (!IsDriverParam("NotDIRECTION")) {
                        saveNewDirection = direction;
                    }
                    return false;
                }
            }

            // A next cell with no enemy or player on it can still be refused by IsMovableEnemy for
            // this walk/fly type; that case is counted the same way as a blocked path.
            if (mDataManager.IsMovableEnemy(walkflyType, routePath[1].X, routePath[1].Y))
            {
                saveNewPosition.Set(routePath[1].X, routePath[1].Y);
                if (!IsDriverParam("NotDIRECTION")) {
                    saveNewDirection = DirectionHelper.CalcHeadToward(position, saveNewPosition);
                }
                routePath.RemoveAt(0);
                return true;
            }
            else
            {
                ++moveStopCounter;

                if (moveStopCounter > 3)
                {
                    targetPosition.Set(position);

                    saveNewPosition.Set(position);
                    if (!IsDriverParam("NotDIRECTION")) {
                        saveNewDirection = DirectionHelper.InvertDirection(direction);
                    }
                    return false;
                }
                else
                {
                    if (!IsDriverParam("NotDIRECTION")) {
                        saveNewDirection = direction;
                    }
                    return false;
                }
            }
        }

        

        /// <summary>
        /// プレイヤーから一番離れる位置に移動する
        /// (袋小路にも入ってくれない)
        /// </summary>
        private bool MoveToTargetForPlayerDistance()
        {
            // プレイヤー位置
            int p_x = PlayerData.position.x;
            // Picks one neighbouring cell by squared straight-line distance to the player, without
            // any path search. p_distance starts at the current cell's value. A smaller neighbour
            // empties the list, joins it and lowers the bar, while an equal one joins the list.
            // Example: enemy (5,5), player (8,5), current 9: (6,5) gives 4 and beats (6,4) and
            // (6,6) at 5, so (6,5) is chosen.
            int p_y = PlayerData.position.y;

            // 現在の位置
            float p_dx = position.x - p_x;
            float p_dy = position.y - p_y;
            float p_distance = (p_dx * p_dx) + (p_dy * p_dy);

            // 次移動可能な位置で、上記よりプレイヤーから一番離れる位置
            List<POINT> maxPosition = new List<POINT>();

            for (int i = 0; i < 8; ++i)
            {
                // Directions the current cell's walkMoveBit does not allow are skipped before any
                // distance is computed. The movability check runs only for a neighbour that would
                // enter the list.
                if ((MapManager.Instance.mapArray[position.x, position.y].walkMoveBit & (byte)DirectionHelper.dir8[i]) == 0) {
                    continue;
                }

                int posX = position.x + DirectionHelper.vec8[i, 0];
                int posY = position.y + DirectionHelper.vec8[i, 1];

                p_dx = posX - p_x;
                p_dy = posY - p_y;
                float nextDistance = (p_dx * p_dx) + (p_dy * p_dy);
                if (nextDistance < p_distance)
                {
                    if (!MapManager.Instance.IsMovableEnemy(walkflyType, posX, posY))
                    {
                        continue;
                    }
                    maxPosition.Clear();

                    maxPosition.Add(new POINT(posX, posY));

                    p_distance = nextDistance;
                }
                else if (nextDistance == p_distance)
                {
                    if (!MapManager.Instance.IsMovableEnemy(walkflyType, posX, posY))
                    {
                        continue;
                    }
                    maxPosition.Add(new POINT(posX, posY));
                }
            }
            
            if (maxPosition.Count > 0)
            {   // あった
                // One of the tied best cells is picked at random. When none qualified, the enemy
                // stays and, unless NotDIRECTION is set, turns toward the player, and false is
                // returned.
                saveNewPosition.Set(Random.Lots(ref maxPosition));
                if (!IsDriverParam("NotDIRECTION")) {
                    saveNewDirection = DirectionHelper.CalcHeadToward(position, saveNewPosition);
                }

                return true;
            }
            else
            {
                if (!IsDriverParam("NotDIRECTION")) {
                    saveNewDirection = DirectionHelper.CalcHeadToward(position, PlayerData.position);
                }

                return false;
            }
        }

        /// <summary>
        /// ターゲットをプレイヤーに向ける
        /// </summary>
        private bool SetTargetToPlayer()
        {
            // Normally the target is simply the player's current cell. With NotEXIT set, an enemy
            // that has a room (inRoomNo not 0) stays inside it while the player is in a different
            // room, and the result then comes from SetTargetToInRoom.
            if (IsDriverParam("NotEXIT") && inRoomNo != 0 && PlayerManager.Instance.playerClass.inRoomNo != inRoomNo)
            {   // プレイヤーにも出口にも反応しない場合
                return SetTargetToInRoom();
            }

            targetPosition.Set(PlayerData.position);
            return true;
        }

        /// <summary>
        /// ターゲットを部屋の出口に向ける
        /// </summary>
        private bool SetTargetToDoor()
        {
            // Aims the enemy at a door cell of its room inRoomNo. The farthest door is tried
            // first, and the first one GeneratePathForFeel can reach is kept. It returns false
            // when the enemy has no room, when it stands on a room cell with NotEXIT set, or when
            // nothing works. routePath keeps the last path generated here.
            MapManager mDataManager = MapManager.Instance;
            MAP.FLOOR[,] mapArray = mDataManager.mapArray;
            Dictionary<int, MAPROOM.DATA> roomDict = mDataManager.roomDict;


            if (inRoomNo == 0)
            {
                return false;
            }
            else if (mDataManager.mapArray[position.x, position.y].roomNo != 0 && IsDriverParam("NotEXIT"))
            {   // 一度出口から出たら部屋に戻って来ない
                return false;
            }
            else
            {
                // maskPattern keys encode a cell as y * 128 + x, so division and remainder by 128
                // recover it: key 389 gives y = 3 and x = 5. This decoding holds only while x
                // stays below 128.
                List<int> listKeyId = new List<int>(roomDict[inRoomNo].maskPattern.Keys);
                List<POINTINT> listTarget = new List<POINTINT>(listKeyId.Count);

                for (int i = 0; i < listKeyId.Count; ++i)
                {
                    int y = listKeyId[i] / 128;
                    int x = listKeyId[i] % 128;

                    // Door cells other than the one the enemy stands on are collected together
                    // with their squared distance from it.
                    if (mapArray[x, y].isDoorBit != 0 && !position.Equals(x, y))
                    {
                        listTarget.Add(new POINTINT(x, y, (int)(Mathf.Pow(position.x - x, 2) + Mathf.Pow(position.y - y, 2))));
                    }
                }

                // With no other door, the enemy looks one cell ahead in its facing. If that cell
                // belongs to a room, randPositionInRoomNo picks a cell there as the target;
                // otherwise false is returned.
                if (listTarget.Count == 0)
                {
                    POINT p_addDir = DirectionHelper.CalcAddDirection(position.x, position.y, direction);
                    if (mapArray[p_addDir.x, p_addDir.y].roomNo != 0)
                    {
                        p_addDir.Set(mDataManager.randPositionInRoomNo(p_addDir.x, p_addDir.y));
                        targetPosition.Set(p_addDir);
                        return true;
                    }
                    
                    return false;
                }

                // b.Value - a.Value sorts by descending squared distance, so with doors at 4 and
                // 25 the one at 25 is tried first.
                listTarget.Sort(delegate(POINTINT a, POINTINT b)
                                {
                                    return b.Value - a.Value;
                                });

                for (int i = 0; i < listTarget.Count; ++i)
                {
                    POINT nextTargetPosition = new POINT(listTarget[i].Point);

                    if (Application.loadedLevelName == "03_Game") {
                        // A door counts only when the path has at least two nodes, meaning a first
                        // step exists. routePath is overwritten on every attempt, so after a
                        // failed loop it holds the last result.
                        routePath = EnemyManager.Instance.GeneratePathForFeel(
                            walkflyType,
                            position,
                            nextTargetPosition
                        );
                    } else {
                        routePath = PVPEngine.enemyManager.GeneratePathForFeel(
                            walkflyType,
                            position,
                            nextTargetPosition
                        );
                    }

                    if (routePath != null && routePath.Count > 1)
                    {
                        targetPosition.Set(nextTargetPosition);
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// ターゲットを部屋の中"のみ"にする
        /// </summary>
        private bool SetTargetToInRoom()
        {
            // Picks a random cell of the enemy's room inRoomNo as the target. It returns false
            // when the enemy has no room or no cell qualifies. Flying enemies may choose FLOOR or
            // WATER cells and others only FLOOR. With NotEXIT set and the enemy on a room cell,
            // door cells are left out.
            MapManager mDataManager = MapManager.Instance;
            MAP.FLOOR[,] mapArray = mDataManager.mapArray;
            Dictionary<int, MAPROOM.DATA> roomDict = mDataManager.roomDict;


            if (inRoomNo == 0)
            {
                return false;
            }
            else
            {
                bool isExit = false;
                if (mDataManager.mapArray[position.x, position.y].roomNo != 0 && IsDriverParam("NotEXIT"))
                {   // 一度出口から出たら部屋に戻って来ない
                    isExit = true;
                }

                List<int> listKeyId = new List<int>(roomDict[inRoomNo].maskPattern.Keys);
                List<POINT> listTarget = new List<POINT>(listKeyId.Count);

                int y;
                int x;
                FLOOR.TYPE floor;
                // The two loops differ only in the floor types they accept; keys are decoded the
                // same way as in SetTargetToDoor.
                if (WalkFlyType == WALKFLY.FLY)
                {
                    for (int i = 0; i < listKeyId.Count; ++i)
                    {
                        y = listKeyId[i] / 128;
                        x = listKeyId[i] % 128;

                        floor = (FLOOR.TYPE)mapArray[x, y].floorBit;

                        if (floor == FLOOR.TYPE.FLOOR || floor == FLOOR.TYPE.WATER)
                        {
                            if (isExit && mapArray[x, y].isDoorBit != 0) {
                                continue;
                            }

                            listTarget.Add(new POINT(x, y));
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < listKeyId.Count; ++i)
                    {
                        y = listKeyId[i] / 128;
                        x = listKeyId[i] % 128;

                        floor = (FLOOR.TYPE)mapArray[x, y].floorBit;

                        if (floor == FLOOR.TYPE.FLOOR)
                        {
                            if (isExit && mapArray[x, y].isDoorBit != 0) {
                                continue;
                            }

                            listTarget.Add(new POINT(x, y));
                        }
                    }
                }

                if (listTarget.Count == 0)
                {
                    return false;
                }
                else
                {
                    targetPosition.Set(Random.Lots(ref listTarget));
                    return true;
                }
            }
        }

        /// <summary>
        /// 移動経路がある場所で出口を探し targetPosition に設定する
        /// </summary>
        public bool SetTargetToExitPathway()
        {
            // Sets targetPosition to the last cell of a way leading out from the enemy, as found
            // by PathFinder.FindOneWay2. It returns false at once on an ordinary room cell, so it
            // works only from a corridor cell (roomNo 0) or a door cell.
            MapManager mDataManager = MapManager.Instance;
            MAP.FLOOR[,] mapArray = mDataManager.mapArray;
            Dictionary<int, MAPROOM.DATA> roomDict = mDataManager.roomDict;
            // walkMoveBit is this enemy's set of allowed directions, taken through GetMapMoveBit;
            // it filters the alternative directions tried below.
            byte walkMoveBit = mDataManager.GetMapMoveBit(this);

            if (mDataManager.mapArray[position.x, position.y].roomNo != 0 && mDataManager.mapArray[position.x, position.y].isDoorBit == 0)
            {
                return false;
            }

            // The current facing is tried first; an empty result means that way is a dead end.
            List<POINT> way = mDataManager.PathFinder.FindOneWay2(position, direction);
            if (way.Count == 0)
            {   // この方向は袋小路。他へ行ってみる
                int dir8index = DirectionHelper.ConvDirectionToIndex(direction);

                List<DIRECTION> dir8list = new List<DIRECTION>(10);

                // Only the first five entries of the front6dir8 row for the current facing are
                // considered, each kept only when walkMoveBit allows it. The list is sized 10 but
                // holds at most five.
                for (int i = 0; i < 5; i++)
                {
                    if ((walkMoveBit & (byte)DirectionHelper.front6dir8[dir8index, i]) != 0)
                    {
                        dir8list.Add(DirectionHelper.front6dir8[dir8index, i]);
                    }
                }

                // Alternatives are tried in random order, and each is removed after use so none
                // repeats. The first one with a non-empty way sets the target to that way's last
                // cell. If all fail, false is returned and targetPosition is left unchanged.
                while (dir8list.Count > 0)
                {
                    DIRECTION dir = Random.Lots(ref dir8list);
                    dir8list.Remove(dir);

                    way = mDataManager.PathFinder.FindOneWay2(position, dir);
                    if (way.Count == 0)
                    {   // やっぱ袋小路
                    }
                    else
                    {
                        targetPosition.Set(way[way.Count - 1]);
                        return true;
                    }
                }

                return false;
            }
            else
            {
                targetPosition.Set(way[way.Count - 1]);
                return true;
            }
        }

        /// <summary>
        /// ターゲットをテレポート先に向ける
        /// </summary>
        private bool SetTargetToPosition(POINT nextTargetPosition)
        {
            // Accepts nextTargetPosition only on a FLOOR cell, or on a WATER cell for a flying
            // enemy; any other floor type returns false and leaves targetPosition as it was.
            // Example: a walker given a WATER cell fails the first test and, not being FLY, gets
            // false.
            MapManager mDataManager = MapManager.Instance;
            MAP.FLOOR[,] mapArray = mDataManager.mapArray;

            if (mapArray[nextTargetPosition.x, nextTargetPosition.y].floorBit != (byte)FLOOR.TYPE.FLOOR)
            {
                if (WalkFlyType != WALKFLY.FLY || mapArray[nextTargetPosition.x, nextTargetPosition.y].floorBit != (byte)FLOOR.TYPE.WATER)
                {   // 地上を歩きor飛ばない場合は、地面以外へは行けない
                    // 飛ぶ場合は、水しか行けない
                    return false;
                }
            }

            targetPosition.Set(nextTargetPosition);
            return true;
        }

        /// <summary>
        /// ターゲットを任意の1箇所に向ける
        /// </summary>
        private bool SetTargetToRandom()
        {
            // Targets one random neighbouring cell the enemy can enter, using the enemy's move
            // bits for the direction and IsMovableEnemy for the cell. With NotEXIT set on a room
            // cell, door cells are dropped. The target is one step away, so each call gives a
            // one-cell wander.
            MapManager mDataManager = MapManager.Instance;

            bool isExit = false;
            if (mDataManager.mapArray[position.x, position.y].roomNo != 0 && IsDriverParam("NotEXIT"))
            {   // 一度出口から出たら部屋に戻って来ない
                isExit = true;
            }

            byte walkMoveBit = mDataManager.GetMapMoveBit(this);

            List<POINT> targetPt = new List<POINT>(10);

            for (int i = 0; i < 8; ++i)
            {
                if ((walkMoveBit & (byte)DirectionHelper.dir8[i]) != 0)
                {
                    // Adding a DIRECTION to position gives the neighbouring cell in that
                    // direction.
                    POINT point = new POINT(position + DirectionHelper.dir8[i]);

                    if (mDataManager.IsMovableEnemy(this, point))
                    {
                        if (isExit && MapManager.Instance.mapArray[point.x, point.y].isDoorBit != 0) {
                            continue;
                        }

                        targetPt.Add(point);
                    }
                }
            }

            if (targetPt.Count == 0)
            {   // 壁などに囲まれている個体はそこに居続ける
                return false;
            }
            else
            {
                targetPosition.Set(Random.Lots(ref targetPt));
                return true;
            }
        }

        /// <summary>
        /// ターゲットを任意の直線上に向ける
        /// </summary>
        private bool SetTargetToStraight()
        {
            // Chooses the target the same way as SetTargetToRandom: one random enterable
            // neighbour, with door cells dropped under NotEXIT on a room cell.
            MapManager mDataManager = MapManager.Instance;

            bool isExit = false;
            if (mDataManager.mapArray[position.x, position.y].roomNo != 0 && IsDriverParam("NotEXIT"))
            {   // 一度出口から出たら部屋に戻って来ない
                isExit = true;
            }

            byte walkMoveBit = mDataManager.GetMapMoveBit(this);

            List<POINT> targetPt = new List<POINT>(10);

            for (int i = 0; i < 8; ++i)
            {
                if ((walkMoveBit & (byte)DirectionHelper.dir8[i]) != 0)
                {
                    POINT point = new POINT(position + DirectionHelper.dir8[i]);

                    if (mDataManager.IsMovableEnemy(this, point))
                    {
                        if (isExit && MapManager.Instance.mapArray[point.x, point.y].isDoorBit != 0) {
                            continue;
                        }

                        targetPt.Add(point);
                    }
                }
            }

            if (targetPt.Count == 0)
            {   // 壁などに囲まれている個体はそこに居続ける
                return false;
            }
            else
            {
                targetPosition.Set(Random.Lots(ref targetPt));
                return true;
            }
        }

        /// <summary>
        /// ターゲットを任意の5箇所に向ける
        /// </summary>
        private bool SetTargetToRandom5()
        {
            // Wanders forward, choosing a random cell among the five entries of the front6dir8 row
            // for the current facing. First, if a target is still pending (not the enemy's own
            // cell), the enemy does not see the player and the player is not invisible, the choice
            // is handed to SetTargetToPlayer.
            MapManager mDataManager = MapManager.Instance;
            MAP.FLOOR[,] mapArray = mDataManager.mapArray;

            if (!targetPosition.Equals(position) && !IsViewPlayer && !PlayerData.IsInvisible) {
                return SetTargetToPlayer();
            }

            bool isExit = false;
            if (mDataManager.mapArray[position.x, position.y].roomNo != 0 && IsDriverParam("NotEXIT"))
            {   // 一度出口から出たら部屋に戻って来ない
                isExit = true;
            }

            byte walkMoveBit = mDataManager.GetMapMoveBit(this);

            int index = DirectionHelper.ConvDirectionToIndex(direction);

            List<POINT> targetPt = new List<POINT>(10);

            for (int i = 0; i < 5; ++i)
            {
                if ((walkMoveBit & (byte)DirectionHelper.front6dir8[index, i]) != 0)
                {
                    // front6vec8 holds the offset that matches each front6dir8 entry, so entry i
                    // of the row gives both the permission bit and the cell.
                    POINT point = new POINT(position.x + DirectionHelper.front6vec8[index, i, 0], position.y + DirectionHelper.front6vec8[index, i, 1]);

                    // Cells holding another enemy or the player, and door cells under NotEXIT, are
                    // skipped; walls are filtered only through walkMoveBit.
                    if (mapArray[point.x, point.y].enemyNo != 0) {
                        continue;
                    }
                    else if (point.Equals(PlayerData.position))
                    {   // プレイヤーにぶつかったら停まる
                        continue;
                    }
                    else if (isExit && mapArray[point.x, point.y].isDoorBit != 0) {
                        continue;
                    }

                    targetPt.Add(point);
                }
            }

            if (targetPt.Count == 0)
            {   // 壁などに囲まれている個体はそこに居続ける
                // Finding no cell adds one to moveStopCounter; the threshold here is > 4, one
                // later than MoveToTarget's > 3. On giving up, the own cell becomes the target and
                // the facing is reversed unless NotDIRECTION is set. True is returned even though
                // the enemy does not move.
                ++moveStopCounter;
                if (moveStopCounter > 4) {
                    targetPosition.Set(position);

                    if (!IsDriverParam("NotDIRECTION")) {
                        saveNewDirection = DirectionHelper.InvertDirection(direction);
                    }
                    return true;
                }

                return false;
            }
            else
            {
                targetPosition.Set(Random.Lots(ref targetPt));
                return true;
            }
        }

        /// <summary>
        /// プレイヤーがいる部屋を感知した場合は、プレイヤーに隣接する部屋の出口に向かう
        /// </summary>
        private bool SetTargetToFeel()
        {
            // Heads for a door of the room the enemy and the player share; the farthest door is
            // tried first, and the first one GeneratePathForFeel can reach is kept. It returns
            // false off a room cell, when the enemy's room differs from the player's, when NotEXIT
            // is set on a room cell, or when no door works. Unlike SetTargetToDoor, the enemy's
            // own cell is not excluded and there is no look-ahead fallback.
            MapManager mDataManager = MapManager.Instance;
            MAP.FLOOR[,] mapArray = mDataManager.mapArray;
            Dictionary<int, MAPROOM.DATA> roomDict = mDataManager.roomDict;

            if (mDataManager.IsInRoom(position) == 0)
            {
                return false;
            }

            if (inRoomNo != PlayerData.inRoomNo)
            {
                return false;
            }
            else if (mDataManager.mapArray[position.x, position.y].roomNo != 0 && IsDriverParam("NotEXIT"))
            {   // 一度出口から出たら部屋に戻って来ない
                return false;
            }
            else
            {
                List<int> listKeyId = new List<int>(roomDict[inRoomNo].maskPattern.Keys);
                List<POINTINT> listTarget = new List<POINTINT>(listKeyId.Count);

                for (int i = 0; i < listKeyId.Count; ++i)
                {
                    int y = listKeyId[i] / 128;
                    int x = listKeyId[i] % 128;

                    if (mapArray[x, y].isDoorBit != 0)
                    {
                        listTarget.Add(new POINTINT(x, y, (int)(Mathf.Pow(position.x - x, 2) + Mathf.Pow(position.y - y, 2))));
                    }
                }

                if (listTarget.Count == 0)
                {
                    return false;
                }

                // The sort is the same descending squared distance as in SetTargetToDoor, and
                // routePath is again overwritten by every attempt.
                listTarget.Sort(delegate(POINTINT a, POINTINT b)
                                {
                                    return b.Value - a.Value;
                                });

                for (int i = 0; i < listTarget.Count; ++i)
                {
                    POINT nextTargetPosition = new POINT(listTarget[i].Point);

                    if (Application.loadedLevelName == "03_Game") {
                        routePath = EnemyManager.Instance.GeneratePathForFeel(
                            walkflyType,
                            position,
                            nextTargetPosition
                        );
                    } else {
                        routePath = PVPEngine.enemyManager.GeneratePathForFeel(
                            walkflyType,
                            position,
                            nextTargetPosition
                        );
                    }

                    if (routePath != null && routePath.Count > 1)
                    {
                        targetPosition.Set(nextTargetPosition);
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// プレイヤーと隣接する位置の場合、プレイヤーから一番離れる位置に移動する
        /// (袋小路にも入ってくれる)
        /// </summary>
        private bool SetTargetToLeavePlayer()
        {
            // Moves the enemy away from the player using the tempPlayerDistance map for its
            // walk/fly type; a value of 0 at the enemy's cell sends it to SetTargetToRandom5. It
            // prefers the neighbour with the largest map value above the current one and breaks
            // ties by the larger squared distance to the player. Failing that, it tries
            // FindTargetToNoHitTurn3 and then SetTargetToRandom5. A zero POINT means none found,
            // so cell (0,0) cannot be a result.
            MapManager mDataManager = MapManager.Instance;
            MAP.FLOOR[,] mapArray = mDataManager.mapArray;

            bool isExit = false;
            if (mDataManager.mapArray[position.x, position.y].roomNo != 0 && IsDriverParam("NotEXIT"))
            {   // 一度出口から出たら部屋に戻って来ない
                isExit = true;
            }

            // 現在地から見えているプレイヤーまでの距離
            int viewPlayerDistance = 0;
            if (Application.loadedLevelName == "03_Game") {
                viewPlayerDistance = EnemyManager.Instance.tempPlayerDistance[walkflyType].GetValue(
                    position.x,
                    position.y,
                    DIRECTION.NONE
                );
            } else {
                viewPlayerDistance = PVPEngine.enemyManager.tempPlayerDistance[walkflyType].GetValue(
                    position.x,
                    position.y,
                    DIRECTION.NONE
                );
            }

            if (viewPlayerDistance == 0) {
                return SetTargetToRandom5();
            }

            // プレイヤーの位置
            int p_x = PlayerData.position.x;
            int p_y = PlayerData.position.y;

            // 現在地からプレイヤーまでの距離(距離が短い場所が比較条件)
            float p_comparison = Mathf.Pow(position.x - p_x, 2) + Mathf.Pow(position.y - p_y, 2);

            // Fliers use flyMoveBit and everyone else uses walkMoveBit, both read straight from
            // the current map cell.
            byte walkMoveBit = mapArray[position.x, position.y].walkMoveBit;
            if (WalkFlyType == WALKFLY.FLY) {
                walkMoveBit = mapArray[position.x, position.y].flyMoveBit;
            }

            POINT p2 = new POINT();
            // Standing on a door of the player's room, the loop keeps the last neighbour that lies
            // outside every room and is allowed by the move bits. With isExit set, every neighbour
            // is skipped and this case is passed over.
            if (mapArray[position.x, position.y].isDoorBit != 0 && mapArray[position.x, position.y].roomNo == PlayerData.inRoomNo)
            {   // 感知の確認のためにプレイヤーのいる部屋から出ようとしたが、プレイヤーが部屋に戻って来た
                // きっと目と目が合ったのでならば、出口からまっすぐ遠ざかる

                for (int i = 0; i < 8; ++i)
                {
                    int nextPointX = position.x + DirectionHelper.vec8[i, 0];
                    int nextPointY = position.y + DirectionHelper.vec8[i, 1];

                    if (mapArray[nextPointX, nextPointY].roomNo != 0) {
                        continue;
                    }
                    else if ((walkMoveBit & (byte)DirectionHelper.dir8[i]) == 0) {
                        continue;
                    }
                    else if (isExit)
                    {
                        continue;
                    }

                    p2 = new POINT(nextPointX, nextPointY);
                }

                if (!p2.IsZero)
                {
                    // The facing is changed only for the SetTargetToExitPathway call, which
                    // searches along direction, and is then restored; true is returned whatever
                    // that call reports.
                    DIRECTION prevDir = direction;
                    direction = DirectionHelper.CalcHeadToward(position, p2);

                    SetTargetToExitPathway();

                    direction = prevDir;

                    return true;
                }
            }

            p2 = new POINT();
            for (int i = 0; i < 8; ++i)
            {
                int nextPointX = position.x + DirectionHelper.vec8[i, 0];
                int nextPointY = position.y + DirectionHelper.vec8[i, 1];

                if ((walkMoveBit & (byte)DirectionHelper.dir8[i]) == 0) {
                    continue;
                }

                if (isExit && mapArray[nextPointX, nextPointY].isDoorBit != 0)
                {
                    continue;
                }

                int nextViewPlayerDistance = 0;
                if (Application.loadedLevelName == "03_Game") {
                    nextViewPlayerDistance = EnemyManager.Instance.tempPlayerDistance[walkflyType].GetValue(
                        nextPointX,
                        nextPointY,
                        DIRECTION.NONE
                    );
                } else {
                    nextViewPlayerDistance = PVPEngine.enemyManager.tempPlayerDistance[walkflyType].GetValue(
                        nextPointX,
                        nextPointY,
                        DIRECTION.NONE
                    );
                }

                // Neighbours with map value 0 are ignored. A higher value than the best so far
                // wins if the cell is movable, and an equal value wins only when its squared
                // distance to the player is larger. Example: current 3, neighbours valued 4 and 4
                // at squared distances 5 and 8: the first sets the best, and the second replaces
                // it because 8 > 5.
                if (nextViewPlayerDistance > 0)
                {   // 現在地よりプレイヤーから遠い
                    if (nextViewPlayerDistance > viewPlayerDistance)
                    {   // 比較対象は更新、保存は再度チェック
                        if (!mDataManager.IsMovableEnemy(walkflyType, nextPointX, nextPointY)) {
                            continue;
                        }

                        viewPlayerDistance = nextViewPlayerDistance;
                        p2.Set(nextPointX, nextPointY);

                        p_comparison = (float)(Mathf.Pow(nextPointX - p_x, 2) + Mathf.Pow(nextPointY - p_y, 2));
                    }
                    else if (nextViewPlayerDistance == viewPlayerDistance)
                    {   // 同じで、なおかつ更に離れてたらとっておく
                        float nextComparison = (float)(Mathf.Pow(nextPointX - p_x, 2) + Mathf.Pow(nextPointY - p_y, 2));
                        if (nextComparison > p_comparison)
                        {
                            if (!mDataManager.IsMovableEnemy(walkflyType, nextPointX, nextPointY)) {
                                continue;
                            }

                            p2.Set(nextPointX, nextPointY);
                            p_comparison = nextComparison;
                        }
                    }
                }
            }

            if (!p2.IsZero)
            {
                targetPosition.Set(p2);
                return true;
            }
            else
            {   // フォローに到達しなかったっぽい？　とにかく移動範囲を5箇所に絞ればなんとか…
                // FindTargetToNoHitTurn3 returns a zero POINT unless decision.distanceToPlayer is
                // 1, so this fallback only helps in that case.
                p2.Set(FindTargetToNoHitTurn3());
                if (!p2.IsZero)
                {
                    targetPosition.Set(p2);
                    return true;
                }

                return SetTargetToRandom5();
            }
        }

        /// <summary>
        /// 1マス隣接でなくても離れているのを維持する：現在位置はプレイヤーから一番離れているか
        /// </summary>
        private bool IsTargetToLeavePlayer()
        {
            // Returns true when the enemy's cell has value 0 in tempPlayerDistance, or when some
            // neighbour allowed by the move bits has a larger nonzero value, is movable and is not
            // a door excluded under NotEXIT. Otherwise it returns false, and it changes no state.
            MapManager mDataManager = MapManager.Instance;
            MAP.FLOOR[,] mapArray = mDataManager.mapArray;

            int viewPlayerDistance = 0;
            if (Application.loadedLevelName == "03_Game") {
                viewPlayerDistance = EnemyManager.Instance.tempPlayerDistance[walkflyType].GetValue(
                    position.x,
                    position.y,
                    DIRECTION.NONE
                );
            } else {
                viewPlayerDistance = PVPEngine.enemyManager.tempPlayerDistance[walkflyType].GetValue(
                    position.x,
                    position.y,
                    DIRECTION.NONE
                );
            }

            if (viewPlayerDistance == 0) {
                return true;
            }

            byte walkMoveBit = mapArray[position.x, position.y].walkMoveBit;
            if (WalkFlyType == WALKFLY.FLY) {
                walkMoveBit = mapArray[position.x, position.y].flyMoveBit;
            }

            bool isExit = false;
            if (mDataManager.mapArray[position.x, position.y].roomNo != 0 && IsDriverParam("NotEXIT"))
            {   // 一度出口から出たら部屋に戻って来ない
                isExit = true;
            }

            for (int i = 0; i < 8; ++i)
            {
                int nextPointX = position.x + DirectionHelper.vec8[i, 0];
                int nextPointY = position.y + DirectionHelper.vec8[i, 1];

                if ((walkMoveBit & (byte)DirectionHelper.dir8[i]) == 0) {
                    continue;
                }

                int nextViewPlayerDistance = 0;
                if (Application.loadedLevelName == "03_Game") {
                    nextViewPlayerDistance = EnemyManager.Instance.tempPlayerDistance[walkflyType].GetValue(
                        nextPointX,
                        nextPointY,
                        DIRECTION.NONE
                    );
                } else {
                    nextViewPlayerDistance = PVPEngine.enemyManager.tempPlayerDistance[walkflyType].GetValue(
                        nextPointX,
                        nextPointY,
                        DIRECTION.NONE
                    );
                }

                if (nextViewPlayerDistance > 0)
                {   // 現在地よりプレイヤーから遠い
                    if (nextViewPlayerDistance > viewPlayerDistance)
                    {   // 遠い所に移動できたらtrueになる
                        if (!mDataManager.IsMovableEnemy(walkflyType, nextPointX, nextPointY)) {
                            continue;
                        }
                        else if (isExit && mapArray[nextPointX, nextPointY].isDoorBit != 0) {
                            continue;
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// プレイヤーに隣接していない、現在位置から7×7の範囲で、
        /// プレイヤーから一番離れていて現在位置から近い場所を探す
        /// </summary>
        private POINT FindTargetToNoHitTurn3()
        {
            // Searches the 7×7 square around the enemy for a cell in its own room that is more
            // than one cell from the player on some axis. The cell must also have a floor the
            // enemy can stand on and must not be a door excluded under NotEXIT. A zero POINT comes
            // back when decision.distanceToPlayer is not 1 or nothing qualifies.
            MAP.FLOOR[,] mapArray = MapManager.Instance.mapArray;

            POINT pp = PlayerData.position;
            if (decision.distanceToPlayer != 1)
            {   // 付かず離れずの距離にいるならOK
                return new POINT();
            }

            bool isExit = false;
            if (mapArray[position.x, position.y].roomNo != 0 && IsDriverParam("NotEXIT"))
            {   // 一度出口から出たら部屋に戻って来ない
                isExit = true;
            }

            List<POINT> nextPositions = new List<POINT>(10);

            double tpDistance = double.MinValue;
            double spDistance = double.MaxValue;
            for (int y = -3; y <= 3; ++y)
            {
                for (int x = -3; x <= 3; ++x)
                {
                    if (x == 0 && y == 0) {
                        continue;
                    }

                    // dx and dy are the candidate's offset from the player (candidate minus
                    // player), and the cell is kept only if either lies outside -1..1. Example:
                    // enemy (10,10), player (11,10), x = -2, y = 0: dx = 10 - 11 - 2 = -3, so
                    // (8,10) is kept.
                    int dx = position.x - pp.x + x;
                    int dy = position.y - pp.y + y;
                    if (dx < -1 || dx > 1 || dy < -1 || dy > 1)
                    {   // 隣接してないなら
                        POINT p = new POINT(position.x + x, position.y + y);
                        // Bounds are checked before mapArray is indexed, since the window can
                        // reach past the map edge.
                        if (!p.InMapPoint())
                        {
                            continue;
                        }
                        else if (mapArray[p.x, p.y].roomNo != inRoomNo)
                        {   // 現状の部屋外は移動先候補として考えない
                            continue;
                        }
                        else if (isExit && mapArray[p.x, p.y].isDoorBit != 0) {
                            continue;
                        }

                        // Walls, rock walls and NONE are refused for every enemy; WATER is refused
                        // only for enemies that do not fly.
                        FLOOR.TYPE nextFloorType = (FLOOR.TYPE)mapArray[p.x, p.y].floorBit;
                        if (WalkFlyType == WALKFLY.FLY)
                        {
                            if (nextFloorType == FLOOR.TYPE.WALL || nextFloorType == FLOOR.TYPE.ROCKWALL || nextFloorType == FLOOR.TYPE.NONE)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (nextFloorType == FLOOR.TYPE.WALL || nextFloorType == FLOOR.TYPE.ROCKWALL || nextFloorType == FLOOR.TYPE.NONE || nextFloorType == FLOOR.TYPE.WATER)
                            {
                                continue;
                            }
                        }

                        // ■プレイヤーからの距離(遠い部分が勝利)
                        double nppdl = Mathf.Pow(pp.x - p.x, 2) + Mathf.Pow(pp.y - p.y, 2);
                        // ■現在位置からの距離(近い部分が勝利)
                        double tpdl = Mathf.Pow(position.x - p.x, 2) + Mathf.Pow(position.y - p.y, 2);

                        // A candidate replaces the best only when it is at least as far from the
                        // player and at least as near the enemy; an exact tie on both adds it
                        // instead. The MinValue and MaxValue starts let the first valid cell win.
                        // Example: best is player 9, self 4; a cell at 13 and 4 replaces it, while
                        // one at 13 and 8 is ignored.
                        if (nppdl == tpDistance && tpdl == spDistance)
                        {
                            nextPositions.Add(p);
                        }
                        else if (nppdl >= tpDistance && tpdl <= spDistance)
                        {
                            tpDistance = nppdl;
                            spDistance = tpdl;

                            nextPositions.Clear();
                            nextPositions.Add(p);
                        }
                    }
                }
            }

            if (nextPositions.Count == 0)
            {
                return new POINT();
            }
            else
            {
                // Ties between equally good cells are broken at random.
                return Random.Lots(ref nextPositions);
            }
        }
    }
}
