/*
 * Handles what happens to an enemy when something reaches it. AddDamaged and AddExplosionDamage
 * pass through the same protection and invincibility gates. ExecuteStatusDamage then either
 * applies a status or movement effect, or lets AddDamaged go on to remove hit points and queue an
 * ATTACK command. A teleport goes through FindTeleportPoint, which gathers candidate cells from
 * the MapManager room table and picks one at random, and then AfterTeleport, which moves the enemy
 * on the map grid and queues the warp animation. Many paths branch on whether the loaded scene is
 * "03_Game", using EnemyManager and PlayerManager there and the PVPEngine managers otherwise,
 * while the remaining methods serve targeting queries, death handling and two bomb skills.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static ExcelEnemys;

namespace RogueLib
{
	/*
	 * ###########################################################################################
	 * # EnemyClass
	 * ###########################################################################################
	*/
	public partial class EnemyClass : ENEMY.DATA
	{
		/**
		 * ステータス変化ダメージ処理
		 **/
		private bool ExecuteStatusDamage(ELEMENT.TYPE elementType, int turn)
		{
			// Returns true for each type with its own effect, which tells AddDamaged to stop
			// before any hit points are lost; false means the element is plain damage. HASTE and
			// SLOW call RetryTurn (true and false) before updating their counters. REBIRTH, SWAP
			// and SPLIT act only in "03_Game" but still return true in other scenes, so there the
			// hit is used up with no effect.
			if (elementType == ELEMENT.TYPE.TELEPORT) {
				Teleport (true);
				return true;
			} else if (elementType == ELEMENT.TYPE.SWAP) {
				SwapPlayer();
				return true;
			} else if (elementType == ELEMENT.TYPE.SPLIT) {
				Split();
				return true;
			} else if (elementType == ELEMENT.TYPE.REBIRTH) {
				if (Application.loadedLevelName == "03_Game") {
					PlayerManager.Instance.enemyRebirth (enemyNo);
				}
				return true;
			} else if (elementType == ELEMENT.TYPE.SLEEP) {
				UpdateSleep (turn);
				return true;
			} else if (elementType == ELEMENT.TYPE.DEEPSLEEP) {
				UpdateDeepSleep (turn);
				return true;
			} else if (elementType == ELEMENT.TYPE.BIND) {
				UpdateBind (turn);
				return true;
			} else if (elementType == ELEMENT.TYPE.STUN) {
				UpdateStun (turn);
				return true;
			} else if (elementType == ELEMENT.TYPE.POISON) {
				UpdatePoison (turn);
				return true;
			} else if (elementType == ELEMENT.TYPE.PARALYSIS) {
				UpdateParalysis (turn);
				return true;
			} else if (elementType == ELEMENT.TYPE.BLIND) {
				UpdateBlind (turn);
				return true;
			} else if (elementType == ELEMENT.TYPE.HALLUCINATORY) {
				UpdateHallucinatory (turn);
				return true;
			} else if (elementType == ELEMENT.TYPE.CONFUSE) {
				UpdateConfuse (turn);
				return true;
			} else if (elementType == ELEMENT.TYPE.PETRIFICATION) {
				UpdatePetrification (turn);
				return true;
			} else if (elementType == ELEMENT.TYPE.WEAKENDED) {
				UpdateWeakened (turn);
				return true;
			} else if (elementType == ELEMENT.TYPE.BERSERK) {
				UpdateBerserk (turn);
				return true;
			} else if (elementType == ELEMENT.TYPE.PROTECT) {
				UpdateProtect (turn);
				return true;
			} else if (elementType == ELEMENT.TYPE.SILENCE) {
				UpdateSilence (turn);
				return true;
			} else if (elementType == ELEMENT.TYPE.INVISIBLE) {
				UpdateInvisible (turn);
				return true;
			} else if (elementType == ELEMENT.TYPE.REGEN) {
				UpdateRegen (turn);
				return true;
			} else if (elementType == ELEMENT.TYPE.HASTE) {
				RetryTurn (true);
				UpdateHaste (turn);
				return true;
			} else if (elementType == ELEMENT.TYPE.SLOW) {
				RetryTurn (false);
				UpdateSlow (turn);
				return true;
			}
			return false;
		}

		//ダメージを与える
		public bool AddDamaged(ELEMENT.TYPE elementType, DamageInfo damage, int turn)
		{
			// The first enemy hit while lastTargetEnemyNo is 0 becomes the player's remembered
			// target; later hits don't replace it.
			if (Application.loadedLevelName == "03_Game" && 
				PlayerManager.Instance.playerClass.lastTargetEnemyNo == 0) {
				PlayerManager.Instance.playerClass.lastTargetEnemyNo = enemyNo;
			}

			// The was-attacked checks run before protection, so they happen even for a hit that is
			// then blocked.
			IsBeforeWasAttacked ();

			// 睡眠被りがあったら、全睡眠を解除する
			IsBeforeWasAttackedSleep();

			// プロテクト
			if (IsProtectedForElementType(elementType)) {
				// A blocked hit returns false, which callers such as SkillBombExplosion read as no
				// damage taken, so they skip AfterDamaged.
				return false;
			}

			// 無敵
			if( this.IsInvincible ){
				// This check rejects an invincible enemy for every element, including TELEPORT,
				// SWAP, MISSILE, HASTE and BLOWBACK, which IsProtectedForElementType itself lets
				// through.
				SpecialUtil.ShowEffect (this.position, null, "protected", -1, StringManager.Format("P170", this.Name));
				return false;
			}
			if (damage.Num != 0) {
				// AfterDamaged runs for any nonzero damage number before the status branch, so a
				// status hit that carries damage still triggers it even though no hit points are
				// removed below.
				AfterDamaged(true, false);
			}

			// Status and movement elements end here with false, producing no hit-point change and
			// no ATTACK command.
			if (ExecuteStatusDamage(elementType, turn))
			{
				return false;
			}
			// OldHP keeps the value from before the hit for the overkill calculation, since
			// AddHitPoint changes hitPoint.
			int OldHP = hitPoint;

			// When InstantDeathFlag is false the hit takes its damage but leaves at least 1 HP
			// (HP 40 hit for 10 keeps 30, hit for 50 keeps 1); when it is true the full damage.Num
			// is subtracted.
			if (!damage.InstantDeathFlag) {
				// With hitPoint already at 1, hitPoint-1 is 0, so a non-lethal hit removes
				// nothing.
				AddHitPoint (-Math.Min(damage.Num, hitPoint-1));
			} else {
				AddHitPoint (-damage.Num);
			}

			// The E04 message gets JSON arguments "0" (the name) and "1" (the damage number); the
			// player and enemy hit points after the hit go into dataYml, and the DamageInfo itself
			// travels in obj.
			COMMAND.DATA cmdData = new COMMAND.DATA (COMMAND.ACTION.ATTACK, "E04", "{\"0\":\"" + this.Name + "\"" + ",\"1\":\"" + damage.Num + "\"}", string.Empty);
			cmdData.dataYml = "{\"playerHitPoint\":" + PlayerData.hitPoint + ",\"playerMaxHitPoint\":" + PlayerData.maxHitPoint +
				",\"enemyHitPoint\":" + this.hitPoint + "}";
			cmdData.obj = damage;
			cmdData.targetNo = enemyNo;
			// The direction is the player's facing inverted, paired with the player's position.
			cmdData.FromDirection (PlayerData.position, PlayerData.direction.Inverse ());
			COMMAND.Helper.Add (cmdData);
			// 自分が死亡していたら、ダメージ
			if (IsDead) {
				// Overkill is the gap between old HP and damage, in fifths of max HP, truncated.
				// Old HP 10, damage 50, max HP 40 gives |10-50|*5/40 = 5; damage 12 on the same
				// enemy gives 2*5/40 = 0 and adds nothing. It is only added to the player's count
				// in "03_Game".
				int overkillDamage = Math.Abs(OldHP - damage.Num) * 5 / maxHitPoint;
				if (overkillDamage > 0 && Application.loadedLevelName=="03_Game") {
					PlayerManager.Instance.playerClass.overkillCount += overkillDamage;
				}
			}
			return true;
		}

		//爆発ダメージを与える
		public void AddExplosionDamage(ELEMENT.TYPE elementType, int turn)
		{
			// Unlike AddDamaged, a dead enemy is ignored here, and hit points are never changed;
			// only the status branch can run, and its result is discarded.
			if (IsDead)
			{
				return;
			}
			
			IsBeforeWasAttacked ();

			// プロテクト
			if (IsProtectedForElementType(elementType)) {
				return;
			}
			
			// 無敵
			if( this.IsInvincible ){
				SpecialUtil.ShowEffect (this.position, null, "protected", -1, StringManager.Format("P170", this.Name));
				return;
			}

			ExecuteStatusDamage(elementType, turn);
		}
		
		// 体当たり成功？
		public bool Ramming()
		{
			return IsBeforeWasAttacked ();
		}

		public void TeleportFromLua()
		{
			Teleport (true);
		}

		/**
		 * ワープ
		 **/
		public void Teleport(bool showMessage = true, bool specialCase = false)
		{
			// FindTeleportPoint returns a zero POINT when no cell qualifies; the enemy then stays
			// where it is.
			POINT warpPosition = FindTeleportPoint(false, specialCase);
			if (!warpPosition.IsZero)
			{
				AfterTeleport(warpPosition);
			}
			else if (showMessage)
			{
				// The no-destination message is placed at the enemy's own cell and facing.
				COMMAND.DATA cmdData = new COMMAND.DATA ("P174", "{\"0\":\"" + this.Name + "\"}");
				cmdData.FromToDirection (this.position, this.position, this.direction);
				COMMAND.Helper.Add (cmdData);
			}
		}

		/**
		 * ワープ位置検索
		 *
		 * 見つけた座標からランダムで1つ返却する。
		 * ワープポイントが見つけられなかったら 0 を返す。
		 **/
		private POINT FindTeleportPoint(bool isCheckItem, bool specialCase = false)
		{
			MapManager mapMgr = MapManager.Instance;
			List<POINT> allenableWarpPoint = new List<POINT>(2856);

			// Whether the current cell lies in a boss area decides the search. Inside one and in a
			// numbered room, only the enemy's own room is searched; otherwise every other room is
			// searched, with the boss-area bit of each cell required to match the current cell's.
			bool isBossHouse = (MapManager.Instance.mapArray [position.x, position.y].isBossHouseBit != 0) ? true : false;

			if (isBossHouse && inRoomNo != 0) {
				List<POINT> roomPoints = new List<POINT> (mapMgr.roomDict [inRoomNo].position);
				foreach (POINT point in roomPoints) {
					// Every candidate must have the teleport bit set, must be neither the player's
					// cell nor the enemy's own, must be passable for this enemy's walkflyType and,
					// when isCheckItem is true, must hold no item.
					if (mapMgr.mapArray[point.x, point.y].isTeleportBit == 0){ // セーフポイントフラグ
						continue;
					}
					if (point.Equals(PlayerData.position)){
						continue;
					}
					if (point.Equals(position)){
						continue;
					}
					if (!mapMgr.IsMovableEnemy(walkflyType, point.x, point.y)){
						continue;
					}
					if (isCheckItem && mapMgr.mapArray[point.x, point.y].itemNo != 0){
						continue;
					}
					allenableWarpPoint.Add(new POINT(point));
				}
			}else{
				// 部屋に入るパターン
				foreach (int roomNo in mapMgr.roomDict.Keys){
					// 同室ならもうワープ位置はできているはず
					if (inRoomNo != 0 && inRoomNo == roomNo){
						// The current room is skipped here; the fallback below searches it only
						// when no other room yields a cell.
						continue;
					}

					// 部屋番号から1部屋見つけてくる
					List<POINT> roomPoints = new List<POINT>(mapMgr.roomDict[roomNo].position);
					foreach (POINT point in roomPoints) {
						if( isBossHouse ){
							if (mapMgr.mapArray [point.x, point.y].isBossHouseBit == 0) {
								continue;
							}
						}else if (mapMgr.mapArray [point.x, point.y].isBossHouseBit != 0) {
							continue;
						}
						if (mapMgr.mapArray[point.x, point.y].isTeleportBit == 0){ // セーフポイントフラグ
							continue;
						}
						if (point.Equals(PlayerData.position)){
							continue;
						}
						if (point.Equals(position)){
							continue;
						}
						if (!mapMgr.IsMovableEnemy(walkflyType, point.x, point.y)){
							continue;
						}
						if (isCheckItem && mapMgr.mapArray[point.x, point.y].itemNo != 0){
							continue;
						}
						if( mapMgr.mapArray[point.x, point.y].isBossHouseBit != 0 ){
							continue;
						}
						allenableWarpPoint.Add(new POINT(point));
					}
				}

				// Falls back to the enemy's own room, with the same filters, only when no other
				// room produced a candidate and the enemy is in a numbered room.
				if (allenableWarpPoint.Count == 0 && inRoomNo != 0) {
					// ワープ位置がはじかれたら、自室でワープ位置検索
					List<POINT> roomPoints = new List<POINT> (mapMgr.roomDict [inRoomNo].position);
					foreach (POINT point in roomPoints) {
						if( isBossHouse ){
							if (mapMgr.mapArray [point.x, point.y].isBossHouseBit == 0) {
								continue;
							}
						}else if (mapMgr.mapArray [point.x, point.y].isBossHouseBit != 0) {
							continue;
						}
						if (mapMgr.mapArray[point.x, point.y].isTeleportBit == 0){ // セーフポイントフラグ
							continue;
						}
						if (point.Equals(PlayerData.position)){
							continue;
						}
						if (point.Equals(position)){
							continue;
						}
						if (!mapMgr.IsMovableEnemy(walkflyType, point.x, point.y)){
							continue;
						}
						if (isCheckItem && mapMgr.mapArray[point.x, point.y].itemNo != 0){
							continue;
						}
						allenableWarpPoint.Add(new POINT(point));
					}
				}
			}

			// 特別ワープ敵の場合
			if (specialCase && allenableWarpPoint.Count == 0) {
				// どこかの相部屋
				foreach (int roomNo in mapMgr.roomDict.Keys) {
					// With specialCase set and still no candidate, every room including the
					// current one is searched. Only the teleport bit, the two occupied cells and
					// passability are checked, ignoring the boss-area bit and items.
					List<POINT> roomPoints = new List<POINT>(mapMgr.roomDict [roomNo].position);
					foreach (POINT point in roomPoints) {
						if( mapMgr.mapArray[point.x, point.y].isTeleportBit == 0 ){
							continue;
						}
						if( point.Equals (PlayerData.position) ){
							continue;
						}
						if( point.Equals (position) ){
							continue;
						}
						if( !mapMgr.IsMovableEnemy(walkflyType, point.x, point.y) ){
							continue;
						}
						allenableWarpPoint.Add (new POINT(point));
					}
				}
			}
			
			if (allenableWarpPoint.Count != 0) {
				// One candidate is drawn at random by RogueDataManager.Random; the default POINT
				// returned otherwise is the no-destination value tested through IsZero.
				int index = RogueDataManager.Random.RangeInt (0, allenableWarpPoint.Count);
				return allenableWarpPoint [index];
			}
			return new POINT ();
		}

		/**
		 * [目的] 座標を移動する
		 **/
		private void AfterTeleport(POINT warpPosition)
		{
			// 移動先が見つかったら移動する
			MapManager map = MapManager.Instance;

			// Repeats Teleport's guard, so a zero point never moves the enemy.
			if (warpPosition.IsZero)
			{
				return;
			}
			
			// The old position is copied before position.Set changes it, because it is needed
			// later for the grid update and the warp animation.
			POINT oldPosition = new POINT(position);
			
			// 自分の位置を変える
			position.Set(warpPosition);
			// inRoomNo follows the room number of the destination cell, which later searches and
			// IsSameRoomTarget rely on.
			inRoomNo = map.mapArray [position.x, position.y].roomNo;
			
			// ワープしたエフェクトを再生する
			COMMAND.Helper.AddSE("effectTeleport");
			
			// 回避眠りがあったら、解除する
			ClearBind();
			
			// 目的地をクリアする
			targetPosition.Set(position);
			// Both the movement target and the saved position are reset to the new cell, so later
			// movement starts from here rather than from a target chosen before the warp.
			saveNewPosition.Set(position);

			// The occupant number is copied to the new cell before the old cell is cleared; in the
			// reverse order the destination would receive 0.
			map.mapArray [position.x, position.y].enemyNo = map.mapArray [oldPosition.x, oldPosition.y].enemyNo;
			map.mapArray [oldPosition.x, oldPosition.y].enemyNo = 0;
			
			// Logs the move only under the "Dev" condition, showing the grid occupant at the
			// destination next to this enemy's number.
			Configure.Condition ("Dev", delegate {
				Debug.Log("Teleport " + oldPosition.ToString() + " -> " + position.ToString() + " check:" + this.enemyNo + "/" + map.mapArray[position.x, position.y].enemyNo);
			});

			// 移動後の位置を保持する
			POINT newPosition = position;
			// The view-map bit at the destination decides the warp mode passed to SetWarp and the
			// message wait: 0.8 when set, 0.4 otherwise.
			bool is_same_room = (map.mapArray [position.x, position.y].isViewmapBit != 0) ? true : false;

			// The delegate is queued rather than run now; it captures newPosition and is_same_room
			// as they are at this point.
			COMMAND.Helper.Do (delegate {
				GameManager gm = MonoSingleton<GameManager>.instance;
				gm.enemyObjectArray [enemyNo].GetComponent<global::EnemyManager> ().SetWarp (this, oldPosition, newPosition, is_same_room);
				gm.UpdateEnemyPosition (this, newPosition);
				if (is_same_room) {
					gm.MessageWait (0.8f);
				}
				else {
					gm.MessageWait (0.4f);
				}
				gm.AddMessage (StringManager.Format ("E46", this.Name));
				return 0;
			});
		}

		/**
		 * 敵と敵の位置交換
		 * */
		public void SwapEnemyEnemy(int enemyNo)
		{
			// The parameter enemyNo hides the field of the same name, so in this method it is the
			// other enemy's number, including in cmdData.targetNo below.
			EnemyClass target;
			if (Application.loadedLevelName == "03_Game") {
				target = EnemyManager.Instance.enemyClasses [enemyNo];
			} else {
				target = PVPEngine.enemyManager.enemyClasses [enemyNo];
			}
			// The target's position is copied because MoveEnemy moves the target into this enemy's
			// cell, and this enemy must move to where the target was.
			POINT temp = new POINT(target.position);
			
			//相手を移動する
			MapManager.Instance.MoveEnemy(target, this.position);
			
			//自分を移動する
			position.Set(temp);
			inRoomNo = MapManager.Instance.mapArray [position.x, position.y].roomNo;
			MapManager.Instance.UpdatePlayer();
			
			COMMAND.Helper.AddSE("effectTeleport");
			COMMAND.DATA cmdData = new COMMAND.DATA (COMMAND.ACTION.MOVEENEMY);
			cmdData.targetNo = enemyNo;
			// The command is built before saveNewPosition is updated, so it carries the saved
			// position from before the swap.
			cmdData.FromToDirection (position, saveNewPosition, saveNewDirection);
			COMMAND.Helper.Add (cmdData);
			
			bindRateCount = 0;
			target.bindRateCount = 0;
			
			saveNewPosition.Set(temp);
			
			//ワープ先が壁だったら
			if (!MapManager.Instance.FloorIsWalkable(position))
			{
				// If the cell taken from the other enemy is not walkable, P40 is queued and the
				// enemy teleports with default settings, which shows P174 if no cell is found.
				COMMAND.Helper.Add("P40");
				//ワープ
				Teleport();
			}
		}
		

		/**
		 *[目的] ダメージ属性防御チェック
		*/
		public override bool IsProtected(string element)
		{
			// Converts the element name to its type and also passes the original string, so the
			// PROTECT_ driver parameter is checked under that exact name.
			return IsProtectedForElementType(ELEMENT.Element.GetType(element), element);
		}

		public bool IsProtectedForElementType(ELEMENT.TYPE elementType, string elementTypeString = null)
		{
			// Checks run in order, and the first match blocks: the OnProtect script hook,
			// invincibility, a PROTECT_ parameter for the element name, then each related name
			// listed in protectDict for the type.
			if (ExecuteScriptBool ("OnProtect", this, elementType.ToString ())) {
				return true;
			}

			// defトラップは、敵の無敵貫通して攻撃できるようにする
			if (this.IsInvincible && elementType != ELEMENT.TYPE.TELEPORT && elementType != ELEMENT.TYPE.SWAP &&
				elementType != ELEMENT.TYPE.MISSILE && elementType != ELEMENT.TYPE.HASTE && elementType != ELEMENT.TYPE.BLOWBACK) {
				// Invincibility blocks every element except TELEPORT, SWAP, MISSILE, HASTE and
				// BLOWBACK.
				SpecialUtil.ShowEffect (this.position, null, "protected", -1, StringManager.Format ("P170", this.Name));
				return true;
			}

			// When elementTypeString is null, as in calls from AddDamaged, the concatenation
			// yields just "PROTECT_".
			if( IsCheckDriverParamRate ("PROTECT_"+elementTypeString) ){
				COMMAND.DATA cmdData = new COMMAND.DATA ("P141", "{\"0\":\"" + this.Name + "\"}");
				cmdData.fromPosition = new POINT (this.position);
				COMMAND.Helper.Add (cmdData);
				return true;
			}

			if (Application.loadedLevelName == "03_Game") {
				// A type with no protectDict entry cannot be blocked by related names. Otherwise
				// the first listed name whose PROTECT_ parameter passes IsCheckDriverParamRate
				// queues P141 and blocks the hit.
				if (!EnemyManager.Instance.protectDict.ContainsKey (elementType)) {
					return false;
				}
				for (int i = 0; i < EnemyManager.Instance.protectDict[elementType].Length; i++)
				{
					if( IsCheckDriverParamRate("PROTECT_"+EnemyManager.Instance.protectDict[elementType][i]) ){
						COMMAND.DATA cmdData = new COMMAND.DATA ("P141", "{\"0\":\"" + this.Name + "\"}");
						cmdData.fromPosition = new POINT (this.position);
						COMMAND.Helper.Add (cmdData);
						return true;
					}
				}
			} else {
				// Same lookup against the PVPEngine enemy manager's table.
				if (!PVPEngine.enemyManager.protectDict.ContainsKey (elementType)) {
					return false;
				}
				for (int i = 0; i < PVPEngine.enemyManager.protectDict[elementType].Length; i++)
				{
					if( IsCheckDriverParamRate("PROTECT_"+PVPEngine.enemyManager.protectDict[elementType][i]) ){
						COMMAND.DATA cmdData = new COMMAND.DATA ("P141", "{\"0\":\"" + this.Name + "\"}");
						cmdData.fromPosition = new POINT (this.position);
						COMMAND.Helper.Add (cmdData);
						return true;
					}
				}
			}
			return false;
		}

		/**
		 * パワー＋アップを持っているか
		 * */
		public bool IsFangHasPlusValue
		{
			get{
				// True when any of the three fang bonus counters is positive or the HAVE_PLUS
				// driver parameter is present.
				return haveFangPlusHp > 0 || haveFangPlusAttack > 0 || haveFangPlusDefense > 0 ||
					IsDriverParam ("HAVE_PLUS");
			}
		}

		/**
		 * セリフワンショット検知
		 * */
		public bool IsFindSerifOneShot(string messageId)
		{
			// Counts, in the SERIFONESHOT driver parameter, how often each message id has been
			// seen. The first call for an id stores "1" and returns false; later calls raise the
			// count and return true.
			Dictionary<string, string> serifOneShotDict = GetDriverParam ("SERIFONESHOT");
			foreach (KeyValuePair<string, string> pair in serifOneShotDict) {
				if (pair.Key == messageId) {
					int times;
					if (Int32.TryParse (pair.Value, out times)) {
						times++;
						// The count wraps from 1001 back to 1, and a stored value that does not
						// parse is reset to 1.
						if (times > 1000) {//1000回回ったら1に戻す
							times = 1;
						}
					} else {
						times = 1;
					}
					// The loop returns right after this write, so the enumerator is never advanced
					// after the dictionary changes.
					serifOneShotDict [messageId] = times.ToString();
					UpdateDriverParam ("SERIFONESHOT", serifOneShotDict);
					return true;
				}
			}
			// Add is reached only when the key was not found above, so it never meets a duplicate.
			serifOneShotDict.Add (messageId, "1");
			UpdateDriverParam ("SERIFONESHOT", serifOneShotDict);
			return false;
		}

		public void DieMessage()
		{
			if (Application.loadedLevelName == "03_Game") {
				// P04 is the default; a Destroy entry overrides it, and a Die entry overrides both
				// because it is checked last.
				string messageId = "P04";
				Dictionary<string, string> serifData = GetDriverParam ("Message");
				// ほかのは問答無用で上書き。何度でもしゃべらせる
				if (serifData.ContainsKey ("Destroy")) {
					messageId = serifData ["Destroy"];
				}
				// 捨て身
				if (serifData.ContainsKey ("Die")) {
					messageId = serifData ["Die"];
				}

				// Only the first death for a given message id shows anything; once
				// IsFindSerifOneShot has recorded the id, later deaths with it queue no sound or
				// message.
				if (!IsFindSerifOneShot (messageId)) { // ワンショット
					COMMAND.Helper.AddSE (this.ExcelData.deadSoundName);
					
					// The command key is always P04 with the enemy's catalog name; the chosen
					// messageId and addTime 3000 travel in dataYml.
					COMMAND.DATA cmdData = new COMMAND.DATA (COMMAND.ACTION.NONE, "P04", 
						                      "{\"0\":\"" + ExcelDataManager.Instance.GetEnemyName (excelId) + "\"}", string.Empty);
					cmdData.dataYml = "{\"messageId\":\"" + messageId + "\",\"addTime\":3000}";
					cmdData.targetNo = enemyNo;
					cmdData.FromToDirection (PlayerManager.Instance.playerClass.position, position, PlayerManager.Instance.playerClass.direction);
					COMMAND.Helper.Add (cmdData);
				}
			}
		}

		/**
		 * 死亡処理
		 * */
		public void Die()
		{
			// Manager death and the map's death event happen now, while the object visuals are
			// queued. An enemy that is invisible when the queued step runs is made visible and has
			// its flag cleared, and its minimap marker is hidden.
			if (Application.loadedLevelName == "03_Game") {
				EnemyManager.Instance.Dead (enemyNo);
				MapManager.Instance.ExecuteEventCommandForEnemyDead (this.position.x, this.position.y, excelId);
				COMMAND.Helper.Do (delegate {
					GameObject[] enemyObjects = MonoSingleton<GameManager>.instance.enemyObjectArray;
					enemyObjects [enemyNo].gameObject.GetComponent<global::EnemyManager> ().SetDead ();
					EnemyClass enemy = EnemyManager.Instance.enemyClasses [enemyNo];
					if (enemy.IsInvisible) {
						enemyObjects [enemyNo].gameObject.GetComponent<global::EnemyManager> ().SetVisible ();
						enemy.ClearInvisible ();
					}
					MonoSingleton<GameManager>.instance.miniMapManager.showEnemy (enemyNo, false);
					return 0;
				});
			} else {
				PVPEngine.enemyManager.Dead (enemyNo);
				// Only this branch sets hitPoint to 0 directly, and its queued step does not touch
				// the minimap.
				this.hitPoint = 0;
				MapManager.Instance.ExecuteEventCommandForEnemyDead (this.position.x, this.position.y, excelId);
				COMMAND.Helper.Do (delegate {
					GameObject[] enemyObjects = MonoSingleton<GameManager>.instance.enemyObjectArray;
					enemyObjects [enemyNo].gameObject.GetComponent<global::EnemyManager> ().SetDead ();
					EnemyClass enemy = PVPEngine.enemyManager.FindEnemy (enemyNo);
					if (enemy.IsInvisible) {
						enemyObjects [enemyNo].gameObject.GetComponent<global::EnemyManager> ().SetVisible ();
						enemy.ClearInvisible ();
					}
					return 0;
				});
			}
		}

		/**
		 * 有利交換
		 * */
		private void SwapPlayer()
		{
			if (Application.loadedLevelName == "03_Game") {
				PlayerManager.Instance.SwapPlayerEnemy(enemyNo);
			}
		}

		/**
		 * 分裂
		 */
		private void Split()
		{
			if (Application.loadedLevelName == "03_Game") {
				EnemyManager.Instance.Split(enemyNo);
			}
		}

		/**************************************************Ｈアイテムをドロップする**************************************************/
		private bool DropHaveItem()
		{
			MapManager mapMgr = MapManager.Instance;

			//アイテム奪う下敵はＨアイテムを持ちます、Ｈアイテムをドロップすると地面に落ちます、そのターンは拾いません
			int dropItemNo = haveItemNo;
			// The held item's record is reused: it gets a new floor number, is marked shown and on
			// the floor, is dropped on this cell, and its old dictionary key is removed.
			MAP.ITEM.DATA dropItemData = mapMgr.itemDict [dropItemNo];
			if (mapMgr.IsItemPutDownReady (position.x, position.y)) {
				int newItemNo = mapMgr.FindNewItemNoForFloor ();
				if (newItemNo != 0) {
					// oldItemNo must be read before itemNo is overwritten, since it is the key
					// removed from itemDict.
					int oldItemNo = dropItemData.itemNo;
					dropItemData.itemNo = newItemNo;
					dropItemData.IsShow = true;
					dropItemData.IsFloor = true;
					mapMgr.dropItem (position.x, position.y, dropItemData);
					mapMgr.itemDict.Remove (oldItemNo);
					COMMAND.DATA cmdData = new COMMAND.DATA (COMMAND.ACTION.NOTIFICATION, "A03"); // ドロップ
					cmdData.itemNo = dropItemData.itemNo;
					cmdData.FromTo (position, position);
					COMMAND.Helper.Add (cmdData);
					haveItemNo = 0;
					return true;
				}
			}
			// Returns false when the cell can't take an item or FindNewItemNoForFloor returns 0;
			// haveItemNo is then left unchanged.
			return false;
		}

		/**
		 * プレイヤー接してる？
		 * */
		private bool IsPlayerNeighbor(int startIdx=0, int endIdx=4)
		{
			// Indices 0 to 3 of dir8 are the straight directions, matching the split in
			// IsLineOfFireTarget, so the default checks only orthogonal neighbours; a range of 0
			// to 8 adds the diagonals.
			for (int i = startIdx; i < endIdx; i++) {
				if( (position + DirectionHelper.dir8[i]).Equals (PlayerData.position) ){
					return true;
				}
			}
			return false;
		}

		/**
		 * プレイヤー接してる(8方位)？
		 * */
		private bool IsPlayerNeighbor8Around()
		{
			return IsPlayerNeighbor (0, 8);
		}

		/**
		 * 対象への範囲
		 * */
		public int CalcRangeTarget(CharacterData target, bool wallCheckFlag = false)
		{
			// The distance is the larger of the two axis gaps: enemy (3,4) and target (6,2) give
			// max(3,2) = 3.
			int vecX = (position.x <= target.position.x) ? (target.position.x-position.x) : (position.x-target.position.x);
			int vecY = (position.y <= target.position.y) ? (target.position.y-position.y) : (position.y-target.position.y);
			// For a diagonal neighbour with wallCheckFlag set, the result depends on the
			// directAttackBit for that direction on the enemy's cell: 1 if the bit is set, else 2.
			// For enemy (5,5) and target (4,4), both coordinates are larger, so the direction is
			// NORTHWEST.
			if (wallCheckFlag && vecX == 1 && vecY == 1) {
				var map = MapManager.Instance.mapArray;
				DIRECTION calcDirection = DIRECTION.NONE;
				if( position.x > target.position.x ){
					if( position.y > target.position.y ){
						calcDirection = DIRECTION.NORTHWEST;
					}else if( position.y < target.position.y ){
						calcDirection = DIRECTION.SOUTHWEST;
					}
				}else if( position.x < target.position.x ){
					if( position.y > target.position.y ){
						calcDirection = DIRECTION.NORTHEAST;
					}else if( position.y < target.position.y ){
						calcDirection = DIRECTION.SOUTHEAST;
					}
				}
				if( (map[position.x, position.y].directAttackBit & (byte)calcDirection) != 0 ){
					return 1;
				}
				return 2;
			}
			return Math.Max (vecX, vecY);
		}

		/**
		 * プレイヤーの方向が攻撃方向にあるか
		 * */
		public DIRECTION IsAttackPlayerDirection()
		{
			return IsAttackTargetDirection (PlayerData);
		}

		/**
		 * 対象の方向が攻撃方向にあるか
		 * */
		public DIRECTION IsAttackTargetDirection(CharacterData target)
		{
			MapManager mapMgr = MapManager.Instance;

			// A target that is not adjacent gives NONE. An adjacent target counts only when the
			// map attack bit for that direction is set and the enemy lacks the NotDIRECTION
			// parameter.
			DIRECTION calcAdjoinDirection = DirectionHelper.CalcAdjoinDirection (position, target.position);
			if (calcAdjoinDirection == DIRECTION.NONE) {
				return DIRECTION.NONE;
			}
			
			byte position_attack_bit = mapMgr.GetMapAttackBit (this);
			if ((position_attack_bit & (byte)calcAdjoinDirection) != 0 && !IsDriverParam ("NotDIRECTION")) {
				return DirectionHelper.CalcHeadToward (position, target.position);
			}
			return DIRECTION.NONE;
		}

		/**
		 * 対象と自分が同じ部屋にいるか
		 * */
		public bool IsSameRoomTarget(CharacterData target)
		{
			// Room number 0 never matches, even when both numbers are 0.
			if( inRoomNo!=0 && target.inRoomNo == inRoomNo ){
				return true;
			}
			return false;
		}

		/**
		 * 対象と直線上にいるか
		 * */
		public DIRECTION IsLineOfFireTarget(CharacterData target, int range = 5, bool straight = true, bool diagonally = true, bool through = false)
		{
			MapManager mapMgr = MapManager.Instance;

			int i;
			int x, y;
			int range_check=0;
			int startIndex = 0;
			int endIndex = 8;
			// Directions 0 to 3 are straight and 4 to 7 diagonal; clearing straight starts the
			// loop at 4, and clearing diagonally stops it at 4.
			if (!straight) {
				startIndex = 4;
			}
			if (!diagonally) {
				endIndex = 4;
			}
			// 向きごとに一本の直線状にあるか調べる
			for (i = startIndex; i < endIndex; i++)
			{
				range_check = range;
				x = this.position.x;
				y = this.position.y;
				
				do
				{
					// The cell is tested before stepping, so a start cell or any passed cell whose
					// floorBit is not 1 or 2 ends that direction.
					if (mapMgr.mapArray[x, y].floorBit != 1 && mapMgr.mapArray[x, y].floorBit != 2) {
						break;
					}

					//足す前にはじくはじく
					x += DirectionHelper.vec8[i, 0];
					y += DirectionHelper.vec8[i, 1];
					if (!POINTHelper.InMapPoint (x, y)) {
						break;
					}
					
					//足してプレイヤーならその方向が返却
					if( target.position.Equals (x,y) ){
						return DirectionHelper.dir8[i];
					}
					
					//敵に当たったら終わり
					if (!through && mapMgr.mapArray [x, y].enemyNo != 0){
						break;
					}

					// Because this is a do-while loop, a range of 0 or less still checks one step;
					// range 5 checks up to five cells outward.
					range_check--;
				} while (range_check > 0);
			}
			
			return DIRECTION.NONE;
		}

		/**
		 * 対象と矩形距離上にいるか
		 * */
		public bool InRectTarget(CharacterData target, int range)
		{
			POINT left_top;
			POINT right_bottom;
			// The bounds are inclusive on both axes.
			POINTHelper.CalcLeftTopRightBottom (position, range, out left_top, out right_bottom);
			if (left_top.x <= target.position.x && target.position.x <= right_bottom.x &&
				left_top.y <= target.position.y && target.position.y <= right_bottom.y) {
				return true;
			}
			return false;
		}

		/**
		 * カーソル表示されるか
		 * */
		public bool IsShowCursor()
		{
			if (IsDriverParam ("NotCURSOR")) {
				return false;
			}
			return true;
		}

		/**
		 * 特殊効果の利用
		 * */
		public void UseSkill(string skillJson)
		{
			// The skill is built from the JSON task and aimed from this enemy's position and
			// facing; fromCharacter is set before Execute runs it.
			JObject task = JsonConvert.DeserializeObject<JObject> (skillJson);
			Special special = SpecialUtil.CreateSpecialFromSkillJson(task, MapManager.Instance, SpecialScope.TargetType.BOTH, null);
			List<POINT> targetPositions = special.Scope.FindTargets (position, direction, 255);
			special.fromCharacter = this;
			special.Execute (position, targetPositions, direction);
		}

		/**
		 * ばくだんの爆発
		 * */
		public bool SkillBombExplosion()
		{
			// Runs only in "03_Game"; in other scenes nothing happens and false is returned.
			if (Application.loadedLevelName != "03_Game") {
				return false;
			}

			EnemyManager enemyMgr = EnemyManager.Instance;
			ExcelDataManager excelDataMgr = ExcelDataManager.Instance;
			MapManager mapMgr = MapManager.Instance;

			COMMAND.Helper.AddSE (this.excelEnemyData.skillAttackSoundName);

			COMMAND.DATA cmdData = new COMMAND.DATA (COMMAND.ACTION.NONE, "E41", 
				                      "{\"0\":\"" + this.Name + "\"}", string.Empty);
			cmdData.eventNo = enemyNo;
			cmdData.fromPosition = new POINT (this.position);
			COMMAND.Helper.Add (cmdData);

			//自分を倒す
			enemyMgr.Dead (enemyNo);
			// The bomber is marked dead and its death event runs before any target is hit.
			mapMgr.ExecuteEventCommandForEnemyDead (this.position.x, this.position.y, excelId);

			//範囲攻撃 8方向２マス範囲

			//プレイヤー
			int damage;
			// The player takes a fixed 50 damage unless invincible or protected by a fang against
			// EXPLOSION, each case with its own message.
			if (InRectTarget (PlayerData, 2)) {
				if (PlayerData.IsInvincible) {
					COMMAND.Helper.Add ("P170", "{\"0\":\"" + PlayerData.Name + "\"}");
				} else if (PlayerManager.Instance.FangProtectCheck ("EXPLOSION", true) > 0) {
					COMMAND.Helper.Add ("P76");
				}else{
					damage = 50;
					PlayerManager.Instance.addDamage (RogueLib.PLAYER.DAMAGESOURCE.ENEMY_SKILL, mimeticExcelId, damage, true, false, true);
				}
			}

			//敵
			int targetNo;
			POINT left_top;
			POINT right_bottom;
			// Visits every cell of the range-2 square around the bomber. Each live enemy takes an
			// EXPLOSION hit of 100 through AddDamaged, AfterDamaged runs only if the hit was not
			// blocked, and kills are passed to KilledEnemy.
			POINTHelper.CalcLeftTopRightBottom (position, 2, out left_top, out right_bottom);
			for (int y = left_top.y; y <= right_bottom.y; y++) {
				for (int x = left_top.x; x <= right_bottom.x; x++) {
					targetNo = mapMgr.mapArray [x, y].enemyNo;
					if (targetNo != 0 && !enemyMgr.enemyClasses [targetNo].IsDead) {
						if(enemyMgr.enemyClasses [targetNo].AddDamaged (RogueLib.ELEMENT.TYPE.EXPLOSION, new DamageInfo (100, 1, ELEMENT.TYPE.NONE, true, false, false, string.Empty), 0)){
							enemyMgr.enemyClasses [targetNo].AfterDamaged (false, true);
						}
						if (enemyMgr.enemyClasses [targetNo].IsDead) {
							if (Application.loadedLevelName == "03_Game") {
								PlayerManager.Instance.KilledEnemy (targetNo, true, true);
							} else {
								PVPPlayerManager.Instance.KilledEnemy (targetNo, true, true);
							}
						}
					}

					//アイテムを消す
					if (mapMgr.mapArray [x, y].itemNo != 0) {
						targetNo = mapMgr.mapArray [x, y].itemNo;
						MAP.ITEM.DATA itemData = mapMgr.itemDict [targetNo];
						ExcelItems.Item itemMaster = excelDataMgr.GetItemData (itemData.excelId);
						//Ｈアイテムの場合
						if( itemMaster.isExclusive ){
							// Exclusive items are left alone; continue only skips the removal,
							// which is the last step for the cell.
							continue;
						}

						//アイテム削除
						mapMgr.itemDict.Remove (targetNo);
						// Other items are removed from both the dictionary and the grid, and an
						// A12 notification with the item's catalog id is queued.
						mapMgr.clearItem (x, y);

						cmdData = new COMMAND.DATA (COMMAND.ACTION.NOTIFICATION, "A12");
						cmdData.targetNo = itemData.excelId;
						cmdData.fromPosition = new POINT (x, y);
						COMMAND.Helper.Add (cmdData);

					}
				}
			}
			return true;
		}

		/**
		 * 睡眠ボムの爆発
		 * */
		public bool SkillSleepBombExplosion()
		{
			if (Application.loadedLevelName != "03_Game") {
				return false;
			}

			EnemyManager enemyMgr = EnemyManager.Instance;
			MapManager mapMgr = MapManager.Instance;

			// Unlike the bomb, this enemy is not killed, but the map's enemy-death event still
			// runs for its cell.
			COMMAND.Helper.AddSE (this.excelEnemyData.skillAttackSoundName);

			//自分を倒すのはしない
			mapMgr.ExecuteEventCommandForEnemyDead (this.position.x, this.position.y, excelId);

			//範囲攻撃 8方向２マス範囲

			POINT left_top;
			POINT right_bottom;
			POINTHelper.CalcLeftTopRightBottom (position, 2, out left_top, out right_bottom);
			for (int y = left_top.y; y <= right_bottom.y; y++) {
				for (int x = left_top.x; x <= right_bottom.x; x++) {
					// The bomber's own cell is skipped. A player in range gets SLEEP,3 through
					// EnemySkillAttackCommand unless invincible or protected by a fang against
					// SLEEP.
					if (position.Equals (x, y)) {
						continue;
					}
					//プレイヤー
					if (PlayerData.position.Equals (x, y)) {
						if (PlayerData.IsInvincible) {
							COMMAND.Helper.Add ("P170", "{\"0\":\"" + PlayerData.Name + "\"}");
						} else if (Application.loadedLevelName == "03_Game") {
							if (PlayerManager.Instance.FangProtectCheck ("SLEEP", true) > 0) {
								COMMAND.Helper.Add ("P76");
							} else {
								PlayerManager.Instance.EnemySkillAttackCommand (this, "SLEEP,3");
							}
						}
					}

					//敵
					int enemyNo = mapMgr.mapArray [x, y].enemyNo;
					// The local enemyNo hides the field, so this.enemyNo names the bomber. Other
					// enemies get SLEEP through AddExplosionDamage with turn 6, which skips dead
					// enemies and applies protection.
					if (enemyNo != 0 && enemyNo != this.enemyNo) {
						enemyMgr.enemyClasses [enemyNo].AddExplosionDamage (ELEMENT.TYPE.SLEEP, 6);
					}
				}
			}

			return true;
		}
	}
}
