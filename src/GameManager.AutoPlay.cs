/*
 * Runs dungeon auto-play for the game manager and supplies the map, enemy, item and fang queries
 * around it. OnAutoButton turns the auto-play flag on only when the stage is cleared, satiety is
 * non-zero and HP is above 20%; StopAutoPlay turns it back off when those last two conditions
 * fail. Each auto-play run is rate-limited by a start-time and duration pair and handed to the
 * script machine's "ActionAutoPlay" entry. Two stacks of target points and two lists of door
 * positions keep shared state between runs. Key handlers at the end trigger saving, resource
 * release, script reload and single actions.
 */
using UnityEngine;
using System;
using RogueLib;
using MAP = RogueLib.MAP;
using PLAYER = RogueLib.PLAYER;
using RogueLib.STRUCT;
using static ExcelItems;
using static ExcelEnemys;
using SLua;
using System.Collections.Generic;
using PellevoLib.CS;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Tar;
using Newtonsoft.Json.Linq;

public partial class GameManager : MonoSingleton<GameManager> {

	/// <summary>
	/// Returns early when the mode is unchanged, so Time.timeScale is rewritten only on a real mode
	/// change. Any mode not listed falls to the default "TimeScale.Game" speed. STOP sets the scale
	/// to 0, which also freezes Unity's scaled Time.time.
	/// </summary>
	void SetTimeScale(MOVE_PLAYER_MODE playerMode) {
		if ( movePlayerMode == playerMode ) {
			return;
		}
		movePlayerMode = playerMode;
		switch(movePlayerMode) {
		case MOVE_PLAYER_MODE.AUTO:
			Time.timeScale = GameManagerParam.Instance.SpeedValue["TimeScale.Game.MoveAuto"];
			break;
		case MOVE_PLAYER_MODE.LONG:
			Time.timeScale = GameManagerParam.Instance.SpeedValue["TimeScale.Game.MoveLong"];
			break;
		case MOVE_PLAYER_MODE.SHORT:
			Time.timeScale = GameManagerParam.Instance.SpeedValue["TimeScale.Game.MoveShort"];
			break;
		case MOVE_PLAYER_MODE.STOP:
			Time.timeScale = 0f;
			break;
		default:
			Time.timeScale = GameManagerParam.Instance.SpeedValue["TimeScale.Game"];
			break;
		}
	}

	/// <summary>
	/// The direction-change mode is cleared and the fairy guide button disabled before the run, so
	/// neither can interfere while the script acts.
	/// </summary>
	public void OnActionAutoPlay() {
		_uiController.unsetChangeDirectionMode();
		buttonFairyGuide.GetComponent<UIButton>().isEnabled = false;
		ActionAutoPlay();
	}

	/// <summary>
	/// Runs auto-play only when the interval has passed. For example, with start 10 and duration
	/// 0.5, the next run happens once Time.time exceeds 10.5. Because Time.time is scaled time,
	/// nothing runs while the time scale is 0.
	/// </summary>
	public void SetAutoPlay() {
		if ( ScriptMachine.IsScreenLock ) {
			return;
		}
		if ( this.autoPlayStartTime + this.autoPlayDurationTime < Time.time ) {
			this.autoPlayStartTime = Time.time;
			ActionAutoPlay();
		}
	}

	/// <summary>
	/// Satiety is checked before HP, so when both fail only the satiety dialog shows. The dialog
	/// and button refresh happen only if auto-play was on, so repeated calls while it is off stay
	/// silent.
	/// </summary>
	public void StopAutoPlay() {
		PlayerClass player = PlayerManager.Instance.playerClass;
		if ( player.satiety == 0 ) {
			if ( IsAutoPlayFlag ) {
				IsAutoPlayFlag = false;
				updateAutoButton();
				CommonDialog.Instance.Open("竜の時不足","竜の時が0なので、オートプレイを停止します",null,"閉じる");
			}
			return;
		}
		// The threshold truncates to int. With maxHitPoint 57, 57 × 0.20 gives 11.4, which becomes
		// 11, so auto-play stops at HP 11 and continues at 12.
		if ( player.hitPoint <= (int)((float)player.maxHitPoint * 0.20f) ) {
			if ( IsAutoPlayFlag ) {
				IsAutoPlayFlag = false;
				updateAutoButton();
				CommonDialog.Instance.Open("HP不足","HPが20%以下なので、オートプレイを停止します",null,"閉じる");
			}
			return;
		}
	}

	/// <summary>
	/// Shares autoPlayStartTime with SetAutoPlay, so calling either one also delays the next call
	/// of the other.
	/// </summary>
	public void SetAutoAttack() {
		if ( ScriptMachine.IsScreenLock ) {
			return;
		}
		if ( this.autoPlayStartTime + this.autoPlayDurationTime < Time.time ) {
			this.autoPlayStartTime = Time.time;
			PlayerClass player = PlayerManager.Instance.playerClass;
			if ( player.satiety == 0 ) {
				return;
			}
			if ( player.hitPoint <= (int)((float)player.maxHitPoint * 0.20f) ) {
				return;
			}
			MapManager map = MapManager.Instance;
			RogueEngine rogueEngine = RogueEngine.Instance;
			// Looks one tile ahead in the facing direction and attacks only if an enemy number
			// sits there. Otherwise nothing happens, and the timer has still been reset.
			POINT pos_front = DirectionHelper.CalcAddDirection(player.position.x, player.position.y, player.direction);
			if ( map.mapArray[pos_front.x,pos_front.y].enemyNo != 0 ) {
				rogueEngine.PlayerAutoAttack(player.direction);
				return;
			}
		}
	}

	/// <summary>
	/// Wraps the map's step-cost function for the path finder. Only steps the base function scores
	/// at 1 or less are re-scored.
	/// </summary>
	public static PathFinder.Stepable StepWalkableAuto(MapManager map, RogueLib.EnemyManager enemymgr) {
		var stepwalkable = map.StepWalkable();
		return (from, to) => {
			int step = stepwalkable(from, to);
			if ( step <= 1 ) {
				byte enemyIndex = map.mapArray[to.x, to.y].enemyNo;
				// Enemy number 0 means the tile has no enemy. A tile holding an enemy marked
				// "AUTO_IGNORE" costs 9999, so paths route around it unless no alternative exists.
				if ( enemyIndex > 0 ) {
					EnemyClass enemy = enemymgr.enemyClasses[enemyIndex];
					if ( enemy.IsContainsDriverParam("AUTO_IGNORE") ) {
						return 9999;
					}
				}
			}
			return step;
		};
    }

    /// <summary>
    /// Works like StepWalkableAuto, but gives a cheap step onto a visible trap a cost of 20. This
    /// makes a detour of up to about 19 extra tiles cheaper than stepping on the trap.
    /// </summary>
    public static PathFinder.Stepable StepWalkableAvoidTrap(MapManager map) {
        var stepwalkable = map.StepWalkable();
        return (from, to) => {
            int step = stepwalkable(from, to);
            if (step <= 1 && map.mapArray[to.x, to.y].isViewTrapBit != 0) { // Trap
                return 20;
            }
            return step;
        };
    }

    /// <summary>
    /// Coordinates outside MAP_WIDTH × MAP_HEIGHT return a default FLOOR instead of indexing the
    /// array. Callers can therefore probe neighbours of edge tiles without range checks.
    /// </summary>
    public MAP.FLOOR GetMapData(int x, int y) {
        if (x < 0 || MapManager.MAP_WIDTH <= x) return default(MAP.FLOOR);
        if (y < 0 || MapManager.MAP_HEIGHT <= y) return default(MAP.FLOOR);
        return MapManager.Instance.mapArray[x, y];
    }

    /// <summary>
    /// Out-of-range coordinates return 0, the same value as a tile with no enemy.
    /// </summary>
    public int GetMapDataEnemyNo(int x, int y) {
        if (x < 0 || MapManager.MAP_WIDTH <= x) return 0;
        if (y < 0 || MapManager.MAP_HEIGHT <= y) return 0;
        return MapManager.Instance.mapArray[x, y].enemyNo;
    }

    /// <summary>
    /// The floor's directAttackBit is a bitmask tested against the player's direction value cast to
    /// byte. The result is true when the bit for the facing direction is set on the player's own
    /// tile.
    /// </summary>
    public bool GetMapDataAttackBitByPlayer() {
        PlayerClass player = PlayerManager.Instance.playerClass;
        int x = player.position.x;
        int y = player.position.y;
        int attackbit = MapManager.Instance.mapArray[x, y].directAttackBit; // 攻撃されるなら
        if ( (attackbit & (byte)player.direction) == 0 ) {
            return false;
        }
        return true;
    }

    public List<POINT> GetFindPathAvoidTrap(POINT _from, POINT _to, int movePoint) {
        MapManager map = MapManager.Instance;
        // Uses the trap-avoiding cost, so the path may be longer than the shortest one. A null
        // result is treated by callers as unreachable within movePoint.
        return map.PathFinder.FindPath(_from, _to, movePoint, GameManager.StepWalkableAvoidTrap(map));
    }

    /// <summary>
    /// Builds a fresh list on each call. Slots whose hitPoint is 0 or below are skipped, so the
    /// result only contains enemies still alive.
    /// </summary>
    public List<EnemyClass> GetLiveEnemys() {
        List<EnemyClass> list = new List<EnemyClass>();
        RogueLib.EnemyManager em = RogueLib.EnemyManager.Instance;
        for(int i=0; i<em.enemyClasses.Length; i++) {
            if ( em.enemyClasses[i].hitPoint > 0 ) {
                list.Add(em.enemyClasses[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// Scans the whole map and keeps tiles whose room number equals the player's current room and
    /// whose itemNo is positive, in row-major order (y outer, x inner).
    /// </summary>
    public List<POINT> GetInRoomItems() {
        List<POINT> list = new List<POINT>();
        MapManager map = MapManager.Instance;
        PlayerClass player = PlayerManager.Instance.playerClass;
        for (int y = 0; y < MapManager.MAP_HEIGHT; ++y) {
            for (int x = 0; x < MapManager.MAP_WIDTH; ++x) {
                if (map.mapArray[x, y].roomNo == player.inRoomNo) {
                    var item_no = map.mapArray[x, y].itemNo;
                    if ( item_no > 0 ) {
                        list.Add(new POINT(x,y));
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// A tile counts as a goal when its goalCommand is not empty. It is kept only if a
    /// trap-avoiding path with budget 1000 exists from the player's position, so unreachable goals
    /// are dropped.
    /// </summary>
    public List<POINT> GetInRoomGoals() {
        List<POINT> list = new List<POINT>();
        MapManager map = MapManager.Instance;
        PlayerClass player = PlayerManager.Instance.playerClass;
        for (int y = 0; y < MapManager.MAP_HEIGHT; ++y) {
            for (int x = 0; x < MapManager.MAP_WIDTH; ++x) {
                if (map.mapArray[x, y].roomNo == player.inRoomNo) {
                    if ( map.mapArray[x,y].goalCommand != string.Empty ) {
                        var paths = GetFindPathAvoidTrap(player.position, new POINT(x,y), 1000);
                        if ( paths == null ) {
                            continue;
                        }
                        list.Add(new POINT(x,y));
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Keeps in-room tiles whose eventCommand contains the given substring and that are reachable
    /// under the same trap-avoiding, budget-1000 path search as GetInRoomGoals.
    /// </summary>
    public List<POINT> GetInRoomEvents(string contain) {
        List<POINT> list = new List<POINT>();
        MapManager map = MapManager.Instance;
        PlayerClass player = PlayerManager.Instance.playerClass;
        for (int y = 0; y < MapManager.MAP_HEIGHT; ++y) {
            for (int x = 0; x < MapManager.MAP_WIDTH; ++x) {
                if (map.mapArray[x, y].roomNo == player.inRoomNo) {
                    if ( map.mapArray[x,y].eventCommand != string.Empty && map.mapArray[x,y].eventCommand != string.Empty && map.mapArray[x,y].eventCommand.Contains(contain) ) {
                        var paths = GetFindPathAvoidTrap(player.position, new POINT(x,y), 1000);
                        if ( paths == null ) {
                            continue;
                        }
                        list.Add(new POINT(x,y));
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Returns the door tiles of the current room that are not yet in listGoneDoors. Each tile is
    /// compared linearly against the whole list.
    /// </summary>
    public List<POINT> GetInRoomNewDoors() {
        List<POINT> list = new List<POINT>();
        MapManager map = MapManager.Instance;
        PlayerClass player = PlayerManager.Instance.playerClass;
        for (int y = 0; y < MapManager.MAP_HEIGHT; ++y) {
            for (int x = 0; x < MapManager.MAP_WIDTH; ++x) {
                if (map.mapArray[x, y].roomNo == player.inRoomNo) {
                    if ( map.mapArray[x,y].isDoorBit != 0 ) {
                        bool isNew = true;
                        foreach(var p in this.listGoneDoors) {
                            if ( p.x == x && p.y == y ) {
                                isNew = false;
                                break;
                            }
                        }
                        if ( isNew ) {
                            list.Add(new POINT(x,y));
                        }
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Same scan as GetInRoomNewDoors, but it filters against listDoneDoors, which PushDoneDoors
    /// fills, instead of listGoneDoors.
    /// </summary>
    public List<POINT> GetInRoomNewDoorsByDoneDoors() {
        List<POINT> list = new List<POINT>();
        MapManager map = MapManager.Instance;
        PlayerClass player = PlayerManager.Instance.playerClass;
        for (int y = 0; y < MapManager.MAP_HEIGHT; ++y) {
            for (int x = 0; x < MapManager.MAP_WIDTH; ++x) {
                if (map.mapArray[x, y].roomNo == player.inRoomNo) {
                    if ( map.mapArray[x,y].isDoorBit != 0 ) {
                        bool isNew = true;
                        foreach(var p in this.listDoneDoors) {
                            if ( p.x == x && p.y == y ) {
                                isNew = false;
                                break;
                            }
                        }
                        if ( isNew ) {
                            list.Add(new POINT(x,y));
                        }
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Starts from whether the bag's item count has reached its maximum. Money and arrow items
    /// replace that answer with the player's cap check for the item's stackCount, so a full bag
    /// does not stop them from being picked up.
    /// </summary>
    public bool IsFullItem(int item_no) {
        MapManager map = MapManager.Instance;
        PlayerClass playerClass = PlayerManager.Instance.playerClass;
        bool isFull = _itemManager.GetItemCount() >= _itemManager.GetItemMaxCount();
        MAP.ITEM.DATA itemdata = map.itemDict[item_no];
        Item item = ExcelDataManager.Instance.GetItemData(itemdata.excelId);
        if ( item.fittingType.Contains("money") ) {
            isFull = playerClass.IsOverMaxGold(itemdata.stackCount);
        } else if ( item.fittingType.Contains("arrow") ) {
            isFull = playerClass.IsOverMaxArrow(itemdata.stackCount);
        }
        return isFull;
    }

    /// <summary>
    /// The check uses substring matching on fittingType, so any type containing "stack_item" or
    /// "scale" counts as stackable.
    /// </summary>
    public bool IsStackItem(int item_no) {
        MapManager map = MapManager.Instance;
        MAP.ITEM.DATA itemdata = map.itemDict[item_no];
        Item item = ExcelDataManager.Instance.GetItemData(itemdata.excelId);
        if ( item.fittingType.Contains("stack_item") ||
             item.fittingType.Contains("scale") ) {
            return true;
        }
        return false;
    }

    public string GetItemFittingType(int item_no) {
        MapManager map = MapManager.Instance;
        MAP.ITEM.DATA itemdata = map.itemDict[item_no];
        Item item = ExcelDataManager.Instance.GetItemData(itemdata.excelId);
        return item.fittingType;
    }

    /// <summary>
    /// Walks the bag inventory in order and returns the itemNo of the first entry that is neither
    /// stack_item nor scale. It returns -1 when every entry is stackable or the bag is empty.
    /// </summary>
    public int GetSlotNoChangeStackItem() {
        var inventorys = RogueEngine.Instance.GetInventory(0,this._itemManager.maxBagSize,false);
        foreach(var i in inventorys) {
            Item item = ExcelDataManager.Instance.GetItemData(i.itemId);
            if ( item.fittingType.Contains("stack_item") ||
                 item.fittingType.Contains("scale") ) {
            } else {
                return i.itemNo;
            }
        }
        return -1;
    }

    /// <summary>
    /// Scans the user's equipped fangs for the "stack_item" auto type. Null fangs and null AutoType
    /// lists are skipped, and the first match ends the search.
    /// </summary>
    public bool IsAutoStackItem() {
        MonsterFang[] fangs = UserData.Instance.EquipFangs;
        foreach(var fang in fangs) {
            if ( fang != null ) {
                if ( fang.AutoType != null ) {
                    foreach(var s in fang.AutoType) {
                        if ( s == "stack_item" ) {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same scan as IsAutoStackItem, but it looks for the "use_skill" auto type.
    /// </summary>
    public bool IsAutoUseSkill() {
        MonsterFang[] fangs = UserData.Instance.EquipFangs;
        foreach(var fang in fangs) {
            if ( fang != null ) {
                if ( fang.AutoType != null ) {
                    foreach(var s in fang.AutoType) {
                        if ( s == "use_skill" ) {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns -1 while silenced, so no auto skill is chosen.
    /// </summary>
    public int GetAutoUseSkillFangNo() {
        if ( PlayerManager.Instance.playerClass.silenceRateCount > 0 ) {
            return -1;
        }
        PLAYER.FANG[] fangs = PlayerManager.Instance.playerClass.equippedFangs;
        // index only advances for non-null slots, so the returned value is the position among
        // equipped fangs, not the raw array index. A matching fang whose skill is not ready is
        // passed over.
        int index = 0;
        foreach(var fang in fangs) {
            if ( fang != null ) {
                if ( fang.fang != null && fang.fang.AutoType != null ) {
                    foreach(var s in fang.fang.AutoType) {
                        if ( s == "use_skill" ) {
                            if ( fang.skillReady ) {
                                return index;
                            }
                        }
                    }
                }
                index++;
            }
        }
        return -1;
    }

    public void PushAttack() {
        _uiController.pushAttack = true;
    }

    public bool CheckAndPushAutoAisleButton() {
        if ( _playerManager.buttonAutoMove.activeInHierarchy ) {
            _playerManager.buttonAutoMove.GetComponent<AisleAutoMoveManager>().SetAutoMove();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Destinations form a stack, so the last point pushed is the first one popped. A point already
    /// on the stack is not pushed again.
    /// </summary>
    public void PushDestPosition(int x, int y) {
        foreach( var pt in this.listSelectPoint ) {
            if ( pt.x == x && pt.y == y ) {
                // データが入っていたらなにもしない
                return;
            }
        }
        this.listSelectPoint.Push(new POINT(x, y));
    }

    /// <summary>
    /// Like PushDestPosition, but a tile with isWalkBit 0 is also refused.
    /// </summary>
    public void PushDestPosition2(int x, int y) {
        foreach( var pt in this.listSelectPoint ) {
            if ( pt.x == x && pt.y == y ) {
                // データが入っていたらなにもしない
                return;
            }
        }
        MapManager map = MapManager.Instance;
        if ( map.mapArray[x,y].isWalkBit == 0 ) {
            return;
        }
        this.listSelectPoint.Push(new POINT(x, y));
    }

    /// <summary>
    /// Returns null instead of throwing when the stack is empty.
    /// </summary>
    public POINT PopDestPosition() {
        if ( this.listSelectPoint.Count > 0 ) {
            return this.listSelectPoint.Pop();
        }
        return null;
    }

    public POINT PeekDestPosition() {
        if ( this.listSelectPoint.Count > 0 ) {
            return this.listSelectPoint.Peek();
        }
        return null;
    }

    /// <summary>
    /// Choice points use the same push-once stack rules as the destination points, but on a
    /// separate stack.
    /// </summary>
    public void PushChoicePosition(int x, int y) {
        foreach( var pt in this.listChoicePoint ) {
            if ( pt.x == x && pt.y == y ) {
                // データが入っていたらなにもしない
                return;
            }
        }
        this.listChoicePoint.Push(new POINT(x, y));
    }

    public void PushChoicePosition2(int x, int y) {
        foreach( var pt in this.listChoicePoint ) {
            if ( pt.x == x && pt.y == y ) {
                // データが入っていたらなにもしない
                return;
            }
        }
        MapManager map = MapManager.Instance;
        if ( map.mapArray[x,y].isWalkBit == 0 ) {
            return;
        }
        this.listChoicePoint.Push(new POINT(x, y));
    }

    public POINT PopChoicePosition() {
        if ( this.listChoicePoint.Count > 0 ) {
            return this.listChoicePoint.Pop();
        }
        return null;
    }

    public POINT PeekChoicePosition() {
        if ( this.listChoicePoint.Count > 0 ) {
            return this.listChoicePoint.Peek();
        }
        return null;
    }

    /// <summary>
    /// Marks a door as gone so GetInRoomNewDoors stops returning it. Duplicates are ignored.
    /// </summary>
    public void PushGoneDoors(int x, int y) {
        foreach( var pt in this.listGoneDoors ) {
            if ( pt.x == x && pt.y == y ) {
                // データが入っていたらなにもしない
                return;
            }
        }
        this.listGoneDoors.Add(new POINT(x, y));
    }

    /// <summary>
    /// Marks a door as done so GetInRoomNewDoorsByDoneDoors stops returning it. Duplicates are
    /// ignored.
    /// </summary>
    public void PushDoneDoors(int x, int y) {
        foreach( var pt in this.listDoneDoors ) {
            if ( pt.x == x && pt.y == y ) {
                // データが入っていたらなにもしない
                return;
            }
        }
        this.listDoneDoors.Add(new POINT(x, y));
    }

    /// <summary>
    /// Pushes every door of the current room not yet in listDoneDoors onto the choice stack.
    /// PushChoicePosition drops any that are already queued.
    /// </summary>
    public void SetNewRoomDoors() {
        var list = GetInRoomNewDoorsByDoneDoors();
        if ( list.Count > 0 ) {
            foreach(var d in list) {
                PushChoicePosition(d.x,d.y);
            }
        }
    }

    /// <summary>
    /// Copies the enemy and item auto-play settings into fields before running the script, so each
    /// run sees the current configuration.
    /// </summary>
    public void ActionAutoPlay() {
        if ( ScriptMachine.IsScreenLock ) {
		    return;
        }
        IsGameAutoPlayConfigEnemy = MonoSingleton<PlayConfigManager>.Instance.game_autoplay_config_enemy;
        IsGameAutoPlayConfigItem  = MonoSingleton<PlayConfigManager>.Instance.game_autoplay_config_item;
        // The script's return value is checked for true, but the method ends either way.
        object ret = ScriptMachine.Instance.Execute("ActionAutoPlay");
        if ( ( ret != null ) && ( ret is bool ) && ((bool)ret == true) ) {
            return;
        }
    }

    public void OnAutoButton() {
        SoundManager.PlaySE("button_on");
        if ( this.IsAutoPlayFlag == false ) {
            PlayerClass player = PlayerManager.Instance.playerClass;
            // The checks go in order: not-cleared first, then satiety 0, then HP at or below 20%.
            // The first failing check shows its dialog and the flag stays off.
            if ( is_not_clear_autobutton ) {
                CommonDialog.Instance.Open("未クリア","クリアしていないので、オートプレイ出来ません",null,"閉じる");
            } else if ( player.satiety == 0 ) {
                CommonDialog.Instance.Open("竜の時不足","竜の時が0なので、オートプレイ出来ません",null,"閉じる");
            } else if ( player.hitPoint <= (int)((float)player.maxHitPoint * 0.20f) ) {
                CommonDialog.Instance.Open("HP不足","HPが20%以下なので、オートプレイ出来ません",null,"閉じる");
            } else {
                IsAutoPlayFlag = true;
                _uiController.unsetChangeDirectionMode();
                // An open active-skill dialog is deactivated before being hidden when auto-play
                // starts.
                if ( dialogActiveSKill.activeSelf ) {
                    dialogActiveSKill.GetComponent<ActiveSkillDialogManager>().OnDeactive();
                    dialogActiveSKill.SetActive(false);
                }
            }
        } else {
            IsAutoPlayFlag = false;
        }
        // Runs on every path, including refusals, so the button always matches the flag.
        updateAutoButton();
    }

	/// <summary>
	/// Refreshes the button only if auto-play was on, so calling this while it is already off
	/// changes nothing.
	/// </summary>
	public void DisableAuto() {
		if(this.IsAutoPlayFlag) {
			IsAutoPlayFlag = false;
			updateAutoButton();
		}
	}

    /// <summary>
    /// When off, the indicator and filter are hidden, the play sprites are shown, and the button is
    /// tinted grey if the stage is not cleared. When on, the stop sprites are shown and the
    /// indicator and filter are enabled.
    /// </summary>
    void updateAutoButton() {
        if ( this.IsAutoPlayFlag == false ) {
			objAutoPlayDisp.SetActive(false);
			objAutoPlayFilter.SetActive(false);
			this.buttonAuto.normalSprite = "button_autoplay";
			this.buttonAuto.pressedSprite = "button_autoplay_press";
            if ( ! is_not_clear_autobutton ) {
                this.buttonAuto.defaultColor = new Color(1f,1f,1f);
            } else {
                this.buttonAuto.defaultColor = new Color(0.55f,0.50f,0.50f);
            }
        } else {
			this.buttonAuto.normalSprite = "button_autostop";
			this.buttonAuto.pressedSprite = "button_autostop_press";
			objAutoPlayDisp.SetActive(true);
			objAutoPlayFilter.SetActive(true);
			this.buttonAuto.defaultColor = new Color(1f,1f,1f);
        }

    }

    /// <summary>
    /// Draws a 1×1 button labelled "." only when the "Patch.Android" config value is true. Clicking
    /// it runs no action.
    /// </summary>
    void OnGUI() {
        if (Configure.GetBool("Patch.Android", false)) {
            if ( GUILayout.Button(".", GUILayout.Width(1f), GUILayout.Height(1f)) ) {
            }
        }
    }

    public void TutorialPrefabStart(int no) {
        TutorialController.Start(no);
    }

    public void TutorialPrefabClear(string message_no) {
        // int.Parse throws a FormatException if message_no is not a whole number, and in that case
        // no request is sent.
        int i = int.Parse(message_no);

        // Builds {"stats": {"=tutorial_dungeon": i}} and posts it to the quests stat endpoint.
        JObject q = new JObject();
        q["stats"] = new JObject {
            {
                "=tutorial_dungeon",
                i
            }
        };
        MonoAutoSingleton<WebApiManager>.Instance.Request("/quests/update_user_stat", q, result => {
        }, null);
    }

	private void CheckSaveKey()
	{
		// Saves on release of M, but not during the tutorial or while a Lua coroutine is being
		// waited on.
		if(Input.GetKeyUp(KeyCode.M) && (!TutorialController.isTutorial && !waitFromLuaCoroutine))
		{
			LoadSaveManager.Instance.Save();
		}
	}

	private static void CheckDebugResourceKeys()
	{
		if(Input.GetKeyDown(KeyCode.C))
		{
			// C unloads unused assets, releases inactive UI draw calls and forces a full garbage
			// collection (generations 0 through 2).
			Resources.UnloadUnusedAssets();
			UIDrawCall.ReleaseInactive();
			GC.Collect(2);
		}
		if(Input.GetKeyDown(KeyCode.X))
		{
			PlayerManager.Instance.positionTeleport(true);
		}
		if(Input.GetKeyDown(KeyCode.R) || Input.GetKeyDown(KeyCode.Y))
		{
			// Reloads the development config and "all.lua". A failure is logged rather than
			// thrown, so a bad script does not stop the frame.
			try
			{
				Configure.LoadFromResource("Misc/config_development");
				ScriptMachine.Instance.LoadFile("all.lua", false);
			}
			catch(Exception arg)
			{
				Debug.Log(arg);
			}
		}
		if(Input.GetKeyDown(KeyCode.T))
		{
			// Releases the resource cache before unloading unused assets, so assets held only by
			// the cache can be freed too.
			ResourceCache.ReleaseAll();
			Resources.UnloadUnusedAssets();
		}
	}

	private void CheckDebugActionKeys()
	{
		// G runs a single auto-play step directly, without the interval check in SetAutoPlay.
		if(Input.GetKeyDown(KeyCode.G))
		{
			ActionAutoPlay();
		}
		if(Input.GetKeyDown(KeyCode.S))
		{
			_playerManager.SetSlash();
		}
		if(Input.GetKeyDown(KeyCode.O))
		{
			// O sends an empty-string get command first and then plays the dungeon-exit effect.
			_playerManager.SetGet(string.Empty);
			m_effectCreator.MakeDungeonOut();
		}
	}
}
