/*
 * Holds the per-enemy state that sits on top of the shared character data: table ids, reward
 * values, movement and AI counters, player-awareness flags, and general-purpose action slots
 * (eight bool, four float and four int). Most of these values are stored as CodeStage Anti-Cheat
 * obscured types, and every accessor converts them to or from a plain int, bool or float.
 * ResetCommonProcessing fills an instance from an enemy table row, Copy takes over another enemy's
 * state, and Reset zeroes the enemy-specific fields after the base reset. Each status-ailment
 * override first calls ClearSleepParalysis(false) and then writes its counter. Sleep, deep sleep,
 * dormancy, haste and slow also settle conflicts with one another.
 */
using System;
using RogueLib.ELEMENT;

namespace RogueLib.ENEMY
{
    /// <summary>
    /// Abstract, so real instances come from derived classes. UpdateHallucinatory also casts this
    /// to EnemyClass, so that path needs the runtime object to be an EnemyClass, or the cast
    /// throws.
    /// </summary>
    public abstract class DATA : CharacterData
    {
        // 敵No
        private int _enemyNo;
        // 属性タイプ
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _elementType;
        // Excel用ID
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _excelId;
        // ミミック時の擬態Excel用ID
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _mimeticExcelId;
        // 敵が落としたアイテムNo
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _haveItemNo;
        // 敵がもっていた経験値
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _haveExperience;
        // 幻獣No
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _haveFangNo;
        // 幻獣Level
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _haveFangLevel;
        // 装備幻獣HP+
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _haveFangPlusHp;
        // 装備幻獣攻撃+
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _haveFangPlusAttack;
        // 装備幻獣防御+
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _haveFangPlusDefense;

        // 敵が目指す場所
        private POINT _targetPosition;
        // 実行ターン回数
        private int _turnExecuteCount;
        // 進行停止カウンタ
        private int _moveStopCounter;
        // 移動待ちカウンタ
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _moveWaitCounter;
        // 行動モード
        private ACTION_MODE _actionMode;
        // プレイヤー発見フラグ
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _isViewPlayerBit;
        // プレイヤーから攻撃を受けた
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _isAttackedPlayerBit;
        // マップにいるフラグ
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _isMinimapBit;
        // プレイヤーから逃げるフラグ
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _isEscapePlayerBit;
        // 危険な相手を回避
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _isDangerEscapeBit;
        // BIT行動フラグ 1
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _bitParam1Bit;
        // BIT行動フラグ 2
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _bitParam2Bit;
        // BIT行動フラグ 3
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _bitParam3Bit;
        // BIT行動フラグ 4
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _bitParam4Bit;
        // BIT行動フラグ 5
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _bitParam5Bit;
        // BIT行動フラグ 6
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _bitParam6Bit;
        // BIT行動フラグ 7
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _bitParam7Bit;
        // BIT行動フラグ 8
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _bitParam8Bit;
        // FLOAT行動1
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _floatParam1;
        // FLOAT行動2
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _floatParam2;
        // FLOAT行動3
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _floatParam3;
        // FLOAT行動4
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _floatParam4;
        // INT行動1
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _intParam1;
        // INT行動2
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _intParam2;
        // INT行動3
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _intParam3;
        // INT行動4
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _intParam4;

        /// <summary>
        /// Only the target position is built here. The other fields stay at their declared defaults
        /// until Reset or ResetCommonProcessing assigns them.
        /// </summary>
        public DATA() : base()
        {
            // Created up front because Reset, ResetCommonProcessing and Copy call Clear or Set on
            // the held POINT instead of assigning a new one. Those calls need a non-null instance.
            _targetPosition = new POINT();
        }

        // 敵No
        public int enemyNo
        {
            // A plain int, not obscured. UpdateSleepParalysis uses it as the index into
            // EnemyManager.Instance.enemyClasses, so it must match this enemy's slot there. Reset,
            // ResetCommonProcessing and Copy never change it.
            get { return _enemyNo; }
            set { _enemyNo = value; }
        }

        // 属性タイプ
        public int elementType
        {
            // ResetCommonProcessing sets it from Element.GetType applied to the table row's
            // property. Copy takes it from the source enemy.
            get { return (int)_elementType; }
            set { _elementType = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)value; }
        }

        // Excel用ID
        public int excelId
        {
            // IsBoss and GetIsBoss both read this id. Copy takes it from the given table row, not
            // from the source enemy.
            get { return (int)_excelId; }
            set { _excelId = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)value; }
        }

        // ボスフラグ
        public bool IsBoss
        {
            // True only for ids from 5000 up to and including 5999. For example, 5000 and 5999
            // give true, while 4999 and 6000 give false. After Reset the id is 0, so the result is
            // false.
            get { return (5000 <= (int)_excelId && (int)_excelId < 6000) ? true : false; }
        }

        // ミミック時の擬態Excel用ID
        public int mimeticExcelId
        {
            // ResetCommonProcessing starts this equal to excelId. Copy takes it from the source
            // enemy while excelId comes from the table row, so after a Copy the two ids can
            // differ.
            get { return (int)_mimeticExcelId; }
            set { _mimeticExcelId = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(value); }
        }

        // 落としたアイテムNo
        public int haveItemNo
        {
            // Both ResetCommonProcessing and Copy write 0 here. A nonzero value only ever arrives
            // through this setter.
            get { return (int)_haveItemNo; }
            set { _haveItemNo = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)value; }
        }

        // 敵がもっていた経験値
        public int haveExperience
        {
            // Filled from the table row's experience in ResetCommonProcessing, and from the source
            // enemy in Copy.
            get { return (int)_haveExperience; }
            set { _haveExperience = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)value; }
        }

        // 幻獣No
        public int haveFangNo
        {
            // The fang number and level are zeroed by Reset, ResetCommonProcessing and Copy alike.
            get { return (int)_haveFangNo; }
            set { _haveFangNo = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)value; }
        }

        // 幻獣Level
        public int haveFangLevel
        {
            get { return (int)_haveFangLevel; }
            set { _haveFangLevel = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)value; }
        }

        // 装備幻獣HP+
        public int haveFangPlusHp
        {
            // This field and the attack and defense fields below are not touched by Reset,
            // ResetCommonProcessing or Copy. They keep whatever value was last written through
            // their setters.
            get { return (int)_haveFangPlusHp; }
            set { _haveFangPlusHp = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)value; }
        }

        // 装備幻獣攻撃+
        public int haveFangPlusAttack
        {
            get { return (int)_haveFangPlusAttack; }
            set { _haveFangPlusAttack = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)value; }
        }

        // 装備幻獣防御+
        public int haveFangPlusDefense
        {
            get { return (int)_haveFangPlusDefense; }
            set { _haveFangPlusDefense = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)value; }
        }

        // 敵の目指す座標
        public POINT targetPosition
        {
            // ResetCommonProcessing aims this at the enemy's own position, and Copy writes in the
            // source enemy's target. The setter replaces the held instance, so later Clear and Set
            // calls act on whichever POINT was assigned last.
            get { return _targetPosition; }
            set { _targetPosition = value; }
        }

        // 実行ターン回数
        public int turnExecuteCount
        {
            // A plain int. Reset, ResetCommonProcessing and Copy all zero it.
            get { return _turnExecuteCount; }
            set { _turnExecuteCount = value; }
        }

        // 進行停止カウンタ
        public int moveStopCounter
        {
            // A plain int. Reset, ResetCommonProcessing and Copy all zero it.
            get { return _moveStopCounter; }
            set { _moveStopCounter = value; }
        }

        // 移動待ちカウンタ
        public int moveWaitCounter
        {
            // Reset zeroes it. Both ResetCommonProcessing and Copy reload it from the table row's
            // moveWaitCounter.
            get { return (int)_moveWaitCounter; }
            set { _moveWaitCounter = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)value; }
        }

        // 行動モード
        public ACTION_MODE actionMode
        {
            // ResetCommonProcessing sets it to NONE, while Copy keeps the source enemy's mode.
            get { return _actionMode; }
            set { _actionMode = value; }
        }

        // プレイヤー発見フラグ
        public bool IsViewPlayer
        {
            // Cleared by Reset and Copy. ResetCommonProcessing clears it only when resetFlag is
            // true, so a re-initialisation without reset keeps the fact that the player was seen.
            get { return (bool)_isViewPlayerBit; }
            set { _isViewPlayerBit = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)value; }
        }

        // プレイヤーから攻撃を受けた
        public bool IsAttackedPlayer
        {
            // Follows the same rule as IsViewPlayer: Reset and Copy clear it, and
            // ResetCommonProcessing clears it only when resetFlag is true.
            get { return (bool)_isAttackedPlayerBit; }
            set { _isAttackedPlayerBit = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)value; }
        }

        // ミニマップフラグ
        public bool IsMinimap
        {
            // Cleared unconditionally by Reset, ResetCommonProcessing and Copy.
            get { return (bool)_isMinimapBit; }
            set { _isMinimapBit = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)value; }
        }

        // プレイヤーから逃げるフラグ
        public bool IsEscapePlayer
        {
            // Copy keeps the source enemy's value. ResetCommonProcessing and Reset clear it.
            get { return (bool)_isEscapePlayerBit; }
            set { _isEscapePlayerBit = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)value; }
        }

        // 危険な相手を回避
        public bool IsDangerEscape
        {
            // Copy keeps the source enemy's value. ResetCommonProcessing and Reset clear it.
            get { return (bool)_isDangerEscapeBit; }
            set { _isDangerEscapeBit = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)value; }
        }

        // BIT行動フラグ1
        public bool IsBitParam1
        {
            // This slot is shared: IsRevelation/RevelationFlag and IsSteal/StealFlag read and
            // write the same _bitParam1Bit. Setting any one of them changes what all the others
            // report.
            get { return (bool)_bitParam1Bit; }
            set { _bitParam1Bit = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)value; }
        }

        // BIT行動フラグ → 変装
        public bool IsRevelation
        {
            // A get-only view of _bitParam1Bit. Writes go through the set-only RevelationFlag
            // below.
            get { return (bool)_bitParam1Bit; }
        }

        // BIT行動フラグ → 変装
        public bool RevelationFlag
        {
            set { _bitParam1Bit = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)value; }
        }

        // BIT行動フラグ → 盗み
        public bool IsSteal
        {
            // Another get-only view of the same _bitParam1Bit. StealFlag is its set-only partner,
            // so the bit's meaning depends on which behaviour reads it.
            get { return (bool)_bitParam1Bit; }
        }

        // BIT行動フラグ → 盗み
        public bool StealFlag
        {
            set { _bitParam1Bit = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)value; }
        }

        // BIT行動フラグ2
        public bool IsBitParam2
        {
            // Slots 2 to 8 carry no fixed meaning here. Reset, ResetCommonProcessing and Copy all
            // clear them to false.
            get { return (bool)_bitParam2Bit; }
            set { _bitParam2Bit = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)value; }
        }

        // BIT行動フラグ3
        public bool IsBitParam3
        {
            get { return (bool)_bitParam3Bit; }
            set { _bitParam3Bit = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)value; }
        }

        // BIT行動フラグ4
        public bool IsBitParam4
        {
            get { return (bool)_bitParam4Bit; }
            set { _bitParam4Bit = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)value; }
        }

        // BIT行動フラグ5
        public bool IsBitParam5
        {
            get { return (bool)_bitParam5Bit; }
            set { _bitParam5Bit = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)value; }
        }

        // BIT行動フラグ6
        public bool IsBitParam6
        {
            get { return (bool)_bitParam6Bit; }
            set { _bitParam6Bit = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)value; }
        }

        // BIT行動フラグ7
        public bool IsBitParam7
        {
            get { return (bool)_bitParam7Bit; }
            set { _bitParam7Bit = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)value; }
        }

        // BIT行動フラグ8
        public bool IsBitParam8
        {
            get { return (bool)_bitParam8Bit; }
            set { _bitParam8Bit = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)value; }
        }

        // FLOAT行動1
        public float floatParam1
        {
            // The four float slots are zeroed by Reset, ResetCommonProcessing and Copy. Nothing in
            // this class reads them.
            get { return (float)_floatParam1; }
            set { _floatParam1 = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)value; }
        }

        // FLOAT行動2
        public float floatParam2
        {
            get { return (float)_floatParam2; }
            set { _floatParam2 = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)value; }
        }

        // FLOAT行動3
        public float floatParam3
        {
            get { return (float)_floatParam3; }
            set { _floatParam3 = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)value; }
        }

        // FLOAT行動4
        public float floatParam4
        {
            get { return (float)_floatParam4; }
            set { _floatParam4 = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)value; }
        }

        // INT行動1
        public int intParam1
        {
            // The four int slots are zeroed by Reset, ResetCommonProcessing and Copy. Nothing in
            // this class reads them.
            get { return (int)_intParam1; }
            set { _intParam1 = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)value; }
        }

        // INT行動2
        public int intParam2
        {
            get { return (int)_intParam2; }
            set { _intParam2 = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)value; }
        }

        // INT行動3
        public int intParam3
        {
            get { return (int)_intParam3; }
            set { _intParam3 = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)value; }
        }

        // INT行動4
        public int intParam4
        {
            get { return (int)_intParam4; }
            set { _intParam4 = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)value; }
        }

        // ====================
        // すぐに使用するMethodの定義
        // ====================

        // 睡眠
        public override bool UpdateSleep(int value)
        {
            // Every Update override below calls ClearSleepParalysis(false) first, before any check
            // of its own. Here sleep is applied only when neither dormancy nor deep sleep is
            // active, and the result tells the caller whether it took. For example, with
            // deepSleepRateCount 3 nothing changes and false is returned.
            ClearSleepParalysis(false);

            if (dormantRateCount == 0 && deepSleepRateCount == 0)
            {
                sleepRateCount = value;

                return true;
            }

            return false;
        }

        // 深い眠り
        public override bool UpdateDeepSleep(int value)
        {
            // Mirrors UpdateSleep: deep sleep is blocked by dormancy or by ordinary sleep, and
            // false is returned in that case.
            ClearSleepParalysis(false);

            if (dormantRateCount == 0 && sleepRateCount == 0)
            {
                deepSleepRateCount = value;

                return true;
            }

            return false;
        }

        // 休眠
        public override bool UpdateDormant(int value)
        {
            // Dormancy overrides both sleep kinds by zeroing their counters. It therefore always
            // succeeds, which is also how a sleeping enemy is moved into dormancy.
            ClearSleepParalysis(false);

            dormantRateCount      = value;
            sleepRateCount        = 0;
            deepSleepRateCount    = 0;

            return true;
        }

        // 束縛
        public override bool UpdateBind(int value)
        {
            // Like most of the overrides below, this overwrites the counter with value whatever it
            // held before and always returns true. A smaller value can therefore shorten an effect
            // that is already running.
            ClearSleepParalysis(false);

            bindRateCount = value;

            return true;
        }

        // 気絶
        public override bool UpdateStun(int value)
        {
            ClearSleepParalysis(false);

            stunRateCount = value;

            return true;
        }

        // 毒
        public override bool UpdatePoison(int value)
        {
            ClearSleepParalysis(false);

            poisonRateCount = value;

            return true;
        }

        // 麻痺
        public override bool UpdateParalysis(int value)
        {
            ClearSleepParalysis(false);

            paralysisRateCount = value;

            return true;
        }

        // 盲目
        public override bool UpdateBlind(int value)
        {
            ClearSleepParalysis(false);

            blindRateCount = value;

            return true;
        }

        // 幻惑
        public override bool UpdateHallucinatory(int value)
        {
            // A local alias used only for the cast to EnemyClass further down.
            DATA enemy = this;

            ClearSleepParalysis(false);

            // The turn-around only happens when the enemy is not already hallucinating. Renewing
            // an active effect just overwrites the counter.
            if (hallucinatoryRateCount == 0)
            {
                // The enemy's tile is looked up at position.x, position.y. A room number of 0 or a
                // nonzero door bit makes the enemy reverse its direction and retarget to an exit
                // pathway.
                if ((MapManager.Instance.mapArray[position.x, position.y].roomNo == 0) || (MapManager.Instance.mapArray[position.x, position.y].isDoorBit != 0))
                {
                    direction = DirectionHelper.InvertDirection(direction);
                    ((EnemyClass)(object)enemy).SetTargetToExitPathway();
                }
            }

            // Written whether or not the turn-around above ran.
            hallucinatoryRateCount = value;

            return true;
        }

        // 混乱
        public override bool UpdateConfuse(int value)
        {
            ClearSleepParalysis(false);

            confuseRateCount = value;

            return true;
        }

        // 石化
        public override bool UpdatePetrification(int value)
        {
            ClearSleepParalysis(false);

            petrificationRateCount = value;

            return true;
        }

        // 弱体化
        public override bool UpdateWeakened(int value)
        {
            ClearSleepParalysis(false);

            weakenedRateCount = value;

            return true;
        }

        // 力UP
        public override bool UpdatePowerUp(int value, float val = 0)
        {
            ClearSleepParalysis(false);

            powerUpRateCount = value;
            // A val of 0 stands for "use the default" and becomes 2f. For example,
            // UpdatePowerUp(5) stores powerUpValue 2, while UpdatePowerUp(5, 1.5f) stores 1.5.
            powerUpValue = (val == 0) ? 2f : val;

            return true;
        }

        // 力DOWN
        public override bool UpdatePowerDown(int value)
        {
            ClearSleepParalysis(false);

            powerDownRateCount = value;

            return true;
        }

        // 狂戦士
        public override bool UpdateBerserk(int value)
        {
            ClearSleepParalysis(false);

            berserkRateCount = value;

            return true;
        }

        // 守護
        public override bool UpdateProtect(int value)
        {
            ClearSleepParalysis(false);

            protectRateCount = value;

            return true;
        }

        // 沈黙
        public override bool UpdateSilence(int value)
        {
            ClearSleepParalysis(false);

            silenceRateCount = value;

            return true;
        }

        // 貝殻
        public override bool UpdateShell(int value)
        {
            ClearSleepParalysis(false);

            shellRateCount = value;

            return true;
        }

        // 隠密
        public override bool UpdateSneak(int value)
        {
            ClearSleepParalysis(false);

            sneakRateCount = value;

            return true;
        }

        // 透明
        public override bool UpdateInvisible(int value)
        {
            ClearSleepParalysis(false);

            invisibleRateCount = value;

            return true;
        }

        // 回復
        public override bool UpdateRegen(int value)
        {
            ClearSleepParalysis(false);

            regenRateCount = value;

            return true;
        }

        // 加速
        public override bool UpdateHaste(int value)
        {
            ClearSleepParalysis(false);

            // Traced cases. With value 5 and slowRateCount 3, haste and slow cancel each other.
            // With slowRateCount 0 and hasteRateCount 2, haste becomes 5. With hasteRateCount 7,
            // nothing changes. A value of 0 or less leaves everything as it is.
            if (value > 0)
            {
                if (slowRateCount > 0)
                {
                    // Applying haste to a slowed enemy does not add haste. It clears both effects
                    // and the agility counter, returning the enemy to normal speed.
                    hasteRateCount = 0;
                    slowRateCount  = 0;
                    agilityCounter = 0;
                    return true;
                }
                else
                {
                    if (hasteRateCount < value)
                    {
                        hasteRateCount = value;
                        // Only a longer haste replaces the current one. An enemy with agility
                        // under 100 also has turnCounter forced to 1.
                        if (agility < 100)
                        {
                            turnCounter = 1;
                        }
                        return true;
                    }
                }
            }

            // Reached when value is 0 or less, or when it does not exceed the current haste.
            // Nothing changes, yet true is still returned, so the result does not show whether
            // haste was applied.
            return true;
        }

        // 減速
        public override bool UpdateSlow(int value)
        {
            ClearSleepParalysis(false);

            // Mirrors UpdateHaste: slow on a hasted enemy cancels both effects, and otherwise only
            // a longer slow replaces the current one. Every path returns true. Unlike haste,
            // turnCounter is never touched here.
            if (value > 0)
            {
                if (hasteRateCount > 0)
                {
                    hasteRateCount = 0;
                    slowRateCount  = 0;
                    agilityCounter = 0;
                    return true;
                }
                else
                {
                    if (slowRateCount < value)
                    {
                        slowRateCount = value;
                        return true;
                    }
                }
            }

            return true;
        }

        // 無敵
        public override bool UpdateInvincible(int value)
        {
            ClearSleepParalysis(false);

            invincibleRateCount = value;

            return true;
        }

        // 鎮静化
        public override bool UpdateSleepParalysis(int value)
        {
            // The base class decides whether the effect applies. This override only adds the
            // redraw step when the base reports success.
            bool res = base.UpdateSleepParalysis(value);

            if (res)
            {
                try
                {
                    bool isPlayerView = false;
                    // プレイヤーの位置
                    if (MapManager.Instance.mapArray[position.x, position.y].isViewmapBit != 0)
                    {
                        isPlayerView = true;
                    }

                    // Any exception from the map lookup or from ShowEnemy is discarded, so the
                    // base result is still returned.
                    GameManager.instance.ShowEnemy(EnemyManager.Instance.enemyClasses[enemyNo], enemyNo, isPlayerView);
                }
                catch
                { }
            }

            return res;
        }

        // 最後にアタックしたのがプレイヤーかどうか
        public bool IsLastAttackedPlayer { get; set; }

        // ====================
        // パラメーター
        // ====================

        /// <summary>
        /// リセット処理
        /// </summary>
        public override void Reset()
        {
            // The base reset runs first, then the enemy-specific fields return to zero, false or
            // NONE. _enemyNo and the three fang-plus values are left as they were.
            base.Reset();

            _elementType            = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
            _excelId                = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
            _mimeticExcelId         = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
            _haveItemNo             = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
            _haveExperience         = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
            _haveFangNo             = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
            _haveFangLevel          = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
            // Clears the existing POINT rather than replacing it, which relies on the instance
            // created in the constructor.
            _targetPosition.Clear();
            _turnExecuteCount       = 0;
            _moveStopCounter        = 0;
            _moveWaitCounter        = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
            _actionMode             = ACTION_MODE.NONE;
            _isViewPlayerBit        = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)false;
            _isAttackedPlayerBit    = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)false;
            _isMinimapBit           = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)false;
            _isEscapePlayerBit      = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)false;
            _isDangerEscapeBit      = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)false;
            _bitParam1Bit           = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)false;
            _bitParam2Bit           = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)false;
            _bitParam3Bit           = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)false;
            _bitParam4Bit           = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)false;
            _bitParam5Bit           = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)false;
            _bitParam6Bit           = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)false;
            _bitParam7Bit           = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)false;
            _bitParam8Bit           = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)false;
            _floatParam1            = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)0;
            _floatParam2            = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)0;
            _floatParam3            = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)0;
            _floatParam4            = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)0;
            _intParam1              = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
            _intParam2              = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
            _intParam3              = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
            _intParam4              = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;

            // The auto-property is reset here and also in ResetCommonProcessing and Copy.
            IsLastAttackedPlayer = false;
        }

        /// <summary>
        /// リセット処理（共通）
        /// </summary>
        /// <param name="excelEnemyData"></param>
        /// <param name="resetFlag">初期化フラグ</param>
        public void ResetCommonProcessing(ExcelEnemys.Enemy excelEnemyData, bool resetFlag)
        {
            // Fills the stats from the table row at level 1, with 100 tactical points and no gold.
            // The map can be null, in which case inRoomNo keeps its old value. position must
            // already hold the enemy's tile, because inRoomNo and the target position are both
            // read from it.
            MapManager map = MapManager.Instance;

            // 向き
            direction   = DIRECTION.SOUTH;

            // 行動カウンタ
            agilityCounter = 0;

            // 敵レベル
            level       = 1;
            // HP
            hitPoint    = excelEnemyData.hitPoint;
            // 最大HP
            MaxHitPoint = excelEnemyData.hitPoint;

            // 戦術ポイント
            tacticalPoint = 100;

            // 攻撃力
            attack      = excelEnemyData.attackAdjust;
            // 防御力
            defense     = excelEnemyData.defenseAdjust;
            // 素早さの順番
            agility     = excelEnemyData.agility;

            // ゴールド
            gold        = 0;

            // 部屋番号を記憶
            if (map != null)
            {
                // Indexing mapArray by position means the coordinates must lie inside the map when
                // a map exists.
                inRoomNo = map.mapArray[position.x, position.y].roomNo;
            }

            // ターンカウンタ
            turnCounter = 0;

            // ターンフラグ
            IsActiveTurn = false;

            // 初期化を行う場合
            if (resetFlag == true)
            {
                // Ailments are cleared before the sleep rolls below, so the rolls start from a
                // clean state.
                ResetStatusAilment();

                // Starting sleep is only rolled in the scene named "03_Game". Every other scene
                // starts the enemy fully awake.
                switch (UnityEngine.Application.loadedLevelName)
                {
                    case "03_Game": // Gameで行う

                        // 睡眠状態にするか?
                        if(excelEnemyData.sleepRate != 0)
                        {
                            // 継続して睡眠
                            if(excelEnemyData.sleepRate == Calculation.ContinuousState)
                            {
                                // 60％の確率で睡眠状態にする
                                if(RogueDataManager.Random.Probability(60))
                                {
                                    // When the row's sleepRate is the continuous marker, sleep is
                                    // itself a roll through Probability(60). Any other nonzero
                                    // sleepRate is copied straight into the counter with no roll.
                                    sleepRateCount = Calculation.ContinuousState;
                                }
                            }
                            else
                            {
                                sleepRateCount = excelEnemyData.sleepRate; 
                            }
                        }

                        // 深い眠りにするか?
                        if(excelEnemyData.deepsleepRate != 0)
                        {
                            // 継続して深い眠り
                            if(excelEnemyData.deepsleepRate == Calculation.ContinuousState)
                            {
                                // The continuous marker always applies continuous deep sleep, with
                                // no roll.
                                deepSleepRateCount = Calculation.ContinuousState;
                            }
                            else if(RogueDataManager.Random.Probability(excelEnemyData.deepsleepRate))
                            {
                                // For any other rate, the value does double duty: first as the
                                // chance passed to Probability, then as the input to
                                // Calculation.RandomRate that sets the counter. For example, a
                                // rate of 30 is rolled as Probability(30).
                                deepSleepRateCount = Calculation.RandomRate(excelEnemyData.deepsleepRate);
                            }
                        }

                        // The extraData checks are substring tests applied in order, so the last
                        // match wins. "s" forces continuous sleep, "d" forces continuous deep
                        // sleep, and "a" then clears both. For example, extraData "sa" leaves the
                        // enemy awake.
                        if(excelEnemyData.extraData.Contains("s"))
                        {
                            sleepRateCount = Calculation.ContinuousState;
                        }
                        if(excelEnemyData.extraData.Contains("d"))
                        {
                            deepSleepRateCount = Calculation.ContinuousState;
                        }
                        if(excelEnemyData.extraData.Contains("a"))
                        {
                            sleepRateCount = 0;
                            deepSleepRateCount = 0;
                        }

                        break;

                    default:
                        // Both sleep counters are zeroed here in case anything else set them.
                        sleepRateCount = 0;
                        deepSleepRateCount = 0;

                        break;
                }
            }

            // These plain int and bool values are stored through the obscured types' implicit
            // conversions. This block runs whether or not resetFlag is set.
            _elementType        = (int)Element.GetType(excelEnemyData.property);
            _excelId            = excelEnemyData.id;
            _mimeticExcelId     = excelEnemyData.id;
            // このクラスではアイテムは落とさない
            _haveItemNo         = 0;
            _haveExperience     = excelEnemyData.experience;
            _haveFangNo         = 0;
            _haveFangLevel      = 0;

            // The enemy starts by targeting its own tile, so it has no destination to move toward
            // yet.
            _targetPosition.Set(position);
            _turnExecuteCount   = 0;
            _moveStopCounter    = 0;
            _moveWaitCounter    = excelEnemyData.moveWaitCounter;
            _actionMode         = ACTION_MODE.NONE;
            // Keeping these two flags when resetFlag is false lets a re-initialised enemy go on
            // remembering the player.
            if (resetFlag == true)
            {
                _isViewPlayerBit = false;
                _isAttackedPlayerBit = false;
            }
            _isMinimapBit       = false;
            _isEscapePlayerBit  = false;
            _isDangerEscapeBit  = false;
            _bitParam1Bit       = false;
            _bitParam2Bit       = false;
            _bitParam3Bit       = false;
            _bitParam4Bit       = false;
            _bitParam5Bit       = false;
            _bitParam6Bit       = false;
            _bitParam7Bit       = false;
            _bitParam8Bit       = false;
            _floatParam1        = 0f;
            _floatParam2        = 0f;
            _floatParam3        = 0f;
            _floatParam4        = 0f;
            _intParam1          = 0;
            _intParam2          = 0;
            _intParam3          = 0;
            _intParam4          = 0;

            IsLastAttackedPlayer = false;
        }

        /// <summary>
        /// コピー
        /// </summary>
        /// <param name="target">コピー元</param>
        /// <param name="excelEnemyData">Excelデータ</param>
        public void Copy(DATA target, ExcelEnemys.Enemy excelEnemyData)
        {
            // The base copy runs first. The rest mixes values from the source enemy with values
            // from the given table row.
            base.Copy(target);

            // From the source enemy: element type, mimetic id, experience, target, action mode and
            // both escape flags. From the table row: excelId and moveWaitCounter. Items, fang
            // number and level, counters, and all generic slots are cleared.
            _elementType    = target.elementType;
            _excelId        = excelEnemyData.id;
            _mimeticExcelId = target.mimeticExcelId;

            // このクラスではアイテムは落とさない
            _haveItemNo     = 0;
            _haveExperience = target.haveExperience;
            _haveFangNo     = 0;
            _haveFangLevel  = 0;

            // Writes the source enemy's target into this enemy's own POINT through Set, instead of
            // assigning the source's field.
            _targetPosition.Set(target.targetPosition);
            _turnExecuteCount   = 0;
            _moveStopCounter    = 0;
            _moveWaitCounter    = excelEnemyData.moveWaitCounter;
            _actionMode         = target.actionMode;
            // The player-awareness flags always start cleared on a copy, whatever the source enemy
            // had.
            _isViewPlayerBit    = false;
            _isAttackedPlayerBit= false;
            _isMinimapBit       = false;
            _isEscapePlayerBit  = target.IsEscapePlayer;
            _isDangerEscapeBit  = target.IsDangerEscape;
            _bitParam1Bit       = false;
            _bitParam2Bit       = false;
            _bitParam3Bit       = false;
            _bitParam4Bit       = false;
            _bitParam5Bit       = false;
            _bitParam6Bit       = false;
            _bitParam7Bit       = false;
            _bitParam8Bit       = false;
            _floatParam1        = 0f;
            _floatParam2        = 0f;
            _floatParam3        = 0f;
            _floatParam4        = 0f;
            _intParam1          = 0;
            _intParam2          = 0;
            _intParam3          = 0;
            _intParam4          = 0;

            IsLastAttackedPlayer = false;
        }

        /// <summary>
        /// These Get methods return the same values as the matching property getters. The values
        /// only pass through the obscured conversion on the way out.
        /// </summary>
        public int GetEnemyNo()
        {
            return _enemyNo;
        }

        public int GetElementType()
        {
            return (int)_elementType;
        }

        public int GetExcelId()
        {
            return (int)_excelId;
        }

        //! ボス
        public bool GetIsBoss()
        {
            // Uses the same 5000 to 5999 range as IsBoss.
            return (5000 <= (int)_excelId && (int)_excelId < 6000) ? true : false;
        }

        public int GetMimeticExcelId()
        {
            return (int)_mimeticExcelId;
        }

        public int GetHaveItemNo()
        {
            return (int)_haveItemNo;
        }

        public int GetHaveExperience()
        {
            return (int)_haveExperience;
        }

        public int GetHaveFangNo()
        {
            return (int)_haveFangNo;
        }

        public int GetHaveFangLevel()
        {
            return (int)_haveFangLevel;
        }

        public int GetHaveFangPlusHp()
        {
            return (int)_haveFangPlusHp;
        }

        public int GetHaveFangPlusAttack()
        {
            return (int)_haveFangPlusAttack;
        }

        public int GetHaveFangPlusDefense()
        {
            return (int)_haveFangPlusDefense;
        }

        /// <summary>
        /// Returns the held POINT itself rather than building a new one.
        /// </summary>
        public POINT GetTargetPosition()
        {
            return _targetPosition;
        }

        public int GetTurnExecuteCount()
        {
            return _turnExecuteCount;
        }

        public int GetMoveStopCounter()
        {
            return _moveStopCounter;
        }

        public int GetMoveWaitCounter()
        {
            return (int)_moveWaitCounter;
        }

        public ACTION_MODE GetActionMode()
        {
            return _actionMode;
        }

        public bool GetIsViewPlayer()
        {
            return (bool)_isViewPlayerBit;
        }

        public bool GetIsAttackedPlayer()
        {
            return (bool)_isAttackedPlayerBit;
        }

        public bool GetIsMinimap()
        {
            return (bool)_isMinimapBit;
        }

        public bool GetIsEscapePlayer()
        {
            return (bool)_isEscapePlayerBit;
        }

        public bool GetIsBitParam1()
        {
            return (bool)_bitParam1Bit;
        }

        //! 変装
        public bool GetIsRevelation()
        {
            return (bool)_bitParam1Bit;
        }

        //! 盗む
        public bool GetIsSteal()
        {
            // Also reads _bitParam1Bit, so it agrees with GetIsRevelation.
            return (bool)_bitParam1Bit;
        }

        public bool GetIsBitParam2()
        {
            return (bool)_bitParam2Bit;
        }

        public bool GetIsBitParam3()
        {
            return (bool)_bitParam3Bit;
        }

        public bool GetIsBitParam4()
        {
            return (bool)_bitParam4Bit;
        }

        public bool GetIsBitParam5()
        {
            return (bool)_bitParam5Bit;
        }

        public bool GetIsBitParam6()
        {
            return (bool)_bitParam6Bit;
        }

        public bool GetIsBitParam7()
        {
            return (bool)_bitParam7Bit;
        }

        public bool GetIsBitParam8()
        {
            return (bool)_bitParam8Bit;
        }

        /// <summary>
        /// Returns the raw float slot, which is 0 after any of the reset paths.
        /// </summary>
        public float GetFloatParam1()
        {
            return (float)_floatParam1;
        }

        public float GetFloatParam2()
        {
            return (float)_floatParam2;
        }

        public float GetFloatParam3()
        {
            return (float)_floatParam3;
        }

        public float GetFloatParam4()
        {
            return (float)_floatParam4;
        }

        /// <summary>
        /// Returns the raw int slot, which is 0 after any of the reset paths.
        /// </summary>
        public int GetIntParam1()
        {
            return (int)_intParam1;
        }

        public int GetIntParam2()
        {
            return (int)_intParam2;
        }

        public int GetIntParam3()
        {
            return (int)_intParam3;
        }

        public int GetIntParam4()
        {
            return (int)_intParam4;
        }
    }
}
