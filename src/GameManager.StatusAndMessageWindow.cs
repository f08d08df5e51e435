/*
 * Covers GameManager's status display, message window timing, field of view, effects, skills, end
 * of game and Lua-callable helpers. UpdateStatusParam first copies status values into the now_*
 * fields, then updateStatus draws them; UpdateStatusAll does both steps. CreatePlayerViewArea
 * rebuilds visibility into viewFlag. ShowItems and ShowGoals then turn objects on when their cell
 * is in view or already mapped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;
using RogueLib;

// 状態表示、メッセージ窓、見える範囲、リザルト送信
public partial class GameManager : MonoSingleton<GameManager>
{
	// リザルト送信の応答を受ける
	private sealed partial class wu {
		/// <summary>
		/// Set to this GameManager wherever a wu is created here.
		/// </summary>
		internal GameManager fqj;
		/// <summary>
		/// Holds the player's gold at the moment the result request starts.
		/// </summary>
		internal int item_gold;
	}

	#region メッセージ窓
	private void openMessageWindow()
	{
		this.messageWindow.SetActive(true);
		this.is_close_message_window = false;
		// Opening cancels any pending close and restarts the minimum display time.
		this.messageDispStartTime = Time.time;
	}

	// 表示してから messageDispDurationTime 経つまでは閉じずに予約する
	private void closeMessageWindow(bool immediate = false)
	{
		// With a start of 10.0 and a duration of 2.0, a call at 11.0 only sets the pending flag. A
		// call at 12.1, or a call with immediate true, hides the window.
		this.is_close_message_window = !immediate && Time.time < this.messageDispStartTime + this.messageDispDurationTime;
		if (!this.is_close_message_window)
		{
			this.messageWindow.SetActive(false);
		}
	}

	private void checkMessageWindow()
	{
		if (this.is_close_message_window)
		{
			// Retries a pending close, so the window hides once the display time has passed.
			this.closeMessageWindow(false);
		}
	}
	#endregion

	#region ステータス
	// プレイヤーの今の値を控える
	public void UpdateStatusParam(int rest_turn)
	{
		PlayerClass player = PlayerManager.Instance.playerClass;
		// Only these five values are copied; attack and defense are read live when drawn.
		this.now_level = player.level;
		this.now_hitpoint = player.hitPoint;
		this.now_maxhitpoint = player.maxHitPoint;
		this.now_gold = player.gold;
		this.now_fang = player.fang;
	}

	public void UpdateStatusNow()
	{
		this.UpdateStatusParam(this.last_rest_turn);
	}

	private void updateStatusNow()
	{
		this.UpdateStatusNow();
	}

	// 控えた値をラベルとゲージに出す
	private void updateStatus(int rest_turn = 0)
	{
		PlayerClass player = PlayerManager.Instance.playerClass;
		this.labelStatus.text = "Lv" + this.now_level;
		this.labelMaxHP.text = this.now_hitpoint + "/" + this.now_maxhitpoint;
		this._hpGaugeController.SetMaxHP(this.now_maxhitpoint);
		this._hpGaugeController.SetNowHP(this.now_hitpoint);
		this.labelAttack.text = player.attack.ToString();
		this.labelDefense.text = player.defense.ToString();
		this.labelGold.text = this.now_gold.ToString();
		this.labelFang.text = this.now_fang.ToString();
		// The rest-turn label is rewritten only when the value changes.
		if (rest_turn != this.last_rest_turn)
		{
			this.labelRestTurn.text = rest_turn.ToString();
			this.last_rest_turn = rest_turn;
		}
		this.updateItemInfo();
		this.updateArrowInfo();
	}

	public void UpdateStatusAll()
	{
		this.UpdateStatusNow();
		this.updateStatus(this.last_rest_turn);
		this._playerManager.UpdateStatusIcon(null);
	}

	private void updateItemInfo()
	{
		int count = 0;
		foreach (var bag in PlayerManager.Instance.playerClass.bag)
		{
			// Empty slots, whether null or with excelId 0, are not counted.
			if (bag != null && bag.excelId != 0)
			{
				count++;
			}
		}
		this.labelItem.text = count.ToString();
	}

	private void updateArrowInfo()
	{
		this.labelArrow.text = PlayerManager.Instance.playerClass.arrow.ToString();
	}

	// 足元に拾える物か罠かゴールがあるときだけ足元ボタンを出す
	public void UpdateFootOnButton()
	{
		POINT p = PlayerManager.Instance.playerClass.position;
		RogueLib.MAP.FLOOR cell = MapManager.Instance.mapArray[p.x, p.y];
		// A trap counts only when its view bit is set, so a hidden trap keeps the button off.
		bool trap = cell.trapExcelId != 0 && cell.isViewTrapBit != 0;
		this.footonButton.SetActive(cell.itemNo != 0 || trap || !string.IsNullOrEmpty(cell.goalCommand));
	}
	#endregion

	#region 見える範囲
	// プレイヤーのいる部屋の床。通路なら周り 1 マス
	private void CreatePlayerViewArea()
	{
		MapManager mm = MapManager.Instance;
		POINT p = PlayerManager.Instance.playerClass.position;
		int roomNo = mm.mapArray[p.x, p.y].roomNo;
		for (int y = 0; y < MapManager.MAP_HEIGHT; y++)
		{
			for (int x = 0; x < MapManager.MAP_WIDTH; x++)
			{
				bool near = Math.Abs(x - p.x) <= 1 && Math.Abs(y - p.y) <= 1;
				// In a corridor (roomNo 0), only the 3×3 block around the player is visible: a
				// player at (5,5) sees x and y from 4 to 6. In a room, every cell of that room
				// counts as well.
				this.viewFlag[x, y] = near || (roomNo != 0 && mm.mapArray[x, y].roomNo == roomNo);
			}
		}
	}

	private bool IsViewed(int x, int y)
	{
		// Cells that are already mapped stay visible after the player leaves them.
		return this.viewFlag[x, y] || MapManager.Instance.mapArray[x, y].isViewmapBit != 0;
	}

	private void ShowItems()
	{
		foreach (GameObject item in this.itemObjectArray)
		{
			if (item != null)
			{
				ItemSpriteManager sprite = item.GetComponent<ItemSpriteManager>();
				// The position comes from each object's ItemSpriteManager x and y.
				item.SetActive(this.IsViewed(sprite.x, sprite.y));
			}
		}
	}

	// ゴールは y * 42 + x で持っている
	private void ShowGoals()
	{
		foreach (var pair in this.goalObjectArray)
		{
			// A key of y*MAP_WIDTH+x splits back into x by the remainder and y by the quotient.
			pair.Value.SetActive(this.IsViewed(pair.Key % MapManager.MAP_WIDTH, pair.Key / MapManager.MAP_WIDTH));
		}
	}

	// マップのゴールを作り直す
	public void ReUpdateGoal()
	{
		MapManager mm = MapManager.Instance;
		for (int y = 0; y < MapManager.MAP_HEIGHT; y++)
		{
			for (int x = 0; x < MapManager.MAP_WIDTH; x++)
			{
				if (!string.IsNullOrEmpty(mm.mapArray[x, y].goalCommand))
				{
					// A goal object is made for every cell that has a goal command, and visibility
					// is applied after the loop.
					this.makeEventObject(mm.mapArray[x, y].goalCommand, x, y);
				}
			}
		}
		this.ShowGoals();
	}
	#endregion

	#region 演出
	// 縦横 1 マスより遠い（斜めやワープ）ときは √2 倍かける
	protected float CalcModeDemoDurationTime(bool far)
	{
		// 0.21 is about 0.15 times √2.
		return far ? 0.21f : 0.15f;
	}

	private IEnumerator playSoundWait(float wait, string target)
	{
		yield return new WaitForSeconds(wait);
		SoundManager.PlaySE(target);
	}

	// 罠の演出。ワープの罠は少し後にワープの演出も出す
	private IEnumerator makeTrapEffect(RogueLib.MAP.TRAP.TYPE trap_type)
	{
		MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one);
		if (trap_type == RogueLib.MAP.TRAP.TYPE.TELEPORTATION || trap_type == RogueLib.MAP.TRAP.TYPE.TELEPORTATIONENSURE)
		{
			// A teleport trap takes 1.0 second in all; any other trap takes 0.4.
			yield return new WaitForSeconds(0.6f);
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("69_EffectTrapTeleport", Vector3.one);
		}
		yield return new WaitForSeconds(0.4f);
	}

	private void makeWipeOut(string name)
	{
		MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot(name, Vector3.one);
	}
	#endregion

	#region スキル
	// スキルの JSON を from から dir へ使う
	public void ExecuteSkill(string skillJson, POINT from, DIRECTION dir, SpecialScope.TargetType targetType, MonsterFang fang)
	{
		Special special = SpecialUtil.CreateSpecialFromSkillJson(JsonConvert.DeserializeObject<JObject>(skillJson), MapManager.Instance, targetType, fang);
		// Targets are found by the special's own scope, starting from the given cell and looking
		// in the given direction.
		special.Execute(from, special.Scope.FindTargets(from, dir), dir);
	}

	// デバッグ：装備している 1 番目の牙のスキルを使う
	public void UseMonsterSkill()
	{
		PlayerManager.Instance.setSkill(0);
	}

	public void PrepareTutorial()
	{
		// Runs only if Lua defines the hook, so a missing hook is skipped without an error.
		if (ScriptMachine.Instance.HasFunction("Hooks.PrepareTutorial"))
		{
			ScriptMachine.Instance.Execute("Hooks.PrepareTutorial");
		}
	}
	#endregion

	#region 画面
	public bool isRetired
	{
		get { return this.is_retired; }
	}

	// 全体マップを出しているか
	public bool IsDispMap
	{
		get { return this.miniMapManager.gameObject.activeSelf; }
	}

	// fang_no 番目（1 から）の牙のスキルの窓
	public void OpenActiveSkillWindow(int fang_no)
	{
		// The dialog object is activated before it is filled and told to show.
		this.dialogActiveSKill.SetActive(true);
		var dialog = this.dialogActiveSKill.GetComponent<ActiveSkillDialogManager>();
		dialog.SetMonsterSkill(fang_no);
		dialog.OnShow();
	}

	public void PlusGold(int gold)
	{
		PlayerManager.Instance.playerClass.AddGold(gold);
		// A full status refresh shows the gold change at once.
		this.UpdateStatusAll();
	}

	// 持ち物の説明を読んでいる間はオートを止める
	public void OpenItemDetailDialog()
	{
		if (this.IsAutoPlayFlag)
		{
			this.OnAutoButton();
		}
	}
	#endregion

	#region 終了
	// あきらめて帰還する。持ち帰った分はリザルトで見せる
	public void Retire()
	{
		// isRetired reports true from here on.
		this.is_retired = true;
		StartCoroutine(this.nextSceneResult());
	}

	// 遊んでいる途中をやめてホームへ
	public void GoToHome()
	{
		StartCoroutine(this.nextScene());
	}

	public void GoBackHome()
	{
		this.GoToHome();
	}

	private void ShowErrorDialog(string message)
	{
		var closer = new wu { fqj = this };
		// The dialog's button index goes to the wu's OnErrorDialogClosed.
		CommonDialog.Instance.Open("エラー", message, new Action<int>(closer.OnErrorDialogClosed), "閉じる");
	}

	// 結果をサーバーへ送る。応答は wu.OnClearResult が受ける
	private void startResultRequest()
	{
		this.isRequest = true;
		PlayerClass player = PlayerManager.Instance.playerClass;
		var receiver = new wu { fqj = this, item_gold = player.gold };
		JObject req = new JObject();
		// Read from PellevoLib's PlayerPrefs; the value is 0 when the key is absent.
		req["dungeon_id"] = PellevoLib.CS.PlayerPrefs.GetInt("dungeon_id", 0);
		req["dungeon_start_uuid"] = Singleton<GameManagerParam>.Instance.DungeonStartUuid;
		req["clear"] = RogueEngine.Instance.SystemData.isClear;
		req["gold"] = player.gold;
		req["exp"] = player.experience;
		// The fangs are serialized by JsonUtil and then parsed, so they are sent as a JSON array
		// rather than as a string.
		req["fangs"] = JArray.Parse(JsonUtil.Serialize(player.getFangs));	// 倒して手に入れた牙
		// The response goes to receiver.OnClearResult, which keeps the gold value taken above.
		MonoAutoSingleton<WebApiManager>.Instance.Request("game/end", req, receiver.OnClearResult);
	}
	#endregion

	#region Lua から呼ぶ
	// デバッグキー M と同じセーブ。チュートリアル中と Lua のコルーチン待ちでは保存しない
	public void SaveData()
	{
		if (!TutorialController.isTutorial && !waitFromLuaCoroutine)
		{
			LoadSaveManager.Instance.Save();
		}
	}

	public void SetFairyEnd()
	{
		this.isFairyStartWait = false;
	}

	public void SetMapMode(string mode)
	{
		MapManager.Instance.SetDrawMapMode(mode);
	}

	public void OpenShopPage()
	{
		DialogShop.SetActive(true);
	}

	public void CloseShopPage()
	{
		DialogShop.SetActive(false);
	}

	public bool IsCheckDemo()
	{
		return isDemo;
	}

	public void OpenItemMenu()
	{
		_itemManager.OpenItemMenu();
	}

	public void OpenFangMenu()
	{
		_itemManager.OpenItemMenuFang();
	}

	// ログ窓を開く（開いていれば閉じる）。最後の 100 行を出す
	public void OpenLogWindow()
	{
		// The button sound plays whether the window opens or closes.
		SoundManager.PlaySE("button_on");
		if (messageLogWindow.activeInHierarchy)
		{
			messageLogWindow.SetActive(false);
			return;
		}
		messageLogWindow.GetComponent<MessageLogWindow>().MessageText = logBuffer.getViewLog(100, true);
		messageLogWindow.SetActive(true);
	}

	// 録画を Lobi へ上げる
	public void NextUpload()
	{
		Configure.Condition("Lobi.Rec", () => {
			SoundManager.PlaySE("button_on");
			LobiRecManager.Instance.Upload();
		});
	}

	// 牙のスキルを使えるようにする（ターン待ちを 0 に）
	public void ChargeSkill()
	{
		// int.MaxValue reduces any positive wait to 0, and a positive number minus int.MaxValue
		// cannot overflow.
		chargeSkill(int.MaxValue);
	}

	// 牙のスキルのターン待ちを 2 減らす
	public void ChargeSkillTwoMinus()
	{
		chargeSkill(2);
	}

	// charge_skill と同じ：スキルのある牙のターン待ちを amount 減らし、0 で止める
	private void chargeSkill(int amount)
	{
		foreach (var fg in PlayerManager.Instance.playerClass.equippedFangs)
		{
			if (fg == null || fg.fang == null || fg.fang.Skill == null) continue;
			// A wait of 0 is left alone; with an amount of 2, a wait of 3 becomes 1 and a wait of
			// 1 becomes 0.
			if (fg.skillCooldown > 0) fg.skillCooldown = Math.Max(0, fg.skillCooldown - amount);
		}
		// The medal display is refreshed once, after all fangs have changed.
		FangMedalManager.instance.UpdateStatus();
	}

	public void ClearBurstPoint()
	{
		foreach (var fg in PlayerManager.Instance.playerClass.equippedFangs)
		{
			// Empty slots are skipped.
			if (fg != null) fg.burstPoint = 0;
		}
		FangMedalManager.instance.UpdateBurstPoint(false);
	}

	// 全部の牙のゲージを満たす。満ちた牙はバーストする
	public void MaxChargeBurstPoint()
	{
		int n = 0;
		foreach (var fg in PlayerManager.Instance.playerClass.equippedFangs)
		{
			// Adds up what each fang that has not burst still lacks, then passes the total in one
			// call. Costs of 10 and 8 with points of 4 and 8 give 6.
			if (fg != null && fg.fang != null && !fg.bursted) n += fg.burstCost - fg.burstPoint;
		}
		PlayerManager.Instance.AddBurstPoint(n);
	}

	// 会心率の補正を足す（牙のスキル CRITICAL と同じ adjust.critical）
	public void adjustCritical(int pow)
	{
		PlayerManager.Instance.playerClass.adjust.critical += pow;
	}
	#endregion
}
