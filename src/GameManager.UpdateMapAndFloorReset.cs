/*
 * Keeps the scrolling map, minimap, enemies, items and traps in step with the player, and builds
 * each new floor. floorReset, or its coroutine twin floorResetCoroutine1, first tries a one-time
 * resume from saved state. If there is none, it loads the next stage and generates it through
 * floorResetP. It then saves and calls prepareGame, which rebuilds every scene object from
 * MapManager data and ends with updateMap(true). The fields lastplayer_x and lastplayer_y hold the
 * last cell the view was drawn for. The move code compares new positions against them, and enemy
 * depth is measured from them. The file also holds small handlers for buttons, continue and view
 * mode.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using PellevoLib.CS;
using RogueLib;
using RogueLib.STRUCT;
using LuaInterface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FiveRocksUnity;
using SLua;
using SmartBeat;

public partial class GameManager : MonoSingleton<GameManager>
{
	/// <summary>
	/// Snaps the view to the player's cell with no tween, because updateMap passes direct as true.
	/// </summary>
	public virtual void updateMapDirect ()
	{
		updateMap (true);
	}
	/// <summary>
	/// Starts the same map-root and map-chip tween as the non-direct branch of UpdateMapPlayer, but
	/// only when pos differs from lastplayer_x/lastplayer_y. It does not store pos or cull map
	/// objects, so each later call still measures its distance from the cell that UpdateMapPlayer
	/// last recorded.
	/// </summary>
	public void updateDirectPlayer (POINT pos)
	{
		int diff_x = lastplayer_x - pos.x;
		int diff_y = lastplayer_y - pos.y;
		if (diff_x == 0 && diff_y == 0)
			return;
		if (diff_x != 0 || diff_y != 0) {
			// The distance is |dx| + |dy|, so a diagonal step such as (1,1) counts as 2 and takes
			// the true branch, like a jump of several cells.
			if (Mathf.Abs (diff_x) + Mathf.Abs (diff_y) > 1)
				moveDemoDurationTime = CalcModeDemoDurationTime (true);
			else
				moveDemoDurationTime = CalcModeDemoDurationTime (false);
			int room_no = RogueEngine.Instance.GetRoomNo (pos.x, pos.y);
			MapChipManager.Instance.TweenMove (pos.x, pos.y, room_no, moveDemoDurationTime, this.gameObject);
			_mapRoot.GetComponent<TweenPosition> ().from = _mapRoot.transform.localPosition;
			// The map root moves against the player: x is negated and y kept positive, because
			// grid rows grow downward. For example, pos (3,5) gives (-3*MC_WIDTH, 5*MC_HEIGHT).
			_mapRoot.GetComponent<TweenPosition> ().to = new Vector3 (pos.x * -MC_WIDTH, pos.y * MC_HEIGHT, 0);
			_mapRoot.GetComponent<TweenPosition> ().duration = moveDemoDurationTime;
			// ResetToBeginning before PlayForward restarts the tween from the new from value, even
			// if an earlier move is still playing.
			_mapRoot.GetComponent<TweenPosition> ().ResetToBeginning ();
			_mapRoot.GetComponent<TweenPosition> ().PlayForward ();
			isStairDialogFirst = true;
			isDropedItem = false;
			// The start time, together with moveDemoDurationTime and isMove, marks a move
			// animation as in progress.
			moveDemoStartTime = Time.time;
			isMove = true;
		}
	}
	/// <summary>
	/// Reads the player's current position from PlayerManager and hands it to UpdateMapPlayer.
	/// </summary>
	public virtual void updateMap (bool direct = false)
	{
		PlayerClass player = PlayerManager.Instance.playerClass;
		UpdateMapPlayer (player.position, direct);
	}
	/// <summary>
	/// Runs the full refresh after the player moves. A non-direct call returns early when the cell
	/// is unchanged, or while reserveEffect is 4. Passing direct forces the refresh and places the
	/// view instantly, which prepareGame relies on after a floor is built.
	/// </summary>
	public void UpdateMapPlayer (POINT pos, bool direct)
	{
		int diff_x = lastplayer_x - pos.x;
		int diff_y = lastplayer_y - pos.y;
		if (!direct && diff_x == 0 && diff_y == 0)
			return;
		if (!direct && reserveEffect == 4)
			return;
		// Closes the message window and hides the footon button before the view changes.
		closeMessageWindow(false);
		footonButton.SetActive(false);
		//ドアが閉じられた場所ならば踏んだ判定
		if (MapManager.Instance.mapArray [pos.x, pos.y].isDoorBit != 0)
			PushDoneDoors(pos.x, pos.y);
		//通った場所を記録
		ScriptMachine.Instance.Execute ("RecordWalkData");

		// The minimap is redrawn on every refresh that passes the early returns.
		miniMapManager.draw ();

		int draw_map_cnt = 0;
		int  mask_on_cnt = 0;
		int mask_off_cnt = 0;

		// The drawn window starts 4 columns left of and 6 rows above the player, and spans
		// drawMapWidth by drawMapHeight cells. With the player at (10,10), x runs from 6 to
		// 6+drawMapWidth-1 and y from 4 to 4+drawMapHeight-1. Objects outside this window are
		// deactivated.
		int mc_min_x = pos.x - 4;
		int mc_min_y = pos.y - 6;
		for (int y = 0; y < MapManager.MAP_HEIGHT; y++) {
			for (int x = 0; x < MapManager.MAP_WIDTH; x++) {
				if (mapObjectArray [x, y] != null) {
					if (x >= mc_min_x && x < mc_min_x + drawMapWidth && y >= mc_min_y && y < mc_min_y + drawMapHeight) {
						draw_map_cnt++;
						// SetActive is called only when the state actually changes, so cells
						// already in the right state are left alone.
						if (!mapObjectArray[x,y].gameObject.activeSelf)
						{
							mapObjectArray [x, y].gameObject.SetActive (true);
							mask_on_cnt++;
						}
					}
					else {
						if (mapObjectArray[x,y].gameObject.activeSelf)
						{
							mapObjectArray [x, y].gameObject.SetActive (false);
							mask_off_cnt++;
						}
					}
				}
			}
		}
		// The direct path places the chips and the map root immediately, and sets none of the move
		// flags.
		if (direct) {
			int direct_room_no = RogueEngine.Instance.GetRoomNo (pos.x, pos.y);
			MapChipManager.Instance.Move (pos.x, pos.y, direct_room_no);
			_mapRoot.transform.localPosition = new Vector3 (pos.x * -MC_WIDTH, pos.y * MC_HEIGHT, 0);
		} else if (diff_x != 0 || diff_y != 0) {
			if (Mathf.Abs (diff_x) + Mathf.Abs (diff_y) > 1)
				moveDemoDurationTime = CalcModeDemoDurationTime (true);
			else
				moveDemoDurationTime = CalcModeDemoDurationTime (false);
			int room_no = RogueEngine.Instance.GetRoomNo (pos.x, pos.y);
			MapChipManager.Instance.TweenMove (pos.x, pos.y, room_no, moveDemoDurationTime, this.gameObject);
			_mapRoot.GetComponent<TweenPosition> ().from = _mapRoot.transform.localPosition;
			_mapRoot.GetComponent<TweenPosition> ().to = new Vector3 (pos.x * -MC_WIDTH, pos.y * MC_HEIGHT, 0);
			_mapRoot.GetComponent<TweenPosition> ().duration = moveDemoDurationTime;
			_mapRoot.GetComponent<TweenPosition> ().ResetToBeginning ();
			_mapRoot.GetComponent<TweenPosition> ().PlayForward ();
			isStairDialogFirst = true;
			isDropedItem = false;
			moveDemoStartTime = Time.time;
			isMove = true;
			// stoppedTime is reset only on an animated move, not on a direct snap.
			stoppedTime = 0;
		}
		// The stored cell must be updated before UpdateBraveCursor and UpdateEnemyPosition,
		// because both read lastplayer_x/lastplayer_y.
		lastplayer_x = pos.x;
		lastplayer_y = pos.y;
		UpdateBraveCursor ();
		SetLightMapMove ();

		// Every enemy's depth and minimap marker is refreshed, since depth depends on the row
		// difference from the player.
		foreach (int int_buf in RogueLib.EnemyManager.Instance.actionList) {
			EnemyClass enemy = RogueLib.EnemyManager.Instance.enemyClasses[int_buf];
			UpdateEnemyPosition (enemy, enemy.position);
		}
	}
	/// <summary>
	/// Shows the brave cursor only when FindAround with radius 1 returns all 8 neighbouring cells
	/// as FloorIsFlyable, and only while the player is not fading in. The chain gauge follows the
	/// same flag.
	/// </summary>
	public void UpdateBraveCursor () {
		MapManager manager = MapManager.Instance;
		bool isShowBrave = manager.PathFinder
			.FindAround (new POINT (lastplayer_x, lastplayer_y), 1, false, manager.FloorIsFlyable)
			.Count == 8;
		//アニメーション中と死亡中の表示
		isShowBrave = isShowBrave && !_playerManager.is_fadein;
		_playerManager.SetBrave (isShowBrave);
		//必殺ゲージの更新
		BraveChainGuage.instance.BraveEnabled = isShowBrave;
	}
	/// <summary>
	/// Turns off both the player's brave display and the chain gauge, with no surrounding-cell
	/// check.
	/// </summary>
	public void HideBraveCursor () {
		_playerManager.SetBrave (false);
		//必殺ゲージの更新
		BraveChainGuage.instance.BraveEnabled = false;
	}
	/// <summary>
	/// The null is cast to JObject so the call resolves to the UpdateStatusIcon overload that takes
	/// a JObject.
	/// </summary>
	public virtual void UpdateEnemyStatusIcon (int enemyNo)
	{
		enemyObjectArray [enemyNo].GetComponent<EnemyManager> ().UpdateStatusIcon ((JObject)null);
	}

	/// <summary>
	/// Sets the enemy's draw depth from its row relative to the player: 10 on the same row, 11+d
	/// for d rows below, 9+d for d rows above, clamped to 6..14. For example, 2 rows below gives
	/// 13, 4 below gives 15 and clamps to 14, and 5 above gives 4 and clamps to 6.
	/// </summary>
	public virtual void UpdateEnemyPosition (EnemyClass enemy, POINT pos)
	{
		int depth = 10;
		int depthY = pos.y - lastplayer_y;
		if (depthY > 0)
			depth = 11 + depthY;
		else if (depthY < 0)
			depth = 9 + depthY;
		if (depth > 14)
			depth = 14;
		if (depth < 6)
			depth = 6;
		if (enemyObjectArray [enemy.enemyNo] != null) {
			enemyObjectArray [enemy.enemyNo].GetComponent<EnemyManager> ().SetDepth (depth);
		}

		// Minimap visibility starts from viewFlag2. A visible but invisible enemy is hidden unless
		// the player has night eye. An unseen enemy is shown if IsMinimap is set. Failing that,
		// with enemy eye, a TRAPGOLD enemy is shown only once revealed, and other enemies are
		// shown unless invisible.
		PlayerClass player = PlayerManager.Instance.playerClass;
		bool is_emp1 = viewFlag2[pos.x, pos.y];
		if (is_emp1) {
			if (enemy.IsInvisible && !player.IsNightEye)
				is_emp1 = false;
		} else if (enemy.IsMinimap) {
			is_emp1 = true;
		} else if (player.IsEnemyEye) {
			if (enemy.IsDriverParam ("TRAPGOLD") && enemy.IsRevelation) {
				is_emp1 = true;
			} else if (enemy.IsDriverParam ("TRAPGOLD") && ! enemy.IsRevelation) {
				is_emp1 = false;
			} else if (!enemy.IsInvisible) {
				is_emp1 = true;
			}
		}
		miniMapManager.positionEnemy (enemy.enemyNo, pos.x, pos.y, is_emp1);
	}
	/// <summary>
	/// Animates one enemy toward to. It does nothing when the enemy object is missing or hitPoint
	/// is 0.
	/// </summary>
	public virtual void UpdateEnemy (int enemyNo, POINT from, POINT to)
	{
		EnemyClass enemy = RogueLib.EnemyManager.Instance.enemyClasses [enemyNo];
		if (enemyObjectArray [enemyNo] == null)
			return;

		PlayerClass player = PlayerManager.Instance.playerClass;
		if (enemy.hitPoint != 0) {
			// With night eye, a TRAPGOLD enemy's minimap entry is switched to its enemy form.
			if (player.IsNightEye && enemy.IsDriverParam ("TRAPGOLD")) {
				if (enemy.IsRevelation) {
					miniMapManager.changeEnemyFromItem (enemyNo);
				} else {
					if (player.IsNightEye)
						miniMapManager.changeEnemyFromItem (enemyNo);
					else
						miniMapManager.changeItemFromEnemy (enemyNo);
				}
			}

			// Enemy local positions use +x and -y per cell, mirroring the map root's offset. If
			// the target already matches the current x and y, only the facing is updated.
			Vector3 to_vector = new Vector3(MC_WIDTH * to.x, -MC_HEIGHT * to.y, 0);
			if (to_vector.x != enemyObjectArray [enemyNo].transform.localPosition.x || to_vector.y != enemyObjectArray [enemyNo].transform.localPosition.y) {
				enemyObjectArray [enemyNo].GetComponent<EnemyManager> ().Move (enemyObjectArray [enemyNo].transform.localPosition, to_vector, enemy.direction);
			}
			else
				enemyObjectArray [enemyNo].GetComponent<EnemyManager> ().SetDirection (enemy.direction, false);

			// The boss gauge's max and current HP are refreshed on every update of a boss enemy.
			if (enemy.IsBoss) {
				_bosshpGaugeController.SetMaxHP (enemy.maxHitPoint, 300f);
				_bosshpGaugeController.SetNowHP (enemy.hitPoint);
			}

			UpdateEnemyPosition (enemy, to);
			// ShowEnemy uses viewFlag at the destination, while the minimap marker above uses
			// viewFlag2.
			ShowEnemy (enemy, enemyNo, viewFlag[to.x, to.y]);
		}
	}
	/// <summary>
	/// Skipped while the player is warping. It destroys every item object whose id is no longer in
	/// MapManager.itemDict, removes its minimap entry, then checks traps on all cells.
	/// </summary>
	public virtual void updateItemTrap ()
	{
		if (_playerManager.IsWarp)
			return;
		for (int id = 0; id < itemObjectArray.Length; ++id) {
			if (itemObjectArray [id] != null && ! MapManager.Instance.itemDict.ContainsKey(id)) {
				Destroy (itemObjectArray [id]);
				itemObjectArray [id] = null;
				miniMapManager.deleteItem (ref id);
			}
		}

		// A zero POINT makes updateTrap check every trap.
		updateTrap(new POINT(0, 0));
	}
	
	public void updateTrap(POINT pos)
	{
		// Keys encode a cell as y*MAP_WIDTH + x. For example, with MAP_WIDTH 50, key 123 gives y 2
		// and x 23.
		foreach (var pair in trapObjectArray) {
			int y = Mathf.FloorToInt (pair.Key / MapManager.MAP_WIDTH);
			int x = pair.Key - y * MapManager.MAP_WIDTH;
			if (pos.IsZero || (pos.x == x && pos.y == y)) {
				// Traps are only ever switched on here: a trap already active, or one whose view
				// bit is still 0, is left unchanged.
				if ((MapManager.Instance.mapArray [x, y].isViewTrapBit != 0) && !pair.Value.activeSelf) {
					pair.Value.SetActive (true);
					miniMapManager.showTrap (pair.Key, true);
				}
			}
		}
	}
	/// <summary>
	/// Builds a JSON text by string concatenation, holding the result message, the gold, and the
	/// play time cut to whole seconds with a seconds suffix.
	/// </summary>
	private string makeResultData(string game_result)
	{
		PlayerClass _player = PlayerManager.Instance.playerClass;

		String resultData = "{\"result\":\"" + game_result + "\"," +
			"\"get_gold\":\"" + _player.gold + "\"," +
				"\"play_time\":\"" + (int) RogueEngine.Instance.SystemData.playTime + "秒\"," +
				"\"dummy\":\"\"" + " }";
		return resultData;
	}

	/// <summary>
	/// Coroutine form of floorReset. It follows the same resume, generate and save steps, then
	/// waits frame by frame for the enemy and equipped-fang prefabs to load before prepareGame. On
	/// success or on a load error it ends with IsPrepareGame false.
	/// </summary>
	private IEnumerator floorResetCoroutine1() {
			PlayerClass player = PlayerManager.Instance.playerClass;
			bool loaded = false;
			// The resume is attempted once: the flag is cleared and the saved state deleted right
			// after StateLoad, whether or not the load succeeded.
			if (isNeedLoadData)
			{
							isNeedLoadData = false;
							loaded = RogueEngine.Instance.StateLoad();
							RogueEngine.Instance.StateDelete();
							if (loaded)
							{
											isAutoLoaded = true;
											maxStageNo = RogueEngine.Instance.GetStageCount(dungeonNo);
											Debug.Log(dungeonNo + " " + maxStageNo);
											// The stage number is the stage title with every
											// non-digit removed, so a title such as "B12F" gives
											// 12. A title with no digits makes int.Parse throw.
											stageNo = int.Parse(Regex.Replace(RogueEngine.Instance.GetStageTitle(), @"[^\d]", string.Empty));
											Debug.Log(stageNo);
							}
							RogueEngine.Instance.PlayerDirection(DIRECTION.SOUTH, false);
							_playerManager.SetDirection(DIRECTION.SOUTH);
			}
			// Without a resumed state, the next stage is loaded. If StageLoad reports no further
			// stage, BGM stops, the result scene coroutine starts, and this coroutine ends.
			if (!loaded)
			{
							inRoomNo = -1;
							bool moreStage = RogueEngine.Instance.StageLoad(RogueEngine.Instance.Stage.stageId);
							if (!moreStage)
							{
											SoundManager.StopBGM(0);
											makeResultData("最深部へ到達して、帰還した。");
											StartCoroutine(nextSceneResult());
											yield break;
							}
							maxStageNo = RogueEngine.Instance.GetStageCount(dungeonNo);
							stageNo = int.Parse((Regex.Replace(RogueEngine.Instance.GetStageTitle(), @"[^\d]", string.Empty)));

							// A new STAGE is built from the current stage id, with a seed from
							// GetStageSeed(stageId, 0) and randCounter 0.
							STAGE param;
							param = new STAGE();
							param.dungeonId = dungeonNo;
							param.stageId = RogueEngine.Instance.Stage.stageId;
							param.seed = RogueEngine.Instance.GetStageSeed(param.stageId, 0);
							param.randCounter = 0;
							//パック前提なので、オリジナル部分は進行を進める。
							//ステージパックの最初の階層から入ったら
							if (stageNo == 1)
							{
											// On the first floor of a pack, satiety rises by 50 in
											// HelHeim, or by 10 per stage otherwise. A 5-stage
											// dungeon adds 50. No cap is applied here.
											if (IsHelHeim)
											{
															//プレイヤーの満腹度を戻す
															player.satiety += 50;
											}
											else {
															//プレイヤーの満腹度を戻す
															player.satiety += 10 * maxStageNo;
											}
							}
							// floorResetP generates the floor with up to five attempts.
							floorResetP(param);
			}
			// Stage ids and seed are attached to SmartBeat reports only when the smart_beat_enable
			// preference is non-zero.
			if (PellevoLib.CS.PlayerPrefs.GetInt("smart_beat_enable", 0) != 0)
			{
							SmartBeat.SmartBeat.addExtraData("dungeon_id", RogueEngine.Instance.Stage.dungeonId.ToString());
							SmartBeat.SmartBeat.addExtraData("stage_id", RogueEngine.Instance.Stage.stageId.ToString());
							SmartBeat.SmartBeat.addExtraData("seed", RogueEngine.Instance.Stage.seed.ToString());
			}
			// After a frame update, saving is enabled and a save is written, except in the
			// tutorial, so a resume point exists for the new floor.
			RogueEngine.Instance.UpdateFrame();
			RogueEngine.Instance.StateSaveEnable();
			if (!TutorialController.isTutorial)
							RogueEngine.Instance.StateSave();
			// 敵と装備ファングのプレハブを読み込む（PVPManager と同じ）。一つでも失敗すれば IsPrepareGameError
			List<int> kinds = new List<int>();
			// Collects prefab ids for living enemies, preferring mimeticExcelId when it is
			// non-zero, plus every equipped fang. An id that appears twice is loaded once, because
			// the slot is already filled the second time.
			foreach (int enemyNo in RogueLib.EnemyManager.Instance.actionList) {
				EnemyClass enemy = RogueLib.EnemyManager.Instance.enemyClasses[enemyNo];
				if (!enemy.IsDead)
					kinds.Add(ExcelDataManager.Instance.GetEnemyData(enemy.mimeticExcelId != 0 ? enemy.mimeticExcelId : enemy.excelId).prefabId);
			}
			foreach (MonsterFang fang in UserData.Instance.EquipFangs)
				if (fang != null)
					kinds.Add(fang.EnemyNo);
			foreach (int kind in kinds) {
				// A load starts only for an empty slot. The loop then yields one frame at a time
				// until the callback fills the slot or sets IsPrepareGameError. Once the error is
				// set, later kinds are still requested but no longer awaited.
				if (_enemyPrefab[kind] == null)
					EnemyManager.LoadAsync(kind, eo => { if (eo != null) _enemyPrefab[kind] = eo; else IsPrepareGameError = true; });
				while (_enemyPrefab[kind] == null && !IsPrepareGameError)
					yield return 0;
			}
			// On a load error, the coroutine stops before prepareGame and leaves
			// IsPrepareGameError set.
			if (IsPrepareGameError) {
				IsPrepareGame = false;
				yield break;
			}
			//テスト用
			prepareGame();
			// The Configure.Condition overrides run after prepareGame and write straight to the
			// player's arrows, gold and experience.
			Configure.Condition("tester.MaxArrow", () => {
							player.arrow = 99;
			});
			Configure.Condition("tester.MaxGold", () => {
							player.gold = 1000000;
			});
			Configure.Condition("tester.MaxExp", () => {
							player.experience = 1500000;
			});
			gearRestTurn.GetComponent<RestTurnGearManager>().Reset();
			// Clearing IsPrepareGame marks the end of the floor setup.
			IsPrepareGame = false;
	}

	/// <summary>
	/// Synchronous form of floorResetCoroutine1. It has the same resume, generate, save and prepare
	/// order, but no prefab loading and no IsPrepareGame flags.
	/// </summary>
	public void floorReset()
	{
		PlayerClass player = PlayerManager.Instance.playerClass;
		bool isLoaded = false;
		if (isNeedLoadData) {
			isNeedLoadData = false;
			isLoaded = RogueEngine.Instance.StateLoad ();
			RogueEngine.Instance.StateDelete ();
			if (isLoaded) {
				isAutoLoaded = true;
				maxStageNo = RogueEngine.Instance.GetStageCount (dungeonNo);
				Debug.Log (dungeonNo + " " + maxStageNo);
				stageNo = int.Parse (Regex.Replace (RogueEngine.Instance.GetStageTitle (), @"[^\d]", string.Empty));
				Debug.Log (stageNo);
			}
			RogueEngine.Instance.PlayerDirection (DIRECTION.SOUTH, false);
			_playerManager.SetDirection (DIRECTION.SOUTH);
		}
		if (!isLoaded) {
			inRoomNo = -1;
			bool hasNextStage = RogueEngine.Instance.StageLoad (RogueEngine.Instance.Stage.stageId);
			if (!hasNextStage) {
				SoundManager.StopBGM (0);
				makeResultData ("最深部へ到達して、帰還した。");
				StartCoroutine (nextSceneResult ());
				return;
			}
			maxStageNo = RogueEngine.Instance.GetStageCount (dungeonNo);
			stageNo = int.Parse (Regex.Replace (RogueEngine.Instance.GetStageTitle (), @"[^\d]", string.Empty));

			STAGE stage = new STAGE ();
			stage.dungeonId = dungeonNo;
			stage.stageId = RogueEngine.Instance.Stage.stageId;
			stage.seed = RogueEngine.Instance.GetStageSeed (stage.stageId, 0);
			stage.randCounter = 0;
			//ステージパックの最初の階層から入ったら満腹度を戻す
			if (stageNo == 1) {
				player.satiety += IsHelHeim ? 50 : 10 * maxStageNo;
			}
			floorResetP (stage);
		}
		if (PellevoLib.CS.PlayerPrefs.GetInt ("smart_beat_enable", 0) != 0) {
			SmartBeat.SmartBeat.addExtraData ("dungeon_id", RogueEngine.Instance.Stage.dungeonId.ToString ());
			SmartBeat.SmartBeat.addExtraData ("stage_id", RogueEngine.Instance.Stage.stageId.ToString ());
			SmartBeat.SmartBeat.addExtraData ("seed", RogueEngine.Instance.Stage.seed.ToString ());
		}
		RogueEngine.Instance.UpdateFrame ();
		RogueEngine.Instance.StateSaveEnable ();
		if (!TutorialController.isTutorial)
			RogueEngine.Instance.StateSave ();
		prepareGame ();
		Configure.Condition ("tester.MaxArrow", () => {
			player.arrow = 99;
		});
		Configure.Condition ("tester.MaxGold", () => {
			player.gold = 1000000;
		});
		Configure.Condition ("tester.MaxExp", () => {
			player.experience = 1500000;
		});
		gearRestTurn.GetComponent<RestTurnGearManager> ().Reset ();
	}

	/// <summary>
	/// Clears the current map chips and background prefab, then calls CreateStage up to 5 times,
	/// asking the engine for a new seed before each retry. If all 5 attempts fail, limitcount
	/// reaches 0: a tab-separated log is sent and the G00 error dialog opens. StartStage still runs
	/// afterwards.
	/// </summary>
	public virtual void floorResetP(STAGE param)
	{
		//1ステージ作る前にまず現在のマップを破棄する
		MapChipManager.Instance.ClearMap();
		if (MapBGManager.Instance != null) {
			MapBGManager.Instance.ReleasePrefab();
		}

		int limitcount = 5;
		bool result ;
		while (limitcount > 0) {
			result = RogueEngine.Instance.CreateStage(param);
			if (result) {
				break;
			}
			--limitcount;
			if (limitcount > 0) {
				Configure.Condition ("Dev", () => {
					Debug.LogWarning("retry CreateStage:" + param.dungeonId + " " + param.stageId + " " + param.seed);
				});
				// The seed is requested again with the same arguments. The retry warning is logged
				// only under the Dev condition.
				param.seed = RogueEngine.Instance.GetStageSeed (param.stageId, 0);
			}
		}
		if (limitcount == 0) {
			StringBuilder sb = new StringBuilder ();
			sb.Append ("cant CreateStage\tfloorResetP\t")
				.Append (param.dungeonId).Append ("\t")
				.Append (param.stageId).Append ("\t")
				.Append (param.seed);

			MonoAutoSingleton<WebApiManager>.Instance.SendLog (sb.ToString (), null);

			ShowErrorDialog("code:G00");
		}

		// The view mode is set back to 0 before the stage starts.
		ViewMode = 0;
		RogueEngine.Instance.StartStage();
	}

	/// <summary>
	/// Rebuilds the scene for the current floor. It snapshots the player's stats, clears the old
	/// objects, then walks every map cell to create minimap floor, item, goal, trap and effect
	/// objects. It creates enemy objects, snaps the view, sets up the floor-start sequence and the
	/// auto button, and clears the per-floor door and walk records.
	/// </summary>
	private void prepareGame()
	{
		PlayerClass player = PlayerManager.Instance.playerClass;
		// The player's level, HP and max HP are copied into the now_* fields at floor start.
		this.now_level = player.level;
		this.now_hitpoint = player.hitPoint;
		this.now_maxhitpoint = player.maxHitPoint;
		isDispMap = false;
		miniMapManager.ResetFloor ();
		_uiController.ResetLockMiniMap ();
		//マップ名変更
		string areaNameText = string.Empty;
		string dungeon_name = string.Empty;
		// dungeonDataDict must contain dungeonNo. When the area is null, both names stay empty.
		StageDataManager.AreaData areaData = StageDataManager.Instance.dungeonDataDict [dungeonNo].area;
		if (areaData != null) {
			areaNameText = "〜 " + areaData.areaName + " 〜";
			dungeon_name = StageDataManager.Instance.dungeonDataDict[dungeonNo].description;
		}
		miniMapManager.SetAreaDungeonName (areaNameText, dungeon_name);
		// Every item slot is destroyed and nulled, and the trap, goal and effect dictionaries are
		// emptied, before the new floor's objects are made.
		for (int i = 0; i < itemObjectArray.Length; ++i) {
			GameObject.Destroy (itemObjectArray [i]);
			itemObjectArray [i] = null;
		}
		foreach (var pair in trapObjectArray) {
			GameObject.Destroy (pair.Value);
		}
		trapObjectArray.Clear ();
		foreach (var pair in goalObjectArray) {
			GameObject.Destroy (pair.Value);
		}
		goalObjectArray.Clear ();
		foreach (var pair in effectObjectArray) {
			GameObject.Destroy (pair.Value);
		}
		effectObjectArray.Clear ();
		// lastplayer is set to the player's cell before updateMap(true), so the later refresh
		// starts from the new floor's position.
		lastplayer_x = player.position.x;
		lastplayer_y = player.position.y;
		miniMapManager.ResetFloor();
		for (int y = 0; y < MapManager.MAP_HEIGHT; ++y) {
			for (int x = 0; x < MapManager.MAP_WIDTH; ++x) {
				miniMapManager.makeFloor(ref x, ref y, MapManager.Instance.mapArray[x, y].floorBit);
				if (MapManager.Instance.mapArray [x, y].itemNo != 0) {
					makeItemObject (MapManager.Instance.mapArray [x, y].itemNo, x, y, true);
				}
				if (MapManager.Instance.mapArray [x, y].goalCommand != string.Empty) {
					makeEventObject (MapManager.Instance.mapArray [x, y].goalCommand, x, y);
				}

				if (MapManager.Instance.mapArray [x, y].trapExcelId != 0) {
					makeTrapObject(MapManager.Instance.mapArray [x, y].trapExcelId, x, y);
				}
				// Each eventCommand is parsed as JSON, and only the id A15 creates an effect
				// object, of type 0. Text that is not valid JSON throws.
				if (MapManager.Instance.mapArray [x, y].eventCommand != string.Empty) {
					JObject jo = JsonConvert.DeserializeObject<JObject> (
						MapManager.Instance.mapArray [x, y].eventCommand);
					if (jo ["id"] != null) {
						switch ((string)jo ["id"]) {
						case "A15":
							makeEffectObject (0, x, y);
							break;
						}
					}
				}
			}
		}
		if (MapBGManager.Instance != null) {
			MapBGManager.Instance.LoadPrefab(MapManager.Instance.StageData.bgNameList);
		}

		// totalEnemy and destroyEnemy restart at 0. totalEnemy then counts living enemies in
		// actionList.
		totalEnemy = 0;
		destroyEnemy = 0;
		for (int i = 0; i < enemyObjectArray.Length; ++i)
		{
			Destroy(enemyObjectArray [i]);
			enemyObjectArray[i] = null;
		}
		isAllDestroy = false;
		// Unused assets are released after the previous floor's enemy objects are destroyed.
		Resources.UnloadUnusedAssets();
		int haveFangCount = 0;
		int nextEnemyNo = 0;
		foreach (int int_buf in RogueLib.EnemyManager.Instance.actionList)
		{
			EnemyClass enemy = RogueLib.EnemyManager.Instance.enemyClasses[int_buf];
			if (!enemy.IsDead) {
				if (enemy.haveFangNo > 0)
					++haveFangCount;
				if (int_buf > nextEnemyNo)
					nextEnemyNo = int_buf;
				++totalEnemy;
				if (enemy.mimeticExcelId != 0)
				{
					makeEnemyObject(ref enemy, enemy.position.x, enemy.position.y, enemy.mimeticExcelId);
				}
				else
					makeEnemyObject(ref enemy, enemy.position.x, enemy.position.y, enemy.excelId);

				// An unrevealed TRAPGOLD enemy gets a fake item sprite as a child, picked by its
				// index modulo 5. For example, enemy 7 gets index 2, the potion sprite. Gold uses
				// effect 0 and every other sprite uses effect 1. The enemy is then hidden behind
				// this dummy sprite.
				if (enemy.IsDriverParam ("TRAPGOLD") && ! enemy.IsRevelation) {
					Vector3 itemTrap = Vector3.zero;
					GameObject prefeb = (GameObject) Instantiate (_itemPrefab, itemTrap, Quaternion.identity);
					prefeb.transform.parent = enemyObjectArray [int_buf].transform;
					prefeb.transform.localPosition = itemTrap;
					prefeb.transform.localScale = Vector3.one;
					string[] spriteNames = { "mc_item_gold", "mc_item_wand", "mc_item_potion", "mc_item_book", "mc_item_arrow" };
					UISprite sp = prefeb.GetComponent<UISprite> ();
					//偽装アイテムなので、数値によって決定
					int ident = int_buf % spriteNames.Length;
					sp.spriteName = spriteNames [ident];

					//atlasの設定をする
					UIAtlas atlas = MapChipsIconManager.Instance.GetAtlas(sp.spriteName);
					// When no atlas matches the sprite name, the sprite keeps the prefab's atlas
					// and size.
					if (atlas != null) {
						sp.atlas = atlas;
						sp.MakePixelPerfect ();
					}

					if (sp.spriteName == "mc_item_gold") {
						prefeb.GetComponent<ItemSpriteManager>().SetEffect (0);//gold
					} else {
						prefeb.GetComponent<ItemSpriteManager>().SetEffect (1);//pink
					}
					enemyObjectArray [int_buf].GetComponent<EnemyManager> ().dummySprite = prefeb;
					enemyObjectArray [int_buf].GetComponent<EnemyManager> ().SetHidden ();
				}
			}
		}
		// The direct refresh snaps the view, culls map objects and places minimap enemy markers.
		// updateItemTrap then removes stale items and reveals visible traps.
		updateMap (true);
		updateItemTrap ();
		// The TRAPGOLD minimap form is applied after the markers are placed: an enemy icon if
		// revealed or if the player has night eye, otherwise an item icon.
		foreach (int int_buf in RogueLib.EnemyManager.Instance.actionList) {
			EnemyClass enemy = RogueLib.EnemyManager.Instance.enemyClasses[int_buf];
			if (enemy.IsDriverParam ("TRAPGOLD")) {
				if (enemy.IsRevelation) {
					miniMapManager.changeEnemyFromItem (int_buf);
				} else {
					if (player.IsNightEye)
						miniMapManager.changeEnemyFromItem (int_buf);
					else
						miniMapManager.changeItemFromEnemy (int_buf);
				}
			}
		}

		_dialogStair.SetActive(false);

		// On any floor but the first, the floor-start effect shows the dungeon name. The final
		// floor then runs the fairy start, except in the tutorial, and other floors wait for the
		// cut-in. The first floor instead drops the fade-out object and runs the fairy start with
		// false.
		if (RogueEngine.Instance.Stage.stageId != RogueEngine.Instance.GetFirstStageId(dungeonNo))
		{
			isFloorStartWait = true;

			if (m_effectCreator != null) {
				m_effectCreator.CreateEffectOnUIRoot("EffectFloorStart", (GameObject effect) => {
					effect.GetComponent<FloorStartController>().SetDungeonName(dungeon_name);
				});
			}
			if (stageNo == maxStageNo) {
				if (TutorialController.isTutorial != true) {
					StartCoroutine (dispFairyStart (true));
				}
			} else {
				StartCoroutine (waitCutinEnd ());
			}
		}
		else
		{
			if (_fadeoutObject != null)
			{
				GameObject.Destroy(_fadeoutObject);
				_fadeoutObject = null;
			}
			if (TutorialController.isTutorial != true) {
				StartCoroutine (dispFairyStart (false));
			}
		}
		_playerManager.UpdateStatusIcon(null);

		//オートボタンの表示条件確認
		if (PellevoLib.CS.PlayerPrefs.GetInt("dungeon_info_" + dungeonNo) == 3) {
			is_not_clear_autobutton = false;
		} else {
			is_not_clear_autobutton = true;
		}
		if (Configure.GetBool ("Game.AutoPlayNotClearNormal")) {
			int temp_dungeon_id = RogueEngine.Instance.Stage.dungeonId;
			if (StageDataManager.Instance.dungeonDataDict [temp_dungeon_id].area.kind == "NORMAL") {
				is_not_clear_autobutton = false;
			}
		}
		if (Configure.GetBool ("Game.AutoPlayNotClearEvent")) {
			int temp_dungeon_id = RogueEngine.Instance.Stage.dungeonId;
			if (StageDataManager.Instance.dungeonDataDict [temp_dungeon_id].area.kind.Contains("EVENT")) {
				is_not_clear_autobutton = false;
			}
		}
		if (UnityEngine.PlayerPrefs.GetInt("dev_autoplay_mode") > 0) {
			is_not_clear_autobutton = false;
		}

		if (TutorialController.isTutorial) {
			is_not_clear_autobutton = true;
		}

		updateAutoButton();

		listGoneDoors.Clear();				//通ったドアのリスト削除
		listDoneDoors.Clear();				//踏んだドアのリスト削除
		listSelectPoint.Clear();
		listSelectPoint.Clear();
		// ClearWalkData runs only if the script defines it.
		if(ScriptMachine.Instance.HasFunction("ClearWalkData"))
			ScriptMachine.Instance.Execute("ClearWalkData");
	} 

	/// <summary>
	/// Recreates one enemy's object. Any existing object and its minimap entry are removed first.
	/// The object is built from excelId, not mimeticExcelId, then passed to UpdateEnemy with from
	/// equal to to, so it is placed without a move.
	/// </summary>
	private EnemyClass SpawnEnemy(int enemyNo)
	{
		EnemyClass enemy = RogueLib.EnemyManager.Instance.enemyClasses [enemyNo];
		if (enemyObjectArray [enemyNo] != null) {
			//クリエイトしなおすと親子関係が不定。
			//  親から独立することで、レンダリング順番が保たれない
			miniMapManager.deleteEnemy (ref enemyNo);
			Destroy (enemyObjectArray [enemyNo]);
			enemyObjectArray [enemyNo] = null;
		}
		makeEnemyObject(ref enemy, enemy.position.x, enemy.position.y, enemy.excelId);
		UpdateEnemy (enemyNo, enemy.position, enemy.position);
		return enemy;
	}

	/// <summary>
	/// Ends the fairy wait, exits the tutorial and destroys every child of the story manager.
	/// </summary>
	public void DestroyStoryChild() {
		isFairyStartWait = false;
		TutorialController.ExitTutorial ();
		foreach (Transform child in storyManager.transform) {
			GameObject.Destroy (child.gameObject);
		}
	}

	//------------------------------------------------
	// viewmode
	//
	public void viewmode ()
	{
		// Cycles the view mode through 0..7, so mode 7 wraps to 0.
		int typeNo = (ViewMode + 1) % 8;
		viewmodeP (typeNo);
	}
	public void viewmodeP(int typeNo)
	{
		ViewMode = typeNo;
	}

	//------------------------------------------------
	//サウンドON・OFF
	//
	public void soundmute ()
	{
		// Toggles the global sound mute.
		SoundManager.FlipMute ();
	}

	//------------------------------------------------
	// 拾う
	//
	public void pickup ()
	{
		// Asks the engine to pick up an item at the player's position.
		RogueEngine.Instance.ItemPickUp ();
	}
	//------------------------------------------------
	//リセット
	public void gameReset()
	{
		// Asks the engine to reset the game state.
		RogueEngine.Instance.ResetGame ();
	}
	//------------------------------------------------
	//コンテニュー
	//
	public void gameContinue()
	{
		SoundManager.PlaySE ("button_on");

		// A continue needs at least 1 emerald locally. If the server request succeeds, the emerald
		// count is taken from the response. Then continue and emerald spending are tracked, with
		// the dungeon number made 1-based. Then the game resumes, is saved, the game-over dialog
		// closes, queued view commands are dropped, the engine restarts and the status display
		// refreshes. No failure callback is given.
		if (Singleton<UserData>.Instance.Emerald >= 1) {
			WebApiManager.Instance.Request("/game/do_continue", null,
				(JToken res) => {
					Singleton<UserData>.Instance.Emerald = (int)res["emerald"];

					//Tracking コンティニュー イベント
					int dungeon_id = PellevoLib.CS.PlayerPrefs.GetInt ("dungeon_id", 0);
					int area_id = StageDataManager.Instance.dungeonDataDict [dungeon_id].area.areaId;
					int dungeon_no = StageDataManager.Instance.dungeonDataDict [dungeon_id].dungeonNo;
					FiveRocks.TrackEvent ("dungeon", "continue", area_id.ToString (), (dungeon_no + 1).ToString (), 1);
					FiveRocks.TrackEvent ("emerald", "continue", area_id.ToString (), (dungeon_no + 1).ToString (), -1);

					RogueEngine.Instance.ContinueGame ();
					RogueEngine.Instance.StateSaveEnable();
					// The save is skipped in the tutorial and while waitFromLuaCoroutine is set.
					if (!TutorialController.isTutorial && !waitFromLuaCoroutine)
						RogueEngine.Instance.StateSave ();
					_dialogGameOver.GetComponent<DialogGameOver> ().CloseDialog ();
					_dialogGameOver.SetActive (false);
					is_gameover = false;
					if (viewCommandList.Count > 0) {
						viewCommandList.Clear ();
					}
					RogueEngine.Instance.Run ();
					RogueEngine.Instance.UpdateFrame ();

					updateStatusNow ();
					updateStatus (0);
					buttonLogView.SetActive (true);
					buttonAuto.gameObject.SetActive (true);
					_playerManager.UnsetDead ();
				},
				null);
		} else {
			// With no emerald, the dialog opens its no-emerald view instead of sending a request.
			_dialogGameOver.GetComponent<DialogGameOver> ().OpenNoEmeraldDialog ();
		}
	}

	/// <summary>
	/// Releases the engine's event wait, hides the stair dialog and pops the back-key handler.
	/// </summary>
	public virtual void eventReady() {
		RogueEngine.Instance.RemoveEventWait ();
		_dialogStair.SetActive (false);
		AndroidBackKeyManager.Pop();
	}

	private void deleteMapObject(GameObject obj)
	{
		// Map objects are deactivated and queued in mapPool for reuse instead of being destroyed.
		obj.SetActive (false);
		mapPool.Enqueue (obj);
	}

}
