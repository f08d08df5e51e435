/*
 * Decides, each time an enemy is evaluated, whether it attacks and how, by filling in the shared
 * decision object with a normal-attack direction, a skill command, its rate and several flags.
 * IsExecuteAttack walks a fixed chain of early exits (PvP skill, self-destruct, wake-up, status
 * effects, escape modes, driver parameters) before it calls decision.GatherInformation. It then
 * calls CalcDirectAttackToPlayer and CalcSkillAttackToPlayer to pick directions, and
 * CheckKeepDistance to choose between using the skill and keeping away. The helpers read and
 * overwrite the same decision fields, so they rely on GatherInformation having run and on the
 * skill command being loaded before CalcSkillAttackToPlayer. True is returned only by the forced
 * PvP and self-destruct paths or when decision.isAttack is still set at the end.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;
using UnityEngine;

namespace RogueLib
{
	public partial class EnemyClass : ENEMY.DATA
	{
		/// <summary>
		/// 攻撃をするかどうかの判定を行う.
		/// IsExecuteAttack(false)：リクエストした際の処理。isCounterAttack は常に false.
		/// IsExecuteAttack(true) ：ターン消化中の処理.isCounterAttack は、カウンター攻撃の場合のみ true
		/// </summary>
		public bool IsExecuteAttack(bool isCounterAttack = false)
		{
			// ランキングバトルなら攻撃を行っても良いか判定し一番先に処理して返す
			if (Application.loadedLevelName != "03_Game" && IsProvidedPvpSkill())
			{
				// The decision is refreshed from this enemy and the player first, and the PvP
				// skill is then written into it as a single-line JSON command at rate 100.
				decision.GatherInformation(this, PlayerData);
				decision.isSpecialBootSkill = true;
				decision.bootSkillCommand = JsonConvert.SerializeObject(pvpData.fang.PvpSkill.Param, Formatting.None);
				decision.bootSkillRate = 100;

				// スキルのパワーをまとめて味方に与えてやる
				var team = PVPEngine.characters.FindInParty(pvpData.partyNo);
				var skillReceiveAmount = pvpData.fang.PvpSkill.GiveAmount;

				// 自分以外の味方にパワーを充填する
				foreach (var pvp_data in team)
				{
					// The caster is skipped by comparing enemyNo, so only the other party members
					// receive the skill's give amount.
					if (pvp_data.enemyNo != enemyNo)
					{
						pvp_data.enemyClass.pvpData.skillPowerCharge(skillReceiveAmount);
					}
				}

				// 直前の使用したスキルのパワー充填分も消費（リセット）する
				pvpData.clearChargedSkillPower();

				// この後は通常通りのスキル処理に入る
				// スキルターゲット選定を行う前にコールバックしておく
				ExecuteScript("OverridePvpSkillCommand", new object[2] { this, PlayerData });

				// The OverridePvpSkillCommand script may clear isSpecialBootSkill. If the flag is
				// still set, the enemy attacks with the PvP skill at once. Otherwise the skill
				// fields are reset and normal evaluation continues, with the party charge already
				// given and the caster's charge already cleared.
				if (decision.isSpecialBootSkill)
				{
					return true;
				}
				else
				{
					// ダメなら強引に通常処理に戻す
					decision.isSpecialBootSkill = false;
					decision.bootSkillCommand = string.Empty;
					decision.bootSkillRate = 0;
				}
			}

			// 自爆装置だったら連続コマンドで行う
			if (IsDriverParam("SUICIDE"))
			{
				// A missing or unparsable "turn" entry leaves turn at 0, so SUICIDE fires
				// immediately. Only a positive value, for example "3", lets evaluation fall
				// through.
				var dic = GetDriverParam("SUICIDE");
				var turn = 0;
				if (dic.ContainsKey("turn"))
				{
					int.TryParse(dic["turn"], out turn);
				}
				if (turn <= 0)
				{
					decision.GatherInformation(this, PlayerData);
					decision.isSpecialBootSkill = true;
					decision.bootSkillCommand = "SUICIDE";
					decision.bootSkillRate = 100;
					return true;
				}
			}

			// 攻撃したかどうかのフラグ
			var attackedFlag = false;

			// 爆弾特性がある場合、HPで判定
			if (IsDriverParam("BOMB"))
			{
				// The HP ratio uses float division, so 40 of 100 gives 0.4. At or below 0.5, a
				// bomb that is not yet dormant posts a notification and goes dormant for
				// Calculation.ContinuousState turns.
				var hpRatio = (float)hitPoint / (float)maxHitPoint;
				if (IsDormant == false)
				{
					// 50%以下なら強制的に休眠する
					if (hpRatio <= 0.5f)
					{
						var dat = new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "E47");  // 休眠時されます
						dat.targetNo = enemyNo;
						dat.FromDirection(position, direction);
						COMMAND.Helper.Add(dat);
						UpdateDormant(Calculation.ContinuousState);  // Turn分休眠状態にする
					}
				}
			}

			// This check comes after the PvP, self-destruct and bomb-dormancy steps, so those
			// still run when no turns remain.
			if (turnCounter < 1)
			{
				return false;
			}

			// 休眠状態なら、攻撃を行ってはいけないので復帰をチェック
			var recovered = RecoverySleepStatus(false, isTurnAttackedFromPlayerFlag);

			// 連続攻撃、プレイヤーの攻撃終了時まで休眠状態だったらターンを消化して終了
			if (recovered && (isTurnAttackedFromPlayerFlag == false))
			{
				// When RecoverySleepStatus returns true and the player has not attacked this turn,
				// the remaining turns are dropped and the turn is marked ended, so nothing else
				// happens this turn.
				turnCounter = 0;
				isTurnEndedFlag = true;
				return false;
			}

			// スタンやめくらましは、リクエスト時と連続攻撃時で攻撃せず以降の行動もしない
			if (DoNotSleep == false || IsStun || IsParalysis || IsHallucinatory || IsConfuse)
			{
				// Bombs skip this exit and go on to the skill evaluation below.
				if (!IsDriverParam("BOMB"))
					return false;
			}

			// 金袋など、ターゲットから逃げる場合は攻撃しない
			var isEscape = false;
			// Escaping enemies stop here unless they carry MOVEGOLD or STEALGOLD. Those continue
			// with isEscape set, which later cancels the skill.
			if (IsEscapePlayer)
			{
				if (IsDriverParam("MOVEGOLD") == false && IsDriverParam("STEALGOLD") == false)
				{
					return false;
				}
				isEscape = true;
			}
			if (IsDangerEscape)
			{
				// Once IsDangerEscape is set it stays set, and every later call cancels both the
				// skill and the normal attack.
				decision.CancelBootSkill(false);
				decision.directionAttackDirect = DIRECTION.NONE;
				return false;
			}
			else
			{
				if (IsDriverParam("DANGER_ESCAPE"))
				{
					Debug.Log("DANGER_ESCAPE");
					var param = GetDriverParam("DANGER_ESCAPE");
					if (param["req"] == "hp" && param["type"] == "lessthan")
					{
						int rate = 0;
						// An unparsable rate stays 0. When hitPoint falls to the
						// Calculation.CalcPercent limit or below, the danger-escape state is set
						// for this and later calls.
						int.TryParse(param["rate"], out rate);
						var limit = Calculation.CalcPercent(maxHitPoint, rate);
						if (hitPoint <= limit)
						{
							decision.CancelBootSkill(false);
							decision.directionAttackDirect = DIRECTION.NONE;
							IsDangerEscape = true;
							return false;
						}
					}
				}
			}

			// おとりの財宝だったら、攻撃動作はしない
			if (IsDriverParam("TRAPGOLD"))
			{
				// A decoy treasure takes no attack action until IsRevelation is true.
				if (IsRevelation == false)
				{
					return false;
				}
			}

			if (IsDriverParam("NotATTACK"))
			{
				return false;
			}

			// An enemy with ATTACKANGER attacks only as a counterattack. The first counterattack
			// removes that marker, the random-move and escape markers, and IsEscapePlayer, so
			// later calls treat the enemy as a regular attacker.
			if (IsDriverParam("ATTACKANGER"))
			{
				if (isCounterAttack == false)
				{
					return false;
				}
				RemoveDriverParam("ATTACKANGER");
				RemoveDriverParam("MOVERANDOM");
				RemoveDriverParam("MOVERANDOM50");
				RemoveDriverParam("ESCAPE");
				IsEscapePlayer = false;
			}

			if (IsDriverParam("OnlyCOUNTERATTACK"))
			{
				if (isCounterAttack == false)
				{
					return false;
				}
			}
			// ここからターゲットに攻撃出来るかどうかの処理

			// ターゲットとの位置関係の判定
			decision.GatherInformation(this, PlayerData);
			// The normal-attack direction is computed only after GatherInformation has refreshed
			// the positions.
			decision.directionAttackDirect = CalcDirectAttackToPlayer();

			// 休眠しているなら通常攻撃はしない
			if (IsDriverParam("BOMB"))
			{
				if (DoNotSleep == false)
				{
					// For bombs, the normal-attack direction is cleared whenever DoNotSleep is
					// false.
					decision.directionAttackDirect = DIRECTION.NONE;
				}
			}

			// プレイヤーと同じ部屋内にいたら自動攻撃する
			if ((inRoomNo != 0) && (inRoomNo == PlayerData.inRoomNo))
			{   // プレイヤーがいる部屋内
				// Room number 0 never counts as a shared room.
				decision.isCheckAttackFlag = true;
			}
			else
			{   // プレイヤーがいない部屋内
				// Outside a shared room, a rangeToPlayer of 5 or less enables the attack check,
				// and bombs are enabled at any range. For example, a non-bomb enemy at range 6
				// leaves the flag to the UpdateAttackFlag script.
				if (decision.rangeToPlayer <= 5)
				{   // 四角形の距離５以内に隣接
					decision.isCheckAttackFlag = true;
				}
				else
				{
					if (IsDriverParam("BOMB"))
					{
						decision.isCheckAttackFlag = true;
					}
					else
					{
						ExecuteScript("UpdateAttackFlag", new object[2] { this, PlayerData });  // フラグ更新時フック
					}
				}
			}

			// プレイヤーと隣接したら atackFlagをtrueにする
			if (decision.isCheckAttackFlag)
			{
				// 特技コマンドの調整
				decision.bootSkillCommand = excelEnemyData.skillAttackCommand.Trim();
				// The skill fields are reloaded from the enemy's table data on each call.
				// OverrideAttackSkillCommand may then change them, and targeting reads the result,
				// so this order must be kept.
				decision.bootSkillName = excelEnemyData.skillAttackName;
				decision.bootSkillSound = excelEnemyData.skillAttackSoundName;
				decision.bootSkillRate = excelEnemyData.skillAttackRate;

				// スキルターゲット選定を行う前にコールバックしておく
				ExecuteScript("OverrideAttackSkillCommand", new object[2] { this, PlayerData });

				// 特技攻撃をターゲットに出来るかどうかの判定
				decision.directionAttackSkill = CalcSkillAttackToPlayer();

				if (IsDormant)
				{   // 休眠中なら爆弾以外使用は禁止する。
					// While dormant, only a "BOMB" command survives; CalcSkillAttackToPlayer sets
					// it at 30% HP or below. Any other command cancels the attack and returns
					// false.
					if (decision.bootSkillCommand != "BOMB")
					{
						decision.CancelBootSkill(false);
						decision.directionAttackDirect = DIRECTION.NONE;
						decision.isAttack = false;
						return false;
					}
				}
				else
				{
					if (IsStun || IsParalysis || IsHallucinatory || IsConfuse)
					{   // スタン時はフックを呼び出さない(フックで強制攻撃させるのを防ぐ)
						if (IsDriverParam("BOMB"))
							return false;
					}
					// The CheckAttack script always runs first. Its false result blocks the attack
					// only when the rate is not 100 and the target is not visible.
					if (!ExecuteScript("CheckAttack", new object[2] { this, PlayerData }) && (decision.bootSkillRate != 100) && !decision.isTargetViewFlag)
					{   // スクリプト開放 (false の場合は攻撃しない。必中特技は無視)
						decision.isAttack = false;
					}
					CheckKeepDistance();
				}
			}
			else
			{   // 攻撃できない場合は、キャンセル
				return false;
			}

			// A rate of 0, or an escaping gold-carrying enemy, drops the skill.
			if (decision.bootSkillRate == 0 || isEscape)
			{   // 特技の率が 0% ならキャンセル
				decision.CancelBootSkill(false);
			}

			// 特技攻撃可能ならそれで。
			if (decision.isBootSkill || (decision.isTargetViewFlag == false))
			{
				// A live skill or an unseen target clears the normal-attack direction, so the
				// skill takes priority over the normal attack.
				decision.directionAttackDirect = DIRECTION.NONE;
			}

			if (decision.isAttack)
			{
				attackedFlag = true;
			}

			return attackedFlag;
		}

		/// <summary>
		/// 通常攻撃可能方向が取得できるかどうかの判定
		/// </summary>
		private DIRECTION CalcDirectAttackToPlayer()
		{
			return IsAttackPlayerDirection();
		}

		/// <summary>
		/// 特技攻撃可能方向が取得できるかどうかの判定
		/// ターゲットとの位置関係がスキル攻撃向きだと無駄と判定した場合は、スキル攻撃を行わせないようにする
		/// </summary>
		private DIRECTION CalcSkillAttackToPlayer()
		{
			// The checks run in order and the first one that applies decides: silence, visibility,
			// adjacency, JSON scope, DRAGON, ARCHER, BOMB, then the steal options. Most rejections
			// cancel the skill and return NONE.
			var mapManager = MapManager.Instance;

			// 沈黙状態なら特技を使わない
			if (IsSilence || IsSilence2)
			{
				decision.CancelBootSkill(false);
				return DIRECTION.NONE;
			}

			// プレイヤーが見えている状態以外だと、特技を使わない
			if (decision.bootSkillHaveNothingToDoWithPlayerView == false)
			{
				if (decision.isTargetViewFlag == false)
				{
					decision.CancelBootSkill(false);
					return DIRECTION.NONE;
				}
			}

			// プレイヤーに隣接状態（1マス以内）だとキャンセル
			if (decision.bootSkillHaveNothingToDoWithPlayerAdjoin == false)
			{
				if (decision.distanceToPlayer == 1)
				{
					// Adjacency cancels with true, unlike the other cancels in this method.
					decision.CancelBootSkill(true);
					return DIRECTION.NONE;
				}
			}

			if (decision.bootSkillCommand.StartsWith("{"))
			{
				// JSON形式のコマンドなら、該当座標に攻撃可能かどうかを自分かターゲットの向き + スコープ設定で判定する
				// まあ、攻撃可能なら判定続行、ダメならスキルキャンセルでOKと判定する
				var tmpHeadToward = DirectionHelper.CalcHeadToward(position, PlayerData.position);

				// 参照渡しの関係で一時保存しておき、後で戻す
				var tmpDirection = this.direction;

				// The scope search reads this.direction, so the enemy is turned to face the player
				// for the search and restored right after FindTargets.
				this.direction = tmpHeadToward;
				var json = JsonConvert.DeserializeObject<JObject>(decision.bootSkillCommand);

				// 貫通にする
				json["pierce"] = true;

				// 貫通設定が強制的になしならなしにする
				if (IsDriverParam("NotPIERCE"))
				{
					json["pierce"] = false;
				}

				Special skill = SpecialUtil.CreateSpecialFromSkillJson(json, mapManager, SpecialScope.TargetType.BOTH, null);

				// 255 is passed through unchanged when FIX_DIR_SATTACK is absent. Otherwise the
				// parameter string is converted to direction bits.
				byte attackDirectionFixation = 255;
				// 攻撃の範囲を自分・ターゲットの向きどちらかに固定する設定があるかどうか
				if (IsDriverParam("FIX_DIR_SATTACK"))
				{
					attackDirectionFixation = DirectionHelper.Conv10KeyStringToBit(GetDriverParam("FIX_DIR_SATTACK")["FIX_DIR_SATTACK"]);
				}

				List<POINT> targets = skill.Scope.FindTargets(position, tmpHeadToward, attackDirectionFixation);

				this.direction = tmpDirection;
				// An unspecified scope returns the facing direction without cancelling, so the
				// skill stays in place.
				if (skill.Scope.Scope == SpecialScope.ScopeType.UNSPECIFIED)
				{
					// スコープが指定されていない -> 攻撃ができないので、向きを保持してリターン
					return tmpHeadToward;
				}

				// For ENEMY or pvp_player targets, any found cell is enough. For other targets,
				// the player's own position must be among the cells, and a zero point does not
				// count.
				if (JsonExtension.GetOrDefault<string>(json, "target", string.Empty) == "ENEMY" ||
					 JsonExtension.GetOrDefault<string>(json, "target", string.Empty) == "pvp_player")
				{
					// target: ENEMYはプレイヤーとは直接関係ないので、名前のみで判定
					if (targets.Count > 0)
					{
						return tmpHeadToward;
					}
				}
				else
				{
					var player = targets.Find(d => d == this.PlayerData.position);

					if (player != null && player.IsZero == false)
					{
						// プレイヤーの座標が該当座標になっていた場合、攻撃可能と判定して向きを返す
						return tmpHeadToward;
					}
				}
				// プレイヤーが相対的に攻撃可能範囲に収まっていないので、攻撃はしない
				decision.CancelBootSkill(false);
				return DIRECTION.NONE;
			}

			// 半径5マス以内にドラゴン判定
			if (IsDriverParam("DRAGON"))
			{
				// Within a line of fire of 5 cells, the command becomes DRAGON at rate 100;
				// otherwise the skill is cancelled.
				var attackDirect = IsLineOfFireTarget(PlayerData, 5, true, true);
				if (attackDirect != DIRECTION.NONE)
				{
					decision.bootSkillCommand = "DRAGON";
					decision.bootSkillRate = 100;
					return attackDirect;
				}
				else
				{
					decision.CancelBootSkill(false);
					return DIRECTION.NONE;
				}
			}

			// 半径5マス以内にアーチャー判定
			if (IsDriverParam("ARCHER"))
			{
				var attackDirect = IsLineOfFireTarget(PlayerData, 5, true, true);
				if (attackDirect != DIRECTION.NONE)
				{
					decision.bootSkillCommand = "ARCHER";
					decision.bootSkillRate = 100;
					return attackDirect;
				}
				else
				{
					decision.CancelBootSkill(false);
					return DIRECTION.NONE;
				}
			}

			// 爆弾は体力の3割以下で自爆、5割以下なら強制的に休眠する
			if (IsDriverParam("BOMB"))
			{
				// Worked example for a bomb: 25 of 100 HP gives a locked BOMB command; 45 of 100
				// makes it dormant; 80 of 100 wakes it. Both of the last two cases cancel the
				// skill and return NONE.
				var hpRatio = (float)hitPoint / (float)maxHitPoint;
				if (hpRatio <= 0.3f)
				{
					decision.bootSkillCommand = "BOMB";
					decision.bootSkillRate = 100;
					decision.isLockBootSkill = true;	// 休眠状態の場合は爆弾以外の使用不可かつ、爆弾はキャンセルしない
					return direction;
				}
				else if (hpRatio <= 0.5f)
				{
					if (IsDormant == false)
					{
						var dat = new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "E47");  // 休眠時されます
						dat.targetNo = enemyNo;
						dat.FromDirection(position, direction);
						COMMAND.Helper.Add(dat);
						UpdateDormant(Calculation.ContinuousState);  // Turn分休眠状態にする
					}
				}
				else
				{
					// 休眠状態なら解除する
					if (IsDormant)
					{
						var dat = new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "E47");  // 休眠時されます
						dat.targetNo = enemyNo;
						dat.FromDirection(position, direction);
						COMMAND.Helper.Add(dat);
						ClearDormant();
					}
				}
				decision.CancelBootSkill(false);
				return DIRECTION.NONE;
			}

			// ターゲットへの攻撃可能方向
			var attackDirection = IsAttackPlayerDirection();

			// 直線上にプレイヤーがいるかつプレイヤーが攻撃できる方向
			if ((Application.loadedLevelName == "03_Game") && (attackDirection != DIRECTION.NONE))
			{
				// アイテム持っていない敵はアイテム狙いだけ
				if (IsDriverParam("STEALITEM") && haveItemNo == 0 && PlayerManager.Instance.IsHaveItem())
				{
					// In that scene, with a valid direction, an enemy holding no item tries
					// STEALITEM with a 40% chance when the player has items. Otherwise the skill
					// is cancelled.
					if (RogueDataManager.Random.Probability(40))
					{
						decision.bootSkillCommand = "STEALITEM";
						decision.bootSkillRate = 100;
						return attackDirection;
					}
					else
					{
						decision.CancelBootSkill(false);
						return DIRECTION.NONE;
					}
				}
				if (decision.bootSkillCommand.Contains("STEALGOLD"))
				{
					// STEALGOLD needs gold on the player and no steal yet. Holding an item, or
					// failing the 40% roll, cancels the skill.
					if (!IsSteal && PlayerManager.Instance.IsHaveGold())
					{
						if (haveItemNo == 0 && RogueDataManager.Random.Probability(40))
						{
							decision.SetOption("STEALGOLD");
							decision.bootSkillCommand = "STEALGOLD";
							decision.bootSkillRate = 100;
							return attackDirection;
						}
						else
						{
							decision.CancelBootSkill(false);
							return DIRECTION.NONE;
						}
					}
				}
			}

			// The command is left unchanged when no steal branch applies.
			return attackDirection;
		}

		private void CheckKeepDistance()
		{
			// The defaults are distance 3 and percent 75. KEEP_DISTANCE_ANYTIME is read first, so
			// KEEP_DISTANCE overrides any keys it also provides.
			if (IsContainsDriverParam("KEEP_DISTANCE") == false)
			{
				return;
			}
			int distance = 3;
			int percent = 75;
			if (IsDriverParam("KEEP_DISTANCE_ANYTIME"))
			{
				var param = GetDriverParam("KEEP_DISTANCE_ANYTIME");
				foreach (var d in param)
				{
					if (d.Key == "d")
					{
						int.TryParse(d.Value, out distance);
					}
					else if (d.Key == "p")
					{
						int.TryParse(d.Value, out percent);
					}
				}
			}
			if (IsDriverParam("KEEP_DISTANCE"))
			{
				var param = GetDriverParam("KEEP_DISTANCE");
				foreach (var d in param)
				{
					if (d.Key == "d")
					{
						int.TryParse(d.Value, out distance);
					}
					else if (d.Key == "p")
					{
						int.TryParse(d.Value, out percent);
					}
				}
			}
			// Only the distance is clamped, to 0..100. Percent 75 gives invPercent 25.
			if (distance < 0)
			{
				distance = 0;
			}
			else if (distance > 100)
			{
				distance = 100;
			}
			var invPercent = 100 - percent;
			// Beyond the distance, the decision is left unchanged.
			if (decision.rangeToPlayer > distance)
			{
				return;
			}
			if (decision.bootSkillCommand != string.Empty)
			{
				if (decision.bootSkillCommand == "ARCHER")
				{
					// ARCHER keeps its skill at rate 100 with a chance of
					// attackAdditionalTacticalPoint. Other skills keep theirs with a chance equal
					// to their own rate, for example 30%.
					if (RogueDataManager.Random.Probability(excelEnemyData.attackAdditionalTacticalPoint))
					{
						decision.bootSkillRate = 100;
						return;
					}
				}
				else
				{
					if (RogueDataManager.Random.Probability(decision.bootSkillRate))
					{
						decision.bootSkillRate = 100;
						return;
					}
				}
			}
			// Otherwise the skill is cancelled and the attack check is marked complete for this
			// turn.
			decision.CancelBootSkill(true);
			isTurnCompletedAttackCheckFlag = true;

			if (IsDriverParam("KEEP_DISTANCE_ANYTIME") && decision.distanceToPlayer == 1)
			{
				// An adjacent enemy with KEEP_DISTANCE_ANYTIME takes mode 2 with the percent
				// chance and drops its attack.
				if (RogueDataManager.Random.Probability(percent))
				{
					decision.isKeepDistanceMode = 2;
					decision.isAttack = false;
				}
				return;
			}

			// With percent 75, mode 1 is chosen 25% of the time and mode 2 is chosen 75% of the
			// time.
			if (RogueDataManager.Random.Probability(invPercent))
			{
				decision.isKeepDistanceMode = 1;
			}
			else
			{
				decision.isKeepDistanceMode = 2;
			}
		}
	}
}
