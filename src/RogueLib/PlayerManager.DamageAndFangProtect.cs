/*
 * Applies incoming harm to the player and decides when equipped fangs cancel it or strike back,
 * working on the shared playerClass and queueing display and game commands through Helper.Add.
 * Most handlers stop dash mode and refuse the effect while the player is invincible, with teleport
 * excepted. Several then ask FangProtectAllCheck or FangProtectCheck whether a fang cancels it
 * before changing playerClass. FangProtectCheck also answers non-ailment keys such as INVISIBLE,
 * MISSILE and DRAGONBLESS, and its result can be a count as well as a yes or no. Counter and
 * revenge checks turn the player toward the attacker and restore the old facing when nothing
 * fires; the rest are small lookups for critical rolls, equipped items and strength.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RogueLib;
using PellevoLib.CS;
using RogueLib.COMMAND;
using RogueLib.PLAYER;
using DATA = RogueLib.COMMAND.DATA;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RogueLib
{
	public partial class PlayerManager
	{
		/// <summary>
		/// ダメージを与える
		/// </summary>
		/// <param name="damage">ダメージ情報</param>
		/// <param name="damageMessageFlag">ダメージメッセージを送信するか</param>
		public void addDamage(DamageInfo damage, bool damageMessageFlag = false)
		{
			// ダッシュ移動を強制的に終了させる
			StopDashMode();
			
			SetResetInputWait();	// 入力待機時間をリセットさせる
			
			// While invincible, the hit is only shown as blocked: HP, the damage message, the
			// death check and the INVISIBLE fang roll are all skipped.
			if(playerClass.IsInvincible){
				SpecialUtil.ShowEffect(playerClass.position, null, "protected", -1f, StringManager.Format("P170", playerClass.Name));
				return;
			}
			int damage_num = damage.Num;
			playerClass.hitPoint -= damage_num;
			// 完全殺す以外はHP1を残す
			if(!damage.InstantDeathFlag && playerClass.hitPoint <= 0){
				// Cuts the reported amount down to the HP really lost. Example: HP 5 and damage 8
				// give HP -3, so damage_num becomes 8 - (1 - (-3)) = 4 and HP is set to 1. An
				// instant-death hit skips this and can leave HP at or below 0.
				damage_num -= (1 - playerClass.hitPoint);
				playerClass.hitPoint = 1;
			}
			// プレイヤーにダメージを与えます。
			if(damageMessageFlag && damage.Num > 0)
			{
				// Sent only when the original damage.Num is positive, but the text and the
				// attached DamageInfo carry the clamped amount, with BaseNum set to it and
				// Amplifier set to 1.0.
				DATA new_data = new DATA("P57", @"{""0"":""" + playerClass.Name + @""",""1"":""" + damage_num + @"""}");
				DamageInfo new_damage = damage;
				new_damage.BaseNum = damage_num;
				new_damage.Amplifier = 1.0f;
				new_data.obj = new_damage;
				Helper.Add(new_data);
			}
			// The death branch sets isSendDeadCommandFlag and queues the P13 command at the
			// player's position and facing.
			if(playerClass.IsDead){
				isSendDeadCommandFlag = true;
				DATA data = new DATA("P13");
				data.FromDirection(playerClass.position, playerClass.direction);
				Helper.Add(data);
			}else{
				// 牙の効果間隔値です
				int work = FangProtectCheck("INVISIBLE");
				// FangProtectCheck can return a count rather than 1. A fang whose param is
				// INVISIBLE:5 makes invisibleRateCount 5. Only a surviving player rolls for this.
				if(work > 0){
					playerClass.invisibleRateCount = work;
					SpecialUtil.ShowMessage("P111", playerClass.Name);
				}
			}
		}
		
		///<summary>
		///エネミーのスキル攻撃を受ける
		///</summary>
		///<param name="enemyObject">敵のプレイヤークラス情報</param>
		///<param name="skillAttackCommand">攻撃内容</param>
		public void EnemySkillAttackCommand(EnemyClass enemyObject, string skillAttackCommand)
		{
			// ダッシュ移動を強制的に終了させる
			StopDashMode();

			// 攻撃内容の解析
			Dictionary<string, string> parameters = StringToDictionary.Parse(skillAttackCommand, ",");

			// When parsing yields no pairs, nothing happens beyond stopping dash mode.
			if(parameters.Count > 0){
				// メッセージの重複を避けるためのフラグ
				bool protect_message_flag = false;
				bool not_effect_message_flag = false;
				string monster_name;
				string skill_name;
				// Rolled once, before the loop, so one successful ALL fang blocks every SLEEP,
				// CONFUSE, POISON and ACID key in this command, and its invocation and message
				// appear only once.
				bool enemy_protect = FangProtectAllCheck(out monster_name, out skill_name);

				// パラメータの数だけ繰り返し
				foreach(KeyValuePair<string, string> pair in parameters){
					//無敵状態の場合、防御
					if(pair.Key != "TELEPORT" && playerClass.invincibleRateCount > 0){
						// TELEPORT still goes through while invincibleRateCount is positive. Every
						// other key is skipped, and the blocked effect is shown only for the first
						// of them.
						if(!protect_message_flag){
							protect_message_flag = true;
							SpecialUtil.ShowEffect(playerClass.position, null, "protected", -1f, StringManager.Format("P170", playerClass.Name));
						}
						continue;
					}

					// The ALL fang is consulted before the per-key fang check. That check is
					// called with checkAllFlag false, so ALL fangs are not rolled a second time
					// for the same key.
					switch(pair.Key){
					case "SLEEP":
					case "CONFUSE":
					case "POISON":
					case "ACID":
						if(enemy_protect){
							if(!not_effect_message_flag){
								soulInvoke(monster_name, skill_name);
								not_effect_message_flag = true;
								DATA not_effect_data = new DATA("P76");
								not_effect_data.FromDirection(playerClass.position, playerClass.direction);
								Helper.Add(not_effect_data);
							}
							continue;
						}
						break;
					}
					//牙効果　ALL以外を無効化
					if(FangProtectCheck(pair.Key,false) > 0){
						// A fang naming this key cancels just this effect. Unlike the ALL block,
						// the message is queued for each cancelled key.
						DATA protect_data = new DATA("P76");
						protect_data.FromDirection(playerClass.position, playerClass.direction);
						Helper.Add(protect_data);
						continue;
					}

					// Each ailment starts only when its counter is zero, so a repeat neither
					// refreshes nor extends it, and most are also refused while asleep; the
					// message and sound are queued either way. A value int.Parse cannot read
					// throws and ends processing of the remaining keys.
					switch(pair.Key){
					case "TELEPORT":
						// ワープ封じ中はワープさせない
						if(!RogueEngine.Instance.Stage.isTeleportReadyFlag){
							DATA teleport_data = new DATA("P138");
							teleport_data.FromDirection(playerClass.position, playerClass.direction);
							Helper.Add(teleport_data);
						}else{
							// プレーヤーの場所をワープさせる
							positionTeleport(true);
						}
						break;
					case "SLEEP":
						//深めの眠りもかからない
						if(playerClass.sleepRateCount == 0 && playerClass.deepSleepRateCount == 0){
							// Sleep needs both the normal and the deep sleep counters at zero, and
							// ResetStatusAilmentForSleep is called before the count is set.
							playerClass.ResetStatusAilmentForSleep();
							playerClass.sleepRateCount = int.Parse(pair.Value);
						}
						Helper.AddSE("effectDamage");
						DATA sleep_data = new DATA("P43", @"{""0"":""" + playerClass.name + @"""}");
						sleep_data.FromDirection(playerClass.position, playerClass.direction);
						Helper.Add(sleep_data);
						break;
					case "POISON":
						if(playerClass.poisonRateCount == 0 && !playerClass.IsSleep){
							playerClass.poisonRateCount = int.Parse(pair.Value);
						}
						Helper.AddSE("effectDamage");
						DATA poison_data = new DATA("P42", @"{""0"":""" + playerClass.Name + @"""}");
						poison_data.FromDirection(playerClass.position, playerClass.direction);
						Helper.Add(poison_data);
						break;
					case "BIND":
						if(playerClass.bindRateCount == 0){
							playerClass.bindRateCount = int.Parse(pair.Value);
						}
						DATA bind_data = new DATA("P61", @"{""0"":""" + playerClass.Name + @"""}");
						bind_data.FromDirection(playerClass.position, playerClass.direction);
						Helper.Add(bind_data);
						break;
					case "ACID":
						// Acid first cancels an active power-up; only when there is none does it
						// start weakening.
						if(playerClass.powerUpRateCount > 0){
							playerClass.powerUpRateCount = 0;
						}else if(playerClass.weakenedRateCount == 0 && !playerClass.IsSleep){
							playerClass.weakenedRateCount = int.Parse(pair.Value);
						}
						Helper.AddSE("effectDamage");
						DATA acid_data = new DATA("P104", @"{""0"":""" + playerClass.Name + @"""}");
						acid_data.FromDirection(playerClass.position, playerClass.direction);
						Helper.Add(acid_data);
						break;
					case "CONFUSE":
						if(playerClass.confuseRateCount == 0 && !playerClass.IsSleep){
							playerClass.confuseRateCount = int.Parse(pair.Value);
						}
						DATA confuse_data = new DATA("P62", @"{""0"":""" + playerClass.Name + @"""}");
						confuse_data.FromDirection(playerClass.position, playerClass.direction);
						Helper.Add(confuse_data);
						break;
					case "BLIND":
						if(playerClass.blindRateCount == 0 && !playerClass.IsSleep){
							playerClass.blindRateCount = int.Parse(pair.Value);
						}
						Helper.AddSE("effectDamage");
						DATA blind_data = new DATA("P128", @"{""0"":""" + playerClass.Name + @"""}");
						blind_data.FromDirection(playerClass.position, playerClass.direction);
						Helper.Add(blind_data);
						break;
					case "HPDRAIN":
						// Drain never takes HP below 1, and the enemy gains only what was lost.
						// Example: HP 10 and drain 15 give HP -5, so stealHit becomes 15 + (-5 -
						// 1) = 9 and HP 1. At HP 1 the drain becomes 0 and no message is sent.
						int stealHit = int.Parse(pair.Value);
						playerClass.hitPoint -= stealHit;
						if(playerClass.hitPoint < 1){
							stealHit += playerClass.hitPoint - 1;
							playerClass.hitPoint = 1;
						}
						if(stealHit > 0){
							enemyObject.hitPoint += stealHit;
							// The enemy's gain is capped at its own maximum HP.
							if(enemyObject.hitPoint > enemyObject.maxHitPoint){
								enemyObject.hitPoint = enemyObject.maxHitPoint;
							}
							DATA data1 = new DATA("P143", @"{""0"":""" + playerClass.Name + @""",""1"":""" + stealHit.ToString() + @"""}");
							data1.FromDirection(playerClass.position, playerClass.direction);
							Helper.Add(data1);
						}
						break;
					case "MAXHPDRAIN":
						int max_stealHit = int.Parse(pair.Value);
						// Leaves at least 1 max HP. Example: max 20 and drain 30 make the drain
						// 19, so max becomes 1; with max 1 the drain is 0 and nothing changes. The
						// same amount comes off adjust.maxHP, and current HP is cut to the new
						// maximum.
						if(playerClass.maxHitPoint <= max_stealHit){
							max_stealHit = playerClass.maxHitPoint - 1;
						}
						if(max_stealHit > 0){
							playerClass.MaxHitPoint = playerClass.maxHitPoint - max_stealHit;
							playerClass.adjust.maxHP -= max_stealHit;
							if(playerClass.hitPoint > playerClass.maxHitPoint){
								playerClass.hitPoint = playerClass.maxHitPoint;
							}
							DATA data1 = new DATA("P139", @"{""0"":""" + playerClass.Name + @""",""1"":""" + max_stealHit.ToString() + @"""}");
							data1.FromDirection(playerClass.position, playerClass.direction);
							Helper.Add(data1);
						}
						break;
					case "STEALGOLD":
						// Here the value is a percentage of the current gold, as in
						// EnemyEnchantAttack.
						int steal_value = Calculation.CalcPercent(playerClass.gold, int.Parse(pair.Value));
						// A result of 0 while the player holds gold, or a result above the gold
						// held, takes all of it.
						if((steal_value == 0 && playerClass.gold > 0) || playerClass.gold < steal_value){
							steal_value = playerClass.gold;
						}
						// An enemy already marked IsSteal takes nothing and only queues its own
						// message. A successful theft sets StealFlag, moves the gold with AddGold,
						// and sends the enemy fleeing with haste.
						if(enemyObject.IsSteal){
							Helper.Add("E50", @"{""0"":""" + enemyObject.Name + @"""}");
						}else if(steal_value > 0){
							enemyObject.StealFlag = true;
							playerClass.AddGold(-steal_value);
							enemyObject.AddGold(steal_value);
							enemyObject.IsEscapePlayer = true;
							enemyObject.targetPosition.Clear();
							enemyObject.UpdateHaste(Calculation.ContinuousState);
							DATA data1 = new DATA("E44", @"{""0"":""" + enemyObject.Name + @""",""1"":""" + steal_value + @"""}");
							data1.targetNo = enemyObject.enemyNo;
							data1.FromDirection(playerClass.position, playerClass.direction);
							Helper.Add(data1);
							Helper.Add(ACTION.NOTIFICATION, "S13");
						}else{
							// Reached when there is no gold to take.
							DATA data1 = new DATA("E45", @"{""0"":""" + enemyObject.Name + @"""}");
							data1.targetNo = enemyObject.enemyNo;
							data1.FromDirection(playerClass.position, playerClass.direction);
							Helper.Add(data1);
						}
						break;
					}
				}
			}
		}
		
		///<summary>
		///エネミーの魔法攻撃を受ける
		///</summary>
		///<param name="enemyObject">敵のプレイヤークラス情報</param>
		public bool EnemyEnchantAttack(EnemyClass enemyObject)
		{
			bool attacked = false;	// 魔法攻撃を受けたか（牙強制発動時に攻撃スキルを出さないため）

			// 攻撃内容の解析
			Dictionary<string, string> parameters = StringToDictionary.Parse(enemyObject.ExcelData.enchantAttackCommand, ",");
			
			// Runs the same checks as EnemySkillAttackCommand, on the enemy's own
			// enchantAttackCommand and without stopping dash mode, and reports whether any key was
			// handled. Keys outside the known set leave attacked false.
			if(parameters.Count > 0){
				// メッセージの重複を避けるためのフラグ
				bool protect_message_flag = false;
				bool not_effect_message_flag = false;
				string monster_name;
				string skill_name;
				// As in the skill handler, one roll covers all ailment keys of this attack.
				bool enemy_protect = FangProtectAllCheck(out monster_name, out skill_name);

				// パラメータの数だけ繰り返し
				foreach(KeyValuePair<string, string> pair in parameters){
					//無敵状態の場合、無効
					if(pair.Key != "TELEPORT" && playerClass.invincibleRateCount > 0){
						// A key blocked by invincibility still counts as an attack for the return
						// value.
						attacked = true;
						if(!protect_message_flag){
							protect_message_flag = true;
							SpecialUtil.ShowEffect(playerClass.position, null, "protected", -1f, StringManager.Format("P170", playerClass.Name));
						}
						continue;
					}

					switch(pair.Key){
					case "SLEEP":
					case "CONFUSE":
					case "POISON":
					case "ACID":
						if(enemy_protect){
							attacked = true;
							if(!not_effect_message_flag){
								soulInvoke(monster_name, skill_name);
								not_effect_message_flag = true;
								DATA not_effect_data = new DATA("P76");
								not_effect_data.FromDirection(playerClass.position, playerClass.direction);
								Helper.Add(not_effect_data);
							}
							continue;
						}
						break;
					}
					//牙効果　ALL以外を無効化
					if(FangProtectCheck(pair.Key,false) > 0){
						// A per-key fang block also counts as an attack.
						attacked = true;
						DATA protect_data = new DATA("P76");
						protect_data.FromDirection(playerClass.position, playerClass.direction);
						Helper.Add(protect_data);
						continue;
					}
					switch(pair.Key){
					case "TELEPORT":
						attacked = true;
						if(!RogueEngine.Instance.Stage.isTeleportReadyFlag){
							DATA teleport_data = new DATA("P138");
							teleport_data.FromDirection(playerClass.position, playerClass.direction);
							Helper.Add(teleport_data);
						}else{
							// プレーヤーの場所をワープさせる
							positionTeleport(true);
						}
						break;
					case "SLEEP":
						//深めの眠りは空!
						attacked = true;
						if(playerClass.sleepRateCount == 0 && playerClass.deepSleepRateCount == 0){
							playerClass.ResetStatusAilmentForSleep();
							playerClass.sleepRateCount = int.Parse(pair.Value);
						}
						Helper.AddSE("effectDamage");
						DATA sleep_data = new DATA("P43", @"{""0"":""" + playerClass.Name + @"""}");
						sleep_data.FromDirection(playerClass.position, playerClass.direction);
						Helper.Add(sleep_data);
						break;
					case "POISON":
						attacked = true;
						if(playerClass.poisonRateCount == 0 && !playerClass.IsSleep){
							playerClass.poisonRateCount = int.Parse(pair.Value);
						}
						Helper.AddSE("effectDamage");
						DATA poison_data = new DATA("P42", @"{""0"":""" + playerClass.Name + @"""}");
						poison_data.FromDirection(playerClass.position, playerClass.direction);
						Helper.Add(poison_data);
						break;
					case "BIND":
						attacked = true;
						if(playerClass.bindRateCount == 0){
							playerClass.bindRateCount = int.Parse(pair.Value);
						}
						DATA bind_data = new DATA("P61", @"{""0"":""" + playerClass.Name + @"""}");
						bind_data.FromDirection(playerClass.position, playerClass.direction);
						Helper.Add(bind_data);
						break;
					case "ACID":
						attacked = true;
						if(playerClass.powerUpRateCount > 0){
							playerClass.powerUpRateCount = 0;
						}else if(playerClass.weakenedRateCount == 0 && !playerClass.IsSleep){
							playerClass.weakenedRateCount = int.Parse(pair.Value);
						}
						Helper.AddSE("effectDamage");
						DATA acid_data = new DATA("P104", @"{""0"":""" + playerClass.Name + @"""}");
						acid_data.FromDirection(playerClass.position, playerClass.direction);
						Helper.Add(acid_data);
						break;
					case "CONFUSE":
						attacked = true;
						if(playerClass.confuseRateCount == 0 && !playerClass.IsSleep){
							playerClass.confuseRateCount = int.Parse(pair.Value);
						}
						DATA confuse_data = new DATA("P62", @"{""0"":""" + playerClass.Name + @"""}");
						confuse_data.FromDirection(playerClass.position, playerClass.direction);
						Helper.Add(confuse_data);
						break;
					case "BLIND":
						attacked = true;
						if(playerClass.blindRateCount == 0 && !playerClass.IsSleep){
							playerClass.blindRateCount = int.Parse(pair.Value);
						}
						Helper.AddSE("effectDamage");
						DATA blind_data = new DATA("P128", @"{""0"":""" + playerClass.Name + @"""}");
						blind_data.FromDirection(playerClass.position, playerClass.direction);
						Helper.Add(blind_data);
						break;
					case "HPDRAIN":
						attacked = true;
						int stealHit = int.Parse(pair.Value);
						playerClass.hitPoint -= stealHit;
						if(playerClass.hitPoint < 1){
							stealHit += playerClass.hitPoint - 1;
							playerClass.hitPoint = 1;
						}
						if(stealHit > 0){
							enemyObject.hitPoint += stealHit;
							if(enemyObject.hitPoint > enemyObject.maxHitPoint){
								enemyObject.hitPoint = enemyObject.maxHitPoint;
							}
							DATA data1 = new DATA("P143", @"{""0"":""" + playerClass.Name + @""",""1"":""" + stealHit.ToString() + @"""}");
							data1.FromDirection(playerClass.position, playerClass.direction);
							Helper.Add(data1);
						}
						break;
					case "MAXHPDRAIN":
						attacked = true;
						int max_stealHit = int.Parse(pair.Value);
						if(playerClass.maxHitPoint <= max_stealHit){
							max_stealHit = playerClass.maxHitPoint - 1;
						}
						if(max_stealHit > 0){
							playerClass.MaxHitPoint = playerClass.maxHitPoint - max_stealHit;
							playerClass.adjust.maxHP -= max_stealHit;
							if(playerClass.hitPoint > playerClass.maxHitPoint){
								playerClass.hitPoint = playerClass.maxHitPoint;
							}
							DATA data1 = new DATA("P139", @"{""0"":""" + playerClass.Name + @""",""1"":""" + max_stealHit.ToString() + @"""}");
							data1.FromDirection(playerClass.position, playerClass.direction);
							Helper.Add(data1);
						}
						break;
					case "STEALGOLD":
						attacked = true;
						// Here there is no IsSteal check and StealFlag is not set. Gold moves by
						// direct field changes, and haste is given by setting hasteRateCount.
						int steal_value = Calculation.CalcPercent(playerClass.gold, int.Parse(pair.Value));
						if((steal_value == 0 && playerClass.gold > 0) || playerClass.gold < steal_value){
							steal_value = playerClass.gold;
						}
						if(steal_value > 0){
							playerClass.gold -= steal_value;
							enemyObject.gold += steal_value;
							enemyObject.IsEscapePlayer = true;
							enemyObject.targetPosition.Clear();
							enemyObject.hasteRateCount = Calculation.ContinuousState;
							DATA data1 = new DATA("E44", @"{""0"":""" + enemyObject.Name + @""",""1"":""" + steal_value + @"""}");
							data1.targetNo = enemyObject.enemyNo;
							data1.FromDirection(playerClass.position, playerClass.direction);
							Helper.Add(data1);
							Helper.Add(ACTION.NOTIFICATION, "S13");
						}else{
							DATA data1 = new DATA("E45", @"{""0"":""" + enemyObject.Name + @"""}");
							data1.targetNo = enemyObject.enemyNo;
							data1.FromDirection(playerClass.position, playerClass.direction);
							Helper.Add(data1);
						}
						break;
					}
				}
			}
			
			// True when at least one key was blocked or applied, including a drain or theft that
			// came to 0.
			return attacked;
		}

		/// <summary>
		/// プレーヤーのドラゴンブレスを受ける
		/// </summary>
		/// <param name="excelid">エネミーのangElID</param>
		/// <param name="damage">基本ダメージ</param>
		/// <param name="attribute">攻撃属性</param>
		public void EnemySkillAttackDragonBless(int excelid, int damage, string attribute){
			// ダッシュ移動を強制的に終了させる
			StopDashMode();

			//無敵状態の場合、防御
			if (playerClass.IsInvincible) {
				SpecialUtil.ShowEffect(playerClass.position, null, "protected", -1f, StringManager.Format("P170", playerClass.Name));
				return;
			}
			//突風・轟炎は無効(つららも無効にしていたが判定対象から外す)
			if(FangProtectCheck("MISSILE") > 0){
				return;
			}else if(FangProtectCheck("DRAGONBLESS") > 0){
				damage /= 2;
				Helper.Add("P76");
			}
			// Halvings stack with integer division: 30 becomes 15 after the fang and 7 with
			// protectRateCount also active. There is no floor at 1 HP, so breath can kill.
			if (playerClass.protectRateCount > 0) {
				damage /= 2;
			}
			// プレイヤーにダメージを与える
			playerClass.hitPoint -= damage;
			// The damage message is queued even when the damage is 0.
			Helper.Add("P57", @"{""0"":""" + playerClass.name + @""",""1"":""" + damage + @"""}");
			if(playerClass.IsDead)
			{	// プレーヤーが死んだ
				isSendDeadCommandFlag = true;
				DATA data = new DATA("P13");
				data.FromDirection(playerClass.position, playerClass.direction);
				Helper.Add(data);
				//ドラゴンブレス（ブレス系）によるKO
				data = new DATA(ACTION.KNOCKOUT);
				data.targetNo = excelid;
				data.eventNo = 1;	//ブレスで
				data.FromDirection(playerClass.position, playerClass.direction);
				Helper.Add(data);
			}
		}
		/// <summary>
		/// プレーヤーの飛び道具攻撃を受ける
		/// </summary>
		/// <param name="excelid">エネミーのangElID</param>
		/// <param name="damage">基本ダメージ</param>
		/// <param name="attribute">攻撃属性</param>
		public void EnemySkillAttackShotArrow(int excelid, int damage, string attribute){
			// ダッシュ移動を強制的に終了させる
			StopDashMode();

			if (playerClass.IsInvincible) {
				SpecialUtil.ShowEffect(playerClass.position, null, "protected", -1f, StringManager.Format("P170", playerClass.Name));
				return;
			}
			//MISSILE属性
			if(FangProtectCheck("MISSILE") > 0){
				Helper.Add("P76");
				return;
			}
			// プレイヤーにダメージを与える
			playerClass.hitPoint -= damage;

			Helper.Add("P57", @"{""0"":""" + playerClass.name + @""",""1"":""" + damage + @"""}");
			if(playerClass.IsDead)
			{	// プレーヤーが死んだ
				isSendDeadCommandFlag = true;
				DATA data = new DATA("P13");
				data.FromDirection(playerClass.position, playerClass.direction);
				Helper.Add(data);
				//飛び道具によるKO
				data = new DATA(ACTION.KNOCKOUT);
				data.targetNo = excelid;
				data.eventNo = 1;
				data.FromDirection(playerClass.position, playerClass.direction);
				Helper.Add(data);
			}
		}

		/// <summary>
		///	エネミーに与えるダメージ値を計算します
		/// </summary>
		/// <param name="damage">与えるダメージ情報</param>
		/// <param name="enemyexcelId">攻撃対象となる敵のexcelID</param>
		public bool IfAttackCriticalHit(ref int damage, int enemyexcelId)
		{
			// このプレーヤーのクリティカル率を計算する
			int playerCrip = 5;	// プレーヤのダイス率

			////プレイヤの合計クリティカル率
			int playerCriticalHitRate = 0;
			//敵側のクリティカル成功率は常にプラス0％なので計算省略
			playerCrip += playerClass.adjust.critical;
			//クリティカルルーチン
			{
				// The chance is 5 plus adjust.critical, with the extra rate left at 0. Example:
				// adjust.critical 3 rolls Probability(8), and on success a damage of 12 becomes 24
				// through the ref parameter.
				if(RogueDataManager.Random.Probability(playerCrip + playerCriticalHitRate)){
					damage = damage * 2;
					// 双剣の効果はここに書くと計算がおかしくなるのでexec_attack_player()の待機中に書いた
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// プレイヤー側のクリティカル用
		/// </summary>
		/// <returns><c>true</c>, if defense critical hit was ifed, <c>false</c> otherwise.</returns>
		/// <param name="enemyexcelId">敵のexcelID</param>
		public bool IfDefenseCriticalHit(int enemyexcelId)
		{
			// 敵のクリティカルヒット確率を取得する
			ExcelEnemys.Enemy enemy = ExcelDataManager.Instance.GetEnemyData(enemyexcelId);
			//プレイヤは常にクリティカル判定
			bool critflag = true;
			// クリティカルヒット
			if (critflag && RogueDataManager.Random.Probability((enemy.criticalHitRate))) {
				// True when a roll on criticalHitRate from the enemy's data row succeeds.
				return true;
			}
			return false;
		}

		/// <summary>
		/// プレーヤーが一撃代わりに発動する牙の判定
		/// </summary>
		/// <returns>The protect check.</returns>
		/// <param name="monster_name">生まれた牙の名前</param>
		/// <param name="skill_name">スキル名</param>
		public bool FangProtectAllCheck(out string monster_name, out string skill_name)
		{
			//牙回数を見て一撃代わりに生まれるモンスター
			foreach(FANG fang in playerClass.equippedFangs){
				// Fangs are tried in equipped order. Each PROTECT fang whose param is ALL rolls
				// its own pow, so several ALL fangs give several chances, and the first success
				// fills the names. A bursted fang uses BurstParam and BurstPow instead.
				if(fang != null && fang.fang != null && fang.fang.PSkill != null && fang.fang.PSkill.Type == "PROTECT"){
					string param = fang.fang.PSkill.Param;
					int pow = fang.fang.PSkill.Pow;
					if(fang.bursted){
						param = fang.fang.PSkill.BurstParam;
						pow = fang.fang.PSkill.BurstPow;
					}
					if(param == "ALL" && RogueDataManager.Random.Probability(pow) ){
						monster_name = fang.fang.Name;
						skill_name = fang.fang.PSkill.Name;
						return true;
					}
				}
			}
			// Out parameters are assigned on the failure path too, as empty strings.
			monster_name = string.Empty;
			skill_name = string.Empty;
			return false;
		}

		/// <summary>
		/// 牙を持っているなら牙の効果に該当するモンスター名が無いか調べて無効化判定を行います
		/// </summary>
		/// <returns>発動していたら牙を失う効果値、そうでなかったら負の値</returns>
		/// <param name="name">調べるモンスター名</param>
		public int FangProtectCheck(string name, bool checkAllFlag = true)
		{
			//複数フラグが立ってないといいのだが・・・
			int fangIndex = -1;
			// Each fang gets two chances in order, first its on_protect passive skills and then
			// its own PSkill. The first fang that fires ends the search, and 0 means nothing
			// fired.
			foreach(FANG fang in playerClass.equippedFangs){
				fangIndex++;

				{
					// A passive skill fires when OnEvent for this key gives a true token. It
					// invokes the fang and returns 1, never a count.
					List<SpecialFangPair> currentSpecialList = CollectPassiveSkills("on_protect", fangIndex);
					foreach (SpecialFangPair pair in currentSpecialList)
					{
						Special special = pair.Special;
						JToken activate = special.OnEvent(name);
						if(activate != null && (bool)activate){
							string monster_name = fang.fang.Name;
							string skill_name = fang.fang.PSkill.Name;
							soulInvoke(monster_name, skill_name);
							return 1;
						}
					}
				}

				// Type is matched by substring, so any type containing PROTECT or BIND qualifies.
				if(fang != null 
				   && fang.fang != null 
				   && fang.fang.PSkill != null 
				   && (fang.fang.PSkill.Type.Contains("PROTECT")
				       || fang.fang.PSkill.Type.Contains("BIND"))
				         ){
					string param = fang.fang.PSkill.Param;
					int pow = fang.fang.PSkill.Pow;
					if(fang.bursted){
						param = fang.fang.PSkill.BurstParam;
						pow = fang.fang.PSkill.BurstPow;
					}
					// For any type other than exactly PROTECT, param is a comma list of KEY:POW
					// entries, and the first entry containing name replaces param and pow.
					// Example: SLEEP:30,POISON:50 with name POISON gives param POISON and pow 50.
					// With no matching entry, the whole list and the base pow stay.
					if(fang.fang.PSkill.Type != "PROTECT"){
						var kvs = param.Split(',');
						for (var i = 0; i < kvs.Length; i++) {
							if(kvs[i].Contains(name)){
								var d = kvs[i].Split(':');
								if (d.Length == 2) {
									param = d[0].Trim();
									pow = int.Parse(d[1]);
									break;
								}
							}
						}
					}
					//牙A:TELEPORT+ACID:10の状態で酸を飲むと状態異常になってしまうので、強制処理
					if(param.Contains(name) && name == "BIND"){
						pow = 100;
					}
					// 確率計算
					if(RogueDataManager.Random.Probability(pow) ){
						string monster_name = fang.fang.Name;
						string skill_name = fang.fang.PSkill.Name;
						// ALL answers only the five listed names and only when checkAllFlag is
						// true. Otherwise a successful roll falls through to the next fang.
						if(param == "ALL"){
							if(checkAllFlag){
								//睡眠・混乱・毒・酸・弱体化に対してALLは反応する
								if(name == "SLEEP" || name == "CONFUSE" || name == "POISON" || name == "ACID" || name == "WEAKENDED" ){
									soulInvoke(monster_name, skill_name);
									return 1;
								}
							}
						}else if(param.Contains(name) 
						         || (name == "ACID" && param.Contains("ACID")) 
						         || (name == "WEAKENDED" && param.Contains("WEAKENDED"))){
							// Matching is by substring of param. When param still holds a colon,
							// as an exact PROTECT param like INVISIBLE:5 does, the number after it
							// is returned; otherwise the result is 1.
							soulInvoke(monster_name, skill_name);
							if (param.Contains(":")) {
								var d = param.Split(':');
								return int.Parse(d[1]);
							}
							return 1;
						}
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// 牙を持っているなら牙の効果に該当するモンスター名が無いか調べて無効化判定を行います
		/// </summary>
		/// <returns>発動していたら牙を失う効果値、そうでなかったら負の値</returns>
		/// <param name="name">調べるモンスター名</param>
		public int GetFangProtectBurstRefrect(string name){

			//複数フラグが立ってないといいのだが・・・
			foreach(FANG fang in playerClass.equippedFangs){
				// Only bursted fangs of type exactly PROTECT are tried, with BurstParam and
				// BurstPow. There is no ALL handling and no passive-skill step, but matching and
				// the colon count follow FangProtectCheck, and 0 is returned when none fires.
				if(fang != null 
				   && fang.fang != null 
				   && fang.fang.PSkill != null 
				   && fang.fang.PSkill.Type == "PROTECT"
				   && fang.bursted
				   ){
					string param = fang.fang.PSkill.BurstParam;
					int pow = fang.fang.PSkill.BurstPow;
					// 確率計算
					if(RogueDataManager.Random.Probability(pow) ){
						string monster_name = fang.fang.Name;
						string skill_name = fang.fang.PSkill.Name;
						if(param.Contains(name) 
						   || (name == "ACID" && param.Contains("ACID")) 
						   || (name == "WEAKENDED" && param.Contains("WEAKENDED"))){
							soulInvoke(monster_name, skill_name);
							if (param.Contains(":")) {
								var d = param.Split(':');
								return int.Parse(d[1]);
							}
							return 1;
						}
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// カウンター系牙の発動
		/// </summary>
		/// <returns>The fang counter.</returns>
		  /// <param name="target">攻撃対象キャラ</param>
		public bool CheckFangCounter(EnemyClass target)
		{
			// The old facing is kept so it can be restored when nothing fires.
			// isCounterSoulAttackFlag stays true for the whole check and is cleared at the end.
			DIRECTION dir = playerClass.direction;
			playerClass.direction = DirectionHelper.CalcHeadToward(playerClass.position, target.position);
			playerClass.isCounterSoulAttackFlag = true;
			bool executed = false;
			{
				// Passive on_counter skills run first. The fang loop below still runs when they
				// fire, so both can act in one call.
				executed = CollectInvokePskills("on_counter", -1, null, target);
			}
			int index = -1;
			foreach(FANG fang in playerClass.equippedFangs){
				// index is advanced before any check, so it always equals the fang's slot in
				// equippedFangs, which UseSkill receives.
				index++;
				if((fang != null 
					&& fang.fang != null 
					&& fang.fang.PSkill != null 
					&& fang.fang.PSkill.Type == "COUNTER"
					) || Configure.Get("debug.TestCounterSkillJson", null) != null
					){
					string param = fang.bursted ? fang.fang.PSkill.BurstParam : fang.fang.PSkill.Param;
					int pow = fang.bursted ? fang.fang.PSkill.BurstPow : fang.fang.PSkill.Pow;
					// A debug.TestCounterSkillJson setting replaces param with its value and pow
					// with 100 for every slot.
					if(Configure.Get("debug.TestCounterSkillJson", null) != null){
						param = Configure.Get("debug.TestCounterSkillJson", null);
						pow = 100;
					}
					// 確率計算

					if (!param.Trim().StartsWith("{"))
						continue;
						
					// Only a param starting with { is used as a skill; any other param is skipped.
					// Several counter fangs can fire in one call.
					if(RogueDataManager.Random.Probability(pow) ){
						playerClass.direction = DirectionHelper.CalcHeadToward(playerClass.position, target.position);
						string monster_name = fang.fang.Name;
						string skill_name = fang.fang.PSkill.Name;
						// The slash display is queued as a command step that returns 0f, ahead of
						// the fang invocation and the skill.
						RogueLib.COMMAND.Helper.Do(() =>
						{
							MonoSingleton<PlayerDispManager>.instance.SetSlash();
							return 0f;
						});
						soulInvoke(monster_name, skill_name);
						// 牙のスキル処理
						UseSkill(param, true, index);
						executed = true;
					}
				}
			}

			// 牙効果も発動せず移動方向を変更しなかった場合
			if (!executed) {
				playerClass.direction = dir;
			}

			playerClass.isCounterSoulAttackFlag = false;
			return executed;
		}

		/// <summary>
		/// 牙系の発動
		/// </summary>
		/// <returns>The fang counter.</returns>
		/// <param name="target">攻撃対象キャラ</param>
		/// <param name="protectType">発動条件</param>
		public bool CheckOnRevenge(CharacterData target, string protectType)
		{
			// A dead player never retaliates, and its facing is left alone.
			if (playerClass.IsDead) {
				return false;
			}
			DIRECTION dir = playerClass.direction;
			playerClass.direction = DirectionHelper.CalcHeadToward(playerClass.position, target.position);

			bool executed = false;
			EnemyClass enemy = target as EnemyClass;
			// Only skills whose scope param revenge_type array contains protectType are invoked.
			// enemy is null when target is not an EnemyClass.
			executed = CollectInvokePskills("on_revenge", -1, r => {
				foreach (JToken jType in r.Special.Scope.param["revenge_type"].ToJArray()) {
					if ((string)jType == protectType) {
						return true;
					}
				}
				return false;
			}, enemy);
			if (!executed) {
				playerClass.direction = dir;
			}
			return executed;
		}

		/// <summary>
		/// 指定されたアイテムが装備されているか
		/// </summary>
		/// <returns>装備しているバッグ位置+1, 装備してない => 0</returns>
		/// <param name="type">アイテム種類</param>
		public int getEquipmentItem(string type)
		{
			ExcelItems.Item item = null;
			
			// Slots with excelId 0 or a zero isEquipmentBit are skipped, and the first equipped
			// item whose type equals type wins. The slot is returned plus one so that 0 means
			// none: slot 3 gives 4.
			for(int i = 0; i < PLAYER.CONST.MAX_BAGSIZE; i++)
			{
				if(playerClass.bag[i].excelId != 0 && playerClass.bag[i].isEquipmentBit != 0)
				{
					item = ExcelDataManager.Instance.GetItemData(playerClass.bag[i].excelId);

					if(item.type == type)
					{
						return i + 1;
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// プレイヤーの腕力を返します。
		/// </summary>
		/// <returns>The strength.</returns>
		public int GetStrength(){
			int strength = playerClass.strength;
			// Clamped at 1, so a strength of 0 or -2 returns 1.
			if (strength < 1) {
				strength = 1;
			}
			return strength;
		}
	}
}
