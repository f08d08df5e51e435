/*
 * Holds the PVP match rules and turn state: battle type, how turns rotate, the turn limit, and
 * which party and character act. Set stores the rule and resets the slot cursors before GameStart
 * reads turnType, picks the first party from the engine's list and asks the party collection for
 * first actors. TurnChange then advances play by the chosen turn type. The sequential modes walk
 * slot lists where 0 marks an empty slot, skipping dead characters and raising nowTurn whenever a
 * list wraps. IsEndGame ends the match when any party's current hit points total 0 or nowTurn
 * reaches maxTurn.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RoguePVP {
    /// <summary>
    /// 戦闘
    /// </summary>
    public class Rule {
        /// <summary>
        /// 戦闘ルール
        /// </summary>
        public enum BATTLETYPE {
            /// <summary>
            /// 未定義
            /// </summary>
            [Name("未定義")]
            UNDEFINED=0,
            /// <summary>
            /// チームデスマッチ
            /// </summary>
            [Name("チームデスマッチ")]
            TEAMDEATHMATCH,
		}
		
        public BATTLETYPE battleType;
        public TURNTYPE turnType;
		
        public int maxTurn;
        /// <summary>
        /// nowTurn counts completed cycles of the turn order; IsEndGame stops the match once it
        /// reaches maxTurn.
        /// </summary>
        public int nowTurn;
		
        /// <summary>
        /// The party that moves first; random mode counts a new turn each time play comes back to
        /// it.
        /// </summary>
        public int firstTurnPartyNo;
        public int turnPartyNo;
        public int turnCharacterNo;
		
        /// <summary>
        /// ゲーム開始の初期化
        /// </summary>
        public void GameStart() {
            nowTurn = 0;
            turnPartyNo = 0;
            turnCharacterNo = 0;
			
            List<Party> list = RogueLib.PVPEngine.partys.FindAlllParty();
            // With no parties, only the counters are reset and firstTurnPartyNo keeps its old
            // value.
            if ( list.Count == 0 ){
                return;
            }
			
            Party party = list[0];
			
            firstTurnPartyNo = turnPartyNo = party.partyNo;
			
            // UNDEFINED matches no case, so no party actor is set by this switch.
            switch(turnType){
            case TURNTYPE.ROUNDROBIN:
            case TURNTYPE.SEQUENTIAL_COST:
            case TURNTYPE.SEQUENTIAL_ENEMYNO:
                RogueLib.PVPEngine.partys.SetTurnFirst();
                break;
            case TURNTYPE.RANDOM:
                RogueLib.PVPEngine.partys.SetTurnRandom();
                break;
            }
			
            turnCharacterNo = RogueLib.PVPEngine.partys.TurnCharacterNo(turnPartyNo);
            // The side-list step increments first, so 0 here makes the first advance in list 1
            // start at its second slot, while list 2 still starts from its first slot through -1.
            sequentialIndex1 = 0;
        }
		
        /// <summary>
        /// ターンの初期化
        /// </summary>
        public void Set(BATTLETYPE battleType,TURNTYPE turnType,int maxTurn) {
            this.battleType = battleType;
            this.turnType = turnType;
            this.maxTurn = maxTurn;
		
            // -1 lets the first increment in the side-list step land on slot 0.
            sequentialIndex = 0;
            sequentialIndex1 = -1;
            sequentialIndex2 = -1;
        }
		
        public List<int> GetTurnPartyList() {
            List<int> plist = new List<int>();
            List<Party> list = RogueLib.PVPEngine.partys.FindAlllParty();
            if (0 == list.Count) {
                return plist;
            }
            if (1 == list.Count) {
                plist.Add(list[0].partyNo);
                return plist;
            }
            // Rotates until firstTurnPartyNo is at the front, e.g. parties [1,2] with first 2
            // gives [2,1]; if it is missing, the count guard stops after list.Count rotations,
            // which returns the engine's order unchanged.
            int count = 0;
            while (true) {
                if (firstTurnPartyNo == list[0].partyNo) {
                    break;
                }
                count++;
                if(list.Count < count)break;
                Party param = list[0];
                list.RemoveAt(0);
                list.Add(param);
            }
            foreach (var item in list) {
                plist.Add(item.partyNo);
            }
            return plist;
        }
		
        /// <summary>
        /// ゲーム終了判定
        /// </summary>
        public bool IsEndGame() {
            List<Party> list = RogueLib.PVPEngine.partys.FindAlllParty();
            foreach( var party in list ){
                // A party at 0 total current hit points ends the match before the turn limit is
                // checked; the call also updates that party's running maximum counter.
                if (party.GetTotalHitPointNow() == 0) {
                    return true;
                }
            }
            if(maxTurn <= nowTurn) {
                return true;
            }
            return false;
        }
		
        /// <summary>
        /// ターン切り替え
        /// </summary>
        public void TurnChange() {
            // UNDEFINED falls through every branch and leaves the turn where it is.
            if(turnType == TURNTYPE.ROUNDROBIN){
                NextTurnRoundRobin();
            }else if(turnType == TURNTYPE.SEQUENTIAL_ENEMYNO){
                NextTurnSequentialEnemyNo();
            }else if(turnType == TURNTYPE.SEQUENTIAL_COST){
                NextTurnSequentialCost();
            }else if(turnType == TURNTYPE.RANDOM){
                NextTurnRandom();
            }
        }
		
        /// <summary>
        /// ターンタイプの種類
        /// </summary>
        public enum TURNTYPE {
            /// <summary>
            /// 未定義
            /// </summary>
            [Name("未定義")]
            UNDEFINED=0,
            /// <summary>
            /// 交互で
            /// </summary>
            [Name("交互")]
            ROUNDROBIN,
            /// <summary>
            /// 列で決められた順番
            /// </summary>
            [Name("交互（死亡は詰める）")]
            SEQUENTIAL_ENEMYNO,
            /// <summary>
            /// 列で決められた順番
            /// </summary>
            [Name("順番(順番はずらさない)")]
            SEQUENTIAL_COST,
            /// <summary>
            /// ランダムで
            /// </summary>
            [Name("ランダム")]
            RANDOM,
        }
		
        /// <summary>
        /// シーケンシャルで使用
        /// </summary>
        public List<int> sequentialCharacterList = new List<int>();//0番は、空の場所
        /// <summary>
        /// Per-side lists for SEQUENTIAL_ENEMYNO: even steps of sequentialIndex draw from list 1
        /// and odd steps from list 2, each with its own cursor below.
        /// </summary>
        public List<int> sequentialCharacterList1 = new List<int>();//0番は、空の場所
        public List<int> sequentialCharacterList2 = new List<int>();//0番は、空の場所
        /// <summary>
        /// sequentialIndex is the slot in sequentialCharacterList; the two side cursors start at
        /// -1, meaning before their first slot.
        /// </summary>
        public int sequentialIndex;
        public int sequentialIndex1 = -1;
        public int sequentialIndex2 = -1;
		
		
        /// <summary>
        /// ターン切り替え処理
        /// ラウンドロビン（交互にチームが交替する）
        /// </summary>
        private void NextTurnRoundRobin() {
            int startIndex = sequentialIndex;//無限ループ回避
            for(;;)
            {
                // Empty slots are stepped over, e.g. list [5,0,8] at index 0 moves to 1 (empty)
                // and then 2; stepping past the end wraps to 0 and adds one to nowTurn.
                do{
                    sequentialIndex++;
                    if(sequentialIndex == startIndex)return;
                    if(sequentialCharacterList.Count <= sequentialIndex){
                        sequentialIndex = 0;
                        nowTurn++;
                    }
                }while(sequentialCharacterList[sequentialIndex] == 0);
			
                // turnPartyNo is set even for a dead character and is overwritten when the loop
                // moves on to the next slot.
                turnPartyNo = RogueLib.PVPEngine.partys.NextCharacterEnemyNo(sequentialCharacterList[sequentialIndex]);
                if(!RogueLib.PVPEngine.enemyManager.enemyClasses[sequentialCharacterList[sequentialIndex]].IsDead)
                {
                    return;
                }
            }
        }
		
        private void NextTurnSequentialEnemyNo() {
            int startIndex = sequentialIndex;//無限ループ回避
            for(;;)
            {
                sequentialIndex++;
                if(sequentialIndex == startIndex)return;
                // A wrap resets both side cursors to -1 and counts a turn; when the chosen side
                // has no living character left, the sub-step returns false and the next index
                // hands the turn to the other side.
                if(sequentialCharacterList.Count <= sequentialIndex){
                    sequentialIndex = 0;
                    sequentialIndex1 = -1;
                    sequentialIndex2 = -1;
                    nowTurn++;
                }
                if(sequentialIndex%2 == 0)
                {
                    if(NextTurnSequentialEnemyNoSub(ref sequentialIndex1, ref sequentialCharacterList1))return;
                }
                else
                {
                    if(NextTurnSequentialEnemyNoSub(ref sequentialIndex2, ref sequentialCharacterList2))return;
                }
            }
        }
		
        /// <summary>
        /// Advances the given cursor past empty slots and dead characters, returning true at a
        /// living one and false once the cursor reaches the list end, where it stays until the next
        /// wrap.
        /// </summary>
        private bool NextTurnSequentialEnemyNoSub(ref int _sequentialIndex, ref List<int> _sequentialCharacterList) {
            for(;;)
            {
                do{
                    _sequentialIndex++;
                    if(_sequentialCharacterList.Count <= _sequentialIndex){
                        return false;
                    }
                }while(_sequentialCharacterList[_sequentialIndex] == 0);
                turnPartyNo = RogueLib.PVPEngine.partys.NextCharacterEnemyNo(_sequentialCharacterList[_sequentialIndex]);
                if(!RogueLib.PVPEngine.enemyManager.enemyClasses[_sequentialCharacterList[_sequentialIndex]].IsDead)
                {
                    return true;
                }
            }
        }
		
        /// <summary>
        /// ターン切り替え処理
        /// シーケンシャル（列で決まった順番に従って交替する）
        /// </summary>
        private void NextTurnSequentialCost() {
            int startIndex = sequentialIndex;//無限ループ回避
            for(;;)
            {
                // Same stepping as NextTurnRoundRobin: skip empty slots, wrap and count a turn at
                // the end, and keep going until a living character is found.
                do{
                    sequentialIndex++;
                    if(sequentialIndex == startIndex)return;
                    if(sequentialCharacterList.Count <= sequentialIndex){
                        sequentialIndex = 0;
                        nowTurn++;
                    }
                }while(sequentialCharacterList[sequentialIndex] == 0);
			
                turnPartyNo = RogueLib.PVPEngine.partys.NextCharacterEnemyNo(sequentialCharacterList[sequentialIndex]);
                if(!RogueLib.PVPEngine.enemyManager.enemyClasses[sequentialCharacterList[sequentialIndex]].IsDead)
                {
                    return;
                }
            }
        }
		
        /// <summary>
        /// ターン切り替え処理
        /// ランダム
        /// </summary>
        private void NextTurnRandom() {
            // The party collection picks the next party and then a random actor in it; nowTurn
            // grows each time the chosen party equals firstTurnPartyNo.
            turnPartyNo = RogueLib.PVPEngine.partys.TurnChange(turnPartyNo);
            RogueLib.PVPEngine.partys.NextCharacterRandom(turnPartyNo);
            if(turnPartyNo == firstTurnPartyNo){
                nowTurn++;
            }
        }
		
        public void UpdateFirstMoveForSequential()
        {
            if (sequentialCharacterList.Count > 0)
            {
                // The party of the character in the first slot moves first, and each party then
                // takes its first listed member as its actor.
                firstTurnPartyNo = RogueLib.PVPEngine.characters.Get(sequentialCharacterList[0]).partyNo;
                turnPartyNo = firstTurnPartyNo;
            }
            List<Party> list = RogueLib.PVPEngine.partys.FindAlllParty();
            foreach( var party in list ){
                party.SetFirstMoveCharacter(sequentialCharacterList);
            }
        }
		
    }
}
