/*
 * Manages the PvP parties: registering them, placing them on the map at the start, keeping turn
 * records and checking for the end of the game. Partys holds Party objects found by partyNo, and
 * places each party's Characters from PVPEngine.characters on the stage's enemy points, either at
 * random or at a fixed numbered point per slot. Turn queries are passed on to the Party objects,
 * and a party counts as out once its current total hit points are 0.
 */
using System.Collections.Generic;
using System;
using RogueLib;

namespace RoguePVP{
	/// <summary>
	/// Chooses how SetParty places a party; UNDEFINED makes SetParty return false.
	/// </summary>
	public class FORMATION
	{
		public enum TYPE{
			[Name("未定義")]
			UNDEFINED = 0,
			[Name("ランダム")]
			RANDOM = 1,
			[Name("番号指定配置")]
			FIXNUMBER = 2,
		}
	}


	public class Partys{
		const int MAX_PLAYER = 10;//プレイヤーの最大数

		public List< Party > partylist{ get; private set; }

		public Partys(){

			partylist = new List<Party>();
			Initialze ();

		}
		public void Initialze(){

			partylist.Clear ();

		}


		/// <summary>
		/// Returns the existing party when partyNo is already registered, and teamNo is then
		/// ignored. The limit check runs before adding, so with MAX_PLAYER at 10 an eleventh party
		/// is still added, and null comes back only once 11 exist.
		/// </summary>
		public Party Add( int partyNo, int teamNo  = 0 ){

			Party party = Get ( partyNo );
			if (party == null) {
				
				if (partylist.Count > MAX_PLAYER) {
					UnityEngine.Debug.Log ("PARTY MAX");
					return null;
				}

				party = new Party ( partyNo, teamNo );
				partylist.Add( party );
				return party;
			} else {
				return party;
			}
		}

		public void Remove( Party obj ){
			partylist.Remove ( obj );
		}
		public void Remove( int partyNo ){
			// Removes every party with that number.
			partylist.RemoveAll ( dt => dt.partyNo == partyNo );
		}
		public Party Get( int partyNo ){
			return partylist.Find ( dt => dt.partyNo == partyNo  );
		}



		//パーティの配置フォーメーションを指定する

		public void SetFormation( int partyNo, FORMATION.TYPE type ){
			Party party = Get ( partyNo );
			if (party != null) {
				party.SetFormation ( type );
			}
		}

		//パーティの配置
		public bool SetParty( Party party ){

			// A null party counts as success; RANDOM and FIXNUMBER place the party's characters,
			// and any other formation returns false.
			if (party == null) {

				return true;
		
			}

			if (party.formation == FORMATION.TYPE.RANDOM) {
				return SetStageRandom ( PVPEngine.characters.FindInParty (  party.partyNo ) );
			} 

			if (party.formation == FORMATION.TYPE.FIXNUMBER) {
				return SetStageFixNumber ( PVPEngine.characters.FindInParty (  party.partyNo ) );
			}
			return false;
		}

		//空マスのランダム配置
		bool SetStageRandom( List< Character > characters ){

			//配置済みのマップを作る
			List<POINTINT> pointList = PVPEngine.mapManager.enemyPointDictList[1];

			//対戦席配置

			if (pointList.Count == 0) {
				UnityEngine.Debug.Log ("not found Stage Enemy Point");
				return false;
			}

			//配置位置有効判定
			bool isvalidpoint = false;
			// If any point carries the value 2, points are treated as tagged by party, and a
			// character may only take a point whose value equals its party number; otherwise any
			// point is allowed.
			foreach (POINTINT dt in pointList) {
				if (dt.Value == 2) {
					isvalidpoint = true;
				}
			}

			foreach (Character dt in characters) {

				// Each character gets up to 100 rejected draws; when they run out the method
				// returns false and leaves already placed characters where they are.
				int count = 100;
				while ( true ) {
					if (0 == count) {
						UnityEngine.Debug.Log ("配置位置が不足している可能性あり:" + pointList.Count + " " + characters.Count + " " + isvalidpoint);
						return false;
					}
		
					POINTINT pos = RogueDataManager.Random.Lots (ref pointList);
					if (isvalidpoint) {
						if (pos.Value != dt.partyNo) {
							count--;
							continue;
						}
					}

					if (! PVPEngine.mapManager.IsMovableEnemy ( dt.enemyClass, pos )) {
						count--;
						continue;
					}

					PVPEngine.enemyManager.SetPosition ( dt.enemyNo, pos );
					break;
				}
			}
			return true;
	
		}
		/// <summary>
		///  固定位置配置
		/// </summary>
		/// <returns><c>true</c>, if stage fix number was set, <c>false</c> otherwise.</returns>
		/// <param name="characters">Characters.</param>
		bool SetStageFixNumber( List< Character > characters ){

			//配置済みのマップを作る
			List<POINTINT> pointList = PVPEngine.mapManager.enemyPointDictList[1];

			//対戦席配置

			if (pointList.Count == 0) {
				UnityEngine.Debug.Log ("not found Stage Enemy Point");
				return false;
			}

			for (int i=0; i<characters.Count; ++i) {

				if( characters[i].enemyNo == 0){
					continue;
				}

				// The slot value joins party and list position: the third character (i=2) of party
				// 2 needs the point whose value is 23.
				int valNo = ( characters [i].partyNo * MAX_PLAYER ) + i + 1;

				POINTINT pos = pointList.Find ( dt => dt.Value == valNo );
				// A missing slot or an unmovable cell is skipped without a message, and the method
				// still returns true.
				if ((POINT)pos == (POINT)null ) {
					continue ;		
				}
				if( PVPEngine.mapManager.IsMovableEnemy ( characters[i].enemyClass , pos )) {
					PVPEngine.enemyManager.SetPosition (  characters[i].enemyNo, pos );
				}

			}

			return true;

		}


		//Partyのどれかがゲームオーバー状態かを確認します
		public bool IsGameEnd( ){

			// The game ends as soon as any one party's current total hit points reach 0.
			foreach (Party dt in partylist) {
				if (dt.GetTotalHitPointNow () == 0) {
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// 全てのパーティを取得する
		/// </summary>
		/// <returns>The lll party.</returns>
		public List< Party > FindAlllParty( ){
			// Returns a copy, so changing it does not change the registered parties.
			return new List<Party>( partylist );

		}
		/// <summary>
		/// ゲーム中のパーティを取得する
		/// </summary>
		/// <returns>The lll party.</returns>
		public List< Party > FindActiveParty( ){
			return partylist.FindAll (dt => ! (dt.GetTotalHitPointNow () == 0));

		}

		//行動フェーズスキップの設定
		public void SetTurnFirst(){
			foreach (Party dt in partylist) {
				dt.SetTurnFirst ();
			}
		}
		//行動フェーズランダムの設定
		public void SetTurnRandom(){
			foreach (Party dt in partylist) {
				dt.SetTurnRandom ();
			}
		}

		//すべての順番を更新
		public int NextCharacterEnemyNo( int enemyNo ){
			int partyNo = 0;

			// Every party is asked, with no early exit; the result is the last party whose
			// SetTurnEnemyNo returned true, or 0 if none did.
			foreach( Party dt in partylist ){
				if ( dt.SetTurnEnemyNo ( enemyNo ) ) {
					partyNo = dt.partyNo;
	}
			}

			return partyNo ;
		}
		//指定したパーティの順番を更新
		public void NextCharacterRandom( int partyNo ){

			// partyNo must be registered, since Get returns null otherwise.
			Party party = Get ( partyNo );
			party.SetTurnRandom ();
		}
		//今回行動キャラ
		public int TurnCharacterNo( int partyNo ){

			Party party = Get ( partyNo );
			if (party != null) {
				return party.nowCharacterNo;	
			}
			return 0;
		}

		//パーティのターン管理切り替え
		public int TurnChange( int partyNo ){

			// Returns the first party whose number differs, which with two parties is the
			// opponent; at least one other party must exist.
			Party party = partylist.Find( dt => ! (dt.partyNo == partyNo) );
			return party.partyNo ;

		}

		//整数のパーセンテージを返す
		public float GetHitPointRate( int partyNo ){

			Party party = Get ( partyNo );
			return party.GetHitPointRate ( );

		}

		//敵からパーティを返す

		public Party FromEnemy( int enemyNo ){

			// enemyNo must belong to a registered Character, and its party must be registered.
			Character character = PVPEngine.characters.Get ( enemyNo );
			return Get ( character.partyNo );
		}

		public override string ToString(){
			System.Text.StringBuilder sb = new System.Text.StringBuilder ();

			// Writes one line per party, in registration order.
			foreach (Party dt in partylist) {
				sb.AppendLine ( dt.ToString () );
			}
			return sb.ToString ();
		}
	}


}
