/*
 * Builds the map's scene objects (enemies, items, events, traps, effects, markers) and runs the
 * transitions between floors and out of the dungeon. Each make*Object method instantiates a prefab
 * under _mapRoot at a tile position, records it in a per-kind array or in a dictionary keyed by
 * tile, picks its sprite from Excel data and usually mirrors it on the minimap. StairDown,
 * StairReset and FallDown hide the UI and funnel into StairDownDirect, whose nextFloor coroutine
 * waits for floorResetCoroutine1 before saving and calling prepareGame. Flags such as
 * isFloorStartWait, isFairyStartWait and is_message_wait are switched as these steps advance.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

using RogueLib;
using MAP = RogueLib.MAP;
using System.Linq;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;
using UniRx;

public partial class GameManager : MonoSingleton<GameManager>
{
	/// <summary>
	/// enemyObject.enemyNo is the slot in enemyObjectArray and the minimap id, while eid is used
	/// only to look up the Excel row whose prefabId indexes _enemyPrefab.
	/// </summary>
	private void makeEnemyObject(ref EnemyClass enemyObject, int x, int y, int eid)
	{
		// 敵ナンバーを取得
		int id = enemyObject.enemyNo;
			
		// オブジェクトを生成・特性を設定
		Vector3 pos = new Vector3(x * MC_WIDTH, y * -MC_HEIGHT, 0);
		ExcelDataManager excel = ExcelDataManager.Instance;
		ExcelEnemys.Enemy edata = excel.GetEnemyData(eid);
		int prefabid					= edata.prefabId;
		GameObject enemy					= (GameObject)GameObject.Instantiate(_enemyPrefab[prefabid], pos, Quaternion.identity);
		// Assigning parent keeps the world position, so localPosition is set again afterwards to
		// make pos relative to _mapRoot.
		enemy.transform.parent				= _mapRoot.transform;
		enemy.transform.localPosition		= pos;
		enemy.transform.localScale			= new Vector3(1f, 1f, 1f);
		// Setting the tween's target to the spawn tile means a later play of this tween ends where
		// the enemy was placed.
		enemy.GetComponent<TweenPosition>().to = pos;
		enemy.GetComponent<EnemyManager>().SetEnemyObjectArrayIdx(id);

		// 配列に登録
		enemyObjectArray[id] = enemy.gameObject;

		// --- 初期処理

		// ミニマップへの設置
		var pm = PlayerManager.Instance;
		PlayerClass pdata = pm.playerClass;
		// An unrevealed TRAPGOLD enemy is put on the minimap as an item unless the player has
		// night eye; every other enemy goes on as an enemy.
		if (enemyObject.IsDriverParam("TRAPGOLD") && !enemyObject.IsRevelation)
		{
			if (pdata.IsNightEye == false)
			{
				miniMapManager.makeEnemyForItem(ref id, ref x, ref y);
			}
			else
			{
				miniMapManager.makeEnemy(ref id, ref x, ref y);
			}
		}
		else
		{
			miniMapManager.makeEnemy(ref id, ref x, ref y);
		}
	
		// Icon and cursor are set only after the minimap entry exists.
		enemy.GetComponent<EnemyManager>().UpdateStatusIcon();
		enemy.GetComponent<EnemyManager>().SetCursor(enemyObject.elementType, enemyObject.IsBoss);

		// 向き設定
		enemy.GetComponent<EnemyManager>().SetDirection(enemyObject.direction);

		// ボス用表記
		if (enemyObject.IsShowCursor() == false)
		{
			enemy.GetComponent<EnemyManager>().is_cursor = false;
			// Relies on the cursor child keeping Unity's default clone name; if it is missing,
			// FindChild returns null and the .gameObject access throws.
			enemy.transform.FindChild("Sprite(Cursor)(Clone)").gameObject.SetActive(false);
		}

		// 落石用設定を追加
		if (Configure.GetBool("Game.OldRock", false) == true && enemyObject.IsContainsDriverParam("ROCK"))
		{
			// This runs after the earlier SetDirection, so for falling rocks it overrides the
			// data's direction with a fixed south facing and hides the cursor.
			enemy.GetComponent<EnemyManager>().is_cursor = false;
			enemy.GetComponent<EnemyManager>().SetDirection(RogueLib.DIRECTION.SOUTH, false);
			enemy.GetComponent<EnemyManager>().isDirFixed = true;
			enemy.transform.FindChild("Sprite(Cursor)(Clone)").gameObject.SetActive(false);
		}
	}


	/// <summary>
	/// index keys both itemObjectArray and MapManager.itemDict, so the map item must already be
	/// registered. is_init is true only for generation-time placement, the one case in which the
	/// "born" parameter is honoured.
	/// </summary>
	private void makeItemObject(int index, int x, int y, bool is_init = false)
	{
		// Tiles map to local coordinates with y negated, since rows grow downward: tile (3, 2)
		// becomes (3 * MC_WIDTH, -2 * MC_HEIGHT, 0).
		Vector3 pos							= new Vector3(x * MC_WIDTH, y * -MC_HEIGHT, 0);

		GameObject item						= (GameObject)GameObject.Instantiate(_itemPrefab, pos, Quaternion.identity);
		item.transform.parent				= _mapRoot.transform;
		item.transform.localPosition		= pos;
		item.transform.localScale			= new Vector3(1f, 1f, 1f);

		itemObjectArray[index] = item.gameObject;
		item.GetComponent<ItemSpriteManager>().x = x;
		item.GetComponent<ItemSpriteManager>().y = y;

		UISprite sprite					= item.GetComponent<UISprite>();

		// 画像を設定
		MAP.ITEM.DATA ic = MapManager.Instance.itemDict[index];
		ExcelDataManager excel = ExcelDataManager.Instance;
		ExcelItems.Item iData = excel.GetItemData(ic.excelId);
		// If no atlas matches the map-chip name, the sprite keeps the prefab's atlas and sprite
		// name.
		UIAtlas atlasChip = MapChipsIconManager.Instance.GetAtlas(iData.macpchip);
		if (atlasChip != null)
		{
			sprite.atlas = atlasChip;
			sprite.spriteName = iData.macpchip;
			sprite.MakePixelPerfect();
		}

		// エフェクト追加
		if (iData.fittingType.Contains("money") == true)
		{
			// Contains is a substring test, so any fittingType that includes "money" gets effect
			// 0; all other items get effect 1.
			item.GetComponent<ItemSpriteManager>().SetEffect(0);
		}
		else if (iData.fittingType.Contains("fang") == true)
		{
			item.GetComponent<ItemSpriteManager>().SetEffect(1);
		}
		else
		{
			item.GetComponent<ItemSpriteManager>().SetEffect(1);
		}

		// 生成時処理
		var is_hidden = false;
		// A "hidden" item is still created and registered, but it is shrunk to zero scale, given
		// effect 0 and left off the minimap.
		if (is_init == true)
		{
			JObject json = iData.paramJson;
			if (json != null && json["born"] != null)
			{
				var bornType = iData.paramJson["born"];
				if ((string) bornType == "hidden")
				{
					// ミニマップ非表示
					item.transform.localScale = Vector3.zero;
					item.GetComponent<ItemSpriteManager>().SetEffect(0);
					is_hidden = true;
				}
			}
		}

		// ミニマップへの設置
		if (is_hidden == false)
		{
			miniMapManager.makeItem(ref index, ref x, ref y);
		}	
	}


	/// <summary>
	/// Places an item dropped by the player: it spawns on the player's tile and tweens over 0.3
	/// seconds to (x, y), while ItemSpriteManager receives the destination coordinates at once. It
	/// always uses effect 1 and always goes on the minimap.
	/// </summary>
	private void makeItemObjectFromPlayer(int index, int x, int y)
	{
		// プレイヤーから座標を算出
		PlayerClass pdata				= PlayerManager.Instance.playerClass;
		Vector3 pos2					= new Vector3(pdata.position.x * MC_WIDTH, pdata.position.y * -MC_HEIGHT, 0);

		GameObject item					= (GameObject)GameObject.Instantiate(_itemPrefab, pos2, Quaternion.identity);
		item.transform.parent			= _mapRoot.transform;
		item.transform.localPosition	= pos2;
		item.transform.localScale		= new Vector3(1f, 1f, 1f);

		itemObjectArray[index] = item.gameObject;
		item.GetComponent<ItemSpriteManager>().x = x;
		item.GetComponent<ItemSpriteManager>().y = y;

		// 座標チェック
		Vector3 pos						= new Vector3(x * MC_WIDTH, y * -MC_HEIGHT, 0);
		TweenPosition.Begin(item, 0.3f, pos);

		UISprite sprite					= item.GetComponent<UISprite>();

		// 画像を設定
		MAP.ITEM.DATA ic = MapManager.Instance.itemDict[index];
		ExcelDataManager excel = ExcelDataManager.Instance;
		ExcelItems.Item iData = excel.GetItemData(ic.excelId);
		UIAtlas atlasChip = MapChipsIconManager.Instance.GetAtlas(iData.macpchip);
		if (atlasChip != null)
		{
			sprite.atlas = atlasChip;
			sprite.spriteName = iData.macpchip;
			sprite.MakePixelPerfect();
		}

		// エフェクト追加
		item.GetComponent<ItemSpriteManager>().SetEffect(1);

		// ミニマップへの設置
		miniMapManager.makeItem(ref index, ref x, ref y);
	}


	/// <summary>
	/// Event objects are keyed by tile as y * MAP_WIDTH + x, for example tile (5, 2) gives 2 *
	/// MAP_WIDTH + 5. An existing object whose name matches the prefab is reused; any other is
	/// destroyed and rebuilt.
	/// </summary>
	private void makeEventObject(string goalCommand, int x, int y)
	{
		int id = (y * MapManager.MAP_WIDTH) + x;

		// オブジェクトを生成・特性を設定
		Vector3 pos						= new Vector3(x * MC_WIDTH, y * -MC_HEIGHT, 0);
		bool is_new					= true;
		GameObject goal					= null;

		if (goalObjectArray.ContainsKey(id) == true)
		{
			// is_new stays false even when the old object is destroyed and replaced, so the
			// minimap event is added only the first time a tile gets an event.
			is_new = false;

			// 名前が一致していればそのまま利用
			if (goalObjectArray[id].name == _eventPrefab.name)
			{
				goal					= goalObjectArray[id];
				// イベントのスプライトを取得
				goal.GetComponent<UISprite>().spriteName = _eventPrefab.GetComponent<UISprite>().spriteName;
			}
			else 
			{
				// 名前が違うなら削除して、新しく設置し直し
				Destroy(goalObjectArray[id]);
				goalObjectArray.Remove(id);
			}
		}

		if (goal == null)
		{
			// 他のイベントでリプレースされたかもしれないので、オブジェクトの有無をチェック
			goal						= (GameObject)GameObject.Instantiate(_eventPrefab, pos, Quaternion.identity);
			// Instantiate appends "(Clone)", so the name is reset to the prefab name so that the
			// reuse check above matches next time.
			goal.name					= _eventPrefab.name;
		}
		goal.transform.parent			= _mapRoot.transform;
		goal.transform.localPosition	= pos;
		goal.transform.localScale		= Vector3.one;

		if (goalObjectArray.ContainsKey(id) == false)
		{
			goalObjectArray.Add(id, goal);
		}

		UISprite event_sprite			= goal.GetComponent<UISprite>();
		UIAtlas atlasChip;
		// リプレース用の設定
		JObject json = JsonConvert.DeserializeObject<JObject>(goalCommand);
		// goalCommand must be JSON with a "type" field; without it json["type"] is null and
		// ToString throws. Types other than the two handled keep the sprite already set.
		switch (json["type"].ToString())
		{
			// マジックゲート
			case "magicgate":
				{
					event_sprite.spriteName = "goal";
					stairGuide.text = StringManager.GetString("A16");

					// ゴールエフェクト
					if (Configure.GetBool("Game.GoalEffect", false) == true)
					{
						// The goal effect loads asynchronously and is attached under the event
						// sprite only when the ResourceCache observable delivers it.
						ResourceCache.Create<GameObject>("EffectExtensionMapGoal").Subscribe
						(
							instance =>
							{
								instance.transform.parent = event_sprite.gameObject.transform;
								instance.transform.localPosition = Vector3.zero;
								instance.transform.localScale = Vector3.one;
								instance.SetActive(true);
							}
						);
					}
				}
				break;

			// 階段
			case "stairs":
				{
					// isStairUp selects both the stair sprite and the guide text.
					if (isStairUp == true)
					{
						event_sprite.spriteName = "mc_stair_up";
						stairGuide.text = StringManager.GetString("A17");
					}
					else
					{
						event_sprite.spriteName = "mc_stair_down";
						stairGuide.text = StringManager.GetString("A18");
					}
				}
				break;
		}

		// スプライトを変更したので再設定
		atlasChip = MapChipsIconManager.Instance.GetAtlas(event_sprite.spriteName);
		if (atlasChip != null)
		{
			event_sprite.atlas = atlasChip;
			event_sprite.MakePixelPerfect();
		}

		// 新規のときだけミニマップ上に設置
		if (is_new == true)
		{
			int type = 1;
			miniMapManager.makeEvent(ref type, ref x, ref y);
		}
	}


	/// <summary>
	/// Traps are keyed by tile like events; an existing entry for the tile is overwritten with the
	/// new object. The map cell at (x, y) must already hold trapExcelId, since the sprite is chosen
	/// from that trap's data.
	/// </summary>
	private void makeTrapObject(int trapId, int x, int y)
	{
		// オブジェクトを生成・特性を設定
		Vector3 pos						= new Vector3(x * MC_WIDTH, y * -MC_HEIGHT, 0);

		GameObject trap					= (GameObject)GameObject.Instantiate(_trapPrefab, pos, Quaternion.identity);
		trap.transform.parent			= _mapRoot.transform;
		trap.transform.localPosition	= pos;
		trap.transform.localScale		= new Vector3(1f, 1f, 1f);

		int id = (y * MapManager.MAP_WIDTH) + x;

		if (trapObjectArray.ContainsKey(id) == true)
		{
			trapObjectArray[id]			= trap.gameObject;
		}
		else
		{
			trapObjectArray.Add(id, trap.gameObject);
		}

		UISprite sprite					= trap.GetComponent<UISprite>();
		trap.GetComponent<ItemSpriteManager>().SetEffect(0);

		// 画像を設定
		ExcelDataManager excel = ExcelDataManager.Instance;
		MapManager mm = MapManager.Instance;
		ExcelTraps.Trap tData = excel.GetTrapData(mm.mapArray[x, y].trapExcelId);
		// driverName selects the trap type; SPECIAL traps read "trap_sprite" from driverParameter
		// JSON, falling back to "mc_trap01". Types not listed keep the prefab's sprite name.
		MAP.TRAP.TYPE type = MAP.TRAP.Trap.getType(tData.driverName);
		switch (type)
		{
			case MAP.TRAP.TYPE.SPECIAL:
				JToken json = JToken.Parse(tData.driverParameter);
				string trapSprite = json.GetOrDefault<string>("trap_sprite", "mc_trap01"); // トラップ画像の名前
				sprite.spriteName = trapSprite;
				break;

			case MAP.TRAP.TYPE.LANDMINE:
				sprite.spriteName = "mc_trap01";
				break;

			case MAP.TRAP.TYPE.RUST:
				sprite.spriteName = "mc_trap02";
				break;

			case MAP.TRAP.TYPE.SLEEPINGGAS:
				sprite.spriteName = "mc_trap03";
				break;

			case MAP.TRAP.TYPE.POISON:
				sprite.spriteName = "mc_trap04";
				break;

			case MAP.TRAP.TYPE.TELEPORTATION:
				sprite.spriteName = "mc_trap05";
				break;

			case MAP.TRAP.TYPE.PIT:
				sprite.spriteName = "mc_trap06";
				break;

			case MAP.TRAP.TYPE.BEARTRAP:
				sprite.spriteName = "mc_trap07";
				break;

			case MAP.TRAP.TYPE.EXPLOSION:
				sprite.spriteName = "mc_trap08";
				break;

			case MAP.TRAP.TYPE.TELEPORTATIONENSURE:
				sprite.spriteName = "mc_trap09";
				break;
		}

		UIAtlas atlasChip = MapChipsIconManager.Instance.GetAtlas(sprite.spriteName);
		if (atlasChip != null)
		{
			sprite.atlas = atlasChip;
		}
		// MakePixelPerfect runs whether or not an atlas was found.
		sprite.MakePixelPerfect();
		// The trap starts inactive, so it is not drawn on the map at creation, yet its minimap
		// entry is still made.
		trapObjectArray[id].SetActive(false);

		// ミニマップへの配置
		miniMapManager.makeTrap(ref id, ref x, ref y);
	}


	/// <summary>
	/// The effect is stored by tile key and is not added to the minimap.
	/// </summary>
	private void makeEffectObject(int index, int x, int y)
	{
		Vector3 pos						= new Vector3(x * MC_WIDTH, y * -MC_HEIGHT, 0);

		GameObject effect				= (GameObject)GameObject.Instantiate(_effectHelheimPrefab, pos, Quaternion.identity);
		effect.transform.parent			= _mapRoot.transform;
		effect.transform.localPosition	= pos;
		effect.transform.localScale		= Vector3.one;

		int id = (y * MapManager.MAP_WIDTH) + x;

		if (effectObjectArray.ContainsKey(id) == true)
		{
			effectObjectArray[id]			= effect.gameObject;
		}
		else
		{
			effectObjectArray.Add(id, effect.gameObject);
		}
	}


	/// <summary>
	/// Markers are stored by the caller's index and start inactive.
	/// </summary>
	public void makeMarkerObject(int index, int x, int y)
	{
		Vector3 pos						= new Vector3(x * MC_WIDTH, y * -MC_HEIGHT, 0);

		GameObject marker				= (GameObject)GameObject.Instantiate(_markerPrefab, pos, Quaternion.identity);
		marker.transform.parent			= _mapRoot.transform;
		marker.transform.localPosition	= pos;
		marker.transform.localScale		= new Vector3(1f, 1f, 1f);

		markerObjectArray[index]			= marker.gameObject;
		markerObjectArray[index].SetActive(false);
	}
		
	/// <summary>
	/// 次の階層へ進む（時間経過あり）
	/// </summary>
	public void StairDown()
	{
		// ゲームの情報更新を停止するため
		RogueEngine.Instance.StateSaveDisable();
		// State saving is disabled before any UI is torn down, so no save is taken while the floor
		// is changing.
		isFloorStartWait = true;

		AndroidBackKeyManager.Clear();

		SoundManager.StopSE("pinch");
		_playerManager.UnsetSweat();
		HideBraveCursor();

		miniMapManager.SetActive(false);
		closeMessageWindow(true);

		_uiController.SetActiveUI(false);

		_dialogStair.SetActive(false);
		_bosshpGaugeController.transform.parent.gameObject.SetActive(false);

		// After the stage advances, a stageId of 0 selects the dungeon-clear path; any other value
		// continues to the next floor.
		RogueEngine.Instance.GoalForDungeonClear();
		RogueEngine.Instance.UpdateNextStage();

		// クリア
		if (RogueEngine.Instance.Stage.stageId == 0)
		{
			// クリア状態
			RogueEngine.Instance.SystemData.isClear = true;

			// データ経由でセーブ
			if (TutorialController.isTutorial == false)
			{
				// Saving is enabled only long enough to write the cleared state, then disabled
				// again; tutorials skip this save.
				RogueEngine.Instance.StateSaveEnable();
				RogueEngine.Instance.StateSave();
				RogueEngine.Instance.StateSaveDisable();
			}

			_playerManager.SetGet(string.Empty);

			m_effectCreator.MakeDungeonOut();
			SoundManager.StopBGM(0);
			makeResultData("最深部へ到達して、登って帰還した。");
			// nextSceneResult waits 7 seconds before wiping to the result scene.
			StartCoroutine(nextSceneResult());
		}
		else
		{
			SoundManager.PlaySE("floorNew");
			makeEffectFadeOut();
			StairDownDirect();
		}
	}

	/// <summary>
	/// 次の階層で飛ばされてきた（時間経過あり、クリア無し、リセット時の処理）
	/// </summary>
	public void StairReset()
	{
		// Performs the same UI teardown as StairDown but does not disable saving, does not advance
		// the stage and leaves the boss gauge alone, then continues straight to the next floor.
		isFloorStartWait = true;
		AndroidBackKeyManager.Clear();

		SoundManager.StopSE("pinch");
		_playerManager.UnsetSweat();
		HideBraveCursor();

		miniMapManager.SetActive(false);
		closeMessageWindow(true);

		_uiController.SetActiveUI(false);

		_dialogStair.SetActive(false);

		SoundManager.PlaySE("floorNew");
		makeEffectFadeOut();
		StairDownDirect();
	}

	/// <summary>
	/// 次の階層に落ちる（時間経過あり）
	/// </summary>
	public virtual void FallDown()
	{
		// Starts the fade first and plays no sound; unlike StairDown it neither disables saving
		// nor sets isFloorStartWait, but it advances the stage in the same order.
		makeEffectFadeOut();

		_uiController.SetActiveUI(false);

		_dialogStair.SetActive(false);
		HideBraveCursor();

		RogueEngine.Instance.GoalForDungeonClear();
		RogueEngine.Instance.UpdateNextStage();

		StairDownDirect();
	}

	/// <summary>
	/// 次の階層に飛ばされる（時間経過あり）
	/// </summary>
	public void StairDownDirect()
	{
		// The engine's facing and the player view's facing are both reset to south so that they
		// agree on the new floor.
		RogueEngine.Instance.GoalForStageClear();

		// プレイヤーを下向きに戻す
		RogueEngine.Instance.PlayerDirection(DIRECTION.SOUTH);
		_playerManager.SetDirection(DIRECTION.SOUTH);

		StartCoroutine(nextFloor());
	}

	/// <summary>
	/// 次の階層にワープしてきたことによるエフェクト後のシーン遷移
	/// 時間経過があるときは使わない
	/// </summary>
	private IEnumerator waitCutinEnd()
	{
		// Waits 0.2 seconds, removes the fade made by makeEffectFadeOut, then waits 1.5 seconds
		// more, so the floor start is released after about 1.7 seconds.
		yield return new WaitForSeconds(0.2f);

		// フェードを消去
		if (_fadeoutObject != null)
		{
			Destroy(_fadeoutObject);
			_fadeoutObject = null;
		}

		yield return new WaitForSeconds(1.5f);

		isFloorStartWait = false;
	}

	/// <summary>
	/// Exits in priority order: an auto-load skips everything; otherwise a story for the stage,
	/// then the final-stage greeting, then a random tip. Each path past the auto-load clears
	/// isFloorStartWait and sets isFairyStartWait.
	/// </summary>
	private IEnumerator dispFairyStart(bool effect_wait)
	{
		// オートロードから再開時はスキップ
		if (isAutoLoaded == true)
		{
			isFloorStartWait = false;
			isFairyStartWait = false;
			yield break;
		}

		yield return new WaitForSeconds(0.2f);

		// フェードを消去
		if (_fadeoutObject != null)
		{
			Destroy(_fadeoutObject);
			_fadeoutObject = null;
		}

		if (effect_wait == true)
		{
			yield return new WaitForSeconds(1.5f);
		}

		// ストーリー演出再生
		if (StoryManager.instance.MakeStory("SO:S" + RogueEngine.Instance.Stage.stageId))
		{
			isFloorStartWait = false;
			isFairyStartWait = true;
			yield break;
		}

		string message = string.Empty;
		// 最終ステージになったら、表示する。
		if (stageNo == maxStageNo)
		{
			fairyDialog.ClearMessage();
			message = RogueEngine.Instance.GetStageTitle() + "じゃ。\n気を引き締めるんじゃ！";
			fairyDialog.AddMessage(message);
			fairyDialog.Play(true, true, true, false,false,true);
			isFloorStartWait = false;
			isFairyStartWait = true;
			yield break;
		}

		// tipsとして表示するものを、テーブル化する。
		fairyDialog.ClearMessage();
		yield return new WaitForSeconds(2.5f);
		List<string> tips_table = new List<string>();
		for (int no = 0; no < 20; no++)
		{
			// D4 pads the number, so the keys run from "Fairy:TWEET0000" to "Fairy:TWEET0019";
			// null or empty entries are skipped.
			string tips_record = StringManager.GetString("Fairy:TWEET" + no.ToString("D4"));
			if (tips_record != null && tips_record != string.Empty)
			{				
				tips_table.Add(tips_record);
			}
		}

		// テーブルからランダム抽出して、表示する。
		if (tips_table.Count > 0)
		{
			// Random.Range with int arguments excludes the maximum, so the index falls within 0 to
			// Count - 1. If no tips exist, an empty message is still played.
			string tips_target = tips_table[UnityEngine.Random.Range(0, tips_table.Count)];
			message += tips_target;
		}

		fairyDialog.AddMessage(message);
		fairyDialog.Play(true, true, true, true,false,true);

		isFloorStartWait = false;
		isFairyStartWait = true;
	}

	/// <summary>
	/// 次の階層への進行を実施
	/// </summary>
	/// <returns></returns>
	private IEnumerator nextFloor()
	{
		// ペットの動作終了を待つ
		yield return new WaitForSeconds(2.5f);

		// プログレス：70
		progressNumber = 70;

		// 完了状態：false
		IsPrepareGame = true;
		// floorResetCoroutine1 is expected to clear IsPrepareGame; the loop below checks it once
		// per frame until then.
		IsPrepareGameError = false;

		StartCoroutine(floorResetCoroutine1());

		while (IsPrepareGame)
		{
			yield return null;
		}

		if (IsPrepareGameError == true)
		{
			// エラー表示
			ShowErrorDialog("ERR:" + progressNumber);
			// The error code carries the progress reached, for example "ERR:70" if the reset
			// stopped before changing progressNumber.
			yield break;
		}

		// Saving is enabled in every case, but a state save is written only outside the tutorial.
		RogueEngine.Instance.StateSaveEnable();
		if (TutorialController.isTutorial == false)
		{
			RogueEngine.Instance.StateSave();
		}
		BraveChainGuage.instance.Guage = 0;

		// 次の階層へステージ切り替え
		progressNumber = 80;
		// progressNumber moves 70, then 80, then 100 as the floor is prepared.
		prepareGame();
		progressNumber = 100;
	}


	/// <summary>
	/// Returns to the home scene after 0.5 seconds, deleting the saved run state and setting
	/// is_view_tips for the next session.
	/// </summary>
	private IEnumerator nextScene()
	{
		_uiController.SetActiveUI(false);
		_loadingObject.SetActive(true);

		yield return new WaitForSeconds(0.5f);

		// ゲームの情報更新を解除
		RogueEngine.Instance.StateDelete();

		// 次回遊ぶと最初からになる
		PellevoLib.CS.PlayerPrefs.SetBool("is_view_tips", true);
		PellevoLib.CS.PlayerPrefs.Flush();

		SetTimeScale(MOVE_PLAYER_MODE.RESET);

		changeScene.gameObject.SetActive(true);
		changeScene.StartLoadScene("02_Home", true);
	}

	/// <summary>
	/// Same flow as nextSceneResult but with a 3.5 second lead-in; both wait for startResultRequest
	/// to clear isRequest before leaving for the result scene.
	/// </summary>
	private IEnumerator nextSceneResultFangGet()
	{
		_uiController.SetActiveUI(false);
		yield return new WaitForSeconds(3.5f);

		// BGMをフェードアウト
		SoundManager.FadeoutBGM(0);

		// 疲労SE停止
		SoundManager.StopSE("pinch");

		makeWipeOut("wipe_dragon");
		yield return new WaitForSeconds(0.8f);

		//リザルトデータ作成リクエスト
		startResultRequest();
		while (isRequest == true)
		{
			yield return null;
		}

		// ゲームの情報更新を解除
		RogueEngine.Instance.StateDelete();

		// 次回遊ぶと最初からになる
		PellevoLib.CS.PlayerPrefs.SetBool("is_view_tips", true);
		PellevoLib.CS.PlayerPrefs.Flush();

		SetTimeScale(MOVE_PLAYER_MODE.STOP);

		changeScene.gameObject.SetActive(true);
		changeScene.StartLoadScene("04_Result", true);
	}

	private IEnumerator nextSceneResult()
	{
		_uiController.SetActiveUI(false);
		yield return new WaitForSeconds(7f);

		// BGMをフェードアウト
		SoundManager.FadeoutBGM(0);

		// 疲労SE停止
		SoundManager.StopSE("pinch");

		makeWipeOut("wipe_dragon");
		yield return new WaitForSeconds(0.8f);

		//リザルトデータ作成リクエスト
		startResultRequest();
		while (isRequest == true)
		{
			yield return null;
		}
		
		// 次回遊ぶと最初からになる
		PellevoLib.CS.PlayerPrefs.SetBool("is_view_tips", true);
		PellevoLib.CS.PlayerPrefs.Flush();

		// ゲームの情報更新を解除
		RogueEngine.Instance.StateDelete();

		SetTimeScale(MOVE_PLAYER_MODE.STOP);
        
		changeScene.gameObject.SetActive(true);
		changeScene.StartLoadScene("04_Result", true);
	}

	/// <summary>
	/// Reloads the game scene from scratch behind the loading overlay.
	/// </summary>
	public void RestartGame()
	{
		_loadingObject.SetActive(true);

		changeScene.gameObject.SetActive(true);
		changeScene.StartLoadScene("03_Game", true);
	}


	public virtual bool IsGameOver()
	{
		// With no game-over dialog assigned, the method returns false even when is_gameover is
		// set.
		if (_dialogGameOver == null)
		{
			return false;
		}

		return (_dialogGameOver.activeSelf == true || is_gameover == true);
	}

	/// <summary>
	/// Closes the game-over dialog and hides the UI before the fairy message plays.
	/// </summary>
	public void OpenDialogBring()
	{
		SoundManager.PlaySE("button_on");

		_dialogGameOver.GetComponent<DialogGameOver>().CloseDialog();
		_dialogGameOver.SetActive(false);
		_uiController.SetActiveUI(false);

		fairyDialog.IsTutorial = false;
		fairyDialog.ClearMessage();
		fairyDialog.AddMessage(  "残念じゃったのぅ、ドラン。\n"
							   + "竜のエメラルドの力で、\n"
							   + "大事なアイテムは持ち帰れるぞ。"
							   );
		fairyDialog.Play(false,false,true,false,false,false);
	}


	public void makeEffectPickup()
	{
		Vector3 pos = effectPickup.transform.localPosition;
		GameObject instance						= (GameObject)GameObject.Instantiate(effectPickup, pos, Quaternion.identity);
		instance.transform.parent				= _effectUIRoot.transform;
		instance.transform.localPosition		= pos;
		instance.transform.localScale			= new Vector3(1f, 1f, 1f);

		// Invoke looks the method up by name, so renaming playBagAnime would make the bag
		// animation silently stop playing.
		Invoke("playBagAnime", 0.5f);
	}

	private void playBagAnime()
	{
		// Resetting first makes the scale tween replay from its start on every pickup.
		spriteBag.GetComponent<TweenScale>().ResetToBeginning();
		spriteBag.GetComponent<TweenScale>().PlayForward();
	}


	/// <summary>
	/// The number effect sits at the origin of the given map_floor; makeEffectPickupGold2 instead
	/// places it at tile (x, y) under _effectUIRoot.
	/// </summary>
	public void makeEffectPickupGold(GameObject map_floor, int gold_number = 0)
	{
		// 金額エフェクト
		Vector3 pos = new Vector3(0, 0, 0);
		GameObject effect_number						= (GameObject)GameObject.Instantiate(_goldNumber, pos, Quaternion.identity);
		effect_number.transform.parent					= map_floor.transform;
		effect_number.transform.localPosition			= pos;
		effect_number.transform.localScale				= new Vector3(1f, 1f, 1f);
		effect_number.GetComponent<DispNumber>().SetNumber(gold_number);

		// パーティクル
		GameObject instance = (GameObject)GameObject.Instantiate(particleGetGold);
		instance.transform.parent = _effectUIRoot.transform;
		instance.transform.localPosition = Vector3.zero;
		instance.transform.localScale = Vector3.one;
	}

	public void makeEffectPickupGold2(int x, int y, int gold_number = 0)
	{
		// 金額エフェクト
		Vector3 pos = new Vector3(x * MC_WIDTH, y * -MC_HEIGHT, 0);
		GameObject effect_number						= (GameObject)GameObject.Instantiate(_goldNumber, pos, Quaternion.identity);
		effect_number.transform.parent					= _effectUIRoot.transform;
		effect_number.transform.localPosition			= pos;
		effect_number.transform.localScale				= new Vector3(1f, 1f, 1f);
		effect_number.GetComponent<DispNumber>().SetNumber(gold_number);

		// パーティクル
		GameObject instance = (GameObject)GameObject.Instantiate(particleGetGold);
		instance.transform.parent = _effectUIRoot.transform;
		instance.transform.localPosition = Vector3.zero;
		instance.transform.localScale = Vector3.one;
	}


	public void makeEffectFadeOut()
	{
		Vector3 pos							= effectFadeOut.transform.localPosition;
		GameObject effect					= (GameObject)GameObject.Instantiate(effectFadeOut, pos, Quaternion.identity);
		effect.transform.parent				= _fadeoutPanel.transform;
		effect.transform.localPosition		= pos;
		effect.transform.localScale			= new Vector3(1f, 1f, 1f);

		// The reference is kept so that waitCutinEnd or dispFairyStart can destroy this fade
		// later; a second call replaces the stored reference.
		_fadeoutObject						= effect;
	}


	public virtual void NextMessage()
	{
		// Resumes the engine only if MessageWait paused it, and clears the flag so a repeated call
		// does nothing.
		if (is_message_wait == true)
		{
			RogueEngine.Instance.Run();
			is_message_wait = false;
		}
	}

	public virtual void MessageWait(float wait_time = 0.6f)
	{
		// While a wait is active, further calls are ignored, so the first call's start time and
		// duration stay in effect.
		if (is_message_wait == false)
		{
			_uiController.SetHalfActiveUI(false);
			RogueEngine.Instance.Pause();

			is_message_wait = true;
			messageWaitStartTime = Time.time;
			messageWaitDurationTime = wait_time;
		}
	}


	public void SetLightMapMove()
	{
		// Nothing is refreshed during a warp.
		if (_playerManager.IsWarp == true)
		{
			return;
		}

		PlayerClass pc = PlayerManager.Instance.playerClass;
		int gx = pc.position.x;
		int gy = pc.position.y;

		MapManager mm = MapManager.Instance;
		int roomNo = mm.mapArray[gx, gy].roomNo;
		byte isDoorBit = mm.mapArray[gx, gy].isDoorBit;

		ShowAllEnemys();

		CreatePlayerViewArea();
		ShowItems();
		ShowGoals ();

		// A door tile or roomNo 0 counts as an aisle; inRoomNo is reset to -1 so that entering any
		// room afterwards triggers SetRoom again.
		if (isDoorBit != 0)
		{
			inRoomNo = -1;
			darkMapManager.SetAisle();
			return;
		}

		if (roomNo == 0)
		{
			inRoomNo = -1;
			darkMapManager.SetAisle();
			return;
		}

		_playerManager.SetAutoMoveButton(false);

		// SetRoom runs only on a change of room: moving around inside room 3 calls it once, while
		// going out to an aisle and back calls it again.
		if (inRoomNo != roomNo)
		{
			inRoomNo = roomNo;
			darkMapManager.SetRoom(inRoomNo);
		}
	}


	public void ShowAllEnemys()
	{
		if (_playerManager.IsWarp == true)
		{
			return;
		}

		MapManager mm = MapManager.Instance;
		// An enemy counts as in view when its tile has a nonzero isViewmapBit; enemyNo is passed
		// as the object slot.
		foreach (int eid in RogueLib.EnemyManager.Instance.actionList)
		{
			EnemyClass enemyClass	= RogueLib.EnemyManager.Instance.enemyClasses[eid];
			bool isView				= false;
			if (mm.mapArray[enemyClass.position.x, enemyClass.position.y].isViewmapBit != 0)
			{
				isView = true;
			}
			ShowEnemy(enemyClass, enemyClass.enemyNo, isView);
		}
	}

	/// <summary>
	/// 敵を表示する
	/// </summary>
	/// <param name="enemyData"></param>
	/// <param name="eid"></param>
	/// <param name="show"></param>
	public virtual void ShowEnemy(EnemyClass enemyData, int eid, bool show)
	{
		PlayerClass pc          = PlayerManager.Instance.playerClass;
		if (enemyObjectArray[eid] == null)
		{
			return;
		}

		// 表示可能条件
		bool can_show = show;
		// Night eye skips all three hiding rules: invisibility, unrevealed TRAP and unrevealed
		// TRAPGOLD.
		if (can_show == true && pc.IsNightEye == false)
		{
			// パッシブ「姿隠し」
			if (enemyData.IsInvisible == true)
			{
				can_show = false;
			}

			// 罠
			if (enemyData.IsDriverParam("TRAP") == true && enemyData.IsRevelation == false)
			{
				can_show = false;
			}

			// 金の涙が輝く宝箱
			if (enemyData.IsDriverParam("TRAPGOLD") == true && enemyData.IsRevelation == false)
			{
				can_show = false;
			}
		}

		if (can_show == true)
		{
			// 見えている
			bool isVisible = enemyObjectArray[eid].GetComponent<EnemyManager>().SetVisible();
			// The minimap entry follows the result of SetVisible on the scene object.
			if (isVisible == false || (enemyData.IsInvisible == true && pc.IsNightEye == false))
			{
				// 暗闇時代？かくれんぼ系で見えている
				miniMapManager.showEnemy(eid, false);
			}
			else
			{
				miniMapManager.showEnemy(eid, true);
			}
		}
		else
		{
			// 見えない
			enemyObjectArray[eid].GetComponent<EnemyManager>().SetHidden();

			// When the tile is in view but the enemy is hidden by a rule, its dummy sprite (if
			// present) is shown in its place.
			if (show == true && enemyObjectArray[eid].GetComponent<EnemyManager>().dummySprite != null)
			{
				enemyObjectArray[eid].GetComponent<EnemyManager>().dummySprite.SetActive(true);
			}

			// ミニマップ更新
			if (enemyData.IsInvisible == true)
			{
				// Minimap priority for hidden enemies: invisibility, then IsMinimap, then enemy
				// eye, and otherwise the entry is hidden.
				if (pc.IsNightEye == true)
				{
					miniMapManager.showEnemyOutofItem(eid, true);
				}
				else
				{
					miniMapManager.showEnemyOutofItem(eid, false);
				}
			}
			else if (enemyData.IsMinimap == true)
			{
				miniMapManager.showEnemy(eid, true);
			}
			else if (pc.IsEnemyEye == true)
			{
				miniMapManager.showEnemyOutofItem(eid, true);
			}
			else
			{
				miniMapManager.showEnemy(eid, false);
			}
		}
	}
}
