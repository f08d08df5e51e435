/*
 * Carries out the player's turn. turnAction runs one queued command picked by the action code in
 * commandParams, turnExecuteAttack settles a melee swing at saveAttackPosition, and
 * getSearchDirection picks a facing toward an enemy the player can hit. All three read and change
 * shared singletons: MapManager's mapArray and itemDict, EnemyManager's enemyClasses and
 * ExcelDataManager's item catalog. They queue what the player sees as message, sound and move data
 * through COMMAND.Helper. Melee reach is always gated by the directAttackBit mask of the player's
 * own tile. turnExecuteAttack records lastTargetEnemyNo, which getSearchDirection checks first.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RogueLib.COMMAND;
using UnityEngine;
using System;
using System.Collections.Generic;
using RogueLib.MAP;
using ITEM = RogueLib.MAP.ITEM;

namespace RogueLib
{
    public partial class PlayerManager
    {
        /// <summary>
        /// Chooses a facing toward an enemy the player can strike, or DIRECTION.NONE. It tries four
        /// sources in priority order: the last melee target, then the enemy behind the latest
        /// ranged hit, then the latest melee attacker, then any ready enemy among the eight
        /// neighbours. The first, third and fourth sources only return a direction when the
        /// matching bit in the player tile's directAttackBit is set.
        /// </summary>
        private DIRECTION getSearchDirection()
        {
            MapManager mapManager = MapManager.Instance;
            EnemyManager enemyManager = EnemyManager.Instance;
            // Stage one looks for the enemy stored by turnExecuteAttack as lastTargetEnemyNo, but
            // only if EnemyManager reports it ready for auto-targeting.
            if (enemyManager.IsAutoTargetReady(this.playerClass.lastTargetEnemyNo))
            {
                // The chain stops at the first neighbour holding the enemy number. For example,
                // with the player at (10,10) and the target at (9,9), only the northwest bit is
                // tested. If that bit is clear, the other neighbours are not tried, and control
                // falls through to stage two.
                if (mapManager.mapArray[this.playerClass.position.x - 1, this.playerClass.position.y - 1].enemyNo == this.playerClass.lastTargetEnemyNo)
                {
                    // The bit layout of directAttackBit used throughout this method is: 1
                    // northeast, 2 north, 4 northwest, 8 east, 16 west, 32 southeast, 64 south,
                    // 128 southwest.
                    if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 4) != 0)
                    {
                        return DIRECTION.NORTHWEST;
                    }
                }
                else if (mapManager.mapArray[this.playerClass.position.x + 1, this.playerClass.position.y - 1].enemyNo == this.playerClass.lastTargetEnemyNo)
                {
                    if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 1) != 0)
                    {
                        return DIRECTION.NORTHEAST;
                    }
                }
                else if (mapManager.mapArray[this.playerClass.position.x - 1, this.playerClass.position.y + 1].enemyNo == this.playerClass.lastTargetEnemyNo)
                {
                    if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 128) != 0)
                    {
                        return DIRECTION.SOUTHWEST;
                    }
                }
                else if (mapManager.mapArray[this.playerClass.position.x + 1, this.playerClass.position.y + 1].enemyNo == this.playerClass.lastTargetEnemyNo)
                {
                    if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 32) != 0)
                    {
                        return DIRECTION.SOUTHEAST;
                    }
                }
                else if (mapManager.mapArray[this.playerClass.position.x + 1, this.playerClass.position.y].enemyNo == this.playerClass.lastTargetEnemyNo)
                {
                    if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 8) != 0)
                    {
                        return DIRECTION.EAST;
                    }
                }
                else if (mapManager.mapArray[this.playerClass.position.x - 1, this.playerClass.position.y].enemyNo == this.playerClass.lastTargetEnemyNo)
                {
                    if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 16) != 0)
                    {
                        return DIRECTION.WEST;
                    }
                }
                else if (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y - 1].enemyNo == this.playerClass.lastTargetEnemyNo)
                {
                    if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 2) != 0)
                    {
                        return DIRECTION.NORTH;
                    }
                }
                else if (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y + 1].enemyNo == this.playerClass.lastTargetEnemyNo)
                {
                    if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 64) != 0)
                    {
                        return DIRECTION.SOUTH;
                    }
                }
            }
            EnemyClass enemyClass;
            // Stage two is driven by the enemy that last damaged the player from range. It ignores
            // adjacency and the directAttackBit mask.
            if (this.playerClass.playerDamagedRangeEnemyNo != 0)
            {
                enemyClass = enemyManager.enemyClasses[this.playerClass.playerDamagedRangeEnemyNo];
                // Both ranged-damage fields are cleared before the enemy is checked, so this hint
                // is used at most once even when the enemy is missing or dead.
                this.playerClass.playerDamagedRange = 0;
                this.playerClass.playerDamagedRangeEnemyNo = 0;
                if (enemyClass != null && !enemyClass.IsDead)
                {
                    // CalcDirectionLong turns the enemy's position, which may be far away, into a
                    // facing. It is returned without any reach check.
                    return DirectionHelper.CalcDirectionLong(this.playerClass.position, enemyClass.position);
                }
            }
            int playerDamagedEnemyNo;
            // Stage three repeats the stage-one neighbour test for the enemy that last damaged the
            // player in melee, with the same bit layout and the same first-match behaviour.
            if (enemyManager.IsAutoTargetReady(this.playerClass.playerDamagedEnemyNo))
            {
                playerDamagedEnemyNo = this.playerClass.playerDamagedEnemyNo;
                if (mapManager.mapArray[this.playerClass.position.x - 1, this.playerClass.position.y - 1].enemyNo == playerDamagedEnemyNo)
                {
                    if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 4) != 0)
                    {
                        return DIRECTION.NORTHWEST;
                    }
                }
                else if (mapManager.mapArray[this.playerClass.position.x + 1, this.playerClass.position.y - 1].enemyNo == playerDamagedEnemyNo)
                {
                    if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 1) != 0)
                    {
                        return DIRECTION.NORTHEAST;
                    }
                }
                else if (mapManager.mapArray[this.playerClass.position.x - 1, this.playerClass.position.y + 1].enemyNo == playerDamagedEnemyNo)
                {
                    if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 128) != 0)
                    {
                        return DIRECTION.SOUTHWEST;
                    }
                }
                else if (mapManager.mapArray[this.playerClass.position.x + 1, this.playerClass.position.y + 1].enemyNo == playerDamagedEnemyNo)
                {
                    if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 32) != 0)
                    {
                        return DIRECTION.SOUTHEAST;
                    }
                }
                else if (mapManager.mapArray[this.playerClass.position.x + 1, this.playerClass.position.y].enemyNo == playerDamagedEnemyNo)
                {
                    if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 8) != 0)
                    {
                        return DIRECTION.EAST;
                    }
                }
                else if (mapManager.mapArray[this.playerClass.position.x - 1, this.playerClass.position.y].enemyNo == playerDamagedEnemyNo)
                {
                    if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 16) != 0)
                    {
                        return DIRECTION.WEST;
                    }
                }
                else if (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y - 1].enemyNo == playerDamagedEnemyNo)
                {
                    if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 2) != 0)
                    {
                        return DIRECTION.NORTH;
                    }
                }
                else if (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y + 1].enemyNo == playerDamagedEnemyNo)
                {
                    if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 64) != 0)
                    {
                        return DIRECTION.SOUTH;
                    }
                }
            }
            // Stage four scans all eight neighbours. The scan order comes from the row of
            // nearSearch8 for the current facing, so the neighbours are visited in the order that
            // row sets for the player's direction.
            int directionIndex = DirectionHelper.ConvDirectionToIndex(this.playerClass.direction);
            for (int i = 0; i < 8; i++)
            {
                DIRECTION direction = DirectionHelper.nearSearch8[directionIndex, i];
                POINT point = this.playerClass.position + direction;
                // Unlike the earlier stages, this scan checks that each neighbour lies inside the
                // map array before it reads the cell.
                if (point.InMapArray())
                {
                    // A neighbour counts only if its enemy is ready for auto-targeting and the
                    // player tile's bit for that direction is set. Otherwise the loop moves on to
                    // the next neighbour in the row.
                    if (enemyManager.IsAutoTargetReady(mapManager.mapArray[point.x, point.y].enemyNo))
                    {
                        if (direction == DIRECTION.NORTHWEST && (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 4) != 0)
                        {
                            return direction;
                        }
                        if (direction == DIRECTION.SOUTHWEST && (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 128) != 0)
                        {
                            return direction;
                        }
                        if (direction == DIRECTION.NORTHEAST && (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 1) != 0)
                        {
                            return direction;
                        }
                        if (direction == DIRECTION.SOUTHEAST && (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 32) != 0)
                        {
                            return direction;
                        }
                        if (direction == DIRECTION.EAST && (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 8) != 0)
                        {
                            return direction;
                        }
                        if (direction == DIRECTION.WEST && (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 16) != 0)
                        {
                            return direction;
                        }
                        if (direction == DIRECTION.NORTH && (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 2) != 0)
                        {
                            return direction;
                        }
                        if (direction == DIRECTION.SOUTH && (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 64) != 0)
                        {
                            return direction;
                        }
                    }
                }
            }
            // No stage found a reachable enemy, so callers get NONE and can keep the current
            // facing.
            return DIRECTION.NONE;
        }

        /// <summary>
        /// Runs the action queued in commandParams. Element 0 is the action code and element 1 is
        /// its argument, usually a 1-based bag slot or a map item number. Each branch resets the
        /// code to 0 so the action runs only once. isTurnUsed marks that the turn was used, which
        /// hands the phase to the enemies. Otherwise control returns to player decision.
        /// </summary>
        public void turnAction()
        {
            // isTurnUsed selects the enemy phase at the end of the method. isMove means a branch
            // has already set the phase itself, so the final phase assignment is skipped.
            bool isTurnUsed = false;
            bool isMove = false;
            // Action code 1 swings a staff from the bag. A zero argument means "use whichever
            // swing item is equipped".
            if (this.commandParams[0] == 1)
            {
                // Every branch stops dash mode and clears the action code before it does its work,
                // so the command cannot run a second time, even when the branch then does nothing.
                this.StopDashMode();
                this.commandParams[0] = 0;
                int itemNo = this.commandParams[1];
                if (itemNo == 0)
                {
                    // Only the first eight bag entries are searched, and the first equipped swing
                    // item found wins. If none is equipped, itemNo stays 0, nothing happens and no
                    // turn is used.
                    for (int i = 0; i < 8; i++)
                    {
                        if (this.playerClass.bag[i].isEquipmentBit != 0)
                        {
                            ExcelItems.Item itemData = ExcelDataManager.Instance.GetItemData(this.playerClass.bag[i].excelId);
                            if (itemData.isSwing)
                            {
                                // itemNo is treated as a 1-based bag slot. The bag is then indexed
                                // with itemNo - 1.
                                itemNo = this.playerClass.bag[i].itemNo;
                                break;
                            }
                        }
                    }
                }
                if (itemNo != 0)
                {
                    ExcelItems.Item itemData = ExcelDataManager.Instance.GetItemData(this.playerClass.bag[itemNo - 1].excelId);
                    // Only a staff is handled. If the chosen item is not a staff, isTurnUsed stays
                    // false, no turn is used, and the phase goes back to player decision.
                    if (itemData.isSwing && itemData.fittingType == "staff")
                    {
                        string inventoryName = this.getInventoryName(itemNo);
                        // A staff with durability left casts its effect. A spent staff only shows
                        // the P39 message, but both outcomes still use the turn.
                        if (this.playerClass.bag[itemNo - 1].durability > 0)
                        {
                            COMMAND.Helper.AddSE(itemData.soundName);
                            this.playerClass.IsUsedItem = true;
                            // The P37 message is queued before executeSpecialItem runs, so it
                            // comes before any commands that the effect queues.
                            COMMAND.DATA data = new COMMAND.DATA("P37", "{\"0\":\"" + this.playerClass.Name + "\",\"1\":\"" + inventoryName + "\"}");
                            data.itemNo = itemData.id;
                            data.FromToDirection(this.playerClass.position, this.playerClass.position, this.playerClass.direction);
                            COMMAND.Helper.Add(data);
                            this.executeSpecialItem(itemData, null);
                            int durabilityCost = 1;
                            // Probability(50) is always evaluated first, so a random number is
                            // drawn on every swing. fangAppendCheck is called only when that roll
                            // succeeds. On success the swing costs no durability, which is
                            // announced with an extra sound and a P126 message.
                            if (RogueDataManager.Random.Probability(50) && this.fangAppendCheck("WAND_S", true) > 0)
                            {
                                COMMAND.Helper.AddSE("monsterSkillAttack");
                                durabilityCost = 0;
                            }
                            // With the normal cost of 1, a staff at durability 3 drops to 2. A
                            // free swing leaves it at 3.
                            this.playerClass.bag[itemNo - 1].durability -= durabilityCost;
                            if (durabilityCost == 0)
                            {
                                data = new COMMAND.DATA("P126", "{\"0\":\"" + inventoryName + "\"}");
                                data.itemNo = itemData.id;
                                COMMAND.Helper.Add(data);
                            }
                            // The swing counter increases only when a charge was actually used,
                            // not when the staff was spent.
                            this.playerClass.CountupSwingStaff();
                        }
                        else
                        {
                            COMMAND.Helper.AddSE(itemData.soundName);
                            COMMAND.DATA data = new COMMAND.DATA("P39", "{\"0\":\"" + this.playerClass.name + "\",\"1\":\"" + inventoryName + "\"}");
                            data.itemNo = itemData.id;
                            data.FromDirection(this.playerClass.position, this.playerClass.direction);
                            COMMAND.Helper.Add(data);
                        }
                        isTurnUsed = true;
                    }
                }
            }
            else if (this.commandParams[0] == 2)
            {
                // Action code 2 shoots. The direction is locked before any check, so it stays
                // locked even when nothing is fired.
                this.StopDashMode();
                this.playerClass.isLockDirectionFlag = true;
                this.commandParams[0] = 0;
                int itemNo = this.commandParams[1];
                // An argument of -1 fires from the player's arrow counter. If the counter is
                // already 0, nothing is queued and no turn is used.
                if (itemNo == -1)
                {
                    if (this.playerClass.arrow > 0)
                    {
                        string text = "矢";
                        COMMAND.DATA data = new COMMAND.DATA("P38", "{\"0\":\"" + this.playerClass.Name + "\",\"1\":\"" + text + "\"}");
                        data.itemNo = itemNo;
                        // checkShotArrow works out the landing point for the message before
                        // shotArrow applies the shot. The counter is decreased only after the shot
                        // is resolved.
                        data.FromToDirection(this.playerClass.position, this.checkShotArrow(), this.playerClass.direction);
                        COMMAND.Helper.Add(data);
                        this.shotArrow();
                        this.playerClass.arrow -= 1;
                        isTurnUsed = true;
                    }
                }
                else if (itemNo == 0)
                {
                    // An argument of 0 picks the first equipped shot item among the first eight
                    // bag entries. If none is equipped, itemNo stays 0 and the branch ends without
                    // using a turn.
                    for (int j = 0; j < 8; j++)
                    {
                        if (this.playerClass.bag[j].isEquipmentBit != 0)
                        {
                            ExcelItems.Item itemData = ExcelDataManager.Instance.GetItemData(this.playerClass.bag[j].excelId);
                            if (itemData.isShot)
                            {
                                itemNo = this.playerClass.bag[j].itemNo;
                                break;
                            }
                        }
                    }
                }
                // Positive arguments are 1-based bag slots. The item must both be a shot item and
                // have fittingType exactly "arrow", or the turn is not used.
                if (itemNo > 0)
                {
                    ExcelItems.Item itemData = ExcelDataManager.Instance.GetItemData(this.playerClass.bag[itemNo - 1].excelId);
                    if (itemData.isShot && itemData.fittingType == "arrow")
                    {
                        COMMAND.Helper.AddSE(itemData.soundName);
                        string inventoryName = this.getInventoryName(itemNo);
                        COMMAND.DATA data = new COMMAND.DATA("P38", "{\"0\":\"" + this.playerClass.Name + "\",\"1\":\"" + inventoryName + "\"}");
                        data.itemNo = itemNo;
                        // checkSlingEffectItem supplies the end point for the message.
                        // slingEffectItem, which applies the hit, runs only for the "attack"
                        // attribute.
                        data.FromToDirection(this.playerClass.position, this.checkSlingEffectItem(itemNo, itemData), this.playerClass.direction);
                        COMMAND.Helper.Add(data);
                        if (itemData.attribute == "attack")
                        {
                            this.slingEffectItem(itemNo, itemData);
                        }
                        // The catalog durability field, not the bag copy, decides whether a shot
                        // uses up one unit of the stack. A catalog value of 0 leaves the bag
                        // untouched.
                        if (itemData.durability != 0)
                        {
                            this.deleteInventory(itemNo, 1, false);
                        }
                        isTurnUsed = true;
                    }
                }
            }
            else if (this.commandParams[0] == 3)
            {
                this.StopDashMode();
                this.commandParams[0] = 0;
                // Action code 3 picks up whatever lies on the player's tile. A tile item number of
                // 0 means the tile is empty, and no turn is used.
                int itemNo = MapManager.Instance.mapArray[this.playerClass.position.x, this.playerClass.position.y].itemNo;
                if (itemNo != 0)
                {
                    ITEM.DATA floorItem = MapManager.Instance.itemDict[itemNo];
                    ExcelItems.Item itemData = ExcelDataManager.Instance.GetItemData(floorItem.excelId);
                    // The fittingType substring decides the route. Money and arrows use their own
                    // pickup methods and use a turn only when those return true. Items whose type
                    // contains "fang" are skipped here, with no turn used.
                    if (itemData.fittingType.Contains("money"))
                    {
                        if (this.pickupGold(itemNo, floorItem, itemData, true, false))
                        {
                            isTurnUsed = true;
                        }
                    }
                    else if (itemData.fittingType.Contains("arrow"))
                    {
                        if (this.pickupArrow(itemNo, floorItem, itemData, true))
                        {
                            isTurnUsed = true;
                        }
                    }
                    else if (!itemData.fittingType.Contains("fang"))
                    {
                        // A staff gets the fang durability bonus only on its first pickup
                        // (IsPickuped false) and only when findNewItemNoForBag finds a free bag
                        // number. For example, WAND returning 2 and WAND_S returning 1 add 3
                        // durability and show "3" in P125.
                        if (itemData.fittingType.Contains("staff") && !floorItem.IsPickuped)
                        {
                            int newItemNo = this.findNewItemNoForBag();
                            if (newItemNo != 0)
                            {
                                int additionalDurability = this.fangAppendCheck("WAND", true);
                                additionalDurability += this.fangAppendCheck("WAND_S", true);
                                if (additionalDurability > 0)
                                {
                                    floorItem.AddDurability(additionalDurability);
                                    COMMAND.Helper.Add("P125", "{\"0\":\"" + additionalDurability.ToString() + "\"}");
                                }
                            }
                        }
                        // pickupItem's result is not checked, so this pickup always uses a turn
                        // once it is reached.
                        this.pickupItem(itemNo, floorItem, itemData, true);
                        isTurnUsed = true;
                    }
                }
            }
            else if (this.commandParams[0] == 4)
            {
                this.StopDashMode();
                this.commandParams[0] = 0;
                // Action code 4 handles the tile underfoot in order: an item, then a trap, then a
                // goal. The first check that returns true decides the outcome.
                if (this.CheckUnderfootForItem())
                {
                    isTurnUsed = true;
                }
                else if (this.CheckUnderfootForTrap())
                {
                    isTurnUsed = true;
                }
                else if (MapManager.Instance.ExecuteGoalCommandForPlayerPosition(true))
                {
                    // A goal command sets the phase here and sets isMove, so the closing block
                    // does not overwrite it with an enemy phase.
                    RogueEngine.Instance.phase = PHASE.PLAYER_ACTION_DECISION;
                    isMove = true;
                }
                else
                {
                    // When nothing underfoot reacts, the action still uses the turn, like waiting
                    // in place.
                    isTurnUsed = true;
                }
            }
            else if (this.commandParams[0] == 6)
            {
                this.StopDashMode();
                int itemNo = this.commandParams[1];
                this.commandParams[0] = 0;
                // Action code 6 throws a bag item. The slot must be between 1 and 8, hold an item
                // and not be equipped. The item must also be droppable in the catalog. If any
                // check fails, no turn is used.
                if (0 < itemNo && itemNo <= 8 && this.playerClass.bag[itemNo - 1].excelId != 0 && this.playerClass.bag[itemNo - 1].isEquipmentBit == 0)
                {
                    ExcelItems.Item itemData = ExcelDataManager.Instance.GetItemData(this.playerClass.bag[itemNo - 1].excelId);
                    if (itemData.isDrop)
                    {
                        // The slot's fields are copied into a new BAG before deleteInventory runs,
                        // so the thrown item's values survive after the slot is emptied.
                        RogueLib.PLAYER.BAG bagItem = new RogueLib.PLAYER.BAG();
                        bagItem.itemNo = this.playerClass.bag[itemNo - 1].itemNo;
                        bagItem.excelId = this.playerClass.bag[itemNo - 1].excelId;
                        bagItem.durability = this.playerClass.bag[itemNo - 1].durability;
                        bagItem.attackAdjust = this.playerClass.bag[itemNo - 1].attackAdjust;
                        bagItem.defenseAdjust = this.playerClass.bag[itemNo - 1].defenseAdjust;
                        bagItem.attackPercent = this.playerClass.bag[itemNo - 1].attackPercent;
                        bagItem.defensePercent = this.playerClass.bag[itemNo - 1].defensePercent;
                        bagItem.stackCount = this.playerClass.bag[itemNo - 1].stackCount;
                        bagItem.isGetNotificationBit = this.playerClass.bag[itemNo - 1].isGetNotificationBit;
                        string inventoryName = this.getInventoryName(itemNo);
                        // The whole stack is thrown. A stackCount of 0, which marks a single item,
                        // removes 1; a stackCount of 5 removes 5.
                        int count = Mathf.Max(1, bagItem.stackCount);
                        this.deleteInventory(itemNo, count, false);
                        COMMAND.Helper.AddSE("item_throw");
                        POINTINT pointValue;
                        POINTINT pointValueOrg;
                        // throwPlayer traces the throw from the player along the facing. When
                        // Value is 0 nothing was hit and Point is where the item lands. Otherwise
                        // Value is the number of the enemy hit.
                        MapManager.Instance.throwPlayer(this.playerClass.position.x, this.playerClass.position.y, this.playerClass.direction, 0, out pointValue, out pointValueOrg);
                        if (pointValue.Value == 0)
                        {
                            this.throwItemToFloor(bagItem, inventoryName, pointValue.Point, pointValueOrg.Point);
                        }
                        else
                        {
                            int enemyNo = pointValue.Value;
                            this.playerClass.IsUsedItem = true;
                            EnemyClass enemyClass = EnemyManager.Instance.enemyClasses[enemyNo];
                            // Items with the "special" attribute apply their effect to the enemy
                            // that was hit. All other items go through WasAttackedEatItem with the
                            // stack size, and a resulting death is credited to the player through
                            // KilledEnemy.
                            if (itemData.attribute == "special")
                            {
                                COMMAND.DATA data = new COMMAND.DATA("P27", "{\"0\":\"" + inventoryName + "\"}");
                                data.targetNo = enemyNo;
                                data.itemNo = itemData.id;
                                data.FromToDirection(this.playerClass.position, enemyClass.position, this.playerClass.direction);
                                data.exPosition = new POINT(enemyClass.position);
                                COMMAND.Helper.Add(data);
                                this.executeSpecialItem(itemData, enemyClass);
                            }
                            else
                            {
                                COMMAND.DATA data = new COMMAND.DATA("P27", "{\"0\":\"" + inventoryName + "\"}");
                                data.targetNo = enemyNo;
                                data.itemNo = itemData.id;
                                data.FromToDirection(this.playerClass.position, enemyClass.position, this.playerClass.direction);
                                data.exPosition = new POINT(enemyClass.position);
                                COMMAND.Helper.Add(data);
                                enemyClass.IsLastAttackedPlayer = true;
                                enemyClass.WasAttackedEatItem(itemData.id, bagItem.stackCount);
                                if (enemyClass.IsDead)
                                {
                                    this.KilledEnemy(enemyNo, true, true);
                                }
                            }
                        }
                        // A throw uses the turn whether it hit an enemy or landed on the floor.
                        isTurnUsed = true;
                    }
                }
            }
            else if (this.commandParams[0] == 7)
            {
                this.StopDashMode();
                int itemNo = this.commandParams[1];
                this.commandParams[0] = 0;
                if (0 < itemNo && itemNo <= 8 && this.playerClass.bag[itemNo - 1].excelId != 0)
                {
                    ExcelItems.Item itemData = ExcelDataManager.Instance.GetItemData(this.playerClass.bag[itemNo - 1].excelId);
                    this.playerClass.IsUsedItem = true;
                    COMMAND.Helper.AddSE(itemData.soundName);
                    // itemKind records whether the item is a potion (1) or a scroll (2) for the
                    // statistics counters below. Items that match neither substring queue the same
                    // P28 message as scrolls but increase no counter.
                    int itemKind = 0;
                    if (itemData.fittingType.Contains("posion"))
                    {
                        COMMAND.DATA data = new COMMAND.DATA("P25", "{\"0\":\"" + this.playerClass.Name + "\",\"1\":\"" + this.getInventoryName(itemNo) + "\"}");
                        data.itemNo = itemData.id;
                        data.FromDirection(this.playerClass.position, this.playerClass.direction);
                        COMMAND.Helper.Add(data);
                        itemKind = 1;
                    }
                    else if (itemData.fittingType.Contains("scrool"))
                    {
                        COMMAND.DATA data = new COMMAND.DATA("P28", "{\"0\":\"" + this.playerClass.Name + "\",\"1\":\"" + this.getInventoryName(itemNo) + "\"}");
                        data.itemNo = itemData.id;
                        data.FromDirection(this.playerClass.position, this.playerClass.direction);
                        COMMAND.Helper.Add(data);
                        itemKind = 2;
                    }
                    else
                    {
                        COMMAND.DATA data = new COMMAND.DATA("P28", "{\"0\":\"" + this.playerClass.Name + "\",\"1\":\"" + this.getInventoryName(itemNo) + "\"}");
                        data.itemNo = itemData.id;
                        data.FromDirection(this.playerClass.position, this.playerClass.direction);
                        COMMAND.Helper.Add(data);
                    }
                    // When IsUnavailableItem refuses the item, P138 is shown and the item stays in
                    // the bag, but the turn is still used.
                    if (IsUnavailableItem(itemData))
                    {
                        COMMAND.DATA data = new COMMAND.DATA("P138", "{\"0\":\"" + this.playerClass.Name + "\",\"1\":\"" + this.getInventoryName(itemNo) + "\"}");
                        data.itemNo = itemData.id;
                        data.FromDirection(this.playerClass.position, this.playerClass.direction);
                        COMMAND.Helper.Add(data);
                    }
                    else
                    {
                        // Consumable items are removed before executeSpecialItem runs, so the
                        // effect already sees the bag without the used item.
                        if (itemData.isUse)
                        {
                            this.deleteInventory(itemNo, 1, false);
                        }
                        this.executeSpecialItem(itemData, null);
                        if (itemKind == 1)
                        {
                            this.playerClass.CountupDrinkPotion();
                        }
                        else if (itemKind == 2)
                        {
                            this.playerClass.CountupReadScrool();
                        }
                    }
                    isTurnUsed = true;
                }
            }
            else if (this.commandParams[0] == 8)
            {
                this.StopDashMode();
                this.commandParams[0] = 0;
                int fangIndex = this.commandParams[1];
                // Action code 8 uses the skill of an equipped fang. The argument indexes
                // equippedFangs, and a fang with no skill leaves the turn unused.
                Skill skill = this.playerClass.equippedFangs[fangIndex].fang.Skill;
                if (skill != null)
                {
                    // A bursted fang runs the skill's BurstParam JSON instead of its normal Param.
                    // Both are parsed into a Special that targets enemies.
                    string skillParam = (!this.playerClass.equippedFangs[fangIndex].bursted) ? skill.Param : skill.BurstParam;
                    Special special = SpecialUtil.CreateSpecialFromSkillJson(JsonConvert.DeserializeObject<JObject>(skillParam), MapManager.Instance, SpecialScope.TargetType.ENEMY, null);
                    // Targets are collected from the player's position and facing with a range
                    // argument of 255. For a straight scope, any target that is not the player's
                    // own tile locks the facing so the skill is aimed in a fixed line.
                    List<POINT> list = special.Scope.FindTargets(this.playerClass.position, this.playerClass.direction, 255);
                    if (special.Scope.Scope == SpecialScope.ScopeType.STRAIGHT)
                    {
                        for (int l = 0; l < list.Count; l++)
                        {
                            if (!this.playerClass.position.Equals(list[l]))
                            {
                                this.playerClass.isLockDirectionFlag = true;
                                break;
                            }
                        }
                    }
                    this.playerClass.IsUsedSkill = true;
                    COMMAND.DATA data = new COMMAND.DATA("P72", "{\"0\":\"" + skill.Name + "\"}");
                    data.itemNo = skill.Id;
                    data.FromDirection(this.playerClass.position, this.playerClass.direction);
                    COMMAND.Helper.Add(data);
                    // The P72 message is queued before Execute, so it comes before the skill's own
                    // commands, and the skill-use counter increases afterwards.
                    special.Execute(this.playerClass.position, list, this.playerClass.direction);
                    isTurnUsed = true;
                    this.playerClass.CountupUseSkill();
                }
            }
            else if (this.commandParams[0] == 9)
            {
                this.StopDashMode();
                int itemNo = this.commandParams[1];
                this.commandParams[0] = 0;
                if (itemNo != 0)
                {
                    // Action code 9 throws the item lying underfoot. A copy of the floor entry is
                    // taken first, because the dictionary entry is removed below while the copy is
                    // still needed.
                    ITEM.DATA floorItem = new ITEM.DATA(MapManager.Instance.itemDict[itemNo]);
                    ExcelItems.Item itemData = ExcelDataManager.Instance.GetItemData(floorItem.excelId);
                    string itemName = floorItem.ItemName;
                    COMMAND.Helper.AddSE("item_throw");
                    // The P171 message with pickup true is queued before the throw is traced, so
                    // it comes before the landing or hit commands.
                    COMMAND.Helper.Add(ACTION.MESSAGE, "P171", string.Empty, "{\"pickup\":true}");
                    POINTINT pointValue;
                    POINTINT pointValueOrg;
                    MapManager.Instance.throwPlayer(this.playerClass.position.x, this.playerClass.position.y, this.playerClass.direction, 0, out pointValue, out pointValueOrg);
                    // On a miss, the tile is cleared and the copy is placed where the throw lands.
                    // The old dictionary entry is removed only after throwItemToFloor has run.
                    if (pointValue.Value == 0)
                    {
                        MapManager.Instance.clearItem(this.playerClass.position.x, this.playerClass.position.y);
                        this.throwItemToFloor(floorItem, itemName, pointValue.Point, pointValueOrg.Point);
                        MapManager.Instance.itemDict.Remove(itemNo);
                    }
                    else
                    {
                        // On a hit, the item is taken off the map entirely before the enemy
                        // reacts, so it never lands anywhere.
                        MapManager.Instance.itemDict.Remove(itemNo);
                        MapManager.Instance.clearItem(this.playerClass.position.x, this.playerClass.position.y);
                        int enemyNo = pointValue.Value;
                        EnemyClass enemyClass = EnemyManager.Instance.enemyClasses[enemyNo];
                        this.playerClass.IsUsedItem = true;
                        COMMAND.DATA data = new COMMAND.DATA("P27@", "{\"0\":\"" + itemName + "\"}");
                        data.targetNo = enemyNo;
                        data.itemNo = itemData.id;
                        data.FromToDirection(this.playerClass.position, enemyClass.position, this.playerClass.direction);
                        data.exPosition = new POINT(enemyClass.position);
                        COMMAND.Helper.Add(data);
                        // This mirrors the bag throw. Special items apply their effect to the
                        // enemy, and other items feed WasAttackedEatItem with the floor stack
                        // size.
                        if (itemData.attribute == "special")
                        {
                            this.executeSpecialItem(itemData, enemyClass);
                        }
                        else
                        {
                            enemyClass.IsLastAttackedPlayer = true;
                            enemyClass.WasAttackedEatItem(itemData.id, floorItem.stackCount);
                            if (enemyClass.IsDead)
                            {
                                this.KilledEnemy(enemyNo, true, true);
                            }
                        }
                    }
                    isTurnUsed = true;
                }
            }
            else if (this.commandParams[0] == 10)
            {
                this.StopDashMode();
                int itemNo = this.commandParams[1];
                this.commandParams[0] = 0;
                if (itemNo != 0)
                {
                    // Action code 10 uses the item underfoot in place. The live dictionary entry
                    // is used here, not a copy, so changes such as durability stay on the floor
                    // item.
                    ITEM.DATA floorItem = MapManager.Instance.itemDict[itemNo];
                    ExcelItems.Item itemData = ExcelDataManager.Instance.GetItemData(floorItem.excelId);
                    // Swing items always use the turn. Only a staff casts, and any other swing
                    // item just shows P172 with pickup false.
                    if (itemData.isSwing)
                    {
                        if (itemData.fittingType == "staff")
                        {
                            string itemName = floorItem.ItemName;
                            if (floorItem.durability > 0)
                            {
                                this.playerClass.IsUsedItem = true;
                                COMMAND.Helper.AddSE(itemData.soundName);
                                COMMAND.Helper.Add(ACTION.MESSAGE, "P172", string.Empty, "{\"pickup\":true}");
                                this.executeSpecialItem(itemData, null);
                                int durabilityCost = 1;
                                // This uses the same free-charge roll as the bag staff. The random
                                // draw always happens, and the fang check only follows a
                                // successful roll.
                                if (RogueDataManager.Random.Probability(50) && this.fangAppendCheck("WAND_S", true) > 0)
                                {
                                    COMMAND.Helper.AddSE("monsterSkillAttack");
                                    durabilityCost = 0;
                                }
                                floorItem.durability -= durabilityCost;
                                if (durabilityCost == 0)
                                {
                                    COMMAND.DATA data = new COMMAND.DATA("P126", "{\"0\":\"" + itemName + "\"}");
                                    data.itemNo = itemData.id;
                                    COMMAND.Helper.Add(data);
                                }
                                this.playerClass.CountupSwingStaff();
                            }
                            else
                            {
                                COMMAND.Helper.AddSE(itemData.soundName);
                                COMMAND.DATA data = new COMMAND.DATA("P39", "{\"0\":\"" + this.playerClass.name + "\",\"1\":\"" + itemName + "\"}");
                                data.itemNo = itemData.id;
                                data.FromDirection(this.playerClass.position, this.playerClass.direction);
                                COMMAND.Helper.Add(data);
                            }
                        }
                        else
                        {
                            COMMAND.Helper.Add(ACTION.MESSAGE, "P172", string.Empty, "{\"pickup\":false}");
                        }
                        isTurnUsed = true;
                    }
                    else
                    {
                        this.playerClass.IsUsedItem = true;
                        COMMAND.Helper.AddSE(itemData.soundName);
                        COMMAND.Helper.Add(ACTION.MESSAGE, "P172", string.Empty, "{\"pickup\":true}");
                        // Other items follow the bag-use rules. Refused items show P138 and stay
                        // on the floor, while consumables are removed from itemDict and from the
                        // tile.
                        if (this.IsUnavailableItem(itemData))
                        {
                            COMMAND.DATA data = new COMMAND.DATA("P138", "{\"0\":\"" + this.playerClass.Name + "\",\"1\":\"" + floorItem.ItemName + "\"}");
                            data.itemNo = itemData.id;
                            data.FromDirection(this.playerClass.position, this.playerClass.direction);
                            COMMAND.Helper.Add(data);
                        }
                        else
                        {
                            if (itemData.isUse)
                            {
                                MapManager.Instance.itemDict.Remove(itemNo);
                                MapManager.Instance.clearItem(this.playerClass.position.x, this.playerClass.position.y);
                            }
                            // Here the potion and scroll counters increase before
                            // executeSpecialItem runs, whereas the bag-use branch counts them
                            // afterwards.
                            if (itemData.fittingType.Contains("posion"))
                            {
                                this.playerClass.CountupDrinkPotion();
                            }
                            else if (itemData.fittingType.Contains("scrool"))
                            {
                                this.playerClass.CountupReadScrool();
                            }
                            this.executeSpecialItem(itemData, null);
                        }
                        isTurnUsed = true;
                    }
                }
            }
            else if (this.commandParams[0] == 11 || this.commandParams[0] == 5)
            {
                // Action codes 5 and 11 share this branch. The bag slot's item is copied and
                // removed, put down at the player's position, and then the item number returned by
                // putoffItemToFloor is run through the same pickup routes as action code 3.
                this.StopDashMode();
                int itemNo = this.commandParams[1];
                this.commandParams[0] = 0;
                if (itemNo != 0)
                {
                    // The field-by-field copy keeps the removed item's values for
                    // putoffItemToFloor after deleteInventory has emptied the slot.
                    RogueLib.PLAYER.BAG bagItem = new RogueLib.PLAYER.BAG();
                    bagItem.itemNo = this.playerClass.bag[itemNo - 1].itemNo;
                    bagItem.excelId = this.playerClass.bag[itemNo - 1].excelId;
                    bagItem.durability = this.playerClass.bag[itemNo - 1].durability;
                    bagItem.attackAdjust = this.playerClass.bag[itemNo - 1].attackAdjust;
                    bagItem.defenseAdjust = this.playerClass.bag[itemNo - 1].defenseAdjust;
                    bagItem.attackPercent = this.playerClass.bag[itemNo - 1].attackPercent;
                    bagItem.defensePercent = this.playerClass.bag[itemNo - 1].defensePercent;
                    bagItem.stackCount = this.playerClass.bag[itemNo - 1].stackCount;
                    bagItem.isGetNotificationBit = this.playerClass.bag[itemNo - 1].isGetNotificationBit;
                    string inventoryName = this.getInventoryName(itemNo);
                    // As with throwing, the whole stack is removed, using at least 1 for a
                    // stackCount of 0.
                    int count = Mathf.Max(1, bagItem.stackCount);
                    this.deleteInventory(itemNo, count, false);
                    itemNo = this.putoffItemToFloor(bagItem, inventoryName, this.playerClass.position);
                    if (itemNo != 0)
                    {
                        ITEM.DATA floorItem = MapManager.Instance.itemDict[itemNo];
                        ExcelItems.Item itemData = ExcelDataManager.Instance.GetItemData(floorItem.excelId);
                        // The flags passed to pickupGold and pickupArrow here differ from those
                        // used by action code 3, and the pickup results are ignored because the
                        // turn is used regardless.
                        if (itemData.fittingType.Contains("money"))
                        {
                            this.pickupGold(itemNo, floorItem, itemData, false, true);
                        }
                        else if (itemData.fittingType.Contains("arrow"))
                        {
                            this.pickupArrow(itemNo, floorItem, itemData, false);
                        }
                        else
                        {
                            // The same first-pickup staff bonus applies here. The WAND and WAND_S
                            // fang values are added once and announced in P125 when the total is
                            // above zero.
                            if (itemData.fittingType.Contains("staff") && !floorItem.IsPickuped)
                            {
                                int newItemNo = this.findNewItemNoForBag();
                                if (newItemNo != 0)
                                {
                                    int additionalDurability = this.fangAppendCheck("WAND", true);
                                    additionalDurability += this.fangAppendCheck("WAND_S", true);
                                    if (additionalDurability > 0)
                                    {
                                        floorItem.AddDurability(additionalDurability);
                                        COMMAND.Helper.Add("P125", "{\"0\":\"" + additionalDurability.ToString() + "\"}");
                                    }
                                }
                            }
                            this.pickupItem(itemNo, floorItem, itemData, false);
                        }
                    }
                }
                // This assignment sits outside the itemNo check, so codes 5 and 11 use the turn
                // even when the argument is 0.
                isTurnUsed = true;
            }
            // The facing saved during input becomes the current facing after every action code,
            // including those that did nothing.
            this.playerClass.direction = this.playerClass.saveNewDirection;
            if (!isMove)
            {
                if (isTurnUsed)
                {
                    // A used turn moves to the enemy decision phase. Otherwise the player is asked
                    // for another action and nothing on the map has advanced.
                    RogueEngine.Instance.phase = PHASE.ATTACK_ENEMY_ACTION_DECISION;
                }
                else
                {
                    RogueEngine.Instance.phase = PHASE.PLAYER_ACTION_DECISION;
                }
            }
        }

        /// <summary>
        /// Resolves a melee attack on saveAttackPosition. It first applies any pending facing
        /// change, then either damages the enemy there or handles a miss, which can also uncover a
        /// hidden trap on that tile.
        /// </summary>
        public void turnExecuteAttack()
        {
            this.StopDashMode();
            
            // The S04 system command carrying the new direction is queued only when the facing
            // actually changes.
            if (this.playerClass.direction != this.playerClass.saveNewDirection)
            {
                this.playerClass.direction = this.playerClass.saveNewDirection;

                var setDirections = new COMMAND.DATA(COMMAND.ACTION.SYSTEM, "S04");
                setDirections.direction = playerClass.direction;
                COMMAND.Helper.Add(setDirections);
            }

            int enemyNo = MapManager.Instance.mapArray[this.playerClass.saveAttackPosition.x, this.playerClass.saveAttackPosition.y].enemyNo;
            // The direction's numeric value is used directly as the mask on the player tile's
            // directAttackBit. An enemy outside that reach is treated as absent, so the swing
            // falls into the miss path.
            if (enemyNo > 0 && (MapManager.Instance.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & (byte)this.playerClass.direction) == 0)
            {
                enemyNo = 0;
            }
            if (enemyNo > 0)
            {
                // The target is remembered so that getSearchDirection checks it first next time,
                // and the enemy is marked as last hit by the player before damage is applied.
                this.playerClass.lastTargetEnemyNo = enemyNo;
                EnemyClass enemyClass = EnemyManager.Instance.enemyClasses[enemyNo];
                enemyClass.IsLastAttackedPlayer = true;
                bool wasAttacked = enemyClass.WasAttacked(true);
                if (enemyClass.IsDead)
                {
                    // A kill is credited and the stored target is cleared, so auto-facing does not
                    // keep aiming at a dead enemy.
                    this.KilledEnemy(enemyNo, true, true);
                    this.playerClass.lastTargetEnemyNo = 0;
                }
                // InvokeEnchantSoul and AfterAttacked run only when WasAttacked returned true.
                // They still run after a kill, with the death flag passed on.
                if (wasAttacked)
                {
                    this.InvokeEnchantSoul(enemyClass, enemyClass.IsDead);
                    enemyClass.AfterAttacked();
                }
            }
            else
            {
                // On a miss, the stored target is cleared and the miss sound is queued.
                this.playerClass.lastTargetEnemyNo = 0;
                COMMAND.Helper.AddSE("playerAttackMiss");
                bool foundTrap = false;
                int trapExcelId = MapManager.Instance.mapArray[this.playerClass.saveAttackPosition.x, this.playerClass.saveAttackPosition.y].trapExcelId;
                // Only a trap that is present and not yet visible is uncovered. findTrap reveals
                // it, and P53 names the trap and points from the player to the attacked tile.
                if (trapExcelId != 0 && MapManager.Instance.mapArray[this.playerClass.saveAttackPosition.x, this.playerClass.saveAttackPosition.y].isViewTrapBit == 0)
                {
                    foundTrap = true;
                    MapManager.Instance.findTrap(this.playerClass.saveAttackPosition.x, this.playerClass.saveAttackPosition.y);
                    COMMAND.DATA data = new COMMAND.DATA("P53", "{\"0\":\"" + this.playerClass.Name + "\",\"1\":\"" + ExcelDataManager.Instance.GetTrapName(trapExcelId) + "\"}");
                    data.trapExcelId = trapExcelId;
                    data.FromToDirection(this.playerClass.position, this.playerClass.saveAttackPosition, this.playerClass.direction);
                    COMMAND.Helper.Add(data);
                }
                // When no trap was found, an IDLE command facing the attack direction is queued.
                if (!foundTrap)
                {
                    COMMAND.DATA data = new COMMAND.DATA(COMMAND.ACTION.IDLE);
                    data.FromDirection(this.playerClass.position, this.playerClass.direction);
                    COMMAND.Helper.Add(data);
                }
            }
        }
    }
}
