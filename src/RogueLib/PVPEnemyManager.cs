/*
 * Runs the PVP enemy side: a fixed pool of EnemyClass slots indexed by enemy number, each slot
 * also written as a byte into MapManager cells so the map knows who stands where. Enemies enter
 * the pool through Create, or through Generate followed by SetPosition, and each then runs its
 * "setup" script. For each turn the caller sets targetPlayNo and drives that one enemy through
 * TurnStart, TurnExecuteAttack or TurnExecuteMove, IsEndOfTurn and TurnEnd. TurnExecuteAttack and
 * TurnExecuteMove share cached player-distance maps that are rebuilt only when the player moves.
 * GeneratePath fills the shared A* grid from room 1's cells before each search, so the grid holds
 * only the state of the latest call.
 */
using System.Collections.Generic;
using RogueLib.Algorithm.AStar;
using UnityEngine;
using RogueLib;

namespace RogueLib
{
	// 敵キャラクター管理
    public sealed class PVPEnemyManager
    {
        /// <summary>
        /// Singleton slot that each constructor call overwrites, so the latest instance wins and
        /// Instance returns null until one has been built.
        /// </summary>
        private static PVPEnemyManager instance;

        /// <summary>
        /// Holds maxCount+1 slots so enemy numbers 1..maxCount index it directly; slot 0 is built
        /// and searched by FindEnemyForType, but UnusedEnemyNo never hands it out.
        /// </summary>
        public EnemyClass[] enemyClasses;
        /// <summary>
        /// Where the next free-slot search starts, so numbers are handed out round-robin and not
        /// always from the lowest free one.
        /// </summary>
        private int nextUnusedEnemyNo;
        /// <summary>
        /// Enemy numbers in the order Create placed them; Generate does not add to it, and Reset
        /// empties it.
        /// </summary>
        public LinkedList<int> actionList;
        
        /// <summary>
        /// Player position the cached distance maps were built for; CreateTempObjectMapping
        /// compares against it to skip rebuilds.
        /// </summary>
        private POINT tempPlayerDistancePosition;
        /// <summary>
        /// Indexed by ENEMY.MOVE_BIT_TYPE; only the WALK and FLY entries are created.
        /// </summary>
        public MapDistanceDistribution[] tempPlayerDistance;
        
        //AStar-------------
        public GridData[,] gridData;
        /// <summary>
        /// One finder serves every path request, and gridData is passed to it by ref.
        /// </summary>
        private PathFinder RoutePathGenerator;
        //------------------

        public Dictionary<ELEMENT.TYPE, string[] > protectDict;

        /// <summary>
        /// Builds every slot, both distance maps and the full A* grid up front, so later methods
        /// only reset and reuse them.
        /// </summary>
        public PVPEnemyManager()
        {
            instance = this;
            actionList = new LinkedList<int>();
            nextUnusedEnemyNo = 1;

            enemyClasses = new EnemyClass[EnemyDefine.maxCount+1];
            for(int i=0; i<=EnemyDefine.maxCount; i++)
            {
                // Each slot gets its own index as its number at construction.
                enemyClasses[i] = new EnemyClass(i);
            }

            tempPlayerDistancePosition = new POINT();
            tempPlayerDistance = new MapDistanceDistribution[ENEMY.MOVE_BIT_TYPE.MAX];
            tempPlayerDistance[ENEMY.MOVE_BIT_TYPE.WALK] = new MapDistanceDistribution();
            tempPlayerDistance[ENEMY.MOVE_BIT_TYPE.FLY] = new MapDistanceDistribution();

            //AStar------------------------------------------------
            RoutePathGenerator = new PathFinder();
            // Grid indices are [x, y] in map coordinates, matching mapArray so one point addresses
            // both.
            gridData = new GridData[PVPMapConstant.MapSizeWidth, PVPMapConstant.MapSizeHeight];
            for (int y = 0; y < PVPMapConstant.MapSizeHeight; y++)
            {
                for (int x = 0; x < PVPMapConstant.MapSizeWidth; x++)
                {
                    gridData[x, y] = new GridData();
                }
            }
            //-----------------------------------------------------


            //耐性
            protectDict = new Dictionary<ELEMENT.TYPE, string[]>();
            // Each element maps to the resistance names that answer it, narrowest first: DEEPSLEEP
            // is matched by DEEPSLEEP, SLEEP, STATUS or ALL, while HASTE skips STATUS and the
            // elemental entries list only their own name.
            protectDict.Add(ELEMENT.TYPE.SLEEP			, new string[]{ "SLEEP", "STATUS", "ALL" });
            protectDict.Add(ELEMENT.TYPE.DEEPSLEEP		, new string[]{ "DEEPSLEEP", "SLEEP", "STATUS", "ALL" });
            protectDict.Add(ELEMENT.TYPE.BIND			, new string[]{ "BIND", "STATUS", "ALL" });
            protectDict.Add(ELEMENT.TYPE.STUN			, new string[]{ "STUN", "STATUS", "ALL" });
            protectDict.Add(ELEMENT.TYPE.POISON			, new string[]{ "POISON", "STATUS", "ALL" } );
            protectDict.Add(ELEMENT.TYPE.PARALYSIS		, new string[]{ "PARALYSIS", "STATUS", "ALL" } );
            protectDict.Add(ELEMENT.TYPE.BLIND			, new string[]{ "BLIND", "STATUS", "ALL" } );
            protectDict.Add(ELEMENT.TYPE.HALLUCINATORY	, new string[]{ "HALLUCINATORY", "STATUS", "ALL" } );
            protectDict.Add(ELEMENT.TYPE.CONFUSE		, new string[]{ "CONFUSE", "STATUS", "ALL" } );
            protectDict.Add(ELEMENT.TYPE.PETRIFICATION	, new string[]{ "PETRIFICATION", "STATUS", "ALL" } );
            protectDict.Add(ELEMENT.TYPE.WEAKENDED		, new string[]{ "WEAKENDED", "ACID", "STATUS", "ALL" } );
            protectDict.Add(ELEMENT.TYPE.ACID			, new string[]{ "ACID", "WEAKENDED", "STATUS", "ALL" } );
            protectDict.Add(ELEMENT.TYPE.BERSERK		, new string[]{ "BERSERK", "STATUS", "ALL" } );
            protectDict.Add(ELEMENT.TYPE.PROTECT		, new string[]{ "PROTECT", "STATUS", "ALL" } );
            protectDict.Add(ELEMENT.TYPE.SILENCE		, new string[]{ "SILENCE", "STATUS", "ALL" } );
            protectDict.Add(ELEMENT.TYPE.SHELL			, new string[]{ "SHELL", "STATUS", "ALL" } );
            protectDict.Add(ELEMENT.TYPE.SNEAK			, new string[]{ "SNEAK", "STATUS", "ALL" } );
            protectDict.Add(ELEMENT.TYPE.INVISIBLE		, new string[]{ "INVISIBLE", "STATUS", "ALL"} );
            protectDict.Add(ELEMENT.TYPE.REGEN			, new string[]{ "REGEN", "STATUS", "ALL"} );
            protectDict.Add(ELEMENT.TYPE.HASTE			, new string[]{ "HASTE", "ALL" } );
            protectDict.Add(ELEMENT.TYPE.SLOW			, new string[]{ "SLOW", "STATUS", "ALL" } );
            protectDict.Add(ELEMENT.TYPE.RUST			, new string[]{ "RUST", "STATUS", "ALL" } );
            protectDict.Add(ELEMENT.TYPE.EXPLOSION		, new string[]{ "EXPLOSION" } );
            protectDict.Add(ELEMENT.TYPE.FIRE			, new string[]{ "FIRE" } );
            protectDict.Add(ELEMENT.TYPE.WATER			, new string[]{ "WATER" } );
            protectDict.Add(ELEMENT.TYPE.WOOD			, new string[]{ "WOOD" } );
            protectDict.Add(ELEMENT.TYPE.LIGHT			, new string[]{ "LIGHT" } );
            protectDict.Add(ELEMENT.TYPE.DARK			, new string[]{ "DARK" } );
            protectDict.Add(ELEMENT.TYPE.TELEPORT		, new string[]{ "TELEPORT" } );
            protectDict.Add(ELEMENT.TYPE.SPLIT			, new string[]{ "SPLIT", "BOSS" } );
            protectDict.Add(ELEMENT.TYPE.TRANSFORM		, new string[]{ "TRANSFORM", "BOSS" } );
            protectDict.Add(ELEMENT.TYPE.REBIRTH		, new string[]{ "REBIRTH", "BOSS" } );
            protectDict.Add(ELEMENT.TYPE.STEALITEM		, new string[]{ "STEALITEM", "STATUS", "BOSS" } );//盗み対策
            protectDict.Add(ELEMENT.TYPE.BLOWBACK		, new string[]{ "BLOWBACK" } );//ふっとばし対策
            protectDict.Add(ELEMENT.TYPE.SLEEP_PARALYSIS, new string[]{ "SLEEP_PARALYSIS", "STATUS", "BOSS" } );//眠り麻痺
            protectDict.Add(ELEMENT.TYPE.POWERUP		, new string[]{ "POWERUP" } );//攻撃力アップ
            protectDict.Add(ELEMENT.TYPE.KEEPBRAVE		, new string[]{ "KEEPBRAVE" } );//自分より体力を下げない
            protectDict.Add(ELEMENT.TYPE.INVINCIBLE     , new string[]{ "INVINCIBLE" } );//無敵
        }

        public static PVPEnemyManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// -1 means no enemy is acting; TurnStart copies targetPlayNo here and Reset puts it back
        /// to -1.
        /// </summary>
        public int nowTurnEnemyNo = -1;
        /// <summary>
        /// Enemy number the turn methods work on; 0 means there is no enemy, which IsEndOfTurn
        /// treats as a finished turn.
        /// </summary>
        public int targetPlayNo { get; set; }

        //未使用モンスターナンバー
        private int UnusedEnemyNo(int exclusionEnemyNo=0)
        {
            // Looks for a dead slot from nextUnusedEnemyNo up to maxCount-1, then wraps to 1.
            // Example: start 5, slots 5 and 6 alive, 7 dead gives 7 and the next search starts at
            // 8. exclusionEnemyNo skips one number.
            for(int i=nextUnusedEnemyNo; i<EnemyDefine.maxCount; i++)
            {
                if(enemyClasses[i].IsDead && i!=exclusionEnemyNo)
                {
                    nextUnusedEnemyNo = i + 1;
                    return i;
                }
            }

            // Wrap-around pass over the slots before the start point, so a freed low number is
            // found once the top is used up.
            for(int i=1; i<nextUnusedEnemyNo; i++)
            {
                if(enemyClasses[i].IsDead && i!=exclusionEnemyNo)
                {
                    nextUnusedEnemyNo = i + 1;
                    return i;
                }
            }
            // Reached only when no slot in either pass is dead.
            return EnemyDefine.unUsedEnemyNo;
        }

        //全てのエネミーのデータ取得
        public List<EnemyClass> FindAllEnemy()
        {
            // Copies the whole array and keeps the slots with a non-zero excelId; dead enemies are
            // not filtered out, so callers that loop over this list also touch dead ones.
            List<EnemyClass> retList = new List<EnemyClass>(enemyClasses);
            return retList.FindAll(dt => dt.excelId != 0 );
        }

		// 指定した敵Noの敵データのリターン
        public EnemyClass FindEnemy(int enemyNo)
        {
            // Plain array index with no range check; valid numbers are 0..maxCount.
            return enemyClasses[enemyNo];
        }

        //プレイヤーのキャラクターデータ
        private CharacterData PlayerData
        {
            // Picks the player source by the loaded Unity scene: the "03_Game" scene uses
            // PlayerManager, every other scene uses the PVPEngine's player.
            get
            {
                if(Application.loadedLevelName == "03_Game")
                {
                    return PlayerManager.Instance.playerClass;
                }
                else
                {
                    return PVPEngine.playerManager.playerClass;
                }
            }
        }
        
        //リセット
        public void Reset()
        {
        	// The enemy and boss Lua scripts are loaded again before the slots are cleared, so the
        	// "setup" scripts that Create and Generate run can find them.
        	ScriptMachine.Instance.DoExecute(FileManager.LuaLoader.LoadEnemy(), "temp buffer");//enemyのLuaスクリプトの読み込み
			ScriptMachine.Instance.DoExecute(FileManager.LuaLoader.LoadBoss(), "temp buffer");//bossのLuaスクリプトの読み込み

            nextUnusedEnemyNo = 1;
            // Clears slots 1..maxCount; slot 0 keeps its state.
            for(int i=1; i<=EnemyDefine.maxCount; i++)
            {
                enemyClasses[i].Reset();
            }

            //AStar--------------------------------------------------
            if(!Configure.GetBool("Debug.Bug.On", false)) // デバックメニューローグライクバグ発動出てないときに初期化
            {
                // Skipped while the "Debug.Bug.On" config flag is true, so the grid then keeps the
                // costs and directions of the last search.
                for (int y = 0; y < PVPMapConstant.MapSizeHeight; y++)
                {
                    for (int x = 0; x < PVPMapConstant.MapSizeWidth; x++)
                    {
                        gridData[x, y].Reset();
                    }
                }
            }
            //-------------------------------------------------------

            actionList.Clear();
            // No enemy is acting after a reset until TurnStart sets a number again.
            nowTurnEnemyNo = -1;
        }

        //設置モンスターの生成
        public void GenerateFixedEnemy()
        {
            // Empties the pool first so the spawned enemies and objects start from slot 1 on a
            // clean grid.
            Reset();

            MAP.Spawn.Enemys enemy = new MAP.Spawn.Enemys();
            enemy.GeneratePVP();

            MAP.Spawn.Objects objects = new MAP.Spawn.Objects();
            objects.generatePVP();
        }
        /// <summary>
        /// Takes a free slot, places it at targetpoint, fills it from the spreadsheet row, records
        /// it in actionList and on the map cell, then runs its setup script; in this code it
        /// returns true in every case.
        /// </summary>
        public bool Create(POINT targetpoint, ExcelEnemys.Enemy excelEnemyData)
        {
            // The slot is reset here before use, so state left by a dead enemy does not carry
            // over.
            int enemyNo = UnusedEnemyNo();
            EnemyClass tclass = enemyClasses[enemyNo];
            tclass.Reset();

            tclass.position.Set(targetpoint);
            tclass.excelId = excelEnemyData.id;

            //Enemy.xlsの入力項目
            tclass.SetEnemyCommonProcessing(excelEnemyData, null, true, true);


            // Applies the driver parameters from the "PVP.Rule.DriverParam" config entry on top of
            // the spreadsheet data.
            tclass.AddedConfigDriverParam("PVP.Rule.DriverParam");


            //マップ情報にモンスターが配置されていたら向きをデータクラス情報から設定する
            if (MapManager.Instance.mapArray[targetpoint.x, targetpoint.y].enemyDirection != DIRECTION.NONE)
            {
                // A direction stored in the map cell overrides the one from the data;
                // DIRECTION.NONE keeps the data's direction.
                tclass.direction = MapManager.Instance.mapArray[targetpoint.x, targetpoint.y].enemyDirection;
            }
            //actionListにenemy番号を格納
            actionList.AddLast(tclass.enemyNo);
            // The map cell stores the number as a byte; TurnEnd and writeGridData read it back to
            // find the occupant.
            MapManager.Instance.mapArray[tclass.position.x, tclass.position.y].enemyNo = (byte)tclass.enemyNo;

            //ダンジョンスクリプト
            tclass.ExecuteScript("setup", new object[]{ tclass});

            return true;
        }

        /// <summary>
        /// フォントカードのデータからデータを作成、そのDataNoをリターン
        /// </summary>
        public int Generate(MonsterFang fang, int partyNo, bool isLeader = false)
        {
            //未使用のエネミーNOの取得
            int enemyNo = UnusedEnemyNo();

            // Slot lookup happens before this check, so a missing row still moves
            // nextUnusedEnemyNo forward even though the slot is left untouched and 0 is returned.
            ExcelEnemys.Enemy excelData = ExcelDataManager.Instance.GetEnemyData(fang.CardId);
            if (excelData == null)
            {
                Debug.LogError("<color=red><b>Enemy.xlsに該当するデータが無い cardId(enemy.xlsのid):" + fang.CardId + " fangName:" + fang.Name + "</b></color>");
                return 0;
            }
            EnemyClass tclass = enemyClasses[enemyNo];
            tclass.Reset();
            tclass.excelId = excelData.id;

            // -- PVP用データ設定--
            tclass.pvpData.fang = fang;
            tclass.pvpData.IsLeader = isLeader;
            tclass.pvpData.partyNo = partyNo;

            tclass.SetEnemyCommonProcessing(excelData, null, true, true);
            // Set after the common processing so the fang's property decides the element.
            tclass.elementType = (int)ELEMENT.Element.GetType(fang.Property);

            tclass.AddedConfigDriverParam("PVP.Rule.DriverParam");

            // Hit points are the fang's Hp times a config factor (default 1), truncated by the int
            // cast: Hp 125 with factor 1.5 gives 187.
            tclass.MaxHitPoint = (int)(fang.Hp * Configure.GetFloat("PVP.Correction.spawnHitPoint", 1f));
            tclass.hitPoint = tclass.maxHitPoint;
            tclass.attack =  fang.Attack;
            tclass.defense = fang.Defense;
            tclass.level = fang.Level;

            // -1 marks a fang without a PVP skill; otherwise the skill's ChargeTurn is the
            // starting turn count.
            if (fang.PvpSkill == null)
            {
                tclass.pvpData.skillTurn = -1;
            }
            else
            {
                tclass.pvpData.skillTurn = fang.PvpSkill.ChargeTurn;
            }

            //ダンジョンスクリプト
            tclass.ExecuteScript("setup", new object[]{ tclass});

            // Unlike Create, no position, map cell or actionList entry is set; SetPosition has to
            // place the enemy.
            return enemyNo;
        }

        /// <summary>
        /// Writes the enemy into the target cell and takes its room number and any stored direction
        /// from that cell; the cell it was in before is not cleared here.
        /// </summary>
        public void SetPosition(int enemyNo, POINT position)
        {
            enemyClasses[enemyNo].position.Set(position);
            enemyClasses[enemyNo].inRoomNo = MapManager.Instance.mapArray[position.x, position.y].roomNo;
            MapManager.Instance.mapArray[position.x, position.y].enemyNo = (byte)enemyNo;
            if(MapManager.Instance.mapArray[position.x, position.y].enemyDirection != DIRECTION.NONE)
            {
                enemyClasses[enemyNo].direction = MapManager.Instance.mapArray[position.x, position.y].enemyDirection;
            }
        }

        //プレイヤーが動くかが確定し自前のターン終了を確認
        //生存で現在ターンからデクリメントされていなければfalseをリターン
        public bool IsEndOfTurn()
        {
            // 敵はいないので終わり
            if (targetPlayNo == 0)
            {
                return true;
            }

            // The turn is over unless the target is alive and still has turn count left.
            EnemyClass tclass = FindEnemy(targetPlayNo);
            if (!tclass.IsDead && tclass.turnCounter >0)
            {
                return false;
            }
            return true;
        }

        //TURN　リカバリ--ターンのスキップなどで使用。
        public void TurnRecovery()
        {
            // Runs the recovery on every filled slot, dead ones included.
            foreach(EnemyClass enemy in FindAllEnemy())
            {
            	enemy.PVPTurnRecovery();
            }
        }

		// -- ターン開始(対象モンスターのみ)
        public void TurnStart(bool turnRecoveryFlag)
        {
            // Only the target enemy starts its turn; targetPlayNo must be set and point at a built
            // slot first.
            EnemyClass pTclass = FindEnemy(targetPlayNo);

            //turnに合わせて、プロトコルを送信する番号を精製
            nowTurnEnemyNo = targetPlayNo;

            pTclass.PVPTurnStart(turnRecoveryFlag);
        }

        /// <summary>
        /// Empty; calling it has no effect.
        /// </summary>
        public void TurnDecision()
        {
        }

        public void TurnSkillCharge()
        {
            // Charges the skill of every filled slot, not only the target, each turn this is
            // called.
            foreach(EnemyClass enemy in FindAllEnemy())
            {
				enemy.PVPTurnSkillCharge();
            }
        }

        //対象のモンスターの決定を行う
        public void TurnExecuteAttack()
        {
            // Positions are refreshed before the attack so targeting sees where every enemy stands
            // now.
            CheckMovedPosition();

            EnemyClass pTclass = FindEnemy(targetPlayNo);
            // Gives the attack two tries; once one succeeds the completed flag stops the second,
            // and if both fail the turn count is left for TurnExecuteMove.
            for(int i=0; i<2; i++)
            {
                if(!pTclass.isTurnCompletedAttackFlag && pTclass.turnCounter > 0) //行動終了判定
                {
                    // Rebuilt inside the loop so each try sees distance maps for the player's
                    // current position.
                    CreateTempObjectMapping();

                    if(pTclass.IsExecuteAttack(false) && pTclass.TurnAttack(false))
                    {
                        pTclass.isTurnCompletedAttackFlag = true;
                        pTclass.UpdateMapData(true);

                        // A special skill spends the charged power and sets the turn count to zero
                        // through 999; the STRIKER check below still runs and spends more on top,
                        // for example 999 then 1.
                        if(pTclass.decision.isSpecialBootSkill)
                        {
                            pTclass.pvpData.IsUsePvpSkill = true;
                            pTclass.pvpData.clearChargedSkillPower();
                            pTclass.ConsumptionTurnCounter(999);
                        }
                        // Enemies with the "notSTRIKER" driver parameter end their turn after one
                        // attack; others spend 1 and may still move if count remains.
                        if(pTclass.IsDriverParam("notSTRIKER"))
                        {
                            pTclass.ConsumptionTurnCounter(999);
                        }
                        else
                        {
                        	pTclass.ConsumptionTurnCounter(1);
                        }
                    }
                }
            }
        }

        public void TurnExecuteMove()
        {
            EnemyClass pTclass = FindEnemy(targetPlayNo);
            // Moving is allowed only when no attack finished this turn and turn count remains.
            if(!pTclass.isTurnCompletedAttackFlag && pTclass.turnCounter > 0) //行動終了判定
            {
                CreateTempObjectMapping();

                // On a successful move the map data is updated as a move (false), one turn count
                // is spent, and the facing is updated.
                if(pTclass.IsExecuteMove() && pTclass.TurnMove())
                {
                    pTclass.UpdateMapData(false);
                    pTclass.ConsumptionTurnCounter(1);
                    pTclass.UpdateDirection();
                }
            }
        }


        //ターンエンドでやるモンスタースクリプトないにマスクを使っているので並び番号を入れ替えるときは
        //実行順を確認すること
        public void TurnEnd()
		{
            // フロアの敵番号をクリアする
			MapManager currentMap = MapManager.Instance;
            // Scans only the PVP play area between the BottomY/UpperY and LeftX/RightX bounds,
            // both ends included.
            for (int y = PVPMapConstant.BottomY; y <= PVPMapConstant.UpperY; y++)
            {
                for (int x = PVPMapConstant.LeftX; x <= PVPMapConstant.RightX; x++)
                {
                    if (currentMap.mapArray[x, y].enemyNo == EnemyDefine.unUsedEnemyNo)
                    {
                        continue;
                    }

	                // Cells that point at a dead enemy are freed so later path grids and spawns
	                // treat them as empty.
	                int enemyNo = currentMap.mapArray[x, y].enemyNo;
	                if (enemyClasses[enemyNo].IsDead)
	                {
						currentMap.mapArray[x, y].enemyNo = EnemyDefine.unUsedEnemyNo;
	                }
	            }
            }
			//ここまで

          	CheckMovedPosition();
        }

        /// <summary>
        /// Lets every filled slot settle its moved position; it runs both before attacks and at
        /// turn end.
        /// </summary>
        private void CheckMovedPosition()
        {
            foreach(EnemyClass enemy in FindAllEnemy())
            {
				enemy.CheckMovedPosition();
            }
        }

        //マップの作成
        private void CreateTempObjectMapping()
        {
            //プレイヤー位置を保存用変数に保存、同じならしない
            if(!tempPlayerDistancePosition.Equals(PVPEngine.playerManager.playerClass.position))// 前回と違う位置ならマップ作り直し
            {
                // Both walk and fly maps are rebuilt for the new player position with a range of
                // 9, then reused until the player moves again.
                tempPlayerDistancePosition.Set(PVPEngine.playerManager.playerClass.position);
                tempPlayerDistance[ENEMY.MOVE_BIT_TYPE.WALK].Reset();
                tempPlayerDistance[ENEMY.MOVE_BIT_TYPE.WALK].GenerateInRoomDistanceForWalk(PVPEngine.playerManager.playerClass.position.x, PVPEngine.playerManager.playerClass.position.y, 9/* StandardLength */);
                tempPlayerDistance[ENEMY.MOVE_BIT_TYPE.FLY].Reset();
                tempPlayerDistance[ENEMY.MOVE_BIT_TYPE.FLY].GenerateInRoomDistanceForFly(PVPEngine.playerManager.playerClass.position.x, PVPEngine.playerManager.playerClass.position.y, 9/* StandardLength */);
            }
        }

        //誰かが死亡したらそのモンスターの後始末を行う
        public void Dead(int enemyNo)
        {
            // Forwards to the enemy's own cleanup; the map cell is freed later by TurnEnd once the
            // enemy reads as dead.
            FindEnemy(enemyNo).Dead();
        }


        //AStar生成------------------------------------
        // 開始から終了までの経路のリストを作成して返す　移動モンスター種別,スタート、ゴール、ガードのフロア対象にするか
        public List<PathFinderNode> GeneratePath(int walkflyType, POINT start, POINT goal, bool goalObjectFlag = true)
        {
            // グリッドデータに情報を書き込む処理を呼ぶ
            writeGridData(walkflyType, start, goal, goalObjectFlag);

            // Grid writing must come first because FindPath reads gridData; diagonal steps are
            // allowed and 100 is passed as the cost argument.
            return RoutePathGenerator.FindPath(ref gridData, start, goal, true /* allowdiagonal */, 100 /* AIコスト値 */ );
        }
        /// <summary>
        /// Same as GeneratePath with the default goal flag, on the same shared grid.
        /// </summary>
        public List<PathFinderNode> GeneratePathForFeel(int walkflyType, POINT start, POINT goal)
        {
            // グリッドデータに情報を書き込む処理を呼ぶ
            writeGridData(walkflyType, start, goal);

            return RoutePathGenerator.FindPath(ref gridData, start, goal, true /* allowdiagonal */, 100 /* AIコスト値 */ );
        }
        // グリッドデータに情報を書き込む
        private void writeGridData(int walkflyType, POINT start, POINT goal, bool goalObjectFlag = true)
        {
            // マップデータを引っ張ってくる
            MAP.FLOOR[,] maparray = MapManager.Instance.mapArray;
            // 部屋を取りだす
            Dictionary<int, MAP.ROOM.DATA> roomDict = MapManager.Instance.roomDict;
            
            // Cells of the room's maskPattern are keyed as y*128 + x: key 300 gives y 2 and x 44.
            int x;
            int y;
            FLOOR.TYPE floorType;
            // Only room 1's cells are rewritten; cells outside it keep their previous grid state.
            int bossrommno = 1;

            // Fliers may cross FLOOR and WATER cells; any other floor type is left as it was in
            // the grid.
            if (walkflyType == ENEMY.MOVE_BIT_TYPE.FLY) // 飛行設定なら
            {
                foreach (KeyValuePair<int, int> keyvalue in roomDict[bossrommno].maskPattern)
                {
                    y = keyvalue.Key / 128;
                    x = keyvalue.Key % 128;

                    switch ((FLOOR.TYPE)maparray[x, y].floorBit)
                    {
                        case FLOOR.TYPE.FLOOR:
                        case FLOOR.TYPE.WATER:
                            // An occupied cell stays open at cost 40 only for an enemy that can
                            // still move, so routes go around it when a free route costs less; a
                            // ROCK holder or a sleeping, waiting or hiding enemy resets the cell.
                            if (maparray[x, y].enemyNo != EnemyDefine.unUsedEnemyNo)
                            {
                                EnemyClass tclass = enemyClasses[maparray[x, y].enemyNo];
                                // Rock持ちだったらだめ　
                                if (tclass.IsContainsDriverParam("ROCK"))
                                {
                                    // The cell is put back to its reset state instead of being
                                    // marked passable.
                                    gridData[x, y].Reset();
                                    // This break leaves only the switch; the foreach goes on to
                                    // the next cell.
                                    break;
                                }
                                else if (tclass.actionMode == ENEMY.ACTION_MODE.SLEEP ||
                                     tclass.actionMode == ENEMY.ACTION_MODE.WAIT ||
                                     tclass.actionMode == ENEMY.ACTION_MODE.HIDE)
                                {// 眠っている、潜んでる、眠り状態 状態異常で止まっている
                                    gridData[x, y].Reset();
                                    break;
                                }
                                else
                                {
                                    // The direction bits come from the map's fly movement bits for
                                    // this cell.
                                    gridData[x, y].direction = maparray[x, y].flyMoveBit; // 設置できない方向は影響を与えない
                                    gridData[x, y].cost = 40;
                                }

                            }
                            else // 設置
                            {
                                gridData[x, y].direction = maparray[x, y].flyMoveBit; // 設置できない方向は影響を与えない
                                gridData[x, y].cost = 1; // 1で初期化
                            }

                            break;
                    }
                }
            }
            else // 歩行
            {
                // Walkers get FLOOR cells only, so water is left out of their routes.
                foreach (KeyValuePair<int, int> keyvalue in roomDict[bossrommno].maskPattern)
                {
                    y = keyvalue.Key / 128;
                    x = keyvalue.Key % 128;
                    floorType = (FLOOR.TYPE)maparray[x, y].floorBit;
                    if (floorType == FLOOR.TYPE.FLOOR)
                    {
                        if (maparray[x, y].enemyNo != EnemyDefine.unUsedEnemyNo)
                        {
                            EnemyClass tclass = enemyClasses[maparray[x, y].enemyNo];
                            //　Rock持ちだったらだめ　
                            if (tclass.IsContainsDriverParam("ROCK"))
                            {
                                gridData[x, y].Reset();
                                // continue goes straight to the next cell, so the reset is not
                                // overwritten.
                                continue;
                            }
                            else if (tclass.actionMode == ENEMY.ACTION_MODE.SLEEP ||
                                tclass.actionMode == ENEMY.ACTION_MODE.WAIT ||
                                tclass.actionMode == ENEMY.ACTION_MODE.HIDE)
                            {// 眠っている、潜んでる、眠り状態 状態異常で止まっている
                                gridData[x, y].Reset();
                                continue;
                            }
                            else
                            {
                                // Same cost of 40 as the fly branch, but with the map's walk
                                // movement bits.
                                gridData[x, y].direction = maparray[x, y].walkMoveBit; // 設置できない方向は影響を与えない
                                gridData[x, y].cost = 40;
                            }

                        }
                        else // 設置
                        {
                            gridData[x, y].direction = maparray[x, y].walkMoveBit; // 設置できない方向は影響を与えない
                            gridData[x, y].cost = 1; // 1で初期化
                        }
                    }
                }
            }
            // スタートの位置を必ずフロアに設定 他エネミーは識別していないので事前処理
            if (walkflyType == ENEMY.MOVE_BIT_TYPE.FLY)
            {
                // Written after the room loop, so the mover's own cell gets cost 1 and its map
                // bits even though it holds an enemy.
                gridData[start.x, start.y].direction = MapManager.Instance.mapArray[start.x, start.y].flyMoveBit;// スタートからどの方向に行けるか決める 「どこに行けるのを見つける処理」がある				
                gridData[start.x, start.y].cost = 1;// 1で初期化
            }
            else
            {
                gridData[start.x, start.y].direction = MapManager.Instance.mapArray[start.x, start.y].walkMoveBit;// スタートからどの方向に行けるか決める 「どこに行けるのを見つける処理」がある				
                gridData[start.x, start.y].cost = 1;// 1で初期化
            }

            // ゴールの更新
            // ゴールは情報を持っていなくてもアクセスできるように
            // コストを最大にしてメチャメチャ遠いマスになることを防ぐ
            // ゴールといっても対象は自前のキャラクター . ゴールの情報は無くていいので初期化時点でよし。
            // 通常はそのマスを通過できるには手前のマスがゴール時点で通れるかにより
            // そのマスを通過できるかが不明状態で、思考の計算コストが無限大となる。そのためこの処理 
            if (walkflyType == ENEMY.MOVE_BIT_TYPE.FLY)
            {
                // Likewise the goal cell is opened at cost 1 after the loop, even when an enemy or
                // the player stands on it.
                gridData[goal.x, goal.y].direction = MapManager.Instance.mapArray[goal.x, goal.y].flyMoveBit;// ゴールからどの方向に行けるか決める 「どこに行けるのを見つける処理」がある				
                gridData[goal.x, goal.y].cost = 1;// 1で初期化
            }
            else
            {
                gridData[goal.x, goal.y].direction = MapManager.Instance.mapArray[goal.x, goal.y].walkMoveBit;// ゴールからどの方向に行けるか決める 「どこに行けるのを見つける処理」がある				
                gridData[goal.x, goal.y].cost = 1;// 1で初期化
            }

            //ゴールかどうか判定したい
            POINT checkpoint = new POINT();
            // Visits the 3x3 block around the goal, the goal included, dropping points outside the
            // map; AddDirection may change both the neighbour's and the goal's direction bits by
            // ref.
            for (y = goal.y - 1; y <= goal.y + 1; ++y)
            {
                for (x = goal.x - 1; x <= goal.x + 1; ++x)
                {
                    //ゴールとなる座標の作成
                    checkpoint = new POINT(x, y);
                    if (checkpoint.InMapPoint()) // 画面内に収める
                    {
                        //キャラクターの座標に対する位置であり、そのマスが不成立なら方向情報を消す
                        //checkpoint.x, checkpoint.y に関しては関数内でキャラクターの座標と比較になるので
                        //向きについては特に考えなくて良い
                        MapManager.Instance.AddDirection(checkpoint, walkflyType, goal, ref gridData[checkpoint.x, checkpoint.y].direction, ref gridData[goal.x, goal.y].direction);
                    }
                }
            }
        }
        //-------------------------------------------

		// 引き数の型に対応するモンスター探し出す関数
        public EnemyClass FindEnemyForType(string typeName)
        {
            // Returns the first slot in array order, slot 0 and dead slots included, whose driver
            // parameter type equals typeName, or null when none does.
            foreach(EnemyClass enemy in enemyClasses)
            {
                if(enemy.GetDriverParamType() == typeName)
                {
                    return enemy;
                }
            }
         	return null;
        }
    }
}
