/*
 * Keeps a fixed pool of enemy records and the list that sets their turn order, and runs the enemy
 * side of each turn through that list. A turn runs TurnFirst, TurnStart (with respawns), an
 * optional counter-attack pass, TurnExecuteAttack, TurnExecuteMove and TurnEnd. Each phase reads
 * turn counters and per-enemy flags left by the one before, and snapshots the action list before
 * acting. The pool, the map grid's enemyNo cells and actionList have to stay in step: a live enemy
 * has a pool slot, its number on its map cell and an entry in actionList. Path finding reuses one
 * shared A* grid, which writeGridData rebuilds before each search.
 */
namespace RogueLib
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;

	using UnityEngine;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;

	using RogueLib.Algorithm.AStar;
	using RogueLib.MAP;
	using RogueLib.MAP.Spawn;

	////////////////////////////////////////////////////////////////////////////
	//index
	//static member variable
	//member variable(public property private field)
	//Singleton
	//member function

	////////////////////////////////////////////////////////////////////////////
	/****
	// EnemyManager
	// 
	// note:敵の管理
	****/
	////////////////////////////////////////////////////////////////////////////
	public sealed class EnemyManager
	{
		/****************************************************************
		* static member variable
		****************************************************************/

		//インスタンス
		private static EnemyManager instance;

		/****************************************************************
		* member variable
		****************************************************************/
		//state load data flag
		private bool isStateLoadFlag;

		//Enemyクラスインスタンス配列
		public EnemyClass[] enemyClasses;

		//行動リスト
		public LinkedList<int> actionList;

		//配列の使われていない箇所の先頭を示すカウンタ
		private int nextUnusedEnemyNo;
		/// <summary>
		/// Player position for which tempPlayerDistance was last built; CreateTempObjectMapping
		/// compares against it so both distance maps are rebuilt only after the player moves.
		/// </summary>
		private POINT tempPlayerDistancePosition;
		/// <summary>
		/// Index 0 holds the walking distance map around the player and index 1 the flying one,
		/// both filled by CreateTempObjectMapping.
		/// </summary>
		public MapDistanceDistribution[] tempPlayerDistance;
		/// <summary>
		/// Indexed [x, y] and shared by every path request, so each GeneratePath call rewrites it
		/// through writeGridData before running A*.
		/// </summary>
		public GridData[,] gridData; //AStar GridData
		//Pathの生成
		private	PathFinder RoutePathGenerator;

		/// <summary>
		/// Filled once in the constructor: for each ailment or effect type, the resistance tag
		/// strings that cover it.
		/// </summary>
		public Dictionary<ELEMENT.TYPE, string[]> protectDict;

		/// <summary>
		/// Enemy excel ids added through AddSpawnList; ClearRebirthList empties it.
		/// </summary>
		public List<int> spawnList = new List<int>();
		/// <summary>
		/// Each entry is either "excelId" or "excelId:magnification"; GetMimeticEnemyId, SpawnRock
		/// and Rebirth split on ':' to read it.
		/// </summary>
		public List<string> rebirthList = new List<string>();

		/****************************************************************
		* member property(public property private field)
		****************************************************************/

		/****************************************************************
		* Singleton
		****************************************************************/
		public EnemyManager( )
		{
			// The instance is published from the constructor, so Instance returns whichever
			// EnemyManager was built last.
			EnemyManager.instance = this;

			this.actionList = new LinkedList<int>();

			// 129 slots, with slot 0 never filled by UnusedEnemyNo, because an enemyNo of 0 on a
			// map cell means the cell is empty and 0 is also the "none" return of the lookup
			// methods. Each record is built with its own index as its number.
			this.enemyClasses = new EnemyClass[129];
			for ( int cnt = 0; cnt <= 128; cnt++ )
			{
				this.enemyClasses[cnt] = new EnemyClass( cnt );
			}
			// Slot searches start at 1 so that the reserved slot 0 is skipped.
			this.nextUnusedEnemyNo = 1;
			this.tempPlayerDistancePosition = new POINT();
			this.tempPlayerDistance = new MapDistanceDistribution[2];
			this.tempPlayerDistance[0] = new MapDistanceDistribution();
			this.tempPlayerDistance[1] = new MapDistanceDistribution();

			//AStar Pathの生成
			this.RoutePathGenerator = new PathFinder();
			// Every cell gets its GridData object up front; path building only resets and rewrites
			// these objects and never allocates new ones.
			this.gridData = new GridData[MAP.CONST.MAX_WIDTH, MAP.CONST.MAX_HEIGHT];
			for ( int y = 0; y < MAP.CONST.MAX_HEIGHT; y++ )
			{
				for ( int x = 0; x < MAP.CONST.MAX_WIDTH; x++ )
				{
					this.gridData[x, y] = new GridData();
				}
			}

			//状態異常耐性パラメータの設定
			this.protectDict = new Dictionary<ELEMENT.TYPE, string[]>();
			// Broader tags cover several types: STATUS covers most ailments and ALL covers even
			// more. DEEPSLEEP is also covered by SLEEP.
			this.protectDict.Add( ELEMENT.TYPE.SLEEP, new string[] { "SLEEP", "STATUS", "ALL" } );
			this.protectDict.Add( ELEMENT.TYPE.DEEPSLEEP, new string[] { "DEEPSLEEP", "SLEEP", "STATUS", "ALL" } );
			this.protectDict.Add( ELEMENT.TYPE.BIND, new string[] { "BIND", "STATUS", "ALL" } );
			this.protectDict.Add( ELEMENT.TYPE.STUN, new string[] { "STUN", "STATUS", "ALL" } );
			this.protectDict.Add( ELEMENT.TYPE.POISON, new string[] { "POISON", "STATUS", "ALL" } );
			this.protectDict.Add( ELEMENT.TYPE.PARALYSIS, new string[] { "PARALYSIS", "STATUS", "ALL" } );
			this.protectDict.Add( ELEMENT.TYPE.BLIND, new string[] { "BLIND", "STATUS", "ALL" } );
			this.protectDict.Add( ELEMENT.TYPE.HALLUCINATORY, new string[] { "HALLUCINATORY", "STATUS", "ALL" } );
			this.protectDict.Add( ELEMENT.TYPE.CONFUSE, new string[] { "CONFUSE", "STATUS", "ALL" } );
			this.protectDict.Add( ELEMENT.TYPE.PETRIFICATION, new string[] { "PETRIFICATION", "STATUS", "ALL" } );
			// WEAKENDED and ACID cover each other, so either tag guards against both.
			this.protectDict.Add( ELEMENT.TYPE.WEAKENDED, new string[] { "WEAKENDED", "ACID", "STATUS", "ALL" } );
			this.protectDict.Add( ELEMENT.TYPE.ACID, new string[] { "ACID", "WEAKENDED", "STATUS", "ALL" } );
			this.protectDict.Add( ELEMENT.TYPE.BERSERK, new string[] { "BERSERK", "STATUS", "ALL" } );
			this.protectDict.Add( ELEMENT.TYPE.PROTECT, new string[] { "PROTECT", "STATUS", "ALL" } );
			this.protectDict.Add( ELEMENT.TYPE.SILENCE, new string[] { "SILENCE", "STATUS", "ALL" } );
			this.protectDict.Add( ELEMENT.TYPE.SHELL, new string[] { "SHELL", "STATUS", "ALL" } );
			this.protectDict.Add( ELEMENT.TYPE.SNEAK, new string[] { "SNEAK", "STATUS", "ALL" } );
			this.protectDict.Add( ELEMENT.TYPE.INVISIBLE, new string[] { "INVISIBLE", "STATUS", "ALL" } );
			this.protectDict.Add( ELEMENT.TYPE.REGEN, new string[] { "REGEN", "STATUS", "ALL" } );
			// HASTE lists ALL but not STATUS, unlike the other ailment entries.
			this.protectDict.Add( ELEMENT.TYPE.HASTE, new string[] { "HASTE", "ALL" } );
			this.protectDict.Add( ELEMENT.TYPE.SLOW, new string[] { "SLOW", "STATUS", "ALL" } );
			this.protectDict.Add( ELEMENT.TYPE.RUST, new string[] { "RUST", "STATUS", "ALL" } );
			this.protectDict.Add( ELEMENT.TYPE.EXPLOSION, new string[] { "EXPLOSION" } );
			this.protectDict.Add( ELEMENT.TYPE.FIRE, new string[] { "FIRE" } );
			this.protectDict.Add( ELEMENT.TYPE.WATER, new string[] { "WATER" } );
			this.protectDict.Add( ELEMENT.TYPE.WOOD, new string[] { "WOOD" } );
			this.protectDict.Add( ELEMENT.TYPE.LIGHT, new string[] { "LIGHT" } );
			this.protectDict.Add( ELEMENT.TYPE.DARK, new string[] { "DARK" } );
			this.protectDict.Add( ELEMENT.TYPE.TELEPORT, new string[] { "TELEPORT" } );
			// SPLIT, TRANSFORM and REBIRTH carry the BOSS tag in place of STATUS and ALL.
			this.protectDict.Add( ELEMENT.TYPE.SPLIT, new string[] { "SPLIT", "BOSS" } );
			this.protectDict.Add( ELEMENT.TYPE.TRANSFORM, new string[] { "TRANSFORM", "BOSS" } );
			this.protectDict.Add( ELEMENT.TYPE.REBIRTH, new string[] { "REBIRTH", "BOSS" } );
			this.protectDict.Add( ELEMENT.TYPE.STEALITEM, new string[] { "STEALITEM", "STATUS", "BOSS" } );
			this.protectDict.Add( ELEMENT.TYPE.BLOWBACK, new string[] { "BLOWBACK" } );
			this.protectDict.Add( ELEMENT.TYPE.SLEEP_PARALYSIS, new string[] { "SLEEP_PARALYSIS", "STATUS", "BOSS" } );
			this.protectDict.Add( ELEMENT.TYPE.POWERUP, new string[] { "POWERUP" } );
			this.protectDict.Add( ELEMENT.TYPE.KEEPBRAVE, new string[] { "KEEPBRAVE" } );
			this.protectDict.Add( ELEMENT.TYPE.INVINCIBLE, new string[] { "INVINCIBLE" } );
		}

		/****************************************************************
		* member function
		****************************************************************/
		public void AddSpawnList( int excelId )
		{
			// List.Find returns 0 when nothing matches, so an id is appended only when no equal
			// entry is already stored.
			if ( this.spawnList.Find( n => n == excelId ) == 0 )
			{
				this.spawnList.Add( excelId );
			}
		}

		/// <summary>
		/// Empties both spawnList and rebirthList, not only the rebirth list.
		/// </summary>
		public void ClearRebirthList()
		{
			this.spawnList.Clear();
			this.rebirthList.Clear();
		}

		/// <summary>
		/// Draws entries at random from a copy of rebirthList and returns the first excel id that
		/// differs from denyId; it returns 0 once every entry has been tried.
		/// </summary>
		public int GetMimeticEnemyId( int denyId )
		{
			List<string> rebirthTmp = new List<string>( this.rebirthList );
			while ( 0 < rebirthTmp.Count )
			{
				// Draws from the copy so rebirthList itself is never changed by the lottery or the
				// Remove below.
				string bossData = RogueDataManager.Random.Lots( ref rebirthTmp, 0 );
				int excelId;
				if ( bossData.Contains( ":" ) )
				{
					// The part before ':' is the excel id; any magnification after it is ignored
					// here.
					excelId = int.Parse( bossData.Split( ':' )[0] );
				}
				else
				{
					excelId = int.Parse( bossData );
				}
				// Example: if rebirthList holds "7:2" and "9" and denyId is 7, drawing "7:2"
				// removes it and the next draw returns 9.
				if ( excelId != denyId )
				{
					return excelId;
				}
				else
				{
					rebirthTmp.Remove( bossData );
				}
			}
			// 0 means no usable entry, either because rebirthList was empty or because every entry
			// matched denyId.
			return 0;
		}


		/**
		 * @func SpawnRock
		 * @brief リターナストーン使用時のロック仕様のチェック
		 **/
		public bool SpawnRock( POINT targetPoint, int targetEnemyNo )
		{
			ExcelDataManager excelDataManager = ExcelDataManager.Instance;
			MapManager map = MapManager.Instance;

			// Candidates come from rebirthList in random order; rejected ones are removed from the
			// copy so they are not drawn again.
			List<string> rebirthTmp = new List<string>( this.rebirthList );
			while ( rebirthTmp.Count > 0 )
			{
				string bossDataStr = RogueDataManager.Random.Lots( ref rebirthTmp, 0 );
				int excelId;
				string magnification = string.Empty;
				if ( bossDataStr.Contains( ":" ) )
				{
					string[] bossData = bossDataStr.Split( ':' );
					excelId = int.Parse( bossData[0] );
					magnification = bossData[1].Trim();
				}
				else
				{
					excelId = int.Parse( bossDataStr );
				}

				// The base enemy record is adjusted by the magnification text, which stays empty
				// when the entry has no ':' part.
				ExcelEnemys.Enemy enemysData = excelDataManager.GetEnemyData( excelId );
				enemysData = enemysData.UpdateMagnification( magnification );
				if ( enemysData.driverParam.Contains( "ROCK" ) )
				{
					rebirthTmp.Remove( bossDataStr );
					continue;
				}

				// Candidates whose id lies in 5000–5999 are rejected here, together with those
				// carrying the ROCK, TRAPGOLD, INVISIBLE, MIMETIC or NotRESPAWN driver params.
				if ( 5000 <= enemysData.id && enemysData.id < 6000 )
				{
					rebirthTmp.Remove( bossDataStr );
					continue;
				}

				// 脱出時のボス耐性処理（泥棒ボスを自動設定される処理を除外）
				if ( enemysData.driverParam.Contains( "TRAPGOLD" ) )
				{
					rebirthTmp.Remove( bossDataStr );
					continue;
				}

				if ( enemysData.driverParam.Contains( "INVISIBLE" ) )
				{
					rebirthTmp.Remove( bossDataStr );
					continue;
				}

				if ( enemysData.driverParam.Contains( "MIMETIC" ) )
				{
					rebirthTmp.Remove( bossDataStr );
					continue;
				}

				if ( enemysData.driverParam.Contains( "NotRESPAWN" ) )
				{
					rebirthTmp.Remove( bossDataStr );
					continue;
				}

				// Create receives a fresh POINT, so targetPoint itself is not handed to the new
				// enemy.
				POINT pt = new POINT( targetPoint.x, targetPoint.y );
				bool flag = Create( pt, enemysData, targetEnemyNo );
				if ( flag )
				{
					// Create writes the new slot number into the map cell, so reading it back
					// gives the new enemy's number.
					int no = map.mapArray[targetPoint.x, targetPoint.y].enemyNo;
					// ステータス変更を解除
					EnemyManager.Instance.enemyClasses[no].ResetStatusAilment();
					//敵生成の通知行動を追加
					COMMAND.Helper.Add( COMMAND.ACTION.NOTIFICATION, "E49@", string.Empty, "{\"enemyNo\":" + no + "}" );

					return true;
				}
				// Only the first candidate that passes every filter is tried; if Create fails for
				// it, the method returns false without drawing again.
				return false;
			}

			return false;
		}


		/// <summary>
		/// Turns an existing enemy into a different entry from rebirthList in place: the slot,
		/// position and turn-order entry stay, only excelId and the common setup change. Returns
		/// false when every entry has the same excel id as the current one.
		/// </summary>
		public bool Rebirth( int enemyNo )
		{
			ExcelDataManager excelDataManager = ExcelDataManager.Instance;
			// The current excel id is excluded so the enemy never comes back as the same entry.
			int exclusionEnemyNo = this.enemyClasses[enemyNo].excelId;
			List<string> rebirthTmp = new List<string>( this.rebirthList );
			while ( rebirthTmp.Count > 0 )
			{
				string bossDataStr = RogueDataManager.Random.Lots( ref rebirthTmp, 0 );
				int excelId;
				string magnification = string.Empty;
				if ( bossDataStr.Contains( ":" ) )
				{
					string[] bossData = bossDataStr.Split( ':' );
					excelId = int.Parse( bossData[0] );
					magnification = bossData[1].Trim();
				}
				else
				{
					excelId = int.Parse( bossDataStr );
				}
				if ( excelId != exclusionEnemyNo )
				{
					ExcelEnemys.Enemy enemysData = excelDataManager.GetEnemyData( excelId );
					enemysData = enemysData.UpdateMagnification( magnification );
					// excelId is set before SetEnemyCommonProcessing, so the setup call already
					// sees the new id.
					this.enemyClasses[enemyNo].excelId = excelId;
					this.enemyClasses[enemyNo].SetEnemyCommonProcessing( enemysData, null, false, false );
					return true;
				}
				else
				{
					rebirthTmp.Remove( bossDataStr );
				}
			}
			return false;
		}



		/// <summary>
		/// Returns the instance stored by the constructor; it stays null until an EnemyManager has
		/// been built.
		/// </summary>
		public static EnemyManager Instance
		{
			get
			{
				return instance;
			}
		}

		//使われていないEnemyNoを探し、EnemyNoかnoneを返す
		private int UnusedEnemyNo( int exclusionEnemyNo = 0 )
		{
			// Round-robin search: scans from nextUnusedEnemyNo up to 127, then wraps to 1 up to
			// the old start. Example: with next = 126, slots 126 and 127 alive and slot 5 dead,
			// the second loop returns 5 and next becomes 6.
			for ( int cnt = this.nextUnusedEnemyNo; cnt < 128; cnt++ )
			{
				if ( this.enemyClasses[cnt].IsDead && cnt != exclusionEnemyNo )
				{
					this.nextUnusedEnemyNo = cnt + 1;
					return cnt;
				}
			}
			// The wrap-around pass covers the slots before the starting point that the first loop
			// skipped.
			for ( int cnt = 1; cnt < this.nextUnusedEnemyNo; cnt++ )
			{
				if ( this.enemyClasses[cnt].IsDead && cnt != exclusionEnemyNo )
				{
					this.nextUnusedEnemyNo = cnt + 1;
					return cnt;
				}
			}
			// 0 means no free slot; callers such as Create and Split treat it as failure.
			return 0;
		}

		/// <summary>
		/// Returns the number of the first living enemy with this excel id in slot order, or 0 if
		/// none is alive.
		/// </summary>
		public int FindEnemyNo( int excelId )
		{
			foreach ( EnemyClass x in this.enemyClasses )
			{
				if ( x.IsDead == false && x.excelId == excelId )
				{
					return x.enemyNo;
				}
			}

			return 0;
		}

		/// <summary>
		/// True while any living enemy has an excel id between 5000 and 5999; SpawnRock rejects the
		/// same id range.
		/// </summary>
		public bool IsSpawnBoss()
		{
			foreach ( EnemyClass x in this.enemyClasses )
			{
				if ( x.IsDead == false && 5000 <= x.excelId && x.excelId < 6000 )
				{
					return true;
				}
			}
			return false;
		}
		
		//敵キル時の経験値付与に関して
		public bool IsKillEnemyTurn
		{
			// Set by Dead when any enemy dies and cleared again at the start of TurnStart, so it
			// reports kills made since the last TurnStart.
			get
			{
				return this.isKillEnemyTurn;
			}
		}
		private bool isKillEnemyTurn;
		
		/****************************************************************
		* 機能	：　全データをリセットする
		* 注意	：　破棄ではないので、コンストラクタで配列の生成はできない
		****************************************************************/
		public void Reset()
		{
			// Runs the enemy Lua script through the script machine before the records are cleared.
			ScriptMachine.Instance.DoExecute( FileManager.LuaLoader.LoadEnemy(), "temp buffer" );

			//-----------------
			//基本パラメータの初期化
			//-----------------
			for ( int cnt = 1; cnt <= 128; cnt++ )
			{
				this.enemyClasses[cnt].Reset();
			}
			// Putting the slot search back at 1 means the next Create fills the lowest free slots
			// first.
			this.nextUnusedEnemyNo = 1;
			this.actionList.Clear();

			this.ClearRebirthList();
		}
		
		/****************************************************************
		* 機能	：　行動順序を初期化する
		****************************************************************/
		public void ResetDecision()
		{
			// Only enemies in actionList are touched; records outside it keep their counters.
			foreach ( var x in this.actionList )
			{
				this.enemyClasses[x].turnCounter = 0;
				this.enemyClasses[x].isTurnEndedFlag = true;
			}
		}
		
		/****************************************************************
		* 機能	：　モンスターデータ作成
		****************************************************************/
		public void Generate()
		{
			//全データをリセットする
			this.Reset();
			// A normal generate clears the state-load mark, so the next TurnFirst zeroes turn
			// counters as usual.
			this.isStateLoadFlag = false;

			//敵スポーンクラス
			Enemys enemySpawnClass = new Enemys();
			// The spawn class fills the pool, the map and actionList, presumably through Create;
			// the debug block below reads the pool afterwards.
			enemySpawnClass.Generate();

			// Only under the "Dev" condition: lists the excel ids of every slot from 1 upward that
			// holds a nonzero id and sends the text to both log outputs.
			Configure.Condition( "Dev", () =>
			{
				StringBuilder sb = new StringBuilder();
				int count = 0;
				for ( int index = 1; index < this.enemyClasses.Length; index++ )
				{
					if ( this.enemyClasses[index].excelId != 0 )
					{
						count++;
						sb.Append( " " ).Append( this.enemyClasses[index].excelId );
					}
				}

				StringBuilder msg = new StringBuilder();
				msg.Append( "EnemySpawnList StageId:" ).Append( RogueEngine.Instance.Stage.stageId ).AppendLine()
					.Append( " enemySetId:" ).Append( MapManager.Instance.StageData.enemySetId ).AppendLine()
					.Append( " EnemyCount:" ).Append( count ).AppendLine()
					.Append( " ID:" ).Append( sb.ToString() );

				Debug.Log( msg.ToString() );
				DeployGateSDK.LogDebug( msg.ToString() );
			} );
		}
		
		/**
		 * @func	Create
		 * @brief	生成
		 **/
		public bool Create( POINT targetpoint, ExcelEnemys.Enemy excelEnemyData, int exclusionEnemyNo = 0 )
		{
			// A slot is taken first; the checks below can still reject the spawn, in which case
			// that slot stays dead and can be picked again.
			int enemyNo = this.UnusedEnemyNo( exclusionEnemyNo );
			if ( enemyNo == 0 )
			{
				return false;
			}

			//プレイヤーと被っていたら生成無効
			if ( PlayerManager.Instance.playerClass.position.Equals( targetpoint ) )
			{
				// Spawning on the player's tile is refused.
				return false;
			}

			//The enemy is already assigned to this position
			if ( MapManager.Instance.mapArray[targetpoint.x, targetpoint.y].enemyNo != 0 )
			{
				// An occupied target cell also refuses the spawn, so no cell ever holds two enemy
				// numbers.
				return false;
			}

			EnemyClass enemyObject = this.enemyClasses[enemyNo];
			// The record is wiped before the new position, id and setup are written, so nothing
			// from the slot's previous enemy carries over.
			enemyObject.Reset();
			enemyObject.position.Set( targetpoint );
			enemyObject.excelId = excelEnemyData.id;
			enemyObject.SetEnemyCommonProcessing( excelEnemyData, null, true, true );

			// The enemy is added to the turn order before its number is written to the map.
			this.AddActiveList( enemyObject );
			// Cast to byte because map cells store enemy numbers as bytes; slots run 1–127 here,
			// so the value fits.
			MapManager.Instance.mapArray[enemyObject.position.x, enemyObject.position.y].enemyNo = (byte)enemyObject.enemyNo;

			return true;
		}

		/// <summary>
		/// Bosses go to the front of actionList and every other enemy to the back, so bosses act
		/// before enemies spawned earlier; of two bosses, the later one ends up first.
		/// </summary>
		public void AddActiveList( EnemyClass enemyObject )
		{
			//ボスを先手にする
			if ( enemyObject.IsBoss )
			{
				this.actionList.AddFirst( enemyObject.enemyNo );
				return;
			}

			this.actionList.AddLast( enemyObject.enemyNo );
		}
		/// <summary>
		/// LinkedList.Remove deletes only the first node with this value and does nothing when the
		/// value is not in the list.
		/// </summary>
		public void RemoveActiveList( int enemyNo )
		{
			this.actionList.Remove( enemyNo );
		}

		/****************************************************************
		* 機能	：　モンスターデータ作成（StateLoad用）
		****************************************************************/
		public void GenerateFromStateLoad()
		{
			// The flag tells the next TurnFirst to keep the turn counters that came with the
			// restored state.
			isStateLoadFlag = true;

			//敵スポーンクラス
			Enemys enemySpawnClass = new Enemys();
			// Only the spawn list is rebuilt here; unlike Generate, this path does not call Reset
			// or spawn enemies through Enemys.Generate.
			enemySpawnClass.CreatSpawnList();
		}
		/****************************************************************
		* 機能	：　行動順序を計算する
		****************************************************************/
		public void TurnFirst()
		{
			//ResumeRecord時にはスキップ
			if ( !isStateLoadFlag )
			{
				// Counters are zeroed on a normal turn start; after a state load they are left as
				// restored, and the flag is cleared so this happens only once.
				foreach ( var x in this.actionList )
				{
					this.enemyClasses[x].turnCounter = 0;
				}
			}
			isStateLoadFlag = false;
		}


		/**
		 * @func	IsEndOfTurn
		 * @brief	ターンの終わりかどうか判定する
		 **/
		public bool IsEndOfTurn()
		{
			// The turn is over once no enemy in actionList has a positive turnCounter left.
			foreach ( var x in this.actionList )
			{
				if ( this.enemyClasses[x].turnCounter > 0 )
				{
					return false;
				}
			}
			return true;
		}


		/**
		 * @func	TurnStart
		 * @brief	ターン開始（主に行動できるかのカウンタ処理やリスポーン処理）
		 **/
		public void TurnStart( bool turnRecoveryFlag )
		{
			// Nothing runs while the player is dead, not even the kill flag reset.
			if ( PlayerManager.Instance.playerClass.IsDead )
			{
				return;
			}

			//クリア
			this.isKillEnemyTurn = false;

			//リスポーン
			if ( turnRecoveryFlag )
			{
				// Respawns run only on turns with turnRecoveryFlag set: first the floor's
				// scheduled respawn, then the per-enemy infinite respawns.
				TurnRespawnStageData();
				TurnRespawnRockInfinity();
			}

			// Per-enemy turn-start work comes after the respawns, so enemies spawned this turn are
			// also in actionList and get it.
			foreach ( var x in this.actionList )
			{
				this.enemyClasses[x].TurnStart( turnRecoveryFlag );
			}
		}

		/// <summary>
		/// Reads the floor's respawn schedule from a JSON driverParam such as
		/// {"respawnEnemy":"10,5,..."} and spawns an enemy when the floor step count lands exactly
		/// on a scheduled step.
		/// </summary>
		private void TurnRespawnStageData()
		{
			// Step 0 is skipped, so nothing respawns on the floor's first step.
			int turn = RogueEngine.Instance.SystemData.floorStepCount;
			if ( turn == 0 )
			{
				return;
			}

			string driverParam = MapManager.Instance.StageData.driverParam;
			//フロア情報に設定がない場合
			if ( driverParam[0] != '{' )
			{
				// Only driver params whose first character is '{' are parsed as JSON; anything
				// else means the floor has no schedule.
				return;
			}

			//データがない場合
			JObject obj = JsonConvert.DeserializeObject<JObject>( driverParam );

			if ( obj["respawnEnemy"] == null )
			{
				return;
			}

			// The schedule is a comma list of step gaps; a "..." entry repeats the gap just before
			// it.
			string[] respawnSplit = obj["respawnEnemy"].ToString().Split( ',' );
			int count = 0;
			int index = 0;
			//Turn数が等しいかチェック
			while ( count < turn )
			{
				// Running off the end of the list without reaching the step count means nothing
				// more is scheduled.
				if ( index >= respawnSplit.Length )
				{
					//リストに無い場合
					return;
				}

				//...と書いた場合、前の系数だけ繰り返す
				if ( respawnSplit[index] == "..." )
				{
					// index is not advanced on "...", so the last gap keeps repeating until count
					// reaches or passes turn.
					count += int.Parse( respawnSplit[index - 1] );
				}
				else
				{
					count += int.Parse( respawnSplit[index] );
					index++;
				}
			}

			//Turn数が等しいとき
			if ( count != turn )
			{
				// Example: with "10,5,..." the scheduled steps are 10, 15, 20, 25 and so on. Turn
				// 20 matches; for turn 17, count jumps from 15 to 20 and the method returns.
				return;
			}


			// RespawnGenerate returns the new enemy's slot, or 0 when nothing was spawned.
			Enemys spawnClass = new Enemys();
			int targetNo = spawnClass.RespawnGenerate();
			// A freshly spawned enemy has its ailments cleared and an "E49@" notification queued
			// with its number, the same steps SpawnRock and TurnRespawnRockInfinity take.
			if ( targetNo != 0 )
			{
				// ステータス変更を解除
				EnemyManager.Instance.enemyClasses[targetNo].ResetStatusAilment();
				//敵生成の通知行動を追加
				COMMAND.Helper.Add( COMMAND.ACTION.NOTIFICATION, "E49@", string.Empty, "{\"enemyNo\":" + targetNo + "}" );
			}
		}

		static EnemyManager( )
		{
		}

		/// <summary>
		/// Enemies with a RESPAWNINFINITY driver param count up one each turn and spawn from their
		/// configured enemy set at their own position once the count is reached.
		/// </summary>
		private void TurnRespawnRockInfinity()
		{
			//最大数を超えていたら行わない
			if ( this.actionList.Count > 64 )
			{
				// Skipped once more than 64 enemies are in the turn order.
				return;
			}

			MapManager mapInstance = MapManager.Instance;
			//無限リスポーン設定の敵を抽出する
			int[] enemys = this.actionList.Where( n =>
			{
				// The matching enemies are copied to an array first, because spawning adds to
				// actionList and a LinkedList cannot be changed while it is being enumerated.
				return this.enemyClasses[n].IsContainsDriverParam( "RESPAWNINFINITY" ) == true;
			} )
			.ToArray();

			foreach ( int no in enemys )
			{
				EnemyClass target = this.enemyClasses[no];
				//モンスターハウス内ではカウントアップしない
				if ( mapInstance.mapArray[target.position.x, target.position.y].isMonsterHouseBit == 0 )
				{
					// intParam2 serves as the per-enemy respawn counter; it does not advance on
					// monster-house cells.
					target.intParam2++;

					Dictionary<string, string> paramList = target.GetDriverParam( "RESPAWNINFINITY" );
					// 旧ドライバパラ対応
					if ( paramList.Count == 0 )
					{
						// The older ROCKRESPAWNINFINITY key is read when RESPAWNINFINITY gives no
						// parameters; with neither, the enemy is skipped after its counter has
						// already gone up.
						paramList = target.GetDriverParam( "ROCKRESPAWNINFINITY" );
						if ( paramList.Count == 0 )
						{
							continue;
						}
					}

					//設定した数に到達したら実行
					if ( target.intParam2 >= int.Parse( paramList["count"] ) )
					{
						// Example: with count=3 the counter goes 1, 2, 3; on the third counted
						// turn it returns to 0 and a spawn is attempted, whether or not it
						// succeeds.
						target.intParam2 = 0;

						Enemys spawnClass = new Enemys();
						// The spawn is requested at the spawner's own position with the "enemyset"
						// parameter.
						int targetNo = spawnClass.RespawnGenerate( target.position, paramList["enemyset"] );
						if ( targetNo != 0 )
						{
							// ステータス変更を解除
							EnemyManager.Instance.enemyClasses[targetNo].ResetStatusAilment();
							//敵生成の通知行動を追加
							COMMAND.Helper.Add( COMMAND.ACTION.NOTIFICATION, "E49@", string.Empty, "{\"enemyNo\":" + targetNo + "}" );
						}
					}
				}
			}

		}

		/**
		 * @func	TurnEnd
		 * @brief	ターン終了（主に忘れてしまったモンスターの情報削除）
		 **/
		public void TurnEnd()
		{
			//Mapクラスへの参照をTemp変数にコピーする
			MapManager mapManager = MapManager.Instance;

			//フロアポジションを初期化する
			int enemyNo;
			// Only the window x 2–40, y 4–64 is scanned, the same range writeGridData uses; dead
			// enemies' numbers are cleared from their cells.
			for ( int y = 4; y <= 64; y++ )
			{
				for ( int x = 2; x <= 40; x++ )
				{
					if ( mapManager.mapArray[x, y].enemyNo != 0 )
					{
						enemyNo = mapManager.mapArray[x, y].enemyNo;
						//死んでいたら消去する
						if ( this.enemyClasses[enemyNo].IsDead )
						{
							// Clearing the cell first means a freed slot number is never still
							// standing on a map cell when that slot is reused.
							mapManager.mapArray[x, y].enemyNo = 0;
						}
					}
				}
			}

			//IDは解放する
			for ( int cnt = 1; cnt <= 128; cnt++ )
			{
				//死んでいるレコードは解放する
				if ( this.enemyClasses[cnt].IsDead && this.enemyClasses[cnt].excelId != 0 )
				{
					// Dead records that still hold an excel id are reset here, which clears the
					// id; slots with id 0 are skipped.
					this.enemyClasses[cnt].Reset();
				}
			}

			//全員の移動をチェックする
			foreach ( var x in this.actionList )
			{
				// CheckMovedPosition runs once per enemy left in the turn order, after the dead
				// have been cleared.
				this.enemyClasses[x].CheckMovedPosition();
			}
		}

		public void TurnPlayerAttackDecision()
		{
		}


		/// <summary>
		/// Counter-attack phase: enemies that the player attacked this turn and that still have
		/// turn counters strike back before the normal attack phase.
		/// </summary>
		public void TurnCounterAttack()
		{
			PlayerManager playerManager = PlayerManager.Instance;
			// When the player passes until the next turn or is dead, every enemy's turn is ended
			// at once and nothing acts.
			if ( playerManager.IsPassTillNextTurn || playerManager.playerClass.IsDead )
			{
				foreach ( var x in this.actionList )
				{
					this.enemyClasses[x].isTurnEndedFlag = true;
					this.enemyClasses[x].turnCounter = 0;
				}
				return;
			}

			//再度全員の移動をチェックする
			foreach ( var x in this.actionList )
			{
				// Positions are checked again before the targets are chosen.
				this.enemyClasses[x].CheckMovedPosition();
			}

			// Snapshot taken with ToArray: attacks can kill enemies, and Dead removes them from
			// actionList while this loop runs.
			int[] executeTargets = this.actionList
				.Where( n => this.enemyClasses[n].isTurnAttackedFromPlayerFlag && this.enemyClasses[n].turnCounter > 0 )
				.ToArray();

			foreach ( var x in executeTargets )
			{
				// Runs before each enemy acts, because an earlier attacker may have changed where
				// the player is.
				CreateTempObjectMapping();
				//カウンターモンスターのアタック
				if ( this.enemyClasses[x].IsExecuteAttack( true ) && this.enemyClasses[x].TurnAttack( true ) )
				{
					this.enemyClasses[x].isTurnCompletedAttackFlag = true;
					this.enemyClasses[x].UpdateMapData( true );

					if ( this.enemyClasses[x].IsDriverParam( "notSTRIKER" ) )
					{
						// A notSTRIKER enemy spends 999 counters after attacking, which ends its
						// turn; other enemies spend one and can act again if counters remain.
						this.enemyClasses[x].ConsumptionTurnCounter( 999 );
					}
					else
					{
						this.enemyClasses[x].ConsumptionTurnCounter( 1 );
					}
				}
			}
		}

		public void TurnDecision()
		{
		}



		/**
		 * @func	TurnExecuteAttack
		 * @brief	アタックフェイズ
		 **/
		public void TurnExecuteAttack()
		{
			// Attack phase in two passes; enemies that already attacked in the counter phase have
			// isTurnCompletedAttackFlag set and are skipped.
			PlayerManager playerManager = PlayerManager.Instance;
			if ( playerManager.IsPassTillNextTurn || playerManager.playerClass.IsDead )
			{
				foreach ( var x in this.actionList )
				{
					this.enemyClasses[x].isTurnEndedFlag = true;
					this.enemyClasses[x].turnCounter = 0;
				}
				return;
			}

			//再度全員の移動をチェックする
			foreach ( var x in this.actionList )
			{
				// Positions are checked again before the attacker list is built.
				this.enemyClasses[x].CheckMovedPosition();
			}

			//まだ攻撃していないもの
			int[] executeTargets = this.actionList
				.Where( n => !this.enemyClasses[n].isTurnCompletedAttackFlag && this.enemyClasses[n].turnCounter > 0 )
				.ToArray();

			// First pass: each enemy that has not attacked and still has counters tries to attack.
			foreach ( var x in executeTargets )
			{
				// The player distance maps are refreshed before every attempt and are rebuilt only
				// if the player has moved.
				CreateTempObjectMapping();
				//攻撃実行
				if ( this.enemyClasses[x].IsExecuteAttack() && this.enemyClasses[x].TurnAttack() )
				{
					this.enemyClasses[x].isTurnCompletedAttackFlag = true;
					this.enemyClasses[x].UpdateMapData( true );

					// ストライカーのつくやつは攻撃後は行動できない
					if ( this.enemyClasses[x].IsDriverParam( "notSTRIKER" ) )
					{
						this.enemyClasses[x].ConsumptionTurnCounter( 999 );
					}
					else
					{
						this.enemyClasses[x].ConsumptionTurnCounter( 1 );
					}
				}
			}

			//攻撃していないもの
			executeTargets = this.actionList
				.Where( n => !this.enemyClasses[n].isTurnCompletedAttackFlag && !this.enemyClasses[n].isTurnCompletedAttackCheckFlag && this.enemyClasses[n].turnCounter > 0 )
				.ToArray();

			// Second pass: enemies still without an attack and without
			// isTurnCompletedAttackCheckFlag get another attempt after the first pass has run; the
			// list is built again because the first pass changes the flags.
			foreach ( var x in executeTargets )
			{
				CreateTempObjectMapping();
				//攻撃実行
				if ( this.enemyClasses[x].IsExecuteAttack() && this.enemyClasses[x].TurnAttack() )
				{
					this.enemyClasses[x].isTurnCompletedAttackFlag = true;
					this.enemyClasses[x].UpdateMapData( true );

					// ストライカーのつくやつは攻撃後は行動できない
					if ( this.enemyClasses[x].IsDriverParam( "notSTRIKER" ) )
					{
						this.enemyClasses[x].ConsumptionTurnCounter( 999 );
					}
					else
					{
						this.enemyClasses[x].ConsumptionTurnCounter( 1 );
					}
				}
			}
		}


		/**
		 * @func	TurnExecuteMove
		 * @brief	移動フェイズ
		 **/
		public void TurnExecuteMove()
		{
			// Move phase; the same early exit as the attack phases applies when the player passes
			// or is dead.
			PlayerManager playerManager = PlayerManager.Instance;
			if ( playerManager.IsPassTillNextTurn || playerManager.playerClass.IsDead )
			{
				foreach ( var x in this.actionList )
				{
					this.enemyClasses[x].isTurnEndedFlag = true;
					this.enemyClasses[x].turnCounter = 0;
				}
				return;
			}

			// 攻撃を行ったものは移動しない
			int[] executeTargets = this.actionList
				.Where( n => !this.enemyClasses[n].isTurnCompletedAttackFlag && this.enemyClasses[n].turnCounter > 0 )
				.ToArray();

			// Only enemies that did not attack this turn and still have counters move, so an
			// attack takes the place of a move.
			foreach ( var x in executeTargets )
			{
				//移動実行
				CreateTempObjectMapping();
				// A successful move updates the map with false rather than true, spends exactly
				// one counter and then updates facing; notSTRIKER is not checked here.
				if ( this.enemyClasses[x].IsExecuteMove() && this.enemyClasses[x].TurnMove() )
				{
					this.enemyClasses[x].UpdateMapData( false );
					this.enemyClasses[x].ConsumptionTurnCounter( 1 );
					this.enemyClasses[x].UpdateDirection();
				}
			}
		}

		/**
		 * @func	Dead
		 * @brief	敵死亡時の行動
		 **/
		public void Dead( int enemyNo )
		{
			// The record is marked dead but its map cell and slot are cleared only later, in
			// TurnEnd.
			this.enemyClasses[enemyNo].Dead();

			// Lets IsKillEnemyTurn report the kill until the next TurnStart.
			this.isKillEnemyTurn = true;

			//消す
			this.RemoveActiveList( enemyNo );
		}

		/**
		 * @func	ConveneEnemy
		 * @brief	集合命令
		 **/
		public void ConveneEnemy( int x, int y, int distance )
		{
			// Pulls every enemy in the turn order toward (x, y), nearest first, using up to
			// distance rings on the side the enemy already stands on.
			MapManager mapManager = MapManager.Instance;

			// A radial distance map from (x, y) gives each enemy's distance for sorting.
			MapDistanceDistribution MapDistance = new MapDistanceDistribution();
			MapDistance.GenerateRadially( x, y );

			//モンスターをリストに登録する
			List<KeyValuePair<int, int>> enemyList = new List<KeyValuePair<int, int>>( 128 );
			//モンスターを登録する
			foreach ( var i in this.actionList )
			{
				// Each pair is (slot number, distance from the gathering point).
				enemyList.Add( new KeyValuePair<int, int>( i, MapDistance.GetValue( this.enemyClasses[i].position.x, this.enemyClasses[i].position.y ) ) );
			}
			//安全なソート
			enemyList.Sort( ( KeyValuePair<int, int> a, KeyValuePair<int, int> b ) => { return a.Value - b.Value; } );

			// One row per direction 0–7: the first pair is the step that moves the ring center
			// outward, and all three pairs are the cells tried around that center. Row 1, for
			// example, tries (+1,-1), (+1,0) and (0,-1).
			int[, , ] conveneRoundPos = new int[,, ] {
			{{0, -1}, {1, -1}, {-1, -1}},
			{{1, -1}, {1, 0}, {0, -1}},
			{{1, 0}, {1, 1}, {1, -1}},
			{{1, 1}, {0, 1}, {1, 0}},
			{{0, 1}, {-1, 1}, {1, 1}},
			{{-1, 1}, {-1, 0}, {0, 1}},
			{{-1, 0}, {-1, -1}, {-1, 1}},
			{{-1, -1}, {0, -1}, {-1, 0}},
		};

			//実際に集める。
			//キー=敵。
			int listCount = enemyList.Count;
			// Sorted by ascending distance, so nearer enemies claim the cells closest to the
			// gathering point first.
			for ( int enemyCnt = 0; enemyCnt < listCount; enemyCnt++ )
			{
				KeyValuePair<int, int> keyValue = enemyList[enemyCnt];
				//round
				int decided = 0;
				//０死なない場合のみ集める。
				if ( this.enemyClasses[keyValue.Key].IsDead == false )
				{
					//右上左下
					if ( this.enemyClasses[keyValue.Key].position.x == x )
					{
						// Direction by position: same column gives 0 for smaller y and 4
						// otherwise; same row gives 6 for smaller x and 2 otherwise; larger x
						// gives 1 or 3; smaller x gives 7 or 5.
						if ( this.enemyClasses[keyValue.Key].position.y < y )
						{
							decided = 0;
						}
						else
						{
							decided = 4;
						}
					}
					//右下左上
					else if ( this.enemyClasses[keyValue.Key].position.y == y )
					{
						if ( this.enemyClasses[keyValue.Key].position.x < x )
						{
							decided = 6;
						}
						else
						{
							decided = 2;
						}
					}
					//右左
					else if ( this.enemyClasses[keyValue.Key].position.x > x )
					{
						if ( this.enemyClasses[keyValue.Key].position.y < y )
						{
							decided = 1;
						}
						else
						{
							decided = 3;
						}
					}
					else
					{
						if ( this.enemyClasses[keyValue.Key].position.y < y )
						{
							decided = 7;
						}
						else
						{
							decided = 5;
						}
					}

					//ラウンドをbreakするまで回す。
					for ( int roundCount = 0; roundCount < distance; roundCount++ )
					{
						// Round r moves the center r steps along the row's first offset. Example
						// with direction 1: round 0 tries (x+1,y-1), (x+1,y) and (x,y-1); round 1
						// centers on (x+1,y-1) and tries (x+2,y-2), (x+2,y-1) and (x+1,y-2).
						int centerX = x + conveneRoundPos[decided, 0, 0] * roundCount;
						int centerY = y + conveneRoundPos[decided, 0, 1] * roundCount;

						//左巻きに３つ集める。
						for ( int roundConveneCount = 0; roundConveneCount < 3; roundConveneCount++ )
						{
							// A cell is taken when its enemyNo is 0; the first such cell ends the
							// search for this enemy.
							int conveneX = centerX + conveneRoundPos[decided, roundConveneCount, 0];
							int conveneY = centerY + conveneRoundPos[decided, roundConveneCount, 1];
							//移動可能かつ集める先が未だ使われていなければ集める！
							if ( mapManager.mapArray[conveneX, conveneY].enemyNo == 0 )
							{
								//現場所を保存する
								byte savedEnemyNo = mapManager.mapArray[this.enemyClasses[keyValue.Key].position.x, this.enemyClasses[keyValue.Key].position.y].enemyNo;
								//現場所を終わらせる
								mapManager.mapArray[this.enemyClasses[keyValue.Key].position.x, this.enemyClasses[keyValue.Key].position.y].enemyNo = 0; //Null
								//次の場所を登録する
								this.enemyClasses[keyValue.Key].position.Set( conveneX, conveneY );
								// The room number is read from the new cell, so the enemy's room
								// follows the jump. The enemy number saved from the old cell is
								// then written to the new one.
								this.enemyClasses[keyValue.Key].inRoomNo = mapManager.mapArray[this.enemyClasses[keyValue.Key].position.x, this.enemyClasses[keyValue.Key].position.y].roomNo;

								//現場所を復元する
								mapManager.mapArray[this.enemyClasses[keyValue.Key].position.x, this.enemyClasses[keyValue.Key].position.y].enemyNo = savedEnemyNo;
								//集めるのに成功したためbreak
								roundConveneCount = 999;
								// Setting both loop counters to 999 ends the inner and outer loops
								// together once a cell has been taken.
								roundCount = 999;
							}
						}
					}
				}
			}
		}

		/**
		 * @func	Split
		 * @brief	分裂命令
		 **/
		public bool Split( int enemyNo )
		{
			// Copies an enemy into the first enemy-passable one of the four neighbor cells; it
			// fails when no slot is free or no neighbor can take it.
			MapManager mapManager = MapManager.Instance;
			// The slot is found before any direction is checked; if no direction works, the slot
			// stays dead and free, but the search start has already moved past it.
			int newEnemyNo = this.UnusedEnemyNo();
			if ( newEnemyNo == 0 )
			{
				return false;
			}

			for ( int directionCnt = 0; directionCnt < 4; ++directionCnt )
			{
				int enemyTempX = this.enemyClasses[enemyNo].position.x + DirectionHelper.vec4[directionCnt, 0];
				int enemyTempY = this.enemyClasses[enemyNo].position.y + DirectionHelper.vec4[directionCnt, 1];
				// IsMovableEnemy is called with 0, the same value an empty cell holds, and decides
				// whether the neighbor can take the copy.
				if ( !mapManager.IsMovableEnemy( 0, enemyTempX, enemyTempY ) )
				{
					continue;
				}

				// The copy is built as in Create, except that its stats come from the parent
				// through SplitCopy and the "CreateAfter" script runs for it.
				EnemyClass enemyObject = this.enemyClasses[newEnemyNo];
				enemyObject.Reset();
				enemyObject.position.Set( enemyTempX, enemyTempY );
				enemyObject.excelId = this.enemyClasses[enemyNo].excelId;
				enemyObject.SplitCopy( this.enemyClasses[enemyNo] );
				enemyObject.ExecuteScript( "CreateAfter", enemyObject );

				this.AddActiveList( enemyObject );
				// Writing the new number to the map after adding to the turn order matches the
				// order used in Create.
				mapManager.mapArray[enemyObject.position.x, enemyObject.position.y].enemyNo = (byte)enemyObject.enemyNo;
				return true;
			}

			return false;
		}

		/**
		 * @func	RoomWarning
		 * @brief	感知フロア行動
		 **/
		public void RoomWarning( int roomNo )
		{
			// Visits every cell of the room and wakes every enemy standing on one, except those
			// marked DoNotSleep.
			MapManager map = MapManager.Instance;
			List<POINT> roomList = new List<POINT>( map.roomDict[roomNo].position );
			// The room's cell list is copied, and the loop bound is fixed once at its starting
			// length.
			for ( int index = roomList.Count, cnt = 0; cnt < index; cnt++ )
			{
				POINT pt = roomList[cnt];
				//enemy
				if ( map.mapArray[pt.x, pt.y].enemyNo != 0 )
				{
					int enemyNo = map.mapArray[pt.x, pt.y].enemyNo;
					if ( !this.enemyClasses[enemyNo].DoNotSleep )
					{
						// An "S06" system command aimed at the enemy is queued before the enemy is
						// woken.
						COMMAND.DATA data = new COMMAND.DATA( COMMAND.ACTION.SYSTEM, "S06" );
						data.targetNo = this.enemyClasses[enemyNo].enemyNo;
						COMMAND.Helper.Add( data );
						this.enemyClasses[enemyNo].WakedUp();
					}
				}
			}
		}

		/**
		 * @func	RoomAlarm
		 * @brief	たたき起こし行動
		 **/
		public void RoomAlarm( int roomNo )
		{
			// Wakes deep sleepers in the room only partly: their deep-sleep count becomes their
			// ordinary sleep count and the deep-sleep count drops to 0.
			MapManager map = MapManager.Instance;
			List<POINT> roomList = new List<POINT>( map.roomDict[roomNo].position );
			for ( int index = roomList.Count, cnt = 0; cnt < index; cnt++ )
			{
				POINT pt = roomList[cnt];
				//enemy
				if ( map.mapArray[pt.x, pt.y].enemyNo != 0 )
				{
					int enemyNo = map.mapArray[pt.x, pt.y].enemyNo;
					// Enemies that are not deep asleep are left unchanged.
					if ( this.enemyClasses[enemyNo].IsDeepSleep )
					{
						this.enemyClasses[enemyNo].sleepRateCount = this.enemyClasses[enemyNo].deepSleepRateCount;
						this.enemyClasses[enemyNo].deepSleepRateCount = 0;
					}
				}
			}
		}

		/**
		 * @func	SetEnemydropItemCommonProcessing
		 * @brief	モンスターハウス配置時のドロップアイテムIDを計算する
		 **/
		public void SetEnemydropItemCommonProcessing( EnemyClass enemyObject, string dropItem255 )
		{
			// Rolls a held item from a list "code,weight,code,weight" and, on a hit, registers a
			// new item record for the enemy; any miss sets haveItemNo to 0.
			MapManager map = MapManager.Instance;
			//ドロップアイテムを持っていない場合
			if ( dropItem255 == string.Empty )
			{
				enemyObject.haveItemNo = 0;
				return;
			}

			List<string> dropVal = new List<string>();
			List<int> dropRate = new List<int>();
			int totalVal = 0;
			// The list must alternate item code and weight; even indices are read as codes and odd
			// indices as weights.
			string[] dropItemCode = dropItem255.Split( new char[] { ',' } );

			for ( int dropItemLoop = 0; dropItemLoop < dropItemCode.Length; dropItemLoop += 2 )
			{
				dropVal.Add( dropItemCode[dropItemLoop].ToString().Trim() );
				int itemRate = int.Parse( dropItemCode[dropItemLoop + 1].ToString().Trim() );
				dropRate.Add( itemRate );
				totalVal += itemRate;
			}

			// When the weights add up to less than 255, an extra weight fills the gap, and drawing
			// it means no item. Example: "A,50,B,30" gives weights [50, 30, 175] and a 175/255
			// chance of no drop.
			if ( totalVal < 255 )
			{
				dropRate.Add( 255 - totalVal );
				totalVal = 255;
			}
			//リストからランダムに係数表から選択
			int targetItemListNo = RogueDataManager.Random.ListLots( ref dropRate, ref totalVal );
			// Any index at or past the number of item codes is the filler weight, so no item is
			// given.
			if ( targetItemListNo >= dropVal.Count )
			{
				//設定したドロップ列の範囲外から選ばれた場合
				enemyObject.haveItemNo = 0;
				return;
			}

			//敵の所持アイテムNoを確保する
			int newItemNo = map.FindNewItemNoForHaveEnemy();
			if ( newItemNo == 0 )
			{
				//確保できなかった場合
				enemyObject.haveItemNo = 0;
				return;
			}

			ExcelItems.Item dropItemData = ExcelDataManager.Instance.GetItemFromItemCode( dropVal[targetItemListNo] );

			enemyObject.haveItemNo = newItemNo;

			//スリングだけダイスを振る。
			int count = 0;
			// Only SLING items get a random stack count, from RangeInt(1, 11); all other items
			// keep a stack count of 0.
			if ( dropItemData.type == "SLING" )
			{
				count = RogueDataManager.Random.RangeInt( 1, 11 );
			}

			// The item starts at 100 percent attack and defense and with the item's base
			// durability.
			MAP.ITEM.DATA item = new MAP.ITEM.DATA();
			item.itemNo = newItemNo;
			item.excelId = dropItemData.id;
			item.durability = dropItemData.durability;
			item.attackPercent = 100;
			item.defensePercent = 100;
			item.stackCount = count;
			item.isShowBit = 1;
			map.AddHaveEnemyItem( item );
		}

		/**
		 * @func	setEnemydropGoldCommonProcessing
		 * @brief	モンスターが持っているゴールドを計算する
		 **/
		public void setEnemydropGoldCommonProcessing( EnemyClass enemyObject, string dropGold )
		{
			//ドロップアイテムを持っていない場合
			if ( dropGold == string.Empty )
			{
				enemyObject.gold = 0;
				return;
			}
			// The gold text is either a single amount "N" or a range "min-max".
			string[] dropGoldCode = dropGold.Split( new char[] { '-' } );
			//プレイヤーのドロップ率ブレンド！

			float goldRate = enemyObject.IsContainsDriverParam( "ROCK" ) ? 1 : PlayerManager.Instance.playerClass.goldRate;
			// ROCK enemies always use a gold rate of 1; every other enemy uses the player's gold
			// rate.
			if ( dropGoldCode.Length == 1 )
			{
				enemyObject.gold = (int)( int.Parse( dropGoldCode[0] ) * goldRate );
			}
			else
			{
				// max + 1 is passed as the upper bound of RangeInt. Example: "10-20" rolls 15 and,
				// with a gold rate of 1.5, gives (int)22.5 = 22 gold.
				int eachTime = RogueDataManager.Random.RangeInt( int.Parse( dropGoldCode[0] ), int.Parse( dropGoldCode[1] ) + 1 );
				enemyObject.gold = (int)( eachTime * goldRate );
			}
		}

		/**
		 * @func	AddFang
		 * @brief	アミュレット作成
		 **/
		public void AddFang( int enemyNo, int level, int plusHp, int plusAttack, int plusDefense )
		{
			// The fang number comes from the enemy data's cardId; level and bonus values are
			// stored exactly as passed in.
			ExcelEnemys.Enemy enemyData = ExcelDataManager.Instance.GetEnemyData( this.enemyClasses[enemyNo].excelId );
			//fangの設定
			this.enemyClasses[enemyNo].haveFangNo = enemyData.cardId;
			this.enemyClasses[enemyNo].haveFangLevel = level;
			this.enemyClasses[enemyNo].haveFangPlusHp = plusHp;
			this.enemyClasses[enemyNo].haveFangPlusAttack = plusAttack;
			this.enemyClasses[enemyNo].haveFangPlusDefense = plusDefense;
		}


		/****************************************************************
		* 機能	：　一時的に必要なオブジェクトを作成する
		* 注意	：　EnemyTurn内での処理で1秒間だけ存在する
		****************************************************************/
		public void CreateTempObjectMapping()
		{
			//-----------------
			//データ参照
			//-----------------
			PlayerManager playerManager = PlayerManager.Instance;
			//アタックできるかどうか判定する距離がなるべく再計算しないように外で計算する
			if ( !this.tempPlayerDistancePosition.Equals( playerManager.playerClass.position ) )
			{
				// The cache key is set first, then both maps are reset and built again around the
				// player, each with the argument 5.
				this.tempPlayerDistancePosition.Set( playerManager.playerClass.position );

				this.tempPlayerDistance[0].Reset();
				this.tempPlayerDistance[0].GenerateInRoomDistanceForWalk( playerManager.playerClass.position.x, playerManager.playerClass.position.y, 5 );
				this.tempPlayerDistance[1].Reset();
				this.tempPlayerDistance[1].GenerateInRoomDistanceForFly( playerManager.playerClass.position.x, playerManager.playerClass.position.y, 5 );
			}
		}

		/****************************************************************
		* 機能	：　目的地までの道順を作る
		****************************************************************/
		public List<PathFinderNode> GeneratePath( int walkflyType, POINT start, POINT goal, bool goalObjectFlag = true )
		{
			// Builds an A* route over the shared grid: first writes the grid for this request,
			// then blocks the player's cell unless the player is the goal or is outside any room.
			PlayerManager playerManager = PlayerManager.Instance;
			writeGridData( walkflyType, start, goal, goalObjectFlag );

			//プレイヤーの存在する位置
			if ( playerManager.playerClass.inRoomNo != 0 && !playerManager.playerClass.position.Equals( goal ) )
			{
				// Reset is the same call writeGridData uses for walls, so the player's cell cannot
				// be passed through.
				this.gridData[playerManager.playerClass.position.x, playerManager.playerClass.position.y].Reset();
			}

			// The result comes straight from PathFinder over the grid that was just written.
			return RoutePathGenerator.FindPath( ref this.gridData, start, goal, true );
		}
		/// <summary>
		/// Path variant that makes cells next to the player cost more and then resets the player's
		/// own cell.
		/// </summary>
		public List<PathFinderNode> GeneratePathForFeel( int walkflyType, POINT start, POINT goal )
		{
			PlayerManager playerManager = PlayerManager.Instance;
			writeGridData( walkflyType, start, goal );

			//プレイヤーの周囲１マスはウロウロしない
			for ( int y = playerManager.playerClass.position.y - 1; y <= playerManager.playerClass.position.y + 1; y++ )
			{
				for ( int x = playerManager.playerClass.position.x - 1; x <= playerManager.playerClass.position.x + 1; x++ )
				{
					// Each passable cell (direction not 0) in the 3x3 block around the player
					// costs 2 more, so routes tend to go around that block.
					if ( this.gridData[x, y].direction != 0 )
					{
						this.gridData[x, y].cost += 2;
					}
				}
			}

			//プレイヤーが居ても行く
			this.gridData[playerManager.playerClass.position.x, playerManager.playerClass.position.y].Reset();

			// Searches the same shared grid as GeneratePath, so the two methods must not run
			// interleaved.
			return this.RoutePathGenerator.FindPath( ref this.gridData, start, goal, true );
		}


		/****************************************************************
		* 機能	：　A*アルゴリズムでパスを作成する
		****************************************************************/
		private void writeGridData( int walkflyType, POINT start, POINT goal, bool goalObjectFlag = true )
		{
			// Fills gridData with move directions and costs for one search. walkflyType 1 means
			// flying (floor and water); any other value means walking (floor only).
			MAP.FLOOR[,] worldMap = MapManager.Instance.mapArray;
			Dictionary<int, MAP.ROOM.DATA> allRoomDict = MapManager.Instance.roomDict;

			int x, y;
			FLOOR.TYPE floorType;
			// Room number 0 means the start is outside any room, which always takes the
			// far-movement branch below.
			int roomNo = worldMap[start.x, start.y].roomNo;

			//スタートとゴールが同室内の場合
			if ( roomNo != 0 && roomNo == worldMap[goal.x, goal.y].roomNo )
			{
				// 初期化
				for ( y = 4; y <= 64; y++ )
				{
					// When start and goal share a room, the whole window is reset first so only
					// that room's cells are open.
					for ( x = 2; x <= 40; x++ )
					{
						this.gridData[x, y].Reset();
					}
				}

				//プレイヤーが同じ部屋にいる場合
				if ( PlayerManager.Instance.playerClass.inRoomNo == roomNo )
				{
					//飛行の場合
					if ( walkflyType == 1 )
					{
						//室内の通路を調べる
						foreach ( var maskPattern in allRoomDict[roomNo].maskPattern )
						{
							// Mask keys pack a cell as y * 128 + x; key 645, for example, is y =
							// 5, x = 5.
							y = maskPattern.Key / 128;
							x = maskPattern.Key % 128;
							floorType = (FLOOR.TYPE)worldMap[x, y].floorBit;
							switch ( floorType )
							{
								case FLOOR.TYPE.FLOOR:
								case FLOOR.TYPE.WATER:

									//bit飛行行動出来るかを取り出す
									if ( worldMap[x, y].enemyNo != 0 )
									{
										//ロックだった場合
										EnemyClass enemyObject = this.enemyClasses[worldMap[x, y].enemyNo];
										// With the player in the room, rocks and sleeping, waiting
										// or hiding enemies block their cells. The continue inside
										// the switch skips to the next mask cell.
										if ( enemyObject.IsContainsDriverParam( "ROCK" ) )
										{
											continue;
										}

										// Only active enemies stay passable, at cost 40 instead of
										// 1, so routes pass through them only when that is much
										// shorter.
										if ( enemyObject.actionMode == ENEMY.ACTION_MODE.SLEEP
										|| enemyObject.actionMode == ENEMY.ACTION_MODE.WAIT
										|| enemyObject.actionMode == ENEMY.ACTION_MODE.HIDE )
										{
											continue;
										}
										this.gridData[x, y].direction = worldMap[x, y].flyMoveBit;
										this.gridData[x, y].cost = 40;
									}
									else
									{
										this.gridData[x, y].direction = worldMap[x, y].flyMoveBit;
										this.gridData[x, y].cost = 1;
									}
									break;
							}
						}
					}
					//歩行の場合
					else
					{
						//室内の通路を調べる
						foreach ( var maskPattern in allRoomDict[roomNo].maskPattern )
						{
							y = maskPattern.Key / 128;
							x = maskPattern.Key % 128;
							floorType = (FLOOR.TYPE)worldMap[x, y].floorBit;
							// Walking routes open only FLOOR cells; water stays blocked.
							if ( floorType != FLOOR.TYPE.FLOOR )
							{
								continue;
							}
							//bit歩行行動出来るかを取り出す
							if ( worldMap[x, y].enemyNo != 0 )
							{
								//ロックだった場合
								EnemyClass enemyObject = this.enemyClasses[worldMap[x, y].enemyNo];
								if ( enemyObject.IsContainsDriverParam( "ROCK" ) )
								{
									continue;
								}

								if ( enemyObject.actionMode == ENEMY.ACTION_MODE.SLEEP
								|| enemyObject.actionMode == ENEMY.ACTION_MODE.WAIT
								|| enemyObject.actionMode == ENEMY.ACTION_MODE.HIDE )
								{
									continue;
								}
								this.gridData[x, y].direction = worldMap[x, y].walkMoveBit;
								this.gridData[x, y].cost = 40;
							}
							else
							{
								this.gridData[x, y].direction = worldMap[x, y].walkMoveBit;
								this.gridData[x, y].cost = 1;
							}
						}
					}
				}
				//プレイヤーが同じ部屋にいない場合
				else
				{
					//飛行の場合
					if ( walkflyType == 1 )
					{
						//室内の通路を調べる
						foreach ( var maskPattern in allRoomDict[roomNo].maskPattern )
						{
							y = maskPattern.Key / 128;
							x = maskPattern.Key % 128;
							floorType = (FLOOR.TYPE)worldMap[x, y].floorBit;
							switch ( floorType )
							{
								case FLOOR.TYPE.FLOOR:
								case FLOOR.TYPE.WATER:

									//モンスターは移動を邪魔する。
									if ( worldMap[x, y].enemyNo != 0 )
									{
										// With the player elsewhere, every occupied cell is
										// blocked, whatever the enemy's state.
										continue;
									}
									this.gridData[x, y].direction = worldMap[x, y].flyMoveBit;
									this.gridData[x, y].cost = 1;
									break;
							}
						}
					}
					//歩行の場合
					else
					{
						//室内の通路を調べる
						foreach ( var maskPattern in allRoomDict[roomNo].maskPattern )
						{
							y = maskPattern.Key / 128;
							x = maskPattern.Key % 128;
							floorType = (FLOOR.TYPE)worldMap[x, y].floorBit;
							if ( floorType != FLOOR.TYPE.FLOOR )
							{
								continue;
							}
							//モンスターは移動を邪魔する。
							if ( worldMap[x, y].enemyNo != 0 )
							{
								continue;
							}
							this.gridData[x, y].direction = worldMap[x, y].walkMoveBit;
							this.gridData[x, y].cost = 1;
						}
					}
				}

			}

			#region 遠い部屋への移動
			else
			{
				//飛行の場合
				if ( walkflyType == 1 )
				{
					// 初期化
					for ( y = 4; y <= 64; y++ )
					{
						for ( x = 2; x <= 40; x++ )
						{
							// Far-movement branch: every floor or water cell in the window is open
							// at cost 1 and enemies are ignored; everything else is reset as wall.
							floorType = (FLOOR.TYPE)worldMap[x, y].floorBit;
							if ( floorType != FLOOR.TYPE.FLOOR && floorType != FLOOR.TYPE.WATER )
							{
								//壁は通れない
								this.gridData[x, y].Reset();
								continue;
							}
							this.gridData[x, y].direction = worldMap[x, y].flyMoveBit;
							this.gridData[x, y].cost = 1;
						}
					}
				}
				else
				{
					// 初期化
					for ( y = 4; y <= 64; y++ )
					{
						for ( x = 2; x <= 40; x++ )
						{
							// Same as the flying case, except that only FLOOR cells are open.
							floorType = (FLOOR.TYPE)worldMap[x, y].floorBit;
							if ( floorType != FLOOR.TYPE.FLOOR )
							{
								//壁は通れない
								this.gridData[x, y].Reset();
								continue;
							}
							this.gridData[x, y].direction = worldMap[x, y].walkMoveBit;
							this.gridData[x, y].cost = 1;
						}
					}
				}
			}
			#endregion

			//スタート地点は移動可能とする。
			if ( walkflyType == 1 )
			{
				// The start cell is always opened, even when the code above blocked it because the
				// moving enemy itself stands there.
				this.gridData[start.x, start.y].direction = worldMap[start.x, start.y].flyMoveBit;
				this.gridData[start.x, start.y].cost = 1;
			}
			else
			{
				this.gridData[start.x, start.y].direction = worldMap[start.x, start.y].walkMoveBit;
				this.gridData[start.x, start.y].cost = 1;
			}

			//ゴール地点は狙いやすくする。
			if ( !goalObjectFlag && !PlayerManager.Instance.playerClass.position.Equals( goal ) )
			{
				// When goalObjectFlag is false and the goal is not the player's tile, the goal is
				// opened using the start cell's move bits, so a goal blocked above can still be
				// reached.
				if ( walkflyType == 1 )
				{
					this.gridData[goal.x, goal.y].direction = worldMap[start.x, start.y].flyMoveBit;
					this.gridData[goal.x, goal.y].cost = 1;
				}
				else
				{
					this.gridData[goal.x, goal.y].direction = worldMap[start.x, start.y].walkMoveBit;
					this.gridData[goal.x, goal.y].cost = 1;
				}

			}

		}

		/**
		 * @func	IsAutoTargetReady
		 * @brief	自動ターゲットになれるか判定する
		 **/
		public bool IsAutoTargetReady( int enemyNo )
		{
			// Slot 0 is the empty marker and is never a target.
			if ( enemyNo == 0 )
			{
				return false;
			}

			EnemyClass enemyClass = this.enemyClasses[enemyNo];
			// Invisible enemies, TRAPGOLD enemies not yet revealed, and NotLOOK enemies are
			// excluded in this order; any other enemy can be targeted.
			if ( enemyClass.IsInvisible )
			{
				return false;
			}
			//トラバサミ状態で自分の存在が分からない状態
			if ( enemyClass.IsDriverParam( "TRAPGOLD" ) && !enemyClass.IsRevelation )
			{
				return false;
			}
			//完全にプレイヤーを知らない状態
			if ( enemyClass.IsDriverParam( "NotLOOK" ) )
			{
				return false;
			}

			return true;
		}

		/**
		 * @func IsStatusAilment
		 * @brief 指定された部屋内の設置系ステータス異常チェック
		 **/
		public static bool IsStatusAilment( int roomNo )
		{
			// Static helper that reads the pool through Instance; room 0 is outside every room and
			// always gives false.
			EnemyManager enemyManager = EnemyManager.Instance;
			if ( roomNo == 0 )
			{
				return false;
			}

			// True as soon as any living enemy in the room reports a status ailment; slots 1 to
			// 128 are checked.
			for ( int index = 1; index <= 128; index++ )
			{
				if ( !enemyManager.enemyClasses[index].IsDead && enemyManager.enemyClasses[index].inRoomNo == roomNo )
				{
					if ( enemyManager.enemyClasses[index].IsStatusAilment() )
					{
						return true;
					}
				}
			}
			return false;
		}
		/**
		 *	@func	GetActionOrder
		 *	@brief	指定されたモンスターの行動順取得
		 */
		public int GetActionOrder( int enemyNo )
		{
			// Position in actionList counted from 1, so the first enemy to act gets 1.
			int actionOrder = 0;
			foreach ( int enemy in this.actionList )
			{
				++actionOrder;
				if ( enemy == enemyNo )
				{
					return actionOrder;
				}
			}
			// 0 means the enemy is not in the turn order.
			return 0;
		}


	}
}
