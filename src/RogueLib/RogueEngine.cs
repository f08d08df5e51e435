/*
 * Runs a turn-based dungeon game as a Unity component reachable through a static instance. Start
 * waits until ExcelDataManager reports its data is bound, then creates the player and enemy
 * managers and marks the loop as running. CreateStage builds a stage and StartStage sets the phase
 * to TURN_START. From then on, UpdateFrame moves a phase state machine through turn start, player
 * input, attacks, movement, traps, events and enemy actions, and stops when input or an event is
 * awaited. The remaining methods restore saved state or pass player commands, saves and queries to
 * the map, player, enemy and load/save managers, queuing display commands through Helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using SLua;
using RogueLib;
using RogueLib.STRUCT;
using RogueLib.COMMAND;
using PellevoLib.CS;

namespace RogueLib {

	/// <summary>
	/// ローグエンジン
	/// </summary>
    [CustomLuaClass]
	public class RogueEngine : MonoBehaviour {
		/// <summary>
		/// loadsaveManager and mapManager are never assigned in this class, so they must be set
		/// from outside before UpdateFrame, CreateStage or any save method runs.
		/// </summary>
		public LoadSaveManager loadsaveManager;
		public MapManager mapManager;
		public PlayerManager playerManager;
		public EnemyManager enemyManager;

		/// <summary>
		/// Assigned in Awake. It stays null until then, and if several engines awaken, the last one
		/// is kept.
		/// </summary>
		private static RogueEngine instance;

		/// <summary>
		/// インスタンス
		/// </summary>
		public static RogueEngine Instance {
			get { return instance; }
		}

		/// <summary>
		/// インスタンスをゲット
		/// </summary>
		/// <returns></returns>
		public static RogueEngine GetInstance()
		{
			return instance;
		}

		/// <summary>
		/// Per-play values such as the game seed, play time, step counts and start/clear bits.
		/// Awake resets them, and StateLoadReset overwrites them from saved data.
		/// </summary>
		private SYSTEM.Data systemData = new SYSTEM.Data();
		/// <summary>
		/// Current dungeon id, stage id, seed and random counter. GetStageData copies these out.
		/// </summary>
		private MAP.STAGE.Data stageData = new MAP.STAGE.Data();
		/// <summary>
		/// Holds its default until Start finishes, then RUN. While it is PAUSE, the input step in
		/// UpdateFrame is skipped, so the loop waits at PLAYER_ACTION_DECISION.
		/// </summary>
		private MAINLOOP mainloopState = new MAINLOOP();
		private PHASE _phase = new PHASE();

		/// <summary>
		/// When non-zero, PlayerAutoMoveRelative and PlayerAutoAttack act only if their target tile
		/// equals this point. Zero means no restriction.
		/// </summary>
		public POINT MoveRestriction = new POINT();

		public bool IsPlayLuaEventFlag = false;

		/// <summary>
		/// Set by StartStage so that the first PLAYER_ACTION_DECISION of a stage auto-faces the
		/// player once, then cleared.
		/// </summary>
		bool IsBootFirst = false;

		void Awake()
		{
			instance = this;
			systemData.Reset();
		}

		/// <summary>
		/// Coroutine that polls once per frame until the data is bound. Until it finishes,
		/// playerManager and enemyManager are null. Reset leaves phase at NONE, so UpdateFrame does
		/// nothing until a stage is started.
		/// </summary>
		IEnumerator Start()
		{
			while (!ExcelDataManager.Instance.isBinded) {
				yield return null;
			}
			playerManager = new PlayerManager();
			enemyManager = new EnemyManager();
			Reset();
			mainloopState = MAINLOOP.RUN;
		}

		public SYSTEM.Data SystemData {
			get { return systemData; }
		}

		public MAP.STAGE.Data Stage {
			get { return stageData; }
		}

		public MAINLOOP mainloop {
			get { return (mainloopState); }
			// Writes are ignored unless the engine is waiting for player input. Pause, Run and
			// PauseFlip write the backing field directly and so bypass this check.
			set
			{
				if (phase == PHASE.PLAYER_ACTION_DECISION) {
					mainloopState = value;
				}
			}
		}

		public PHASE phase {
			get { return _phase; }
			set
			{
				// Logs only real changes, and the logged value is the phase being left.
				if (_phase != value) {
					Configure.Log("devuser.Log.Phase", "phase = " + _phase);
				}
				_phase = value;
			}
		}

		/// <summary>
		/// メインループ
		/// </summary>
		public void UpdateFrame()
		{
			// NONE means no stage is running. The three end phases stop the loop and set
			// mainloopState to NONE.
			if (phase == PHASE.NONE) {
				return;
			}
			else if (phase == PHASE.EXITGAME || phase == PHASE.GAMEOVER || phase == PHASE.GAMEOVERING) {
				mainloopState = MAINLOOP.NONE;
				return;
			}
			// Play time grows only while a stage is active and is clamped at 359999.
			SystemData.playTime += Time.deltaTime;
			if (SystemData.playTime > 359999.0f) {
				SystemData.playTime = 359999.0f;
			}

			// While a delayed event is pending, the whole turn waits. Play time has already
			// advanced for this frame.
			if (mapManager.ExecDelayEvent) {  //遅延発動イベントがあれば
				return;
			}

			// Runs phases back to back within one frame and leaves only at a break: awaiting
			// input, awaiting an event, or game over. Each block falls through to the next, so
			// once input is decided, everything up to EVENT can run in the same frame.
			for (;;) {
				//----------------------------------------- フェーズ毎に処理が違う

				//ターン開始
				if (phase == PHASE.TURN_START) {
					// A full new turn (save buffer, map turn start, status recovery, managers told
					// true) starts only when both sides report their turn is over. Otherwise both
					// managers continue with false.
					if (playerManager.isEndOfTurn() && enemyManager.IsEndOfTurn()) {
						loadsaveManager.SaveBuffer();
						mapManager.turnStart();
						playerManager.turnExecuteStatusRecovery();
						playerManager.turnStart(true);
						enemyManager.TurnStart(true);
					}
					else {
						playerManager.turnStart(false);
						enemyManager.TurnStart(false);
					}
					// Runs before the phase becomes PLAYER_ACTION_DECISION so the start command
					// and position check precede any input.
					SendPhaseStart();
					phase = PHASE.PLAYER_ACTION_DECISION;
				}

				//プレイヤー行動入力(ここで停止)
				if (phase == PHASE.PLAYER_ACTION_DECISION) {
					// One-time auto-facing after StartStage.
					if (IsBootFirst) {
						Instance.SearchPlayerAutoDirection(true);
						IsBootFirst = false;
					}
					if (mainloopState != MAINLOOP.PAUSE) {
						playerManager.turnDecision();
					}
					// If turnDecision left the phase unchanged, no input was taken. The loop
					// stops, and the next frame re-enters directly at this block.
					if (phase == PHASE.PLAYER_ACTION_DECISION) {
						break;
					}
				}

				//プレイヤー行動確認
				if (phase == PHASE.PLAYER_ACTION) {
					// If turnAction returns the phase to decision or sets EVENT_WAIT, the loop
					// stops here. Any other phase falls into the blocks below, starting with
					// PLAYER_ATTACK.
					playerManager.turnAction();
					if (phase == PHASE.PLAYER_ACTION_DECISION) {
						break;
					}
					else if (phase == PHASE.EVENT_WAIT) {
						Debug.Log("PHASE.EVENT_WAIT ?");
						break; //イベント待ち
					}
				}

				//プレイヤー攻撃
				if (phase == PHASE.PLAYER_ATTACK) {
					// From here to TRAP, each step sets its successor unconditionally: attack,
					// enemy re-decision, counter-attack, move, trap.
					playerManager.turnExecuteAttack();
					phase = PHASE.ATTACK_ENEMY_ACTION_DECISION;
				}

				//エネミー行動再決定(攻撃対象がいない場合)
				if (phase == PHASE.ATTACK_ENEMY_ACTION_DECISION) {
					enemyManager.TurnPlayerAttackDecision();
					phase = PHASE.ATTACK_ENEMY_ATTACK;
				}

				//エネミーカウンター攻撃
				if (phase == PHASE.ATTACK_ENEMY_ATTACK) {
					enemyManager.TurnCounterAttack();
					phase = PHASE.PLAYER_MOVE;
				}

				//プレイヤー移動
				if (phase == PHASE.PLAYER_MOVE) {
					playerManager.turnExecuteMove();
					phase = PHASE.TRAP;
				}

				//罠
				if (phase == PHASE.TRAP) {
					playerManager.turnExecuteTrap();
					phase = PHASE.ENEMY_ACTION_DECISION;
				}

				////エネミー行動決定
				if (phase == PHASE.ENEMY_ACTION_DECISION) {
					// This phase only passes control on to EVENT. Enemy decisions are made later,
					// in ENEMY_MOVE.
					phase = PHASE.EVENT;
				}

				//イベント
				if (phase == PHASE.EVENT) {
					// Always ends the frame after running events. The next frame resumes at
					// whatever phase turnExecuteEvent left, and if it is still EVENT, the events
					// run again.
					playerManager.turnExecuteEvent();
					break; //イベント待ち
				}

				//(イベント復帰)イベント待ち
				if (phase == PHASE.EVENT_WAIT) {
					// The loop stays stopped until turnExecuteEventWait changes the phase.
					playerManager.turnExecuteEventWait();
					if (phase == PHASE.EVENT_WAIT) {
						break; //イベント待ち
					}
				}

				////エネミー行動決定
				if (phase == PHASE.ENEMY_MOVE) {
					// The calls do not match the phase names: ENEMY_MOVE runs the decision,
					// ENEMY_MOVE_EXECUTE runs the attacks, and ENEMY_ATTACK runs the moves. Keep
					// this order when editing.
					enemyManager.TurnDecision();
					phase = PHASE.ENEMY_MOVE_EXECUTE;
				}

				//エネミー攻撃
				if (phase == PHASE.ENEMY_MOVE_EXECUTE) {
					enemyManager.TurnExecuteAttack();
					phase = PHASE.ENEMY_ATTACK;
				}

				//エネミー移動
				if (phase == PHASE.ENEMY_ATTACK) {
					enemyManager.TurnExecuteMove();
					phase = PHASE.TURN_END;
				}

				//ターン終了
				if (phase == PHASE.TURN_END) {
					// Auto-facing is skipped while InputManager is emulating input, the state that
					// PlayerAutoMoveCancel clears.
					if (!InputManager.Instance.IsEmurateing()) {
						SearchPlayerAutoDirection(true);
					}
					playerManager.turnEnd();
					enemyManager.TurnEnd();
					// Loops straight back to TURN_START, so the next turn begins in this same
					// frame and stops again at input.
					phase = PHASE.TURN_START;
				}
				//プレイヤー全滅
				if (phase == PHASE.PLAYER_ALLDEAD) {
					// GAMEOVER is caught by the end-phase check at the top of the next
					// UpdateFrame, which sets mainloopState to NONE.
					phase = PHASE.GAMEOVER;
					break;
				}
			}
		}


		/// <summary>
		/// リセット(ゲームクリア後)
		/// </summary>
		void Reset()
		{
			// Clears only engine-level state. Phase NONE halts UpdateFrame, and the start/clear
			// bits, the continue BGM, the stage data and the command queue are emptied. The
			// managers are left untouched; ResetGame resets them too.
			phase = PHASE.NONE;
			systemData.isStartBit = 0;
			systemData.isClearBit = 0;
			systemData.bgmAfterContinue = string.Empty;
			stageData.Reset();
			CommandQueueManager.Instance.ClearCommandQueue();
			IsPlayLuaEventFlag = false;
		}

		/// <summary>
		///ゲームリセット(ルート前状態からの開始)
		/// </summary>
		public void ResetGame()
		{
			Reset();
			mapManager.Reset();
			enemyManager.Reset();
			playerManager.Reset();
			// The RESET command is queued only after every manager has been reset.
			Helper.Add(ACTION.RESET);
		}

		/// <summary>
		/// ダンジョンリセット(ダンジョンルート前からの開始)
		/// </summary>
		public void ResetDungeon()
		{
			// A seed of 0 counts as unset and is replaced by Environment.TickCount. A seed that is
			// already set survives later calls.
			if (systemData.gameSeed == 0) {
				systemData.gameSeed = Environment.TickCount;
			}

			if (systemData.stageDropFangs == string.Empty) {
				// Stores a JSON snapshot of the drop list only when none is held yet, so later
				// changes to GameManagerParam do not alter the stored string.
				systemData.stageDropFangs = Newtonsoft.Json.JsonConvert.SerializeObject(Singleton<GameManagerParam>.Instance.StageDropFangs);
			}
		}

		/// <summary>
		/// ゲームコンティニュー(セーブデータからリスタート)
		/// </summary>
		public void ContinueGame()
		{
			// Pending decisions and the continue buffer are cleared before the BGM is queued.
			// Setting TURN_START makes the next UpdateFrame begin a fresh turn.
			playerManager.ResetDecision();
			enemyManager.ResetDecision();
			Helper.ClearContinueBuffer();
			// A BGM saved for after continuing takes priority over the stage's default BGM.
			if (systemData.bgmAfterContinue != string.Empty) {
				Helper.AddBGMContinue(systemData.bgmAfterContinue);
			}
			else {
				Helper.AddBGMContinue(mapManager.StageData.bgmName);
			}

			phase = PHASE.TURN_START;
		}

		/// <summary>
		/// ゲーム終了
		/// </summary>
		public void ExitGame()
		{
			phase = PHASE.EXITGAME;
		}

		/// <summary>
		/// フェーズ開始処理
		/// </summary>
		private void SendPhaseStart()
		{
			// S11 is always queued. If the player cannot move from its current tile, a
			// tab-separated log is sent with the dungeon, stage, random seed, position and floor
			// bits, and S99 is queued as well.
			Helper.Add(ACTION.SYSTEM, "S11");
			if (!playerManager.IsCheckMoveReady()) {
				StringBuilder errSB = new StringBuilder();
				errSB.Append("playerPositionError\t")
					.Append("SendPhaseStart").Append("\t")
					.Append(stageData.dungeonId).Append("\t")
					.Append(stageData.stageId).Append("\t")
					.Append(RogueDataManager.Random.Seed).Append("\t")
					.Append(playerManager.playerClass.position.ToString()).Append("\t")
					.Append(mapManager.mapArray[playerManager.playerClass.position.x, playerManager.playerClass.position.y].floorBit);

				MonoAutoSingleton<WebApiManager>.Instance.SendLog(errSB.ToString(), null);
				Helper.Add(ACTION.SYSTEM, "S99");
			}
		}

		/// <summary>
		/// ダンジョンの先頭のステージIDを取得
		/// </summary>
		/// <param name="dungeonId">ダンジョンID</param>
		/// <returns>先頭のステージID</returns>
		public int GetFirstStageId(int dungeonId)
		{
			return mapManager.GetFirstStageId(dungeonId);
		}

		/// <summary>
		/// 次のダンジョンIDを取得
		/// </summary>
		/// <param name="dungeonId">ダンジョンID</param>
		/// <returns>新しいダンジョンID</returns>
		public int GetNextDungeonId(int dungeonId)
		{
			return mapManager.GetNextDungeonId(dungeonId);
		}

		/// <summary>
		/// ダンジョンのステージ数を取得
		/// </summary>
		/// <param name="dungeonId">ダンジョンID</param>
		/// <returns>ステージ数</returns>
		public int GetStageCount(int dungeonId)
		{
			return mapManager.GetStageCount(dungeonId);
		}

		/// <summary>
		/// ステージの読み込み
		/// </summary>
		/// <param name="stageId">ステージID</param>
		/// <returns>読み込んだら true、しなかったら false</returns>
		public bool StageLoad(int stageId)
		{
			// Both ids are cleared first, so any false return leaves them at 0. A stageId of 0
			// returns false without loading anything.
			Stage.dungeonId = 0;
			Stage.stageId = 0;
			if (stageId == 0) {
				return false;
			}

			if (!mapManager.LoadExcelStage(stageId)) {
				string msg = "not found StageData\tStageLoad\t" + stageId;
				MonoAutoSingleton<WebApiManager>.Instance.SendLog(msg, null);
				if (Debug.isDebugBuild) {
					Debug.LogWarning(msg);
					DeployGateSDK.LogDebug(msg);
				}
				return false;
			}
			Stage.dungeonId = mapManager.StageData.dungeonId;
			// The stage id comes from LoadedStageId rather than the argument, and the seed and
			// random counter restart at 0.
			Stage.stageId = mapManager.LoadedStageId;
			Stage.seed = 0;
			Stage.randomCounter = 0;

			return true;
		}

		/// <summary>
		/// ステージのシード値を出力
		/// </summary>
		/// <param name="stageId">ステージID</param>
		/// <param name="seed">シード値入力。0以外が入力されているならそのまま返す。</param>
		/// <returns>指定ステージの初期ランダムシード値</returns>
		public int GetStageSeed(int stageId, int seed = 0)
		{
			// A non-zero seed is returned as given. Otherwise, if the stage fails to load, this
			// returns 0 after logging.
			if (seed != 0) {
				return seed;
			}

			if (!mapManager.LoadExcelStage(stageId)) {
				string msg = "not found StageData\tGetStageSeed\t" + stageId;
				MonoAutoSingleton<WebApiManager>.Instance.SendLog(msg, null);
				if (Debug.isDebugBuild) {
					Debug.LogWarning(msg);
					DeployGateSDK.LogDebug(msg);
				}
				return 0;
			}

			if (mapManager.StageData.seeds != string.Empty) {
				// Picks one of the comma-separated seeds at random. For example, "12,34,56" gives
				// Range(0, 3), so index 0, 1 or 2. int.Parse throws on an entry that is not a
				// number.
				string[] seeds = mapManager.StageData.seeds.Split(new char[] { ',' });
				return int.Parse(seeds[UnityEngine.Random.Range(0, seeds.Length)]);
			}
			else {
				return RogueLib.Random.Utility.NewSeed;
			}
		}

		/// <summary>
		/// ステージのタイトルを取得
		/// </summary>
		/// <returns></returns>
		public string GetStageTitle()
		{
			return mapManager.StageData.stageTitle;
		}

		/// <summary>
		/// ステージの表示フロア番号を取得
		/// </summary>
		/// <returns></returns>
		public int GetFloorNo()
		{
			return mapManager.StageData.floorNo;
		}

		/// <summary>
		/// ゴール設定した際に次のステージをステージデータにアップデート
		/// </summary>
		/// <returns></returns>
		public void UpdateNextStage()
		{
			// Only the stage id moves forward; the dungeon, seed and counter keep their values.
			Stage.stageId = mapManager.NextStageId;
		}

		/// <summary>
		/// ステージ生成
		/// </summary>
		/// <param name="stage">ステージ情報</param>
		/// <returns>成功したら true、失敗したら false</returns>
		public bool CreateStage(STAGE stage)
		{
			// Order matters: reset, dev overrides, copy into stageData, load data, seed the random
			// generator, build the map, reset floor steps, set the boss flag, check the player.
			// The first failure returns false, and stageData keeps the values already copied.
			Reset();

			// Only under the Dev condition, configured keys replace the passed dungeon, stage and
			// seed before they are copied into stageData.
			Configure.Condition("Dev", () => {
				if (Configure.Get("Game.Dungeon.dungeonId", null) != null) {
					stage.dungeonId = Configure.GetInt("Game.Dungeon.dungeonId", 0);
				}
				if (Configure.Get("Game.Dungeon.stageId", null) != null) {
					stage.stageId = Configure.GetInt("Game.Dungeon.stageId", 0);
				}
				if (Configure.Get("Game.Dungeon.seed", null) != null) {
					stage.seed = Configure.GetInt("Game.Dungeon.seed", 0);
				}
			});


			stageData.dungeonId = stage.dungeonId;
			stageData.stageId = stage.stageId;
			stageData.seed = stage.seed;
			stageData.randomCounter = stage.randCounter;

			Configure.Condition("Dev", () => {
				Debug.Log("DungeonId:" + stageData.dungeonId + " StageId:" + stageData.stageId + " Seed:" + stageData.seed);
				DeployGateSDK.LogDebug("DungeonId:" + stageData.dungeonId + " StageId:" + stageData.stageId + " Seed:" + stageData.seed);
			});

			if (!mapManager.LoadExcelStage(stageData.stageId)) {
				string msg = "not found StageData\tCreateStage\t" + stageData.stageId;
				MonoAutoSingleton<WebApiManager>.Instance.SendLog(msg, null);
				if (Debug.isDebugBuild) {
					Debug.LogWarning(msg);
					DeployGateSDK.LogDebug(msg);
				}
				return false;
			}

			// The random generator is initialised from the stage seed and counter before
			// mapManager.CreateStage draws from it.
			RogueDataManager.Instance.InitializeRandom(stageData.seed, stageData.randomCounter);
			if (!mapManager.CreateStage()) {
				return false;
			}

			SystemData.ResetFloorStepCount();

			// Forces a full garbage collection once the stage has been built.
			GC.Collect();

			// When no boss spawns, the map event value NotSpawnBoss=1 is set.
			if (!enemyManager.IsSpawnBoss()) {
				mapManager.EventCommandSetValue("NotSpawnBoss=1");
			}

			// Fails if the player cannot move from its placed tile. Only on success is the
			// player's map state updated.
			if (!playerManager.IsCheckMoveReady()) {
				return false;
			}
			mapManager.UpdatePlayer();

			return true;
		}

		/// <summary>
		/// ステージ開始
		/// </summary>
		public void StartStage()
		{
			// Meant to follow a successful CreateStage. The TURN_START phase and IsBootFirst make
			// the first UpdateFrame start a turn and auto-face the player.
			playerManager.turnFirst();
			enemyManager.TurnFirst();
			// A saved after-continue BGM overrides the stage's BGM, as in ContinueGame, but here
			// it is faded in.
			if (systemData.bgmAfterContinue != string.Empty) {
				Helper.AddBGMFade(systemData.bgmAfterContinue);
			}
			else {
				Helper.AddBGMFade(mapManager.StageData.bgmName);
			}

			Helper.Add(ACTION.NONE, string.Empty, "{\"0\":\"\"}");

			// Reset puts this bit back to 0.
			systemData.isStartBit = 1;
			IsBootFirst = true;
			phase = PHASE.TURN_START;
		}

		/// <summary>
		/// ダンジョン状態のロード
		/// 対象はダンジョンに関しての物だけ
		/// 主にテレポート用
		/// </summary>
		/// <param name="gameSeed">ランダムシード</param>
		/// <param name="stageDropFangs">出現アイテムリスト</param>
		/// <param name="bgmAfterContinue">セーブ後BGM</param>
		/// <param name="playGuid">プレイガイド</param>
		/// <param name="playTime">プレイ時間</param>
		/// <param name="stageStepCount"></param>
		/// <param name="floorStepCount">ステージ歩数</param>
		/// <param name="isClear"></param>
		/// <param name="dungeonId">ダンジョンID</param>
		/// <param name="stageId">ステージID</param>
		/// <param name="stageSeed">ステージシードID</param>
		/// <param name="randCounter">ステージのランダムカウンタ値</param>
		/// <param name="isTeleportReadyFlag">テレポート準備</param>
		public void StateLoadReset(int gameSeed,
								string stageDropFangs,
								string bgmAfterContinue,
								string playGuid,
								float playTime,
								int stageStepCount,
								int floorStepCount,
								bool isClear,
								int dungeonId,
								int stageId,
								int stageSeed,
								int randCounter,
								bool isTeleportReadyFlag)
		{

			// Restores saved system values and the stage position without building a map. A null
			// or empty playGuid keeps the current one. ResetDungeon then fills in the seed and
			// drop list only if the restored values are unset. The random generator is re-seeded
			// from the saved seed and counter.
			Reset();

			systemData.gameSeed = gameSeed;
			systemData.stageDropFangs = stageDropFangs;
			systemData.bgmAfterContinue = bgmAfterContinue;
			if (playGuid != null && playGuid != string.Empty) {
				systemData.playGuid = playGuid;
			}
			systemData.playTime = playTime;
			systemData.stageStepCount = stageStepCount;
			systemData.floorStepCount = floorStepCount;
			systemData.isClear = isClear;

			ResetDungeon();

			Stage.dungeonId = dungeonId;
			Stage.stageId = stageId;
			Stage.seed = stageSeed;
			Stage.randomCounter = randCounter;
			Stage.isTeleportReadyFlag = isTeleportReadyFlag;

			RogueDataManager.Instance.InitializeRandom(Stage.seed, Stage.randomCounter);
		}

		/// <summary>
		/// ポーズ反転
		/// </summary>
		public void PauseFlip()
		{
			// Toggles only between RUN and PAUSE; any other state is left unchanged.
			if (mainloopState == MAINLOOP.RUN) {
				mainloopState = MAINLOOP.PAUSE;
			}
			else if (mainloopState == MAINLOOP.PAUSE) {
				mainloopState = MAINLOOP.RUN;
			}
		}

		/// <summary>
		/// ポーズ
		/// </summary>
		public void Pause()
		{
			mainloopState = MAINLOOP.PAUSE;
		}

		/// <summary>
		/// 実行状態に戻る
		/// </summary>
		public void Run()
		{
			mainloopState = MAINLOOP.RUN;
		}

		/// <summary>
		/// イベント待ちを解除する
		/// </summary>
		public void RemoveEventWait()
		{
			playerManager.removeEventWait();
		}

		/// <summary>
		/// ターンを止める待ち時間をキャンセルして処理を進める
		/// </summary>
		public void ResetInputWait()
		{
			playerManager.SetResetInputWait();
		}
		/// <summary>
		/// アイテム振り
		/// </summary>
		/// <param name="itemNo">インベントリのアイテム番号</param>
		public void ItemSwing(int itemNo)
		{
			playerManager.setItemSwing(itemNo);
		}

		/// <summary>
		/// アイテム射出
		/// </summary>
		/// <param name="itemNo">インベントリのアイテム番号</param>
		public void ItemShot(int itemNo)
		{
			playerManager.setItemShot(itemNo);
		}

		/// <summary>
		/// アイテム拾得
		/// </summary>
		public void ItemPickUp()
		{
			playerManager.setItemPickUp();
		}


		/// <summary>
		/// アイテム使用
		/// </summary>
		/// <param name="itemNo">インベントリのアイテム番号</param>
		public void ItemUse(int itemNo)
		{
			playerManager.setItemUse(itemNo);
		}

		/// <summary>
		/// アイテム置く
		/// </summary>
		/// <param name="itemNo">インベントリのアイテム番号</param>
		public void ItemDrop(int itemNo)
		{
			playerManager.setItemDrop(itemNo);
		}

		/// <summary>
		/// アイテム投げる
		/// </summary>
		/// <param name="itemNo">インベントリのアイテム番号</param>
		public void ItemThrow(int itemNo)
		{
			playerManager.setItemThrow(itemNo);
		}

		/// <summary>
		/// 足元の床上アイテムを使用する
		/// </summary>
		public void FloorItemUse()
		{
			playerManager.setFloorItemUse();
		}

		/// <summary>
		/// 足元の床上アイテムを投げる
		/// </summary>
		public void FloorItemThrow()
		{
			playerManager.setFloorItemThrow();
		}

		/// <summary>
		/// 足元の床上アイテムを拾って別の使用アイテムとを入替え
		/// </summary>
		public void FloorItemPickupAndPutDownBagItem(int itemNo)
		{
			playerManager.setFloorItemPickupAndPutDownBagItem(itemNo);
		}


		/// <summary>
		/// イベントからアイテム登録
		/// </summary>
		/// <param name="itemCode">アイテムコード</param>
		public void ItemAdd(string itemCode)
		{
			playerManager.setItemAdd(itemCode);
		}

		/// <summary>
		/// 向きの自動調整
		/// </summary>
		/// <param name="autoFlag">自動化フラグ</param>
		/// <returns>調整された向き</returns>
		public DIRECTION SearchPlayerAutoDirection(bool autoFlag)
		{
			return playerManager.searchDirection(autoFlag);
		}

		/// <summary>
		/// プレイヤーの向き変更
		/// </summary>
		/// <param name="direction">変更する向き</param>
		/// <param name="turnFlag">真でターン消費する</param>
		public void PlayerDirection(DIRECTION direction, bool turnFlag = false)
		{
			playerManager.setPlayerDirection(direction, turnFlag);
		}

		/// <summary>
		/// 座標に最短距離で歩いて移動
		/// </summary>
		/// <param name="x">x座標</param>
		/// <param name="y">y座標</param>
		public void PlayerAutoNearMove(int x, int y)
		{
			// Clearing emulated input first makes the new path replace any auto-move in progress.
			// A move onto a goal tile saves before it starts.
			PlayerAutoMoveCancel();
			if (MapManager.Instance.IsGoalCommand(new POINT(x, y))) {
				StateSave();
			}

			List<POINT> result = playerManager.setAutoNearMove(x, y);
			if (result == null || result.Count == 0) {
				return;
			}
			// A non-empty path is queued as S07 with flattened coordinates. For example,
			// (3,4),(4,4) gives {"count":2,"data":"3,4,4,4"}.
			DATA data = new DATA(ACTION.SYSTEM, "S07");
			StringBuilder sb = new StringBuilder();
			sb.Append("{\"count\":").Append(result.Count).Append(",\"data\":\"");
			// Always true here, because an empty path has already returned.
			if (result.Count > 0) {
				sb.Append(result[0].x).Append(",").Append(result[0].y);
			}
			for (int i = 1; i < result.Count; i++) {
				sb.Append(",").Append(result[i].x).Append(",").Append(result[i].y);
			}
			sb.Append("\"}");
			data.dataYml = sb.ToString();
			Helper.Add(data);

		}

		/// <summary>
		/// 座標に最短距離で走って移動
		/// </summary>
		/// <param name="x">x座標</param>
		/// <param name="y">y座標</param>
		public void PlayerAutoFarMove(int x, int y, bool is_goal_save = true)
		{
			PlayerAutoMoveCancel();
			// Passing is_goal_save false skips the save for a goal tile.
			if (is_goal_save && MapManager.Instance.IsGoalCommand(new POINT(x, y))) {
				StateSave();
			}

			List<POINT> result = playerManager.setAutoFarMove(x, y);
			if (result == null || result.Count == 0) {
				return;
			}
			DATA data = new DATA(ACTION.SYSTEM, "S07");
			StringBuilder sb = new StringBuilder();
			sb.Append("{\"count\":").Append(result.Count).Append(",\"data\":\"");
			if (result.Count > 0) {
				sb.Append(result[0].x).Append(",").Append(result[0].y);
			}
			for (int i = 1; i < result.Count; i++) {
				sb.Append(",").Append(result[i].x).Append(",").Append(result[i].y);
			}
			sb.Append("\"}");
			data.dataYml = sb.ToString();
			Helper.Add(data);

		}

		/// <summary>
		/// 現在座標に対する座標に根回り移動
		/// </summary>
		/// <param name="diffX">x座標</param>
		/// <param name="diffY">y座標</param>
		public void PlayerAutoMoveRelative(int diffX, int diffY)
		{
			// A zero offset does nothing. Under a restriction, the target is the player's position
			// plus the offset. For example, from (5,5) with an offset of (1,0) the target is
			// (6,5), and the move happens only if that equals MoveRestriction.
			if (diffX == 0 && diffY == 0) {
				return;
			}

			if (!MoveRestriction.IsZero) {
				POINT t = new POINT(diffX + playerManager.playerClass.position.x, diffY + playerManager.playerClass.position.y);
				if (!MoveRestriction.Equals(t)) {
					return;
				}
			}

			PlayerAutoMoveCancel();

			int x = diffX + playerManager.playerClass.position.x;
			int y = diffY + playerManager.playerClass.position.y;

			if (MapManager.Instance.IsGoalCommand(new POINT(x, y))) {
				StateSave();
			}

			List<POINT> result = playerManager.setAutoNearMove(x, y);
			if (result == null || result.Count == 0) {
				return;
			}
			DATA data = new DATA(ACTION.SYSTEM, "S07");
			StringBuilder sb = new StringBuilder();
			sb.Append("{\"count\":").Append(result.Count);
			// The "auto":1 marker and the fromPosition below set this command apart from the Near
			// and Far moves.
			sb.Append(",\"auto\":1");
			sb.Append(",\"data\":\"");
			if (result.Count > 0) {
				sb.Append(result[0].x).Append(",").Append(result[0].y);
			}
			for (int i = 1; i < result.Count; i++) {
				sb.Append(",").Append(result[i].x).Append(",").Append(result[i].y);
			}
			sb.Append("\"}");
			data.dataYml = sb.ToString();
			// The player's position is copied at the moment of queueing.
			data.fromPosition = new POINT(PlayerManager.Instance.playerClass.position);
			Helper.Add(data);

		}

		/// <summary>
		/// 一番近い階段まで移動する
		/// </summary>
		public void PlayerAutoMove(List<POINT> path)
		{
			PlayerAutoMoveCancel();

			// The path is passed through setAutoMove and marked with "auto":9. No goal save is
			// done here.
			List<POINT> result = playerManager.setAutoMove(path);
			if (result == null || result.Count == 0) {
				return;
			}
			DATA data = new DATA(ACTION.SYSTEM, "S07");
			StringBuilder sb = new StringBuilder();
			sb.Append("{\"count\":").Append(result.Count);
			sb.Append(",\"auto\":9");
			sb.Append(",\"data\":\"");
			if (result.Count > 0) {
				sb.Append(result[0].x).Append(",").Append(result[0].y);
			}
			for (int i = 1; i < result.Count; i++) {
				sb.Append(",").Append(result[i].x).Append(",").Append(result[i].y);
			}

			sb.Append("\"}");
			data.dataYml = sb.ToString();
			Helper.Add(data);
		}

		/// <summary>
		/// 指定方向に攻撃動作
		/// </summary>
		/// <param name="direction">方向</param>
		public void PlayerAutoAttack(DIRECTION direction)
		{
			if (!MoveRestriction.IsZero) {
				// The target is one tile from the player in the given direction, stepped through
				// the 8-direction vector. It must equal MoveRestriction.
				POINT t = new POINT(playerManager.playerClass.position);
				t.AddDirectionVec8(DirectionHelper.ConvDirectionToIndex(direction));
				if (!MoveRestriction.Equals(t)) {
					return;
				}
			}
			playerManager.setAutoAttack(direction);
		}

		/// <summary>
		/// プレイヤー自動移動キャンセル
		/// </summary>
		public void PlayerAutoMoveCancel()
		{
			InputManager.Instance.ClearEmurate();
		}

		/// <summary>
		/// 移動準備が出来ているかチェック
		/// </summary>
		/// <param name="diffX">x座標</param>
		/// <param name="diffY">y座標</param>
		/// <returns></returns>
		public bool PlayerReadyAutoMove(int diffX, int diffY)
		{
			// The offsets are relative to the player's current position.
			return playerManager.checkReadyAutoMove(playerManager.playerClass.position, diffX, diffY);
		}

		/// <summary>
		/// プレイヤーの向きを直接設定
		/// </summary>
		/// <param name="direction">向き</param>
		public void SetPlayerDirection(DIRECTION direction)
		{
			// Sets the direction directly, so, unlike PlayerDirection, nothing is passed to
			// setPlayerDirection.
			playerManager.playerClass.direction = direction;
		}

		/// <summary>
		/// ステータスの確認
		/// </summary>
		/// <returns></returns>
		public bool StateCheck()
		{
			return loadsaveManager.Check();
		}

		/// <summary>
		/// ステータスのロード
		/// </summary>
		/// <returns></returns>
		public bool StateLoad()
		{
			return loadsaveManager.Load();
		}

		/// <summary>
		/// ステータスのセーブ
		/// </summary>
		public void StateSave()
		{
			loadsaveManager.Save();
		}

		/// <summary>
		/// ステータスのセーブ(待ち時間つき)
		/// </summary>
		public void StateSaveWaitTimes()
		{
			loadsaveManager.StateSaveWaitTimes();
		}

		/// <summary>
		/// ステータスのデリート
		/// </summary>
		public void StateDelete()
		{
			loadsaveManager.Delete();
		}


		/// <summary>
		/// ステータスのセーブ許可
		/// </summary>
		public void StateSaveEnable()
		{
			loadsaveManager.isEnableSaveFlag = true;
		}

		/// <summary>
		/// ステータスのセーブ禁止
		/// </summary>
		public void StateSaveDisable()
		{
			loadsaveManager.isEnableSaveFlag = false;
		}

		/// <summary>
		/// Pairs a bag slot index with the key used to order it.
		/// </summary>
		private struct SORTDATA
		{
			public int itemIndexNo;
			public long sortId;	//待っているのは short だが lua にいける気がしないので long にしておく
		}

		/// <summary>
		/// インベントリの整理
		/// </summary>
		public void SortInventory()
		{
			// Collects slots with both a non-zero itemNo and excelId, keyed by the item's master
			// sortId. After an ascending sort, each slot's rank is written to sortValue. For
			// example, slots 2, 5 and 7 with sortIds 30, 10 and 20 get 2, 0 and 1. Empty slots
			// keep their old sortValue, and List.Sort does not keep equal keys in their original
			// order.
			List<SORTDATA> sortDatas = new List<SORTDATA>(PLAYER.CONST.MAX_BAGSIZE);
			for (int i = 0; i < PLAYER.CONST.MAX_BAGSIZE; i++) {
				if (playerManager.playerClass.bag[i].itemNo != 0 && (playerManager.playerClass.bag[i].excelId != 0)) {
					ExcelItems.Item item = ExcelDataManager.Instance.GetItemData(playerManager.playerClass.bag[i].excelId);
					SORTDATA data = new SORTDATA();
					data.itemIndexNo = i;
					data.sortId = item.sortId;
					sortDatas.Add(data);
				}
			}
			sortDatas.Sort((SORTDATA a, SORTDATA b) => (int)(a.sortId - b.sortId));

			for (int i = 0; i < sortDatas.Count; i++) {
				playerManager.playerClass.bag[sortDatas[i].itemIndexNo].sortValue = i;
			}
		}

		/// <summary>
		/// インベントリの情報を取得
		/// </summary>
		/// <param name="pageNo">取得するページ</param>
		/// <param name="numberOfLines">１ページに表示する行数</param>
		/// <param name="allFlag"> true:現在のページ false:空行無しの全表示</param>
		/// <returns>インベントリのリスト</returns>
		public List<INVENTORY> GetInventory(int pageNo, int numberOfLines, bool allFlag)
		{
			ExcelDataManager dataMgr = ExcelDataManager.Instance;
			List<SORTDATA> sortDatas = new List<SORTDATA>(PLAYER.CONST.MAX_BAGSIZE);
			for (int i = 0; i < PLAYER.CONST.MAX_BAGSIZE; i++) {
				// Entries are collected for every occupied slot. The list is sorted by the
				// sortValue assigned in SortInventory.
				if (playerManager.playerClass.bag[i].excelId != 0) {
					{
						SORTDATA data = new SORTDATA();
						data.itemIndexNo = i;
						data.sortId = playerManager.playerClass.bag[i].sortValue;
						sortDatas.Add(data);
					}
				}
			}
			sortDatas.Sort((SORTDATA a, SORTDATA b) => (int)(a.sortId - b.sortId));

			// A pageNo of -1 returns every collected entry in order and ignores numberOfLines.
			if (pageNo == -1) {
				List<INVENTORY> result = new List<INVENTORY>(sortDatas.Count);
				for (int i = 0; i < sortDatas.Count; i++) {
					INVENTORY p = new INVENTORY();
					p.itemName = playerManager.getInventoryName(playerManager.playerClass.bag[sortDatas[i].itemIndexNo].itemNo);
					p.itemNo = playerManager.playerClass.bag[sortDatas[i].itemIndexNo].itemNo;
					p.itemId = playerManager.playerClass.bag[sortDatas[i].itemIndexNo].excelId;
					p.attackAdjust = playerManager.playerClass.bag[sortDatas[i].itemIndexNo].attackAdjust;
					p.defenseAdjust = playerManager.playerClass.bag[sortDatas[i].itemIndexNo].defenseAdjust;
					p.stackCount = playerManager.playerClass.bag[sortDatas[i].itemIndexNo].stackCount;
					ExcelItems.Item item = dataMgr.GetItemData(playerManager.playerClass.bag[sortDatas[i].itemIndexNo].excelId);
					// For WAND items, stackCount carries durability instead of the stack size.
					if (item.type == "WAND") {
						p.stackCount = playerManager.playerClass.bag[sortDatas[i].itemIndexNo].durability;
					}
					p.isUseFlag = item.isUse;
					p.isDropFlag = item.isDrop;
					p.isShotFlag = item.isShot;
					p.isSwingFlag = item.isSwing;
					result.Add(p);
				}
				return result;
			}

			List<INVENTORY> result2 = new List<INVENTORY>(numberOfLines);
			// For example, 12 entries with 5 lines per page and page 2 give start 10 and end 15,
			// clamped to 12, so 2 entries. A page past the end returns an empty list.
			int start = pageNo * numberOfLines;
			int end = start + numberOfLines;
			if (end > sortDatas.Count) {
				end = sortDatas.Count;
			}
			for (int i = start; i < end; i++) {
				INVENTORY p = new INVENTORY();
				p.itemName = playerManager.getInventoryName(playerManager.playerClass.bag[sortDatas[i].itemIndexNo].itemNo);
				p.itemNo = playerManager.playerClass.bag[sortDatas[i].itemIndexNo].itemNo;
				p.itemId = playerManager.playerClass.bag[sortDatas[i].itemIndexNo].excelId;
				p.attackAdjust = playerManager.playerClass.bag[sortDatas[i].itemIndexNo].attackAdjust;
				p.defenseAdjust = playerManager.playerClass.bag[sortDatas[i].itemIndexNo].defenseAdjust;
				p.stackCount = playerManager.playerClass.bag[sortDatas[i].itemIndexNo].stackCount;
				ExcelItems.Item item = dataMgr.GetItemData(playerManager.playerClass.bag[sortDatas[i].itemIndexNo].excelId);
				if (item.type == "WAND") {
					p.stackCount = playerManager.playerClass.bag[sortDatas[i].itemIndexNo].durability;
				}
				p.isUseFlag = item.isUse;
				p.isDropFlag = item.isDrop;
				p.isShotFlag = item.isShot;
				p.isSwingFlag = item.isSwing;
				result2.Add(p);
			}
			return result2;
		}

		/// <summary>
		/// ステージ情報を取得
		/// </summary>
		/// <returns>ステージ情報</returns>
		public STAGE GetStageData()
		{
			// Returns a new STAGE built from the current stage values.
			return new STAGE {
				dungeonId = Stage.dungeonId,
				stageId = Stage.stageId,
				seed = Stage.seed,
				randCounter = Stage.randomCounter
			};
		}

		/// <summary>
		/// ダンジョンのクリア処理
		/// </summary>
		public void GoalForDungeonClear()
		{
			playerManager.playerClass.GoalForDungeonClear();
		}

		/// <summary>
		/// ステージのクリア処理
		/// </summary>
		public void GoalForStageClear()
		{
			playerManager.playerClass.GoalForStageClear();
		}

		/// <summary>
		/// ステージのマスク表示タイプを取得
		/// </summary>
		/// <returns>0:表示 1:暗がり 2:暗所視出来ても見えない</returns>
		public int GetMapMaskType()
		{
			return mapManager.StageData.maskType;
		}

		/// <summary>
		/// 位置情報から部屋番号を取得する
		/// </summary>
		/// <param name="x">x座標</param>
		/// <param name="y">y座標</param>
		/// <returns></returns>
		public int GetRoomNo(int x, int y)
		{
			// Door tiles report room 0 whatever their roomNo.
			int no = mapManager.mapArray[x, y].roomNo;
			if (mapManager.mapArray[x, y].isDoorBit != 0) {
				no = 0;
			}
			return no;
		}

		/// <summary>
		/// 足元にアイテムを落とす
		/// </summary>
		/// <param name="itemCode">アイテムコード</param>
		public MAP.ITEM.DATA DropItem(string itemCode, POINT pos, bool is_command = true)
		{
			// Builds a floor item for the code with durability and stack count 1 and the judge,
			// show and floor bits set, then places it at pos. If is_command is true, an A03
			// notification from pos to pos with no direction is queued.
			MAP.ITEM.DATA item = new MAP.ITEM.DATA();
			item.Reset();
			ExcelItems.Item data = ExcelDataManager.Instance.GetItemFromItemCode(itemCode);
			item.excelId = data.id;
			item.durability = 1;
			item.stackCount = 1;
			item.isJudgeBit = 1;
			item.isShowBit = 1;
			item.isFloorBit = 1;
			mapManager.dropItem(pos.x, pos.y, item);
			if (is_command) {
				DATA dropData = new DATA(ACTION.NOTIFICATION, "A03");
				dropData.itemNo = item.itemNo;
				dropData.FromToDirection(pos, pos, DIRECTION.NONE);
				Helper.Add(dropData);
			}

			return item;
		}

		/// <summary>
		/// ステップ数を増やす
		/// </summary>
		public void AddStepCount()
		{
			SystemData.StepCountUp();
		}

		/// <summary>
		/// プレイヤーの行動が完了したことを表すフラグ
		/// この関数がtrueを返すタイミングで入力文字を入れると嫌なバグが出るので、
		/// この関数を呼び出した瞬間に実行できるものではない
		/// </summary>
		/// <returns>行動決定完了フラグ</returns>
		public bool IsPlayerCommandReady()
		{
			if (phase == PHASE.PLAYER_ACTION_DECISION) {
				return true;
			}
			return false;
		}


	}
}
