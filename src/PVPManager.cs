/*
 * Replays a recorded PVP battle as an animated demo. Start waits for the sound preload and for
 * PVPEngine to reach RUN, then startBattle rebuilds the stage from the battle history, seeding it
 * with the history id, and places both parties. Each frame, mainLoop steps the engine only when it
 * has nothing left to show. It drains the engine's command queue into viewCommandList, then plays
 * those commands in order and stops at the first one that needs time to show. Timing depends on
 * shared flags: MessageWait pauses the engine until NextMessage resumes it, and isMove gates map
 * and unit tweens. After the decisive command, the win or lose effects play and the result dialog
 * opens about four seconds later, from which replay, home, log and recording actions are driven.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;
using RogueLib.STRUCT;
using RogueLib.MAP;
using RogueLib.MAP.ITEM;
using RogueLib.MAP.TRAP;
using RogueLib.COMMAND;
using RoguePVP ;
using RogueLib;
using UniRx;
using UniLinq;

/// <summary>
/// Drives the GameManager base state for PVP: enemyObjectArray is indexed by enemy number,
/// itemObjectArray by item number, and logBuffer, viewCommandList and the message-wait timers are
/// used across mainLoop and its helpers.
/// </summary>
public class PVPManager : GameManager {
	/// <summary>
	/// UpdateMap keeps a 9 by 12 block of map chips active around the camera cell, starting 4
	/// columns left and 6 rows above it, so the camera sits in the 5th column and 7th row of that
	/// block.
	/// </summary>
	private const int drawMapWidth = 9;
	private const int drawMapHeight = 12;

	// デモ中のアニメーション時間
	private const float moveDemoDurationBaseTime = 0.1f;

	public GameObject _BattleStartAnimation;
	/// <summary>
	/// Index 0 shows party 1 and index 1 shows party 2. Each gauge is set up from the party's total
	/// max hit points in startBattle and refreshed from the engine when the command list runs
	/// empty.
	/// </summary>
	public PVPPartyHitPointGuage[]	partyGuage;

	/// <summary>
	/// Start's loop runs startBattle whenever this is false. OnReplay clears it so the same history
	/// is rebuilt and played from the beginning.
	/// </summary>
	private bool playFlag;

	private STAGE param;

	/// <summary>
	/// Filled by CreatePlayerViewArea and read by ShowItems to decide which item sprites are
	/// active.
	/// </summary>
	bool[,] viewFlag = new bool[RogueLib.MapManager.MAP_WIDTH, RogueLib.MapManager.MAP_HEIGHT];

	private UIButton button_speed_rate;
	/// <summary>
	/// Cycles 1, 2, 3 and is kept in PlayerPrefs. It picks the GameManagerParam speed key
	/// "TimeScale.Game.PVP" + rate, so 2 reads "TimeScale.Game.PVP2".
	/// </summary>
	private int pvp_play_speed_rate = 1;
	/// <summary>
	/// While true, mainLoop returns before doing any work. OnPause sets it, and so does the message
	/// log window while the result is not shown.
	/// </summary>
	private bool is_pvp_pause = false;
	private UIButton button_pause;
	private UIButton button_result;
	/// <summary>
	/// True when history.Winner is 0, which is the first user, who is set up as party 1. It picks
	/// the win or lose jingle, effect and result, and whether OnBackHome shows tips first.
	/// </summary>
	private bool is_pvp_win = false;
	/// <summary>
	/// Used as the stage seed, so the same history builds the same stage on every replay.
	/// </summary>
	private long history_id;

	private bool IsOpeningAnimation = false;
	public bool IsDispSouls = false;
	public GameObject objSoulHacker;
	public GameObject objLobiRec;

	/// <summary>
	/// Filled in Start by each PVPFangMedalManager's pvpPartyNo minus one, so party numbers must be
	/// 1 or 2.
	/// </summary>
	private GameObject[] medals = new GameObject[2];
	public MonsterFang[] oldFangs;
	/// <summary>
	/// Once set, mainLoop stops processing commands and dispResult does nothing more. OnReplay
	/// clears it.
	/// </summary>
	private bool is_disp_result = false;
	private PvpLeagueRanking[] oldRankings;
	public int oldGrade;
	public int oldPoint;
	private bool IsTapScreen = false;
	public bool IsEnemyHpGauge = true;

	//PVP実行結果
	public UserData.PresentCommand BattleReward;

	public GameObject prefabTurnStart;

	/// <summary>
	/// Set when a P93 command is queued. The P51 trap handler then skips its item refresh, and the
	/// P93 handler clears the flag when it plays the landmine effect.
	/// </summary>
	bool isLandmine = false;

	/// <summary>
	/// Zero means not yet known. Start fills it from party 1 on the first frame after the game is
	/// over.
	/// </summary>
	public long mvp_fang_id = 0;

	/// <summary>
	/// Set once the battle has been set up. From then on OnTapScreen toggles the soul text on both
	/// medals.
	/// </summary>
	private bool is_play_game = false;
	/// <summary>
	/// Handshake with the prefab-loading coroutine: startBattle sets it and yields until
	/// floorResetCoroutine1 clears it.
	/// </summary>
	private bool runFloorResetCoroutine;
	/// <summary>
	/// Last turn shown on the turn gear. UpdateStatus rotates the gear by the difference from the
	/// engine's current turn.
	/// </summary>
	private int last_turn;
	/// <summary>
	/// Cleared while a reserved effect or an enemy destruction is being shown, and set again by
	/// moves and hits. The party gauges are only refreshed, when the command list empties, if it is
	/// true.
	/// </summary>
	private bool redrawGuageFlag = true;
	private string[] active_souls = new string[2];
	private PvpAutoTest pvpAutoTest = new PvpAutoTest();
	/// <summary>
	/// Stays true until startBattle finishes, and is set again as soon as home or replay is
	/// pressed. OnBackHome and OnReplay ignore presses while it is true, so a double tap cannot
	/// start two scene changes.
	/// </summary>
	private bool startBack = true;

	// The scene's start: once PVPEngine has its map and the scripts are loaded, the battle of PVPManagerParam's
	// history is set up and shown, then mainLoop runs each frame; OnReplay clears playFlag to show it again.
	private IEnumerator Start()
	{
		// Lua updates stay stopped until all.lua is loaded and UpdateReady is called below, so
		// scripts never run against a half-prepared scene.
		ScriptMachine.Instance.StopUpdate();
		SoundManager.StopBGM();
		bool isBind = false;
		Managers.Instance.BindForRestAsync(() => SoundManager.Instance.PreloadAsync(Application.loadedLevelName, () => isBind = true));
		// Both conditions are needed: the preload callback sets isBind, and the engine must report
		// RUN before its stage can be loaded.
		while (!isBind || RogueLib.PVPEngine.Instance.mainloop != RogueLib.MAINLOOP.RUN) {
			yield return 0;
		}
		ScriptMachine.SceneType = "PVP";
		ScriptMachine.Instance.LoadFile("all.lua");
		ScriptMachine.UpdateReady();
		m_effectCreator = MonoSingleton<GameEffectCreator>.instance;
		GameManagerParam.Instance.SpeedMode = GameManagerParam.SPEED_MODE.PVP;
		foreach (PVPFangMedalManager medal in FindObjectsOfType<PVPFangMedalManager>()) {
			medals[medal.pvpPartyNo - 1] = medal.gameObject;
		}
		button_speed_rate = Util.UIFindName("Button(Speed)").GetComponent<UIButton>();
		button_pause = Util.UIFindName("Button(Pause)").GetComponent<UIButton>();
		button_result = Util.UIFindName("Button(Result)").GetComponent<UIButton>();
		// Restores the last chosen speed, defaulting to 1, and shows the matching sprite.
		pvp_play_speed_rate = UnityEngine.PlayerPrefs.GetInt("pvp_play_speed_rate", 1);
		button_speed_rate.normalSprite = "button_pvp_speed_" + pvp_play_speed_rate;
		PvpHistory history = PVPManagerParam.Instance.History;
		history_id = history.Id;
		is_pvp_win = history.Winner == 0;
		// Runs for the life of the scene. startBattle is awaited so that mainLoop never runs
		// against a half-built battle, and a replay rebuilds everything through the same path.
		while (true) {
			if (!playFlag) {
				playFlag = true;
				yield return StartCoroutine(startBattle(history));
			}
			mainLoop();
			// Asked only once, after the game-over branch in mainLoop has set is_gameover, because
			// a non-zero id stops further calls.
			if (is_gameover && mvp_fang_id == 0) {
				mvp_fang_id = RogueLib.PVPEngine.partys.Get(1).GetMvpFangId();
			}
			yield return 0;
		}
	}

	// The stage (PlayerPrefs "PVPparam", else the first PVP dungeon's) is made with the history's id as its seed,
	// each user's fangs become party 1 and 2 (the first fang leads), and the units are loaded and placed.
	private IEnumerator startBattle(PvpHistory history)
	{
		RogueLib.PVPEngine engine = RogueLib.PVPEngine.Instance;
		isStarted = false;
		is_gameover = false;
		gameOverFlag = false;
		mvp_fang_id = 0;
		last_turn = 0;
		// Clears the text log, so a replay starts with an empty log.
		logBuffer.reset(101);
		viewCommandList.Clear();
		engine.ResetGame();
		// A non-zero PlayerPrefs "PVPparam" forces a stage. Otherwise the stage is the start of
		// the first dungeon whose description begins with "PVP", and First throws if there is
		// none.
		int stageId = UnityEngine.PlayerPrefs.GetInt("PVPparam", 0);
		if (stageId == 0) {
			stageId = StageDataManager.Instance.dungeonDataDict.Values.First(d => d.description.StartsWith("PVP")).startStageId;
		}
		// The long history id is cast to int, keeping its low 32 bits. floorResetP may still
		// replace the seed if stage creation fails.
		param = new STAGE { stageId = stageId, seed = (int)history_id };
		engine.StageLoad(stageId);
		param.dungeonId = engine.Stage.dungeonId;
		// Must run after StageLoad, because it uses the stage and dungeon ids taken from the
		// engine.
		floorResetP(param);
		engine.SetRule(Rule.BATTLETYPE.TEAMDEATHMATCH, Rule.TURNTYPE.ROUNDROBIN, Configure.GetInt("PVP.Rule.MaxTurn", 30));
		// Users[0] becomes party 1 and Users[1] party 2. The last argument marks only the first
		// fang of each list.
		for (int no = 1; no <= 2; no++) {
			List<MonsterFang> fangs = history.Data.Users[no - 1].Fangs;
			for (int i = 0; i < fangs.Count; i++) {
				engine.SetCharacter(no, no, fangs[i], i == 0);
			}
			engine.SetFormation(no, FORMATION.TYPE.RANDOM);
		}
		engine.SetTakeField(1, 2);
		engine.UnificationRule();
		engine.UseBootSkill();
		engine.StartRule();
		engine.StartStage();
		// Waits here until every needed enemy prefab is in _enemyPrefab, because prepareGame
		// instantiates from those slots without checking them.
		IsPVPReady = true;
		runFloorResetCoroutine = true;
		StartCoroutine(floorResetCoroutine1());
		while (runFloorResetCoroutine) {
			yield return 0;
		}
		// prepareGame creates every enemy object hidden. The ShowEnemy pass below then reveals
		// those that should be seen.
		prepareGame();
		CreatePlayerViewArea();
		updateMap(true);
		for (int no = 1; no <= 2; no++) {
			// Gauges start from each party's total max hit points. mainLoop later updates the
			// current values.
			partyGuage[no - 1].Initialize(RogueLib.PVPEngine.partys.Get(no).GetTotalMaxHitPoint());
		}
		foreach (RogueLib.EnemyClass enemy in RogueLib.PVPEngine.enemyManager.FindAllEnemy()) {
			ShowEnemy(enemy, enemy.enemyNo, true);
		}
		// A duel started by the ready frame's record buttons is recorded (with the mic for Record), as a dungeon's start
		// records one; StopLobiCapture stops it at the result and clears the mode, so a replay is not recorded again.
		Configure.Condition("Lobi.Rec", () => {
			if (PVPManagerParam.Instance.RecordMode != PVPManagerParamRecordMode.None) {
				LobiRecManager.Instance.UseMic = PVPManagerParam.Instance.RecordMode == PVPManagerParamRecordMode.Record;
				LobiRecManager.Instance.StartRecording();
				objLobiRec.SetActive(true);
			}
		});
		// The log, pause, speed and result buttons are only enabled once the battle is ready, and
		// dispResult disables them again.
		enableSystemButton(true);
		IsPVPDemoReady = true;
		is_play_game = true;
		startBack = false;
		OnStartBattle();
	}

	/// <summary>
	/// Sets isStarted, so mainLoop starts doing work, and ends the opening state. startBattle calls
	/// it last.
	/// </summary>
	public void OnStartBattle()
	{
		isStarted = true;
		IsOpeningAnimation = false;
	}
	private bool isStarted = false;
	public bool IsStarted()
	{
		return isStarted;
	}

	/// <summary>
	/// Runs once per frame from Start. Guard branches come first: start gate, clear, pause, floor
	/// wait, move tween, message wait, reserved effect, enemy death, then game over. Only after
	/// those does it step the engine and play commands.
	/// </summary>
	void mainLoop() {
		if(!isStarted)
		{
			return;
		}
			
		// Set on every frame. It is cleared only when the engine produces no commands and nothing
		// is left to show.
		isDemo = true;
		checkMessageWindow();

		if (isClear) {
			// After a clear, only the BGM stop runs, once 3 seconds have passed since
			// demoWaitStartTime.
			if (demoWaitStartTime+3.0f < Time.time) {
				SoundManager.StopBGM();
			}
			return;
		}

        if (is_pvp_pause)
        {
            return;
        }

		//フロア開始時に待機
		if (isFloorStartWait || isFairyStartWait) {
			
	    	// While the floor-start or fairy wait is on, nothing else runs. The fairy wait ends
	    	// once the fairy dialog has been deactivated.
	    	updateStatus();

			//妖精小窓処理中なら終了待機
			if (fairyDialog != null && !fairyDialog.gameObject.activeSelf) {

				isFairyStartWait=false;

			}
			return;
		}

		// The engine is paused on every frame. It moves only when this loop or NextMessage calls
		// Run, so the battle advances at the speed of the presentation.
		RogueLib.PVPEngine.Instance.Pause ();

		if (!IsGameOver()) {
			// The speed setting is applied every frame until game over, so a speed change takes
			// effect on the next frame.
			Time.timeScale = GameManagerParam.Instance.SpeedValue ["TimeScale.Game.PVP" + pvp_play_speed_rate];
		}

		if (isMove || MapChipManager.Instance.Moveing) {
			// While a map or unit tween runs, this waits for moveDemoDurationTime from
			// moveDemoStartTime before ending the move. Until then, command processing is skipped.
			if (moveDemoStartTime + moveDemoDurationTime < Time.time) {
				EndMapMove ();
			} else {
				stoppedTime=0;
				moveFlag = true;
				return;

			}
		}

		// stoppedTime restarts at 0 on the frame a move ends. It then adds frame time until it
		// passes 0.5 seconds and is parked at -1.
		if (moveFlag) {
			stoppedTime = 0;
            moveFlag = false;
		} else {
			if (stoppedTime > -1) {
				if (stoppedTime > 0.5f) {
                    stoppedTime = -1f;
				} else {
                    stoppedTime += Time.deltaTime;
				}
			}
		}

		if(is_message_wait)
		{
			// MessageWait set a deadline. Until it passes, this frame does nothing more. Once it
			// passes, NextMessage resumes the engine.
			if(messageWaitStartTime + messageWaitDurationTime < Time.time)
			{
				NextMessage();
			}
			return;
		}

		// Reserved effect codes: 1 plays the fire breath sound, 4 redraws the map directly, 7
		// shows the mine effect with a 0.6 second wait, and 8 redraws the map directly. Any other
		// value falls to default and is only cleared.
		if (reserveEffect > 0) {

			redrawGuageFlag = false;

			switch(reserveEffect)
			{
			case 1:
				SoundManager.PlaySE("13_firebreath");
				break;
			case 4:
				updateMap(true);
				break;
			case 7:
				if (m_effectCreator != null) {
					m_effectCreator.CreateEffectOnEffectRoot("66_EffectMine", Vector3.one, null);

				}


				MessageWait (0.6f);
				break;
			case 8:
				updateMapDirect ();
				break;
			default:
				break;

			}
			reserveEffect = 0;
		}
        //敵破壊
        else if (demoEnemy > 0)
        {

            // demoEnemy was set by a P04 or P117 death. While the enemy's IsDemoDead() returns
            // true this branch repeats every frame. After that the destruction is counted,
            // isAllDestroy is set once no enemy is alive, and stale item sprites are removed.
            redrawGuageFlag = false;

            if (enemyObjectArray[demoEnemy].GetComponent<EnemyManager>().IsDemoDead ())
            {
            }
            else
            {
                destroyEnemy++;
                if (isAllDestroy == false)
                {
                    bool is_all_dead_flag = false;
                    foreach ( RogueLib.EnemyClass e in RogueLib.PVPEngine.enemyManager.FindAllEnemy() ) {
                        if ( !e.IsDead ) {
                            is_all_dead_flag |= true;
                        }
                    }
                    if (!is_all_dead_flag)
                    {
                        isAllDestroy = true;

                    }
                }

                demoEnemy = 0;

                updateItemTrap();
            }
        }
        else
        {

			//妖精小窓処理中なら待機
			if (fairyDialog != null && fairyDialog.gameObject.activeInHierarchy) {
				return;
			}
		
			//LUA待機コルーチン中なら通常の順番処理はしない
		if (waitFromLuaCoroutine) {
			return;
		}

			if (is_disp_result)
				{
				return;
				}
				//gameover
				if (IsGameOver ()) {
					return;
				}	

			// Runs once the P13 command has set gameOverFlag and the engine is in GAMEOVER.
			// Setting the phase to GAMEOVERING and clearing the flag below keeps it from running
			// twice.
			if (gameOverFlag && RogueLib.PVPEngine.Instance.phase == RogueLib.PHASE.GAMEOVER ) {
				openMessageWindow ();
				logBuffer.add ("決着！");
				MessageWindowText = logBuffer.getViewLog(2);

				SoundManager.StopBGM ();
				if (RogueLib.PVPEngine.partys.Get (1) != null) {
					// Final gauge values are set directly, without waiting for redrawGuageFlag. A
					// missing party shows 0.
					partyGuage [0].MaxValue = RogueLib.PVPEngine.partys.Get (1).GetTotalMaxHitPoint ();
					partyGuage [0].Value = RogueLib.PVPEngine.partys.Get (1).GetTotalHitPointNow ();
				} else {
					partyGuage [0].Value = 0;
				}
				if (RogueLib.PVPEngine.partys.Get (2) != null) {
					partyGuage[1].MaxValue = RogueLib.PVPEngine.partys.Get (2).GetTotalMaxHitPoint ();
					partyGuage[1].Value = RogueLib.PVPEngine.partys.Get (2).GetTotalHitPointNow ();
				} else {
					partyGuage [1].Value = 0;
				}

					// Goes back to the normal game time scale, so the win and lose effects are not
					// sped up.
					Time.timeScale = GameManagerParam.Instance.SpeedValue ["TimeScale.Game"];

					RogueLib.PVPEngine.Instance.phase = RogueLib.PHASE.GAMEOVERING;
					gameOverFlag = false;

					// Debug output only. Equal totals are logged as a win by draw.
					if (Configure.GetBool ("Game.DebugPvp.PartyHitPoint", false)) {
						int p1 = 0;
						if (RogueLib.PVPEngine.partys.Get (1) != null) {
							p1 = RogueLib.PVPEngine.partys.Get (1).GetTotalHitPointNow ();
						}
						int p2 = 0;
						if (RogueLib.PVPEngine.partys.Get (2) != null) {
							p2 = RogueLib.PVPEngine.partys.Get (2).GetTotalHitPointNow ();
						}
						if (p1 > p2) {
							Debug.Log ("<color=red>[gameOverFlag処理] 勝ち P1:" + p1 + " P2:" + p2 + " turn:" + RogueLib.PVPEngine.rule.nowTurn + "</color>");
						} else if (p1 < p2) {
							Debug.Log ("<color=red>[gameOverFlag処理] 負け P1:" + p1 + " P2:" + p2 + " turn:" + RogueLib.PVPEngine.rule.nowTurn + "</color>");
						} else {
							Debug.Log ("<color=red>[gameOverFlag処理] 引き分けで勝ち P1:" + p1 + " P2:" + p2 + " turn:" + RogueLib.PVPEngine.rule.nowTurn + "</color>");
						}

					}
					// Under auto test, the end hit points and turn are compared with the values
					// the helper stored through EndSimu.
					if (Configure.GetBool ("PvpAutoTest", false)) {
						int p1 = 0;
						if (RogueLib.PVPEngine.partys.Get (1) != null) {
							p1 = RogueLib.PVPEngine.partys.Get (1).GetTotalHitPointNow ();
						}
						int p2 = 0;
						if (RogueLib.PVPEngine.partys.Get (2) != null) {
							p2 = RogueLib.PVPEngine.partys.Get (2).GetTotalHitPointNow ();
						}
						pvpAutoTest.GameOver (p1, p2, RogueLib.PVPEngine.rule.nowTurn);
					}

					//勝利？
					if (is_pvp_win) {
						// On a win, every character of party 1 is turned to face south before the
						// win jingle and effect.
						List<RoguePVP.Character> cs = RogueLib.PVPEngine.characters.FindInParty (1);
						foreach (RoguePVP.Character c in cs) {
							enemyObjectArray [c.enemyNo].GetComponent<EnemyManager> ().SetDirection (RogueLib.DIRECTION.SOUTH, true);
						}

						SoundManager.PlaySE ("jingle_pvp_win");
						SoundManager.PlaySEdeley ("yousei_36_won", 1f);
						MonoSingleton<GameEffectCreator>.instance.CreateEffectOnParent("Effect176_PvpWin", _UIEffectRoot);
					} else {
						SoundManager.PlaySE ("jingle_pvp_lose");
						SoundManager.PlaySEdeley ("yousei_31_lost", 1f);
						MonoSingleton<GameEffectCreator>.instance.CreateEffectOnParent("Effect177_PvpLose", _UIEffectRoot);
					}

					// From here IsGameOver is true, so later frames return early before any
					// command is processed.
					is_gameover = true;	  
					MessageWait (0.6f);

					// Commands still pending are dropped. The engine is stepped once more, and the
					// result dialog opens after its coroutine's delay.
					viewCommandList.Clear ();
					RogueLib.PVPEngine.Instance.Run();
					RogueLib.PVPEngine.Instance.UpdateFrame();
					StartCoroutine (dispResultDialog());

				return;
			}

			// The engine is stepped only when every earlier command has been shown. Each command
			// it queued is moved, in order, to viewCommandList.
			if (viewCommandList.Count == 0) {
				RogueLib.PVPEngine.Instance.Run();
				RogueLib.PVPEngine.Instance.UpdateFrame();

				if (RogueLib.CommandQueueManager.Instance.commandQueue.Count > 0) {
					logBuffer.addNewLine ();
					while( RogueLib.CommandQueueManager.Instance.commandQueue.Count > 0 ) {
						RogueLib.COMMAND.DATA data_tmp = RogueLib.CommandQueueManager.Instance.commandQueue.Dequeue();
						Configure.Condition("GameManager.Log.Command", () =>
						{
							if( data_tmp.action == RogueLib.COMMAND.ACTION.MOVEENEMY ) {
								return ;
							}
							UnityEngine.Debug.Log ("CMD " + data_tmp.action + " " + data_tmp.messageId);
						}
						);
                        viewCommandList.Add(data_tmp);

						// A queued P93 marks a landmine as pending, so the matching P51 trap
						// command skips its item refresh.
						if (data_tmp.messageId.Equals ("P93")) {
							isLandmine = true;
						}

					}

 
					// The queue is cleared after draining, so no command can be shown twice.
					CommandQueueManager.Instance.ClearCommandQueue ();
					updateStatus ();


				} else {
					if (viewCommandList.Count == 0) {
						// The engine produced nothing and nothing is pending, so the demo counts
						// as idle for this frame.
						isDemo = false;
					}
				}
			}

		// k and l collect requests to remove stale item sprites. They are acted on once, after the
		// loop.
		bool k=false;
		bool l=false;
			// Walks the pending commands in order, with cnt counting each one touched. A break
			// marks a command that needs screen time. MessageWait without a break only sets the
			// deadline, so later commands in the list still run this frame. Because MessageWait
			// ignores calls while a wait is on, the first wait in a frame sets the length.
			if (!is_message_wait && viewCommandList.Count > 0) {
				int cnt=0;
				foreach (RogueLib.COMMAND.DATA d in viewCommandList) {
					cnt++;
					if (d.action == RogueLib.COMMAND.ACTION.BGM) {
						// Audio commands carry a JSON paramYml whose "filename" key names the
						// track or sound effect.
						JObject param = JsonConvert.DeserializeObject<JObject> (d.paramYml);
						string filename = param ["filename"].ToString ();
						SoundManager.StopBGM ();
						SoundManager.PlayBGM (filename);

					} else if (d.action == RogueLib.COMMAND.ACTION.BGMFADE) {
						// A different track fades out and the new one starts 0.5 seconds later. If
						// the same track is already playing, PlayBGM is called directly.
						JObject param = JsonConvert.DeserializeObject<JObject> (d.paramYml);
						string filename = param ["filename"].ToString ();
						//フェード処理
						if (!SoundManager.IsPlayBGM (filename)) {
							SoundManager.FadeoutBGM (0);
							SoundManager.PlayBGMdeley (filename, 0.5f);
						} else {
							SoundManager.PlayBGM (filename);

						}

					} else if (d.action == RogueLib.COMMAND.ACTION.BGMCONTINUE) {
						JObject param = JsonConvert.DeserializeObject<JObject> (d.paramYml);
						string filename = param ["filename"].ToString ();
						SoundManager.PauseBGM (false, filename);

					} else if (d.action == RogueLib.COMMAND.ACTION.SOUND) {
						// The miss sound ends this frame's batch, so the miss is heard before
						// anything later in the list.
						JObject param = JsonConvert.DeserializeObject<JObject> (d.paramYml);
						string filename = param ["filename"].ToString ();
						SoundManager.PlaySE (filename);
						if (filename.Equals ("playerAttackMiss")) {
							break;
						}

					} else if (d.action == RogueLib.COMMAND.ACTION.RESET) {

					} else if (d.action == RogueLib.COMMAND.ACTION.GAMEOVER) {
						//ゲームオーバー
						SoundManager.PauseBGM (true);
					} else if (d.action == RogueLib.COMMAND.ACTION.SYSTEM) {

					// S10 shows a fairy dialog. Key "0" of paramYml holds comma-separated string
					// ids, and each one becomes a line.
					if (d.messageId.Equals("S10")) {
							if (fairyDialog != null) {
								JObject param = JsonConvert.DeserializeObject<JObject> (d.paramYml);
								string[] tmp = param ["0"].ToString().Split(',');
								fairyDialog.ClearMessage ();
								for (int i = 0; i < tmp.Length; i++) {
									fairyDialog.AddMessage (StringManager.GetString (tmp [i]));
								}

								fairyDialog.Play (true, true, true, true, false, true);

							}

						break;
					}

					// S19 shows a turn banner cloned from prefabTurnStart. It shows nowTurn + 1 on
					// the label and its shadow, with a 1 second wait.
					if (d.messageId.Equals ("S19")) {
							GameObject effect = (GameObject)UnityEngine.Object.Instantiate (prefabTurnStart);

							effect.transform.parent = _UIEffectRoot.transform;
							effect.transform.localPosition = prefabTurnStart.transform.localPosition;
							effect.transform.localScale = Vector3.one;
							effect.GetComponent<UILabel>().text = "TURN " + (RogueLib.PVPEngine.rule.nowTurn + 1);

							effect.transform.FindChild ("Label(Shadow)").gameObject.GetComponent<UILabel>().text = effect.GetComponent<UILabel> ().text;
							effect.SetActive (true);
							SoundManager.PlaySE ("slash");

							MessageWait (1.0f);
							UpdateStatus ();
					}

					// S03 clears the engine's input wait.
					if (d.messageId == "S03") {
							RogueLib.PVPEngine.Instance.ResetInputWait ();
					}
					if (d.messageId == "S06") {
						UpdateEnemyStatusIcon (d.targetNo);
					}
					if (d.messageId == "S04") {
						break;
					}
					// S07 builds a path that starts at fromPosition, followed by count x,y pairs
					// from "data". With count 2 and data "3,4,5,6" the path is from, (3,4), (5,6).
					// A count of 0 or less adds nothing.
					if (d.messageId == "S07") {
						if (GetComponent<EffectAutoMoveManager>()!=null) {
							JToken json = JsonConvert.DeserializeObject<JObject> (d.dataYml);
							int cnt_tmp = (int)json["count"];
							if (cnt_tmp > 0) {
								List<POINT> points = new List<POINT> (cnt_tmp);
								points.Add (d.fromPosition);
								string[] strs = json["data"].ToString().Split(',');
								for(int  num = 0; num < cnt_tmp; num++) {
									points.Add (new POINT (int.Parse (strs [num * 2]), int.Parse (strs [num * 2 + 1])));
								}
								GetComponent<EffectAutoMoveManager> ().Add (ref GameManager.mapObjectArray, ref points);
							}
						}
					}


					if (d.messageId.Equals("S12")) {
						MessageWait (0.6f);

					}
					// S18 shows the monster skill cut-in and ends the batch.
					if (d.messageId.Equals("S18")) {

						UseMonsterSkillPVP (d.targetNo);

						break;
					}
					} else if (d.action == RogueLib.COMMAND.ACTION.MOVEPLAYER || d.action == RogueLib.COMMAND.ACTION.MOVEENEMY || d.action == RogueLib.COMMAND.ACTION.DIRECTIONENEMY) {
                        redrawGuageFlag = true;
                        if (d.action == RogueLib.COMMAND.ACTION.MOVEPLAYER) {
							updateStatus ();
							updateMap (false);
							break;
						} else {
							if (d.action == RogueLib.COMMAND.ACTION.MOVEENEMY) {
								UpdateEnemy (d.targetNo, d.fromPosition, d.toPosition);
							}
							if( d.action == RogueLib.COMMAND.ACTION.DIRECTIONENEMY ) {
								UpdateEnemy (d.targetNo, d.fromPosition, d.fromPosition);
								l=true;
							}

							l= true;
						}
						moveDemoStartTime = Time.time;
						isMove = true;
						stoppedTime=0;
						break;
					} else if (d.action == RogueLib.COMMAND.ACTION.NOTIFICATION) {

					// Every notification ends the batch after it is handled, so only one runs per
					// frame.
					if (d.messageId.Equals("A01") || d.messageId.Equals("A13")) {
						//決定　キーに応じてイベント発生
						eventReady ();
					} else if (d.messageId.Equals ("A02")) {
						//階段
							FallDown ();

							MessageWait (0.6f);
						} else if (d.messageId.Equals ("A03")) {

						// A03 creates the item sprite for the item number stored in the map cell
						// at toPosition.
						makeItemObject (RogueLib.MapManager.Instance.mapArray [d.toPosition.x, d.toPosition.y].itemNo, d.toPosition.x, d.toPosition.y, false);

						//アイテム排出SE再生
						SoundManager.PlaySE ("itemPutOff");
						ShowItems();
					} else if (d.messageId.Equals("A14")) {
							makeItemObjectFromPlayer (RogueLib.MapManager.Instance.mapArray [d.toPosition.x, d.toPosition.y].itemNo, d.toPosition.x, d.toPosition.y);

							//アイテム排出SE再生
							SoundManager.PlaySE ("itemPutOff");

						} else if (d.messageId.Equals ("A05")) {
							// A05 shows its edited message and stops the BGM.
							openMessageWindow ();
							logBuffer.add (StringManager.EditMessage (d.messageId, d.paramYml));
							MessageWindowText = StringManager.EditMessage (d.messageId, d.paramYml);

							SoundManager.StopBGM ();

						} else if (d.messageId.Equals("A09")) {

						} else if (d.messageId.Equals("A12")) {
							//アイテム焼却
							MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot ("10_EffectMagicFire", d.fromPosition.x, d.fromPosition.y, Vector3.one, null);

							MessageWait (0.2f);

							// A12 removes the first item sprite standing on fromPosition whose
							// item number is no longer in the map's itemDict.
							for (int i = 0; i < itemObjectArray.Length; i++) {
								if (itemObjectArray [i] == null) {
									continue;
								}

								if (RogueLib.MapManager.Instance.itemDict.ContainsKey (i)) {
									continue;
								}

								ItemSpriteManager obj = itemObjectArray [i].GetComponent<ItemSpriteManager> ();
								if (obj == null) {
									continue;
								}

								if (obj.x == d.fromPosition.x && obj.y == d.fromPosition.y) {
									//ここでアイテムを削除
									UnityEngine.Object.Destroy (itemObjectArray [i]);
									itemObjectArray [i] = null;
									break;
								}
							}

                        } else if (d.messageId.Equals("P41")) {
                        } else if (d.messageId.Equals("S13")) {

						} else if (d.messageId.Equals("S14")) {

					} else if (d.messageId.Equals ("E49") || d.messageId.Equals ("E49@")) {
						//テレポートメッセージ
						JObject dataObj = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject> (d.dataYml);
						// E49 and E49@ rebuild the sprite of the enemy named in dataYml at its new
						// position and play the teleport effect. Only E49 writes to the log.
						int num = (int)dataObj ["enemyNo"];
						RogueLib.EnemyClass enemy2 = SpawnEnemy (num);

						MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot ("71_EffectDemonsRock", enemy2.position.x, enemy2.position.y, Vector3.one, null);

						if (d.messageId.Equals ("E49")) {
							logBuffer.add (StringManager.EditMessage (d.messageId, d.paramYml));
							MessageWindowText = logBuffer.getViewLog(2);
						}

					}
					else if (d.messageId.Equals("E53")) {
							//pvpの場合はダイアログではなく小窓ダイアログを表示
							if (fairyDialog != null) {
								// E53 and E54 show their text in the fairy dialog instead of the
								// message window.
								fairyDialog.ClearMessage ();
								fairyDialog.AddMessage (StringManager.GetString (d.messageId));
								fairyDialog.Play (false, false, true, false,false,false);
							}
						} else if (d.messageId.Equals("E54")) {
							//pvpの場合はダイアログではなく小窓ダイアログを表示
							if (fairyDialog != null) {
								fairyDialog.ClearMessage ();
								fairyDialog.AddMessage (StringManager.GetString (d.messageId));
								fairyDialog.Play (false, false, true, false,false,false);
							}
						} else if (d.paramYml != String.Empty) {
							// Any other notification with parameters is shown as an edited
							// message.
							openMessageWindow ();
							logBuffer.add (StringManager.EditMessage (d.messageId, d.paramYml));
							MessageWindowText = StringManager.EditMessage (d.messageId, d.paramYml);
						}
						break;
					} else if (d.action == RogueLib.COMMAND.ACTION.ATTACK) {

					// Each attack shows one message and then waits: 0.6 seconds by default, or 0
					// for E01. isCriticalHit, set by a P33 or E33 earlier, applies to the next hit
					// and is then cleared.
					float wait = 0.6f;
					openMessageWindow ();
					string message = StringManager.EditMessage (d.messageId, d.paramYml);

					DamageInfo[] damages = d.obj as DamageInfo[];

					// P01 shows the first DamageInfo from d.obj on the target. Critical state is
					// then cleared and the burst points refreshed.
					if (d.messageId.Equals ("P01")) {
						JObject dataObj = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject> (d.dataYml);

						enemyObjectArray [d.targetNo].GetComponent<EnemyManager> ().SetHit (damages [0], isCriticalHit, 0);

						int burstCnt = (int)dataObj ["burstCount"];
						for (int i = 0; i < burstCnt; i++) {
						}
						isCriticalHit=false;
						MonoSingleton<FangMedalManager>.instance.UpdateBurstPoint(false);

						redrawGuageFlag = true;
					} else if (d.messageId.Equals ("P02")) {
						// P02 shows the hit with -1, and the message becomes the name in key "0"
						// followed by "から".
						enemyObjectArray [d.targetNo].GetComponent<EnemyManager> ().SetHit (-1, false, 0);
						JObject dataObj = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject> (d.paramYml);
						message = dataObj ["0"] + "から";
						MonoSingleton<FangMedalManager>.instance.UpdateBurstPoint(false);
					} else if (d.messageId.Equals ("P16")) {
						JObject dataObj = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject> (d.dataYml);
						int damage = (int)dataObj ["damage"];
						enemyObjectArray [d.targetNo].GetComponent<EnemyManager> ().SetHit (damage, isCriticalHit, -1);
						isCriticalHit=false;
						MonoSingleton<FangMedalManager>.instance.UpdateBurstPoint(false);

					}


					GameObject o = enemyObjectArray [d.targetNo];
					// E01, E02 and E08 are enemy attacks. If the enemy's Lua "AttackMotion"
					// returns true, the built-in direction and attack animation is skipped.
					if ((d.messageId.Equals ("E01") || d.messageId.Equals ("E02") || d.messageId.Equals ("E08"))) {
						bool isNextWait = false;
						if (o != null) {
							RogueLib.EnemyClass e = RogueLib.PVPEngine.enemyManager.FindEnemy (d.targetNo);
							if (e.FuncLua ("AttackMotion")) {
								isNextWait = true;
							} else {
								o.GetComponent<EnemyManager> ().UpdateStatusIcon (e);
								o.GetComponent<EnemyManager> ().SetDirection (d.direction, true);
								o.GetComponent<EnemyManager> ().SetAttack (false, 0, false);
							}
						}
						if (d.messageId.Equals ("E01")) {
							isCriticalDamage=false;
							JObject dataObj = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject> (d.paramYml);
							message = dataObj ["0"] + "から";

							wait = 0.0f;

						} else if (d.messageId.Equals ("E02")) {
							// E02 also shows a -1 hit on the second target, and the attacker's
							// name is put before the message.
							GameObject o2 = enemyObjectArray [d.targetNo2];
							o2.GetComponent<EnemyManager> ().SetHit (-1, false, 0);

							JObject dataObj = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject> (d.paramYml);
							message = dataObj ["0"] + "から" + message;

						}

					} else if (d.messageId.Equals ("E04") && o != null) {
						// E04 shows the damage from d.obj unless the enemy's Lua "DamageMotion"
						// handles it. Either way the critical flag is cleared.
						DamageInfo dms_info = (DamageInfo) d.obj;
						EnemyClass enemy_tmp = RogueLib.PVPEngine.enemyManager.FindEnemy (d.targetNo);
						if (enemy_tmp.FuncLua ("DamageMotion")) {
							isCriticalHit = false;
						} else {
							o.GetComponent<EnemyManager> ().SetHit (dms_info, isCriticalHit, -1);
							isCriticalHit = false;
						}

					}
					logBuffer.add (message);

					MessageWindowText = logBuffer.getViewLog(2);

					MessageWait (wait);
					break;
					} else {

					// IDLE and plain text are handled first. Everything else shows its generic
					// message and then gets its per-id handling below.
					if (d.action == RogueLib.COMMAND.ACTION.IDLE) {
						updateStatus ();

					} else {
						// For PLAINTEXT, messageId is the literal text to log.
						if (d.action == RogueLib.COMMAND.ACTION.PLAINTEXT) {
							openMessageWindow ();

							logBuffer.add (d.messageId);
							MessageWindowText = logBuffer.getViewLog(2);
							break;
						}

					// P04 shows the messageId nested in its dataYml. A missing key gives "XXX",
					// which is in the skip list below.
					string nextd = d.messageId;
					if( nextd.Equals("P04")) {
						JObject dataObj = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject> (d.dataYml);
						nextd = dataObj.GetOrDefault<string>("messageId", "XXX");
					}

					// S01 and the ids in this list are not shown. The same goes for any paramYml
					// holding "1":"@05". Empty edited messages are dropped too.
					if (!nextd.Equals ("S01")) {
						string[] skip_dmessages = {
							"P109","P51@","E49@","P94A","P107","P27@","XXX","P13@"
						};
						bool skip = false;
						if (skip_dmessages.Contains (nextd)) {
							skip=true;
						}
						if (d.paramYml.Contains ("\"1\":\"@05\"")) {
							skip=true;

						}
						if (!skip) {
							string message = StringManager.EditMessage (nextd, d.paramYml);
							if (!String.IsNullOrEmpty (message)) {

								openMessageWindow ();
								logBuffer.add (message);
								MessageWindowText = logBuffer.getViewLog (2);
							}
						}
					}
					}
						if (d.messageId.Equals ("A15")) {
							break;
						}
						// E43 and E48 reveal a disguised enemy. The dummy sprite is hidden and
						// released, and E48's "viewFlag" (default true) decides whether the real
						// sprite is shown.
						if ((d.messageId.Equals ("E43") || d.messageId.Equals ("E48"))) {
							if (enemyObjectArray [d.targetNo].GetComponent<EnemyManager> ().dummySprite != null) {
								enemyObjectArray [d.targetNo].GetComponent<EnemyManager> ().dummySprite.SetActive (false);
								enemyObjectArray [d.targetNo].GetComponent<EnemyManager> ().dummySprite.transform.localScale = Vector3.zero;
								enemyObjectArray [d.targetNo].GetComponent<EnemyManager> ().dummySprite = null;
							}
							bool isView = true;
							if (d.messageId.Equals ("E48")) {
								JObject dataObj = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject> (d.dataYml);
								isView = dataObj.GetOrDefault<bool>("viewFlag", true);
							}
							if (isView) {
								enemyObjectArray [d.targetNo].GetComponent<EnemyManager> ().SetVisible ();
								enemyObjectArray [d.targetNo].GetComponent<EnemyManager> ().SetSpecial ();
							}
							SoundManager.PlaySE ("unmimic");
							MessageWait (0.6f);
							break;

						}
						// E05 restores the enemy's facing and special display, then waits 0.6
						// seconds.
						if (d.messageId.Equals ("E05")) {
							EnemyClass enemy = RogueLib.PVPEngine.enemyManager.FindEnemy (d.targetNo);

							if (enemy != null) {
								enemyObjectArray [d.targetNo].GetComponent<EnemyManager> ().SetDirection (enemy.direction, false);
								enemyObjectArray [d.targetNo].GetComponent<EnemyManager> ().SetSpecial ();
							}
							MessageWait (0.6f);
							break;

						}
						if(d.messageId.Equals("P22")) {

							break;
						}
						if(d.messageId.Equals("P23")) {
							break;
						}
					
						// P102 ends the batch and asks for a stale-item cleanup after the loop.
						if (d.messageId.Equals ("P102")) {
							k = true;
							break;


						}

						// P33 and E33 mark the next hit as critical. The next attack command uses
						// and clears the flag.
						if (d.messageId.Equals ("P33")) {
							isCriticalDamage = true;
							isCriticalHit=true;
						}
						if (d.messageId.Equals ("E33")) {
							isCriticalDamage = true;
							isCriticalHit=true;
						}

						if (d.messageId.Equals ("P08")) {
							MessageWait (0.6f);
							break;
						}
						if (d.messageId.Equals ("P57")) {
							SoundManager.PlaySE("playerDamage");
							k = true;
							MessageWait (0.6f);
							break;
						}


						// P13 marks the battle as decided. The game-over branch at the top of
						// mainLoop runs once the engine's phase is GAMEOVER. Processing of this
						// list continues.
						if (d.messageId.Equals("P13") || d.messageId.Equals("P13@"))
						{
							//pvpで勝負あり！
							gameOverFlag = true;
							if (Configure.GetBool ("Game.DebugPvp.PartyHitPoint", false)) {
								int p1 = 0;
								if (RogueLib.PVPEngine.partys.Get (1) != null) {
									p1 = RogueLib.PVPEngine.partys.Get (1).GetTotalHitPointNow ();
								}
								int p2 = 0;
								if (RogueLib.PVPEngine.partys.Get (2) != null) {
									p2 = RogueLib.PVPEngine.partys.Get (2).GetTotalHitPointNow ();
								}
								if (p1 > p2) {
									Debug.Log ("<color=red>[P13処理] 勝ち P1:" + p1 + " P2:" + p2 + " turn:" + RogueLib.PVPEngine.rule.nowTurn + "</color>");
								} else if (p1 < p2) {
									Debug.Log ("<color=red>[P13処理] 負け P1:" + p1 + " P2:" + p2 + " turn:" + RogueLib.PVPEngine.rule.nowTurn + "</color>");
								} else {
									Debug.Log ("<color=red>[P13処理] 引き分けで勝ち P1:" + p1 + " P2:" + p2 + " turn:" + RogueLib.PVPEngine.rule.nowTurn + "</color>");
								}

							}
							if (Configure.GetBool ("PvpAutoTest", false)) {
								int p1 = 0;
								if (RogueLib.PVPEngine.partys.Get (1) != null) {
									p1 = RogueLib.PVPEngine.partys.Get (1).GetTotalHitPointNow ();
								}
								int p2 = 0;
								if (RogueLib.PVPEngine.partys.Get (2) != null) {
									p2 = RogueLib.PVPEngine.partys.Get (2).GetTotalHitPointNow ();
								}
								pvpAutoTest.P13 (p1, p2, RogueLib.PVPEngine.rule.nowTurn);
							}
						}
						// P04 marks the target dead and hands it to the demoEnemy branch. A drop
						// flags the fang and its plus value. Invisibility is cleared so the death
						// can be seen.
						if(d.messageId.Equals("P04")) {
							//ダメージボード表示は、発行直後だと先に消失してしまう。
							//なので、ダメージボードの消失指示はゲーム制御ではなく、ここで行う。
							demoEnemy = d.targetNo;
							enemyObjectArray[d.targetNo].gameObject.GetComponent<EnemyManager>().SetDead();
							if (d.itemNo > 0) {
								enemyObjectArray [d.targetNo].gameObject.GetComponent<EnemyManager> ().isDropFang = true;
								enemyObjectArray [d.targetNo].gameObject.GetComponent<EnemyManager> ().isPlusValue = d.eventNo!=0;
							}
							//インビジブル解除
							EnemyClass enemy = RogueLib.PVPEngine.enemyManager.FindEnemy (d.targetNo);
							if (enemy.IsInvisible) {
								enemyObjectArray [d.targetNo].gameObject.GetComponent<EnemyManager> ().SetVisible ();
								enemy.ClearInvisible ();
							}
							MessageWait(0.6f);
							break;
						}
						if(d.messageId.Equals("P117")) {
							//ダメージボード表示は、発行直後だと先に消失してしまう。
							//なので、ダメージボードの消失指示はゲーム制御ではなく、ここで行う。
							demoEnemy = d.targetNo;
							enemyObjectArray[d.targetNo].gameObject.GetComponent<EnemyManager>().SetDead();

							//インビジブル解除
							EnemyClass enemy = RogueLib.PVPEngine.enemyManager.FindEnemy (d.targetNo);
							if (enemy.IsInvisible) {
								enemyObjectArray [d.targetNo].gameObject.GetComponent<EnemyManager> ().SetVisible ();
								enemy.ClearInvisible ();
							}
							MessageWait(0.6f);
							break;
						
						}
						// P25 waits only when the item's fittingType contains "posion". Otherwise
						// it falls through to the checks below.
						if(d.messageId.Equals("P25")) {
							ExcelDataManager data = ExcelDataManager.Instance;	
							ExcelItems.Item item = data.GetItemData (d.itemNo);					
							if (item.fittingType.Contains ("posion")) {
								MessageWait(0.6f);
								break;
							}
						}

						// P173 and P27 wait for as long as the throw flight lasts. When targetNo
						// is 0 the wall sound plays at the end of that flight.
						if(d.messageId.Equals("P173")) {
							//壁投げ
							float wait = 0.6f;
							if (m_effectCreator != null) {
								wait = m_effectCreator.MakeItemThrow (d.itemNo, d.fromPosition.x, d.fromPosition.y, d.exPosition.x, d.exPosition.y);
							}
							MessageWait(wait);
							if( d.targetNo == 0 )
							{
								StartCoroutine( playSoundWait( wait, "item_wall"));
							}
							break;
						}
						if(d.messageId.Equals("P27")||d.messageId.Equals("P27@")) {
							//throw
							SoundManager.PlaySE("item_throw");
							float wait = 0.6f;

							if (m_effectCreator != null) {
								wait = m_effectCreator.MakeItemThrow (d.itemNo, d.fromPosition.x, d.fromPosition.y, d.exPosition.x, d.exPosition.y);
							}
							MessageWait(wait);
							if( d.targetNo == 0 )
							{
								StartCoroutine( playSoundWait( wait, "item_wall"));
							}
							break;
						}
						// P28 handles a scroll. Codes S02 and S03 reserve effect 8, a direct map
						// redraw on the next frame. S06 reserves 2, and S07 and S08 reserve 6,
						// both of which the reserve switch clears without action. Other scrolls
						// still show the invoke effect and wait.
						if(d.messageId.Equals("P28")) {
							ExcelDataManager data = ExcelDataManager.Instance;	
							ExcelItems.Item item = data.GetItemData (d.itemNo);					
							//巻物識別
							if (item.fittingType.Contains ("scrool")) {
								int ret = -1;
								switch (item.itemCode) {
								case "S02":
									ret = 0;
									break;
								case "S03":
									ret = 1;
									break;
								case "S06":
									ret = 2;
									break;
								case "S07":
									ret = 3;
									break;
								case "S08":
									ret = 4;
									break;
								default:
									break;
								}
									
								if (ret == 0) {
									reserveEffect = 8;
								} else if (ret == 1) {
									reserveEffect = 8;
								} else if (ret == 2) {
									reserveEffect = 2;
								} else if (ret == 3) {
									reserveEffect = 6;
								} else if (ret == 4) {
									reserveEffect = 6;
								}

								k = true;

								MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("38_EffectScrollInvoke", Vector3.one);
								MessageWait (0.6f);
								break;
							}
						}
						if(d.messageId.Equals("P37")) {
							float wait = 0.6f;
							MessageWait(wait);
							break;
						}
						if(d.messageId.Equals("P38")) {
							SoundManager.PlaySE("shotArrow");

							float wait = 0.6f;

							if (m_effectCreator != null) {
								wait = m_effectCreator.MakeArrow (false, d.fromPosition.x, d.fromPosition.y, d.toPosition.x, d.toPosition.y);
							}
							MessageWait(wait);
							break;

						}
						if(d.messageId.Equals("P59")) {
							break;
						}
						if(d.messageId.Equals("P41")) {
							break;
						}
						if (d.messageId.Equals ("P42") && m_effectCreator != null) {
							m_effectCreator.CreateEffectOnEffectRoot("05_EffectDamagePoison");
						}

						// P51 plays the trap effect unless the trap type is SPECIAL. It skips the
						// item refresh while a landmine is pending, and waits 1.0 second when
						// isWarp is set. A wait set synchronously by makeTrapEffect before its
						// first yield takes precedence.
						if(d.messageId.Equals("P51") || d.messageId.Equals("P51@")) {
							ExcelDataManager data = ExcelDataManager.Instance;	
							ExcelTraps.Trap traps = data.GetTrapData (d.trapExcelId);					
							TYPE trap = RogueLib.MAP.TRAP.Trap.getType(traps.driverName);

							if(trap != TYPE.SPECIAL ) {
								StartCoroutine(makeTrapEffect(trap));
								if( !isLandmine )
								{
									k = true;
								}

								if (isWarp) {
									MessageWait(1.0f);   

								} else {
									MessageWait(0.6f);
								}
							}
							break;
						}
						if(d.messageId.Equals("P53")) {
							k = true;
							MessageWait(0.6f);
							break;
						}
						if(d.messageId.Equals("P72")) {
							MessageWait(0.0f);
							break;
						}
						if(d.messageId.Equals("P84")) {
							MessageWait(0.6f);
							break;
						}

						if (d.messageId.Equals("P90")) {
							k = true;
							MessageWait(0.6f);
							break;
						}
						// P93 ends the pending landmine and shows the mine effect with a 1 second
						// wait.
						if(d.messageId.Equals("P93")) {
							isLandmine = false;

							SoundManager.PlaySE("trapLandmine");
							float wait = 1.0f;
							if (m_effectCreator != null) {
								m_effectCreator.CreateEffectOnEffectRoot("66_EffectMine", Vector3.one, null);

							}
							MessageWait(wait);
							break;
						}
						if(d.messageId.Equals("P46")) {

							break;
						}

						if (d.messageId.Equals ("P129")||d.messageId.Equals("P130")||d.messageId.Equals("P88")) {
							break;
						}
						// P171 and P172 request a stale-item cleanup only when dataYml has
						// "pickup" true.
						if (d.messageId == "P171") {
							JObject json = JsonConvert.DeserializeObject<JObject> (d.dataYml);
							bool pickup = json.GetOrDefault<bool> ("pickup", false);
							if (pickup) {
								k = true;
							}
							break;
						}
						if (d.messageId == "P172") {
							JObject json = JsonConvert.DeserializeObject<JObject> (d.dataYml);
							bool pickup = json.GetOrDefault<bool> ("pickup", false);
							if (pickup) {
								k = true;
							}
							break;
						}


						// Any other id is passed to GameManagerCommandPresentation. A handler that
						// it creates runs and ends the batch. Ids with no handler fall through to
						// the next command.
						var cmd = GameManagerCommandPresentation.Command.Create(d.messageId, d);
						if(cmd != null) {
							cmd.Execute(this);
							break;
						}

					}

				}
				// Drops the commands touched this frame, including the one that ended the batch,
				// so the next frame starts after it.
				if (viewCommandList.Count > 0 && cnt > 0) {
					viewCommandList.RemoveRange (0, cnt);
				}
					// When nothing is left to show, every enemy's status icon is refreshed, and so
					// are the party gauges if a move or hit allowed it.
					if (viewCommandList.Count == 0) {
						foreach (RogueLib.EnemyClass enemy in RogueLib.PVPEngine.enemyManager.FindAllEnemy()) {
						if (enemyObjectArray [enemy.enemyNo] != null) {
							enemyObjectArray [enemy.enemyNo].GetComponent<EnemyManager> ().UpdateStatusIcon (enemy);
						}
						}
						if (redrawGuageFlag) {
							if (RogueLib.PVPEngine.partys.Get (1) != null) {
								partyGuage [0].MaxValue = RogueLib.PVPEngine.partys.Get (1).GetTotalMaxHitPoint ();
								partyGuage [0].Value = RogueLib.PVPEngine.partys.Get (1).GetTotalHitPointNow ();
							} else {
								partyGuage [0].Value = 0;
							}
							if (RogueLib.PVPEngine.partys.Get (2) != null) {
								partyGuage [1].MaxValue = RogueLib.PVPEngine.partys.Get (2).GetTotalMaxHitPoint ();
								partyGuage [1].Value = RogueLib.PVPEngine.partys.Get (2).GetTotalHitPointNow ();
							} else {
								partyGuage [1].Value = 0;
							}
						}
					}

			}

			if (k||l) {
				updateItemTrap ();
			}

		}
	
	}

	/// <summary>
	/// Loads the enemy prefab of every living enemy, keyed by the prefabId of its mimeticExcelId.
	/// The first pass covers all enemies, the second the engine's action list. Each load is awaited
	/// before the next. A failed load sets IsPrepareGameError, which only ends the waits.
	/// </summary>
	IEnumerator floorResetCoroutine1() {
		bool IsPrepareGameError = false;

		ExcelDataManager excelData = ExcelDataManager.Instance;
		Transform enemyPrefabsRoot = _mapRoot.transform.parent.FindChild ("EnemyPrefabs");

		foreach ( EnemyClass enemy in RogueLib.PVPEngine.enemyManager.FindAllEnemy() ) {
			if ( !enemy.IsDead ) {
				ExcelEnemys.Enemy excelEnemyData = excelData.GetEnemyData(enemy.mimeticExcelId);
				int kind = excelEnemyData.prefabId;
				if (_enemyPrefab [kind] == null) {
					EnemyManager.LoadAsync (kind, delegate (GameObject eo) {
						if ( eo != null ) {
							eo.transform.parent = enemyPrefabsRoot;
							eo.transform.localScale = Vector3.zero;

							_enemyPrefab [kind] = eo;
						} else {
							IsPrepareGameError = true;
						}
					});
				}

				// The callback may arrive in a later frame, so the loop waits until the slot is
				// filled or a load has failed.
				while (_enemyPrefab [kind] == null && !IsPrepareGameError) {
					yield return 0;
				}
			}

		}
		foreach( int enemyNo in RogueLib.PVPEngine.enemyManager.actionList ) {
			EnemyClass enemy = RogueLib.PVPEngine.enemyManager.enemyClasses [enemyNo];

			if (enemy.IsDead) {
				continue;
			}
			ExcelEnemys.Enemy excelEnemyData = excelData.GetEnemyData(enemy.mimeticExcelId);
			int kind = excelEnemyData.prefabId;
			if (_enemyPrefab [kind] == null) {
				EnemyManager.LoadAsync (kind, delegate (GameObject eo) {
					if ( eo != null ) {
						eo.transform.parent = enemyPrefabsRoot;
						eo.transform.localScale = Vector3.zero;

						_enemyPrefab [kind] = eo;
					} else {
						IsPrepareGameError = true;
					}
				});
			}

			while (_enemyPrefab [kind] == null && !IsPrepareGameError) {
				yield return 0;
			}
		}


		// Lets startBattle continue to prepareGame.
		runFloorResetCoroutine = false;

	}

	/// <summary>
	/// Places each "object" extra object from the map. The prefab is loaded into the _enemyPrefab
	/// slot named by the object's id and spawned at its map position plus adjustment, unless an
	/// object with that name already exists.
	/// </summary>
	IEnumerator floorResetCoroutine2() {

		//配置イベント
		foreach (RogueLib.MapManager.EXOBJECT exObject in RogueLib.PVPEngine.mapManager.exObjectList) {
			if (exObject.genType == "object") {
				//すでに存在するなら配置しない
				if (_mapRoot.transform.parent.Find (exObject.objName)) {
					continue;
				}
				ResourceCache.Load<GameObject>(exObject.objName).Subscribe(delegate(GameObject obj)
					{
						_enemyPrefab[(int) exObject.id] = obj;
					});
				while ( _enemyPrefab[(int) exObject.id] == null ) {
					yield return 0;
				}
				GameObject enemy = (GameObject)UnityEngine.Object.Instantiate (_enemyPrefab[(int) exObject.id], Vector3.zero, Quaternion.identity);
				enemy.name = exObject.objName;
				BOSSPanel.Instance.SetSpriteStudio (enemy);
				enemy.transform.localPosition = new Vector3 ((exObject.x + exObject.adjx), (exObject.y + exObject.adjy), 0);
				enemy.transform.localScale = new Vector3 (3, 1, 1);
			}
		}
		runFloorResetCoroutine = false;
	}

	/// <summary>
	/// Clears the map chips and background, builds the stage, then snaps the map view to the
	/// camera.
	/// </summary>
	public override void floorResetP(STAGE param) {
		// Clear map 
		MapChipManager.Instance.ClearMap();
		if( MapBGManager.Instance != null ) {
			MapBGManager.Instance.ReleasePrefab();
		}

		
		// Up to 5 attempts. After a failure a new seed is asked for, unless the attempt was the
		// last. With i = 5, four failures reseed four times, and a fifth failure leaves i = 0.
		int  i = 5;
		while (i > 0) {
			bool is_create = RogueLib.PVPEngine.Instance.CreateStage (param);
			if (is_create) {
				break;
			} else {
				i --;
				if ( i > 0 ) {
					Configure.Condition ("Dev", () => {
						UnityEngine.Debug.LogWarning ("retry CreateStage:" + param.dungeonId + " " + param.stageId + " " + param.seed);
					});
					param.seed = RogueLib.PVPEngine.Instance.GetStageSeed (param.stageId, 0);
				}
			}
		}
		// i reaches 0 only when every attempt failed. The tab-separated ids and seed are then sent
		// as a log, and the scene still goes on.
		if ( i == 0 ) {
			StringBuilder sb = new StringBuilder ();
			sb.Append ("cant CreateStage").Append ("\t");
			sb.Append ("floorResetP").Append ("\t");
			sb.Append (param.dungeonId).Append ("\t");
			sb.Append (param.stageId).Append ("\t");
			sb.Append (param.seed);
			MonoAutoSingleton<WebApiManager>.Instance.SendLog (sb.ToString ());
		}

		updateMap (true);
	}

	/// <summary>
	/// Loads the stage backgrounds, destroys all item and enemy sprites left from an earlier run,
	/// then creates a hidden sprite for every enemy. startBattle reveals them through ShowEnemy
	/// afterwards.
	/// </summary>
	private void prepareGame()
	{

		if( MapBGManager.Instance != null ) {
			MapBGManager.Instance.LoadPrefab(RogueLib.MapManager.Instance.StageData.bgNameList);
		}

		for (int i = 0; i < itemObjectArray.Length; i++) {
			if (itemObjectArray [i] != null) {
				UnityEngine.Object.Destroy (itemObjectArray [i]);
				itemObjectArray [i] = null;
			}

		}
		for (int i = 0; i < enemyObjectArray.Length; i++) {
			if (enemyObjectArray [i] != null) {
				UnityEngine.Object.Destroy (enemyObjectArray [i]);
				enemyObjectArray [i] = null;
			}
		}

		Resources.UnloadUnusedAssets ();

		// A disguised enemy, one with a non-zero mimeticExcelId, is built from the data of the
		// enemy it imitates.
		foreach ( RogueLib.EnemyClass enemy in RogueLib.PVPEngine.enemyManager.FindAllEnemy() ) {
			//存在隠蔽中は模したエネミーとして出現
			if (enemy.mimeticExcelId != 0) {
				makeEnemyObject (enemy, enemy.position.x, enemy.position.y, enemy.mimeticExcelId);
			} else {
				makeEnemyObject (enemy, enemy.position.x, enemy.position.y, enemy.excelId);
			}
				enemyObjectArray[enemy.enemyNo].GetComponent<EnemyManager>().SetHidden();
		}

		}
	/// <summary>
	/// Creates the sprite for an enemy from the prefab of excel entry eid and stores it at the
	/// enemy number. It sets the party cursor and team, and the facing. The prefab must already be
	/// loaded.
	/// </summary>
	private void makeEnemyObject (EnemyClass enemyObject, int x,int y,int eid)
	{
		int index = enemyObject.enemyNo;
		// Map cells become local positions: x grows to the right and y grows downward, hence the
		// negative height.
		Vector3 position = new Vector3(x * MC_WIDTH, y * -MC_HEIGHT, 0);

		ExcelDataManager data = ExcelDataManager.Instance;
		ExcelEnemys.Enemy excelEnemyData = data.GetEnemyData (eid);

		int kind = excelEnemyData.prefabId;
		GameObject e = (GameObject)UnityEngine.Object.Instantiate (_enemyPrefab[kind], position, Quaternion.identity);

		e.transform.parent = _mapRoot.transform;
		e.transform.localPosition = position;
		e.transform.localScale = Vector3.one;
		// The tween target is set to the start point so that no old tween target moves the sprite.
		e.GetComponent<TweenPosition>().to = position;

		enemyObjectArray[index] = e.gameObject;

		e.GetComponent<EnemyManager>().UpdateStatusIcon(enemyObject);

		e.GetComponent<EnemyManager> ().SetEnemyObjectArrayIdx (index);
		Character chara = RogueLib.PVPEngine.characters.Get (enemyObject.enemyNo );
		if (chara != null) {
			e.GetComponent<EnemyManager>().SetCursor(chara.partyNo, false);
			e.GetComponent<EnemyManager>().SetEnemyTeamNo(chara.partyNo);
		}
		e.GetComponent<EnemyManager>().SetDirection ( enemyObject.direction, true );
		// Units that should show no cursor get the cursor child deactivated and is_cursor cleared.
		if (!enemyObject.IsShowCursor ()) {
			e.GetComponent<EnemyManager>().is_cursor = false;
			e.transform.FindChild ("Sprite(Cursor)(Clone)").gameObject.SetActive(false);
		}
	}

	// Update Map
	public override void updateMap(bool direct = false) {
		UpdateMap (RogueLib.PVPEngine.CameraPosition, direct);

	}

	/// <summary>
	/// Activates the map chips inside the draw window around pos and deactivates the rest. It then
	/// either snaps or tweens the map root to the camera, and re-sorts every enemy's depth.
	/// </summary>
	private void UpdateMap(POINT pos, bool direct) {

		//　プレイヤーが移動していないならマップ更新しない
		int xdif = lastplayer_x - pos.x;
		int ydif = lastplayer_y - pos.y;

		// A non-direct call does nothing when the camera has not moved, or while a reserved full
		// redraw (4) is pending.
		if (!direct) {
			if (xdif == 0 && ydif == 0) {
				return;
			}
			if (reserveEffect == 4) {
				return;
			}
		}

		int target_area_count = 0;
		int show_count = 0;
		int hide_count = 0;

		// With the camera at (10,10) the active window is columns 6 to 14 and rows 4 to 15.
		int center_x = pos.x - 4;
		int center_y = pos.y - 6;

		for (int y = 0; y < RogueLib.MapManager.MAP_HEIGHT; y++) {
			for (int x = 0; x < RogueLib.MapManager.MAP_WIDTH; x++) {
				if (GameManager.mapObjectArray [x, y] != null) {

					if ((x >= center_x && x < center_x + drawMapWidth) && (y >= center_y && y < center_y + drawMapHeight)) {
						target_area_count++;
						if (!GameManager.mapObjectArray [x, y].gameObject.activeSelf) {
							GameManager.mapObjectArray [x, y].gameObject.SetActive (true);
							show_count++;
						}
					} else {
						if (GameManager.mapObjectArray [x, y].gameObject.activeSelf) {
							GameManager.mapObjectArray [x, y].gameObject.SetActive (false);
							hide_count++;
						}
					}

				}
			}
		}

		// A direct update jumps the chips and the map root at once. Otherwise the move is tweened
		// and isMove makes mainLoop wait for it.
		if (direct) {
			int roomNo = RogueLib.PVPEngine.Instance.GetRoomNo(pos.x, pos.y);
			MapChipManager.Instance.Move( pos.x, pos.y, roomNo );
			_mapRoot.transform.localPosition = new Vector3(pos.x * -MC_WIDTH, pos.y * MC_HEIGHT, 0);

		} else if (xdif != 0 || ydif != 0) {
			// A jump of more than one cell in x plus y, such as a teleport, asks
			// CalcModeDemoDurationTime for the long duration.
			if (Mathf.Abs (xdif)+Mathf.Abs (ydif)>1) {
				moveDemoDurationTime = CalcModeDemoDurationTime (true);
			} else {
				moveDemoDurationTime = CalcModeDemoDurationTime (false);
			}

			int roomNo = RogueLib.PVPEngine.Instance.GetRoomNo(pos.x, pos.y);
			MapChipManager.Instance.TweenMove(pos.x, pos.y, roomNo, moveDemoDurationTime, this.gameObject);
			_mapRoot.GetComponent<TweenPosition>().from = _mapRoot.transform.localPosition;
			_mapRoot.GetComponent<TweenPosition>().to = new Vector3(pos.x * -MC_WIDTH, pos.y * MC_HEIGHT, 0);
			_mapRoot.GetComponent<TweenPosition>().duration = moveDemoDurationTime;
			_mapRoot.GetComponent<TweenPosition>().ResetToBeginning();
			_mapRoot.GetComponent<TweenPosition>().PlayForward();

			moveDemoStartTime = Time.time;
			isMove = true;
			stoppedTime=0;
		} 

		// The camera cell is recorded before depths are computed, because UpdateEnemyPosition
		// measures rows from it.
		lastplayer_x = pos.x;
		lastplayer_y = pos.y;
		foreach ( RogueLib.EnemyClass enemy in RogueLib.PVPEngine.enemyManager.FindAllEnemy() ) {
			//ソート
			UpdateEnemyPosition(enemy, enemy.position);
		}
		foreach(int e in RogueLib.PVPEngine.enemyManager.actionList) {
			RogueLib.EnemyClass enemy = RogueLib.PVPEngine.enemyManager.enemyClasses [e];
			if (!enemy.IsDead) {
				UpdateEnemyPosition(enemy, enemy.position);
			}
		}


	}

	/// <summary>
	/// Depth comes from the row offset to the camera. The same row gives 10, a row below gives 11 +
	/// offset, and a row above gives 9 + offset, kept between 6 and 14. Two rows below gives 13,
	/// and five rows above gives 4, raised to 6.
	/// </summary>
	public override void	UpdateEnemyPosition( RogueLib.EnemyClass enemy, POINT pos) {

		int tmp = 10;
		int ydif = pos.y - lastplayer_y;
		if (ydif > 0 ) {
			tmp = 11 + ydif;
		}else if (ydif < 0 ) {
			tmp =  9 + ydif;
		}

		if ( tmp > 14 ) { tmp = 14; }
		if ( tmp <  6 ) { tmp =  6; }

		if ( enemyObjectArray[enemy.enemyNo] != null ) {
			enemyObjectArray[enemy.enemyNo].GetComponent<EnemyManager>().SetDepth( tmp );
		}
	}

	/// <summary>
	/// Moves or turns one enemy's sprite toward its engine state. Sprites whose enemy has 0 hit
	/// points are not touched.
	/// </summary>
	public override void	UpdateEnemy( int enemyNo, POINT from, POINT to ) {

		RogueLib.EnemyClass enemy = RogueLib.PVPEnemyManager.Instance.enemyClasses [enemyNo];
		if (enemyObjectArray[enemyNo] == null) {
			return;
		}

		//HPが0になっているやつは移動しない
		if (enemy.hitPoint != 0) {
			
			Vector3 position = new Vector3(MC_WIDTH * to.x, -MC_HEIGHT * to.y, 0 );

			// The sprite is tweened only if the target cell differs from where it stands.
			// Otherwise only its facing is updated.
			if ((position.x != enemyObjectArray [enemyNo].transform.localPosition.x) ||
			    (position.y != enemyObjectArray [enemyNo].transform.localPosition.y)) {
				enemyObjectArray [enemyNo].GetComponent<EnemyManager> ().Move (enemyObjectArray [enemyNo].transform.localPosition, position, enemy.direction);
			} else {
				enemyObjectArray [enemyNo].GetComponent<EnemyManager> ().SetDirection (enemy.direction, false);
			}


			UpdateEnemyPosition (enemy, to);

			ShowEnemy (enemy, enemyNo, true);

		}

	}

	//見た目の表示非表示判定
	public override void	ShowEnemy( RogueLib.EnemyClass enemyData, int eid, bool show ) {

		if ( enemyObjectArray[eid] == null ) {
			return;
		}

		// An enemy is hidden when it is invisible, or when it is a TRAP or TRAPGOLD unit that has
		// not been revealed. When shown as hidden, its dummy sprite, if any, stands in for it.
		bool visible = show;
		if ( enemyData.IsInvisible ) {			// インビジブル（PvP独自）
			visible = false;
		}
		else if ( enemyData.IsDriverParam( "TRAP" ) && enemyData.IsRevelation == false ) {
			visible = false;
		}
		else if ( enemyData.IsDriverParam( "TRAPGOLD" ) && enemyData.IsRevelation == false ) {
			visible = false;
		}

		if ( visible ) {
			enemyObjectArray[eid].GetComponent<EnemyManager>().SetVisible();
		}
		else{
			enemyObjectArray[eid].GetComponent<EnemyManager>().SetHidden();
			if ( show && enemyObjectArray[eid].GetComponent<EnemyManager>().dummySprite != null ) {
				enemyObjectArray[eid].GetComponent<EnemyManager>().dummySprite.SetActive( true );
			}
		}
		
	}

	/// <summary>
	/// Destroys each item sprite whose item number no longer exists in the map's itemDict, such as
	/// items picked up or used.
	/// </summary>
	public override void	updateItemTrap() {
		for (int i = 0; i < itemObjectArray.Length; i++) {
			if ( itemObjectArray [i] != null && !RogueLib.MapManager.Instance.itemDict.ContainsKey(i) ) {
				UnityEngine.Object.Destroy (itemObjectArray [i]);
				itemObjectArray [i] = null;
			}
		}
	}

	/// <summary>
	/// Only the first call counts while a wait is running. The engine is paused, and mainLoop calls
	/// NextMessage once wait_time seconds have passed.
	/// </summary>
	public override void MessageWait(float wait_time = 0.6f)
	{
		if(is_message_wait) return;

		RogueLib.PVPEngine.Instance.Pause();
		is_message_wait = true;
		messageWaitStartTime = Time.time;
		messageWaitDurationTime = wait_time;
	}

	/// <summary>
	/// Ends a wait and lets the engine run. It does nothing when no wait is set.
	/// </summary>
	public override void NextMessage()
	{
		if(is_message_wait) {
			RogueLib.PVPEngine.Instance.Run();
			is_message_wait = false;
		}

	}



	/// <summary>
	/// Write-only. The text is dropped when there is no message window.
	/// </summary>
	string MessageWindowText
	{
		set
		{
			if (messageWindow != null) {
				messageWindow.GetComponent<MessageWindow>().MessageText28 = value;
			}
		}
	}

	private void SetActiveMessageWindow(bool isActiveFlag)
	{
		if (messageWindow != null) {
			messageWindow.SetActive(isActiveFlag);
		}
	}

	public override void AddMessage(string message)
	{
		openMessageWindow();
		logBuffer.add(message);
		MessageWindowText = logBuffer.getViewLog(2);
	}

	/// <summary>
	/// Opening cancels any pending close and restarts the display timer.
	/// </summary>
	private void openMessageWindow()
	{
		SetActiveMessageWindow(true);
		is_close_message_window = false;
		messageDispStartTime = Time.time;
	}

	/// <summary>
	/// Closes at once when asked to, or when the display time has already passed. Otherwise it
	/// marks the window to be closed later by checkMessageWindow.
	/// </summary>
	private void closeMessageWindow(bool immediate = false)
	{
		if(immediate || messageDispStartTime+messageDispDurationTime < Time.time)
		{
			SetActiveMessageWindow(false);
		}
		else
		{
			is_close_message_window = true;
		}
	}

	/// <summary>
	/// Called on every frame from mainLoop to carry out a delayed close once the display time has
	/// passed.
	/// </summary>
	private void checkMessageWindow()
	{
		if(is_close_message_window && messageDispStartTime+messageDispDurationTime < Time.time)
		{
			messageWindow.SetActive(false);
			is_close_message_window = false;
		}
	}

	public override void EndMapMove()
	{
		MapChipManager.Instance.EndMapMove();
		isMove = false;
	}

	/// <summary>
	/// Rotates the turn gear 10 per turn elapsed since the last update and shows nowTurn + 1. Going
	/// from turn 3 to 5 rotates it by 20 and shows "6".
	/// </summary>
	public override void UpdateStatus(int rest_turn = 0)
	{
		RoguePVP.Rule rule = RogueLib.PVPEngine.rule;
		if (last_turn != rule.nowTurn) {
			int diff = rule.nowTurn - last_turn;
			gearRestTurn.GetComponent<RestTurnGearManager> ().RotateGear (diff * 10);
			labelRestTurn.text = "" + (rule.nowTurn + 1);
			last_turn = rule.nowTurn;
		}
		// In the "TURN" skill charge mode both medals refresh their skill text on every status
		// update.
		if (Configure.Get ("PVP.Rule.ChargeSkillMode", null) == "TURN") {
			medals [0].GetComponent<PVPFangMedalManager> ().UpdateSkillText ();
			medals [1].GetComponent<PVPFangMedalManager> ().UpdateSkillText ();
		}
	}

	private void updateStatus() {
	}

	public override bool IsGameOver()
	{
		return is_gameover;
	}

	public override void updateMapDirect()
	{
		updateMap (true);
	}
	public override void UpdateEnemyStatusIcon(int enemyNo)
	{
		RogueLib.EnemyClass enemy = RogueLib.PVPEngine.enemyManager.FindEnemy(enemyNo);
		enemyObjectArray[enemyNo].GetComponent<EnemyManager>().UpdateStatusIcon(enemy);
	}

	/// <summary>
	/// Clears the engine's event wait and pops one entry from the back key stack.
	/// </summary>
	public override void eventReady()
	{
		RogueLib.PVPEngine.Instance.RemoveEventWait();
		AndroidBackKeyManager.Pop ();
	}

	public override void FallDown()
	{
	}

	public override void ExitApplication()
	{
	}

	public override void OnApplicationPause(bool pauseStatus)
	{
	}
	/// <summary>
	/// Creates the item sprite at cell (x, y) for item number index. The item must be in the map's
	/// itemDict. The sprite comes from the item's macpchip atlas when one is found.
	/// </summary>
	private void makeItemObject(int index, int x , int y, bool is_init = false) {

		Vector3 position = new Vector3(x * MC_WIDTH, y * -MC_HEIGHT, 0);

		GameObject o = (GameObject)UnityEngine.Object.Instantiate (_itemPrefab, position, Quaternion.identity);
		
		o.transform.parent = _mapRoot.transform;
		o.transform.localPosition = position;
		o.transform.localScale = new Vector3 (1, 1, 1);
		
		itemObjectArray [index] = o.gameObject;
		
		o.GetComponent<ItemSpriteManager> ().x = x;
		o.GetComponent<ItemSpriteManager> ().y = y;
		
		UISprite sprite = o.GetComponent<UISprite>();

		RogueLib.MAP.ITEM.DATA data = RogueLib.MapManager.Instance.itemDict [index];
		ExcelDataManager excelData = ExcelDataManager.Instance;

		ExcelItems.Item excelItemData = excelData.GetItemData (data.excelId);

		UIAtlas atlas = MapChipsIconManager.Instance.GetAtlas (excelItemData.macpchip);
		if (atlas != null) {
			sprite.atlas = atlas;
			sprite.spriteName = excelItemData.macpchip;
			sprite.MakePixelPerfect();
		}

		// Money items get effect 0, and all other items get effect 1.
		if( excelItemData.fittingType.Contains( "money" ) ) {
			o.GetComponent<ItemSpriteManager>().SetEffect( 0 );

		}else if( excelItemData.fittingType.Contains( "fang" ) ) {
			o.GetComponent<ItemSpriteManager>().SetEffect( 1 );

		}else{
			o.GetComponent<ItemSpriteManager>().SetEffect( 1 );
		}

		// On creation at init, an item whose "born" parameter is "hidden" starts at zero scale
		// with effect 0.
		if (is_init) {
			JObject json = excelItemData.paramJson;
			if (json != null) {
				if (json ["born"] != null) {
					string born = (string)json ["born"];
					if (born == "hidden") {
						o.transform.localScale = Vector3.zero;
						o.GetComponent<ItemSpriteManager> ().SetEffect (0);					
					}
				}
			}
		}

	}

	/// <summary>
	/// Builds viewFlag from the room at the fixed cell (2,2). All flags are cleared first, and they
	/// are only set when that cell is in a room and is not a door.
	/// </summary>
	private void  CreatePlayerViewArea() {

		int x = 2;
		int y = 2;
		RogueLib.MapManager mgr = RogueLib.MapManager.Instance;
		int roomNo = mgr.mapArray [x, y].roomNo;
		byte isDoorBit = mgr.mapArray [x, y].isDoorBit;

		for (int j = 0; j < RogueLib.MapManager.MAP_HEIGHT; j++) {
			for (int i = 0; i < RogueLib.MapManager.MAP_WIDTH; i++) {
				viewFlag [i, j] = false;
			}
		}

		if ( roomNo != 0 ) {
				if ( isDoorBit == 0 ) {
					// Mask keys pack a cell as y * 128 + x. Key 389 gives y 3 and x 5. Cells with
					// floorBit 0 or 16 stay unseen.
					foreach(KeyValuePair<int, int> maskPair in mgr.roomDict[roomNo].maskPattern) {
						int val2 = maskPair.Key / 128;
						int key2 = maskPair.Key % 128;
						if (mgr.mapArray [key2, val2].floorBit == 0 || mgr.mapArray [key2, val2].floorBit == 16) { 
							continue;
						}
						viewFlag [key2, val2] = true;
					}

				}

		}


	}

	/// <summary>
	/// Shows each existing item sprite whose cell is set in viewFlag and hides the others, changing
	/// only those whose state differs.
	/// </summary>
	private void ShowItems() {

		int num = itemObjectArray.Length;
		for (int i = 0; i < num; i++) {
			
			if (itemObjectArray [i] != null ) {
				if (viewFlag [itemObjectArray [i].GetComponent<ItemSpriteManager> ().x, itemObjectArray [i].GetComponent<ItemSpriteManager> ().y]) {
					if (itemObjectArray [i].activeSelf == false) {

						itemObjectArray [i].SetActive (true);
					}
				} else {
					if (itemObjectArray [i].activeSelf == true) {

						itemObjectArray [i].SetActive (false);
					}
				}
			}

		}


	}

	private void makeItemObjectFromPlayer(int index, int x, int y) {
	}

	/// <summary>
	/// A living enemy gets a new sprite built from its own excelId at its current position. The
	/// sprite is then given its facing and visibility through UpdateEnemy with an unchanged
	/// position.
	/// </summary>
	private RogueLib.EnemyClass SpawnEnemy(int enemyNo) {
		RogueLib.EnemyClass enemy = RogueLib.PVPEngine.enemyManager.FindEnemy(enemyNo);

		if (!enemy.IsDead) {
			if (enemyObjectArray [enemyNo] != null) {
				UnityEngine.Object.Destroy (enemyObjectArray [enemyNo]);
				enemyObjectArray [enemyNo] = null;
			}
			makeEnemyObject (enemy, enemy.position.x, enemy.position.y,  enemy.excelId);

		}
		UpdateEnemy (enemyNo, enemy.position, enemy.position);
		return enemy;
	}


	/// <summary>
	/// Plays target after wait seconds. The throw handlers use it to sound the wall hit when the
	/// flight ends.
	/// </summary>
	private IEnumerator playSoundWait(float wait, string target)
	{
		yield return new WaitForSeconds(wait);
		SoundManager.PlaySE( target );
		yield return 0;
	}

	/// <summary>
	/// Teleport traps show the generic trap effect after 0.4 seconds and the teleport effect 0.6
	/// seconds later. The others show the generic effect at once, and some add a delay or a 0.6
	/// second message wait. The code before the first yield runs inside StartCoroutine, so the
	/// landmine and pit waits are set before the caller's own MessageWait.
	/// </summary>
	private IEnumerator makeTrapEffect(RogueLib.MAP.TRAP.TYPE trap_type) {
		switch (trap_type) {
		case RogueLib.MAP.TRAP.TYPE.TELEPORTATION :

			yield return new WaitForSeconds(0.4f);
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one);
				yield return new WaitForSeconds(0.6f);
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("69_EffectTrapTeleport", Vector3.one);
				break;
		case RogueLib.MAP.TRAP.TYPE.TELEPORTATIONENSURE :

			yield return new WaitForSeconds(0.4f);
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one);
				yield return new WaitForSeconds(0.6f);
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("69_EffectTrapTeleport", Vector3.one);
				break;
		case RogueLib.MAP.TRAP.TYPE.DIRECTTELEPORTATION :

			yield return new WaitForSeconds(0.4f);
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one);
				yield return new WaitForSeconds(0.6f);
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("69_EffectTrapTeleport", Vector3.one);
				break;
		case RogueLib.MAP.TRAP.TYPE.LANDMINE :
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one);

			MessageWait(0.6f);

			break;
		case RogueLib.MAP.TRAP.TYPE.RUST :
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one);
			yield return new WaitForSeconds(0.6f);

			if (m_effectCreator != null) {
				m_effectCreator.CreateEffectOnEffectRoot("06_EffectTrapCleaning");

			}
			MessageWait(0.6f);
			break;
		case RogueLib.MAP.TRAP.TYPE.SLEEPINGGAS :
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one);
			yield return new WaitForSeconds(1.0f);
			break;
		case RogueLib.MAP.TRAP.TYPE.POISON :
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one);
			yield return new WaitForSeconds(0.6f);
			MessageWait(0.6f);
			break;

		case RogueLib.MAP.TRAP.TYPE.PIT :
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one);
			MessageWait(0.6f);

			break;
		case RogueLib.MAP.TRAP.TYPE.BEARTRAP :
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one);
			yield return new WaitForSeconds(0.6f);
			MessageWait(0.6f);
			break;
		case RogueLib.MAP.TRAP.TYPE.EXPLOSION :
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one);
			yield return new WaitForSeconds(1.6f);

			break;
		}
	}

	/// <summary>
	/// Leaving after a loss outside replay mode first shows a random tip, and only leaves when it
	/// is closed. Other cases leave at once.
	/// </summary>
	public void OnBackHome()
	{
		if (startBack) {
			return;
		}
		SoundManager.PlaySE("button_on");
		if (PVPManagerParam.Instance.Mode != PVPManagerParamMode.Replay && !is_pvp_win) {
			TipsDialog.Instance.OpenRandombyGroup("Tips:DTIPS", (int n) => {
				startBack = true;
				StartCoroutine(nextHomeScene());
			});
			return;
		}
		startBack = true;
		StartCoroutine(nextHomeScene());
	}

	/// <summary>
	/// Battle mode returns to the PvP panel, and any other mode returns to the history list.
	/// </summary>
	private IEnumerator nextHomeScene()
	{
		PVPManagerParam pvpParam = PVPManagerParam.Instance;
		HomeManager.SceneParam sceneParam = new HomeManager.SceneParam();
		if (pvpParam.Mode == PVPManagerParamMode.Battle) {
			sceneParam.frameUrl = "Panel(31_PvP)";
		} else {
			sceneParam.frameUrl = "PvpHistory";
		}
		HomeManager.Param = sceneParam;
		changeScene.gameObject.SetActive(true);
		changeScene.StartLoadScene("02_Home", true);
		yield return 0;
	}

	/// <summary>
	/// Resets the pause, result and speed state and the result dialog. Clearing playFlag makes
	/// Start's loop run startBattle again on the next frame.
	/// </summary>
	public void OnReplay()
	{
		if (startBack) {
			return;
		}
		SoundManager.StopBGM();
		startBack = true;
		SoundManager.PlaySE("button_on");
		playFlag = false;
		is_disp_result = false;
		is_pvp_pause = false;
		Time.timeScale = GameManagerParam.Instance.SpeedValue["TimeScale.Game.PVP1"];
		GameObject dialog = Util.UIFindName("Panel(90_ResultDialog)");
		dialog.GetComponent<PVPResultDialogManager>().Reset();
	}

	/// <summary>
	/// Cycles 1 → 2 → 3 → 1 and saves the choice. mainLoop applies the new time scale on its next
	/// frame.
	/// </summary>
	public void OnChangeSpeed()
	{
		SoundManager.PlaySE("button_on");
		pvp_play_speed_rate++;
		if (pvp_play_speed_rate > 3) {
			pvp_play_speed_rate = 1;
		}
		UnityEngine.PlayerPrefs.SetInt("pvp_play_speed_rate", pvp_play_speed_rate);
		if (button_speed_rate != null) {
			button_speed_rate.normalSprite = "button_pvp_speed_" + pvp_play_speed_rate;
		}
	}

	/// <summary>
	/// Pausing works only under the "Dev" condition. It stops time with a time scale of 0, and
	/// mainLoop returns early while paused.
	/// </summary>
	public void OnPause()
	{
		Configure.Condition("Dev", () => {
			SoundManager.PlaySE("button_on");
			is_pvp_pause = !is_pvp_pause;
			if (is_pvp_pause) {
				button_pause.normalSprite = "button_pvp_play";
				Time.timeScale = 0f;
			} else {
				button_pause.normalSprite = "button_pvp_pause";
				Time.timeScale = GameManagerParam.Instance.SpeedValue["TimeScale.Game.PVP" + pvp_play_speed_rate];
			}
		});
	}

	/// <summary>
	/// The result opens 4 seconds after game over unless the button already opened it. Under auto
	/// test the scene then returns home.
	/// </summary>
	private IEnumerator dispResultDialog()
	{
		yield return new WaitForSeconds(4f);
		if (!is_disp_result) {
			dispResult();
			if (Configure.GetBool("PvpAutoTest", false)) {
				OnBackHome();
			}
		}
	}

	public void OnResult()
	{
		SoundManager.PlaySE("button_on");
		dispResult();
	}

	/// <summary>
	/// Runs once per battle. It disables the system buttons except log view, resets to the speed 1
	/// time scale, plays the result music and hands the result dialog the win flag.
	/// </summary>
	private void dispResult()
	{
		if (is_disp_result) {
			return;
		}
		enableSystemButton(false);
		buttonLogView.GetComponent<UIButton>().isEnabled = true;
		is_disp_result = true;
		Time.timeScale = GameManagerParam.Instance.SpeedValue["TimeScale.Game.PVP1"];
		SoundManager.StopBGM();
		SoundManager.PlayBGM("bgm_pvp_result");
		GameObject dialog = Util.UIFindName("Panel(90_ResultDialog)");
		dialog.GetComponent<PVPResultDialogManager>().SetResult(is_pvp_win);
		messageLogWindow.SetActive(false);
	}

	/// <summary>
	/// The movie button is hidden unless a recording was running. A running recording is stopped,
	/// the record mode cleared and the button shown again.
	/// </summary>
	public void StopLobiCapture()
	{
		GameObject dialog = Util.UIFindName("Panel(90_ResultDialog)");
		GameObject lobi_btn = dialog.transform.FindChild("Container(Animation)/Container(Buttons)/Button (Movie)").gameObject;
		lobi_btn.SetActive(false);
		Configure.Condition("Lobi.Rec", () => {
			if (LobiRecManager.Instance.IsRecording) {
				objLobiRec.SetActive(false);
				LobiRecManager.Instance.StopCapturing();
				PVPManagerParam pvpParam = PVPManagerParam.Instance;
				pvpParam.RecordMode = PVPManagerParamRecordMode.None;
				lobi_btn.SetActive(true);
			}
		});
	}

	/// <summary>
	/// Opening shows the last 100 log lines. Before the result, it also stops time and pauses the
	/// demo, and closing it restores the chosen speed.
	/// </summary>
	public void OpenPVPLogWindow()
	{
		if (messageLogWindow.activeInHierarchy) {
			SoundManager.PlaySE("button_on");
			messageLogWindow.SetActive(false);
			if (!is_disp_result) {
				Time.timeScale = GameManagerParam.Instance.SpeedValue["TimeScale.Game.PVP" + pvp_play_speed_rate];
				is_pvp_pause = false;
			}
		} else {
			SoundManager.PlaySE("button_on");
			messageLogWindow.GetComponent<MessageLogWindow>().MessageText = logBuffer.getViewLog(100, true);
			messageLogWindow.SetActive(true);
			if (!is_disp_result) {
				Time.timeScale = 0f;
				is_pvp_pause = true;
			}
		}
	}

	/// <summary>
	/// Spawns an active copy of target beside it, reset to unit scale and the parent's origin.
	/// </summary>
	public void MakeAnimation(GameObject target)
	{
		GameObject obj = UnityEngine.Object.Instantiate(target) as GameObject;
		obj.transform.parent = target.transform.parent;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
		obj.SetActive(true);
	}

	/// <summary>
	/// The 2 second wait is set only when an effect creator exists. The sound plays in either case.
	/// </summary>
	private void UseMonsterSkillPVP(int enemyNo)
	{
		if (m_effectCreator != null) {
			m_effectCreator.MakeSkillCutinPVP(enemyNo);
			MessageWait(2f);
		}
		SoundManager.PlaySE("skillCutin");
	}

	/// <summary>
	/// Returns the second user's name, the player set up as party 2.
	/// </summary>
	public string GetBattleName()
	{
		return PVPManagerParam.Instance.History.Data.Users[1].Name;
	}

	/// <summary>
	/// Once the battle is set up, each tap toggles the soul text on both medals together.
	/// </summary>
	public void OnTapScreen()
	{
		if (!IsTapScreen) {
			IsTapScreen = true;
		}
		if (is_play_game) {
			IsDispSouls = !IsDispSouls;
			medals[0].GetComponent<PVPFangMedalManager>().DispSoulText(IsDispSouls);
			medals[1].GetComponent<PVPFangMedalManager>().DispSoulText(IsDispSouls);
		}
	}

	/// <summary>
	/// Toggles the HP bar on every unit that has a team icon manager.
	/// </summary>
	public void OnTapHPGauge()
	{
		IsEnemyHpGauge = !IsEnemyHpGauge;
		for (int i = 0; i < enemyObjectArray.Length; i++) {
			if (enemyObjectArray[i] != null) {
				EnemyManager manager = enemyObjectArray[i].GetComponent<EnemyManager>();
				if (manager != null && manager.GetTeamIconManager() != null) {
					manager.GetTeamIconManager().hpbar.gameObject.SetActive(IsEnemyHpGauge);
				}
			}
		}
	}

	/// <summary>
	/// Looks up the first user's fang by id in the pre-battle list and returns null when it is not
	/// there. GetNewFang does the same over the post-battle list.
	/// </summary>
	public MonsterFang GetOldFang(long id)
	{
		PVPManagerParam pvpParam = PVPManagerParam.Instance;
		foreach (MonsterFang fang in pvpParam.History.Data.Users[0].Fangs) {
			if (fang.Id == id) {
				return fang;
			}
		}
		return null;
	}

	public MonsterFang GetNewFang(long id)
	{
		PVPManagerParam pvpParam = PVPManagerParam.Instance;
		foreach (MonsterFang fang in pvpParam.History.Data.Users[0].FangsAfter) {
			if (fang.Id == id) {
				return fang;
			}
		}
		return null;
	}

	/// <summary>
	/// These getters return the first user's grade and point before and after the battle, straight
	/// from the history.
	/// </summary>
	public int GetOldGrade()
	{
		PVPManagerParam pvpParam = PVPManagerParam.Instance;
		return pvpParam.History.Data.Users[0].Grade;
	}

	public int GetOldPoint()
	{
		PVPManagerParam pvpParam = PVPManagerParam.Instance;
		return pvpParam.History.Data.Users[0].Point;
	}

	public int GetNewGrade()
	{
		PVPManagerParam pvpParam = PVPManagerParam.Instance;
		return pvpParam.History.Data.Users[0].GradeAfter;
	}

	public int GetNewPoint()
	{
		PVPManagerParam pvpParam = PVPManagerParam.Instance;
		return pvpParam.History.Data.Users[0].PointAfter;
	}

	/// <summary>
	/// Uploads the recording, tagged with the stage's dungeon id, when the "Lobi.Rec" condition
	/// holds.
	/// </summary>
	public void NextUploadPVP()
	{
		Configure.Condition("Lobi.Rec", () => {
			SoundManager.PlaySE("button_on");
			LobiRecManager.Instance.UploadPVP(RogueLib.PVPEngine.Instance.Stage.dungeonId);
		});
	}

	/// <summary>
	/// The log view, pause, speed and result buttons are enabled and disabled together.
	/// </summary>
	private void enableSystemButton(bool enable)
	{
		buttonLogView.GetComponent<UIButton>().isEnabled = enable;
		button_pause.isEnabled = enable;
		button_speed_rate.isEnabled = enable;
		button_result.isEnabled = enable;
	}

	/// <summary>
	/// Auto-test helper. EndSimu stores the end hit points of both parties and the turn. P13 and
	/// GameOver compare the shown battle against them and report any mismatch with the history id
	/// and the seed values given to Init.
	/// </summary>
	private class PvpAutoTest
	{
		private long history_id;
		private int startSeedNo;
		private int startRandCounter;
		private int LastP1Hp;
		private int LastP2Hp;
		private int LastTurnNo;

		public void Init(long history_id, int seedNo, int randCounter)
		{
			this.history_id = history_id;
			startSeedNo = seedNo;
			startRandCounter = randCounter;
		}

		public void EndSimu(int p1Hp, int p2hp, int turnNo)
		{
			LastP1Hp = p1Hp;
			LastP2Hp = p2hp;
			LastTurnNo = turnNo;
		}

		/// <summary>
		/// Any difference in either party's hit points or in the turn is logged in the form
		/// last:current.
		/// </summary>
		public void P13(int p1Hp, int p2hp, int turnNo)
		{
			if (LastP1Hp != p1Hp || LastP2Hp != p2hp || LastTurnNo != turnNo) {
				string message = "<color=red><b>Error PVP [P13]! id:" + history_id + " seed:" + startSeedNo + " cnt:" + startRandCounter + " p1=" + LastP1Hp + ":" + p1Hp + " p2=" + LastP2Hp + ":" + p2hp + " turn:" + LastTurnNo + ":" + turnNo + "</b></color>";
				WriteText(message);
				Debug.Log(message);
			}
		}

		public void GameOver(int p1Hp, int p2hp, int turnNo)
		{
			if (LastP1Hp != p1Hp || LastP2Hp != p2hp || LastTurnNo != turnNo) {
				string message = "<color=red><b>Error PVP [GameOver]! id:" + history_id + " seed:" + startSeedNo + " cnt:" + startRandCounter + " p1=" + LastP1Hp + ":" + p1Hp + " p2=" + LastP2Hp + ":" + p2hp + " turn:" + LastTurnNo + ":" + turnNo + "</b></color>";
				WriteText(message);
				Debug.Log(message);
			}
		}

		/// <summary>
		/// Appends one line to pvplog.txt under Application.dataPath, creating the file if it does
		/// not exist.
		/// </summary>
		private void WriteText(string message)
		{
			FileInfo file = new FileInfo(Application.dataPath + "/pvplog.txt");
			StreamWriter writer = file.AppendText();
			writer.WriteLine(message);
			writer.Flush();
			writer.Close();
		}
	}
}
