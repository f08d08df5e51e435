/*
 * Holds one enemy's per-turn decision state toward a target: the chosen direct-attack and skill
 * directions, the pending skill command with its sound, name, rate and option, and cached spatial
 * facts about the target. GatherInformation is called with the enemy and its target; it recomputes
 * room, distance and line-of-fire only when either position differs from the previous call, and
 * otherwise clears just the per-turn fields. isAttack and isBootSkill read the direction fields,
 * and SetOption extracts a numeric option from the skill command. The class is exported to Lua
 * through SLua.
 */
namespace RogueLib
{
    using SLua;
    using System;

    [CustomLuaClass]
    public class EnemyDecisionData
    {
        public DIRECTION directionAttackDirect;
        public DIRECTION directionAttackSkill;
        public string bootSkillCommand;
        public string bootSkillSound;
        public string bootSkillName;
        public int bootSkillRate;
        public int bootSkillOption;
        public bool bootSkillHaveNothingToDoWithPlayerView;
        public bool bootSkillHaveNothingToDoWithPlayerAdjoin;
        public bool isCounterAttackFlag;
        public bool isCheckAttackFlag;
        public int distanceToPlayer;
        public int rangeToPlayer;
        public bool isSameRoomFlag;
        public bool isLineOfFireForPlayerOnly;
        public bool isLineOfFireForPlayerAndEnemy;
        public bool isTargetViewFlag;
        public int isKeepDistanceMode;
        public bool isLockBootSkill;
        public bool isSpecialBootSkill;
        /// <summary>
        /// Positions seen by the last GatherInformation that recomputed; comparing against them
        /// lets unchanged turns reuse the cached spatial fields.
        /// </summary>
        private POINT oldPlayerPosition;
        private POINT oldEnemyPosition;

        public EnemyDecisionData()
        {
            this.Reset(true);
            this.oldPlayerPosition = new POINT();
            this.oldEnemyPosition = new POINT();
        }

        public void CancelBootSkill(bool forceFlag = false)
        {
            // A locked skill survives cancellation unless forceFlag is set; bootSkillOption and
            // the lock itself are left untouched here.
            if (!this.isLockBootSkill || forceFlag)
            {
                this.directionAttackSkill = DIRECTION.NONE;
                this.bootSkillCommand = string.Empty;
                this.bootSkillName = string.Empty;
                this.bootSkillSound = string.Empty;
                this.bootSkillRate = 0;
            }
        }

        public void GatherInformation(EnemyClass master, CharacterData target)
        {
            // When neither side moved, Reset(false) keeps room, distance, line-of-fire and
            // isKeepDistanceMode from the earlier calculation but still clears the skill command
            // and lock.
            if (this.oldEnemyPosition.Equals(master.position) && this.oldPlayerPosition.Equals(target.position))
            {
                this.Reset(false);
            }
            else
            {
                this.Reset(true);
                // Stored only in this branch, so the next call compares against the positions the
                // cached values were computed for.
                this.oldEnemyPosition.Set(master.position);
                this.oldPlayerPosition.Set(target.position);
                this.isSameRoomFlag = master.IsSameRoomTarget(target);
                this.distanceToPlayer = master.CalcRangeTarget(target, true);
                this.rangeToPlayer = master.CalcRangeTarget(target, false);
                // The two queries differ only in the last argument; any nonzero result counts as
                // having a line of fire.
                this.isLineOfFireForPlayerOnly = master.IsLineOfFireTarget(target, 5, true, true, true) != 0;
                this.isLineOfFireForPlayerAndEnemy = master.IsLineOfFireTarget(target, 5, true, true, false) != 0;
            }
            // Refreshed on every call, even when the cached branch was taken, because invisibility
            // can change without movement.
            this.isTargetViewFlag = !target.IsInvisible;
            // Driver parameters override the defaults Reset just applied: view is set to not
            // matter, or the adjoin flag is turned off.
            if (master.IsDriverParam("SKILLPLAYERINVISIBLE"))
            {
                this.bootSkillHaveNothingToDoWithPlayerView = true;
            }
            if (master.IsDriverParam("NotSKILLDIRECTATTACK"))
            {
                this.bootSkillHaveNothingToDoWithPlayerAdjoin = false;
            }
        }

        public bool isAttack
        {
            get
            {
                return ((this.directionAttackDirect != DIRECTION.NONE) || (this.directionAttackSkill != DIRECTION.NONE));
            }
            set
            {
                // Assigning true does nothing; only false has an effect, clearing both directions.
                if (!value)
                {
                    this.directionAttackDirect = DIRECTION.NONE;
                    this.directionAttackSkill = DIRECTION.NONE;
                }
            }
        }

        public bool isBootSkill
        {
            get
            {
                if ((this.directionAttackSkill != DIRECTION.NONE) && (this.bootSkillCommand != string.Empty))
                {
                    return true;
                }
                // The getter has a side effect: a skill direction without a command is cleared, so
                // isAttack afterwards no longer counts it.
                this.directionAttackSkill = DIRECTION.NONE;
                return false;
            }
        }

        private void Reset(bool fillResetFlag = true)
        {
            this.directionAttackDirect = DIRECTION.NONE;
            this.bootSkillRate = 0;
            this.bootSkillOption = 0;
            this.bootSkillHaveNothingToDoWithPlayerView = false;
            this.bootSkillHaveNothingToDoWithPlayerAdjoin = true;
            this.isCounterAttackFlag = false;
            this.isCheckAttackFlag = false;
            this.isTargetViewFlag = false;
            this.isSpecialBootSkill = false;
            // With false, the spatial fields and isKeepDistanceMode survive; every other field
            // here is cleared regardless.
            if (fillResetFlag)
            {
                this.isSameRoomFlag = false;
                this.distanceToPlayer = 0;
                this.rangeToPlayer = 0;
                this.isLineOfFireForPlayerOnly = false;
                this.isLineOfFireForPlayerAndEnemy = false;
                this.isKeepDistanceMode = 0;
            }
            this.isLockBootSkill = false;
            this.directionAttackSkill = DIRECTION.NONE;
            this.bootSkillCommand = string.Empty;
            this.bootSkillSound = string.Empty;
            this.bootSkillName = string.Empty;
        }

        public void SetOption(string name)
        {
            // Commands beginning with "{" are skipped and bootSkillOption keeps its value.
            // Otherwise the text is read as name,value pairs: for "RANGE,3,POWER,x",
            // SetOption("RANGE") gives 3, SetOption("POWER") finds the name but fails to parse and
            // keeps the previous option, and SetOption("X") falls through to 0.
            if (!this.bootSkillCommand.StartsWith("{"))
            {
                string[] strArray = this.bootSkillCommand.Trim().Split(new char[] { ',' });
                for (int i = 0; i < strArray.Length; i += 2)
                {
                    // Only even indexes are tested as names, and a name in the final slot with no
                    // value after it is passed over.
                    if ((strArray[i] == name) && ((i + 1) != strArray.Length))
                    {
                        int option;
                        if (int.TryParse(strArray[i + 1], out option))
                        {
                            this.bootSkillOption = option;
                        }
                        return;
                    }
                }
                this.bootSkillOption = 0;
            }
        }

        public override string ToString()
        {
            return string.Format("DA:{0} SA:{1} skillRate:{2}", this.directionAttackDirect, this.directionAttackSkill, this.bootSkillRate);
        }
    }
}
