/*
 * Runs one step of the dungeon screen's per-frame driver: it applies debug hotkeys, holds back
 * while a clear, intro, movement, message, animation, enemy-death or dialog state is pending, and
 * otherwise advances the rule engine and turns its output into visuals and sound. When no
 * presentation work is pending, the engine is run and every command it queued is moved into
 * viewCommandList. The list is then replayed in order until a command needs screen time and breaks
 * the loop, and the handled prefix is removed so the rest resumes on a later call. Flags such as
 * reserveEffect, demoEnemy, isCriticalHit, isLandmine and gameOverFlag carry state from one call
 * to the next. Game-over handling and a facing sync for the player sprite run at the end of every
 * call that reaches them.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Resources;
using RogueLib;
using COMMAND = RogueLib.COMMAND;
using ELEMENT = RogueLib.ELEMENT;
using RogueLib.PLAYER;
using RogueLib.MAP.TRAP;
using static ExcelItems;
using PellevoLib.CS;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class GameManager : MonoSingleton<GameManager> {
    private void mainLoop() {
        // isDemo is set on every call and only cleared further down, when the engine has been run
        // and produced no commands. Any call that returns early or still has commands to show
        // therefore leaves it true.
        this.isDemo = true;
        this.checkMessageWindow();
        this.statusLabel.text = "START";
        // The dev hotkey saves only outside the tutorial and while no Lua coroutine is being
        // waited on. The same two conditions guard the automatic state save after an S01 command
        // further down.
        Configure.Condition("dev", () => {
            if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.M)) {
                if (! TutorialController.isTutorial && ! waitFromLuaCoroutine) {
                    RogueLib.LoadSaveManager.Instance.Save();
                }
            }
        });
        // The tester1 hotkeys are debug aids. C frees unused assets and inactive UI draw calls and
        // then forces a full collection, X teleports the player, R or Y reloads the development
        // config and all.lua, and T empties the resource cache before unloading assets.
        Configure.Condition("tester1", () => {
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.C)) {
                Resources.UnloadUnusedAssets();
                UIDrawCall.ReleaseInactive();
                GC.Collect(2);
            }
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.X)) {
                RogueLib.PlayerManager.Instance.positionTeleport(true);
            }

            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.R) 
                || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Y)) {
                // A reload failure is only logged, so a broken config or script file does not stop
                // the frame loop.
                try {
                    Configure.LoadFromResource("Misc/config_development");
                    ScriptMachine.Instance.LoadFile("all.lua", false);
                }
                catch (Exception e) {
                    Debug.Log(e);
                }
            }

            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.T)) {
                ResourceCache.ReleaseAll();
                Resources.UnloadUnusedAssets();
            }
        });
        // This block is not wrapped in Configure.Condition. It is active whenever the
        // tester1.TestSkillJson setting holds a string, and the JSON is parsed again on each key
        // press.
        if (null != Configure.Get<string>("tester1.TestSkillJson", null)) {
            // Q builds a special skill from the test JSON that targets enemies only. It casts from
            // the player's own tile and facing with a range of 255, and records a P72 command
            // through COMMAND.Helper so the fang-attack animation plays when that command is
            // presented.
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Q)) {
                var text = Configure.Get<string>("tester1.TestSkillJson", null);
                var json = JsonConvert.DeserializeObject<JObject>(text);
                var special = SpecialUtil.CreateSpecialFromSkillJson(json, RogueLib.MapManager.Instance,
                    SpecialScope.TargetType.ENEMY, null);
                var playerClass = RogueLib.PlayerManager.Instance.playerClass;
                var targets = special.Scope.FindTargets(playerClass.position, playerClass.direction, 255);
                var commandData = new COMMAND.DATA("P72", "{\"0\":\"test\"}");
                commandData.FromDirection(playerClass.position, playerClass.direction);
                COMMAND.Helper.Add(commandData);
                special.Execute(playerClass.position, targets, playerClass.direction);
            }
            // W casts from one tile offset by (0, -1) with the player's facing passed through
            // Rotate(4), and targets both sides. The P72 command is built by hand, carries the
            // special in obj, and is pushed straight onto the command queue instead of going
            // through COMMAND.Helper.
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.W)) {
                var text = Configure.Get<string>("tester1.TestSkillJson", null);
                var json = JsonConvert.DeserializeObject<JObject>(text);
                var special = SpecialUtil.CreateSpecialFromSkillJson(json, RogueLib.MapManager.Instance,
                    SpecialScope.TargetType.BOTH, null);
                var player = RogueLib.PlayerManager.Instance;
                var position = player.playerClass.position + new POINT(0, -1);
                var targets = special.Scope.FindTargets(position, player.playerClass.direction.Rotate(4), 255);
                var commandData = new COMMAND.DATA("P72", "{\"0\":\"test\"}");
                commandData.fromPosition = player.playerClass.position;
                commandData.direction = player.playerClass.direction;
                commandData.obj = special;
                CommandQueueManager.Instance.commandQueue.Enqueue(commandData);
                special.Execute(position, targets, player.playerClass.direction.Rotate(4));
            }
        }
        // tester2 hotkeys: G starts auto play, S plays the slash animation, and O plays the get
        // animation followed by the dungeon-exit effect.
        Configure.Condition("tester2", () => {
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.G)) {
                this.ActionAutoPlay();
            }
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.S)) {
                this._playerManager.SetSlash();
            }
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.O)) {
                this._playerManager.SetGet(string.Empty);
                this.m_effectCreator.MakeDungeonOut();
            }
        });
        // isClear and demoWaitStartTime are set together by the P23 fang pickup below. The result
        // sequence starts 3 seconds after that pickup. If the fang was picked up at Time.time =
        // 100, it fires on the first call after 103.
        if (this.isClear) {
            if (this.demoWaitStartTime + 3f < Time.time) {
                SoundManager.StopBGM(0);
                RogueEngine.Instance.SystemData.isClear = true;
                if (!TutorialController.isTutorial) {
                    RogueEngine.Instance.StateSave();
                }
                // The state save runs before saving is disabled, so the cleared flag is written
                // exactly once and nothing later in the run overwrites it.
                RogueEngine.Instance.StateSaveDisable();
                // Pushing the start time 3600 seconds ahead keeps the 3-second check above from
                // firing again while the result coroutine runs. Because isClear stays true, every
                // later call returns here without touching the engine.
                this.demoWaitStartTime = Time.time + 3600f;
                var resultData = this.makeResultData(this.getFangName + "を手に入れて、帰還した！");
                PellevoLib.CS.PlayerPrefs.SetString("ResultData", resultData);
                StartCoroutine(nextSceneResultFangGet());
            }
            return;
        }
        // While the floor intro or the fairy intro is pending, only the status is refreshed.
        // isFairyStartWait clears itself once the fairy dialog object is inactive. Nothing here
        // clears isFloorStartWait.
        if (this.isFloorStartWait || this.isFairyStartWait) {
            this.updateStatus(0);
            // With auto play and its demo-skip option on, the fairy dialog is force-closed. On a
            // later call its object is inactive, which ends the fairy wait.
            if (this.fairyDialog.gameObject.activeInHierarchy && this.IsAutoPlayFlag &&
                PlayConfigManager.Instance.game_autoplay_config_demoskip) {
                this.fairyDialog.gameObject.GetComponent<FairyDialogManager>().ForceClose();
            }
            if (!this.fairyDialog.gameObject.activeSelf) {
                this.isFairyStartWait = false;
            }
            return;
        }
        // The engine is paused on every call that gets this far. The only Run calls in this method
        // are further down, once the visual command list is empty or during game-over handling.
        RogueEngine.Instance.Pause();
        if (this.IsGameOver()) {
            return;
        }
        // The time scale goes back to normal on each pass unless input is being emulated.
        // Fast-forward modes chosen by S07 therefore only last while the auto-move playback keeps
        // the loop returning early.
        if (! InputManager.Instance.IsEmurateing()) {
            this.SetTimeScale(MOVE_PLAYER_MODE.RESET);
        }
        // Map movement ends either on the first call after moveDemoStartTime +
        // moveDemoDurationTime, which calls EndMapMove and lets this call continue, or it keeps
        // returning. While it returns, moveFlag records that movement took place.
        if (this.isMove || MapChipManager.Instance.Moveing) {
            this.statusLabel.text = "MOVE";
            if (this.moveDemoStartTime + this.moveDemoDurationTime < Time.time) {
                this.EndMapMove();
            } else {
                this.stoppedTime = 0f;
                this.moveFlag = true;
                return;
            }
        }
        // stoppedTime is a small timer. After movement it is reset to 0, grows by deltaTime each
        // call, and once it passes 0.5 seconds the brave cursor is refreshed a single time and the
        // timer is parked at -1. At a steady 60 frames per second the refresh lands about 31 calls
        // after movement stops. Movement arms the timer again.
        if (this.moveFlag) {
            this.stoppedTime = 0f;
            this.moveFlag = false;
        } else if (this.stoppedTime > -1f) {
            if (this.stoppedTime > 0.5f) {
                // During a warp the cursor stays hidden (see the P41 handling at enqueue time). It
                // is shown again by reserveEffect 4, which clears isWarp.
                if (! this.isWarp) {
                    this.UpdateBraveCursor();
                }
                this.stoppedTime = -1f;
            } else {
                this.stoppedTime += Time.deltaTime;
            }
        }
        // While a message wait is active, every call returns here. The call on which the wait time
        // has run out calls NextMessage and still returns, so command replay resumes no earlier
        // than the following call.
        if (this.is_message_wait) {
            if (this.messageWaitStartTime + this.messageWaitDurationTime < Time.time) {
                this.NextMessage();
            }
            this.statusLabel.text = "MSGWAIT";
            return;
        }
        if (this._playerManager.IsAnimation()) {
            this.statusLabel.text = "PANIM";
            return;
        }
        // reserveEffect holds a follow-up that runs after the animation and message wait of the
        // command that set it. 4 comes from P41 and re-enables map updates after a warp, 8 comes
        // from the S02 and S03 scrolls and redraws the map directly, and 7 plays the mine effect.
        // Values without a case here, such as 2 and 6 set by other scrolls, are simply cleared.
        if (this.reserveEffect > 0) {
            this.statusLabel.text = "REFCT";
            if (!this._playerManager.IsAnimation()) {
                switch (this.reserveEffect) {
                case 1:
                    SoundManager.PlaySE("13_firebreath");
                    break;
                case 4:
                    this.isWarp = false;
                    this.updateMap(true);
                    this.UpdateBraveCursor();
                    break;
                case 7:
                    if (null != this.m_effectCreator) {
                        this.m_effectCreator.CreateEffectOnEffectRoot("66_EffectMine", Vector3.one);
                    }
                    this.MessageWait(0.6f);
                    break;
                case 8:
                    this.updateMapDirect();
                    break;
                }
                // The flag is cleared after its effect, so each reserved effect runs once. The
                // call still returns, which gives case 7's new message wait a chance to start
                // before more commands are shown.
                this.reserveEffect = 0;
            }
            return;
        }
        // demoEnemy is set by P04 or P117 to the number of the enemy being killed. Index 0 never
        // enters this branch. Each call returns while that enemy's IsDemoDead() is true, and the
        // bookkeeping below runs on the first call where it is false.
        if (0 < this.demoEnemy) {
            this.statusLabel.text = "DEMOE";
            if (this.enemyObjectArray[this.demoEnemy].GetComponent<EnemyManager>().IsDemoDead()) {
                return;
            }
            this.destroyEnemy++;
            // isAllDestroy is latched once. The scan runs only until every enemy in actionList has
            // been seen dead after a kill, and an empty actionList also counts as all destroyed.
            if (! this.isAllDestroy) {
                var anyAlive = false;
                foreach (int enemyNo in RogueLib.EnemyManager.Instance.actionList) {
                    var enemyClass = RogueLib.EnemyManager.Instance.enemyClasses[enemyNo];
                    if (! enemyClass.IsDead) {
                        anyAlive = true;
                    }
                }
                if (! anyAlive) {
                    this.isAllDestroy = true;
                }
            }
            // Resetting demoEnemy before updateItemTrap keeps this branch from running twice for
            // one kill. A fang or item dropped by the enemy is picked up by the item and trap
            // refresh.
            this.demoEnemy = 0;
            this.updateItemTrap();
            return;
        }
        // While the stair dialog is open, the loop does nothing unless auto play with auto-stair
        // is on. In that case it decides on its own between descending and closing the dialog
        // through eventReady.
        if (this._dialogStair.activeInHierarchy) {
            if (this.IsAutoPlayFlag && PlayConfigManager.Instance.game_autoplay_config_autostair) {
                // When auto play also fights enemies, the stair is skipped as long as any living
                // enemy in the player's room can be reached. An enemy counts when it is not
                // flagged AUTO_IGNORE and a trap-avoiding path to it exists within a limit of
                // 1000. The first such enemy found is enough to stop the search.
                if (PlayConfigManager.Instance.game_autoplay_config_enemy) {
                    var mapManager = RogueLib.MapManager.Instance;
                    var playerClass = RogueLib.PlayerManager.Instance.playerClass;
                    var enemyManager = RogueLib.EnemyManager.Instance;
                    var enemyReachable = false;
                    var roomNo = mapManager.mapArray[playerClass.position.x, playerClass.position.y].roomNo;
                    foreach (int enemyNo in enemyManager.actionList) {
                        var enemyClass = enemyManager.enemyClasses[enemyNo];
                        if (enemyClass.inRoomNo == roomNo
                            && ! enemyClass.IsContainsDriverParam("AUTO_IGNORE")) {
                            var path = this.GetFindPathAvoidTrap(
                                playerClass.position, enemyClass.position, 1000);
                            if (path != null) {
                                enemyReachable = true;
                                break;
                            }
                        }
                    }
                    if (! enemyReachable) {
                        this.StairDown();
                    } else {
                        this.eventReady();
                    }
                } else {
                    this.StairDown();
                }
            }
            return;
        }
        // The despair dialog opened by A15 fully blocks the loop until something closes it.
        if (this._dialogDespair.activeInHierarchy) {
            return;
        }
        if (this.fairyDialog.gameObject.activeInHierarchy) {
            if (this.IsAutoPlayFlag && PlayConfigManager.Instance.game_autoplay_config_demoskip) {
                this.fairyDialog.gameObject.GetComponent<FairyDialogManager>().ForceClose();
            }
            return;
        }
        // While a Lua coroutine is being waited on, the engine is neither run nor presented. The
        // dev save hotkey above is blocked by the same flag.
        if (this.waitFromLuaCoroutine) {
            return;
        }
        // The engine is only advanced once everything it produced earlier has been shown. This
        // keeps the game state at most one batch of commands ahead of what the player sees.
        if (this.viewCommandList.Count == 0) {
            RogueEngine.Instance.Run();
            RogueEngine.Instance.UpdateFrame();
            if (CommandQueueManager.Instance.commandQueue.Count > 0) {
                // One blank line goes into the log per batch, not per command, so the messages of
                // a turn are grouped together.
                this.logBuffer.addNewLine();
                while (CommandQueueManager.Instance.commandQueue.Count > 0) {
                    var data = CommandQueueManager.Instance.commandQueue.Dequeue();
                    Configure.Condition("GameManager.Log.Command", () => {
                        if (data.action == COMMAND.ACTION.MOVEENEMY) {
                            return;
                        }
                        Debug.Log("CMD " + data.action + " " + data.messageId);
                    });
                    // Special cases are handled at enqueue time because they must take effect
                    // before any command of the batch is shown.
                    this.viewCommandList.Add(data);
                    // On S01 the status, the active-skill dialog, direction mode and the item menu
                    // are reset. State saving is re-enabled, and the wait-times save only runs
                    // outside the tutorial and while no Lua coroutine is pending.
                    if (data.messageId.Equals("S01")) {
                        this.UpdateStatusParam(0);
                        if (this.dialogActiveSKill.activeSelf) {
                            this.dialogActiveSKill.SetActive(false);
                        }
                        RogueEngine.Instance.StateSaveEnable();
                        if (! TutorialController.isTutorial && ! this.waitFromLuaCoroutine) {
                            RogueEngine.Instance.StateSaveWaitTimes();
                        }
                        this._uiController.unsetChangeDirectionMode();
                        this._itemManager.OpenItemMenuItem(true);
                    }
                    // A P41 anywhere in the batch sets isWarp before replay starts, so the
                    // player's earlier move commands in the same batch skip updateMap and the
                    // cursor is hidden until reserveEffect 4 restores it.
                    if (data.messageId.Equals("P41")) {
                        this.isWarp = true;
                        this.HideBraveCursor();
                    }
                    // isLandmine is raised ahead of time so that a trap command (P51) shown before
                    // the P93 in the same batch does not flag an item and trap refresh. P93 itself
                    // lowers the flag again.
                    if (data.messageId.Equals("P93")) {
                        this.isLandmine = true;
                    }
                }
                // Every queued command has been copied into viewCommandList by this point, so
                // clearing the engine's queue drops nothing.
                CommandQueueManager.Instance.ClearCommandQueue();
                this.updateStatus(0);
            } else if (this.viewCommandList.Count == 0) {
                this.isDemo = false;
                if (! this._itemManager.gameObject.activeInHierarchy && ! this.messageLogWindow.activeInHierarchy) {
                    this._uiController.SetActiveUI(true);
                    this.buttonFairyGuide.GetComponent<UIButton>().isEnabled = true;
                    // Auto play takes precedence over the auto-attack setting. Only one of them is
                    // started per idle call.
                    if (this.IsAutoPlayFlag) {
                        this.SetAutoPlay();
                    } else if (PlayConfigManager.Instance.game_play_config_autoattack) {
                        this.SetAutoAttack();
                    }
                }
            }
        }
        var itemTrapChanged = false;
        var enemyMoved = false;
        // Replay runs in list order and stops at the first command that needs screen time and hits
        // break. The loop is also skipped while a message wait is active, even if a previous step
        // just started one.
        if (! this.is_message_wait && this.viewCommandList.Count > 0) {
            var processedCount = 0;
            foreach (COMMAND.DATA commandData in this.viewCommandList) {
                // The counter goes up before a command is handled, so the command that breaks the
                // loop also counts as handled and is removed afterwards. Commands that continue or
                // fall through are counted the same way.
                processedCount++;
                // The audio commands read a filename from the JSON in paramYml. None of them stop
                // the batch, so several sound changes in a row are applied on the same call.
                if (commandData.action == COMMAND.ACTION.BGM) {
                    var json = JsonConvert.DeserializeObject<JObject>(commandData.paramYml);
                    var bgmName = json["filename"].ToString();
                    SoundManager.PlayBGM(bgmName);
                    continue;
                }
                if (commandData.action == COMMAND.ACTION.BGMFADE) {
                    var json = JsonConvert.DeserializeObject<JObject>(commandData.paramYml);
                    var bgmName = json["filename"].ToString();
                    // If the requested track is already playing, PlayBGM is called on it directly
                    // with no fade. Otherwise the current track fades out and the new one starts
                    // after a 0.5-second delay.
                    if (SoundManager.IsPlayBGM(bgmName)) {
                        SoundManager.PlayBGM(bgmName);
                        continue;
                    }
                    SoundManager.FadeoutBGM(0);
                    SoundManager.PlayBGMdeley(bgmName, 0.5f);
                    continue;
                }
                if (commandData.action == COMMAND.ACTION.BGMCONTINUE) {
                    var json = JsonConvert.DeserializeObject<JObject>(commandData.paramYml);
                    var filename = json["filename"].ToString();
                    SoundManager.PauseBGM(false, filename);
                    continue;
                }
                if (commandData.action == COMMAND.ACTION.SOUND) {
                    var json = JsonConvert.DeserializeObject<JObject>(commandData.paramYml);
                    var seName = json["filename"].ToString();
                    SoundManager.PlaySE(seName);
                    // A miss sound also plays the player's miss attack animation and ends the
                    // batch. Any other sound effect lets replay continue with the next command on
                    // the same call.
                    if (seName.Equals("playerAttackMiss")) {
                        this._playerManager.SetAttack(false, true, 0);
                        break;
                    }
                } else {
                    if (commandData.action == COMMAND.ACTION.RESET) {
                        continue;
                    }
                    // GAMEOVER only pauses the music here. The game-over screen is driven by
                    // gameOverFlag, which P13 sets, in the block after replay.
                    if (commandData.action == COMMAND.ACTION.GAMEOVER) {
                        SoundManager.PauseBGM(true);
                    } else if (commandData.action == COMMAND.ACTION.SYSTEM) {
                        // SYSTEM commands are checked against each id in turn. Only S10, S15 and
                        // S04 stop the batch, and all other ids let replay go on.
                        if (commandData.messageId.Equals("S09")) {
                            this.ReUpdateGoal();
                        }
                        if (commandData.messageId.Equals("S10")) {
                            Debug.Log("S10" + commandData.messageId);
                            // S10 reads a comma-separated list of string ids from key "0",
                            // resolves each one through StringManager and plays them as one fairy
                            // dialog. For example, "A,B" produces two messages in that order.
                            var json = JsonConvert.DeserializeObject<JObject>(commandData.paramYml);
                            var messageIds = json["0"].ToString().Split(new char[]
                            {
                                ','
                            });
                            this.fairyDialog.ClearMessage();
                            for (var index = 0; index < messageIds.Length; index++) {
                                this.fairyDialog.AddMessage(StringManager.GetString(messageIds[index]));
                            }
                            this.fairyDialog.Play(true, true, true, true, false, true);
                            break;
                        }
                        if (commandData.messageId.Equals("S11")) {
                            this._playerManager.CheckAutoMoveAvailable();
                            this.UpdateBraveCursor();
                        }
                        if (commandData.messageId.Equals("S15")) {
                            break;
                        }
                        if (commandData.messageId.Equals("S16")) {
                            var json = JsonConvert.DeserializeObject<JObject>(commandData.paramYml);
                            // S16 updates status icons: the player's when "player" is true,
                            // otherwise an enemy's when "enemy" is true and enemyNo is not 0. It
                            // is skipped if that enemy has no scene object.
                            if (json.GetOrDefault("player", false)) {
                                this._playerManager.UpdateStatusIcon(json);
                            } else if (json.GetOrDefault("enemy", false)) {
                                var enemyNo = json.GetOrDefault("enemyNo", 0);
                                if (enemyNo != 0) {
                                    var enemyObject = this.enemyObjectArray[enemyNo];
                                    if (null != enemyObject) {
                                        enemyObject.GetComponent<EnemyManager>().UpdateStatusIcon(json);
                                    }
                                }
                            }
                        }
                        if (commandData.messageId.Equals("S17")) {
                            var json = JsonConvert.DeserializeObject<JObject>(commandData.paramYml);
                            // A movie plays only when a file name is given, and the "skip" flag
                            // defaults to false.
                            var movieFile = json.GetOrDefault("fileName", string.Empty);
                            if (movieFile != string.Empty) {
                                MoviePlayerManager.Instance.PlayOneShot(movieFile,
                                    json.GetOrDefault("skip", false));
                            }
                        }
                        if (commandData.messageId.Equals("S99")) {
                            this.ShowErrorDialog("SYSTEM ERROR");
                        }
                        if (commandData.messageId == "S03") {
                            RogueEngine.Instance.ResetInputWait();
                        }
                        if (commandData.messageId == "S06") {
                            this.UpdateEnemyStatusIcon(commandData.targetNo);
                        }
                        // S04 turns both the engine's player and the sprite to the new facing and
                        // restores normal speed before ending the batch, so the turn is visible
                        // before anything else is shown.
                        if (commandData.messageId == "S04") {
                            RogueEngine.Instance.SetPlayerDirection(commandData.direction);
                            this._playerManager.SetDirection(commandData.direction);
                            this.SetTimeScale(MOVE_PLAYER_MODE.RESET);
                            break;
                        }
                        // S07 is ignored unless an EffectAutoMoveManager sits on this object. Its
                        // dataYml gives a step count, an optional auto mode and the coordinates as
                        // a flat "x,y,x,y" string.
                        if (commandData.messageId == "S07") {
                            if (null != base.GetComponent<EffectAutoMoveManager>()) {
                                var json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                                var count = (int) json["count"];
                                if (count > 0) {
                                    // Auto mode 9 switches to AUTO speed. Mode 1 switches to LONG
                                    // for a route of more than one step and to SHORT for a single
                                    // step, and any other mode leaves the time scale as it is.
                                    var autoMode = json.GetOrDefault("auto", 0);
                                    if (autoMode == 9) {
                                        this.SetTimeScale(MOVE_PLAYER_MODE.AUTO);
                                    } else if (autoMode == 1) {
                                        if (count > 1) {
                                            this.SetTimeScale(MOVE_PLAYER_MODE.LONG);
                                        } else {
                                            this.SetTimeScale(MOVE_PLAYER_MODE.SHORT);
                                        }
                                    }
                                    // The route starts at the command's fromPosition followed by
                                    // count points read in pairs. For example, count = 2 with data
                                    // "3,4,3,5" gives the route [from, (3,4), (3,5)]. A data
                                    // string with fewer than 2 × count numbers makes the index go
                                    // past the end of the array.
                                    var route = new List<POINT>(count);
                                    route.Add(commandData.fromPosition);
                                    var coords = json["data"].ToString().Split(new char[]
                                    {
                                        ','
                                    });
                                    for (var step = 0; step < count; step++) {
                                        route.Add(new POINT(int.Parse(coords[step * 2]), int.Parse(coords[step * 2 + 1])));
                                    }
                                    base.GetComponent<EffectAutoMoveManager>().Add(ref mapObjectArray, ref route);
                                }
                            }
                        }
                        if (commandData.messageId.Equals("S12")) {
                            this.MessageWait(0.6f);
                        }
                    } else if (commandData.action == COMMAND.ACTION.MOVEPLAYER || commandData.action == COMMAND.ACTION.MOVEENEMY
                                                                         || commandData.action ==
                                                                         COMMAND.ACTION.DIRECTIONENEMY) {
                        if (commandData.action == COMMAND.ACTION.MOVEPLAYER) {
                            this.updateStatusNow();
                            if (! this.isWarp) {
                                this.updateMap(false);
                            }
                            break;
                        } else {
                            // Enemy moves do not stop the batch, so all enemy steps queued after a
                            // player step are shown together. enemyMoved defers one item and trap
                            // refresh to the end of the call.
                            if (commandData.action == COMMAND.ACTION.MOVEENEMY) {
                                this.UpdateEnemy(commandData.targetNo, commandData.fromPosition, commandData.toPosition);
                                if (! this.isWarp) {
                                    enemyMoved = true;
                                }
                            }
                            if (commandData.action == COMMAND.ACTION.DIRECTIONENEMY) {
                                // For a turn in place, fromPosition is passed as both the origin
                                // and the target, so only the facing changes.
                                this.UpdateEnemy(commandData.targetNo, commandData.fromPosition, commandData.fromPosition);
                                if (! this.isWarp) {
                                    enemyMoved = true;
                                }
                            }
                        }
                    } else {
                        // Every NOTIFICATION ends the batch through the break after this chain, so
                        // each notification is shown on its own call.
                        if (commandData.action == COMMAND.ACTION.NOTIFICATION) {
                            if (commandData.messageId.Equals("A01") || commandData.messageId.Equals("A13")) {
                                // A01 and A13 concern the stair under the player. The stair dialog
                                // opens only when dataYml reports "underfoot" and the dialog is
                                // not already active, and in every other case eventReady is
                                // called.
                                RogueEngine.Instance.StateSaveEnable();
                                if (commandData.dataYml != string.Empty) {
                                    var json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                                    if (json.GetOrDefault("underfoot", false)) {
                                        if (! this._dialogStair.activeSelf) {
                                            this.isStairDialogFirst = true;
                                        }
                                    }
                                }
                                if (this.isStairDialogFirst) {
                                    // The guide text is chosen from A17 or A18 by isStairUp for
                                    // A01, and is A16 for A13. The Android back key is mapped to
                                    // eventReady while the dialog is open.
                                    if (commandData.messageId.Equals("A01")) {
                                        if (this.isStairUp) {
                                            this.stairGuide.text = StringManager.GetString("A17");
                                        } else {
                                            this.stairGuide.text = StringManager.GetString("A18");
                                        }
                                    } else {
                                        this.stairGuide.text = StringManager.GetString("A16");
                                    }
                                    this.openMessageWindow();
                                    this.isStairDialogFirst = false;
                                    this._dialogStair.SetActive(true);
                                    this._uiController.SetActiveUI(false);
                                    this.logBuffer.add(StringManager.EditMessage(commandData.messageId, commandData.paramYml), false);
                                    this.messageWindow.GetComponent<MessageWindow>().MessageText =
                                        StringManager.EditMessage(commandData.messageId, commandData.paramYml);
                                    AndroidBackKeyManager.Push(base.gameObject, "eventReady");
                                } else {
                                    this.eventReady();
                                }
                            } else if (commandData.messageId.Equals("A02")) {
                                this.FallDown();
                                this.MessageWait(0.6f);
                            } else if (commandData.messageId.Equals("A03")) {
                                // A03 builds the item sprite from the item number stored on the
                                // map tile at toPosition, then refreshes the item display and the
                                // minimap. A14 builds it through makeItemObjectFromPlayer and only
                                // plays the sound.
                                this.makeItemObject(
                                    RogueLib.MapManager.Instance.mapArray[commandData.toPosition.x, commandData.toPosition.y].itemNo,
                                    commandData.toPosition.x, commandData.toPosition.y, false);
                                SoundManager.PlaySE("itemPutOff");
                                this.ShowItems();
                                this.miniMapManager.draw();
                            } else if (commandData.messageId.Equals("A14")) {
                                this.makeItemObjectFromPlayer(
                                    RogueLib.MapManager.Instance.mapArray[commandData.toPosition.x, commandData.toPosition.y].itemNo,
                                    commandData.toPosition.x, commandData.toPosition.y);
                                SoundManager.PlaySE("itemPutOff");
                            } else if (commandData.messageId.Equals("A05")) {
                                this.openMessageWindow();
                                this.logBuffer.add(StringManager.EditMessage(commandData.messageId, commandData.paramYml), false);
                                this.messageWindow.GetComponent<MessageWindow>().MessageText =
                                    StringManager.EditMessage(commandData.messageId, commandData.paramYml);
                                // A05 ends the run: the message is shown, the saved state is
                                // deleted and the Home scene ("02_Home") starts loading.
                                SoundManager.StopBGM(0);
                                RogueEngine.Instance.StateDelete();
                                this.SetTimeScale(MOVE_PLAYER_MODE.RESET);
                                this.changeScene.gameObject.SetActive(true);
                                this.changeScene.StartLoadScene("02_Home", true);
                            } else if (commandData.messageId.Equals("A09")) {
                                // A09 adds itemCount copies of itemCode to the collected-items
                                // counter and saves the counter at once.
                                var json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                                var itemCode = json["itemCode"].ToString();
                                var itemCount = (int) json["itemCount"];
                                this.getItemCounter.AddItem(itemCode, itemCount);
                                this.getItemCounter.Save();
                            } else if (commandData.messageId.Equals("A12")) {
                                MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("10_EffectMagicFire",
                                    commandData.fromPosition.x, commandData.fromPosition.y, Vector3.one);
                                this.MessageWait(0.2f);
                                // After the burn effect at fromPosition, the first item sprite is
                                // removed whose index is no longer in the map's itemDict and whose
                                // stored tile equals fromPosition. At most one sprite per A12 is
                                // removed, and its minimap marker is deleted with it.
                                for (var itemIndex = 0; itemIndex < this.itemObjectArray.Length; itemIndex++) {
                                    if (null != this.itemObjectArray[itemIndex]) {
                                        if (! RogueLib.MapManager.Instance.itemDict.ContainsKey(itemIndex)) {
                                            var component
                                                = this.itemObjectArray[itemIndex].GetComponent<ItemSpriteManager>();
                                            if (null != component) {
                                                if (component.x == commandData.fromPosition.x
                                                    && component.y == commandData.fromPosition.y) {
                                                    UnityEngine.Object.Destroy(this.itemObjectArray[itemIndex]);
                                                    this.itemObjectArray[itemIndex] = null;
                                                    this.miniMapManager.deleteItem(ref itemIndex);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            } else if (commandData.messageId.Equals("P41")) {
                                // This P41 branch handles a warp sent as a notification. It plays
                                // the warp animation at fromPosition and reserves effect 4, which
                                // redraws the map and cursor after the message wait.
                                this.SetTimeScale(MOVE_PLAYER_MODE.RESET);
                                this._playerManager.SetWarp(commandData.fromPosition.x, commandData.fromPosition.y);
                                this.reserveEffect = 4;
                                this.MessageWait(0.6f);
                            } else if (commandData.messageId.Equals("S13")) {
                                this.UpdateStatusAll();
                            } else if (commandData.messageId.Equals("S14")) {
                                // Trap objects are keyed by a row-major tile index y × MAP_WIDTH +
                                // x. With a width of W, the tile (3, 2) gives 2W + 3. The minimap
                                // trap is deleted even if no trap object exists at that key.
                                var index = commandData.fromPosition.y * MapManager.MAP_WIDTH + commandData.fromPosition.x;
                                if (this.trapObjectArray.ContainsKey(index)) {
                                    UnityEngine.Object.Destroy(this.trapObjectArray[index]);
                                    this.trapObjectArray.Remove(index);
                                }
                                this.miniMapManager.deleteTrap(ref index);
                            } else {
                                // E49 and E49@ both spawn the enemy from dataYml with an effect.
                                // Only the plain E49 writes a log line, and E49@ is also in the
                                // silent list used below.
                                if (commandData.messageId.Equals("E49") || commandData.messageId.Equals("E49@")) {
                                    var json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                                    var enemyNo = (int) json["enemyNo"];
                                    var enemyClass = this.SpawnEnemy(enemyNo);
                                    MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("71_EffectDemonsRock",
                                        enemyClass.position.x, enemyClass.position.y, Vector3.one);
                                    if (commandData.messageId.Equals("E49")) {
                                        this.logBuffer.add(StringManager.EditMessage(commandData.messageId, commandData.paramYml), false);
                                        this.messageWindow.GetComponent<MessageWindow>().MessageText =
                                            this.logBuffer.getViewLog(3, false);
                                    }
                                    break;
                                }
                                if (commandData.messageId.Equals("E53")) {
                                    this.fairyDialog.ClearMessage();
                                    this.fairyDialog.AddMessage(StringManager.GetString(commandData.messageId));
                                    this.fairyDialog.Play(false, false, true, false, false, false);
                                } else if (commandData.messageId.Equals("E54")) {
                                    this.fairyDialog.ClearMessage();
                                    this.fairyDialog.AddMessage(StringManager.GetString(commandData.messageId));
                                    this.fairyDialog.Play(false, false, true, false, false, false);
                                } else if (commandData.paramYml != string.Empty) {
                                    this.openMessageWindow();
                                    this.logBuffer.add(
                                        StringManager.EditMessage(commandData.messageId, commandData.paramYml), false);
                                    this.messageWindow.GetComponent<MessageWindow>().MessageText =
                                        StringManager.EditMessage(commandData.messageId, commandData.paramYml);
                                }
                            }
                            break;
                        }
                        // For every remaining action the status bar takes the hit points carried
                        // by the command before the specific handling runs.
                        now_hitpoint = commandData.hitPoint;
                        this.updateStatus(0);
                        // ATTACK commands combine enemy and player hit animations, the boss gauge
                        // and the log. Each one ends the batch after a wait that defaults to 0.6
                        // seconds.
                        if (commandData.action == COMMAND.ACTION.ATTACK) {
                            var waitTime = 0.6f;
                            this.openMessageWindow();
                            var message = StringManager.EditMessage(commandData.messageId, commandData.paramYml);
                            var damageInfos = commandData.obj as DamageInfo[];
                            // P01 applies the main hit with damageInfos[0] and any pending
                            // critical flag. For each fang slot below burstCount that has a fang
                            // in UserData and is marked bursted in the engine, an extra hit uses
                            // damageInfos[slot + 1], delayed by BurstAttackInterval × (slot + 1).
                            if (commandData.messageId.Equals("P01")) {
                                var json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                                this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>()
                                    .SetHit(damageInfos[0], this.isCriticalHit, 0);
                                var burstCount = (int) json["burstCount"];
                                for (var fangIndex = 0; fangIndex < burstCount; fangIndex++) {
                                    var fang = UserData.Instance.EquipFangs[fangIndex];
                                    if (null != fang) {
                                        var playerClass = RogueLib.PlayerManager.Instance.playerClass;
                                        if (playerClass.equippedFangs[fangIndex].bursted) {
                                            this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>()
                                                .SetHit(damageInfos[fangIndex + 1], false,
                                                    this._playerManager.BurstAttackInterval * (fangIndex + 1));
                                        }
                                    }
                                }
                                this._playerManager.SetAttack(true, false, burstCount);
                                this.isCriticalHit = false;
                                // The wait grows with the burst. With a BurstAttackInterval of 10
                                // and burstCount 3, the wait is 10 × 3 / 30 + 0.6 = 1.6 seconds.
                                // With no burst it stays at 0.6.
                                if (0 < burstCount) {
                                    waitTime = this._playerManager.BurstAttackInterval * burstCount / 30f + 0.6f;
                                }
                                FangMedalManager.instance.UpdateBurstPoint(false);
                                var enemyClass = RogueLib.EnemyManager.Instance.enemyClasses[commandData.targetNo];
                                // The boss gauge is refreshed from the engine's enemy after every
                                // hit on a boss, with the maximum and the current hit points. P02,
                                // P16 and E04 repeat this check.
                                if (enemyClass != null && enemyClass.IsBoss) {
                                    this._bosshpGaugeController.SetMaxHP(enemyClass.maxHitPoint, 300f);
                                    this._bosshpGaugeController.SetNowHP(enemyClass.hitPoint);
                                }
                            }
                            if (commandData.messageId.Equals("P02")) {
                                // P02 passes -1 to SetHit with no critical flag.
                                this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().SetHit(-1, false, 0);
                                FangMedalManager.instance.UpdateBurstPoint(false);
                                {
                                    var enemyClass = RogueLib.EnemyManager.Instance.enemyClasses[commandData.targetNo];
                                    if (enemyClass != null && enemyClass.IsBoss) {
                                        this._bosshpGaugeController.SetMaxHP(enemyClass.maxHitPoint, 300f);
                                        this._bosshpGaugeController.SetNowHP(enemyClass.hitPoint);
                                    }
                                }
                            }
                            if (commandData.messageId.Equals("P16")) {
                                var json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                                // P16 takes its damage number from dataYml. Like P01 and E04, it
                                // consumes isCriticalHit, which is set by an earlier P33.
                                var hitPoint = (int) json["damage"];
                                this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>()
                                    .SetHit(hitPoint, this.isCriticalHit, -1);
                                this.isCriticalHit = false;
                                FangMedalManager.instance.UpdateBurstPoint(false);
                                {
                                    var enemyClass = RogueLib.EnemyManager.Instance.enemyClasses[commandData.targetNo];
                                    if (enemyClass != null && enemyClass.IsBoss) {
                                        this._bosshpGaugeController.SetMaxHP(enemyClass.maxHitPoint, 300f);
                                        this._bosshpGaugeController.SetNowHP(enemyClass.hitPoint);
                                    }
                                }
                            }
                            var targetObject = this.enemyObjectArray[commandData.targetNo];
                            // E01, E02 and E08 are enemy attacks on the player. The enemy turns
                            // and animates, E01 applies its DamageInfo with any critical flag left
                            // by E33, E02 shows a -1 damage, and the player's current and maximum
                            // hit points are taken from dataYml for all three.
                            if (commandData.messageId.Equals("E01") || commandData.messageId.Equals("E02")
                                                              || commandData.messageId.Equals("E08")) {
                                var json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                                if (null != targetObject) {
                                    targetObject.GetComponent<EnemyManager>().SetDirection(commandData.direction, true);
                                    targetObject.GetComponent<EnemyManager>().SetAttack(false, 0, false);
                                }
                                if (commandData.messageId.Equals("E01")) {
                                    var damageInfo = (DamageInfo) commandData.obj;
                                    this._playerManager.SetDamage(damageInfo, this.isCriticalDamage);
                                    this.isCriticalDamage = false;
                                } else if (commandData.messageId.Equals("E02")) {
                                    this._playerManager.SetDamage(-1, false);
                                }
                                now_hitpoint = (int) json["playerHitPoint"];
                                now_maxhitpoint = (int) json["playerMaxHitPoint"];
                                this.updateStatus(0);
                            }
                            if (commandData.messageId.Equals("E04")) {
                                if (null != targetObject) {
                                    var damageInfo = (DamageInfo) commandData.obj;
                                    targetObject.GetComponent<EnemyManager>()
                                        .SetHit(damageInfo, this.isCriticalHit, -1);
                                    this.isCriticalHit = false;
                                }
                                {
                                    var enemyClass = RogueLib.EnemyManager.Instance.enemyClasses[commandData.targetNo];
                                    if (enemyClass != null && enemyClass.IsBoss) {
                                        this._bosshpGaugeController.SetMaxHP(enemyClass.maxHitPoint, 300f);
                                        this._bosshpGaugeController.SetNowHP(enemyClass.hitPoint);
                                    }
                                }
                            }
                            // The attack message goes into the log, and the window shows the last
                            // 3 log lines, so consecutive attacks stay readable.
                            this.logBuffer.add(message, false);
                            this.messageWindow.GetComponent<MessageWindow>().MessageText =
                                this.logBuffer.getViewLog(3, false);
                            this.MessageWait(waitTime);
                            break;
                        }
                        // IDLE refreshes the status and the burst points. It writes no log line
                        // but still falls through to the id checks below.
                        if (commandData.action == COMMAND.ACTION.IDLE) {
                            this.updateStatusNow();
                            FangMedalManager.instance.UpdateBurstPoint(true);
                        } else {
                            // For PLAINTEXT the messageId field already holds the text, which is
                            // logged as is and ends the batch.
                            if (commandData.action == COMMAND.ACTION.PLAINTEXT) {
                                this.openMessageWindow();
                                this.logBuffer.add(commandData.messageId, false);
                                this.messageWindow.GetComponent<MessageWindow>().MessageText =
                                    this.logBuffer.getViewLog(3, false);
                                break;
                            }
                            // P04 takes its display id from dataYml, and "XXX" is the fallback. A
                            // missing id therefore lands in the silent list below.
                            var messageId = commandData.messageId;
                            if (messageId.Equals("P04")) {
                                var json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                                messageId = json.GetOrDefault("messageId", "XXX");
                            }
                            // A message is logged unless it is S01, one of the silent ids, or its
                            // paramYml contains the "1":"@05" pair. An empty text from EditMessage
                            // is also skipped. Logging does not end the batch, and the id-specific
                            // handlers below still run.
                            if (! messageId.Equals("S01")) {
                                var silentIds = new[]
                                {
                                    "P109",
                                    "P51@",
                                    "E49@",
                                    "P94A",
                                    "P107",
                                    "P27@",
                                    "XXX"
                                };
                                if (! silentIds.Contains(messageId)
                                    && ! commandData.paramYml.Contains("\"1\":\"@05\"")) {
                                    var logText = StringManager.EditMessage(messageId, commandData.paramYml);
                                    if (! string.IsNullOrEmpty(logText)) {
                                        this.openMessageWindow();
                                        this.logBuffer.add(logText, false);
                                        this.messageWindow.GetComponent<MessageWindow>().MessageText =
                                            this.logBuffer.getViewLog(3, false);
                                    }
                                }
                            }
                        }
                        // A15 opens the despair dialog only when at least one of the first three
                        // fang slots holds a fang that has bursted. The batch ends either way, and
                        // the open dialog then blocks the loop above.
                        if (commandData.messageId.Equals("A15")) {
                            var anyBursted = false;
                            var equippedFangs = RogueLib.PlayerManager.Instance.playerClass.equippedFangs;
                            for (var fangIndex = 0; fangIndex < 3; fangIndex++) {
                                if (equippedFangs[fangIndex] != null && equippedFangs[fangIndex].fang != null) {
                                    anyBursted |= equippedFangs[fangIndex].bursted;
                                }
                            }
                            if (anyBursted) {
                                this.openMessageWindow();
                                this._dialogDespair.GetComponent<GeneralDialogManager>().OnOpen();
                                this._uiController.SetActiveUI(false);
                                this.logBuffer.add(
                                    StringManager.EditMessage(commandData.messageId, commandData.paramYml), false);
                                this.messageWindow.GetComponent<MessageWindow>().MessageText =
                                    StringManager.EditMessage(commandData.messageId, commandData.paramYml);
                            }
                            break;
                        }
                        // E43 and E48 turn an item-disguised enemy back into an enemy. The dummy
                        // sprite is hidden, scaled to zero and released, so a repeated command
                        // finds it null. E48 can keep the enemy hidden through a "viewFlag" of
                        // false in dataYml, which defaults to true.
                        if (commandData.messageId.Equals("E43") || commandData.messageId.Equals("E48")) {
                            if (this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().dummySprite !=
                                null) {
                                this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().dummySprite
                                    .SetActive(false);
                                this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().dummySprite
                                    .transform.localScale = Vector3.zero;
                                this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().dummySprite =
                                    null;
                            }
                            var viewFlag = true;
                            if (commandData.messageId.Equals("E48")) {
                                var json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                                viewFlag = json.GetOrDefault("viewFlag", true);
                            }
                            if (viewFlag) {
                                this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().SetVisible();
                                this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().SetSpecial();
                            }
                            SoundManager.PlaySE("unmimic");
                            this.miniMapManager.changeEnemyFromItem(commandData.targetNo);
                            if (! viewFlag) {
                                this.miniMapManager.showEnemy(commandData.targetNo, false);
                            }
                            this.MessageWait(0.6f);
                            break;
                        }
                        // E05 turns the enemy to its engine facing and sets its special display.
                        // This is skipped when the engine has no enemy at that number, but the
                        // wait still applies.
                        if (commandData.messageId.Equals("E05")) {
                            var enemyClass = RogueLib.EnemyManager.Instance.enemyClasses[commandData.targetNo];
                            if (enemyClass != null) {
                                this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>()
                                    .SetDirection(enemyClass.direction, false);
                                this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().SetSpecial();
                            }
                            this.MessageWait(0.6f);
                            break;
                        }
                        // P22 reads the gold amount from key "0" of dataYml, strips any quote
                        // marks and parses it. A value such as "\"120\"" gives 120 for the gold
                        // pickup effect at the player's tile.
                        if (commandData.messageId.Equals("P22")) {
                            itemTrapChanged = true;
                            var playerClass = RogueLib.PlayerManager.Instance.playerClass;
                            var json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                            var goldText = json["0"].ToString().Replace("\"", string.Empty);
                            var gold = int.Parse(goldText);
                            this.makeEffectPickupGold2(playerClass.position.x, playerClass.position.y, gold);
                            break;
                        }
                        // P23 looks the item up in the player's bag at itemNo - 1, so itemNo
                        // counts from 1. Picking up a fang-type item clears the dungeon: the music
                        // stops, the state is saved once outside the tutorial, saving is disabled
                        // and the 3-second clear countdown at the top of this method starts.
                        if (commandData.messageId.Equals("P23")) {
                            itemTrapChanged = true;
                            var playerClass = RogueLib.PlayerManager.Instance.playerClass;
                            var excelData = ExcelDataManager.Instance;
                            var itemData = excelData.GetItemData(playerClass.bag[commandData.itemNo - 1].excelId);
                            if (itemData.fittingType.Contains("fang")) {
                                SoundManager.StopBGM(0);
                                SoundManager.PlaySE("jingle_getfang");
                                this._playerManager.SetGet(itemData.macpchip);
                                RogueEngine.Instance.SystemData.isClear = true;
                                if (!TutorialController.isTutorial) {
                                    RogueEngine.Instance.StateSave();
                                }
                                RogueEngine.Instance.StateSaveDisable();
                                this.isClear = true;
                                this.demoWaitStartTime = Time.time;
                                this.getFangName = itemData.name;
                                this.MessageWait(0.6f);
                                break;
                            }
                            this.makeEffectPickup();
                            // Outside the tutorial, items whose extraType is not "NONE" are
                            // counted. The first time ever that an item is picked up, its
                            // description is shown by the fairy and the first-time flag is reset
                            // so it shows only once.
                            if (! TutorialController.isTutorial && itemData.extraType != "NONE") {
                                this.getItemCounter.AddItem(itemData.itemCode, 1);
                                if (this.getItemCounter.IsTotalNewGetItem(itemData.itemCode)) {
                                    this.fairyDialog.ClearMessage();
                                    this.fairyDialog.AddMessage(itemData.description);
                                    this.fairyDialog.Play(false, false, true, false, false, false);
                                    this.getItemCounter.ResetTotalNewGetItem(itemData.itemCode);
                                    this.MessageWait(0.6f);
                                }
                            }
                            this.updateItemInfo();
                            break;
                        }
                        if (commandData.messageId.Equals("P102")) {
                            itemTrapChanged = true;
                            break;
                        }
                        // The critical flags raised by P33 and E33 carry over between calls until
                        // the next P01, P16 or E04 (for hits) or E01 (for damage taken) consumes
                        // them, so they must arrive before the attack they apply to.
                        if (commandData.messageId.Equals("P33")) {
                            this.isCriticalHit = true;
                        }
                        if (commandData.messageId.Equals("E33")) {
                            this.isCriticalDamage = true;
                        }
                        if (commandData.messageId.Equals("P08")) {
                            this.MessageWait(0.6f);
                            break;
                        }
                        // P57 plays the player damage animation from a DamageInfo in obj when
                        // present. Otherwise it parses the power from key "1" of paramYml, with
                        // quote marks stripped.
                        if (commandData.messageId.Equals("P57")) {
                            SoundManager.PlaySE("playerDamage");
                            if (null == commandData.obj) {
                                var json = JsonConvert.DeserializeObject<JObject>(commandData.paramYml);
                                var powerText = json["1"].ToString().Replace("\"", string.Empty);
                                var attackPower = int.Parse(powerText);
                                this._playerManager.SetDamage(attackPower, false);
                            } else {
                                this._playerManager.SetDamage((DamageInfo) commandData.obj, false);
                            }
                            itemTrapChanged = true;
                            this.MessageWait(0.6f);
                            break;
                        }
                        // P13 only raises gameOverFlag. The game-over screen waits until the
                        // engine's phase is GAMEOVER and no Lua event or fairy dialog is running.
                        if (commandData.messageId.Equals("P13")) {
                            this.gameOverFlag = true;
                        }
                        // P04 starts the enemy death and hands it to the demoEnemy branch above,
                        // which waits for the death to finish. With an item attached, the enemy is
                        // marked to drop a fang, and a nonzero eventNo sets isPlusValue. An
                        // invisible enemy is revealed so its death can be seen.
                        if (commandData.messageId.Equals("P04")) {
                            this.demoEnemy = commandData.targetNo;
                            this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().SetDead();
                            if (commandData.itemNo > 0) {
                                this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().isDropFang = true;
                                this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().isPlusValue =
                                    commandData.eventNo != 0;
                            }
                            var enemyClass = RogueLib.EnemyManager.Instance.enemyClasses[commandData.targetNo];
                            if (enemyClass.IsInvisible) {
                                this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().SetVisible();
                                enemyClass.ClearInvisible();
                            }
                            this.miniMapManager.showEnemy(commandData.targetNo, false);
                            this.MessageWait(0.1f);
                            break;
                        }
                        // P117 plays the same death as P04 without any drop flags and with a
                        // longer wait of 0.6 seconds.
                        if (commandData.messageId.Equals("P117")) {
                            this.demoEnemy = commandData.targetNo;
                            this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().SetDead();
                            var enemyClass = RogueLib.EnemyManager.Instance.enemyClasses[commandData.targetNo];
                            if (enemyClass.IsInvisible) {
                                this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().SetVisible();
                                enemyClass.ClearInvisible();
                            }
                            this.miniMapManager.showEnemy(commandData.targetNo, false);
                            this.MessageWait(0.6f);
                            break;
                        }
                        if (commandData.messageId.Equals("P21")) {
                            this._uiController.SetPickUpButton();
                        }
                        // P25 only animates and waits for items whose fittingType contains
                        // "posion". Other items fall through to the later checks.
                        if (commandData.messageId.Equals("P25")) {
                            var excelData = ExcelDataManager.Instance;
                            var itemData = excelData.GetItemData(commandData.itemNo);
                            if (itemData.fittingType.Contains("posion")) {
                                this._playerManager.SetDrink();
                                this.MessageWait(0.6f);
                                break;
                            }
                        }
                        // P173 and P27 animate a throw whose wait comes from the effect creator
                        // when one exists, and is 0.6 seconds otherwise. A targetNo of 0 plays the
                        // wall sound once that time has passed.
                        if (commandData.messageId.Equals("P173")) {
                            this._playerManager.SetThrow();
                            var time = 0.6f;
                            if (null != this.m_effectCreator) {
                                time = this.m_effectCreator.MakeItemThrow(commandData.itemNo,
                                    commandData.fromPosition.x, commandData.fromPosition.y, commandData.exPosition.x,
                                    commandData.exPosition.y);
                            }
                            // isDropedItem is set by P59 and makes P173 and P28 bring back the
                            // pick-up button. Nothing in this method clears it.
                            if (this.isDropedItem) {
                                this._uiController.SetPickUpButton();
                            }
                            this.MessageWait(time);
                            if (commandData.targetNo == 0) {
                                StartCoroutine(playSoundWait(time, "item_wall"));
                            }
                            break;
                        }
                        if (commandData.messageId.Equals("P27") || commandData.messageId.Equals("P27@")) {
                            this._playerManager.SetThrow();
                            var soundFile = "item_throw";
                            SoundManager.PlaySE(soundFile);
                            var time = 0.6f;
                            if (null != this.m_effectCreator) {
                                time = this.m_effectCreator.MakeItemThrow(commandData.itemNo,
                                    commandData.fromPosition.x, commandData.fromPosition.y, commandData.exPosition.x,
                                    commandData.exPosition.y);
                            }
                            this.MessageWait(time);
                            if (commandData.targetNo == 0) {
                                StartCoroutine(playSoundWait(time, "item_wall"));
                            }
                            break;
                        }
                        // P28 animates reading for items whose fittingType contains "scrool" and
                        // reserves an effect by item code for after the wait: 8 for S02 and S03, 2
                        // for S06, 6 for S07 and S08. Other codes leave reserveEffect unchanged.
                        if (commandData.messageId.Equals("P28")) {
                            var excelData = ExcelDataManager.Instance;
                            var itemData = excelData.GetItemData(commandData.itemNo);
                            if (this.isDropedItem) {
                                this._uiController.SetPickUpButton();
                            }
                            if (itemData.fittingType.Contains("scrool")) {
                                this._playerManager.SetRead();
                                var itemCode = itemData.itemCode;
                                switch (itemCode) {
                                    case "S02":
                                        this.reserveEffect = 8;
                                        break;
                                    case "S03":
                                        this.reserveEffect = 8;
                                        break;
                                    case "S06":
                                        this.reserveEffect = 2;
                                        break;
                                    case "S07":
                                        this.reserveEffect = 6;
                                        break;
                                    case "S08":
                                        this.reserveEffect = 6;
                                        break;
                                }
                                itemTrapChanged = true;
                                MonoSingleton<GameEffectCreator>.instance
                                    .CreateEffectOnEffectRoot("38_EffectScrollInvoke",
                                        Vector3.one);
                                this.MessageWait(0.6f);
                                break;
                            }
                        }
                        if (commandData.messageId.Equals("P37")) {
                            var time = 0.6f;
                            this._playerManager.SetSwing();
                            this.MessageWait(time);
                            break;
                        }
                        // P38 fires an arrow from fromPosition to toPosition and waits as long as
                        // the arrow effect lasts.
                        if (commandData.messageId.Equals("P38")) {
                            SoundManager.PlaySE("shotArrow");
                            this._playerManager.SetArrow();
                            this.updateArrowInfo();
                            var time = 0.6f;
                            if (null != this.m_effectCreator) {
                                time = this.m_effectCreator.MakeArrow(false,
                                    commandData.fromPosition.x, commandData.fromPosition.y,
                                    commandData.toPosition.x, commandData.toPosition.y);
                            }
                            this.MessageWait(time);
                            break;
                        }
                        if (commandData.messageId.Equals("P59")) {
                            this.isDropedItem = true;
                            this.MessageWait(0.6f);
                            break;
                        }
                        // This P41 handler mirrors the one in the notification branch, for when
                        // the warp arrives as a non-notification command.
                        if (commandData.messageId.Equals("P41")) {
                            this.SetTimeScale(MOVE_PLAYER_MODE.RESET);
                            this._playerManager.SetWarp(commandData.fromPosition.x,
                                commandData.fromPosition.y);
                            this.reserveEffect = 4;
                            this.MessageWait(0.6f);
                            break;
                        }
                        if (commandData.messageId.Equals("P42")) {
                            if (null != this.m_effectCreator) {
                                this.m_effectCreator.CreateEffectOnEffectRoot(
                                    "05_EffectDamagePoison");
                            }
                        }
                        if (commandData.messageId.Equals("P48")) {
                            SoundManager.PlaySE("statusDown");
                        }
                        if (commandData.messageId.Equals("P65")) {
                            SoundManager.PlaySE("statusDown");
                        }
                        // P51 and P51@ come from traps. The trap's driver name gives its type, and
                        // the three teleport types mark a warp and move the player sprite straight
                        // to fromPosition. SPECIAL traps get no effect and no wait here, and every
                        // P51 ends the batch.
                        if (commandData.messageId.Equals("P51")
                            || commandData.messageId.Equals("P51@")) {
                            this.SetTimeScale(MOVE_PLAYER_MODE.RESET);
                            var excelData = ExcelDataManager.Instance;
                            var trapData = excelData.GetTrapData(commandData.trapExcelId);
                            var type = Trap.getType(trapData.driverName);
                            switch (type) {
                                case TYPE.TELEPORTATION:
                                    this.isWarp = true;
                                    this.updateDirectPlayer(commandData.fromPosition);
                                    break;
                                case TYPE.TELEPORTATIONENSURE:
                                    this.isWarp = true;
                                    this.updateDirectPlayer(commandData.fromPosition);
                                    break;
                                case TYPE.DIRECTTELEPORTATION:
                                    this.isWarp = true;
                                    this.updateDirectPlayer(commandData.fromPosition);
                                    break;
                            }
                            if (type != TYPE.SPECIAL) {
                                StartCoroutine(this.makeTrapEffect(type));
                                // When a landmine (P93) is pending in this batch, the refresh is
                                // left to it. A warp waits 1 second, other traps 0.6 seconds.
                                if (! this.isLandmine) {
                                    itemTrapChanged = true;
                                }
                                if (this.isWarp) {
                                    this.MessageWait(1f);
                                } else {
                                    this.MessageWait(0.6f);
                                }
                            }
                            break;
                        }
                        if (commandData.messageId.Equals("P53")) {
                            itemTrapChanged = true;
                            this.MessageWait(0.6f);
                            break;
                        }
                        // P72 plays the fang attack animation with a zero wait. It still ends the
                        // batch, so the following commands are shown on a later call.
                        if (commandData.messageId.Equals("P72")) {
                            this._playerManager.SetFangAttack(-1);
                            this.MessageWait(0f);
                            break;
                        }
                        if (commandData.messageId.Equals("P84")) {
                            this.MessageWait(0.6f);
                            break;
                        }
                        if (commandData.messageId.Equals("P90")) {
                            itemTrapChanged = true;
                            this.MessageWait(0.6f);
                            break;
                        }
                        // P93 clears the flag set at enqueue time and plays the mine sound and
                        // effect with a 1-second wait.
                        if (commandData.messageId.Equals("P93")) {
                            this.isLandmine = false;
                            SoundManager.PlaySE("trapLandmine");
                            if (null != this.m_effectCreator) {
                                this.m_effectCreator.CreateEffectOnEffectRoot(
                                    "66_EffectMine", Vector3.one);
                            }
                            this.MessageWait(1f);
                            break;
                        }
                        // P46 shows the fang pickup dialog with the fang name from key "0" of
                        // paramYml, quote marks stripped.
                        if (commandData.messageId.Equals("P46")) {
                            var json = JsonConvert.DeserializeObject<JObject>(
                                commandData.paramYml);
                            var fangName = json["0"].ToString().Replace("\"",
                                string.Empty);
                            this._dialogPickupFang.SetActive(true);
                            this._dialogPickupFang.transform.FindChild("Label")
                                .gameObject.GetComponent<UILabel>().text =
                                "竜の遺産である\n「" + fangName + "」を拾って、\nダンジョンから帰還しますか？";
                            this.MessageWait(0.6f);
                            break;
                        }
                        if (commandData.messageId.Equals("P49")) {
                            this.updateItemTrap();
                        }
                        // P129, P130 and P88 switch the map to VIEWTRAP drawing, reveal every
                        // enemy and rebuild the item and trap sprites.
                        if (commandData.messageId.Equals("P129")
                            || commandData.messageId.Equals("P130")
                            || commandData.messageId.Equals("P88")) {
                            RogueLib.MapManager.Instance.SetDrawMapMode("VIEWTRAP");
                            RogueLib.MapManager.Instance.UpdatePlayer();
                            this.ShowAllEnemys();
                            this.updateItemTrap();
                            this.MessageWait(0.6f);
                            break;
                        }
                        // P171 and P172 always end the batch and request an item and trap refresh
                        // only when "pickup" is true in dataYml.
                        if (commandData.messageId.Equals("P171")) {
                            var json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                            if (json.GetOrDefault("pickup", false))
                            {
                                itemTrapChanged = true;
                            }
                            break;
                        }
                        if (commandData.messageId.Equals("P172")) {
                            var json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                            if (json.GetOrDefault("pickup", false))
                            {
                                itemTrapChanged = true;
                            }
                            break;
                        }
                        if (commandData.messageId.Equals("P139")) {
                            UpdateStatusNow();
                            updateStatus(0);
                        }
                        // Any id not handled above can still be presented by
                        // GameManagerCommandPresentation. A non-null presenter is executed and
                        // ends the batch, and a null one lets replay continue.
                        if (! string.IsNullOrEmpty(commandData.messageId)) {
                            var presentation = GameManagerCommandPresentation.Command.Create(commandData.messageId, commandData);
                            if (presentation != null) {
                                presentation.Execute(this);
                                break;
                            }
                        }
                    }
                }
            }
            // Only the handled prefix is removed. For example, with 5 commands where the third one
            // breaks, processedCount is 3 and the last 2 stay for the next call. If no command
            // breaks, every command is removed.
            if (this.viewCommandList.Count > 0 && processedCount > 0) {
                this.viewCommandList.RemoveRange(0, processedCount);
            }
            // Once everything has been shown, the player's and enemies' status icons are
            // refreshed, along with the foot button. The boss gauge is shown only while a boss is
            // in the player's current room.
            if (this.viewCommandList.Count == 0) {
                this._playerManager.UpdateStatusIcon(null);
                this.UpdateFootOnButton();
                foreach (int enemyNo in RogueLib.EnemyManager.Instance.actionList) {
                    if (null != this.enemyObjectArray[enemyNo]) {
                        this.enemyObjectArray[enemyNo].GetComponent<EnemyManager>().UpdateStatusIcon((JObject) null);
                    }
                }
                var bossInRoom = false;
                var color = new Color(1f, 1f, 1f);
                foreach (var enemyClass in RogueLib.EnemyManager.Instance.enemyClasses) {
                    if (enemyClass.IsBoss && enemyClass.inRoomNo == this.inRoomNo) {
                        bossInRoom = true;
                        // The gauge color is the first font color for the boss's element. With
                        // several bosses in the room the last one found wins, and the color is
                        // only applied when the gauge is being shown again.
                        color = DfangUtil.GetElementFontColors((ELEMENT.TYPE) enemyClass.elementType).First();
                    }
                }
                // The gauge is switched on only if it is hidden, so its color is not reset on
                // every call while the boss stays in the room.
                if (bossInRoom) {
                    if (!this._bosshpGaugeController.transform.parent.gameObject.activeInHierarchy) {
                        this._bosshpGaugeController.SetColor(color);
                        this._bosshpGaugeController.transform.parent.gameObject.SetActive(true);
                    }
                } else {
                    this._bosshpGaugeController.transform.parent.gameObject.SetActive(false);
                }
            }
        }
        // The item and trap sprites are rebuilt at most once per call, however many commands asked
        // for it.
        if (itemTrapChanged || enemyMoved) {
            this.updateItemTrap();
        }
        // The game-over sequence starts once the flag from P13 is set, the engine reports
        // GAMEOVER, no Lua event is playing and the fairy dialog is idle. Moving the phase to
        // GAMEOVERING right away keeps this block from running twice.
        if (this.gameOverFlag && RogueEngine.Instance.phase == PHASE.GAMEOVER
            && ! RogueEngine.Instance.IsPlayLuaEventFlag && ! this.fairyDialog.IsRunning) {
            RogueEngine.Instance.phase = PHASE.GAMEOVERING;
            this.gameOverFlag = false;
            this.UpdateStatusNow();
            this.updateStatus(0);
            if (this.IsAutoPlayFlag) {
                this.OnAutoButton();
            }
            // In the tutorial the player is revived instead. The fairy message is queued,
            // isFairyStartWait blocks the loop until the dialog closes, the engine continues,
            // pending visuals are dropped and one engine step is run before the tutorial is
            // prepared again.
            if (TutorialController.isTutorial) {
                this.fairyDialog.ClearMessage();
                var reviveMessage
                    = "おお、ドラン！ 力尽きてしまったのか。\n" + "今回は特別に復活させてやるぞぃ。";
                this.fairyDialog.AddMessage(reviveMessage);
                this.fairyDialog.Play(false, false, true, false, false, false);
                this.isFairyStartWait = true;
                this.closeMessageWindow(true);
                RogueEngine.Instance.ContinueGame();
                if (0 < this.viewCommandList.Count) {
                    this.viewCommandList.Clear();
                }
                RogueEngine.Instance.Run();
                RogueEngine.Instance.UpdateFrame();
                this.updateStatusNow();
                this.updateStatus(0);
                this.PrepareTutorial();
            } else {
                // Outside the tutorial the game-over dialog opens and the main UI, the log and
                // auto buttons are turned off. Pending visuals are cleared before one last engine
                // step.
                SoundManager.PauseBGM(true);
                SoundManager.PlaySE("playerDead");
                this.closeMessageWindow(true);
                this._dialogGameOver.SetActive(true);
                this._uiController.SetActiveUI(false);
                this.is_gameover = true;
                this._playerManager.SetDead();
                this.MessageWait(0.6f);
                this.viewCommandList.Clear();
                RogueEngine.Instance.Run();
                RogueEngine.Instance.UpdateFrame();
                this.buttonLogView.SetActive(false);
                this.buttonAuto.gameObject.SetActive(false);
            }
        }
        // While no game-over dialog is shown, the sprite takes the engine's player facing on every
        // call that reaches this point, so a turn made by the engine is never left out of sync.
        if (! this._dialogGameOver.activeSelf) {
            var currentPlayer = RogueLib.PlayerManager.Instance.playerClass;
            this._playerManager.SetDirection(currentPlayer.direction);
        }
    }
}
