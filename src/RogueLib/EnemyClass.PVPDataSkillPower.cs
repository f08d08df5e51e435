/*
 * Keeps one character's PVP counters for critical hits, special attacks and skill charge, plus a
 * skill cooldown measured in turns. Critical hits and special attacks each bump a counter and add
 * charge to this character. They also spread charge to its party, and special attacks spread
 * charge to the opposing party too. The charge is read through chargedSkillPower and zeroed by
 * clearChargedSkillPower. resetSkillTurn starts the cooldown and skillTurnCountDown lowers it once
 * per call.
 */
using UnityEngine;
using System.Collections.Generic;
using RogueLib;
using CodeStage.AntiCheat.ObscuredTypes;

namespace RogueLib
{
	// 敵情報管理クラス
	public partial class EnemyClass : ENEMY.DATA
	{
        public partial class PVPData
        {
            public void criticalDamageCountUp()
            {
                // The log prints the count as it will be after the increment, and only for a
                // nonzero enemyNo.
                if (enemyNo != 0) { Debug.Log("[POINT] enemyNo:" + enemyNo + " _criticalDamageCount + 1 -> " + (_criticalDamageCount + 1)); }
                _criticalDamageCount++;
                _chargedSkillPower += chargeSkillbyDamageCritical;
                skillPowerChargeParty(chargeSkillbyPartyDamageCritical);
            }


            public int specialCount
            {
                get { return _specialCount; }
            }

            public void specialCountUp()
            {
                if (enemyNo != 0) { Debug.Log("[POINT] enemyNo:" + enemyNo + " specialCount + 1 -> " + (_specialCount + 1)); }
                _specialCount++;
                _chargedSkillPower += chargeSkillbySpecialAttack;
                skillPowerChargeParty(chargeSkillbyPartySpecialAttack);
                // Special attacks are the only event here that also charges the opposing party.
                skillPowerChargeEnemy(chargeSkillbyPartySpecialDamage);
            }

            public int chargedSkillPower
            {
                get { return _chargedSkillPower; }
            }

            public void clearChargedSkillPower()
            {
                _chargedSkillPower = 0;
            }

            public void skillPowerCharge(int val)
            {
                _chargedSkillPower += val;
            }
            public void skillPowerChargeParty(int val)
            {
                // Spreading charge to others is skipped entirely while the loaded scene is
                // "03_Game".
                if (Application.loadedLevelName != "03_Game")
                {
                    List<RoguePVP.Character> c = PVPEngine.characters.FindInParty(partyNo);
                    foreach(RoguePVP.Character b in c)
                    {
                        // Skips this character itself, which skillPowerCharge already credits
                        // directly.
                        if(b.enemyNo != enemyNo)
                        {
                            b.enemyClass.pvpData.skillPowerCharge(val);
                        }
                    }
                }
            }
            public void skillPowerChargeEnemy(int val)
            {
                if (Application.loadedLevelName != "03_Game")
                {
                    // Opposing party is the next number, wrapping at 3: party 1 charges party 2,
                    // party 2 charges party 1.
                    int enemyParty = partyNo+1;
                    if (enemyParty >= 3) { enemyParty = 1; }
                    List<RoguePVP.Character> c = PVPEngine.characters.FindInParty(enemyParty);
                    foreach (RoguePVP.Character b in c)
                    {
                        if (b.enemyNo != enemyNo)
                        {
                            b.enemyClass.pvpData.skillPowerCharge(val);
                        }
                    }
                }
            }

            public int skillTurn
            {
                set { _skillTurn = value; }
                get { return _skillTurn; }
            }
            public void skillTurnCountDown()
            {
                if (enemyNo != 0) { Debug.Log("[POINT] enemyNo:" + enemyNo + " _skillTurn -> " + _skillTurn); }
                // Stops at zero, so extra calls never make the turn count negative.
                if (_skillTurn > 0) { _skillTurn--; }
            }
            public void resetSkillTurn()
            {
                if (enemyNo != 0) { Debug.Log("[POINT] enemyNo:" + enemyNo + " _skillTurn -> " + _skillTurn); }
                _skillTurn = fang.PvpSkill.ChargeTurn;
            }
        }
    }
}

// END
