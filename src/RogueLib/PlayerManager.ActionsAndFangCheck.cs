/*
 * Turns player requests into game effects on the shared map and enemy state. Most public setters
 * only record a pending turn command in commandParams. The auto-move methods build a route over
 * gridData with A* and feed it to InputManager as emulated direction bitmasks. Sling and arrow
 * flight walk square by square over MapManager.Instance.mapArray, and equipped fang passive skills
 * fire at floor start, on each floor and on enchant checks. Entering an unvisited room or an aisle
 * square that still carries its bonus bit adds to playerClass.satiety and posts a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RogueLib.PLAYER;
using RogueLib.ENEMY;
using RogueLib.COMMAND;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RogueLib
{
    public partial class PlayerManager
    {
        #region スペシャル実行
        /// <summary>
        /// Builds a Special from the item's JSON and runs it at once. With a target, the JSON is
        /// rewritten to self scope, and special_throw replaces special. Targets are then searched
        /// from the target's position and direction, but Execute still takes the player's position
        /// and direction as its origin. Returns the executed Special to the caller.
        /// </summary>
        private Special executeSpecialItem(ExcelItems.Item excelItemData, EnemyClass target = null)
        {
            JObject paramJson = excelItemData.paramJson ;
            if( target != null ){
                // DeepClone keeps the edits below away from excelItemData.paramJson. Without it,
                // scope self would stay on the item's shared JSON for later uses that have no
                // target.
                paramJson = paramJson.DeepClone() as JObject ;
                paramJson["scope"] = "self" ;
				// The throw variant replaces special only when the item defines special_throw;
				// otherwise the normal special runs with self scope.
				if(paramJson["special_throw"] != null) {
					paramJson["special"] = paramJson["special_throw"] ;
				}
            }

            Special special = RogueLib.SpecialUtil.CreateSpecialFromSkillJson( paramJson, MapManager.Instance );

            List<POINT> ret ;
            if( target != null ){
              ret = special.Scope.FindTargets( target.position, target.direction );
            }else{
              ret = special.Scope.FindTargets(playerClass.position, playerClass.direction);
            }

			// For a straight scope, the player's facing is locked as soon as any found point is
			// not the player's own square. An empty list, or one holding only the player's square,
			// leaves isLockDirectionFlag untouched.
			if( special.Scope.Scope == SpecialScope.ScopeType.STRAIGHT ){
				for( int i=0 , n=ret.Count ; i<n ; ++i ){
					if( playerClass.position.Equals(ret[i]) ){
						continue ;
					}else{
						playerClass.isLockDirectionFlag = true ;
						break ;
					}
				}
	        }

            // Executes with the point list found above, even when that list is empty.
            special.Execute(playerClass.position, ret, playerClass.direction);
            return special;
        }
        #endregion

        #region スリングスキル
        /// <summary>
        /// Predicts where a sling shot stops, without touching any enemy, by walking the same path
        /// that slingEffectItem uses. Returns the enemy square on a non-piercing hit, or the square
        /// before the stop when nothing was hit and disappear is set. Every other case returns
        /// (0,0). A piercing shot that passes an enemy also returns (0,0), because isCollisionFlag
        /// is then true.
        /// </summary>
        private POINT checkSlingEffectItem(int itemNo, ExcelItems.Item excelItemData)
        {
            bool pierce = false;
            bool disappear = false;
            int range = 255;

            // The param text is split on commas into key/value pairs. Keys containing spell are
            // skipped, and keys other than range, pierce and disappear are ignored.
            Dictionary<string, string> paramList = PellevoLib.CS.StringToDictionary.Parse(excelItemData.param, ",");
            foreach (KeyValuePair<string, string> param in paramList)
            {
                if (param.Key.Contains("spell"))
                {
                }
                else if (param.Key == "range")
                {
                    // int.Parse throws on a non-numeric range value, so a malformed param stops
                    // the prediction.
                    range = int.Parse(param.Value);
                }
                else if (param.Key == "pierce")
                {
                    // The match is case-sensitive Contains, so "TRUE" or "xTRUEx" enable the flag
                    // while "true" does not.
                    pierce = param.Value.Contains("TRUE") ? true : false;
                }
                else if (param.Key == "disappear")
                {
                    disappear = param.Value.Contains("TRUE") ? true : false;
                }
            }

            int pos_x = playerClass.position.x;
            int pos_y = playerClass.position.y;
            int dir = DirectionHelper.ConvDirectionToIndex(playerClass.direction);
            POINT pos = new POINT(0, 0);
            int slingCount = 0;
            bool isCollisionFlag = false;
            // Each pass steps one square along vec8 for the facing index. The walk checks no array
            // bounds, so it stays inside mapArray only while a bit-16 square or the range limit
            // comes first.
            while (true)
            {
                pos_x += DirectionHelper.vec8[dir, 0];
                pos_y += DirectionHelper.vec8[dir, 1];

                // A square with bit 16 of floorBit set ends the flight before its enemy check, so
                // an enemy on such a square is never hit.
                if ((MapManager.Instance.mapArray[pos_x, pos_y].floorBit & 16) != 0)
                {
                    break;
                }
                else if (MapManager.Instance.mapArray[pos_x, pos_y].enemyNo != 0)
                {
                    // The flag is set even for a piercing shot, which keeps the disappear branch
                    // below from running after any enemy was passed.
                    isCollisionFlag = true;
                    if (pierce == false)
                    {
                        pos.Set(pos_x, pos_y);
                        break;
                    }
                }

                // The count rises after the square is checked, so up to range+1 squares are looked
                // at. With range 2, squares 1, 2 and 3 are checked, and the loop breaks when the
                // count reaches 3.
                slingCount++;
                if (slingCount > range)
                {
                    break;
                }
            }

            if (isCollisionFlag == false)
            {
                if (disappear == true)
                {
                    // Steps back one square from where the loop stopped, so a wall stop yields the
                    // last open square. For example, if the walk stopped at a wall at (9,5) with
                    // offset (1,0), the result is (8,5).
                    pos_x -= DirectionHelper.vec8[dir, 0];
                    pos_y -= DirectionHelper.vec8[dir, 1];
                    pos.Set(pos_x, pos_y);
                }
            }
            return pos;
        }

        /// <summary>
        /// Applies a sling shot: it walks the same path as checkSlingEffectItem, but damages each
        /// enemy it reaches and removes any that die. A non-piercing shot stops at the first enemy,
        /// and a piercing one goes on to hit later ones. When nothing was hit and disappear is set,
        /// the item is thrown from the player's square and placed on the floor where that throw
        /// ends.
        /// </summary>
        private void slingEffectItem(int itemNo, ExcelItems.Item excelItemData)
        {
            bool pierce = false;
            bool disappear = false;
            int range = 255;

            Dictionary<string, string> paramList = PellevoLib.CS.StringToDictionary.Parse(excelItemData.param, ",");
            foreach (KeyValuePair<string, string> param in paramList)
            {
                // Unlike the prediction, this parse has no spell branch; keys are matched exactly.
                if (param.Key == "range")
                {
                    range = int.Parse(param.Value);
                }
                else if (param.Key == "pierce")
                {
                    pierce = param.Value.Contains("TRUE") ? true : false;
                }
                else if (param.Key == "disappear")
                {
                    disappear = param.Value.Contains("TRUE") ? true : false;
                }
            }

            int pos_x = playerClass.position.x;
            int pos_y = playerClass.position.y;
            int dir = DirectionHelper.ConvDirectionToIndex(playerClass.direction);

            int slingCount = 0;
            bool isCollisionFlag = false;
            while (true)
            {
                pos_x += DirectionHelper.vec8[dir, 0];
                pos_y += DirectionHelper.vec8[dir, 1];

                if ((MapManager.Instance.mapArray[pos_x, pos_y].floorBit & 16) != 0)
                {
                    break;
                }
                else if (MapManager.Instance.mapArray[pos_x, pos_y].enemyNo != 0)
                {
                    isCollisionFlag = true;
                    // enemyNo in the map cell is the index into
                    // EnemyManager.Instance.enemyClasses.
                    int enemyNo = (int)MapManager.Instance.mapArray[pos_x, pos_y].enemyNo;
                    EnemyClass targetEnemy = EnemyManager.Instance.enemyClasses[enemyNo];
                    // Marks the player as the last attacker before the hit is applied, so the kill
                    // check below can credit the player.
                    targetEnemy.IsLastAttackedPlayer = true;
                    targetEnemy.WasAttackedSlingItem(excelItemData.id);

                    // The death check follows each hit, so with pierce several enemies can be
                    // killed in one shot, each through KilledEnemy.
                    if (targetEnemy.IsDead == true)
                    {
                        KilledEnemy(enemyNo, true, true);
                    }

                    if (pierce == false)
                    {
                        break;
                    }
                }

                slingCount++;
                if (slingCount > range)
                {
                    break;
                }
            }

            if (isCollisionFlag == false)
            {
                if (disappear == true)
                {
                    pos_x -= DirectionHelper.vec8[dir, 0];
                    pos_y -= DirectionHelper.vec8[dir, 1];
                    POINTINT throw_pos, end_rebound_pos;
                    // The landing point comes from throwPlayer starting at the player's own
                    // position and facing with a zero fourth argument, not from pos_x and pos_y.
                    MapManager.Instance.throwPlayer(playerClass.position.x, playerClass.position.y, playerClass.direction, 0, out throw_pos, out end_rebound_pos);
                    // The item is placed on the floor only when throw_pos.Value is 0 and both
                    // coordinates are nonzero; in any other case no floor drop happens here.
                    if (throw_pos.Value == 0 && throw_pos.x != 0 && throw_pos.y != 0)
                    {
                        throwSlingItemToFloor(itemNo, throw_pos);
                    }
                }
            }
        }
        #endregion

        #region プレイヤー行動60種類
        /// <summary>
        /// Each queue setter follows one rule: slot 0 of commandParams holds the pending turn state
        /// and slot 1 its operand. A write happens only while slot 0 is NONE, so the first command
        /// queued wins and later calls are ignored.
        /// </summary>
        public void setItemSwing(int itemNo)
        {
            if (commandParams[0] == (int)GlobalDefine.TURN_STATE.NONE)
            {
                commandParams[0] = (int)GlobalDefine.TURN_STATE.ATTACK;
                commandParams[1] = itemNo;
            }
        }

        public void setItemShot(int itemNo)
        {
            if (commandParams[0] == (int)GlobalDefine.TURN_STATE.NONE)
            {
                commandParams[0] = (int)GlobalDefine.TURN_STATE.SHOT;
                commandParams[1] = itemNo;
            }
        }

        /// <summary>
        /// No operand is written, so slot 1 keeps whatever value it already held.
        /// </summary>
        public void setItemPickUp()
        {
            if (commandParams[0] == (int) GlobalDefine.TURN_STATE.NONE)
            {
                commandParams[0] = (int)GlobalDefine.TURN_STATE.PICKUP;
            }
        }

        public void setUnderFoot()
        {
            if (commandParams[0] == (int) GlobalDefine.TURN_STATE.NONE)
            {
                commandParams[0] = (int)GlobalDefine.TURN_STATE.UNDERFOOT;
            }
        }

        public void setItemDrop(int itemBagNo)
        {
            if (commandParams[0] == (int) GlobalDefine.TURN_STATE.NONE)
            {
                commandParams[0] = (int)GlobalDefine.TURN_STATE.DROP;
                commandParams[1] = itemBagNo;
            }
        }

        public void setItemThrow(int itemBagNo)
        {
            if (commandParams[0] == (int) GlobalDefine.TURN_STATE.NONE)
            {
                commandParams[0] = (int)GlobalDefine.TURN_STATE.THROW;
                commandParams[1] = itemBagNo;
            }
        }
        public void setItemUse(int itemBagNo)
        {
            if (commandParams[0] == (int)GlobalDefine.TURN_STATE.NONE)
            {
                commandParams[0] = (int)GlobalDefine.TURN_STATE.USE;
                commandParams[1] = itemBagNo;
            }
        }

        /// <summary>
        /// The operand is the item number lying on the player's square at queue time, which may be
        /// 0 if the square is empty.
        /// </summary>
        public void setFloorItemThrow()
        {
            if (commandParams[0] == (int)GlobalDefine.TURN_STATE.NONE)
            {
                commandParams[0] = (int)GlobalDefine.TURN_STATE.THROW_FLOOR_ITEM;
                commandParams[1] = (int)MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].itemNo;
            }
        }
        public void setFloorItemUse()
        {
            if (commandParams[0] == (int)GlobalDefine.TURN_STATE.NONE)
            {
                commandParams[0] = (int)GlobalDefine.TURN_STATE.USE_FLOOR_ITEM;
                commandParams[1] = (int)MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].itemNo;
            }
        }
        /// <summary>
        /// The bag index must be 1 through MAX_BAGSIZE inclusive. Out-of-range values return after
        /// logging, before the queue state is even looked at.
        /// </summary>
        public void setFloorItemPickupAndPutDownBagItem(int itemBagNo)
        {
            Debug.Log("setFloorItemPickupAndPutDownBagItem:"+itemBagNo);
            if (itemBagNo <= 0 || itemBagNo > PLAYER.CONST.MAX_BAGSIZE )
            {
                return;
            }
            if (commandParams[0] == (int)GlobalDefine.TURN_STATE.NONE)
            {
                commandParams[0] = (int)GlobalDefine.TURN_STATE.ITEM_CHANGE;
                commandParams[1] = itemBagNo;
            }
        }

        /// <summary>
        /// Adds one unit of an item by its code straight away, bypassing the turn queue. An empty
        /// code or an unknown code does nothing.
        /// </summary>
        public void setItemAdd(string itemCode)
        {
            if (itemCode == string.Empty)
            {
                return;
            }
            ExcelItems.Item excelItemData = ExcelDataManager.Instance.GetItemFromItemCode(itemCode);
            if (excelItemData == null)
            {
                return;
            }
            int addCount = 1;
            // fittingType is matched as a substring, and arrow is tested before money. Arrows
            // raise the count by one and are capped at 99, so 98 becomes 99 and 99 stays 99.
            if (excelItemData.fittingType.Contains("arrow"))
            {
                playerClass.arrow += addCount;
                if (playerClass.arrow > 99)
                {
                    playerClass.arrow = 99;
                }
                Helper.Add(COMMAND.ACTION.NOTIFICATION, "P26");
            }
            else if (excelItemData.fittingType.Contains("money"))
            {
            }
            else
            {
                // A zero result from findNewItemNoForBag skips the add and its notification
                // without any message.
                int itemNo = findNewItemNoForBag();
                if (itemNo != 0)
                {
                    PLAYER.BAG bagItem = new PLAYER.BAG();
                    bagItem.itemNo = itemNo;
                    bagItem.excelId = excelItemData.id;
                    bagItem.durability = excelItemData.durability;
                    // Stackable items (margeCount above 0) start with stackCount 1, and all others
                    // start with 0.
                    if (excelItemData.margeCount > 0)
                    {
                        bagItem.stackCount = addCount;
                    }
                    else
                    {
                        bagItem.stackCount = 0;
                    }
                    addInventory(bagItem);
                    Helper.Add(COMMAND.ACTION.NOTIFICATION, "P26");
                }
            }
        }
        #endregion

        #region スキル
        /// <summary>
        /// Queues a skill with the same first-command-wins rule; slot 1 holds skillNo.
        /// </summary>
        public void setSkill(int skillNo)
        {
            if (commandParams[0] == (int)GlobalDefine.TURN_STATE.NONE)
            {
                commandParams[0] = (int)GlobalDefine.TURN_STATE.SKILL;
                commandParams[1] = skillNo;
            }
        }
        #endregion

        #region プレイヤー方向再計算（混乱用）
        /// <summary>
        /// Pure helper: it returns the direction unchanged, or its inverse when turnFlag is true,
        /// and changes no player state.
        /// </summary>
        public DIRECTION setPlayerDirection(DIRECTION direction, bool turnFlag)
        {
            if (turnFlag == false)
            {
                return direction;
            }
            return DirectionHelper.InvertDirection(direction);
        }
        #endregion

        #region プレイヤーオートセット
        /// <summary>
        /// Plans a route to (_x,_y) over the whole map and queues each step as emulated input.
        /// While confused, it queues 1024 and returns null without planning. It also returns null
        /// when the target is the player's own square, has walkMoveBit 0, or no path of two or more
        /// nodes is found. Otherwise it returns the route squares, with the start square left out.
        /// </summary>
        public List<POINT> setAutoFarMove(int _x, int _y)
        {
            InputManager inputManager = InputManager.Instance;
            if (playerClass.IsConfuse == true)
            {
                inputManager.AddEmurate(1024);
                return null;
            }

            if (playerClass.position.Equals(_x, _y) == true)
            {
                return null;
            }

            if (MapManager.Instance.mapArray[_x, _y].walkMoveBit == 0)
            {
                return null;
            }
            int i, j;
            for (i = 0; i < MAP.CONST.MAX_HEIGHT; i++) {
                for (j = 0; j < MAP.CONST.MAX_WIDTH; j++) {
                    // The comparison is an exact equality with 1, so a square whose floorBit has
                    // any other bit set is reset and left out of the plan.
                    if( MapManager.Instance.mapArray[j, i].floorBit != 1 )
                    {
                        gridData[j, i].Reset();
                        continue ;
                    }
                    if (MapManager.Instance.mapArray[j, i].enemyNo != 0)
                    {
                        EnemyClass enemy = EnemyManager.Instance.enemyClasses[(int)MapManager.Instance.mapArray[j, i].enemyNo];
                        // Only enemies with the ROCK driver param alter the grid: their square is
                        // reset and given cost 20. Other enemies' squares are costed like any
                        // floor square.
                        if (enemy.IsContainsDriverParam("ROCK"))
                        {
                            gridData[j, i].Reset();
                            gridData[j, i].cost = 20;
                            continue;
                        }
                    }
                    gridData[j, i].direction = MapManager.Instance.mapArray[j, i].walkMoveBit;
                    // A trap costs 20 only when it exists and is visible; hidden traps cost 1 like
                    // plain floor.
                    if (MapManager.Instance.mapArray[j, i].trapExcelId != 0
                    && MapManager.Instance.mapArray[j, i].isViewTrapBit != 0 )
                    {
                        gridData[j, i].cost = 20;
                    }
                    else
                    {
                        gridData[j, i].cost = 1;
                    }
                }
            }

            List<RogueLib.Algorithm.AStar.PathFinderNode> foundPath = RoutePath.FindPathForStraightlineDistance(ref gridData,
                                                                    playerClass.position,
                                                                    new POINT(_x, _y), false, 1000);

            if (foundPath == null || foundPath.Count <= 1)
            {
                return null;
            }

            DIRECTION prev_dir = DIRECTION.NONE;
            POINT previewPOINT = new POINT( playerClass.position ) ;
            List<POINT> returnRoute = new List<POINT>();
            // Index 0 of the path is skipped as the player's own square; each later node is
            // compared with the one before to get its step direction.
            for (int in_count = foundPath.Count, success_roop = 1; success_roop < in_count; success_roop++)
            {
                POINT nextPOINT;
                RogueLib.Algorithm.AStar.PathFinderNode nextNode = foundPath[success_roop];
                nextPOINT = new POINT(nextNode.X , foundPath[success_roop].Y);
                returnRoute.Add(nextPOINT);

                prev_dir = DirectionHelper.CalcAdjoinDirection(previewPOINT, nextPOINT);

                // Direction bits are 1 north, 2 south, 4 west and 8 east, and diagonals combine
                // two of them: NORTHEAST queues 8|1 = 9 and SOUTHWEST 4|2 = 6. A step that matches
                // none of the eight directions queues nothing.
                if (prev_dir == DIRECTION.NORTH){inputManager.AddEmurate(1);
                }else if (prev_dir == DIRECTION.SOUTH){inputManager.AddEmurate(2);
                }else if (prev_dir == DIRECTION.WEST){inputManager.AddEmurate(4);
                }else if (prev_dir == DIRECTION.EAST){inputManager.AddEmurate(8);
                }else if (prev_dir == DIRECTION.NORTHWEST){inputManager.AddEmurate(4 | 1);
                }else if (prev_dir == DIRECTION.SOUTHWEST){inputManager.AddEmurate(4 | 2);
                }else if (prev_dir == DIRECTION.SOUTHEAST){inputManager.AddEmurate(8 | 2);
                }else if (prev_dir == DIRECTION.NORTHEAST){inputManager.AddEmurate(8 | 1);
                }
                previewPOINT = nextPOINT;
            }
            return returnRoute;
        }

        /// <summary>
        /// Same contract as setAutoFarMove, but planning sees only a window of x±3 and y±5 around
        /// the player. For a player at (10,10), that means x 7..13 and y 5..15. Any target outside
        /// the window keeps a reset grid cell.
        /// </summary>
        public List<POINT> setAutoNearMove(int _x, int _y)
        {
            InputManager inputManager = InputManager.Instance;
            if (playerClass.IsConfuse == true)
            {
                inputManager.AddEmurate(1024);
                return null;
            }

            if (playerClass.position.Equals(_x, _y) == true) {
                return null;
            }

            if (MapManager.Instance.mapArray [_x, _y].walkMoveBit == 0) {
                return null;
            }

			int i, j;
            // The whole grid is reset first so that no cells from an earlier plan leak outside the
            // window.
            for (i = 0; i < MAP.CONST.MAX_HEIGHT; i++) {
                for (j = 0; j < MAP.CONST.MAX_WIDTH; j++) {
                    gridData[j, i].Reset();
                }
            }

            for ( i = playerClass.position.y - 5; i <= playerClass.position.y + 5 ; i++) {
                for (j = playerClass.position.x - 3; j <= playerClass.position.x + 3; j++) {
                    if ( POINTHelper.InMapArray(j,i))
                    {
                        if (MapManager.Instance.mapArray[j, i].floorBit == 1 )
                        {
                            if (MapManager.Instance.mapArray[j, i].enemyNo != 0)
                            {
                                EnemyClass enemy = EnemyManager.Instance.enemyClasses[(int)MapManager.Instance.mapArray[j, i].enemyNo];
                                // Unrevealed TRAPGOLD enemies and enemies in HIDE mode fall
                                // through to normal costing, so their squares count the same as
                                // empty floor.
                                if ( enemy.IsDriverParam("TRAPGOLD") && ( enemy.IsRevelation == false ) )
                                {
                                    // 見えないトラゴl 
                                }
                                else if ( enemy.actionMode == ACTION_MODE.HIDE )
                                {
                                    // 見えない敵 
                                }else{
                                    // A visible enemy's square gets cost 20, and continue skips
                                    // the direction assignment below for that cell.
                                    gridData[j, i].cost = 20;
                                    continue;
                                }
                            }
                            gridData[j, i].direction = MapManager.Instance.mapArray[j, i].walkMoveBit;
        			        if ( MapManager.Instance.mapArray[j, i].trapExcelId != 0 
        			          && MapManager.Instance.mapArray[j, i].isViewTrapBit != 0 ) {
                                gridData[j, i].cost = 20;
    			            } else {
                                gridData[j, i].cost = 1;
    			            }
                        }
                    }
                }
            }

            POINT retPOINT = new POINT(_x,_y) ;
            List<RogueLib.Algorithm.AStar.PathFinderNode> foundPath = RoutePath.FindPathForStraightlineDistance(ref gridData, playerClass.position, retPOINT , false, 1000);
            // When the first search fails, the window is filled again without the enemy rule.
            // Enemy squares get their floor cost back and a second search runs, so a route blocked
            // only by enemies is still found.
            if (foundPath == null || foundPath.Count <= 1)
            {

                for ( i = playerClass.position.y - 5; i <= playerClass.position.y + 5 ; i++) {
                    for (j = playerClass.position.x - 3; j <= playerClass.position.x + 3; j++) {
                        if ( POINTHelper.InMapArray(j,i))
                        {
                            if (MapManager.Instance.mapArray[j, i].floorBit == 1 )
                            {
                                gridData[j, i].direction = MapManager.Instance.mapArray[j, i].walkMoveBit;
            			        if (
                                    MapManager.Instance.mapArray[j, i].trapExcelId != 0 
                                 && MapManager.Instance.mapArray[j, i].isViewTrapBit != 0) {
                                    gridData[j, i].cost = 20;
                                } else {
                                    gridData[j, i].cost = 1;
                                }
                            }
                        }
                    }
                }
				foundPath = RoutePath.FindPathForStraightlineDistance (ref gridData, playerClass.position, retPOINT, false, 1000);

	            // Only a failure of the second search returns null.
	            if ( foundPath == null || foundPath.Count <= 1) {
					return null;
				}
	        }

            DIRECTION prev_dir = DIRECTION.NONE;
            POINT previewPOINT = new POINT( playerClass.position ) ;
            List<POINT> returnRoute = new List<POINT>();
            for (int in_count = foundPath.Count, success_roop = 1; success_roop < in_count; success_roop++) {
                POINT nextPOINT;
                RogueLib.Algorithm.AStar.PathFinderNode nextNode = foundPath[success_roop] ;
                nextPOINT = new POINT(nextNode.X, foundPath[success_roop].Y);
                returnRoute.Add(nextPOINT);

                prev_dir = DirectionHelper.CalcAdjoinDirection(previewPOINT, nextPOINT);

                if (prev_dir == DIRECTION.NORTH){inputManager.AddEmurate(1);
                }else if (prev_dir == DIRECTION.SOUTH){inputManager.AddEmurate(2);
                }else if (prev_dir == DIRECTION.WEST){inputManager.AddEmurate(4);
                }else if (prev_dir == DIRECTION.EAST){inputManager.AddEmurate(8);
                }else if (prev_dir == DIRECTION.NORTHWEST){inputManager.AddEmurate(4 | 1);
                }else if (prev_dir == DIRECTION.SOUTHWEST){inputManager.AddEmurate(4 | 2);
                }else if (prev_dir == DIRECTION.SOUTHEAST){inputManager.AddEmurate(8 | 2);
                }else if (prev_dir == DIRECTION.NORTHEAST){inputManager.AddEmurate(8 | 1);
                }
                // Set copies the coordinates into previewPOINT rather than aliasing the list
                // element.
                previewPOINT.Set(nextPOINT);
            }
            return returnRoute;
        }

        /// <summary>
        /// Turns a given path straight into emulated inputs, without checking confusion or
        /// walkability. The first point is compared with the player's position and each later one
        /// with the point before. Returns new POINT copies of every path entry.
        /// </summary>
        public List<POINT> setAutoMove(List<POINT> path)
        {
            InputManager inputManager = InputManager.Instance;
            DIRECTION prev_dir = DIRECTION.NONE;
            POINT previewPOINT = new POINT(playerClass.position);
            List<POINT> returnRoute = new List<POINT>();
            for (int i = 0, max = path.Count; i < max; i++)
            {
                POINT nextPOINT = new POINT(path[i]);
                returnRoute.Add(nextPOINT);
                // A pair that does not give one of the eight directions queues no input for that
                // step, but the point is still added to the result.
                prev_dir = DirectionHelper.CalcAdjoinDirection(previewPOINT, nextPOINT);

                if (prev_dir == DIRECTION.NORTH){inputManager.AddEmurate(1);
                }else if (prev_dir == DIRECTION.SOUTH){inputManager.AddEmurate(2);
                }else if (prev_dir == DIRECTION.WEST){inputManager.AddEmurate(4);
                }else if (prev_dir == DIRECTION.EAST){inputManager.AddEmurate(8);
                }else if (prev_dir == DIRECTION.NORTHWEST){inputManager.AddEmurate(4 | 1);
                }else if (prev_dir == DIRECTION.SOUTHWEST){inputManager.AddEmurate(4 | 2);
                }else if (prev_dir == DIRECTION.SOUTHEAST){inputManager.AddEmurate(8 | 2);
                }else if (prev_dir == DIRECTION.NORTHEAST){inputManager.AddEmurate(8 | 1);
                }
                previewPOINT.Set(nextPOINT);
            }
            return returnRoute;
        }

        /// <summary>
        /// Queues the facing input with 2048 added, then always queues 16. For example, SOUTHEAST
        /// gives 2048|8|2 = 2058. Any direction outside the eight, such as NONE, queues only the
        /// 16.
        /// </summary>
        public void setAutoAttack(DIRECTION direction)
        {
            InputManager inputManager = InputManager.Instance;
            if (direction == DIRECTION.NORTH)
            {
                inputManager.AddEmurate(2048 | 1);
            }
            else if (direction == DIRECTION.SOUTH)
            {
                inputManager.AddEmurate(2048 | 2);
            }
            else if (direction == DIRECTION.WEST)
            {
                inputManager.AddEmurate(2048 | 4);
            }
            else if (direction == DIRECTION.EAST)
            {
                inputManager.AddEmurate(2048 | 8);
            }
            else if (direction == DIRECTION.NORTHWEST)
            {
                inputManager.AddEmurate(2048 | 4 | 1);
            }
            else if (direction == DIRECTION.SOUTHWEST)
            {
                inputManager.AddEmurate(2048 | 4 | 2);
            }
            else if (direction == DIRECTION.SOUTHEAST)
            {
                inputManager.AddEmurate(2048 | 8 | 2);
            }
            else if (direction == DIRECTION.NORTHEAST)
            {
                inputManager.AddEmurate(2048 | 8 | 1);
            }

            inputManager.AddEmurate(16);
        }


        /// <summary>
        /// Only a diagonal unit step, where dx and dy are each ±1, is checked at all; any other
        /// delta returns true at once. It returns false only when the diagonal bit is missing from
        /// the current square's walkMoveBit and a non-mimic enemy stands on the destination. For
        /// example, dx=1 and dy=0 returns true on the first test.
        /// </summary>
        public bool checkReadyAutoMove(POINT point, int dx , int dy) {
            // 移動できる
            if (dx < -1 || dx > 1 || dy < -1 || dy > 1 || dx == 0 || dy == 0)
            {
                return true;
            }

            DIRECTION dir = DirectionHelper.CalcAdjoinDirection(dx, dy);
            if (dir == DIRECTION.NONE)
            {
                return true;
            }

            // The DIRECTION value is used as a bit mask over walkMoveBit; a set bit means the
            // diagonal is open, so the step is ready.
            if ((MapManager.Instance.mapArray[point.x, point.y].walkMoveBit & (byte)dir) != 0)
            {
                return true;
            }

            int enemyNo = (int)MapManager.Instance.mapArray[point.x + dx, point.y + dy].enemyNo;
            if(enemyNo != 0)
            {
                EnemyClass enemy = EnemyManager.Instance.enemyClasses[enemyNo];
                // An unrevealed TRAPGOLD enemy does not block; any other enemy on the destination
                // returns false whether or not it is invisible.
                if ( enemy.IsDriverParam("TRAPGOLD") && ( enemy.IsRevelation == false ) ) {
                    return true ;
                }else{
                    return enemy.IsInvisible ? false : false ;       // 移動不可
                }
            }
            return true;
        }
        #endregion

        #region フェングチェック

        /// <summary>
        /// ステップ計算前、魂の効果
        /// </summary>
        private void fangMapCheck() {
            // on_start skills are collected only while stageStepCount is 0. on_floor skills are
            // collected on every call.
            if( RogueEngine.Instance.SystemData.stageStepCount == 0 ){
                CollectInvokePskills( "on_start" ) ;
            }
            CollectInvokePskills( "on_floor" ) ;

            // The loop runs over a copy of equippedFangs, so changes made to the player's list
            // during skill effects do not affect this pass.
            List< FANG > equippedFangs = new List< FANG >( playerClass.equippedFangs ) ;
            for( int i=0 , n=equippedFangs.Count ; i<n ; ++i ){
                FANG equipped_fang = equippedFangs[i] ;
                // Only fangs whose passive skill has Type "MAP" are considered; null fangs or
                // skills are skipped.
                if( equipped_fang != null && equipped_fang.fang != null && equipped_fang.fang.PSkill != null && equipped_fang.fang.PSkill.Type == "MAP" ){

                    string  param   = equipped_fang.fang.PSkill.Param ;
                    int     pow     = equipped_fang.fang.PSkill.Pow   ;
                    // A bursted fang uses its burst param and burst power in place of the normal
                    // pair.
                    if( equipped_fang.bursted ){
                        param = equipped_fang.fang.PSkill.BurstParam ;
                        pow   = equipped_fang.fang.PSkill.BurstPow   ;
                    }

                    // Each qualifying fang rolls on its own, so several MAP fangs can fire in one
                    // call.
                    if( RogueDataManager.Random.Probability(pow) ){

                        // 使用魂の表示
                        string          in_name        = equipped_fang.fang.Name ;
                        string          skill_name     = equipped_fang.fang.PSkill.Name ;

                        // VIEWMIMIC leaves the soul display to ActuateVIEWMIMIC, which shows it
                        // only when an unrevealed mimic exists.
                        if( param != "VIEWMIMIC" ){
                            soulInvoke( in_name, skill_name, equipped_fang.fang.PSkill ) ;
                        }
    
                        ExcelItems.Item scriptItem;
                        List<POINT> canDropList;

                        switch(param) {
                            case "VIEWENEMY":
                                RogueLib.COMMAND.Helper.Add("P86");
                                playerClass.enemyEyeRateCount = Calculation.ContinuousState;
                                MapManager.Instance.SetDrawMapMode("VIEWENEMY");
                                MapManager.Instance.UpdatePlayer();
                                break;
                            case "VIEWMAP":
                                RogueLib.COMMAND.Helper.Add("P87");
                                playerClass.mapEyeRateCount = Calculation.ContinuousState;
                                MapManager.Instance.SetDrawMapMode("VIEWMAP");
                                MapManager.Instance.UpdatePlayer();
                                break;
                            case "NIGHTEYE":
                                ActuateNIGHTEYE() ;
                                break;
                            case "VIEWITEM":
                                RogueLib.COMMAND.Helper.Add("P89");
                                playerClass.itemEyeRateCount = Calculation.ContinuousState;
                                break;
                            case "ADDITEM":
                                try {
                                    // RangeInt is given 0 and Count. An empty item list raises
                                    // an ArgumentOutOfRangeException from the index, which is
                                    // caught and simply skips ADDITEM.
                                    scriptItem = MapManager.Instance.floorAvailableItems[RogueDataManager.Random.RangeInt(0, MapManager.Instance.floorAvailableItems.Count)];
                                } catch (ArgumentOutOfRangeException) {
                                    break;
                                }

                                // Candidate squares are the player's own square and its eight
                                // neighbours, each needing item placement readiness, a nonzero
                                // room number and no door.
                                canDropList = new List<POINT>();
                                int dx = playerClass.position.x;
                                int dy = playerClass.position.y;

                                if (MapManager.Instance.IsItemPutDownReady(dx, dy) &&
                                MapManager.Instance.mapArray[dx, dy].roomNo != 0 &&
                                MapManager.Instance.mapArray[dx, dy].isDoorBit == 0)
                                {
                                    canDropList.Add(new POINT(dx, dy));
                                }

                                for (int j = 0; j < 8; j++)
                                {
                                    dx = playerClass.position.x + DirectionHelper.vec8[j, 0];
                                    dy = playerClass.position.y + DirectionHelper.vec8[j, 1];
                                    if (MapManager.Instance.IsItemPutDownReady(dx, dy) == true &&
                                    MapManager.Instance.mapArray[dx, dy].roomNo != 0 &&
                                    MapManager.Instance.mapArray[dx, dy].isDoorBit == 0)
                                    {
                                        canDropList.Add(new POINT(dx, dy));
                                    }
                                }

                                // Only when no candidate was found and the player is inside a room
                                // is every square of that room tried. Those squares need floorBit
                                // bit 1, no item and no enemy; the door flag is not checked in
                                // this fallback.
                                if (canDropList.Count == 0 && playerClass.inRoomNo != 0 && MapManager.Instance.roomDict[playerClass.inRoomNo].position.Count > 0)
                                {
                                    for (int j = 0, max = MapManager.Instance.roomDict[playerClass.inRoomNo].position.Count; j < max; j++)
                                    {
                                        POINT point = MapManager.Instance.roomDict[playerClass.inRoomNo].position[j];
                                        if ((MapManager.Instance.mapArray[point.x, point.y].floorBit & 1) == 0)
                                        {
                                            continue;
                                        }
                                        if (MapManager.Instance.mapArray[point.x, point.y].itemNo != 0)
                                        {
                                            continue;
                                        }
                                        if (MapManager.Instance.mapArray[point.x, point.y].enemyNo != 0)
                                        {
                                            continue;
                                        }
                                        canDropList.Add(new POINT(point));
                                    }
                                }

                                // One candidate is drawn at random; with no candidate the item is
                                // dropped nowhere and no message is posted.
                                if (canDropList.Count > 0)
                                {
                                    POINT lotsPos = RogueDataManager.Random.Lots(ref canDropList);
                                    RogueEngine.Instance.DropItem(scriptItem.itemCode, lotsPos);
                                    RogueLib.COMMAND.Helper.Add("P137");
                                }
                                break;
                            case "VIEWMIMIC":
                                ActuateVIEWMIMIC( in_name, skill_name ) ;
                                break;
                            case "VIEWINVISIBLE":
                                ActuateVIEWINVISIBLE();
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Posts P88 and sets trapEyeRateCount to the continuous-state value. Unlike VIEWENEMY and
        /// VIEWMAP, it does not change the map draw mode. Being public, it can be fired from
        /// outside the fang roll.
        /// </summary>
        public void ActuateNIGHTEYE() {
            RogueLib.COMMAND.Helper.Add("P88");
            playerClass.trapEyeRateCount = Calculation.ContinuousState;
        }

        /// <summary>
        /// Clears invisibility on every live enemy slot (non-null with excelId above 0) that is
        /// invisible. It posts P112 once, and only if at least one enemy was changed.
        /// </summary>
        public void ActuateVIEWINVISIBLE() {
            bool is_viewed = false ;

            foreach( EnemyClass enemy in EnemyManager.Instance.enemyClasses ){
                if( enemy != null && enemy.excelId > 0 && enemy.IsInvisible ){
                    is_viewed = true ;
                    enemy.ClearInvisible();
                }
            }

            if( is_viewed ){
                RogueLib.COMMAND.Helper.Add("P112");
            }
        }

        /// <summary>
        /// Reveals every unrevealed TRAPGOLD enemy. For each one it posts an E48 message carrying
        /// the enemy name and whether the player can see it, then wakes the enemy, sets it active
        /// and marks it revealed. The soul display runs once, on the first such enemy, and only
        /// when both names are non-empty. The default empty names therefore reveal without any
        /// display.
        /// </summary>
        public void ActuateVIEWMIMIC( string monster_name = "" , string skill_name = "" ) {
            bool soul_is_first = true ;
            foreach( EnemyClass enemy in EnemyManager.Instance.enemyClasses ){
                if( enemy != null && enemy.excelId > 0 && enemy.IsDriverParam("TRAPGOLD") && (enemy.IsRevelation==false) ){

                    // スキル発動・魂読みはここでする
                    if( soul_is_first == true ){
                        if( monster_name != string.Empty && skill_name != string.Empty ){
                            soulInvoke( monster_name, skill_name, null ) ;
                        }
                        soul_is_first = false ;
                    }

                   
                    bool view_flag = DirectionHelper.CheckVisibility(playerClass, enemy);
                    COMMAND.DATA mimicMessage = new COMMAND.DATA( "E48", "{\"0\":\"" + enemy.Name + "\"}" );
                    mimicMessage.targetNo = enemy.enemyNo;
                    mimicMessage.direction = enemy.direction;
                    // bool.ToString gives True or False, so ToLower turns it into a JSON literal
                    // such as {"viewFlag":true}.
                    mimicMessage.dataYml = "{\"viewFlag\":" + view_flag.ToString().ToLower() + "}";
                    Helper.Add( mimicMessage );

                    enemy.WakedUp();
                    enemy.actionMode = ACTION_MODE.ACTIVE;
                    enemy.RevelationFlag = true;
                    enemy.IsMinimap = false;
                }
            }
        }

        /// <summary>
        /// 敵を死亡、または移動をしたときに効果発動
        /// </summary>
        /// <param name="is_dead">If set to <c>true</c> is dead.</param>
        /// <param name="target">Target.</param>
        public string fangEnchantCheck(bool is_dead, EnemyClass target) {
            EnemyClass death_enemy = target ;
            // on_enchant passive skills are collected before anything else, so they run even when
            // the debug override below returns early.
            CollectInvokePskills( "on_enchant", -1, null, death_enemy ) ;

            // デバッグ用
            if( Configure.Get("debug.TestEnchantSoulJson") != null ){
                return Configure.Get("debug.TestEnchantSoulJson");
            }

            // The loop runs over a copied list; only skill types starting with ENCHANT take part.
            List< FANG > equippedFangs = new List< FANG >( playerClass.equippedFangs ) ;
            for( int i=0 , n=equippedFangs.Count ; i<n ; ++i ){
                FANG equipped_fang = equippedFangs[i] ;

                if( equipped_fang != null && equipped_fang.fang != null && equipped_fang.fang.PSkill != null && equipped_fang.fang.PSkill.Type.StartsWith("ENCHANT") ){

                    //武士専用（シャメルの二刀流は除く）
                    if (equipped_fang.fang.PSkill.Type == "ENCHANT:SAMURAI" && isSamurai() == false)
                        continue;

                    string param = equipped_fang.fang.PSkill.Param;
                    int    pow   = equipped_fang.fang.PSkill.Pow;
                    if ( equipped_fang.bursted ) {
                        param = equipped_fang.fang.PSkill.BurstParam;
                        pow   = equipped_fang.fang.PSkill.BurstPow;
                    }
                    // プレイヤーの死亡時のみ条件チェックがあるもの
                    if ( is_dead && param.Trim().StartsWith("{") ) {
                        //JSON形式
                        JObject invoke_param = JsonConvert.DeserializeObject<JObject>( param );
                        // Only applies to JSON params while is_dead is true: a missing or false
                        // for_dead skips the fang, and a value that cannot convert to bool throws
                        // from the cast. Non-JSON params are not filtered by is_dead.
                        if( invoke_param["for_dead"] == null || ! (bool)invoke_param["for_dead"] ){
                            continue ;
                        }                        
                    }

                    // The first fang whose roll succeeds wins; its param is returned and later
                    // fangs are not rolled at all. If none fires, the result is an empty string.
                    if( RogueDataManager.Random.Probability(pow) ){

                        // 使用魂の表示
                        string          in_name        = equipped_fang.fang.Name ;
                        string          skill_name     = equipped_fang.fang.PSkill.Name ;
                        soulInvoke( in_name, skill_name, null ) ;

                        return param ;
                    }
                }
            }
            return string.Empty ;
        }
        #endregion

        /// <summary>
        /// Room 0 always counts as not opened. The shift on an int uses only the low five bits of
        /// room_no, so room 33 tests the same bit as room 1.
        /// </summary>
        public bool IsOpenedRoom(int room_no)
        {
            if ( room_no == 0 || ( ( this.playerClass.visitRoomBit & ( 1 << room_no ) ) == 0 ) ) return false ;
            return true ;
        }

        /// <summary>
        /// 新しいエリアに入ったらステップ加算
        /// </summary>
        /// <param name="room_no">Room no.</param>
        /// <param name="eventRoomFlag">If set to <c>true</c> event room flag.</param>
        public void CheckNewRoom(int room_no, bool eventRoomFlag) {
            // A room whose bit is already set returns at once, so each room pays out only once.
            // Room 0 is not excluded here.
            if ((playerClass.visitRoomBit & (1 << room_no)) > 0)
            {
                return;
            }
            // wakeupCall and the visit bit are set even when the room is missing from roomDict, in
            // which case no satiety or message follows.
            playerClass.wakeupCall = 60;

            // The & 31 matches the int shift masking used in the test above and in IsOpenedRoom.
            playerClass.visitRoomBit |= 1 << (room_no & 31 );

            int itemCount = 0;
            int plusStep = 0;
            if (MapManager.Instance.roomDict.ContainsKey(room_no))
            {
                // The bounding box starts inverted, at the map size for the minimum and 0 for the
                // maximum, so the first square sets both. An empty position list leaves it
                // inverted with a count of 0.
                int fromX = MAP.CONST.MAX_WIDTH;
                int fromY = MAP.CONST.MAX_HEIGHT;
                int toX = 0;
                int toY = 0;
                List<POINT> roomPosition = new List<POINT>(MapManager.Instance.roomDict[room_no].position);
                POINT point;
                for (int i = 0, max = roomPosition.Count; i < max; ++i)
                {
                    point = roomPosition[i];
                    if (fromX >= point.x)
                    {
                        fromX = point.x;
                    }
                    if (fromY >= point.y)
                    {
                        fromY = point.y;
                    }
                    if (toX <= point.x)
                    {
                        toX = point.x;
                    }
                    if (toY <= point.y)
                    {
                        toY = point.y;
                    }

                    // Only non-door squares are counted; this count alone chooses between the
                    // small and large bonus.
                    if (MapManager.Instance.mapArray[point.x, point.y].isDoorBit == 0)
                    {
                        ++itemCount;
                    }
                }

                // The bonus is truncated after scaling. With 48 counted squares and stepRate 1.5,
                // it is (int)30.0 = 30. An event room adds 30 for 60, then adjust.satiety is
                // added.
                if (itemCount <= 40)
                {
                    plusStep = (int)(10f * playerClass.stepRate);
                }
                else
                {
                    plusStep = (int)(20f * playerClass.stepRate);
                }

                string newRoomMes = "P94";
                if (eventRoomFlag)
                {
                    plusStep += 30;
                    newRoomMes = "P94A";
                }
                plusStep += playerClass.adjust.satiety;

                playerClass.satiety += plusStep;

                RogueLib.COMMAND.DATA royomMessage = new RogueLib.COMMAND.DATA(newRoomMes);
                // The message carries the bonus in itemNo, the room box corners and the player's
                // position.
                royomMessage.itemNo = plusStep;
                royomMessage.fromPosition = new POINT(fromX, fromY);
                royomMessage.toPosition = new POINT(toX, toY);
                royomMessage.exPosition = new POINT( playerClass.position );

                Helper.Add(royomMessage);
            }
        }

        /// <summary>
        /// 新しいエリアに入ったらステップ加算
        /// </summary>
        /// <param name="pos_x">Position x.</param>
        /// <param name="pos_y">Position y.</param>
        public void CheckNewAisle(int pos_x, int pos_y)
        {
            // wakeupCall is set on every call, even when no bonus is found.
            playerClass.wakeupCall = 50;

            // The bonus equals the number of connected aisle squares still carrying isPlusTurnBit;
            // since they are cleared as they are counted, each aisle pays out once.
            int add_turn = calcPlusTurnRecursive(pos_x, pos_y);

            /** ターン計算 */
            if (add_turn > 0)
            {
                playerClass.satiety += add_turn ;
                RogueLib.COMMAND.DATA royomMessage = new RogueLib.COMMAND.DATA("P95");
                royomMessage.itemNo = add_turn;
                Helper.Add(royomMessage);
            }
        }

        /// <summary>
        /// 初めに通った部屋から計算
        /// </summary>
        private int calcPlusTurnRecursive (int pos_x, int pos_y) {
            // A start square without the bit yields 0 and skips the flood fill entirely.
            if (MapManager.Instance.mapArray[pos_x, pos_y].isPlusTurnBit == 0) {
                return 0;
            }

            int sum_turn = 0;
            // pos_x and pos_y come back unchanged, because the recursion writes only its own
            // next_x and next_y.
            refCalcPlusTurnRecursive (ref sum_turn, ref pos_x, ref pos_y);

            // 枯らしておく
            MapManager.Instance.mapArray[pos_x, pos_y].isPlusTurnBit = 0;
            return sum_turn;
        }

        /// <summary>
        /// 基準によって入り組んだ通路も加算する
        /// </summary>
        private void refCalcPlusTurnRecursive(ref int sum_turn, ref int pos_x, ref int pos_y) {
            // Flood fill over the four orthogonal neighbours, adding 1 per square; an L-shaped run
            // of 5 flagged squares sums to 5. The square's bit is cleared before its neighbours
            // are visited, so no square is counted twice and the recursion cannot loop. Recursion
            // depth grows with the length of the run.
            sum_turn += 1;
            MapManager.Instance.mapArray[pos_x, pos_y].isPlusTurnBit = 0;

            {
                int next_x, next_y ;
                for( int i=0 , n=4 ; i<n ; ++i ){
                    next_x = pos_x + DirectionHelper.vec4[i, 0] ;
                    next_y = pos_y + DirectionHelper.vec4[i, 1] ;
                    if( MapManager.Instance.mapArray[next_x, next_y].isPlusTurnBit != 0 ){
                        refCalcPlusTurnRecursive (ref sum_turn, ref next_x, ref next_y) ;
                    }
                }
            }
        }

        /// <summary>
        /// Checks the shot arrow.
        /// </summary>
        /// <returns>The shot arrow.</returns>
        private POINT checkShotArrow()
        {
            // Arrow flight uses fixed settings: no pierce and range 255, so up to 256 squares are
            // checked along the facing.
            bool pierce = false;
            int range = 255;

            int pos_x = playerClass.position.x;
            int pos_y = playerClass.position.y;
            int dir = DirectionHelper.ConvDirectionToIndex(playerClass.direction);
            POINT pos = new POINT(0, 0);
            int slingCount = 0;
            while (true)
            {
                pos_x += DirectionHelper.vec8[dir, 0];
                pos_y += DirectionHelper.vec8[dir, 1];

                if ((MapManager.Instance.mapArray[pos_x, pos_y].floorBit & 16) != 0)
                {
                    break;
                }
                else if (MapManager.Instance.mapArray[pos_x, pos_y].enemyNo != 0)
                {
                    // IsUsedItem is set as soon as an enemy square is reached.
                    playerClass.IsUsedItem = true;
                    if (pierce == false)
                    {
                        pos.Set(pos_x, pos_y);
                        break;
                    }
                }

                slingCount++;
                if (slingCount > range)
                {
                    break;
                }
            }
            // The final Set overrides any earlier value, so the result is always the last square
            // checked. That is the enemy square, the bit-16 square itself, or the square after the
            // range limit, never a stepped-back square as in the sling prediction.
            pos.Set(pos_x, pos_y);
            return pos;
        }
    }
}
