/*
 * Keeps the roster of PvP combatants and decides whom each one chases. Characters holds every
 * Character, answers lookups by party, team, position and liveness, and builds spawn orders as
 * lists of enemy numbers in which 0 marks an empty slot. A Character stores only numbers, and its
 * EnemyClass is looked up from the enemy manager by enemyNo on each access, so live state such as
 * death and position comes from there. Character.Update fills searchTargetNo by trying, in turn, a
 * straight attack, an area skill, the shortest path and finally a random pick.
 */
using System.Collections.Generic;
using System;
using RogueLib;
using RogueLib.Algorithm.AStar;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;

namespace RoguePVP{
	public class Characters{

		/// <summary>
		/// The same list instance lives as long as the object: Initialze clears it in place, and
		/// FindAll hands out this very instance, so a caller that edits the returned list edits the
		/// roster.
		/// </summary>
		public List< Character > characterlist{ get; private set; }

		public Characters(){

			characterlist = new List<Character>();
			Initialze ();

		}

		public void Initialze(){

			characterlist.Clear ();

		}

		/// <summary>
		/// Building the Character also creates a new enemy in the enemy manager, because the
		/// constructor calls Generate, so each call adds one unit to the battle as well as one
		/// roster entry.
		/// </summary>
		public Character Add( MonsterFang fang, int partyNo, int teamNo, bool isLeader ){
			Character c = new Character ( fang, teamNo, partyNo, isLeader );

			characterlist.Add( c );

			return c;
		}

		/// <summary>
		/// Returns the first Character with that enemy number, or null when none matches.
		/// </summary>
		public Character Get( int enemyNo ){

			return characterlist.Find( dt => dt.enemyNo == enemyNo );
	
		}

		public List< Character > FindAll(){

			return characterlist ;

		}

		public List< Character > FindInTeam( int teamNo ){

			return characterlist.FindAll( dt => dt.teamNo == teamNo );
	
		}

		public List< Character > FindInParty( int partyNo ){
	
			return characterlist.FindAll( dt => dt.partyNo == partyNo );
	
		}

		public List< Character > FindAliveInParty( int partyNo ){
	
			// The && short-circuits, so only members of the requested party have their enemyClass
			// read.
			return characterlist.FindAll( dt => dt.partyNo == partyNo && dt.enemyClass.IsDead == false );
	
		}

		//自分のパーティ以外のキャラクター
		public List< int > FindNotMyPartyAliveCharacter( int partyNo ){
	
			// Candidates come from every EnemyClass the manager holds, not only registered
			// characters; the caller's party members are gathered first so they can be excluded by
			// enemy number.
			List< Character > characters = characterlist.FindAll( dt => dt.partyNo == partyNo );

			List<int> returnlist = new List<int>();

			foreach( EnemyClass _enemyclass in PVPEnemyManager.Instance.enemyClasses ){

				EnemyClass enemyClass = _enemyclass;

				if( enemyClass == null ){
					continue;
				}

				if( enemyClass.IsDead == true ){
					continue;
				}

				int enemyno = enemyClass.enemyNo;

				// Skips members of the caller's party, so any other living enemy is returned,
				// including one never added as a Character.
				if( characters.Find( dt => dt.enemyNo == enemyno ) != null ){ 
		
					continue;
				}

				returnlist.Add( enemyClass.enemyNo );

			}

			return returnlist;
	
		}
		//自分のパーティ以外のキャラクター
		public List< int > FindNotMyPartyAliveEnemy( int partyNo ){

			// Unlike FindNotMyPartyAliveCharacter, only registered characters of other parties
			// count here, and the party test runs first so only their enemyClass is read.
			List< Character > characters =  characterlist.FindAll( dt => dt.partyNo != partyNo && dt.enemyClass.IsDead == false  );

			List<int> returnlist = new List<int>();

			foreach (Character dt in characters){

				returnlist.Add( dt.enemyNo );

			}

			return returnlist;
	
		}

		//同じ座標にいる敵を探す
		public Character FindPosition( POINT position ){

			// Returns the first living character standing on that point, or null; dead characters
			// on the same cell are ignored.
			return characterlist.Find( dt => dt.enemyClass.position.Equals ( position ) && dt.enemyClass.IsDead == false );
	
		}

		//１：１で配置する
		public List<int> RoundRobin( List<int> partys ){

			// Dictionary.Add throws if partys repeats a party number; columnCount ends as the size
			// of the largest party.
			Dictionary< int, List< Character > > charactersDict = new Dictionary<int, List<Character>> ();
			int columnCount = 0;
			foreach(int partyNo in partys){
				charactersDict.Add ( partyNo, FindInParty ( partyNo ) );
				if (columnCount < charactersDict[partyNo].Count) {
					columnCount = charactersDict [partyNo].Count;
				}
			}

			List<int> returnList = new List<int>();
			// Interleaves one character per party for each column and writes 0 where a party has
			// run out. Taking the parties in dictionary order, party 1 with enemies 5,6,7 and
			// party 2 with enemy 8 gives 5,8,6,0,7,0.
			for ( int column = 0; column < columnCount; ++column ) {
				foreach (var kvp in charactersDict) {
					if (column < kvp.Value.Count) {
						returnList.Add(kvp.Value[column].enemyNo);
					} else {
						returnList.Add(0);
					}
				}
			}
			return returnList;
		}

		/// <summary>
		/// EnemyNoの順に配置する
		/// </summary>
		/// <returns>登録順序リスト</returns>
		/// <param name="partys">1:2、2:1</param>
		public List<int> SequentialByEnemyNo( List<int> partys, out List< int > party1EnemyNos, out List< int > party2EnemyNos ){

			// Builds the same interleaved, 0-padded list as RoundRobin.
			Dictionary< int, List< Character > > charactersDict = new Dictionary<int, List<Character>> ();
			int columnCount = 0;
			foreach(int partyNo in partys){
				charactersDict.Add ( partyNo, FindInParty ( partyNo ) );
				if (columnCount < charactersDict[partyNo].Count) {
					columnCount = charactersDict [partyNo].Count;
				}
			}

			List<int> returnList = new List<int>();
			for ( int column = 0; column < columnCount; ++column ) {
				foreach (var kvp in charactersDict) {
					if (column < kvp.Value.Count) {
						returnList.Add(kvp.Value[column].enemyNo);
					} else {
						returnList.Add(0);
					}
				}
			}

			party1EnemyNos = new List< int >();
			// partys must include both 1 and 2, or the indexer throws KeyNotFoundException; each
			// out list holds that party's enemy numbers in roster order, without 0 padding.
			for (int i = 0; i < charactersDict[1].Count; i++) {
				party1EnemyNos.Add ( charactersDict[1][i].enemyNo );
			}

			party2EnemyNos = new List< int >();
			for (int i = 0; i < charactersDict[2].Count; i++) {
				party2EnemyNos.Add ( charactersDict[2][i].enemyNo );
			}

			return returnList;
		}

		/// <summary>
		/// settings.jsonでの登録数の順（コストで順序付けされている）にキャラを敵に登録する
		/// </summary>
		/// <returns>登録順序リスト</returns>
		/// <param name="partys">:1</param>
		public List<int> SequentialByCost(List<int> partys) {
			List<int> returnList = new List<int>();
			// partyList copies partys so the loop below removes characters in the caller's party
			// order.
			List<int> partyList = new List<int>();
			foreach (int partyNo in partys) {
				partyList.Add(partyNo);
			}

			// 引数のpartysをKeyとしたCharacterのDictionaryとそのIndexを作る
			Dictionary<int, List<Character>> charactersDict = new Dictionary<int, List<Character>> ();
			Dictionary<int, int> charactersIndexDict = new Dictionary<int, int> ();
			foreach(int partyNo in partys){
				List< Character > characters = characterlist.FindAll( dt => dt.partyNo == partyNo );
				// OrderBy is a stable sort, so characters of equal cost keep their roster order
				// within the party.
				System.Linq.IOrderedEnumerable<Character> characters_orderedByCost = System.Linq.Enumerable.OrderBy(characters, dt => dt.cost);
				charactersDict.Add(partyNo, System.Linq.Enumerable.ToList(characters_orderedByCost));
				charactersIndexDict.Add(partyNo, 0);
			}

			// Partyから敵を登録していく
			// 敵の登録数はPartyごとの合計コストが多いほど多い(=登録を打ち切るキャラクター数はPartyごとの合計コストより異なる)ので
			// 対戦が終わらない場合は最初の登録でEnemyリストから排除される
			// そのため登録するときに若い番号（最初に排除されてしまう）が不公平になる可能性がある
			while (true) {
				// Each round reads the cheapest remaining character of every party and finds the
				// lowest of those costs; once every party is empty, costMin stays int.MaxValue and
				// the loop ends.
				Dictionary<int, int> charactersCost = new Dictionary<int, int>();
				int costMin = int.MaxValue;
				foreach (var characters in charactersDict) {
					if (0 < characters.Value.Count) {
						charactersCost.Add(characters.Key, characters.Value[0].cost);
						if (costMin > characters.Value[0].cost) {
							costMin = characters.Value[0].cost;
						}
					}
				}
				if (costMin == int.MaxValue) {
					break;
				}
				// Each party whose front character costs exactly costMin emits it, so at least one
				// character is removed per round and ties leave in partys order. Party 1 costs 1,3
				// and party 2 costs 2,3 give rounds p1(1), then p2(2), then p1(3) and p2(3).
				foreach (var partyNo in partyList) {
					if (charactersCost.ContainsKey(partyNo)) {
						if (charactersCost[partyNo] == costMin) {
							returnList.Add(charactersDict[partyNo][0].enemyNo);
							charactersDict[partyNo].RemoveAt(0);
						}
					}
				}
			}
			return returnList;
		}

	}
	
	/// <summary>
	/// Holds a unit's team, party and enemy numbers plus its current pursuit target; enemyNo 0
	/// means no enemy is bound and searchTargetNo 0 means no target.
	/// </summary>
	public class Character{

		public int teamNo{ get; private set;}
		public int partyNo{ get; private set;}
		public int enemyNo{ get; private set;}

		public int searchTargetNo{ get; private set; }
		/// <summary>
		/// The path length to the target: 0 when the target was chosen without a route, and 999
		/// after a reset so that any shorter route found will replace it.
		/// </summary>
		public int searchRouteDistance{ get; private set; }
		public bool enchantOn{ get; set; }

		/// <summary>
		/// Looked up on every read rather than cached, so it always reflects the manager's current
		/// object.
		/// </summary>
		public EnemyClass enemyClass{
			get{
				return PVPEngine.enemyManager.FindEnemy (enemyNo);
			}
		}
		public int cost{
			get{
				return enemyClass.pvpData.fang.Cost;
			}
		}

		public MonsterFang fang{ get; private set;}

		/// <summary>
		/// The parameter order is teamNo then partyNo, and Characters.Add passes them in that
		/// order.
		/// </summary>
		public Character( MonsterFang fang, int teamNo, int partyNo, bool isLeader ){
			this.teamNo = teamNo;
			this.partyNo = partyNo;
			// The enemy manager creates the unit and hands back its enemy number, which is all the
			// Character keeps of it.
			enemyNo = PVPEngine.enemyManager.Generate ( fang, partyNo, isLeader  );
			this.fang = fang;

			ResetSearchTarget ();
		}

		/// <summary>
		/// Unbinds the character by zeroing its numbers; fang is kept, and nothing here removes the
		/// enemy from the manager.
		/// </summary>
		public void Initialize(){

			teamNo = 0;
			partyNo = 0;
			enemyNo = 0;

			enchantOn = false;

			ResetSearchTarget ();
		}

		//パーティ内の行動状態Update 自分の行動の直前
		public	void Update( ){

			// enemyClasses is indexed directly by enemy number here, whereas the enemyClass
			// property goes through FindEnemy.
			EnemyClass enemyClass = PVPEngine.enemyManager.enemyClasses [enemyNo];

			//危険な時は逃げる。
			if (enemyClass.IsDangerEscape == true) {
				// A unit in danger-escape keeps its current target while that target lives; with
				// no target, or a dead one, it falls through and picks again.
				if (searchTargetNo != 0) {
					EnemyClass targetEnemyClass = PVPEngine.enemyManager.enemyClasses [searchTargetNo];
					if (targetEnemyClass.IsDead == false) {
						return;
					}
				}
			}

			// The reset must run before UpdateTarget, because SetRoute accepts only routes shorter
			// than searchRouteDistance, which the reset sets to 999.
			ResetSearchTarget ();

			UpdateTarget ();

		}

		void ResetSearchTarget(){
		
			searchTargetNo = 0;
			searchRouteDistance = 999;
		}



		//ターゲット更新
		void UpdateTarget(){
			EnemyClass enemyClass = PVPEngine.enemyManager.enemyClasses [enemyNo];

			List< int > enemyAliveCharacters = new List<int> ();

			bool isColonialMarines = false;

			// ALERT stays 0 when the driver param is absent, and int.TryParse also leaves it 0
			// when the value is not an integer.
			int ALERT = 0;
			if( enemyClass.IsDriverParam( "Obje_Attacker" ) ){
				Dictionary<string, string> data = enemyClass.GetDriverParam ( "Obje_Attacker" );
				int.TryParse (data["Obje_Attacker"], out ALERT);

			}
			// When this roll succeeds, the candidates are every living enemy outside the party;
			// when it fails, or that list is empty, only living characters of other parties are
			// used.
			isColonialMarines = RogueDataManager.Random.Probability (ALERT);
			if (isColonialMarines == true) {
				enemyAliveCharacters = PVPEngine.characters.FindNotMyPartyAliveCharacter (partyNo);
			}
			if( enemyAliveCharacters.Count == 0 ){
				enemyAliveCharacters = PVPEngine.characters.FindNotMyPartyAliveEnemy ( partyNo );
			}

			//直線的に攻撃できるか
			List<int> targetHitList = new List<int> ();
			// First choice is any visible candidate the unit can hit in a straight direction; one
			// is drawn at random and no route is needed.
			foreach (int id in enemyAliveCharacters) {

				EnemyClass target = PVPEngine.enemyManager.enemyClasses [id];

				if (target.IsInvisible == true) {
					continue;
				}

				DIRECTION targetDirection = enemyClass.IsAttackTargetDirection (target);
				if (targetDirection == DIRECTION.NONE) {
				} else {
					targetHitList.Add ( id );
				}

			}
			if (targetHitList.Count != 0) {
				searchTargetNo = RogueDataManager.Random.Lots ( ref targetHitList );
				searchRouteDistance = 0;
				return;
			}

			string sattack = enemyClass.ExcelData.skillAttackCommand.Trim ();
			// Second choice, tried only when the unit is not silenced and its skill attack command
			// is a JSON object, tests each visible candidate against the skill's area.
			if (enemyClass.IsSilence == false && enemyClass.IsSilence2 == false && sattack.StartsWith( "{") ) {

				//範囲攻撃できるか
				foreach (int id in enemyAliveCharacters) {

					EnemyClass target = PVPEngine.enemyManager.enemyClasses [id];

					if (target.IsInvisible == true) {
						continue;
					}

					//スキルを使用できる向き
					DIRECTION headToward = enemyClass.direction;
					// Turns the unit toward the target so the area is computed as if facing it.
					// The old heading is restored right after FindTargets, before any continue, so
					// the check leaves the direction unchanged.
					enemyClass.direction = DirectionHelper.CalcHeadToward ( enemyClass.position, target.position );


					// The command is parsed again for each candidate because the parsed object is
					// modified below.
					JObject jObject = JsonConvert.DeserializeObject<JObject>( sattack );

					//貫通にするか
					jObject["pierce"] = true;
					if (enemyClass.IsDriverParam ("NotPIERCE")) {
						jObject ["pierce"] = false;
					}

					// A straight skill is tested as eightway, which widens the area for this
					// check.
					if ((string)jObject ["scope"] == "straight") {
						jObject ["scope"] = "eightway";
					}

					Special special = SpecialUtil.CreateSpecialFromSkillJson(jObject, MapManager.Instance, SpecialScope.TargetType.BOTH );

					//スキル攻撃範囲
					byte shotMask = 0xff;
					// A FIX_DIR_SATTACK driver param replaces the default mask with the directions
					// converted from its string.
					if (enemyClass.IsDriverParam ("FIX_DIR_SATTACK") ) {
						shotMask = DirectionHelper.Conv10KeyStringToBit ( enemyClass.GetDriverParam ("FIX_DIR_SATTACK")["FIX_DIR_SATTACK"] );
					}
					List< POINT > range = special.Scope.FindTargets ( enemyClass.position, enemyClass.direction, shotMask  );
					enemyClass.direction = headToward;

					if (special.Scope.Scope == SpecialScope.ScopeType.SELF) {
						//自分は判定しない
						continue;
					}

					// Skills whose target field is ENEMY are not counted here.
					if ( jObject.GetOrDefault("target",string.Empty) == "ENEMY") {
						//敵には使えない
						continue;
					}

					// The candidate counts only if its position is inside the area and the
					// matching point is not the zero point.
					POINT obj = range.Find (d => d == target.position );
					if (obj !=  null && obj.IsZero == false) {
						targetHitList.Add ( id );
					}

				}

			}

			if (targetHitList.Count != 0) {
				searchTargetNo = RogueDataManager.Random.Lots ( ref targetHitList);
				searchRouteDistance = 0;
				return;
			}

			// Third choice picks the nearest target by path length, searching the same kind of
			// candidate list that the roll chose.
			if (isColonialMarines == true) {
				UpdateNearTargetForNotParty ();
			} else {
				UpdateNearTargetForAnotherParty ();
			}

			//メタルスライムとかを発見できないイベント対策
			if (searchTargetNo == 0) {
				UpdateRandomTargetForAnotherParty ();
			}

		}

		//自分のパーティ以外の最も近い敵を探す
		void UpdateNearTargetForNotParty(){

			EnemyClass enemyClass = PVPEngine.enemyManager.enemyClasses [enemyNo];

			// Paths to each visible candidate, and SetRoute keeps the shortest one, so loop order
			// only matters when routes tie.
			List< int > characters = PVPEngine.characters.FindNotMyPartyAliveCharacter ( partyNo );
			foreach( int characterNo in characters ){

				EnemyClass target = PVPEngine.enemyManager.enemyClasses [characterNo];

				if (target.IsInvisible == true) {
			continue;
				}

				List< PathFinderNode > routelist = PVPEngine.enemyManager.GeneratePath ( enemyClass.walkflyType, enemyClass.position, target.position, true );

				if (routelist != null && routelist.Count > 0) {
					SetRoute ( routelist  );
				}

			}

		}

		//自分のパーティ以外の最も近い敵を探す
		void UpdateNearTargetForAnotherParty(){
			
			EnemyClass enemyClass = PVPEngine.enemyManager.enemyClasses [enemyNo];

			List< int > characters = PVPEngine.characters.FindNotMyPartyAliveEnemy ( partyNo );
			foreach( int characterNo in characters ){
				
				EnemyClass target = PVPEngine.enemyManager.enemyClasses [characterNo];

				if (target.IsInvisible == true) {
					continue;
				}


				List< PathFinderNode > routelist = PVPEngine.enemyManager.GeneratePath ( enemyClass.walkflyType, enemyClass.position, target.position, true );
		
				if (routelist != null && routelist.Count > 0) {
					SetRoute ( routelist  );
				}

			}

		}
		/// <summary>
		/// Keeps a route only when it is strictly shorter than the best so far. The target is
		/// whoever occupies the route's last cell on the map, and a cell holding enemy number 0 is
		/// ignored. Routes of 7 and then 4 nodes end at distance 4, and a later route of 4 nodes
		/// does not replace it.
		/// </summary>
		void SetRoute( List< PathFinderNode > routelist ){

			if (searchRouteDistance > routelist.Count) {
				int no = MapManager.Instance.mapArray [routelist [routelist.Count-1].X,  routelist [routelist.Count-1].Y].enemyNo;
				if (no != 0) {
					searchTargetNo = no;
					searchRouteDistance = routelist.Count;
				}
			}
		}

		//自分のパーティ以外の楽なのランダムな敵を探す
		void UpdateRandomTargetForAnotherParty(){
			
			List<int> characters = PVPEngine.characters.FindNotMyPartyAliveEnemy ( partyNo );
			// With no one left, the target is cleared and a message is logged.
			if (characters.Count == 0) {
				UnityEngine.Debug.Log ("リターゲットなし");
				searchTargetNo = 0;
				searchRouteDistance = 0;
				return;

			}

			// Picks a random index into the list; distance 0 marks a target chosen without a
			// route.
			searchTargetNo = characters [ RogueDataManager.Random.RangeInt( 0, characters.Count) ];
			searchRouteDistance = 0;

		}

		public override string ToString(){
			System.Text.StringBuilder sb = new System.Text.StringBuilder ();

			EnemyClass enemyClass = PVPEngine.enemyManager.enemyClasses [enemyNo];

			// AppendLine adds a trailing newline to the one-line summary.
			sb.AppendLine ( string.Format(
				"[enemyNo={0}, searchTargetNo={1}, enemyClass={2}, fang={3}]"
				, enemyNo, searchTargetNo, enemyClass.StatusToString (), fang.ToString() ));

			return sb.ToString ();
		}

	}

}
