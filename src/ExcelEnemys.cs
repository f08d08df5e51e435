/*
 * Loads enemy records from the "Enemys" array of a JSON object into a list of Enemy objects, and
 * builds scaled copies of those enemies on request. BindAsync sets the data file name, starts the
 * inherited BindAsyncStart coroutine and waits until IsEndBind becomes true. BindDataMain clears
 * the list and converts each record field by field. Where FangTemplate.Dict has an entry with the
 * same id, that entry's prefab id and property replace the record's values. Enemy keeps every
 * value in an obscured backing field, reached through a property and a matching Get method.
 * UpdateMagnification returns a clone with hit points, adjusts, experience and gold drop
 * multiplied by a parsed rate, so the loaded entry stays as it was.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Collections.Generic;


/// <summary>
/// ExcelData/Element_Enemys
/// 敵キャラクターの情報の設定シートです。
/// </summary>
public class ExcelEnemys : ExcelDataBinder {

        /// <summary>
        /// 敵情報データクラスリスト
        /// </summary>
        public List<Enemy> list = new List<Enemy>();

		/// <summary>
		/// Coroutine that sets fileName to "Enemys.bdat" and then starts the inherited
		/// BindAsyncStart coroutine. It finishes only once IsEndBind is true, so a caller that
		/// yields on it resumes after binding has ended rather than as soon as loading begins.
		/// </summary>
		public  IEnumerator BindAsync(){

		fileName = "Enemys.bdat";

		StartCoroutine(BindAsyncStart());

		// yield return 0 gives up control for one frame between checks. The loop keeps polling for
		// as long as IsEndBind stays false.
		while( !IsEndBind ){

			yield return 0;
		}

		yield break;
	}

		/// <summary>
		/// Rebuilds list from objectData["Enemys"]. Clearing first means a second bind replaces the
		/// earlier entries instead of appending duplicates. Entries keep the order of the JSON
		/// array, minus any record that fails to convert. An empty array leaves the list empty.
		/// </summary>
		public override void BindDataMain (JObject objectData) 
	{
		#region 全データを取り出します
		
                        //初期化
                        list.Clear();

                        //	全てのレコードを順番に取得
                        JArray records = (JArray)objectData["Enemys"];
                        // Each record gets its own try block, so one bad record is skipped and the
                        // records after it still load. The list can then hold fewer entries than
                        // the array, and nothing here checks for repeated ids.
                        foreach( JToken rec in records.ToArray()){
                                JObject record = (JObject)rec;
                                try
                                {

                                        // A new Enemy is filled and only added at the end of the
                                        // block. A record that throws partway through therefore
                                        // never leaves a half-filled entry in the list.
                                        Enemy enemyData = new Enemy();
                                        
                        // An (int) cast on a JToken throws when the key is missing or its value
                        // cannot become an integer, which sends the record to the catch block. A
                        // (string) cast on a missing key yields null instead of throwing. The JSON
                        // keys card_id and prefab_id use underscores, unlike the property names
                        // they fill.
                        enemyData.id = (int)record["id"];
                        enemyData.name = (string)record["name"];
                        enemyData.cardId = (int)record["card_id"];
                        enemyData.raceType = (string)record["raceType"];
                        enemyData.attribute = (string)record["attribute"];
                        enemyData.driverParam = (string)record["driverParam"];
                        enemyData.hitPoint = (int)record["hitPoint"];
                        enemyData.agility = (int)record["agility"];
                        enemyData.attackRate = (int)record["attackRate"];
                        enemyData.attackDice = (int)record["attackDice"];
                        enemyData.attackCount = (int)record["attackCount"];
                        enemyData.attackAdjust = (int)record["attackAdjust"];
                        enemyData.attackSoundName = (string)record["attackSoundName"];
                        enemyData.criticalDamageRate = (int)record["criticalDamageRate"];
                        enemyData.enchantAttackName = (string)record["enchantAttackName"];
                        enemyData.enchantAttackStatusRate = (int)record["enchantAttackStatusRate"];
                        enemyData.enchantAttackCommand = (string)record["enchantAttackCommand"];
                        enemyData.enchantAttackSoundName = (string)record["enchantAttackSoundName"];
                        enemyData.skillAttackName = (string)record["skillAttackName"];
                        enemyData.skillAttackRate = (int)record["skillAttackRate"];
                        enemyData.skillAttackCommand = (string)record["skillAttackCommand"];
                        enemyData.skillAttackSoundName = (string)record["skillAttackSoundName"];
                        enemyData.defenseDice = (int)record["defenseDice"];
                        enemyData.defenseCount = (int)record["defenseCount"];
                        enemyData.defenseAdjust = (int)record["defenseAdjust"];
                        enemyData.defenseSoundName = (string)record["defenseSoundName"];
                        enemyData.enchantDefenseName = (string)record["enchantDefenseName"];
                        enemyData.enchantDefenseStatusRate = (int)record["enchantDefenseStatusRate"];
                        enemyData.enchantDefenseCommand = (string)record["enchantDefenseCommand"];
                        enemyData.enchantDefenseSondName = (string)record["enchantDefenseSondName"];
                        enemyData.criticalLotsCount = (int)record["criticalLotsCount"];
                        enemyData.criticalHitRate = (int)record["criticalHitRate"];
                        enemyData.experience = (int)record["experience"];
                        enemyData.deadSoundName = (string)record["deadSoundName"];
                        // dropItem255, dropFang255 and dropGold are kept as raw strings here.
                        // dropGold is later read by UpdateMagnification as either one number or
                        // two numbers joined by "-".
                        enemyData.dropItem255 = (string)record["dropItem255"];
                        enemyData.dropFang255 = (string)record["dropFang255"];
                        enemyData.dropGold = (string)record["dropGold"];
                        enemyData.sleepRate = (int)record["sleepRate"];
                        enemyData.deepsleepRate = (int)record["deepsleepRate"];
                        enemyData.moveWaitCounter = (int)record["moveWaitCounter"];
                        enemyData.moveAdditionalTacticalPoint = (int)record["moveAdditionalTacticalPoint"];
                        enemyData.attackAdditionalTacticalPoint = (int)record["attackAdditionalTacticalPoint"];
                        // prefabId and property are read from the record first and may be
                        // overwritten just below, so the JSON values only survive for ids that
                        // FangTemplate.Dict does not contain.
                        enemyData.prefabId = (int)record["prefab_id"];
                        enemyData.property = (string)record["property"];
                        // Every loaded enemy starts with an empty extraData. Only
                        // UpdateMagnification puts a letter into it, and only on the copy it
                        // returns.
                        enemyData.extraData = string.Empty;

                                        // For an id found in FangTemplate.Dict, EnemyNo becomes
                                        // prefabId and Property becomes property. Example: a
                                        // record with id 12 and prefab_id 3 ends up with that
                                        // entry's EnemyNo instead of 3. All other fields keep the
                                        // record's values.
                                        if( FangTemplate.Dict.ContainsKey(enemyData.id ))
                                        {
                                                enemyData.prefabId = FangTemplate.Dict[enemyData.id].EnemyNo;
                                                enemyData.property = FangTemplate.Dict[enemyData.id].Property;
                                        }

                    list.Add(enemyData);
                }
                catch (System.Exception ex)
                {
                        // On a failed record, a red message is passed to Configure.Condition under
                        // the key "Dev", and the exception itself is then logged through
                        // Debug.LogException.
                        Configure.Condition("Dev",()=>{ Debug.Log("<color=red><b>Enemysが間違ってます</b></color>");});
                    Debug.LogException(ex);
                    // continue moves on to the next record. The failed record is simply left out
                    // of list, and no error is raised to the caller.
                    continue;
				}
            }
   		#endregion
	}

        /// <summary>
        /// 敵情報データクラス
        /// </summary>
        public class Enemy:System.ICloneable{
		// 暗号化かつタンパー機能付きデータ作成
		
		
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _id;
				/// <summary>
		/// id
		/// </summary>
			public int id{
				// The explicit cast turns the stored ObscuredInt back into a plain int on every
				// read. The setter relies on the implicit conversion from int, so callers only
				// ever handle ordinary values. Every int property below follows this same pattern.
				get{ return (int)_id;}
				set {_id = value;}
			}
			/// <summary>
			/// String values are held as ObscuredString and read back through ToString. Every
			/// string property below follows this pattern, including extraData.
			/// </summary>
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _name;
				/// <summary>
		/// name
		/// </summary>
			public string name{
				get{ return _name.ToString();}
				set {_name = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _cardId;
				/// <summary>
		/// card_id
		/// </summary>
			public int cardId{
				get{ return (int)_cardId;}
				set {_cardId = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _raceType;
				/// <summary>
		/// raceType
		/// </summary>
			public string raceType{
				get{ return _raceType.ToString();}
				set {_raceType = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _attribute;
				/// <summary>
		/// attribute
		/// </summary>
			public string attribute{
				get{ return _attribute.ToString();}
				set {_attribute = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _driverParam;
				/// <summary>
		/// driverParam
		/// </summary>
			public string driverParam{
				get{ return _driverParam.ToString();}
				set {_driverParam = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _hitPoint;
				/// <summary>
		/// hitPoint
		/// </summary>
			public int hitPoint{
				get{ return (int)_hitPoint;}
				set {_hitPoint = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _agility;
				/// <summary>
		/// agility
		/// </summary>
			public int agility{
				get{ return (int)_agility;}
				set {_agility = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _attackRate;
				/// <summary>
		/// attackRate
		/// </summary>
			public int attackRate{
				get{ return (int)_attackRate;}
				set {_attackRate = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _attackDice;
				/// <summary>
		/// attackDice
		/// </summary>
			public int attackDice{
				get{ return (int)_attackDice;}
				set {_attackDice = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _attackCount;
				/// <summary>
		/// attackCount
		/// </summary>
			public int attackCount{
				get{ return (int)_attackCount;}
				set {_attackCount = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _attackAdjust;
				/// <summary>
		/// attackAdjust
		/// </summary>
			public int attackAdjust{
				get{ return (int)_attackAdjust;}
				set {_attackAdjust = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _attackSoundName;
				/// <summary>
		/// attackSoundName
		/// </summary>
			public string attackSoundName{
				get{ return _attackSoundName.ToString();}
				set {_attackSoundName = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _criticalDamageRate;
				/// <summary>
		/// criticalDamageRate
		/// </summary>
			public int criticalDamageRate{
				get{ return (int)_criticalDamageRate;}
				set {_criticalDamageRate = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _enchantAttackName;
				/// <summary>
		/// enchantAttackName
		/// </summary>
			public string enchantAttackName{
				get{ return _enchantAttackName.ToString();}
				set {_enchantAttackName = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _enchantAttackStatusRate;
				/// <summary>
		/// enchantAttackStatusRate
		/// </summary>
			public int enchantAttackStatusRate{
				get{ return (int)_enchantAttackStatusRate;}
				set {_enchantAttackStatusRate = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _enchantAttackCommand;
				/// <summary>
		/// enchantAttackCommand
		/// </summary>
			public string enchantAttackCommand{
				get{ return _enchantAttackCommand.ToString();}
				set {_enchantAttackCommand = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _enchantAttackSoundName;
				/// <summary>
		/// enchantAttackSoundName
		/// </summary>
			public string enchantAttackSoundName{
				get{ return _enchantAttackSoundName.ToString();}
				set {_enchantAttackSoundName = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _skillAttackName;
				/// <summary>
		/// skillAttackName
		/// </summary>
			public string skillAttackName{
				get{ return _skillAttackName.ToString();}
				set {_skillAttackName = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _skillAttackRate;
				/// <summary>
		/// skillAttackRate
		/// </summary>
			public int skillAttackRate{
				get{ return (int)_skillAttackRate;}
				set {_skillAttackRate = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _skillAttackCommand;
				/// <summary>
		/// skillAttackCommand
		/// </summary>
			public string skillAttackCommand{
				get{ return _skillAttackCommand.ToString();}
				set {_skillAttackCommand = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _skillAttackSoundName;
				/// <summary>
		/// skillAttackSoundName
		/// </summary>
			public string skillAttackSoundName{
				get{ return _skillAttackSoundName.ToString();}
				set {_skillAttackSoundName = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _defenseDice;
				/// <summary>
		/// defenseDice
		/// </summary>
			public int defenseDice{
				get{ return (int)_defenseDice;}
				set {_defenseDice = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _defenseCount;
				/// <summary>
		/// defenseCount
		/// </summary>
			public int defenseCount{
				get{ return (int)_defenseCount;}
				set {_defenseCount = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _defenseAdjust;
				/// <summary>
		/// defenseAdjust
		/// </summary>
			public int defenseAdjust{
				get{ return (int)_defenseAdjust;}
				set {_defenseAdjust = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _defenseSoundName;
				/// <summary>
		/// defenseSoundName
		/// </summary>
			public string defenseSoundName{
				get{ return _defenseSoundName.ToString();}
				set {_defenseSoundName = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _enchantDefenseName;
				/// <summary>
		/// enchantDefenseName
		/// </summary>
			public string enchantDefenseName{
				get{ return _enchantDefenseName.ToString();}
				set {_enchantDefenseName = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _enchantDefenseStatusRate;
				/// <summary>
		/// enchantDefenseStatusRate
		/// </summary>
			public int enchantDefenseStatusRate{
				get{ return (int)_enchantDefenseStatusRate;}
				set {_enchantDefenseStatusRate = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _enchantDefenseCommand;
				/// <summary>
		/// enchantDefenseCommand
		/// </summary>
			public string enchantDefenseCommand{
				get{ return _enchantDefenseCommand.ToString();}
				set {_enchantDefenseCommand = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _enchantDefenseSondName;
				/// <summary>
		/// enchantDefenseSondName
		/// </summary>
			public string enchantDefenseSondName{
				get{ return _enchantDefenseSondName.ToString();}
				set {_enchantDefenseSondName = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _criticalLotsCount;
				/// <summary>
		/// criticalLotsCount
		/// </summary>
			public int criticalLotsCount{
				get{ return (int)_criticalLotsCount;}
				set {_criticalLotsCount = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _criticalHitRate;
				/// <summary>
		/// criticalHitRate
		/// </summary>
			public int criticalHitRate{
				get{ return (int)_criticalHitRate;}
				set {_criticalHitRate = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _experience;
				/// <summary>
		/// experience
		/// </summary>
			public int experience{
				get{ return (int)_experience;}
				set {_experience = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _deadSoundName;
				/// <summary>
		/// deadSoundName
		/// </summary>
			public string deadSoundName{
				get{ return _deadSoundName.ToString();}
				set {_deadSoundName = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _dropItem255;
				/// <summary>
		/// dropItem255
		/// </summary>
			public string dropItem255{
				get{ return _dropItem255.ToString();}
				set {_dropItem255 = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _dropFang255;
				/// <summary>
		/// dropFang255
		/// </summary>
			public string dropFang255{
				get{ return _dropFang255.ToString();}
				set {_dropFang255 = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _dropGold;
				/// <summary>
		/// dropGold
		/// </summary>
			public string dropGold{
				get{ return _dropGold.ToString();}
				set {_dropGold = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _sleepRate;
				/// <summary>
		/// sleepRate
		/// </summary>
			public int sleepRate{
				get{ return (int)_sleepRate;}
				set {_sleepRate = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _deepsleepRate;
				/// <summary>
		/// deepsleepRate
		/// </summary>
			public int deepsleepRate{
				get{ return (int)_deepsleepRate;}
				set {_deepsleepRate = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _moveWaitCounter;
				/// <summary>
		/// moveWaitCounter
		/// </summary>
			public int moveWaitCounter{
				get{ return (int)_moveWaitCounter;}
				set {_moveWaitCounter = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _moveAdditionalTacticalPoint;
				/// <summary>
		/// moveAdditionalTacticalPoint
		/// </summary>
			public int moveAdditionalTacticalPoint{
				get{ return (int)_moveAdditionalTacticalPoint;}
				set {_moveAdditionalTacticalPoint = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _attackAdditionalTacticalPoint;
				/// <summary>
		/// attackAdditionalTacticalPoint
		/// </summary>
			public int attackAdditionalTacticalPoint{
				get{ return (int)_attackAdditionalTacticalPoint;}
				set {_attackAdditionalTacticalPoint = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _prefabId;
				/// <summary>
		/// prefab_id
		/// </summary>
			public int prefabId{
				get{ return (int)_prefabId;}
				set {_prefabId = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _property;
				/// <summary>
		/// property
		/// </summary>
			public string property{
				get{ return _property.ToString();}
				set {_property = value;}
			}
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _extraData;
				/// <summary>
		/// extraData
		/// </summary>
			public string extraData{
				get{ return _extraData.ToString();}
				set {_extraData = value;}
			}

			/// <summary>
			/// MemberwiseClone copies every backing field of this object into a new Enemy.
			/// Assigning a property on the copy replaces only the copy's field, which is why
			/// UpdateMagnification can change its clone without touching the entry in the loaded
			/// list.
			/// </summary>
			public object Clone (){
				return 	this.MemberwiseClone ();
			}


			/// <summary>
			/// Returns a clone of this enemy scaled by the number found in rateString. Any of the
			/// letters "s", "d" and "a" in the string are stripped out before parsing, and the last
			/// of them found, in that order, is recorded in the clone's extraData. The original
			/// enemy is never modified.
			/// </summary>
			public Enemy UpdateMagnification(string rateString){

				Enemy enemyData = this.Clone () as Enemy; 

				// An empty rateString returns a plain clone, with extraData left as it was on this
				// enemy. A null rateString is not equal to string.Empty, so it falls through and
				// Contains throws on it.
				if( rateString == string.Empty){

					return enemyData;
				}

                                // Each check removes every occurrence of its letter, not just the
                                // first. Because the checks run s, d, a in order, "sa2" ends with
                                // extraData "a" and rateString "2". A letter still ends up in
                                // extraData even when the rest of the string fails to parse.
                                if (rateString.Contains ("s")) {
                                        enemyData.extraData = "s";
                                        rateString = rateString.Replace ("s", string.Empty);
                                }
                                if (rateString.Contains ("d")) {
                                        enemyData.extraData = "d";
                                        rateString = rateString.Replace ("d", string.Empty);
                                }
                                if (rateString.Contains ("a")) {
                                        enemyData.extraData = "a";
                                        rateString = rateString.Replace ("a", string.Empty);
                                }

				float rate;

				// This parses with the invariant culture. A string that is not a number after the
				// letters are removed, such as "s" alone or "x2", returns the copy unscaled, but
				// any letter already stripped has still set extraData.
				bool isParse =	float.TryParse( rateString , System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out rate);

				if( isParse == false ){

					return enemyData;
				}

				// Rates of 1 and 0 both return the clone unscaled, so a rate of 0 never zeroes an
				// enemy's stats. Negative rates do get past this check and scale every value
				// below.
				if( rate == 1f|| rate == 0f){

					return enemyData;
				}

				// driverParam is split on commas and each piece is compared exactly. Example:
				// "fly,notMagnificationHP" matches, but " notMagnificationHP" with a leading space
				// does not, and in that case hit points are scaled.
				bool isNotMagnificationHP = false;
				foreach( string param in this.driverParam.Split(',') ){

					if( param == "notMagnificationHP"){

						isNotMagnificationHP = true;
						break;
					}
				}

				if( isNotMagnificationHP == false){

					// Example: hitPoint 100 with rate 1.5 gives 150. The product is computed as a
					// float and the cast to int truncates toward zero, so 99 × 1.5 = 148.5 becomes
					// 148.
					enemyData.hitPoint = (int)(this.hitPoint * rate);
				}

				// The same truncation applies to each of these three values. attackAdjust 3 at
				// rate 1.5 gives 4.5, which becomes 4, and experience 7 at rate 0.5 gives 3.5,
				// which becomes 3. A zero value stays zero at any rate.
				enemyData.attackAdjust = (int)(this.attackAdjust * rate);
				enemyData.defenseAdjust = (int)(this.defenseAdjust * rate);
				enemyData.experience = (int)(this.experience * rate);
					

				// A dropGold that contains "-" is treated as a range. Example: "10-20" at rate 1.5
				// becomes "15-30". Only the first two pieces of the split are used. If a piece is
				// empty or not a number, float.Parse throws.
				if( this.dropGold.Contains("-")){

					string[] dropGolds = this.dropGold.Split('-');
					// No culture is passed to float.Parse, so the drop values are read in the
					// current culture's number format, unlike the invariant-culture TryParse used
					// on rateString above.
					int dropGold01 = (int)(float.Parse(dropGolds[0]) * rate);
					int dropGold02 = (int)(float.Parse(dropGolds[1]) * rate);

					enemyData.dropGold = dropGold01.ToString() + "-" + dropGold02.ToString();

				}
				else{

					// A single gold value is scaled and truncated the same way: "7" at rate 1.5
					// gives 10.5, which becomes "10". An empty dropGold makes float.Parse throw
					// here.
					int dropGold = (int)(float.Parse(this.dropGold) * rate);

					enemyData.dropGold = dropGold.ToString();
				}

				return enemyData;
			}

			


		/// <summary>
		/// These Get methods return the same values as the matching properties, read straight from
		/// the backing fields with the same cast or ToString. They take no arguments and change
		/// nothing.
		/// </summary>
		public int GetId (){
			return (int)_id;
		}
		public string GetName (){
			return _name.ToString();
		}
		public int GetCardId (){
			return (int)_cardId;
		}
		public string GetRaceType (){
			return _raceType.ToString();
		}
		public string GetAttribute (){
			return _attribute.ToString();
		}
		public string GetDriverParam (){
			return _driverParam.ToString();
		}
		public int GetHitPoint (){
			return (int)_hitPoint;
		}
		public int GetAgility (){
			return (int)_agility;
		}
		public int GetAttackRate (){
			return (int)_attackRate;
		}
		public int GetAttackDice (){
			return (int)_attackDice;
		}
		public int GetAttackCount (){
			return (int)_attackCount;
		}
		public int GetAttackAdjust (){
			return (int)_attackAdjust;
		}
		public string GetAttackSoundName (){
			return _attackSoundName.ToString();
		}
		public int GetCriticalDamageRate (){
			return (int)_criticalDamageRate;
		}
		public string GetEnchantAttackName (){
			return _enchantAttackName.ToString();
		}
		public int GetEnchantAttackStatusRate (){
			return (int)_enchantAttackStatusRate;
		}
		public string GetEnchantAttackCommand (){
			return _enchantAttackCommand.ToString();
		}
		public string GetEnchantAttackSoundName (){
			return _enchantAttackSoundName.ToString();
		}
		public string GetSkillAttackName (){
			return _skillAttackName.ToString();
		}
		public int GetSkillAttackRate (){
			return (int)_skillAttackRate;
		}
		public string GetSkillAttackCommand (){
			return _skillAttackCommand.ToString();
		}
		public string GetSkillAttackSoundName (){
			return _skillAttackSoundName.ToString();
		}
		public int GetDefenseDice (){
			return (int)_defenseDice;
		}
		public int GetDefenseCount (){
			return (int)_defenseCount;
		}
		public int GetDefenseAdjust (){
			return (int)_defenseAdjust;
		}
		public string GetDefenseSoundName (){
			return _defenseSoundName.ToString();
		}
		public string GetEnchantDefenseName (){
			return _enchantDefenseName.ToString();
		}
		public int GetEnchantDefenseStatusRate (){
			return (int)_enchantDefenseStatusRate;
		}
		public string GetEnchantDefenseCommand (){
			return _enchantDefenseCommand.ToString();
		}
		public string GetEnchantDefenseSondName (){
			return _enchantDefenseSondName.ToString();
		}
		public int GetCriticalLotsCount (){
			return (int)_criticalLotsCount;
		}
		public int GetCriticalHitRate (){
			return (int)_criticalHitRate;
		}
		public int GetExperience (){
			return (int)_experience;
		}
		public string GetDeadSoundName (){
			return _deadSoundName.ToString();
		}
		public string GetDropItem255 (){
			return _dropItem255.ToString();
		}
		public string GetDropFang255 (){
			return _dropFang255.ToString();
		}
		/// <summary>
		/// Returns dropGold as stored: either a single number or a "low-high" pair. On a clone made
		/// by UpdateMagnification, this is the scaled and truncated form.
		/// </summary>
		public string GetDropGold (){
			return _dropGold.ToString();
		}
		public int GetSleepRate (){
			return (int)_sleepRate;
		}
		public int GetDeepsleepRate (){
			return (int)_deepsleepRate;
		}
		public int GetMoveWaitCounter (){
			return (int)_moveWaitCounter;
		}
		public int GetMoveAdditionalTacticalPoint (){
			return (int)_moveAdditionalTacticalPoint;
		}
		public int GetAttackAdditionalTacticalPoint (){
			return (int)_attackAdditionalTacticalPoint;
		}
		public int GetPrefabId (){
			return (int)_prefabId;
		}
		public string GetProperty (){
			return _property.ToString();
		}
		/// <summary>
		/// Returns an empty string for entries built by BindDataMain. On a copy returned by
		/// UpdateMagnification, it returns "s", "d" or "a" when rateString contained one of those
		/// letters.
		/// </summary>
		public string GetExtraData (){
			return _extraData.ToString();
		}


	}

}
