/*
 * Specializes the shared character data for the player, passing most of the work to the
 * PlayerManager and MapManager singletons. A move sets the position, refreshes the map's player
 * record and queues a "P148" command describing the step. If the destination was not walkable
 * before the move, a second command moves the player on to the nearest movable floor found by the
 * map's path finder. Damage, kill and protection checks go through PlayerManager, and the status
 * counters are serialized to JSON and queued as a system command. The target and attacker fields
 * keep their values until ResetTarget clears them.
 */
using System;
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace RogueLib
{
	public class PlayerClass : PLAYER.DATA
	{
		/// <summary>
		/// Shorthand that returns the PlayerManager singleton on every read.
		/// </summary>
		public PlayerManager m { get { return PlayerManager.Instance; } }
		public DIRECTION saveNewDirection;			//移動時の新しい向きを方向キーを離してから設定するためのキャッシュ
		public POINT saveNewPosition = new POINT();		//移動時の新しい座標を方向キーを離してから設定するためのキャッシュ
		public POINT saveAttackPosition = new POINT();		//攻撃時の座標を方向キーを離してから設定するためのキャッシュ
		public int lastTargetEnemyNo;
		/// <summary>
		/// Filled by FromAttacked, where 0 means none recorded yet; only the first adjacent
		/// attacker and the first ranged attacker (with its distance) are kept until ResetTarget
		/// sets them back to 0.
		/// </summary>
		public int playerDamagedEnemyNo;
		public int playerDamagedRangeEnemyNo;
		public int playerDamagedRange;
		public bool isMoved;
		public bool isLockDirectionFlag;					   // F272_ATTACK_PLAYER_DIRECTION_Lock相当
		public bool isCounterSoulAttackFlag;
		
		public PlayerClass()
		{
			Reset();
			isMoved = false;
			isLockDirectionFlag = false;
			isCounterSoulAttackFlag = false;
		}
		
		/// <summary>
		/// ダンジョンクリア時の処理
		/// </summary>
		public void GoalForDungeonClear()
		{
			ResetStatusAilment();
		}
		
		/// <summary>
		/// ステージクリア時の処理
		/// </summary>
		public void GoalForStageClear()
		{
			// A stage clear removes only poison, weakness, power-up and keep-brave and breaks the
			// brave chain; other ailments are not touched here, unlike the full ResetStatusAilment
			// done on a dungeon clear.
			ClearPoison();
			ClearWeakened();
			ClearPowerUp();
			ClearKeepBrave();
			braveChainCount = 0;
			braveChainInTurn = false;
		}
		
		public void ResetTarget()
		{
			lastTargetEnemyNo = 0;
			playerDamagedEnemyNo = 0;
			playerDamagedRangeEnemyNo = 0;
			playerDamagedRange = 0;
			isLockDirectionFlag = false;
		}
		
		public override WALKFLY WalkFlyType { get { return WALKFLY.WALK; }}
		public override CharacterType Type { get { return CharacterType.Player; }}
		public override string Name { get { return name; }}
		
		/// <summary>
		/// UPDATE AND MOVE
		/// </summary>
		
		public override void Update()
		{
			// From and to are both the current position, so the queued command carries the place
			// and facing without any movement.
			var SC = new COMMAND.DATA("P148");
			SC.FromToDirection(position, position, direction);
			COMMAND.Helper.Add(SC);
		}

        public override void MoveTo(POINT pos, bool damaged = false)
        {
            MapManager map = MapManager.Instance;
            PlayerManager pm = PlayerManager.Instance;

            // Walkability is read before the position changes, so the fallback below can tell
            // whether the destination itself was enterable.
            bool isMovable = map.FloorIsWalkableNow(pos);

            // A copy is taken because position.Set below changes the same object in place, and the
            // command needs the old square.
            POINT prev = new POINT(position);
            position.Set(pos);
            inRoomNo = map.mapArray[position.x, position.y].roomNo;

            map.UpdatePlayer(); //プレイヤーのいる座標を更新する。

            var SC = new COMMAND.DATA("P148");
            SC.FromToDirection(prev, position, direction);
            if (damaged == true)
            {
                // itemNo set to 1 marks the queued move as one caused by damage.
                SC.itemNo = 1;
            }
            COMMAND.Helper.Add(SC);

            //その場所に進入出来ない場合、進入出来る場所に退避させる処理
            if( isMovable == false )
            {
                POINT prev2 = new POINT(position);
                // position is replaced with the object FindNearest returns, and the second P148
                // command describes the hop from the blocked square to it.
                position = map.PathFinder.FindNearest(position, 10, false, map.FloorIsMovableNow(WALKFLY.WALK));
                SC = new COMMAND.DATA("P148");
                SC.FromToDirection(prev2, position, direction);
                if (damaged == true)
                {
                    SC.itemNo = 1;
                }
                COMMAND.Helper.Add(SC);
            }

            //隣に部屋空間があり 移動先が通路でない時・・・つまり部屋に入った時
            if (map.mapArray[position.x, position.y].roomNo != 0 && map.mapArray[position.x, position.y].isDoorBit == 0)
            {
                bool monsterHouse = map.mapArray[position.x, position.y].isMonsterHouseBit != 0;
                pm.CheckNewRoom(inRoomNo, monsterHouse); //新しい部屋かチェックする
                pm.IsOnStartRoomFlag = true;
            }
            else	//そうじゃないなら通路にいる
            {
                pm.CheckNewAisle(position.x, position.y); //新しい通路かチェックする
            }

            // The key-release cache is set to wherever the player finally stands, including after
            // a fallback hop.
            saveNewPosition.Set(position);
        }

        public override bool AddDamage(DamageInfo damage)
        {
            PlayerManager pmgr = PlayerManager.Instance;
            pmgr.addDamage(damage, true);
            // Death is read from IsDead after PlayerManager has applied the damage;
            // AddDamageNoAfterCheck makes the same call but returns nothing.
            if (IsDead) return true;
            return false;
        }

        public override void AddDamageNoAfterCheck(DamageInfo damage)
        {
            PlayerManager pmgr = PlayerManager.Instance;
            pmgr.addDamage(damage, true);
        }

        public override void OnAfterDamaged(CharacterData target)
        {
            // Only enemy targets get the follow-up call; any other target is ignored.
            if (target is EnemyClass) { (target as EnemyClass).AfterDamaged(false, true); }
        }

        public override void OnKillEntity(CharacterData target)
        {
            if (target is EnemyClass)
            {
                PlayerManager.Instance.KilledEnemy((target as EnemyClass).enemyNo, true, true);
            }
        }

        public override bool IsProtected(string element)
        {
            PlayerManager pm = PlayerManager.Instance;

            // Invincibility blocks every element except TELEPORT, MISSILE and BLOWBACK; for
            // example an incoming "TELEPORT" skips this block even while IsInvincible is true and
            // goes on to the fang check.
            if (IsInvincible && element != "TELEPORT" && element != "MISSILE" && element != "BLOWBACK")
            {
                SpecialUtil.ShowEffect(position, null, "protected", -1f, StringManager.Format("P170", Name));
                return true;
            }

            // Any non-zero result from FangProtectCheck counts as protected and queues the P76
            // message.
            if (pm.FangProtectCheck(element, true) != 0)
            {
                RogueLib.COMMAND.Helper.Add("P76");
                return true;
            }
            return false;
        }

        public override RogueLib.ELEMENT.TYPE GetElement()
        {
            return elementType;
        }

        public override void UpdateStatusIcon()
        {
            JObject sc = new JObject();
            sc["sleepRateCount"] = sleepRateCount;
            sc["poisonRateCount"] = poisonRateCount;
            sc["bindRateCount"] = bindRateCount;
            sc["stunRateCount"] = stunRateCount;
            sc["hasteRateCount"] = hasteRateCount;
            sc["slowRateCount"] = slowRateCount;
            sc["blindRateCount"] = blindRateCount;
            sc["weakenedRateCount"] = weakenedRateCount;
            sc["protectRateCount"] = protectRateCount;
            sc["silenceRateCount"] = silenceRateCount;
            sc["invincibleRateCount"] = invincibleRateCount;
            sc["confuseRateCount"] = confuseRateCount;
            sc["hallucinatoryRateCount"] = hallucinatoryRateCount;
            sc["powerUpRateCount"] = powerUpRateCount;
            sc["keepBraveRateCount"] = keepBraveRateCount;
            // The "player" key marks the payload as the player's, since the same icon command
            // carries only counters.
            sc["player"] = true;

            string message = Newtonsoft.Json.JsonConvert.SerializeObject(sc);
            COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S16", message);
        }

        public override void SkipTurn(int n)
        {
            // -1 clears the counter; any other n keeps the larger of n and half the current value,
            // e.g. turnCounter 7 and n 2 gives Max(2, 7/2 = 3) = 3 through integer division.
            if (n == -1)
            {
                turnCounter = 0;
            }
            else
            {
                turnCounter = Mathf.Max(n , turnCounter / 2);
            }
        }
		
        public override void FromAttacked(CharacterData from)
        {
            var enemy = from as EnemyClass;
            if (enemy != null)
            {
                // A range of 1 means adjacent and above 1 means ranged; 0 or less records nothing.
                int range = DirectionHelper.CalcRayLine(position, from.position);
                if( range == 1)
                {
                    if( playerDamagedEnemyNo == 0 )
                    {
                        playerDamagedEnemyNo = enemy.enemyNo;
                    }
                }
                else if( range > 1)
                {
                    if( playerDamagedRangeEnemyNo == 0 )
                    {
                        playerDamagedRangeEnemyNo = enemy.enemyNo;
                        playerDamagedRange = range;
                    }
                }
            }
        }
	}
}
