/*
 * Tracks one PVP party: its number and team, which member acts now, summed hit points, formation,
 * and a set of bonus counters. Member characters are not held here; each query looks the party's
 * characters up again through RogueLib.PVPEngine.characters by partyNo, so results follow the
 * engine's current list. The counters are stored as ObscuredInt behind plain int properties, and
 * each countup method stops at int.MaxValue and returns false instead of wrapping. The element
 * counter works in two steps: countupProperty writes a pending value that updateProperty commits.
 * SetTurnFirst fills totalHitPoint, which GetHitPointRate divides by.
 */
using UniLinq;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

namespace RoguePVP {
    public class Party {
        public int partyNo { get; private set; }
        public int teamNo { get; private set; }
        /// <summary>
        /// enemyNo of the member whose turn it is; SetTurnRandom and SetTurnEnemyNo set it to 0
        /// when they find no match.
        /// </summary>
        public int nowCharacterNo { get; private set; }
        public List<int> partySoulNo;		//パーティーが装備している魂を参照するためのナンバー。0は未装備で、それ以外は参考になるMasterMemorycardParameterのPKとなる
        public int totalHitPoint { get; private set; }
        public FORMATION.TYPE formation { get; private set; }
        /// <summary>
        /// The public setters let outside code overwrite a counter directly, bypassing the countup
        /// limit check.
        /// </summary>
        private ObscuredInt _countSkill3;	//誰が３ターン目にスキル効果をするか
        public int countSkill3 {
            set { _countSkill3 = value; }
            get { return _countSkill3; }
        }
        /// <summary>
        /// スキル3進行度をカウントアップする
        /// </summary>
        /// <returns>success = true</returns>
        public bool countupSkill3(){
            // The limit check keeps the increment from wrapping to int.MinValue; at int.MaxValue
            // the counter stays put and false is returned. The other countup methods follow the
            // same pattern.
            if ( _countSkill3 < int.MaxValue ){
                _countSkill3++;
                return true;
            }
            return false;
        }
		
        private ObscuredInt _countSkill5;	//誰が5ターン目にスキル効果をするか
        public int countSkill5 {
            set { _countSkill5 = value; }
            get { return _countSkill5; }
        }
        /// <summary>
        /// スキル5進行度をカウントアップする
        /// </summary>
        /// <returns>success = true</returns>
        public bool countupSkill5(){
            if ( _countSkill5 < int.MaxValue ){
                _countSkill5++;
                return true;
            }
            return false;
        }
		
        private ObscuredInt _countSkill8;	//誰が8ターン目にスキル効果をするか
        public int countSkill8 {
            set { _countSkill8 = value; }
            get { return _countSkill8; }
        }
        /// <summary>
        /// スキル8進行度をカウントアップする
        /// </summary>
        /// <returns>success = true</returns>
        public bool countupSkill8(){
            if ( _countSkill8 < int.MaxValue ){
                _countSkill8++;
                return true;
            }
            return false;
        }
		
        private ObscuredInt _countProperty;	//属性数を数える用、1タイプ1カウント
        public int countProperty {
            set { _countProperty = value; }
            get { return _countProperty; }
        }
        /// <summary>
        /// 属性進行度をカウントアップする
        /// </summary>
        /// <returns>success = true</returns>
        public bool countupProperty(){
            if ( _countProperty < int.MaxValue ){
                // The pending value is always the committed value plus 1, so calling this twice
                // before updateProperty still gives one step, e.g. committed 3 gives pending 4
                // both times and updateProperty stores 4.
                _countPropertyNew = (int)_countProperty + 1;
                return true;
            }
            return false;
        }
        /// <summary>
        /// 属性進行度情報を新規保存情報にカウントアップする
        /// </summary>
        public void updateProperty() {
            _countProperty = _countPropertyNew;
        }
        /// <summary>
        /// Pending element count written by countupProperty and copied into _countProperty only by
        /// updateProperty.
        /// </summary>
        private ObscuredInt _countPropertyNew;	//属性数を数える用、1タイプ1カウント
		
        private ObscuredInt _countTurn5;	//5ターン経過したら与ダメ-5%をカウント
        public int countTurn5 {
            set { _countTurn5 = value; }
            get { return _countTurn5; }
        }
        /// <summary>
        /// 回ターン5進行度をカウントアップする
        /// </summary>
        /// <returns>success = true</returns>
        public bool countupTurn5(){
            if ( _countTurn5 < int.MaxValue ){
                _countTurn5++;
                return true;
            }
            return false;
        }
		
        private ObscuredInt _countTurn10;	//10ターン経過したら与ダメ-5%をカウント
        public int countTurn10 {
            set { _countTurn10 = value; }
            get { return _countTurn10; }
        }
        /// <summary>
        /// 回ターン10進行度をカウントアップする
        /// </summary>
        /// <returns>success = true</returns>
        public bool countupTurn10(){
            if ( _countTurn10 < int.MaxValue ){
                _countTurn10++;
                return true;
            }
            return false;
        }
		
        private ObscuredInt _countMaxHitpoint;	//最大HP上限にいるか回数分カウント
        public int countMaxHitpoint {
            set { _countMaxHitpoint = value; }
            get { return _countMaxHitpoint; }
        }
        /// <summary>
        /// 更新された最大HPだったか
        /// しかも足きりまでの最大値を保存する
        /// </summary>
        /// <param name='val'>
        /// 比較する値
        /// </param>
        public bool updatedMaxHitPoint(int val){
            // Keeps a running maximum, e.g. stored 120 and val 150 stores 150 and returns true,
            // then val 100 returns false; both hit point totals below feed it.
            if ( _countMaxHitpoint < val ){
                _countMaxHitpoint = val;
                return true;
            }
            return false;
        }
		
        private ObscuredInt _countWinTurn8;	//8ターン経過時生存してたらダメ-5%をカウント
        public int countWinTurn8 {
            set { _countWinTurn8 = value; }
            get { return _countWinTurn8; }
        }
        /// <summary>
        /// 回ターン８進行度をカウントアップする
        /// </summary>
        /// <returns>success = true</returns>
        public bool countupWinTurn8(){
            if ( _countWinTurn8 < int.MaxValue ){
                _countWinTurn8++;
                return true;
            }
            return false;
        }
		
        private ObscuredInt _countNoDead;	//パーティーメンバー全員が誰も死なずにたおしきったらダメ-5%をカウント
        public int countNoDead {
            set { _countNoDead = value; }
            get { return _countNoDead; }
        }
        /// <summary>
        /// 回パーティー全滅を進行度をカウントアップする
        /// </summary>
        /// <returns>success = true</returns>
        public bool countupNoDead(){
            if ( _countNoDead < int.MaxValue ){
                _countNoDead++;
                return true;
            }
            return false;
        }
		
        private ObscuredInt _countNoDamage;	//自分が相手から1回もHP減らない攻撃を受けずに生き残ったらダメ-5%をカウント
        public int countNoDamage {
            set { _countNoDamage = value; }
            get { return _countNoDamage; }
        }
        /// <summary>
        /// ノーダメージ完封進行度をカウントアップする
        /// </summary>
        /// <returns>success = true</returns>
        public bool countupNoDamage(){
            if ( _countNoDamage < int.MaxValue ){
                _countNoDamage++;
                return true;
            }
            return false;
        }
		
        /// <summary>
        /// Leaves partySoulNo null, unlike the numbered constructor, which creates an empty list.
        /// </summary>
        public Party() {
        }
        public Party(int partyIndex, int teamIndex) {
            partyNo = partyIndex;
            teamNo = teamIndex;
            totalHitPoint = 0;
            partySoulNo = new List<int>();
            _countSkill3 = 0;
            _countSkill5 = 0;
            _countSkill8 = 0;
            _countProperty = 0;
            _countPropertyNew = 0;
            _countTurn5 = 0;
            _countTurn10 = 0;
            _countMaxHitpoint = 0;
            _countWinTurn8 = 0;
            _countNoDead = 0;
            _countNoDamage = 0;
        }
		
        /// <summary>
        /// フォーメーションの設定
        /// </summary>
        public void SetFormation(FORMATION.TYPE type){
			
            formation = type;
			
            var characterList = RogueLib.PVPEngine.characters.FindInParty(partyNo);
			
            // The first member's element is the reference, and countupProperty runs only if every
            // member shares it; one differing member leaves the pending count unchanged.
            var element = characterList[0].enemyClass.GetElement();
            bool flag = false;
            foreach(var character in characterList){
                if(element != character.enemyClass.GetElement()){
                    flag = true;
                    break;
                }
            }
			
            if(!flag){
                countupProperty();
            }
			
        }
		
        /// <summary>
        /// 初回のターン設定
        /// ラウンドロビンかシーケンシャルで使用
        /// </summary>
        public void SetTurnFirst() {
			
            var list = RogueLib.PVPEngine.characters.FindInParty(partyNo);
			
            // 最大HP算出
            totalHitPoint = 0;
            // Sums maximum hit points of all members, dead or alive, to give the denominator for
            // GetHitPointRate.
            foreach(var character in list){
                totalHitPoint += character.enemyClass.maxHitPoint;
            }
			
            // The member with the lowest enemyNo acts first, e.g. members 7, 3 and 5 give
            // nowCharacterNo 3.
            var chara = list.OrderBy(dt => dt.enemyNo).ToArray();
            nowCharacterNo = chara[0].enemyNo;
        }
		
        /// <summary>
        /// ランダムで選択する
        /// </summary>
        public void SetTurnRandom() {
            List<Character> list = RogueLib.PVPEngine.characters.FindAliveInParty(partyNo);
            // With no living member the actor is cleared to 0 and no random pick is made.
            if ( list.Count == 0 ){
                nowCharacterNo = 0;
                return;
            }
            Character chara = RogueLib.RogueDataManager.Random.Lots(ref list, 0);
            nowCharacterNo = chara.enemyNo;
        }
		
        /// <summary>
        /// 強制的に
        /// ロード用で使用
        /// </summary>
        public bool SetTurnEnemyNo(int enemyNo) {
            // Accepts only an enemyNo belonging to this party, dead or alive; any other value
            // clears the actor to 0 and returns false.
            List<Character> list = RogueLib.PVPEngine.characters.FindInParty(partyNo);
			
            foreach(var chara in list)
            {
                if(chara.enemyNo == enemyNo){
                    nowCharacterNo = enemyNo;
                    return true;
                }
            }
            nowCharacterNo = 0;
            return false;
        }
		
        public void Update() {
            // Only the current actor is updated each call; nothing runs if the lookup returns
            // null.
            var cha = RogueLib.PVPEngine.characters.Get(nowCharacterNo);
            if (cha != null) {
                cha.Update();
            }
        }
		
        public bool IsMaxMember() {
            List<Character> list = RogueLib.PVPEngine.characters.FindInParty(partyNo);
            // Full means exactly 5 members.
            return (list.Count == 5)?true:false;
        }

        public bool IsNoDead() {
            List<Character> list = RogueLib.PVPEngine.characters.FindInParty(partyNo);
            // An empty party also returns true, since no member is found dead.
            foreach(var chara in list){
                if ( chara.enemyClass.IsDead == true ){
                    return false;
                }
            }
            return true;
        }
		
        /// <summary>
        /// HPの割合を返す
        /// </summary>
        public float GetHitPointRate() {
            int hitPoint = GetTotalHitPointNow();
			
            // Result is a percentage from 0 to 100, e.g. 150 current of 600 total gives 25.0; a
            // current total of 0 short-circuits to 0.
            float val = (hitPoint != 0)? (float)hitPoint / (float)totalHitPoint * 100.0f:0.0f;
            return val;
        }
		
        public int GetTotalHitPointNow() {
            var list = RogueLib.PVPEngine.characters.FindInParty(partyNo);
            int now = 0;
			
            foreach(var chara in list){
                now += chara.enemyClass.hitPoint;
            }
            // Reading the current total also updates the running maximum counter as a side effect.
            updatedMaxHitPoint(now);
            return now;
        }

        public int GetTotalMaxHitPoint()
        {
            var list = RogueLib.PVPEngine.characters.FindInParty(partyNo);
            int now = 0;
            foreach (var chara in list)
            {
                now += chara.enemyClass.maxHitPoint;
            }
            // This total of maximum hit points is fed to the same running maximum as the current
            // total.
            updatedMaxHitPoint(now);
            return now;
        }

        /// <summary>
        /// 生存中で最も与ダメージの多いキャラクターのfangIdを取得する
        /// 
        /// 最大値が0の時は取得できないので0を返却
        /// </summary>
        public long GetMvpFangId() {
            List<Character> list = RogueLib.PVPEngine.characters.FindInParty(partyNo);
            
            long fangId = 0;
            // Starting at 0 means only a living member with positive damage can be chosen; fangId
            // stays 0 when no living member with a fang has dealt more than 0 damage.
            long tmpMaxYoDamage = 0;
            foreach(var chara in list){
                if (Configure.GetBool("Game.DebugPvp.Point", false))
                {
                    Debug.Log("fangId:" + chara.fang.Id + " yoDamage:" + chara.enemyClass.pvpData.yoDamage + " dead:" + chara.enemyClass.IsDead);
                }
                // The strict comparison means a member tied on damage does not replace an earlier
                // one, so the first in list order keeps MVP.
                if ((chara.fang != null ) && ( chara.enemyClass.IsDead == false ) && (tmpMaxYoDamage < chara.enemyClass.pvpData.yoDamage)){
                    fangId = chara.fang.Id;
                    tmpMaxYoDamage = chara.enemyClass.pvpData.yoDamage;
                }
            }
            return fangId;
        }
		
        /// <summary>
        /// 初回のキャラクターの移動をリストから設定する
        /// </summary>
        public void SetFirstMoveCharacter(List<int> sequentialCharacterList) {
            List<Character> list = RogueLib.PVPEngine.characters.FindInParty(partyNo);
            // The first enemyNo in the given order that belongs to this party becomes the actor;
            // if none match, nowCharacterNo keeps its previous value.
            foreach( var enemyNo in sequentialCharacterList ){
                if ( list.Find(delegate(Character dt) { return dt.enemyNo == enemyNo;}) == null ){
                    continue;
                }
                nowCharacterNo = enemyNo;
                return;
            }
        }
		
        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            // A header with the party fields comes first, then one line per member from each
            // character's own ToString.
            sb.Append(string.Format("[partyNo={0}, teamNo={1}, nowCharacterNo={2}, totalHitPoint={3}] ", partyNo, teamNo, nowCharacterNo, totalHitPoint));
            var character = RogueLib.PVPEngine.characters.FindInParty(partyNo);
            foreach(var cha in character){
                sb.AppendLine(cha.ToString());
            }
            return sb.ToString();
        }
    }
}
