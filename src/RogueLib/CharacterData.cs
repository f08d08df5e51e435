/*
 * Holds the state shared by the character classes derived from it in a turn-based dungeon game.
 * That state covers position, stats, gold, turn bookkeeping and one counter per status effect. All
 * of it is stored in CodeStage ObscuredInt and ObscuredBool fields and exposed through plain int
 * and bool properties and Get methods. Most statuses follow the same pattern: a counter, an Is
 * check that is true while the counter is above zero, a Digestion method that passes the counter
 * by reference to Calculation.newStateRateCount, an Update method that grants the status, and a
 * Clear method that zeroes it. Damage flows through AddDamage(from, damage), which calls the
 * abstract FromAttacked, then the subclass's AddDamage(DamageInfo), then the attacker's
 * OnKillEntity when that reports a kill. Gold limits and room lookups read shared game state
 * through MapManager.Instance.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace RogueLib {
    /// <summary>
    /// Abstract base class. Subclasses supply Type, Name, WalkFlyType and the abstract actions
    /// below. This class keeps every numeric value and the rules for granting, stacking and
    /// clearing statuses.
    /// </summary>
    public abstract class CharacterData {

        /// <summary>
        /// AddDamage compares this with CharacterType.Enemy on both sides of a hit to find
        /// enemy-versus-enemy damage for the pvpData tallies.
        /// </summary>
        abstract public CharacterType Type { get; }

        //キャラクターの名前
        abstract public string Name { get; }

        //歩行・飛行の種別
        abstract public WALKFLY WalkFlyType { get; }

        //共通フィールド
        
        private POINT       _position;      //キャラクターの位置
        private DIRECTION   _direction;     //キャラクターの方向を表すフィールド
        private ObscuredInt _level;         //キャラクターのレベル
        private ObscuredInt _hitPoint;      //キャラクターの体力（HPはHit Pointの略
        private ObscuredInt _maxHitPoint;   //最大体力
        private ObscuredInt _tacticalPoint; //戦術ポイント
        private ObscuredInt _attack;        //キャラクターの攻撃値
        private ObscuredInt _defense;       //キャラクターの防御値
        private ObscuredInt _agility;       //キャラクターの素早さ
        /// <summary>
        /// Holds the leftover below 100 after CalculateTurnCount turns accumulated speed into whole
        /// turns. RetryTurn may zero it or add half of agility to it.
        /// </summary>
        private ObscuredInt _agilityCounter;//素早さのカウンタ
        private ObscuredInt _gold;          //キャラクターの所持金
        private ObscuredInt _inRoomNo;      //キャラクターの居る部屋
        /// <summary>
        /// Whole actions for the current round. CalculateTurnCount and ResetHasteSlowTurnCounter
        /// overwrite it, and RetryTurn doubles or halves it.
        /// </summary>
        private ObscuredInt _turnCounter;   //キャラクターの手番カウント数
        /// <summary>
        /// ResetHasteSlowTurnCounter reads this to choose between an agility-based turn count and
        /// zero. Reset and Copy both set it to false.
        /// </summary>
        private ObscuredBool _isActiveTurnBit;//ターンを消費するかどうかを設定するビット列フラグ    
        private ObscuredBool _nextAttackMustHitBit;//次の攻撃は必ず命中する
        private ObscuredBool _nextAttackMustCriticalBit;//次の攻撃は必ず必中する

        //状態異常系のレート(0で発動していない)
        private ObscuredInt _sleepRateCount;            //眠っている
        /// <summary>
        /// Deep sleep outranks plain sleep. Granting deep sleep zeroes _sleepRateCount, and
        /// UpdateSleep refuses while this counter is non-zero.
        /// </summary>
        private ObscuredInt _deepSleepRateCount;        //熟睡している
        /// <summary>
        /// Dormancy outranks both sleep counters. UpdateDormant zeroes them, and neither sleep can
        /// be granted while this counter is non-zero. WakedUp leaves it untouched.
        /// </summary>
        private ObscuredInt _dormantRateCount;          //休眠している
        private ObscuredInt _bindRateCount;             //拘束されている
        private ObscuredInt _bind2RateCount;            //変な束縛がされている
        private ObscuredInt _stunRateCount;             //スタンしている
        private ObscuredInt _poisonRateCount;           //毒におかされている
        private ObscuredInt _paralysisRateCount;        //麻痺している
        private ObscuredInt _blindRateCount;            //盲目である
        private ObscuredInt _hallucinatoryRateCount;    //幻影によって惑わされている
        private ObscuredInt _confuseRateCount;          //混乱している
        private ObscuredInt _petrificationRateCount;    //石化している

        private ObscuredInt _weakenedRateCount;         //弱体化している

        private ObscuredInt _powerUpRateCount;          //攻撃力が上がっている
        /// <summary>
        /// Multiplier paired with _powerUpRateCount. UpdatePowerUp sets it, using 1.5 when given 0,
        /// and ClearPowerUp sets it to 0.
        /// </summary>
        private ObscuredFloat _powerUpValue;            //powerUpの値
        private ObscuredInt _powerDownRateCount;        //攻撃力が下がっている

        private ObscuredInt _berserkRateCount;          //狂戦士化している
        private ObscuredInt _protectRateCount;          //守護構えしている
        private ObscuredInt _silenceRateCount;          //沈黙の罠が発動している
        private ObscuredInt _silence2RateCount;         //変な沈黙の罠が発動している
        private ObscuredInt _shellRateCount;            //殻に閉じこもっている
        private ObscuredInt _sneakRateCount;            //隠れている
        private ObscuredInt _invisibleRateCount;        //姿が見えないようになっている

        private ObscuredInt _regenRateCount;            //常時HP回復の効果を得ている
        private ObscuredInt _hasteRateCount;            //加速している
        private ObscuredInt _slowRateCount;             //減速している
        private ObscuredInt _invincibleRateCount;       //不死性状態である

        /// <summary>
        /// Granting this state first runs ResetStatusAilment, so it replaces the ailments that
        /// method clears rather than adding to them.
        /// </summary>
        private ObscuredInt _sleepParalysisRateCount;   //夢痺

        private ObscuredInt _keepBraveRateCount;        //気張る

        //具象クラスで実装する処理
        public abstract void Update();
        /// <summary>
        /// MoveToFromLua reaches this method, with its integer flag turned into the damaged
        /// argument.
        /// </summary>
        public abstract void MoveTo(POINT to, bool damaged = false);
        /// <summary>
        /// Both damage entry points below call this on the defender with the attacker, before any
        /// damage is applied.
        /// </summary>
        public abstract void FromAttacked(CharacterData from);
        /// <summary>
        /// AddDamage(from, damage) reads a true result from this as "the hit killed the character"
        /// and then credits the kill to the attacker.
        /// </summary>
        public abstract bool AddDamage(DamageInfo damage);
        /// <summary>
        /// AddDamageNoAfterCheck(from, damage) reaches this method and then checks IsDead itself,
        /// instead of using a return value.
        /// </summary>
        public abstract void AddDamageNoAfterCheck(DamageInfo damage);
        /// <summary>
        /// AddDamageAfterCheck calls this on the attacker, with the defender as target, only while
        /// the defender is still alive.
        /// </summary>
        public abstract void OnAfterDamaged(CharacterData target);
        /// <summary>
        /// Both damage paths below call this on the attacker with the defeated character, except
        /// for the explosion case in AddDamage.
        /// </summary>
        public abstract void OnKillEntity(CharacterData target);
        /// <summary>
        /// IsProtectedFromLua passes its string straight to this method.
        /// </summary>
        public abstract bool IsProtected(string element);
        public abstract ELEMENT.TYPE GetElement();
        public abstract void UpdateStatusIcon();
        public abstract void SkipTurn(int n);

        //コンストラクタ
        public CharacterData() {
            //フィールド生成
            _position = new POINT();
        }

        //KeyロックのためPropertyに修正
        //座標を取得する。
        public POINT position {
            // Reset clears this field in place, and Copy reads its x and y to look up the room. A
            // position must therefore be set before Copy is called.
            get { return _position; }
            set { _position = value; }
        }

        //方向を取得する。
        public DIRECTION direction {
            get { return _direction; }
            set { _direction = value; }
        }

        //レベルを取得する。
        public int level {
            get { return _level; }
            set { _level = value; }
        }

        //生存しているかどうかを取得する。
        public bool IsDead {
            // HP of zero or below counts as dead. A character just Reset has HP 0, so it reads as
            // dead until HP is set, and AddDamage returns true at once for it.
            get { return _hitPoint <= 0; }
        }    
        
        //現在の体力を取得する。
        public int hitPoint {
            // The setter stores the value as given, with no clamp to 0 or to maxHitPoint. Use
            // AddHitPoint for a clamped change.
            get { return _hitPoint; }
            set { _hitPoint = value; }
        }

        /// <summary>
        /// Adds value to HP (a negative value is damage) and keeps the result inside 0 to
        /// maxHitPoint. The return is the change actually made, which callers can use instead of
        /// the requested amount.
        /// </summary>
        public virtual int AddHitPoint(int value) {
            int oldHP = _hitPoint;
            _hitPoint += value;
            // Returns the amount HP actually changed. Example: HP 5 with -8 is clamped to 0 and
            // returns -5. HP 90 of 100 with +20 returns 10.
            if (_hitPoint < 0) {
                _hitPoint = 0;
                return -oldHP;
            } else if (_hitPoint > _maxHitPoint ) {
                // If HP was already above the maximum, for example 120 of 100 after a raw hitPoint
                // write, a +5 heal returns 100 - 120 = -20. A heal can therefore report a negative
                // change.
                _hitPoint = _maxHitPoint;
                return _hitPoint - oldHP;
            } else {
                // Inside the range the request is returned unchanged. HP 95 of 100 with +5 lands
                // exactly on the maximum and returns 5, and a value of 0 returns 0.
                return value;
            }
        }

        //最大体力を取得する
        public int maxHitPoint {
            // Read-only view of the maximum. The matching setter is the separate, write-only
            // MaxHitPoint property below.
            get { return _maxHitPoint; }
        }

        //最大体力をセットする
        public virtual int MaxHitPoint {
            // Stores the maximum as given. Unlike AddMaxHitPoint, it neither caps at 32767 nor
            // lowers a current HP that now exceeds the new maximum.
            set { _maxHitPoint = value; }
        }

        public void SetMaxHitPoint(int val) {
            // Makes the same raw write as the MaxHitPoint setter. Because this method is not
            // virtual, a subclass override of MaxHitPoint does not run here.
            _maxHitPoint = val;
        }

        /// <summary>
        /// Raises or lowers the maximum. Only a positive value heals: by the same amount when
        /// recoverHP is set, or to the new maximum when recoverHPMax is set, and recoverHPMax takes
        /// priority. Example: HP 40 of 50 with value 10 and the defaults gives HP 50 of 60. With
        /// recoverHP false it gives HP 40 of 60.
        /// </summary>
        public virtual void AddMaxHitPoint(int value, bool recoverHP = true, bool recoverHPMax = false) {
            //最大HPが増加する場合
            if (value > 0) {
                int diff = value;
                //HPを全回復させる場合
                if (recoverHPMax) {
                    // Sets HP to the new maximum, including the increase added below, so this is
                    // a full heal to the new maximum.
                    _hitPoint = _maxHitPoint + value;
                }
                //現在HPを増加分だけ回復させる場合
                else if (recoverHP) {
                    _hitPoint += diff;
                }
            }
            //最大HPに加算
            _maxHitPoint += value;
            // Caps the maximum at 32767. Example: a maximum of 32760 plus 20 becomes 32767. With
            // recoverHP, an HP of 32760 first goes to 32780, and the check below then pulls it
            // down to 32767.
            if (_maxHitPoint > 32767) {
                _maxHitPoint = 32767;
            }
            //現在HPは最大HPを超えない
            if (_hitPoint > _maxHitPoint) {
                // Also handles a negative value. A maximum of 50 with -20 becomes 30, and an HP of
                // 45 is cut to 30.
                _hitPoint = _maxHitPoint;
            }
        }

        //戦術ポイントを取得する
        public int tacticalPoint {
            get { return _tacticalPoint; }
            set { _tacticalPoint = value; }
        }

        /// <summary>
        /// Adds tactical points and clamps the total to 0..1000, with no return value. Example: 950
        /// plus 80 gives 1000, and 30 minus 50 gives 0.
        /// </summary>
        public void AddTacticalPoint(int value) {
            _tacticalPoint += value;
            if (_tacticalPoint < 0) {
                _tacticalPoint = 0;
            } else if (_tacticalPoint > 1000) {
                _tacticalPoint = 1000;
            }
        }

        //攻撃力を取得する
        public int attack {
            get { return _attack; }
            set { _attack = value; }
        }

        //防御力を取得する
        public int defense {
            get { return _defense; }
            set { _defense = value; }
        }

        //素早さを取得する
        public int agility {
            // Reset sets agility to 100. That value makes ResetHasteSlowTurnCounter give
            // turnCounter 1. RetryTurn adds half of it to the remainder in one case.
            get { return _agility; }
            set { _agility = value; }
        }

        //素早さカウンタを取得する
        public int agilityCounter {
            get { return _agilityCounter; }
            set { _agilityCounter = value; }
        }

        //敵が保持しているゴールド(お金)を取得する
        public int gold {
            get { return _gold; }
            set { _gold = value; }
        }

        /// <summary>
        /// Adds gold and clamps the total between 0 and the current stage maximum. Returns the
        /// change actually applied. Example: 900 held with a maximum of 1000, plus 300, becomes
        /// 1000 and returns 100. 40 minus 100 becomes 0 and returns -40.
        /// </summary>
        public int AddGold(int value) {
            int oldGold = _gold;
            _gold += value;
            if (_gold < 0) {
                _gold = 0;
            } else {
                // The maximum is read only when the sum is not negative, so a loss never reaches
                // MapManager.Instance.DungeonData.
                int max = MapManager.Instance.DungeonData.GetStageMaxGold();
                if (_gold > max) {
                    _gold = max;
                }
            }
            return _gold - oldGold;
        }

        /// <summary>
        /// True only when gold is exactly the stage maximum. A value written above the maximum
        /// through the gold setter makes this return false.
        /// </summary>
        public bool IsMaxGold(){
            return _gold == MapManager.Instance.DungeonData.GetStageMaxGold();
        }

        /// <summary>
        /// Uses &gt;=, so an amount that would land exactly on the maximum counts. Example: 700
        /// held, 300 offered and a maximum of 1000 gives true. The parameter hides the gold
        /// property inside this method.
        /// </summary>
        public bool IsOverMaxGold(int gold){
            return _gold + gold >= MapManager.Instance.DungeonData.GetStageMaxGold();
        }

        //居る部屋を取得する
        public int inRoomNo {
            get { return _inRoomNo; }
            set { _inRoomNo = value; }
        }

        //手番カウントを取得する
        public int turnCounter {
            get { return _turnCounter; }
            set { _turnCounter = value; }
        }

        //手番を動かすかどうか
        public bool IsActiveTurn {
            get { return _isActiveTurnBit; }
            set { _isActiveTurnBit = value; }
        }

        //次の通常攻撃が必ず命中するか
        public bool nextAttackMustHit {
            get { return _nextAttackMustHitBit; }
            set { _nextAttackMustHitBit = value; }
        }
        //次の通常攻撃が必ず必中するか
        public bool nextAttackMustCritical {
            get { return _nextAttackMustCriticalBit; }
            set { _nextAttackMustCriticalBit = value; }
        }

        //眠っている
        public int sleepRateCount {
            get { return _sleepRateCount; }
            set { _sleepRateCount = value; }
        }
        /// <summary>
        /// Covers plain sleep only. IsStatus("sleep") also counts deep sleep.
        /// </summary>
        public bool IsSleep {
            get {
                return _sleepRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 眠りの更新処理
        /// </summary>
        /// <returns>true:眠り状態継続 false：眠り状態解除</returns>
        public bool DigestionSleep() {
            // Passes the field by reference, so Calculation.newStateRateCount updates this
            // character's own counter in place. Every Digestion method below handles its own
            // counter in the same way.
            return Calculation.newStateRateCount(ref _sleepRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 眠りを付与する処理
        /// </summary>
        /// <param name="value">眠りのターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdateSleep(int value) {
            //値が付与できない状態はすべて弾く
            if (value <= 0 ||  //無効な値の場合
                _dormantRateCount != 0 || //休眠状態中
                _deepSleepRateCount != 0 || //熟睡状態中
                _sleepRateCount != 0 )  //多重にに付与される事はない
            {
                // Refused while dormant or deeply asleep, so a weaker sleep never replaces a
                // stronger one. Also refused while already asleep, so the remaining count is not
                // refreshed.
                return false;
            } else {
                // Example: UpdateSleep(3) on an awake character stores 3 and returns true. A
                // following UpdateSleep(5) returns false and leaves the count at 3.
                _sleepRateCount = value;
                return true;
            }
        }

        //熟睡している
        public int deepSleepRateCount {
            get { return _deepSleepRateCount; }
            set { _deepSleepRateCount = value; }
        }
        public bool IsDeepSleep {
            get {
                return _deepSleepRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 熟睡の更新処理
        /// </summary>
        /// <returns>true:眠り状態継続 false：眠り状態解除</returns>
        public bool DigestionDeepSleep() {
            return Calculation.newStateRateCount(ref _deepSleepRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 熟睡を付与する処理
        /// </summary>
        /// <param name="value">眠り/熟睡のターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdateDeepSleep(int value) {
            //値が付与できない状態はすべて弾く
            if (value <= 0 ||  //無効な値の場合
                _dormantRateCount != 0 || //休眠状態中
                _deepSleepRateCount != 0 )  //多重にに付与される事はない
            {
                // Unlike UpdateSleep, an existing plain sleep does not block this. Only dormancy,
                // an existing deep sleep or a value below 1 does.
                return false;
            } else {
                // Example: with sleep at 2, UpdateDeepSleep(4) leaves deep sleep at 4 and sleep at
                // 0. After a successful call only the deep sleep counter is set.
                _deepSleepRateCount = value;
                _sleepRateCount = 0;         //保険的対応だが重複は阻止できているので問題なし
                return true;
            }
        }

        /// <summary>
        /// 眠っているかどうか
        /// </summary>
        public bool DoNotSleep {
            // True only when neither sleep counter is above zero. Dormancy is not checked, so a
            // dormant character can still report true here.
            get {
                if (_sleepRateCount > 0) {
                    return false;
                }
                if (_deepSleepRateCount > 0) {
                    return false;
                }
                return true;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 眠っている場合に解除する処理
        /// </summary>
        public void WakedUp() {
            // Clears both sleep counters but not dormancy. ClearDormant handles dormancy.
            _sleepRateCount = 0;
            _deepSleepRateCount = 0;
        }

        //休眠している
        public int dormantRateCount {
            get { return _dormantRateCount; }
            set { _dormantRateCount = value; }
        }
        public bool IsDormant {
            get {
                return _dormantRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 休眠の更新処理
        /// </summary>
        /// <returns>true:眠り状態継続 false：眠り状態解除</returns>
        public bool DigestionDormant() {
            return Calculation.newStateRateCount(ref _dormantRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 休眠を付与する処理
        /// </summary>
        /// <param name="value">休眠のターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdateDormant(int value) {
            //値が付与できない状態はすべて弾く
            if (value <= 0 ||  //無効な値の場合
                _dormantRateCount != 0 )  //多重にに付与される事はない
            {
                // Only an existing dormancy or a value below 1 blocks this call. Any sleep or deep
                // sleep in progress is replaced.
                return false;
            } else {
                _dormantRateCount = value;
                // Zeroing both sleep counters leaves dormancy as the only sleep-type counter set
                // after a successful call.
                _deepSleepRateCount = 0;     //ここで全て上書き
                _sleepRateCount = 0;
                return true;
            }
        }

        /// <summary>
        /// 状態異常の休眠を解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearDormant() {
            //状態異常状態中のみ解除処理を実行
            if (_dormantRateCount > 0) {
                // A counter already at zero or below is left unchanged, and the method reports
                // false. The caller can tell from the result whether anything was cleared.
                _dormantRateCount = 0;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }

        //拘束されている
        public int bindRateCount {
            get { return _bindRateCount; }
            set { _bindRateCount = value; }
        }
        public bool IsBind {
            get {
                return _bindRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 拘束の更新処理
        /// </summary>
        /// <returns>true:拘束状態継続 false：拘束状態解除</returns>
        public bool DigestionBind() {
            return Calculation.newStateRateCount(ref _bindRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 拘束を付与する処理
        /// </summary>
        /// <param name="value">拘束のターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdateBind(int value) {
            //値が付与できない状態はすべて弾く
            if (value <= 0 ||  //無効な値の場合
                _bindRateCount != 0 )  //多重にに付与される事はない
            {
                // Does not stack. A second bind while bound fails and keeps the old count, and a
                // value of 0 or below fails as well.
                return false;
            } else {
                _bindRateCount = value;
                return true;
            }
        }

        /// <summary>
        /// 状態異常の拘束を解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearBind() {
            //状態異常状態中のみ解除処理を実行
            if (_bindRateCount > 0) {
                // Zeroes only the bind counter. The bind2 counter is separate and stays as it is.
                _bindRateCount = 0;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }

        //変な束縛がされている
        public int bind2RateCount {
            get { return _bind2RateCount; }
            set { _bind2RateCount = value; }
        }
        public bool IsBind2 {
            get {
                return _bind2RateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 変な束縛の更新処理
        /// </summary>
        /// <returns>true:異常状態継続 false：異常状態解除</returns>
        public bool DigestionBind2() {
            return Calculation.newStateRateCount(ref _bind2RateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 異常状態の変な束縛を付与する処理
        /// </summary>
        /// <param name="value">変な束縛のターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdateBind2(int value) {
            //値が付与できない状態はすべて弾く
            if (value <= 0 ||  //無効な値の場合
                _bind2RateCount != 0 )  //多重にに付与される事はない
            {
                // Same refusal rules as UpdateBind, but on its own counter, so a character can
                // hold bind and bind2 at the same time.
                return false;
            } else {
                _bind2RateCount = value;
                return true;
            }
        }

        /// <summary>
        /// 状態異常の変な束縛を解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearBind2() {
            //状態異常状態中のみ解除処理を実行
            if (_bind2RateCount > 0) {
                // Clears only the bind2 counter. ClearBind handles the other binding.
                _bind2RateCount = 0;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }
        
        //スタンしている
        public int stunRateCount {
            get { return _stunRateCount; }
            set { _stunRateCount = value; }
        }
        public bool IsStun {
            get {
                return _stunRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// スタンの更新処理
        /// </summary>
        /// <returns>true:スタン状態継続 false：スタン状態解除</returns>
        public bool DigestionStun() {
            return Calculation.newStateRateCount(ref _stunRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// スタンを付与する処理
        /// </summary>
        /// <param name="value">スタンのターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdateStun(int value) {
            //値が付与できない状態はすべて弾く
            if (value <= 0 ||  //無効な値の場合
                _stunRateCount != 0 )  //多重にに付与される事はない
            {
                // Example: with stun at 2, UpdateStun(5) returns false and stun stays at 2. After
                // ClearStun, a new UpdateStun(5) succeeds and stores 5.
                return false;
            } else {
                _stunRateCount = value;
                return true;
            }
        }

        /// <summary>
        /// 状態異常のスタンを解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearStun() {
            //状態異常状態中のみ解除処理を実行
            if (_stunRateCount > 0) {
                // Works only while stun is above zero. The result tells the caller whether a stun
                // was actually removed.
                _stunRateCount = 0;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }

        //毒におかされている
        public int poisonRateCount {
            get { return _poisonRateCount; }
            set { _poisonRateCount = value; }
        }
        public bool IsPoison {
            get {
                return _poisonRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 毒の更新処理
        /// </summary>
        /// <returns>true:毒状態継続 false：毒状態解除</returns>
        public bool DigestionPoison() {
            return Calculation.newStateRateCount(ref _poisonRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 異常状態の毒を付与する処理
        /// </summary>
        /// <param name="value">毒のターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdatePoison(int value) {
            //値が付与できない状態はすべて弾く
            if (value <= 0 ||  //無効な値の場合
                _poisonRateCount != 0 )  //多重にに付与される事はない
            {
                // Poisoning again does not refresh or extend the count. The call fails until the
                // counter is back to exactly 0.
                return false;
            } else {
                _poisonRateCount = value;
                return true;
            }
        }

        /// <summary>
        /// 状態異常の毒を解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearPoison() {
            //状態異常状態中のみ解除処理を実行
            if (_poisonRateCount > 0) {
                // Clears only poison. Other statuses, including those set together with poison,
                // stay as they are.
                _poisonRateCount = 0;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }

        //麻痺している
        public int paralysisRateCount {
            get { return _paralysisRateCount; }
            set { _paralysisRateCount = value; }
        }
        public bool IsParalysis {
            get {
                return _paralysisRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 麻痺の更新処理
        /// </summary>
        /// <returns>true:麻痺状態継続 false：麻痺状態解除</returns>
        public bool DigestionParalysis() {
            return Calculation.newStateRateCount(ref _paralysisRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 麻痺を付与する処理
        /// </summary>
        /// <param name="value">麻痺のターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdateParalysis(int value) {
            //値が付与できない状態はすべて弾く
            if (value <= 0 ||  //無効な値の場合
                _paralysisRateCount != 0 )  //多重にに付与される事はない
            {
                // Kept separate from sleep paralysis, which has its own counter. This method and
                // ClearParalysis leave that counter alone.
                return false;
            } else {
                _paralysisRateCount = value;
                return true;
            }
        }

        /// <summary>
        /// 状態異常の麻痺を解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearParalysis() {
            //状態異常状態中のみ解除処理を実行
            if (_paralysisRateCount > 0) {
                // Works only while paralysis is above zero and reports whether it removed
                // anything.
                _paralysisRateCount = 0;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }

        //盲目である
        public int blindRateCount {
            get { return _blindRateCount; }
            set { _blindRateCount = value; }
        }
        public bool IsBlind {
            get {
                return _blindRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 盲目の更新処理
        /// </summary>
        /// <returns>true:盲目状態継続 false：盲目状態解除</returns>
        public bool DigestionBlind() {
            return Calculation.newStateRateCount(ref _blindRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 異常状態の盲目を付与する処理
        /// </summary>
        /// <param name="value">盲目のターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdateBlind(int value) {
            //値が付与できない状態はすべて弾く
            if (value <= 0 ||  //無効な値の場合
                _blindRateCount != 0 )  //多重にに付与される事はない
            {
                // Same non-stacking rule as the others: value must be at least 1, and the counter
                // must be exactly 0.
                return false;
            } else {
                _blindRateCount = value;
                return true;
            }
        }

        /// <summary>
        /// 状態異常の盲目を解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearBlind() {
            //状態異常状態中のみ解除処理を実行
            if (_blindRateCount > 0) {
                // Zeroes the blind counter only while it is above zero. Otherwise nothing changes
                // and the result is false.
                _blindRateCount = 0;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }


        //幻影によって惑わされている
        public int hallucinatoryRateCount {
            get { return _hallucinatoryRateCount; }
            set { _hallucinatoryRateCount = value; }
        }
        public bool IsHallucinatory {
            get {
                return _hallucinatoryRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 幻惑の更新処理
        /// </summary>
        /// <returns>true:幻惑状態継続 false：幻惑状態解除</returns>
        public bool DigestionHallucinatory() {
            return Calculation.newStateRateCount(ref _hallucinatoryRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 異常状態の幻惑を付与する処理
        /// </summary>
        /// <param name="value">幻惑のターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdateHallucinatory(int value) {
            //値が付与できない状態はすべて弾く
            if (value <= 0 ||  //無効な値の場合
                _hallucinatoryRateCount != 0 )  //多重にに付与される事はない
            {
                // Fails with a value below 1 or while any count is held. It never extends a
                // hallucination already running.
                return false;
            } else {
                _hallucinatoryRateCount = value;
                return true;
            }
        }

        /// <summary>
        /// 状態異常の幻惑を解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearHallucinatory() {
            //状態異常状態中のみ解除処理を実行
            if (_hallucinatoryRateCount > 0) {
                // Reports true only when a positive count was removed.
                _hallucinatoryRateCount = 0;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }

        //混乱している
        public int confuseRateCount {
            get { return _confuseRateCount; }
            set { _confuseRateCount = value; }
        }
        public bool IsConfuse {
            get {
                return _confuseRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 混乱の更新処理
        /// </summary>
        /// <returns>true:混乱状態継続 false：混乱状態解除</returns>
        public bool DigestionConfuse() {
            return Calculation.newStateRateCount(ref _confuseRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 異常状態の混乱を付与する処理
        /// </summary>
        /// <param name="value">混乱のターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdateConfuse(int value) {
            //値が付与できない状態はすべて弾く
            if (value <= 0 ||  //無効な値の場合
                _confuseRateCount != 0 )  //多重にに付与される事はない
            {
                // Refused while the counter is non-zero, so confusing a confused character again
                // changes nothing and returns false.
                return false;
            } else {
                _confuseRateCount = value;
                return true;
            }
        }

        /// <summary>
        /// 状態異常の混乱を解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearConfuse() {
            //状態異常状態中のみ解除処理を実行
            if (_confuseRateCount > 0) {
                // Only a positive count is cleared. A zero count returns false without writing.
                _confuseRateCount = 0;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }

        //石化している
        public int petrificationRateCount {
            get { return _petrificationRateCount; }
            set { _petrificationRateCount = value; }
        }
        public bool IsPetrification {
            get {
                return _petrificationRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 石化の更新処理
        /// </summary>
        /// <returns>true:石化状態継続 false：石化状態解除</returns>
        public bool DigestionPetrification() {
            return Calculation.newStateRateCount(ref _petrificationRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 異常状態の石化を付与する処理
        /// </summary>
        /// <param name="value">石化のターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdatePetrification(int value) {
            //値が付与できない状態はすべて弾く
            if (value <= 0 ||  //無効な値の場合
                _petrificationRateCount != 0 )  //多重にに付与される事はない
            {
                // Refused for a value below 1 or while petrified. A repeated grant keeps the
                // original remaining count.
                return false;
            } else {
                _petrificationRateCount = value;
                return true;
            }
        }

        /// <summary>
        /// 状態異常の石化を解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearPetrification() {
            //状態異常状態中のみ解除処理を実行
            if (_petrificationRateCount > 0) {
                // Zeroes petrification only. Other counters are untouched.
                _petrificationRateCount = 0;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }

        //弱体化している
        public int weakenedRateCount {
            get { return _weakenedRateCount; }
            set { _weakenedRateCount = value; }
        }
        public bool IsWeakened {
            get {
                return _weakenedRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 弱体化の更新処理
        /// </summary>
        /// <returns>true:弱体化状態継続 false：弱体化状態解除</returns>
        public bool DigestionWeakened() {
            return Calculation.newStateRateCount(ref _weakenedRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 弱体化を付与する処理
        /// </summary>
        /// <param name="value">弱体化のターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdateWeakened(int value) {
            //値が付与できない状態はすべて弾く
            if (value <= 0 ||  //無効な値の場合
                _weakenedRateCount != 0 )  //多重にに付与される事はない
            {
                // Weakness does not stack or extend. The first grant holds until the counter is
                // cleared or reaches 0.
                return false;
            } else {
                _weakenedRateCount = value;
                return true;
            }
        }

        /// <summary>
        /// 状態異常の弱体化を解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearWeakened() {
            //状態異常状態中のみ解除処理を実行
            if (_weakenedRateCount > 0) {
                // Only a positive count is cleared, and the return value says whether that
                // happened.
                _weakenedRateCount = 0;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }

        //攻撃力が上がっている
        public int powerUpRateCount {
            get { return _powerUpRateCount; }
            set { _powerUpRateCount = value; }
        }
        public float powerUpValue{
            get { return _powerUpValue; }
            set { _powerUpValue = value; }
        }
        public bool IsPowerUp {
            get {
                return _powerUpRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 攻撃力上昇の更新処理
        /// </summary>
        /// <returns>true:攻撃力上昇状態継続 false：攻撃力上昇状態解除</returns>
        public bool DigestionPowerUp() {
            return Calculation.newStateRateCount(ref _powerUpRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 攻撃力上昇を付与する処理
        /// </summary>
        /// <param name="value">攻撃力上昇のターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdatePowerUp(int value, float val = 0) {
            //値が付与できない状態はすべて弾く
            if ( _powerUpRateCount < value )      //重ねがけは効果延長
            {
                // Stacking extends instead of refusing: the call succeeds only with a longer count
                // than the current one. Example: with count 3, UpdatePowerUp(5, 2f) stores 5 and
                // multiplier 2. A later UpdatePowerUp(4) returns false and keeps 5 and 2. With the
                // counter at 0, a value of 0 or below never succeeds.
                _powerUpRateCount = value;
                // A val of 0 selects the multiplier 1.5, so this method cannot store a multiplier
                // of exactly 0.
                _powerUpValue = val == 0 ? 1.5f : val;
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// 状態異常の攻撃力上昇を解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearPowerUp() {
            //状態異常状態中のみ解除処理を実行
            if (_powerUpRateCount > 0) {
                // Clears the multiplier as well, so after this call powerUpValue reads 0 together
                // with the zero count.
                _powerUpRateCount = 0;
                _powerUpValue = 0.0f;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }

        //攻撃力が下がっている
        public int powerDownRateCount {
            get { return _powerDownRateCount; }
            set { _powerDownRateCount = value; }
        }
        public bool IsPowerDown {
            get {
                return _powerDownRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 攻撃力低下の更新処理
        /// </summary>
        /// <returns>true:攻撃力低下状態継続 false：攻撃力低下状態解除</returns>
        public bool DigestionPowerDown() {
            return Calculation.newStateRateCount(ref _powerDownRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 攻撃力低下を付与する処理
        /// </summary>
        /// <param name="value">攻撃力低下のターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdatePowerDown(int value) {
            //値が付与できない状態はすべて弾く
            if (value <= 0 ||  //無効な値の場合
                _powerDownRateCount != 0 )  //多重にに付与される事はない
            {
                // Unlike power-up, power-down does not extend. It fails while any count remains,
                // and it stores no multiplier.
                return false;
            } else {
                _powerDownRateCount = value;
                return true;
            }
        }

        /// <summary>
        /// 状態異常の攻撃力低下を解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearPowerDown() {
            //状態異常状態中のみ解除処理を実行
            if (_powerDownRateCount > 0) {
                // Zeroes only the power-down counter. A power-up running at the same time keeps
                // its count and multiplier.
                _powerDownRateCount = 0;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }

        //狂戦士化している
        public int berserkRateCount {
            get { return _berserkRateCount; }
            set { _berserkRateCount = value; }
        }
        public bool IsBerserk {
            get {
                return _berserkRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 狂戦士状態の更新処理
        /// </summary>
        /// <returns>true:狂戦士状態継続 false：狂戦士状態解除</returns>
        public bool DigestionBerserk() {
            return Calculation.newStateRateCount(ref _berserkRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 状態異常の狂戦士を付与する処理
        /// </summary>
        /// <param name="value">狂戦士のターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdateBerserk(int value) {
            //値が付与できない状態はすべて弾く
            if (value <= 0 ||  //無効な値の場合
                _berserkRateCount != 0 )  //多重にに付与される事はない
            {
                // Refused for a value below 1 or while berserk is already set. A repeated grant
                // returns false without changing the count.
                return false;
            } else {
                _berserkRateCount = value;
                return true;
            }
        }

        /// <summary>
        /// 状態異常の狂戦士を解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearBerserk() {
            //状態異常状態中のみ解除処理を実行
            if (_berserkRateCount > 0) {
                // Removes berserk only when its count is above zero.
                _berserkRateCount = 0;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }


        //守護構えしている
        public int protectRateCount {
            get { return _protectRateCount; }
            set { _protectRateCount = value; }
        }
        public bool IsProtect {
            get {
                return _protectRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 守護構え状態の更新処理
        /// </summary>
        /// <returns>true:守護構え状態継続 false：守護構え状態解除</returns>
        public bool DigestionProtect() {
            return Calculation.newStateRateCount(ref _protectRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 守護構えを付与する処理
        /// </summary>
        /// <param name="value">守護構えのターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdateProtect(int value) {
            //値が付与できない状態はすべて弾く
            if (_protectRateCount < value)      //重ねがけは効果延長
            {
                // Extends like UpdatePowerUp. Example: count 2 with UpdateProtect(3) becomes 3 and
                // returns true, and a following UpdateProtect(2) returns false. With the counter
                // at 0 or above, a value of 0 or below never succeeds.
                _protectRateCount = value;
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// 状態異常の守護構えを解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearProtect() {
            //状態異常状態中のみ解除処理を実行
            if (_protectRateCount > 0) {
                // Zeroes protection only while it is above zero and reports whether it did so.
                _protectRateCount = 0;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }

        //沈黙の罠が発動している
        public int silenceRateCount {
            get { return _silenceRateCount; }
            set { _silenceRateCount = value; }
        }
        public bool IsSilence {
            get {
                return _silenceRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 沈黙の更新処理
        /// </summary>
        /// <returns>true:沈黙状態継続 false：沈黙状態解除</returns>
        public bool DigestionSilence() {
            return Calculation.newStateRateCount(ref _silenceRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 沈黙を付与する処理
        /// </summary>
        /// <param name="value">沈黙のターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdateSilence(int value) {
            //値が付与できない状態はすべて弾く
            if (value <= 0 ||  //無効な値の場合
                _silenceRateCount != 0 )  //多重にに付与される事はない
            {
                // Silence does not stack. It is refused while its counter is non-zero or when
                // value is below 1.
                return false;
            } else {
                _silenceRateCount = value;
                return true;
            }
        }

        /// <summary>
        /// 状態異常の沈黙を解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearSilence() {
            //状態異常状態中のみ解除処理を実行
            if (_silenceRateCount > 0) {
                // Clears only this silence counter. silence2 is cleared separately.
                _silenceRateCount = 0;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }

        //変な沈黙の罠が発動している
        public int silence2RateCount {
            get { return _silence2RateCount; }
            set { _silence2RateCount = value; }
        }
        public bool IsSilence2 {
            get {
                return _silence2RateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 沈黙2の更新処理
        /// </summary>
        /// <returns>true:沈黙状態継続 false：沈黙状態解除</returns>
        public bool DigestionSilence2() {
            return Calculation.newStateRateCount(ref _silence2RateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 沈黙2を付与する処理
        /// </summary>
        /// <param name="value">沈黙のターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdateSilence2(int value) {
            //値が付与できない状態はすべて弾く
            if (value <= 0 ||  //無効な値の場合
                _silence2RateCount != 0 )  //多重にに付与される事はない
            {
                // Kept apart from silence, so both can be active at once. IsStatus looks them up
                // under "silence" and "silence2".
                return false;
            } else {
                _silence2RateCount = value;
                return true;
            }
        }

        /// <summary>
        /// 状態異常の沈黙2を解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearSilence2() {
            //状態異常状態中のみ解除処理を実行
            if (_silence2RateCount > 0) {
                // Zeroes only silence2, and only while it is above zero.
                _silence2RateCount = 0;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }

        //殻に閉じこもっている
        public int shellRateCount {
            get { return _shellRateCount; }
            set { _shellRateCount = value; }
        }
        public bool IsShell {
            get {
                return _shellRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 殻の更新処理
        /// </summary>
        /// <returns>true:殻状態継続 false：殻状態解除</returns>
        public bool DigestionShell() {
            return Calculation.newStateRateCount(ref _shellRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 殻を付与する処理
        /// </summary>
        /// <param name="value">殻のターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdateShell(int value) {
            //値が付与できない状態はすべて弾く
            if (value <= 0 ||  //無効な値の場合
                _shellRateCount != 0 )  //多重にに付与される事はない
            {
                // Refused while shelled or for a value below 1. A repeated grant keeps the earlier
                // count.
                return false;
            } else {
                _shellRateCount = value;
                return true;
            }
        }

        /// <summary>
        /// 状態異常の殻を解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearShell() {
            //状態異常状態中のみ解除処理を実行
            if (_shellRateCount > 0) {
                // Reports true only when an active shell was removed.
                _shellRateCount = 0;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }

        //隠れている
        public int sneakRateCount {
            get { return _sneakRateCount; }
            set { _sneakRateCount = value; }
        }
        public bool IsSneak {
            get {
                return _sneakRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 隠密の更新処理
        /// </summary>
        /// <returns>true:隠密状態継続 false：隠密状態解除</returns>
        public bool DigestionSneak() {
            return Calculation.newStateRateCount(ref _sneakRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 隠密を付与する処理
        /// </summary>
        /// <param name="value">隠密のターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdateSneak(int value) {
            //値が付与できない状態はすべて弾く
            if (value <= 0 ||  //無効な値の場合
                _sneakRateCount != 0 )  //多重にに付与される事はない
            {
                // Hiding does not stack, while invisibility below does extend. A second
                // UpdateSneak fails until this counter is exactly 0.
                return false;
            } else {
                _sneakRateCount = value;
                return true;
            }
        }

        /// <summary>
        /// 状態異常の隠密を解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearSneak() {
            //状態異常状態中のみ解除処理を実行
            if (_sneakRateCount > 0) {
                // Zeroes sneak only while its count is above zero.
                _sneakRateCount = 0;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }

        //姿が見えない状態
        public int invisibleRateCount {
            get { return _invisibleRateCount; }
            set { _invisibleRateCount = value; }
        }
        /// <summary>
        /// 姿が見えない状態
        /// </summary>
        public bool IsInvisible {
            get {
                return _invisibleRateCount > 0;
            }
        }
        /// <summary>
        /// 姿が見えない状態の更新処理
        /// </summary>
        /// <returns>true:効果継続 false:効果消滅</returns>
        public bool DigestionInvisible() {
            return Calculation.newStateRateCount(ref _invisibleRateCount);
        }
        /// <summary>
        /// 姿が見えない状態を付与する処理
        /// </summary>
        /// <param name="value">ターン数</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdateInvisible(int value) {
            //重複付与　効果強化
            if (_invisibleRateCount < value) {
                // Extends to the larger count. Counter 1 with value 4 becomes 4. Counter 4 with
                // value 4 fails, because the new count must be strictly larger.
                _invisibleRateCount = value;
                return true;
            } else {
                return false;
            }
        }
        /// <summary>
        /// 姿が見えない効果を解除する
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearInvisible() {
            // Unlike the other Clear methods, this one has both results written as explicit
            // branches, but it behaves the same: true only if a positive count was zeroed.
            if (_invisibleRateCount > 0) {
                _invisibleRateCount = 0;
                return true;
            } else {
                return false;
            }
        }

        //常時HP回復の効果を得ている
        public int regenRateCount {
            get { return _regenRateCount; }
            set { _regenRateCount = value; }
        }
        public bool IsRegen {
            get {
                return _regenRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 常時HP回復状態の更新処理
        /// </summary>
        /// <returns>true:常時HP回復状態継続 false：常時HP回復状態解除</returns>
        public bool DigestionRegen() {
            return Calculation.newStateRateCount(ref _regenRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 常時HP回復を付与する処理
        /// </summary>
        /// <param name="value">常時HP回復のターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdateRegen(int value) {
            //値が付与できない状態はすべて弾く
            if (value <= 0 ||  //無効な値の場合
                _regenRateCount != 0 )  //多重にに付与される事はない
            {
                // Refused for a value below 1 or while regen is already running, so a repeated
                // grant neither refreshes nor extends it.
                return false;
            } else {
                _regenRateCount = value;
                return true;
            }
        }

        /// <summary>
        /// 状態異常の常時回復を解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearRegen() {
            //状態異常状態中のみ解除処理を実行
            if (_regenRateCount > 0) {
                // Removes regen only while its count is above zero.
                _regenRateCount = 0;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }

        //加速している
        public int hasteRateCount {
            get { return _hasteRateCount; }
            set { _hasteRateCount = value; }
        }
        public bool IsHaste {
            get {
                return _hasteRateCount > 0;
            }
        }

        public bool DigestionHaste()
        {
            // The base UpdateHaste stores nothing. In this class, the counter is set only through
            // the hasteRateCount setter, Copy, or an override of UpdateHaste.
            return Calculation.newStateRateCount(ref _hasteRateCount);
        }

        public virtual bool UpdateHaste(int value)
        {
            // The base version returns false for any value and leaves _hasteRateCount unchanged.
            return false;
        }

        /// <summary>
        /// 加速を解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearHaste() {
            //状態異常状態中のみ解除処理を実行
            if (_hasteRateCount > 0) {
                // Zeroes haste only while its count is above zero and reports whether it did so.
                _hasteRateCount = 0;
                return  true;
            }
            //解除失敗時は失敗を返す
            return false;
        }


        //減速している
        public int slowRateCount {
            get { return _slowRateCount; }
            set { _slowRateCount = value; }
        }
        public bool IsSlow {
            get {
                return _slowRateCount > 0;
            }
        }

        public bool DigestionSlow()
        {
            // Like haste, this counter is set here only through the slowRateCount setter, Copy, or
            // an override of UpdateSlow.
            return Calculation.newStateRateCount(ref _slowRateCount);
        }

        public virtual bool UpdateSlow(int value)
        {
            // The base version returns false for any value and leaves _slowRateCount unchanged.
            return false;
        }

        /// <summary>
        /// 減速を解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public virtual bool ClearSlow(){
            //状態異常状態中のみ解除処理を実行
            if (_slowRateCount > 0) {
                // ClearSlow is virtual, unlike ClearHaste, so a subclass can add work to clearing
                // slow.
                _slowRateCount = 0;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }

        //不死性状態である
        public int invincibleRateCount {
            get { return _invincibleRateCount; }
            set { _invincibleRateCount = value; }
        }
        public bool IsInvincible {
            get {
                return _invincibleRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 不死性状態の更新処理
        /// </summary>
        /// <returns>true:不死性状態継続 false：不死性状態解除</returns>
        public bool DigestionInvincible() {
            return Calculation.newStateRateCount(ref _invincibleRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 状態異常の不死性を付与する処理
        /// </summary>
        /// <param name="value">不死性のターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdateInvincible(int value) {
            //重ねがけは上限を延長する
            if (_invincibleRateCount < value) {
                // Extends to the larger count, as in UpdateProtect. Any positive value succeeds
                // against an unset counter, and IsInvincible stays true until the count is gone.
                _invincibleRateCount = value;
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// 状態異常の不死性を解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearInvincible() {
            //状態異常状態中のみ解除処理を実行
            if (_invincibleRateCount > 0) {
                // Zeroes invincibility only when its count is above zero.
                _invincibleRateCount = 0;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }

        //夢痺
        public int sleepParalysisRateCount {
            get { return _sleepParalysisRateCount; }
            set { _sleepParalysisRateCount = value; }
        }
        public bool IsSleepParalysis {
            get {
                return _sleepParalysisRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 夢痺の更新処理
        /// </summary>
        /// <returns>true:夢痺状態継続 false：夢痺状態解除</returns>
        public bool DigestionSleepParalysis() {
            return Calculation.newStateRateCount(ref _sleepParalysisRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 状態異常の夢痺を付与する処理
        /// </summary>
        /// <param name="value">夢痺のターン数(defaultの時は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdateSleepParalysis(int value) {
            //重ねがけは上限を延長する
            if (_sleepParalysisRateCount < value) {
                // Must run before the new count is stored, because ResetStatusAilment also zeroes
                // _sleepParalysisRateCount; in the other order the new count would be wiped.
                // ResetStatusAilment is virtual, so a subclass override of it runs here too.
                ResetStatusAilment();
                _sleepParalysisRateCount = value;
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// 状態異常の夢痺を解除する(No204で追加)
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearSleepParalysis(bool super = false) {
            //状態異常状態中のみ解除処理を実行(超)
            if (!super) {
                // A normal clear only shortens the state to one remaining count, so the state
                // stays active for that count. Example: 5 becomes 1 and returns true. A count
                // already at 1 or below returns false.
                if (_sleepParalysisRateCount > 1) {
                    _sleepParalysisRateCount = 1;
                    return true;
                }
            } else {
                // With super the counter is zeroed at once. Example: 5 becomes 0 and returns true,
                // while 0 returns false.
                if (_sleepParalysisRateCount > 0) {
                    _sleepParalysisRateCount = 0;
                    return true;
                }
            }
            //解除失敗時は失敗を返す
            return false;
        }

        //気張る
        public int keepBraveRateCount {
            get { return _keepBraveRateCount; }
            set { _keepBraveRateCount = value; }
        }
        public bool IsKeepBrave {
            get {
                return _keepBraveRateCount > 0;
            }
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 気張るの更新処理
        /// </summary>
        /// <returns>true:気張るの継続 false：気張るの解除</returns>
        public bool DigestionKeepBrave() {
            return Calculation.newStateRateCount(ref _keepBraveRateCount);
        }

        //No204:クラスから状態異常を管理する関数を移動
        /// <summary>
        /// 気張るの付与処理
        /// </summary>
        /// <param name="value">気張るのターン数(無い場合は引数無で可)</param>
        /// <returns>付与成功：true 付与失敗：false</returns>
        public virtual bool UpdateKeepBrave(int value) {
            //重ねがけは上限を延長する
            if (_keepBraveRateCount < value)
            {
                // Extends to the larger count, as in UpdateProtect. UpdateKeepBrave(0) on an unset
                // counter returns false.
                _keepBraveRateCount = value;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 気張るを解除する
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool ClearKeepBrave() {
            //状態中のみ解除処理を実行
            if (_keepBraveRateCount > 0) {
                // Zeroes the counter only while it is above zero and reports whether it did so.
                _keepBraveRateCount = 0;
                return true;
            }
            //解除失敗時は失敗を返す
            return false;
        }

        /// <summary>
        /// 状態異常をリセットする(No204で追加)
        /// </summary>
        public virtual void Reset() {
            // Restores defaults: position cleared, HP and maximum 0 (so IsDead is true), level 1,
            // agility 100, facing SOUTH, no gold, and every RateCount counter set to 0.
            _position.Clear();
            _direction = DIRECTION.SOUTH;
            _agilityCounter = 0;
            _level = 1;
            _hitPoint = 0;
            _maxHitPoint = 0;
            _tacticalPoint = 0;
            _attack = 0;
            _defense = 0;
            // 100 is the agility that makes ResetHasteSlowTurnCounter give floor(100 / 100) = 1
            // turn.
            _agility = 100;
            _gold = 0;
            _inRoomNo = 0;
            _turnCounter = 0;
            _isActiveTurnBit = false;
            _sleepRateCount = 0;
            _deepSleepRateCount = 0;
            _dormantRateCount = 0;
            _bindRateCount = 0;
            _bind2RateCount = 0;
            _stunRateCount = 0;
            _poisonRateCount = 0;
            _paralysisRateCount = 0;
            _blindRateCount = 0;
            _hallucinatoryRateCount = 0;
            _confuseRateCount = 0;
            _petrificationRateCount = 0;
            _weakenedRateCount = 0;
            _powerUpRateCount = 0;
            _powerDownRateCount = 0;
            _berserkRateCount = 0;
            _protectRateCount = 0;
            _silenceRateCount = 0;
            _silence2RateCount = 0;
            _shellRateCount = 0;
            _sneakRateCount = 0;
            _invisibleRateCount = 0;
            _regenRateCount = 0;
            _hasteRateCount = 0;
            _slowRateCount = 0;
            _invincibleRateCount = 0;
            _sleepParalysisRateCount = 0;
            _keepBraveRateCount = 0;
        }

        /// <summary>
        /// 別キャラクターから能力値と状態異常の情報を引き継ぐ処理(No204で追加)
        /// </summary>
        /// <param name="target">コピー元のデータです。</param>
        public virtual void Copy(CharacterData target) {
            //MapManagerのインスタンスを参照できるようにする
            MapManager manager = MapManager.Instance;

            // Takes over target's stats and every status counter, but not its position. Turn state
            // starts fresh: turnCounter is 0 and the active flag is false. Tactical points are set
            // to 100 instead of copied.
            _direction = target.direction;
            _agilityCounter = target.agilityCounter;
            _level = target.level;
            _hitPoint = target.hitPoint;
            _maxHitPoint = target.maxHitPoint;
            _tacticalPoint = 100;
            _attack = target.attack;
            _defense = target.defense;
            _agility = target.agility;
            _gold = target.gold;
            // The room comes from this character's own _position in MapManager.Instance.mapArray,
            // not from target. That position must already be set and inside the array bounds, or
            // the lookup throws.
            _inRoomNo = (int)manager.mapArray[_position.x, _position.y].roomNo;
            _turnCounter = 0;
            _isActiveTurnBit = false;
            _sleepRateCount = target.sleepRateCount;
            _deepSleepRateCount = target.deepSleepRateCount;
            _dormantRateCount = target.dormantRateCount;
            _bindRateCount = target.bindRateCount;
            _bind2RateCount = target.bind2RateCount;
            _stunRateCount = target.stunRateCount;
            _poisonRateCount = target.poisonRateCount;
            _paralysisRateCount = target.paralysisRateCount;
            _blindRateCount = target.blindRateCount;
            _hallucinatoryRateCount = target.hallucinatoryRateCount;
            _confuseRateCount = target.confuseRateCount;
            _petrificationRateCount = target.petrificationRateCount;
            _weakenedRateCount = target.weakenedRateCount;
            _powerUpRateCount = target.powerUpRateCount;
            _powerDownRateCount = target.powerDownRateCount;
            _berserkRateCount = target.berserkRateCount;
            _protectRateCount = target.protectRateCount;
            _silenceRateCount = target.silenceRateCount;
            _silence2RateCount = target.silence2RateCount;
            _shellRateCount = target.shellRateCount;
            _sneakRateCount = target.sneakRateCount;
            _invisibleRateCount = target.invisibleRateCount;
            _regenRateCount = target.regenRateCount;
            _hasteRateCount = target.hasteRateCount;
            _slowRateCount = target.slowRateCount;
            _invincibleRateCount = target.invincibleRateCount;
            _sleepParalysisRateCount = target.sleepParalysisRateCount;
            _keepBraveRateCount = target.keepBraveRateCount;
        }

        //No.174 4月下旬更新 移動速度低下のバグ修正追加
        /// <summary>
        /// 手番カウントの計算
        /// </summary>
        /// <param name="speedCount"></param>
        public void CalculateTurnCount(int speedCount) {
            // Adds speedCount to the carried remainder, turns each full 100 into one action and
            // keeps the rest. Example: remainder 30 plus 150 gives 180, so turnCounter is 1 and
            // the remainder is 80. Adding 20 in the next call gives 100, so turnCounter is 1 and
            // the remainder is 0.
            _agilityCounter += speedCount;
            // Uses floor, so a negative total such as -30 gives turnCounter -1 and remainder 70,
            // which keeps the remainder in 0..99. turnCounter is replaced, not added to, so turns
            // left over from the previous call are dropped.
            _turnCounter = Mathf.FloorToInt( _agilityCounter / 100f);
            _agilityCounter = _agilityCounter - 100 * _turnCounter;
        }

        public void ResetHasteSlowTurnCounter(){
            // An active character gets floor(agility / 100) turns and loses its carried remainder;
            // agility 250 gives 2. An inactive character gets 0 turns and keeps its remainder.
            if (this.IsActiveTurn) {
                _turnCounter = Mathf.FloorToInt(_agility/100f);
                _agilityCounter = 0;
            } else {
                this.turnCounter = 0;
            }
        }

        #region lua

        /// <summary>
        /// Returns true as soon as one of the listed counters is non-zero. Beneficial states such
        /// as power-up, regen and haste count here too. Because the test is non-zero, a negative
        /// counter also counts.
        /// </summary>
        public virtual bool IsStatusAilment() {
            //各状態異常のチェック----

            if (this._sleepRateCount != 0) {
                return true;
            }
            if (this._deepSleepRateCount != 0) {
                return true;
            }
            if (this._dormantRateCount != 0) {
                return true;
            }
            if (this._bindRateCount != 0) {
                return true;
            }
            if (this._stunRateCount != 0) {
                return true;
            }
            if (this._poisonRateCount != 0) {
                return true;
            }
            if (this._paralysisRateCount != 0) {
                return true;
            }
            if (this._blindRateCount != 0) {
                return true;
            }
            if (this._hallucinatoryRateCount != 0) {
                return true;
            }
            if (this._confuseRateCount != 0) {
                return true;
            }
            if (this._petrificationRateCount != 0) {
                return true;
            }
            if (this._weakenedRateCount != 0) {
                return true;
            }
            if (this._powerUpRateCount != 0) {
                return true;
            }
            if (this._powerDownRateCount != 0) {
                return true;
            }
            if (this._berserkRateCount != 0) {
                return true;
            }
            if (this._protectRateCount != 0) {
                return true;
            }
            if (this._silenceRateCount != 0) {
                return true;
            }
            if (this._shellRateCount != 0) {
                return true;
            }
            if (this._sneakRateCount != 0) {
                return true;
            }
            if (this._invisibleRateCount != 0) {
                return true;
            }
            if (this._regenRateCount != 0) {
                return true;
            }
            if (this._hasteRateCount != 0) {
                return true;
            }
            if (this._slowRateCount != 0) {
                return true;
            }
            if (this._invincibleRateCount != 0) {
                return true;
            }
            if (this._sleepParalysisRateCount != 0) {
                return true;
            }
            if (this._keepBraveRateCount != 0) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Zeroes the listed status counters but leaves stats, HP, gold and turn state alone.
        /// UpdateSleepParalysis calls this before storing its own count.
        /// </summary>
        public virtual void ResetStatusAilment() {
            this._sleepRateCount = 0;
            this._deepSleepRateCount = 0;
            this._bindRateCount = 0;
            this._stunRateCount = 0;
            this._poisonRateCount = 0;
            this._paralysisRateCount = 0;
            this._blindRateCount = 0;
            this._hallucinatoryRateCount = 0;
            this._confuseRateCount = 0;
            this._petrificationRateCount = 0;
            this._weakenedRateCount = 0;
            this._powerUpRateCount = 0;
            this._powerDownRateCount = 0;
            this._berserkRateCount = 0;
            this._protectRateCount = 0;
            this._silenceRateCount = 0;
            this._shellRateCount = 0;
            this._sneakRateCount = 0;
            this._invisibleRateCount = 0;
            this._regenRateCount = 0;
            this._hasteRateCount = 0;
            this._slowRateCount = 0;
            this._invincibleRateCount = 0;
            this._sleepParalysisRateCount = 0;
            this._keepBraveRateCount = 0;
        }

        /// <summary> アグロが切れてしまう為テンポラリ用 </summary>
        public virtual void ResetStatusAilmentForSleep() {
            // Clears a narrower set than ResetStatusAilment: sleep, deep sleep, sleep paralysis
            // and several hindering states. Buffs such as power-up, protect, regen, haste and
            // invincible stay, and so do stun and paralysis.
            this._sleepRateCount = 0;
            this._weakenedRateCount = 0;
            this._bindRateCount = 0;
            this._blindRateCount = 0;
            this._confuseRateCount = 0;
            this._deepSleepRateCount = 0;
            this._hallucinatoryRateCount = 0;
            this._poisonRateCount = 0;
            this._silenceRateCount = 0;
            this._sleepParalysisRateCount = 0;
            this._slowRateCount = 0;
        }

        /// <summary>
        /// 座標とダメージフラグをセットする関数
        /// </summary>
        public void MoveToFromLua(int x, int y, int damageflag) {
            // Any non-zero flag means damaged, so 1 and -1 both pass true to MoveTo.
            this.MoveTo(new POINT(x, y),damageflag != 0);
        }

        /// <summary>
        /// Passes the name straight to the abstract IsProtected and returns its answer.
        /// </summary>
        public bool IsProtectedFromLua(string name) {
            return this.IsProtected(name);
        }

        //対象キャラクター同士を比較して、状態が付与されているのか
        /// <summary>
        /// 状態が付与されているか
        /// </summary>
        /// <param name="type">名前</param>
        /// <returns>状態の有無</returns>
        public virtual bool IsStatus(string type) {
            // Matches the name case-insensitively through ToLowerInvariant, so "Poison" and
            // "POISON" both match. A null name throws before the switch. "sleep" is also true
            // during deep sleep, and an unknown name falls through to false.
            switch (type.ToLowerInvariant()) {
            case "sleep":
                return this.IsSleep || this.IsDeepSleep;
            case "deepsleep":
                return this.IsDeepSleep;
            case "dormant":
                return this.IsDormant;
            case "bind":
                return this.IsBind;
            case "bind2":
                return this.IsBind2;
            case "stun":
                return this.IsStun;
            case "poison":
                return this.IsPoison;
            case "paralysis":
                return this.IsParalysis;
            case "blind":
                return this.IsBlind;
            case "hallucinatory":
                return this.IsHallucinatory;
            case "confuse":
                return this.IsConfuse;
            case "petrification":
                return this.IsPetrification;
            case "weakened":
                return this.IsWeakened;
            case "powerup":
                return this.IsPowerUp;
            case "powerdown":
                return this.IsPowerDown;
            case "berserk":
                return this.IsBerserk;
            case "protect":
                return this.IsProtect;
            case "silence":
                return this.IsSilence;
            case "silence2":
                return this.IsSilence2;
            case "shell":
                return this.IsShell;
            case "sneak":
                return this.IsSneak;
            case "invisible":
                return this.IsInvisible;
            case "regen":
                return this.IsRegen;
            case "haste":
                return this.IsHaste;
            case "slow":
                return this.IsSlow;
            case "invincible":
                return this.IsInvincible;
            case "sleepparalysis":
                return this.IsSleepParalysis;
            case "keepbrave":
                return this.IsKeepBrave;
            }
            return false;
        }

        //対象キャラクターが指定したタイプかどうか。敵にしか効果がない
        /// <summary>
        /// キャラクタタイプの判定
        /// </summary>
        /// <param name="type">キャラクタタイプ</param>
        /// <returns>キャラクタタイプと一致か</returns>
        public virtual bool IsRaceType(string type) {
            //プレイヤーは親で定義しているので実装クラスでは定義不要
            return false;
        }

        /// <summary>
        /// The base answer is false for every element. HasAttribute calls this last.
        /// </summary>
        public virtual bool IsProperty(string element) {
            return false;
        }

        /// <summary>
        /// Checks the four sources in order and stops at the first true one. In this base class
        /// only IsStatus can return true, so HasAttribute("haste") is true exactly while the haste
        /// counter is above zero.
        /// </summary>
        public bool HasAttribute(string type) {
            return IsDriverParam(type) || IsRaceType(type) || IsStatus(type) || IsProperty(type);
        }

        /// <summary>
        /// AddDamage also calls this with "EXPLOSIONCENTER" to pick its explosion case. The base
        /// answer is false.
        /// </summary>
        public virtual bool IsDriverParam(string type) {
            //プレイヤーは親で定義しているので実装クラスでは定義不要
            return false;
        }

        public virtual bool IsContainsDriverParam(string type) {
            //プレイヤーは親で定義しているので実装クラスでは定義不要
            return false;
        }

        /// <summary> リトライ処理：トルネンコの城etc </summary>
        /// <param name="isHaste">素早さDifによる影響か</param>
        public virtual void RetryTurn(bool isHaste) {
            //加速していない場合は、残りターン数が2倍になる
            if (isHaste) {
                //減速か麻痺している場合は加速なしの行動を行えるので、待機なしで行動させる
                if (IsSlow || IsSleepParalysis) {
                    // With isHaste, a slowed or sleep-paralysed character loses its carried
                    // remainder but keeps its current turnCounter.
                    _agilityCounter = 0;
                } else if (!IsHaste) {
                    // Otherwise, unless the character is already hasted, the turn count doubles: 3
                    // becomes 6, and 6 would become 12 but stops at 10. A hasted character is left
                    // unchanged.
                    this.turnCounter = Mathf.Min(10, this.turnCounter * 2);// ←原作と歩数が違うので10を上限で保険
                }
            } else {
                //減速か麻痺している場合は加速なしの行動を行えるので、待機なしで行動させる
                if (IsSleepParalysis) { //不明点だが、夢痺か減速は必ず行動できる
                    //なにもしない
                } else if (!IsSlow) { //不明点だが、減速は必ず1ターン待機する
                    //素早さDifで消費されるターン数は、1ターン待機するため必ず0"か"1"
                    if (this.turnCounter == 0) {
                        //なにもしない
                    } else if (this.turnCounter == 1) {
                        //0に減少させるので素早さレベルの加算は不要
                        this.turnCounter = 0;
                        // With isHaste false and neither slow nor sleep paralysis, a count of 1
                        // drops to 0, and half of agility goes into the remainder; agility 100
                        // adds 50. A count of 2 or more is halved with integer division and never
                        // goes below 1, so 5 becomes 2 and 3 becomes 1.
                        _agilityCounter += agility / 2; //空の半歩分は必ず歩かせる
                    } else {
                        //減速状態時は0.5倍。
                        this.turnCounter = Mathf.Max(1, this.turnCounter / 2); //回数を減らして0にはしない。0だと行動不能になる。
                    }
                }
            }
        }

        #endregion

        #region CharacterDataIUpdatable

        /// <summary>
        /// ダメージを与える
        /// </summary>
        /// <param name="from">攻撃側</param>
        /// <param name="damage">基礎ダメージ</param>
        /// <returns>キャラクターを倒したかどうか</returns>
        public bool AddDamage(CharacterData from, int damage) {
            // Wraps a bare number as non-elemental damage and passes it to the DamageInfo
            // overload. That overload calls FromAttacked, so it runs once for one hit.
            return AddDamage(from, new DamageInfo(damage, 1, ELEMENT.TYPE.NONE, true, false, false, string.Empty));
        }

        /// <summary>
        /// ダメージを与える
        /// </summary>
        /// <param name="from">攻撃側</param>
        /// <param name="damage">基礎ダメージ</param>
        /// <returns>キャラクターを倒したかどうか</returns>
        public bool AddDamage(CharacterData from, DamageInfo damage) {

            // target is the same object as this, held under a second name for the explosion casts
            // below.
            CharacterData target = this;
            // A character already at 0 HP or below is reported as killed without calling
            // FromAttacked or OnKillEntity again.
            if (this.IsDead) {
                return true;
            }



            // Called before the damage is applied, so the subclass sees the defender's HP from
            // before the hit.
            FromAttacked(from);

            // Outside the scene named 03_Game, a hit between two Enemy-type characters also adds
            // damage.Num to the pvpData of the attacker and of the defender. Both casts need those
            // characters to be EnemyClass instances, or they throw InvalidCastException.
            if (Application.loadedLevelName != "03_Game") {
                if (this.Type == CharacterType.Enemy && from.Type == CharacterType.Enemy) {
                    ((EnemyClass)from).pvpData.yoDamageAdd(damage.Num);     //アタッカー
                    ((EnemyClass)this).pvpData.hiDamageAdd(damage.Num);     //ディフェンサー
                }
            }

            // The subclass's AddDamage(DamageInfo) applies the damage, and a true result is read
            // as a kill.
            bool result = AddDamage(damage);

            if (result) {
                // When a character with the EXPLOSIONCENTER driver param is killed by EXPLOSION
                // damage, its own death runs through EnemyClass, and the attacker's OnKillEntity
                // is skipped for that kill.
                if (this.IsDriverParam("EXPLOSIONCENTER") && damage.Element == ELEMENT.TYPE.EXPLOSION) {
                    //爆発召喚の秒読み中は死ななくて、
                    ((EnemyClass)target).DieMessage();
                    ((EnemyClass)target).Die();
                    //爆発してジンを倒したからと言って、何も影響はない
                } else {
                    // Every other kill is credited to from, so from must not be null whenever the
                    // hit can kill.
                    from.OnKillEntity(this);
                }
            }
            return result;
        }

        /// <summary>
        /// ダメージを与える直接ダメージを与える関数(No.231で追加)一部特例を除き、直接ダメージを与える事は無しのはずなので、専用関数で対応する。
        /// </summary>
        /// <param name="damage">基礎ダメージ</param>
        public void AddDamageNoAfterCheck(CharacterData from ,DamageInfo damage) {
            // Has no IsDead early return, unlike the other overload. FromAttacked runs first, then
            // the subclass applies the damage.
            FromAttacked(from);
            AddDamageNoAfterCheck(damage);
            // Decides the kill from IsDead after the damage instead of from a return value. Works
            // as a pair with AddDamageAfterCheck, which covers the survivor case.
            if (this.IsDead) {
                //アタッカーが倒してると言う解釈に変更
                from.OnKillEntity(this);
            }
        }

        /// <summary>
        /// ダメージを与えた後の処理用(No.231で追加)
        /// </summary>
        /// <param name="from">アタッカー</param>
        public void AddDamageAfterCheck(CharacterData from) {
            // Only a survivor triggers the attacker's OnAfterDamaged. Called after
            // AddDamageNoAfterCheck, the two methods split the dead and alive outcomes between
            // them.
            if (!this.IsDead) {
                from.OnAfterDamaged(this);
            }
        }

        /// <summary>
        /// 攻撃されたら起こる
        /// </summary>
        public virtual void BeforeWasAttacked() {
            //プレイヤーでのみ利用するため具象クラスでは定義しない
        }

        #endregion

        #region CharacterDataIFacade

        /// <summary>
        /// 座標を取得する。
        /// </summary>
        /// <returns></returns>
        public POINT GetPosition() {
            // Returns the same field as the position property, as a method.
            return _position;
        }

        /// <summary>
        /// 方向を取得する。
        /// </summary>
        /// <returns></returns>
        public DIRECTION GetDirection() {
            return _direction;
        }

        /// <summary>
        /// レベルを取得する。
        /// </summary>
        /// <returns></returns>
        public int GetLevel() {
            return _level;
        }

        /// <summary>
        /// 生存しているかどうかを取得する。
        /// </summary>
        /// <returns></returns>
        public bool GetIsDead() {
            // Uses the same HP <= 0 test as IsDead, so a character just Reset also reads as dead
            // here.
            return _hitPoint <= 0;
        }

        /// <summary>
        /// 現在の体力を取得する。
        /// </summary>
        /// <returns></returns>
        public int GetHitPoint() {
            return _hitPoint;
        }

        /// <summary>
        /// 最大体力を取得する
        /// </summary>
        /// <returns></returns>
        public int GetMaxHitPoint() {
            return _maxHitPoint;
        }

        //戦術ポイントを取得する
        public int GetTacticalPoint() {
            return _tacticalPoint;
        }

        /// <summary>
        /// 攻撃力を取得する
        /// </summary>
        /// <returns></returns>
        public int GetAttack() {
            return _attack;
        }

        /// <summary>
        /// 防御力を取得する
        /// </summary>
        /// <returns></returns>
        public int GetDefense() {
            return _defense;
        }

        /// <summary>
        /// 素早さを取得する
        /// </summary>
        /// <returns></returns>
        public int GetAgility() {
            return _agility;
        }

        /// <summary>
        /// 素早さカウンタを取得する
        /// </summary>
        /// <returns></returns>
        public int GetAgilityCounter() {
            return _agilityCounter;
        }

        /// <summary>
        /// 敵が保持しているゴールド(お金)を取得する
        /// </summary>
        /// <returns></returns>
        public int GetGold() {
            return _gold;
        }
        
        /// <summary>
        /// 居る部屋を取得する
        /// </summary>
        /// <returns></returns>
        public int GetInRoomNo() {
            return _inRoomNo;
        }

        /// <summary>
        /// 手番カウントを取得する
        /// </summary>
        /// <returns></returns>
        public int GetTurnCounter() {
            // Returns the value left by the last call to CalculateTurnCount,
            // ResetHasteSlowTurnCounter or RetryTurn.
            return _turnCounter;
        }

        /// <summary>
        /// 手番カウントを扱えるかどうか
        /// </summary>
        /// <returns></returns>
        public bool GetIsActiveTurn() {
            return _isActiveTurnBit;
        }

        /// <summary>
        /// 次の通常攻撃が必ず命中するか
        /// </summary>
        public bool GetNextAttackMustHit() {
            return _nextAttackMustHitBit;
        }
        /// <summary>
        /// 次の通常攻撃が必ず必中するか
        /// </summary>
        public bool GetNextAttackMustCritical() {
            return _nextAttackMustCriticalBit;
        }

        /// <summary>
        /// 眠っている
        /// </summary>
        /// <returns></returns>
        public int GetSleepRateCount() {
            return _sleepRateCount;
        }
        /// <summary>
        /// 眠っている場合のbool
        /// </summary>
        /// <returns></returns>
        public bool GetIsSleep() {
            // Covers plain sleep only, like IsSleep. Deep sleep has its own GetIsDeepSleep.
            return _sleepRateCount > 0;
        }

        /// <summary>
        /// 熟睡している値
        /// </summary>
        /// <returns></returns>
        public int GetDeepSleepRateCount() {
            return _deepSleepRateCount;
        }
        /// <summary>
        /// 熟睡している場合のbool
        /// </summary>
        /// <returns></returns>
        public bool GetIsDeepSleep() {
            return _deepSleepRateCount > 0;
        }

        /// <summary>
        /// 休眠している値
        /// </summary>
        /// <returns></returns>
        public int GetDormantRateCount() {
            return _dormantRateCount;
        }
        /// <summary>
        /// 休眠している場合のbool
        /// </summary>
        /// <returns></returns>
        public bool GetIsDormant() {
            return _dormantRateCount > 0;
        }

        /// <summary>
        /// 拘束されている値
        /// </summary>
        /// <returns></returns>
        public int GetBindRateCount() {
            return _bindRateCount;
        }
        /// <summary>
        /// 拘束されている値のbool
        /// </summary>
        /// <returns></returns>
        public bool GetIsBind() {
            return _bindRateCount > 0;
        }

        /// <summary>
        /// No118・125・139　追加　スタンしている効果の値を取得する関数
        /// </summary>
        /// <returns></returns>
        public int GetStunRateCount() {
            return _stunRateCount;
        }
        /// <summary>
        /// No118・125・40　追加　スタンしているかのboolを取得する関数
        /// </summary>
        /// <returns></returns>
        public bool GetIsStun() {
            return _stunRateCount > 0;
        }

        /// <summary>
        /// 毒におかされている
        /// </summary>
        /// <returns></returns>
        public int GetPoisonRateCount() {
            return _poisonRateCount;
        }
        /// <summary>
        /// 毒におかされている場合のbool
        /// </summary>
        /// <returns></returns>
        public bool GetIsPoison() {
            return _poisonRateCount > 0;
        }

        /// <summary>
        /// 麻痺している
        /// </summary>
        /// <returns></returns>
        public int GetParalysisRateCount() {
            return _paralysisRateCount;
        }
        /// <summary>
        /// 麻痺している場合のbool
        /// </summary>
        /// <returns></returns>
        public bool GetIsParalysis() {
            return _paralysisRateCount > 0;
        }

        /// <summary>
        /// 盲目である場合の値
        /// </summary>
        /// <returns></returns>
        public int GetBlindRateCount() {
            return _blindRateCount;
        }
        /// <summary>
        /// 盲目である場合の値のbool
        /// </summary>
        /// <returns></returns>
        public bool GetIsBlind() {
            return _blindRateCount > 0;
        }

        /// <summary>
        /// 幻影によって惑わされている
        /// </summary>
        /// <returns></returns>
        public int GetHallucinatoryRateCount() {
            return _hallucinatoryRateCount;
        }
        /// <summary>
        /// 幻影によって惑わされている場合のbool
        /// </summary>
        /// <returns></returns>
        public bool GetIsHallucinatory() {
            return _hallucinatoryRateCount > 0;
        }

        /// <summary>
        /// 混乱している
        /// </summary>
        /// <returns></returns>
        public int GetConfuseRateCount() {
            return _confuseRateCount;
        }
        /// <summary>
        /// 混乱している時のbool
        /// </summary>
        /// <returns></returns>
        public bool GetIsConfuse() {
            return _confuseRateCount > 0;
        }

        /// <summary>
        /// 石化している
        /// </summary>
        /// <returns></returns>
        public int GetPetrificationRateCount() {
            return _petrificationRateCount;
        }
        /// <summary>
        /// 石化している時のbool
        /// </summary>
        /// <returns></returns>
        public bool GetIsPetrification() {
            return _petrificationRateCount > 0;
        }

        /// <summary>
        /// 弱体化している値
        /// </summary>
        /// <returns></returns>
        public int GetWeakenedRateCount() {
            return _weakenedRateCount;
        }
        /// <summary>
        /// 弱体化している時のbool
        /// </summary>
        /// <returns></returns>
        public bool GetIsWeakened() {
            return _weakenedRateCount > 0;
        }

        /// <summary>
        /// 攻撃力が上がっている
        /// </summary>
        /// <returns></returns>
        public int GetPowerUpRateCount() {
            return _powerUpRateCount;
        }
        public float GetPowerUpValue() {
            // Returns 1.5 after UpdatePowerUp with val 0, and 0 after ClearPowerUp.
            // DigestionPowerUp passes only the counter, so it does not change this value.
            return _powerUpValue;
        }
        /// <summary>
        /// 攻撃力が上がっている時のbool
        /// </summary>
        /// <returns></returns>
        public bool GetIsPowerUp() {
            return _powerUpRateCount > 0;
        }

        /// <summary>
        /// 攻撃力が下がっている
        /// </summary>
        /// <returns></returns>
        public int GetPowerDownRateCount() {
            return _powerDownRateCount;
        }
        /// <summary>
        /// 攻撃力が下がっている場合のbool
        /// </summary>
        /// <returns></returns>
        public bool GetIsPowerDown() {
            return _powerDownRateCount > 0;
        }

        /// <summary>
        /// 狂戦士化している
        /// </summary>
        /// <returns></returns>
        public int GetBerserkRateCount() {
            return _berserkRateCount;
        }
        /// <summary>
        /// 狂戦士化している場合のbool
        /// </summary>
        /// <returns></returns>
        public bool GetIsBerserk() {
            return _berserkRateCount > 0;
        }

        /// <summary>
        /// 守護構えしている
        /// </summary>
        /// <returns></returns>
        public int GetProtectRateCount() {
            return _protectRateCount;
        }
        /// <summary>
        /// 守護構えしている場合のbool
        /// </summary>
        /// <returns></returns>
        public bool GetIsProtect() {
            return _protectRateCount > 0;
        }

        /// <summary>
        /// 沈黙の罠が発動している
        /// </summary>
        /// <returns></returns>
        public int GetSilenceRateCount() {
            return _silenceRateCount;
        }
        /// <summary>
        /// 沈黙の罠が発動している場合のbool
        /// </summary>
        /// <returns></returns>
        public bool GetIsSilence() {
            return _silenceRateCount > 0;
        }

        /// <summary>
        /// 殻に閉じこもっている
        /// </summary>
        /// <returns></returns>
        public int GetShellRateCount() {
            return _shellRateCount;
        }
        /// <summary>
        /// 殻に閉じこもっている場合のbool
        /// </summary>
        /// <returns></returns>
        public bool GetIsShell() {
            return _shellRateCount > 0;
        }

        /// <summary>
        /// 隠れている
        /// </summary>
        /// <returns></returns>
        public int GetSneakRateCount() {
            return _sneakRateCount;
        }
        /// <summary>
        /// 隠れている場合のbool
        /// </summary>
        /// <returns></returns>
        public bool GetIsSneak() {
            return _sneakRateCount > 0;
        }

        /// <summary>
        /// 姿が見えないようになっている
        /// </summary>
        /// <returns></returns>
        public int GetInvisibleRateCount() {
            return _invisibleRateCount;
        }
        /// <summary>
        /// 姿が見えなくなっている状態かどうかのbool
        /// </summary>
        /// <returns>bool</returns>
        public bool GetIsInvisible() {
            // Uses the same above-zero test as IsInvisible. UpdateInvisible only ever raises this
            // counter.
            return _invisibleRateCount > 0;
        }

        /// <summary>
        /// 常時HP回復の効果を得ている
        /// </summary>
        /// <returns></returns>
        public int GetRegenRateCount() {
            return _regenRateCount;
        }
        /// <summary>
        /// 常時HP回復の効果を得ている場合のbool
        /// </summary>
        /// <returns></returns>
        public bool GetIsRegen() {
            return _regenRateCount > 0;
        }

        /// <summary>
        /// 加速している
        /// </summary>
        /// <returns></returns>
        public int GetHasteRateCount() {
            return _hasteRateCount;
        }
        /// <summary>
        /// 加速している場合のbool
        /// </summary>
        /// <returns></returns>
        public bool GetIsHaste() {
            return _hasteRateCount > 0;
        }

        /// <summary>
        /// 減速している
        /// </summary>
        /// <returns></returns>
        public int GetSlowRateCount() {
            return _slowRateCount;
        }
        /// <summary>
        /// 減速している場合のbool
        /// </summary>
        /// <returns></returns>
        public bool GetIsSlow() {
            return _slowRateCount > 0;
        }

        /// <summary>
        /// 不死性状態である
        /// </summary>
        /// <returns></returns>
        public int GetInvincibleRateCount() {
            return _invincibleRateCount;
        }

        public bool GetIsInvincible(){
            // Uses the same above-zero test as IsInvincible, whose counter UpdateInvincible
            // extends to the larger count.
            return _invincibleRateCount > 0;
        }
        #endregion
    }
}
