/*
 * Holds a player's run state on top of CharacterData: stats, hunger, arrows, three equipped fang
 * slots, a 64-slot bag, per-element tables, four timed sight effects, per-turn kill and brave
 * tracking, and lifetime counters. Many values sit in ObscuredInt, ObscuredString or ObscuredByte
 * fields and are exposed as plain Int32, String or Boolean through implicit conversions. The
 * constructor allocates the arrays once, and Reset refills them in place, reading equipped fangs
 * and the cost limit from UserData. ContinueReset and StageStartReset clear narrower sets of
 * state. The status overrides add the four sight counts to base ailment handling and make haste
 * and slow cancel each other.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Linq;
using System.Security.Cryptography;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

using PellevoLib.CS;
using static RogueLib.MAP.Spawn.Enemys;


namespace RogueLib.PLAYER
{
	public abstract class DATA : CharacterData
	{
		#region member
		/// <summary>
		/// Created in the constructor and cleared through Reset(true) by both Reset and
		/// ContinueReset, so it is never reassigned.
		/// </summary>
		public PLAYERADJUST adjust;
		/// <summary>
		/// Always three entries, refilled with String.Empty by Reset.
		/// </summary>
		public System.String[] fangskillparam;
		/// <summary>
		/// Three slots, allocated once by the constructor; Reset and ContinueReset fill each slot's
		/// fang from UserData.Instance.EquipFangs by index.
		/// </summary>
		public FANG[] equippedFangs;
		public BAG[] bag;
		/// <summary>
		/// Written only by UpdateElement, as the single most common fang property or NONE on a tie.
		/// </summary>
		public ELEMENT.TYPE elementType;
		/// <summary>
		/// Eight entries, each set to 100 by the constructor, Reset and ContinueReset.
		/// </summary>
		public Int32[] elementAttack;
		public Int32[] elementDefense;
	
		#region anti-cheat

		ObscuredInt _mapEyeRateCount;
		ObscuredInt _enemyEyeRateCount;
		ObscuredInt _itemEyeRateCount;
		ObscuredInt _trapEyeRateCount;
		ObscuredString _name;
		Int32 _experience;
		ObscuredInt _strength;
		ObscuredInt _maxStrength;
		Int32 _strengthPercent;
		Int32 _attackPercent;
		Int32 _defensePercent;
		ObscuredInt _additionalHunger;
		ObscuredInt _hungerCounter;
		ObscuredInt _satiety;
		ObscuredInt _maxSatiety;
		Single _recoveryPoint;
		ObscuredInt _maxCost;
		ObscuredInt _cost;
		Int32 _fang;
		ObscuredInt _arrow;
		ObscuredInt _continueCount;
		ObscuredByte _isNightEyeBit;
		ObscuredByte _isCompulsionTurnRecoveryBit;
		ObscuredByte _isUsedItemBit;
		ObscuredByte _isUsedSkillBit;
		#endregion

		List<DropFangs> _getFangs;
		Int32	_visitRoomBit;
		Single _stepRate;
		Single _goldRate;
		Single _expRate;
		Single _burstRate;
		Int32 _killCountInTurn;
		Int32 _killChainCount;
		Boolean _braveChainInTurn;
		Boolean _braveSkillInTurn;
		/// <summary>
		/// Three entries, the same count as equippedFangs; Reset does not clear this array.
		/// </summary>
		Boolean[] _braveSkillsInTurn = new System.Boolean[3];
		Int32 _braveChainCount;
		Int32 _overkillCount;
		Int32 _maxBraveGuage;
		KILLTYPE _killType;
		Int32 _killTypeParam;
		Int32 _wakeupCall;
		ObscuredInt	_countKilledEnemy;
		ObscuredInt	_countSwingStaff;
		ObscuredInt	_countShotArrow;
		ObscuredInt	_countReadScrool;
		ObscuredInt	_countDrinkPotion;
		ObscuredInt	_countUseSkill;
		ObscuredInt	_countBootedTrap;
		ObscuredInt _countMaxCombo;
		ObscuredInt _countMaxHitPoint;

		#endregion		
		#region property
		/// <summary>
		/// Each sight effect pairs a raw count, a check that is true only for a positive count, and
		/// a digestion call that passes the stored count by reference so the helper can change it
		/// in place; the helper's result is returned unchanged.
		/// </summary>
		public Int32 mapEyeRateCount{ get{ return _mapEyeRateCount; } set{ _mapEyeRateCount = value; } }
		public Boolean IsMapEye{ get { return 0 < _mapEyeRateCount; }}
		public Boolean DigestionMapEye(){return Calculation.newStateRateCount( ref _mapEyeRateCount );}
		public Int32 enemyEyeRateCount{ get{ return _enemyEyeRateCount; } set{ _enemyEyeRateCount = value; } }
		public Boolean IsEnemyEye{ get { return 0 < _enemyEyeRateCount; }}
		public Boolean DigestionEnemyEye(){return Calculation.newStateRateCount( ref _enemyEyeRateCount );}
		public Int32 itemEyeRateCount{ get{ return _itemEyeRateCount; } set{ _itemEyeRateCount = value; } }
		public Boolean IsItemEye{ get { return 0 < _itemEyeRateCount; }}
		public Boolean DigestionItemEye(){return Calculation.newStateRateCount( ref _itemEyeRateCount );}
		public Int32 trapEyeRateCount{ get{ return _trapEyeRateCount; } set{ _trapEyeRateCount = value; } }
		public Boolean IsTrapEye{ get { return 0 < _trapEyeRateCount; }}
		public Boolean DigestionTrapEye(){return Calculation.newStateRateCount( ref _trapEyeRateCount );}


		/// <summary>
		/// Reset assigns a fixed default name.
		/// </summary>
		public String name{ get{ return _name; } set{ _name = value; } }
		public Int32 experience{ get{ return _experience; } set{ _experience = value;} }
		/// <summary>
		/// Adds value, then clamps the total to the range from 0 to the current stage's maximum,
		/// and returns the change actually applied. Example: experience 90, stage maximum 100,
		/// value 20 gives 110, which is clamped to 100, so the result is 10.
		/// </summary>
		public Int32 AddExperience(Int32 value){
			Int32 before = _experience;
			_experience += value;
			if ( _experience < 0 )
			{
				_experience = 0;
			}
			else
			{
				// The upper bound comes from the current dungeon data, so the same gain can clamp
				// differently on different stages.
				Int32 maxexp = MapManager.Instance.DungeonData.GetStageMaxExp();
				if ( _experience > maxexp )
				{
					_experience = maxexp;
				}
			}
			return _experience - before;
		}

		public Int32 strength{ get{ return _strength; } set{ _strength = value; } }
		public Int32 maxStrength{ get{ return _maxStrength; } set{ _maxStrength = value; } }
		public Int32 strengthPercent{ get{ return _strengthPercent; } set{ _strengthPercent = value; } }
		public Int32 attackPercent{ get{ return _attackPercent; } set{ _attackPercent = value; } }
		public Int32 defensePercent{ get{ return _defensePercent; } set{ _defensePercent = value; } }
		public Int32 additionalHunger{ get{ return _additionalHunger; } set{ _additionalHunger = value; } }
		public Int32 hungerCounter{ get{ return _hungerCounter; } set{ _hungerCounter = value; } }
		public Int32 satiety{ get{ return _satiety; } set{ _satiety = value; } }
		public Int32 maxSatiety{ get{ return _maxSatiety; } set{ _maxSatiety = value; } }
		public Single recoveryPoint{ get{ return _recoveryPoint; } set{ _recoveryPoint = value; } }
		public Int32 maxCost{ get{ return _maxCost; } set{ _maxCost = value; } }
		public Int32 cost{ get{ return _cost; } set{ _cost = value; } }
		public Int32 fang{ get{ return _fang; } set{ _fang = value; } }
		public Int32 arrow{ get{ return _arrow; } set{ _arrow = value; } }
		/// <summary>
		/// Keeps the arrow count between 0 and 99. A normal add returns value. At the top cap it
		/// returns the part that fit: with 95 arrows and value 10, the count becomes 99 and the
		/// result is 4. Below zero the count becomes 0 and the result is the previous count.
		/// </summary>
		public Int32 AddArrow(Int32 value){
			Int32 before = _arrow;
			_arrow += value;
			if ( _arrow < 0 )
			{
				_arrow = 0;
				return before;
			}
			else if ( _arrow > 99 )
			{
				_arrow = 99;
				return _arrow - before;
			}
			return value;
		}
		public Boolean IsMaxArrow(){ return _arrow == 99; }
		/// <summary>
		/// Uses &gt;=, so a sum that lands exactly on 99 counts as reaching the cap.
		/// </summary>
		public Boolean IsOverMaxArrow(Int32 arrow){ return _arrow + arrow >= 99; }
		public Int32 continueCount{ get{ return _continueCount; } set{ _continueCount = value; } }
		/// <summary>
		/// The continue count stops at 999.
		/// </summary>
		public void AddContinue(){
			++_continueCount;
			if ( _continueCount > 999 ){
				_continueCount = 999;
			}
		}
		/// <summary>
		/// The flags are stored as bytes holding 0 or 1. Each Boolean view reads any nonzero byte
		/// as true, and the Byte accessors expose the raw stored value.
		/// </summary>
		public Boolean IsNightEye{ get{ return _isNightEyeBit == 0 ? false : true; } set{ _isNightEyeBit = value ? (Byte)1 : (Byte)0; } }
		public Byte isCompulsionTurnRecoveryBit{ get{ return _isCompulsionTurnRecoveryBit; } set{ _isCompulsionTurnRecoveryBit = value; } }
		public Boolean IsCompulsionTurnRecovery{ get{ return _isCompulsionTurnRecoveryBit == 0 ? false : true; } set{ _isCompulsionTurnRecoveryBit = value ? (Byte)1 : (Byte)0; } }
		public Byte isUsedItemBit{ get{ return _isUsedItemBit; } set{ _isUsedItemBit = value; } }
		public Boolean IsUsedItem{ get{ return _isUsedItemBit == 0 ? false : true; } set{ _isUsedItemBit = value ? (Byte)1 : (Byte)0; } }
		public Byte isUsedSkillBit{ get{ return _isUsedSkillBit; } set{ _isUsedSkillBit = value; } }
		public Boolean IsUsedSkill{ get{ return _isUsedSkillBit == 0 ? false : true; } set{ _isUsedSkillBit = value ? (Byte)1 : (Byte)0; } }

		public List<DropFangs> getFangs{ get{ return _getFangs; } set{ _getFangs = value; } }
		public Int32 visitRoomBit{ get{ return _visitRoomBit; } set{ _visitRoomBit = value; } }
		public Single stepRate{ get{ return _stepRate; } set{_stepRate = value; } }
		public Single goldRate{ get{ return _goldRate; } set{_goldRate = value; } }
		public Single expRate{ get{ return _expRate; } set{_expRate = value; } }
		public Single burstRate{ get{ return _burstRate; } set{_burstRate = value; } }
		public Int32 killCountInTurn{ get{ return _killCountInTurn; } set{_killCountInTurn = value; } }
		public Int32 killChainCount{ get{ return _killChainCount; } set{_killChainCount = value; } }
		public Boolean braveChainInTurn{ get{ return _braveChainInTurn; } set{_braveChainInTurn = value; } }
		public Boolean braveSkillInTurn{ get{ return _braveSkillInTurn; } set{_braveSkillInTurn = value; } }
		public Boolean[] braveSkillsInTurn{ get{ return _braveSkillsInTurn; } set{_braveSkillsInTurn = value; } }
		public Int32 braveChainCount{ get{ return _braveChainCount; } set{_braveChainCount = value; } }
		/// <summary>
		/// Scales the chain count by the "Game.BraveChainBonus" setting, 0.1 by default. A chain of
		/// 3 gives 0.3.
		/// </summary>
		public Single braveChainBonus(){ return (Single)_braveChainCount * Configure.GetFloat("Game.BraveChainBonus", 0.1f); }
		public Int32 overkillCount{ get{ return _overkillCount; } set{ _overkillCount = value; } }
		public Int32 maxBraveGuage{ get{ return _maxBraveGuage; } set{_maxBraveGuage = value; } }
		public KILLTYPE killType{ get{ return _killType; } set{_killType = value; } }
		public Int32 killTypeParam{ get{ return _killTypeParam; } set{_killTypeParam = value; } }
		public Int32 wakeupCall{ get{ return _wakeupCall; } set{ _wakeupCall = value; } }
		public Int32 countKilledEnemy{ get{ return _countKilledEnemy; } set{ _countKilledEnemy = value; } }
		/// <summary>
		/// Each Countup method stops at Int32.MaxValue, so a counter never wraps to a negative
		/// number.
		/// </summary>
		public void CountupKilledEnemy(){ if ( _countKilledEnemy < Int32.MaxValue ) ++_countKilledEnemy; }
		public Int32 countSwingStaff{ get{ return _countSwingStaff; } set{ _countSwingStaff = value; } }
		public void CountupSwingStaff(){ if ( _countSwingStaff < Int32.MaxValue ) ++_countSwingStaff; }
		public Int32 countShotArrow{ get{ return _countShotArrow; } set{ _countShotArrow = value; } }
		public void CountupShotArrow(){ if ( _countShotArrow < Int32.MaxValue ) ++_countShotArrow; }
		public Int32 countReadScrool{ get{ return _countReadScrool; } set{ _countReadScrool = value; } }
		public void CountupReadScrool(){ if ( _countReadScrool < Int32.MaxValue ) ++_countReadScrool; }
		public Int32 countDrinkPotion{ get{ return _countDrinkPotion; } set{ _countDrinkPotion = value; } }
		public void CountupDrinkPotion(){ if ( _countDrinkPotion < Int32.MaxValue ) ++_countDrinkPotion; }
		public Int32 countUseSkill{ get{ return _countUseSkill; } set{ _countUseSkill = value; } }
		public void CountupUseSkill(){ if ( _countUseSkill < Int32.MaxValue ) ++_countUseSkill; }
		public Int32 countBootedTrap{ get{ return _countBootedTrap; } set{ _countBootedTrap = value; } }
		public void CountupBootedTrap(){ if ( _countBootedTrap < Int32.MaxValue ) ++_countBootedTrap; }
		public Int32 countMaxCombo{ get{ return _countMaxCombo; } set{ _countMaxCombo = value; } }
		/// <summary>
		/// Keeps a high-water mark and returns true only when cnt sets a new record.
		/// </summary>
		public Boolean UpdateCountMaxCombo(Int32 cnt)
		{
			if ( _countMaxCombo < cnt ){
				_countMaxCombo = cnt;
				return true;
			}
			return false;
		}
		public Int32 countMaxHitPoint{ get{ return _countMaxHitPoint; } set{ _countMaxHitPoint = value; } }
		public Boolean UpdateCountMaxHitPoint(Int32 cnt)
		{
			if ( _countMaxHitPoint < cnt ){
				_countMaxHitPoint = cnt;
				return true;
			}
			return false;
		}
		/// <summary>
		/// Write-only. It delegates to SetMaxHitPoint and then records the maxHitPoint value read
		/// back afterwards, so the record follows whatever the base class actually stored.
		/// </summary>
		public Int32 MaxHitPoint
		{
			set
			{
				SetMaxHitPoint(value);
				UpdateCountMaxHitPoint(this.maxHitPoint);
			}
		}

		#endregion //property
		#region method
		/// <summary>
		/// Allocates every array and sub-object that Reset and ContinueReset refill in place. Those
		/// methods assume the array lengths fixed here.
		/// </summary>
		public DATA()
		{
			fangskillparam = new String[]{ String.Empty, String.Empty, String.Empty };
			equippedFangs = new FANG[3];
			for ( int i = 0; i < equippedFangs.Length; ++i )
				equippedFangs[i] = new FANG();
			bag = new BAG[64];
			for ( int i = 0; i < bag.Length; ++i )
				bag[i] = new BAG();
			adjust = new PLAYERADJUST();
			elementAttack = new Int32[]{ 100, 100, 100, 100, 100, 100, 100, 100 };
			elementDefense = new Int32[]{ 100, 100, 100, 100, 100, 100, 100, 100 };
		}
		/// <summary>
		/// Full new-run reset. The fang loop below reads exactly three entries of
		/// UserData.Instance.EquipFangs. The sight counts and the used-item and used-skill flags
		/// are left alone here.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			_name = "ドラン";
			_experience = 0;
			_strength = 0;
			// Reads the _strength value assigned just above, so both strengths start at 0.
			_maxStrength = _strength;
			_strengthPercent = 100;
			_attackPercent = 100;
			_defensePercent = 100;
			_additionalHunger = 2;
			_hungerCounter = 0;
			_satiety = 20;
			_maxSatiety = 999;
			_recoveryPoint = 0.0f;
			_maxCost = UserData.Instance.CostMax;
			// Must be zero before the fang loop below, which adds each equipped fang's Cost to it.
			_cost = 0;
			_fang = 0;
			int i;
			for ( i = 0; i < fangskillparam.Length; ++i )
				fangskillparam[i] = string.Empty;
			for ( i = 0; i < equippedFangs.Length; ++i )
				equippedFangs[i].Reset();
			for ( i = 0; i < bag.Length; ++i )
				bag[i].Reset();
			_arrow = 0;
			_continueCount = 0;
			_isNightEyeBit = (Byte)0;
			_isCompulsionTurnRecoveryBit = (Byte)0;
			adjust.Reset(true);
			for ( i = 0; i < elementAttack.Length; ++i ) elementAttack[i] = 100;
			for ( i = 0; i < elementDefense.Length; ++i ) elementDefense[i] = 100;

			_getFangs = new List<DropFangs> ();
			_visitRoomBit = 0;
			_stepRate = 1.0f;
			_goldRate = 1.0f;
			_expRate = 1.0f;
			_burstRate = 1.0f;
			_killCountInTurn = 0;
			_killChainCount = 0;
			_overkillCount = 0;
			_killType = KILLTYPE.NONE;
			_killTypeParam = 0;
			_braveChainCount = 0;
			_braveChainInTurn = false;
			_braveSkillInTurn = false;
			_wakeupCall = 0;
			_countKilledEnemy = 0;
			_countSwingStaff = 0;
			_countShotArrow = 0;
			_countReadScrool = 0;
			_countDrinkPotion = 0;
			_countUseSkill = 0;
			_countBootedTrap = 0;
			_countMaxCombo = 0;
			_countMaxHitPoint = 0;

			Int32[] fangcost = new Int32[3];
			for ( i=0; i<3; ++i ){
				equippedFangs[i].fang = UserData.Instance.EquipFangs[i];
				if ( equippedFangs[i].fang != null ){
					_cost += equippedFangs[i].fang.Cost;
					fangcost[i] = equippedFangs[i].fang.BurstCost;
					if ( equippedFangs[i].fang.Skill != null ){
						// The cooldown starts at the skill's turn count for the fang's skill
						// level. The developer.FastSkill condition can zero it.
						equippedFangs[i].skillCooldown = equippedFangs[i].fang.Skill.GetTurn( equippedFangs[i].fang.SkillLevel );
						Configure.Condition("developer.FastSkill", ()=>{ equippedFangs[i].skillCooldown = 0; });
					}
				}else{
					// An empty slot contributes 0 to the burst costs below.
					fangcost[i] = 0;
				}
			}

			// Each slot's burst cost is its own cost plus half the cost of every earlier slot,
			// truncated to an integer. Example: fang costs 10, 20 and 30 give 10, (int)(5+20)=25
			// and (int)(5+10+30)=45. Costs of 7, 0 and 0 give 7, (int)3.5=3 and 3.
			equippedFangs[0].burstCost = fangcost[0];
			equippedFangs[1].burstCost = (Int32)((Single)fangcost[0] * 0.5f + fangcost[1]);
			equippedFangs[2].burstCost = (Int32)((Single)fangcost[0] * 0.5f + (Single)fangcost[1] * 0.5f + fangcost[2]);
		}
		/// <summary>
		/// Any nonzero sight count, including a negative one, also counts as an ailment.
		/// </summary>
		public override bool IsStatusAilment()
		{
			if ( base.IsStatusAilment() ) return true;
			if ( _mapEyeRateCount != 0	) return true;
			if ( _enemyEyeRateCount != 0 ) return true;
			if ( _itemEyeRateCount != 0 ) return true;
			if ( _trapEyeRateCount != 0 ) return true;
			return false;
		}
		/// <summary>
		/// Clears the base ailments first, then the four sight counts.
		/// </summary>
		public override void ResetStatusAilment()
		{
			base.ResetStatusAilment();
			_mapEyeRateCount = 0;
			_enemyEyeRateCount = 0;
			_itemEyeRateCount = 0;
			_trapEyeRateCount = 0;
		}
		/// <summary>
		/// Rebuilds the character after a continue. It keeps name, experience, bag, arrows and
		/// cost. It re-reads the equipped fangs from UserData but leaves their cooldowns and burst
		/// costs as they were.
		/// </summary>
		public void ContinueReset()
		{
			//攻撃力を下げる
			AddContinue();
			agilityCounter = 0;
			hitPoint = 20;
			// Goes through the MaxHitPoint setter. Because that record only ever rises, dropping
			// to 20 does not lower the stored highest maximum HP.
			MaxHitPoint = hitPoint;
			tacticalPoint = 0;
			attack = 0;
			defense = 0;
			agility = 100;
			turnCounter = 0;
			IsActiveTurn = false;
			sleepRateCount = 0;
			deepSleepRateCount = 0;
			dormantRateCount = 0;
			bindRateCount = 0;
			stunRateCount = 0;
			poisonRateCount = 0;
			paralysisRateCount = 0;
			blindRateCount = 0;
			hallucinatoryRateCount = 0;
			confuseRateCount = 0;
			petrificationRateCount = 0;
			weakenedRateCount = 0;
			powerDownRateCount = 0;
			berserkRateCount = 0;
			silenceRateCount = 0;
			shellRateCount = 0;
			sneakRateCount = 0;
			regenRateCount = 0;
			slowRateCount = 0;
			_strength = 0;
			_maxStrength = _strength;
			_strengthPercent = 100;
			_attackPercent = 100;
			_defensePercent = 100;
			_additionalHunger = 2;
			_hungerCounter = 0;
			// Adds 20 satiety, then clamps the result to at least 50 and at most _maxSatiety.
			// Example: 10 becomes 30 and then 50. With a maximum of 999, 900 becomes 920.
			_satiety += 20;
			if ( _satiety < 50 ) _satiety = 50;
			if ( _satiety > _maxSatiety ) _satiety = _maxSatiety;
			_recoveryPoint = 0.0f;
			_isCompulsionTurnRecoveryBit = 0;
			adjust.Reset(true);
			for ( int i = 0; i < elementAttack.Length; ++i ) elementAttack[i] = 100;
			for ( int i = 0; i < elementDefense.Length; ++i ) elementDefense[i] = 100;

			for ( int i=0; i<equippedFangs.Length; ++i )
				equippedFangs[i].fang = UserData.Instance.EquipFangs[i];

		}
		/// <summary>
		/// Clears only per-stage state: the agility counter, night sight, the forced turn recovery
		/// flag, visited rooms and the four sight counts.
		/// </summary>
		public void StageStartReset()
		{
			agilityCounter = 0;
			_isNightEyeBit = 0;
			_isCompulsionTurnRecoveryBit = 0;
			_visitRoomBit = 0;
			_mapEyeRateCount = 0;
			_trapEyeRateCount = 0;
			_itemEyeRateCount = 0;
			_enemyEyeRateCount = 0;
		}
		/// <summary>
		/// Groups the fang properties of occupied slots and keeps the largest group. Groups are
		/// visited in order of first appearance, and a later group tying the best count resets the
		/// result to NONE. Example: A, A, B gives A. A, B, C gives A, then NONE, then NONE. With no
		/// fangs equipped the result is NONE.
		/// </summary>
		public void UpdateElement()
		{
			var eles = equippedFangs.Where( f=>f!=null && f.fang!=null ).Select( f=>f.fang.Property ).GroupBy( p=>p );
			int eleMax = 0;
			ELEMENT.TYPE eleType = ELEMENT.TYPE.NONE;
			foreach ( var ele in eles )
			{
				if ( ele.Count() > eleMax )
				{
					eleMax = ele.Count();
					eleType = ELEMENT.Element.GetType(ele.Key);
				}else if ( ele.Count() == eleMax )
				{
					// Assigns the same count again, so a later group has to strictly exceed the
					// tie to win.
					eleMax = ele.Count();
					eleType = ELEMENT.TYPE.NONE;
				}
			}
			elementType = eleType;
		}
		/// <summary>
		/// Zero or negative values do nothing and return false. A positive value applied while
		/// slowed cancels both effects and resets the agility counter instead of adding haste.
		/// Otherwise haste is only lengthened, never shortened. The method returns true whenever
		/// the state changes.
		/// </summary>
		public override Boolean UpdateHaste(Int32 value)
		{
			if ( value > 0 )
			{
				if ( slowRateCount > 0 )
				{
					hasteRateCount = 0;
					slowRateCount = 0;
					agilityCounter = 0;
					return true;
				}else if ( hasteRateCount < value ){
					hasteRateCount = value;
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Mirrors UpdateHaste, and also raises IsCompulsionTurnRecovery whenever the state
		/// changes, including when the new slow cancels haste.
		/// </summary>
		public override Boolean UpdateSlow(Int32 value)
		{
			if ( value > 0 )
			{
				if ( hasteRateCount > 0 )
				{
					hasteRateCount = 0;
					slowRateCount = 0;
					agilityCounter = 0;
					this.IsCompulsionTurnRecovery = true;
					return true;
				}else if ( slowRateCount < value ){
					slowRateCount = value;
					this.IsCompulsionTurnRecovery = true;
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Lowers IsCompulsionTurnRecovery only when slow was active. With no slow active it
		/// returns false and changes nothing.
		/// </summary>
		public override Boolean ClearSlow()
		{
			if ( slowRateCount > 0 )
			{
				slowRateCount = 0;
				this.IsCompulsionTurnRecovery = false;
				return true;
			}
			return false;
		}		
		#endregion //method
		#region sub class/enum
		/// <summary>
		/// The values are given explicitly, and NONE is the default that Reset assigns.
		/// </summary>
		public enum KILLTYPE{
			NONE = 0,
			NORMAL = 1,
			MULTI = 2,
			CHAIN = 3,
			DANGER = 4,
			OVERKILL = 5,
			SAMURAI = 6,
		};
		#endregion
	}
}
