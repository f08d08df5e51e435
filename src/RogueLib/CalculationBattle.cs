/*
 * Computes battle damage. Each entry point gathers attack and defense, draws a random factor, and
 * passes them to calcDamage's piecewise curve. It then applies critical, protect, buff and
 * config-rate multipliers and clamps the result to 1..9999 before packing a DamageInfo. Element
 * bonuses come from ELEMENT_AMPLIFIER, whose 0/1/2 cells index AmplifierRate. Outside the scene
 * named "03_Game", different config keys and formula variants are used. calcDamage stores its
 * inputs in the static last fields, which CalcDamage's optional debug log reads right afterwards.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Linq;

namespace RogueLib {
	/// <summary>
	/// ゲーム中の計算クラスです 
	/// 計算式等が書かれています
	/// </summary>
	public class CalculationBattle {

		/// <summary>
		/// デバック用
		/// </summary>
		public static float lastAttack, lastDefense, lastFunc, lastAdjRand;

		/// <summary>
		/// 属性補正テーブル
		/// </summary>
		public static int[,] ELEMENT_AMPLIFIER = new int[,] {
			// 無,　水,　草,　火,  光,  闇
			{  1,   1,   1,   1,   1,   1 },  // 無,
			{  1,   1,   0,   2,   1,   1 },  // 水,
			{  1,   2,   1,   0,   1,   1 },  // 草,
			{  1,   0,   2,   1,   1,   1 },  // 火,
			{  1,   1,   1,   1,   1,   2 },  // 光,
			{  1,   1,   1,   1,   2,   1 },  // 闇,
		};
		
		/// <summary>
		/// Parses the comma-separated config into weak, neutral and strong multipliers at indices
		/// 0, 1 and 2, which match the table cells. The default is 0.75, 1.0 and 1.5.
		/// </summary>
		private static float[]  AmplifierRate = Configure.Get("Game.AmplifierRate", "0.75,1.0,1.5").Split(',').Select(s => float.Parse(s)).ToArray();

		/// <summary>
		/// 属性補正計算
		/// </summary>
		/// <param name="from">攻撃者（from）の属性</param>
		/// <param name="to">被攻撃者（to）の属性</param>
		/// <returns>属性補正率</returns>
		public static float ElementAmplifier(ELEMENT.TYPE from, ELEMENT.TYPE to, bool toPlayer = false) {
			//属性補正
			if(Application.loadedLevelName != "03_Game") {
				// The cell value is an AmplifierRate index. For example, water (row 1) against
				// fire (column 3) gives 2, the strong case, which defaults to 1.5.
				int index = ELEMENT_AMPLIFIER[(int)from, (int)to];

				// 光と闇専用属性が付いていた場合
				if( (from == ELEMENT.TYPE.LIGHT && to == ELEMENT.TYPE.DARK)
				 || (from == ELEMENT.TYPE.DARK && to == ELEMENT.TYPE.LIGHT))
				{
					// Light against dark is checked before the cell value, so those pairs use this
					// key even though their cell is 2.
					return Configure.GetFloat("PVP.Correction.damage.lightDarknessAttribute", AmplifierRate[index]);

				} else if (index == 0) {
					// 不利補正がついていた場合
					return Configure.GetFloat("PVP.Correction.damage.weakAttribute", AmplifierRate[index]);
					
				} else if (index == 2) {
					// 有利補正がついていた場合
					return Configure.GetFloat("PVP.Correction.damage.strongAttribute", AmplifierRate[index]);
				}
				return Configure.GetFloat("PVP.Correction.damage.neutralAttribute", AmplifierRate[index]);
				
			} else {
				// Inside 03_Game, a light or dark target that is the player always gets a neutral
				// multiplier of 1, whatever the table says.
				if(toPlayer) {
					if (to == ELEMENT.TYPE.LIGHT || to == ELEMENT.TYPE.DARK){
						return 1;
				}
				}
				return AmplifierRate[ELEMENT_AMPLIFIER[(int)from, (int)to]];
			}
		}

		/// <summary>
		/// プレイヤーから敵へのダメージ計算
		/// </summary>
		/// <param name="enemyDefenseValue">敵のディフェンス値</param>
		/// <param name="enemyElementType">敵の属性値</param>
		/// <param name="isCritical">クリティカルフラグ</param>
		/// <param name="bursted">奥義が発動するかどうか</param>
		/// <returns>ダメージ情報</returns>
		public static DamageInfo CalcDamagePlayerToEnemy(int enemyDefenseValue, int enemyElementType, bool isCritical, bool bursted) {
			PlayerManager player = PlayerManager.Instance;
			// Integer division drops the remainder, e.g. attack 100 gives 33 before the adjustment
			// is added.
			int atkVal    = player.playerClass.attack / 3 + player.playerClass.adjust.attack;
			int defVal    = enemyDefenseValue;
			int adjRand   = RogueDataManager.Random.RangeInt(90, 111);
			// A zero defense becomes 1 so that calcDamage's attack/defense ratio never divides by
			// zero.
			if (defVal==0) defVal = 1;
				
			float damage = calcDamage(atkVal, defVal, adjRand);

			// クリティカルの場合は 2倍
			if (isCritical == true) { damage *= 2; }

			// ◆属性補正値を掛けて最終ダメージ確定
			damage = damage * player.playerClass.elementAttack[enemyElementType] / 100;
			if (player.playerClass.IsPowerUp)
				damage *= 1.5f;
			if (player.playerClass.IsWeakened)
				damage /= 2;

			// The config rate, 0.5 by default, applies after the buffs and before the 1..9999
			// clamp.
			damage *= Configure.GetFloat("Game.AttackRate", 0.5f);
			if (damage > 9999f)      { damage = 9999f; }
			else if (damage < 1f) { damage = 1f; }
			
			return new DamageInfo((float)damage);
		}
		
		/// <summary>
		/// Uses the fang's own attack value. The element multiplier is not folded into BaseNum; it
		/// travels in DamageInfo.Amplifier, so Num applies it after the clamp.
		/// </summary>
		public static DamageInfo CalcDamagePlayerToEnemyByBurstFang(int enemyDefenseValue, int enemyElementType, bool isCritical, PLAYER.FANG fang) {
			PlayerManager player = PlayerManager.Instance;
			int atkVal  = fang.fang.Attack;
			int defVal  = enemyDefenseValue;
			int adjRand = RogueDataManager.Random.RangeInt(90, 111);
			if (defVal == 0) {
				defVal = 1;
			}
			
			float damage = calcDamage(atkVal, defVal, adjRand);

			// クリティカルの場合は 2倍
			if (isCritical) {
				damage *= 2;
			}
			// The critical-adjusted damage is cut to a third and floored at 1 before chain and
			// buff multipliers.
			damage /= 3;
			if (damage < 1f){ damage = 1f; }

			// ◆刀の属性と敵の属性による属性補正
			int fangAmplifier = (int)(ElementAmplifier(ELEMENT.Element.GetType(fang.fang.Property), (ELEMENT.TYPE)enemyElementType) * 100); 

			if (player.playerClass.braveChainCount > 0) {
				// The chain bonus is added to 1, so a bonus of 0.2 multiplies by 1.2.
				damage *= 1 + player.playerClass.braveChainBonus();
			}
			if (player.playerClass.IsPowerUp)
				damage *= 1.5f;
			if (player.playerClass.IsWeakened)
				damage /= 2;

			damage *= Configure.GetFloat("Game.AttackRate", 0.5f);
			if (damage > 9999f)      { damage = 9999f; }
			else if (damage < 1f) { damage = 1f; }
			
			// True only when the element multiplier is above 1.
			bool isAmplifiedByAttribute = fangAmplifier > 100;
			// Passed in fifth position, this flag fills IsAmplifiedByElement, and
			// IsAmplifiedByAttribute keeps its false default.
			return new DamageInfo((float)damage, fangAmplifier / 100.0f, ELEMENT.Element.GetType(fang.fang.Property), true, isAmplifiedByAttribute);
		}

		public static int CalcTotalDamageToEnemy(EnemyClass enemyObject, bool critical = false) {
			
			// Sums Num over the whole array. Unfilled slots are default structs whose Amplifier is
			// 0, so they add 0.
			DamageInfo[] Damages = CalcDamagesToEnemy(enemyObject, critical);

			int ret = 0;
			foreach (DamageInfo damage in Damages) {
				ret += damage.Num;
			}
			return ret;
		}

		public static DamageInfo[] CalcDamagesToEnemy(EnemyClass enemyObject, bool critical = false) {
			PlayerManager player = PlayerManager.Instance;

			// Slot 0 collects the total, and a bursted fang is stored at 1 plus its position among
			// the non-null fangs processed.
			DamageInfo[] ret = new DamageInfo[4];
			// Slot 0 starts with Amplifier 1, so its Num is the rounded sum of the fangs' Num
			// values.
			ret [0] = new DamageInfo (0);

			int bursting_count = 0;
			foreach (PLAYER.FANG fang in player.playerClass.equippedFangs) {
				if (fang == null || fang.fang == null)
					continue;
				DamageInfo current = CalcDamagePlayerToEnemyByBurstFang (
					enemyObject.defense, enemyObject.elementType, critical, fang);
	
				// Protect halves only BaseNum; the fang's element multiplier stays on the entry.
				if (enemyObject.IsProtect) 
					current.BaseNum /= 2;
				if (fang.bursted)
					ret [1 + bursting_count] = current;

				// Adds each fang's Num, which is already rounded and multiplied, to the total.
				ret [0].BaseNum += current.Num;
				bursting_count++;
			}
			return ret;
		}

		/// <summary>
		/// 敵からプレイヤーへのダメージ計算
		/// </summary>
		/// <param name="enemy">敵のスリプラ</param>
		/// <param name="isCritical">クリティカルフラグ</param>
		/// <returns>ダメージ</returns>
		public static DamageInfo CalcDamageEnemyToPlayer(EnemyClass enemy, bool isCritical) {
			PlayerClass player = PlayerManager.Instance.playerClass;
			int atkVal      = enemy.attack;
			// The player's defense is divided by three with integer division, then the adjustment
			// is added.
			int defVal      = player.defense / 3 + player.adjust.defense;
			int adjRand     = RogueDataManager.Random.RangeInt(90, 111);
			if (defVal==0) defVal = 1;

			float damage = calcDamage(atkVal, defVal, adjRand); 

			// クリティカルの場合は補正率を掛ける
			if (isCritical == true) {
				// A percentage, e.g. 150 makes the damage 1.5 times larger.
				int Critical = enemy.ExcelData.GetCriticalDamageRate();
				damage = (damage * Critical) / 100;
			}

			if (player.IsProtect) 
				damage /= 2;
			damage *= Configure.GetFloat("Game.DefenseRate", 0.5f);
			if (damage > 9999f)      { damage = 9999f; }
			else if (damage < 1f) { damage = 1f; }

			ELEMENT.TYPE elementType = enemy.GetElement();
			// Passing true applies the neutral rule for a light or dark player inside 03_Game.
			float amplifier = ElementAmplifier(elementType, player.GetElement(), true);
			bool isAmplifiedByAttribute = amplifier > 1.0f;

			// As in the fang path, the fifth argument fills IsAmplifiedByElement.
			return new DamageInfo((float)damage, amplifier, elementType, true, isAmplifiedByAttribute);
		}

		/// <summary>
		/// Inside 03_Game the curve uses the attacker's attack alone. Elsewhere it averages the
		/// attacker's attack and defense, and the element multiplier goes into Amplifier instead of
		/// BaseNum.
		/// </summary>
		public static DamageInfo CalcDamage(CharacterData from, CharacterData to, bool isCritical) {
			int adjRand = RogueDataManager.Random.RangeInt(90, 111);

			int atkVal = from.attack;
			int defVal = to.defense;
			if (defVal == 0) {
				defVal = 1;
			}
			float damage;
			if(Application.loadedLevelName == "03_Game") {
				damage = calcDamage(atkVal, defVal, adjRand);
			}else {
				damage = calcDamage(atkVal, defVal, adjRand,from.defense);
			}
			float criticalDamage = 100;

			if (isCritical) {
				// クリティカルの場合は補正率を掛ける
				EnemyClass enemy = from as EnemyClass;
				criticalDamage = enemy.ExcelData.GetCriticalDamageRate();
				// The driver value adds percentage points, e.g. a 150 rate plus 20 gives 1.7 times
				// the damage.
				int driverCriticalDamage = enemy.GetDriverParamValue<int> ( "CRITICAL_DAMAGE", 0);
				criticalDamage += driverCriticalDamage;
				damage = (damage * criticalDamage) / 100;
			}

			if (to.IsProtect) 
				damage /= 2;

			// (攻撃力−防御力)/2を削減した為
			damage /= 2;

			if (damage > 9999f)      { damage = 9999f; }
			else if (damage < 1f) { damage = 1f; }

			/// PVP専用
			float amplifier = 1.0f;
			// These stay neutral in 03_Game. Elsewhere the element multiplier is scaled by
			// PVP.Correction.calcHitPoint and kept outside BaseNum, so the 1..9999 clamp above
			// does not limit it.
			float attributeAmplifier = 1.0f;
			bool isAmplifiedByAttribute = false;
			ELEMENT.TYPE elementType = ELEMENT.TYPE.NONE;
			if(Application.loadedLevelName != "03_Game") {
				elementType = from.GetElement();
				attributeAmplifier = ElementAmplifier(from.GetElement(), to.GetElement(), false);
				isAmplifiedByAttribute = attributeAmplifier > 1.0f;
				attributeAmplifier *= Configure.GetFloat("PVP.Correction.calcHitPoint", 1.0f); 
				amplifier *= attributeAmplifier;
			}

			// デバック
			if(Configure.GetBool("Game.System.CalcFormula", false) && (Application.loadedLevelName != "03_Game")) {
				float rate = Configure.GetFloat("PVP.Correction.calcHitPoint", 1.0f);
				UnityEngine.Debug.Log(string.Format ("ダメージ計算 防御力({0}), 攻撃力({1}) x 攻/防補正({2:0.00}) x 属性補正({3:0.0}) x 0.5 x PvP補正({4:0.0}) クリティカル補正({5:0.0}) x ランダム補正({6:0.00}) = ダメージ({7:0.0})",
				                                    lastDefense, lastAttack, lastFunc, attributeAmplifier, rate, (int)(criticalDamage/100), lastAdjRand, damage * amplifier));
			}

			return new DamageInfo(damage, amplifier, elementType, true, isAmplifiedByAttribute);
		}

		/// <summary>
		/// ダメージ計算を行います
		/// </summary>
		/// <param name="atk">攻撃力</param>
		/// <param name="def">防御力</param>
		/// <param name="adj_rand">計算用乱数 90 ～ 110</param>
		/// <param name="from_def">攻撃者の防御力（負の場合は使用しない）</param>
		/// <returns>計算結果のダメージ</returns>
		private static float calcDamage(int atk, int def, int adj_rand, int from_def = -1) {
			// Takes the ratio x of attack to defense and maps it through three linear segments
			// split at CONST thresholds. The first and last segments both pass through the point
			// where func equals x at their threshold, and the middle one is x scaled by the second
			// gradient.
			float damage = 0;

			float x = (float)atk/(float)def;
			float func;

			if(x <= CONST.DAMAGE_TH_1_2)
				func = CONST.DAMAGE_GRADIENT_1 * x + CONST.DAMAGE_TH_1_2 * (1 - CONST.DAMAGE_GRADIENT_1);
			else if(x <= CONST.DAMAGE_TH_2_3)
				func = CONST.DAMAGE_GRADIENT_2 *x;
			else
				func = CONST.DAMAGE_GRADIENT_3 * x + CONST.DAMAGE_TH_2_3 * (1 - CONST.DAMAGE_GRADIENT_3);

			// A negative from_def means attack alone drives the damage. Otherwise attack and
			// from_def are averaged, e.g. 100 and 60 give 80 times func.
			if (from_def < 0) {
				damage = atk * func; 
			} else {
				damage = (atk + from_def) / 2f * func;
			}

			// ダメージにランダム補正をかけられるようにした
			damage = damage * adj_rand / 100;

			// デバック用計算式の計算チェック
			lastAttack   = atk;
			// These static fields are overwritten on every call and only feed the debug log in
			// CalcDamage.
			lastDefense  = def;
			lastFunc     = func;
			lastAdjRand  = adj_rand / 100.0f;
						
			return damage;
		}
	}
}
