/*
 * Runs the player's side of each turn, from the start of a turn through choosing an action to the
 * end of the turn. turnStart recomputes equipment, clears per-turn flags and rebuilds turnCounter
 * from agility, which haste and slow adjust. The first turnStart after beforeTurnStartFlag is set
 * also fires room and position events through BeforeTurnStart. turnDecision reads input or status
 * effects, fills saveNewDirection, saveNewPosition and saveAttackPosition, queues commands and
 * sets the engine phase. turnEnd takes one unit off turnCounter, and isEndOfTurn reports when it
 * has run out.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RogueLib
{
	public partial class PlayerManager
	{
		// 行動終了を監視して、継続行動を行うか調べる
		// プレイヤーは継続行動を行なった場合のみ戻り値が変わる
		public bool isEndOfTurn ()
		{
			// turnCounter is counted down by turnEnd and clamped at 0, so this turns true once
			// every action granted by the last CalculateTurnCount has been used.
			return playerClass.turnCounter <= 0;
		}

		/// <summary>
		/// The flag is consumed by turnDecision, which keeps returning early while any input is
		/// still held and clears the flag only once all input is released, so a press carried over
		/// from an earlier screen cannot start an action.
		/// </summary>
		public void SetResetInputWait ()
		{
			isResetInputWaitFlag = true;
		}

		// ターン開始処理
		public void turnStart (bool turnRecoveryFlag)
		{
			// beforeTurnStartFlag is cleared right after use, so the room and position events in
			// BeforeTurnStart run once per setting of the flag, not on every turn.
			if (beforeTurnStartFlag) {
				BeforeTurnStart ();
				beforeTurnStartFlag = false;
			}

			// Stats are recomputed before agility is read below, so a change of equipment takes
			// effect on this turn's count of actions.
			calcEquipPlayer ();
			// 再計算
			playerClass.isMoved = false;
			playerClass.isLockDirectionFlag = false;
			playerClass.isCounterSoulAttackFlag = false;
			// turnDecision jumps straight to PLAYER_ACTION when commandParams[0] is non-zero, so
			// clearing it here means only a value set after turn start can trigger that path.
			commandParams [0] = 0;
			if (turnRecoveryFlag) {
				playerClass.IsActiveTurn = true;
				playerClass.ResetTarget ();

				// A forced recovery skips digestion of haste and slow for this turn. Otherwise,
				// when a digestion call returns false, the stored agility counter is reset to 0.
				if (!playerClass.IsCompulsionTurnRecovery) {
					if (playerClass.hasteRateCount != 0 && !playerClass.DigestionHaste ()) {
						playerClass.agilityCounter = 0;
					}
					if (playerClass.slowRateCount != 0 && !playerClass.DigestionSlow ()) {
						playerClass.agilityCounter = 0;
					}
				}
				// Agility is adjusted only when one of haste or slow is active. Slow alone passes
				// 50 to CalcPercent and haste alone passes 200, while both together cancel out and
				// the raw agility is used.
				int agility = playerClass.agility;

				if (playerClass.slowRateCount > 0 && playerClass.hasteRateCount == 0) {
					agility = Calculation.CalcPercent (agility, 50);
				} else if (playerClass.hasteRateCount > 0 && playerClass.slowRateCount == 0) {
					agility = Calculation.CalcPercent (agility, 200);
				}
				playerClass.CalculateTurnCount (agility);

				// A forced recovery guarantees at least one action even when agility yields a
				// count of 0, and then clears itself and the agility counter so that it applies to
				// one turn only.
				if (playerClass.IsCompulsionTurnRecovery) {
					if (playerClass.turnCounter < 1) {
						playerClass.turnCounter = 1;
					}
					playerClass.IsCompulsionTurnRecovery = false;
					playerClass.agilityCounter = 0;
				}

			} else {
				// Right after a load the active-turn state restored from the save is kept. Because
				// isStateLoadFlag is cleared below in every case, this exception holds only for
				// the first turnStart after a load.
				if (!isStateLoadFlag) {
					// ターン回復無しの場合
					// ロード直後でない場合
					playerClass.IsActiveTurn = false;
				}
			}

			// 一度ターンが回ればロードからの立ち上がりは終了
			isStateLoadFlag = false;

		}

		/// <summary>
		/// Runs once before a turn, from turnStart, when beforeTurnStartFlag is set. It fires room
		/// and position events, arms a monster house trap, and runs the room-entry title and skill
		/// checks, most of which are skipped right after a load.
		/// </summary>
		private void BeforeTurnStart ()
		{

			MapManager mapManager = MapManager.Instance;
			EnemyManager enemyManager = EnemyManager.Instance;

			// room_no is the room of the tile the player stands on. The ExecuteEventCommandForRoom
			// call below passes it as is.
			int room_no = mapManager.mapArray [playerClass.position.x, playerClass.position.y].roomNo;
			bool onEnteredUniversalEventRoom = false;
			// ロード時以外は部屋に入った時に発動するイベント利用
			if (!isStateLoadFlag || mapManager.mapArray [playerClass.position.x, playerClass.position.y].isDoorBit == 0) {
				// The room event has priority, and the event at the player's position is used only
				// when no room event fired. onEnteredUniversalEventRoom is filled by this call and
				// later suppresses the monster house music and command.
				if (!mapManager.ExecuteEventCommandForRoom (room_no, out onEnteredUniversalEventRoom)) {
					// 部屋のイベントが発動しなかった場合はプレイヤー位置のイベント
					mapManager.ExecuteEventCommandForPlayerPosition (false);
				}
			}

			bool monster_house_flag = false;
			// モンスターハウストラップの処理
			if (mapManager.mapArray [playerClass.position.x, playerClass.position.y].isMonsterHouseBit != 0) {
				// When a room event already took over, the monster house music and the R01 command
				// are not queued, but the warning and the clearing of the trap below still happen.
				if (!onEnteredUniversalEventRoom) {
					COMMAND.Helper.AddBGM ("monsterhouse");
					COMMAND.DATA commandList = new COMMAND.DATA ("R01");
					commandList.eventNo = 192;
					commandList.FromDirection (playerClass.position, playerClass.direction);
					COMMAND.Helper.Add (commandList);
				}
				monster_house_flag = true;
				room_no = mapManager.mapArray [playerClass.position.x, playerClass.position.y].roomNo;
				// RoomWarning is given the room number of the tile the player stands on.
				enemyManager.RoomWarning (room_no);

				// 部屋全体のモンスターハウスフラグを解除する
				for (int i = 0, max_i = mapManager.roomDict [room_no].position.Count; i < max_i; i++) {
					mapManager.mapArray [mapManager.roomDict [room_no].position [i].x, mapManager.roomDict [room_no].position [i].y].isMonsterHouseBit = 0;
				}
			}

			// 部屋進入時のタイトル演出と「目」の特定スキル
			if (!isStateLoadFlag) {
				fangMapCheck ();

				fangBowPlus ();

				// タイトル演出
				// 部屋判定
				if (mapManager.mapArray [playerClass.position.x, playerClass.position.y].roomNo != 0 && mapManager.mapArray [playerClass.position.x, playerClass.position.y].isDoorBit == 0) {
					CheckNewRoom (mapManager.mapArray [playerClass.position.x, playerClass.position.y].roomNo, monster_house_flag);
				}
				// 隠密特定スキル
				if (playerClass.adjust.sneak > 0) {
					// The skill table is built lazily, here only when it is still empty.
					if (skillSoulInvokeTableData.Count == 0) {
						skillSoulInvokeTableData = calcStatusByFangSkill (false);
					}
					for (int i = 0; i < skillSoulInvokeTableData.Count; i++) {
						// Only the first entry named SNEAK is invoked, and P169 is queued only
						// when such an entry exists.
						if (skillSoulInvokeTableData [i].name == "SNEAK") {
							soulInvoke (skillSoulInvokeTableData [i].monster_name, skillSoulInvokeTableData [i].skill_name, null);
							COMMAND.Helper.Add ("P169");
							break;
						}
					}
				}
			}
			// This flag is set on every run, including runs right after a load.
			isOnStartRoomFlag = true;
		}

		// ターン終了処理
		public void turnEnd ()
		{
			MapManager mapManager = MapManager.Instance;
			EnemyManager enemyManager = EnemyManager.Instance;

			// turnCounter is one action used up. It is clamped so it never goes below 0, and
			// isEndOfTurn tests for zero or less.
			playerClass.turnCounter -= 1;
			if (playerClass.turnCounter < 0) {
				playerClass.turnCounter = 0;
			}

			// スキップ時は視界内で自動攻撃状態の敵が見えているか判定
			if (isSkipFlag) {
				int radarStartX, radarStartY, radarEndX, radarEndY;
				// In a corridor (inRoomNo 0) or on a door tile, the scan covers the 3x3 tiles
				// around the player. Inside a room it covers x±3 and y±5, which is a 7 by 11 area.
				if (playerClass.inRoomNo == 0 || mapManager.mapArray [playerClass.position.x, playerClass.position.y].isDoorBit != 0) {
					radarStartX = playerClass.position.x - 1;
					radarStartY = playerClass.position.y - 1;
					radarEndX = playerClass.position.x + 1;
					radarEndY = playerClass.position.y + 1;
				} else {
					radarStartX = playerClass.position.x - 3;
					radarStartY = playerClass.position.y - 5;
					radarEndX = playerClass.position.x + 3;
					radarEndY = playerClass.position.y + 5;
				}
				// foundFlag stops the outer loop and break stops the inner one, so S09 is queued
				// at most once even when several ready enemies are in view.
				bool foundFlag = false;
				for (int y = radarStartY; y <= radarEndY && !foundFlag; y++) {
					for (int x = radarStartX; x <= radarEndX; x++) {
						// A tile counts only when it is marked visible, holds an enemy number
						// other than 0, and that enemy reports it is ready to auto-target.
						if (mapManager.mapArray [x, y].isViewmapBit != 0 && mapManager.mapArray [x, y].enemyNo != 0 && enemyManager.IsAutoTargetReady (mapManager.mapArray [x, y].enemyNo)) {
							// 敵
							COMMAND.DATA commandList = new COMMAND.DATA (COMMAND.ACTION.SYSTEM, "S09");
							commandList.FromDirection (playerClass.position, playerClass.direction);
							COMMAND.Helper.Add (commandList);
							foundFlag = true;
							break;
						}
					}
				}
			}

			// An IDLE command closes every turn, whether or not the scan found an enemy.
			COMMAND.Helper.Add (COMMAND.ACTION.IDLE);
		}

		// プレイヤーの行動をどうするかの処理
		public void turnDecision ()
		{
			RogueEngine rogueEngine = RogueEngine.Instance;
			InputManager inputManager = InputManager.Instance;
			MapManager mapManager = MapManager.Instance;
			EnemyManager enemyManager = EnemyManager.Instance;

			
			// A dead player sets PLAYER_ALLDEAD on every call. isSendDeadCommandFlag makes sure
			// P13 and KNOCKOUT are queued only once.
			if (playerClass.IsDead) {
				// 死亡処理
				if (!isSendDeadCommandFlag) {
					// 死亡処理は1回だけ行う。
					isSendDeadCommandFlag = true;
					COMMAND.DATA commandList = new COMMAND.DATA ("P13");
					commandList.FromDirection (playerClass.position, playerClass.direction);
					COMMAND.Helper.Add (commandList);
					commandList = new COMMAND.DATA (COMMAND.ACTION.KNOCKOUT);
					commandList.FromDirection (playerClass.position, playerClass.direction);
					COMMAND.Helper.Add (commandList);
				}
				rogueEngine.phase = PHASE.PLAYER_ALLDEAD;
			} else {
				// 次ターンまでパスする場合は入力操作をキャンセル
				if (isPassTillNextTurnFlag) {
					inputManager.ClearEmurate ();
				}

				// These per-decision flags are cleared before any branch runs. turnEnd and the
				// phase handling read them afterwards.
				isAttackFlag = false;
				isMoveFlag = false;
				isSkipFlag = false;
				isPassTillNextTurnFlag = false;

				// All three saved values start at the current state. A branch that does not change
				// them leaves the player in place and facing the same way; for example, a plain
				// attack strikes the tile in front of the current direction.
				playerClass.saveAttackPosition.Set (playerClass.position);
				playerClass.saveNewPosition.Set (playerClass.position);
				playerClass.saveNewDirection = playerClass.direction;

				// 行動可能なターンになるまで
				if (playerClass.turnCounter < 1) {
					// 行動できるターンになるまでは入力不可ステートへ
					rogueEngine.phase = PHASE.ATTACK_ENEMY_ACTION_DECISION;

					// 一ターンパスをしておく
					COMMAND.DATA commandList = new COMMAND.DATA (COMMAND.ACTION.IDLE);
					commandList.FromDirection (playerClass.position, playerClass.direction);
					COMMAND.Helper.Add (commandList);
					return;
				}

				// エミュレート処理
				inputManager.OnUpdate ();
				// 入力待ちのリセット
				if (isResetInputWaitFlag) {
					inputManager.ClearEmurate ();
					// Returning while the flag is still set means this check repeats on later
					// calls until no input is pushed.
					if (inputManager.isPushAny ()) {
						return;
					}
					isResetInputWaitFlag = false;
				}

				// 入力値で分岐
				bool actionFlag = false;
				// The source comment marks this branch as sleep. It queues IDLE and zeroes
				// turnCounter so the remaining actions are forfeited. The phase is not set here,
				// but isSkipFlag stays true, so turnEnd runs its enemy scan.
				if (!playerClass.DoNotSleep) {
					// 睡眠中は自動移動を解除
					if (inputManager.IsEmurateing ()) {
						inputManager.ClearEmurate ();
					}
					actionFlag = true;
					isMoveFlag = true;
					isSkipFlag = true;
					COMMAND.DATA commandList = new COMMAND.DATA (COMMAND.ACTION.IDLE);
					commandList.FromDirection (playerClass.position, playerClass.direction);
					COMMAND.Helper.Add (commandList);
					// ターンカウントをリセット
					playerClass.turnCounter = 0;
					return;
				} else if (playerClass.stunRateCount != 0 || playerClass.paralysisRateCount != 0) {
					// めまいとまひはスキップモーション空モーション
					if (inputManager.IsEmurateing ()) {
						inputManager.ClearEmurate ();
					}
					rogueEngine.phase = PHASE.ATTACK_ENEMY_ACTION_DECISION;
					COMMAND.DATA commandList = new COMMAND.DATA (COMMAND.ACTION.IDLE);
					commandList.FromDirection (playerClass.position, playerClass.direction);
					COMMAND.Helper.Add (commandList);
					playerClass.turnCounter = 0;
					return;
				} else if (commandParams [0] != 0) {

					// コマンドパラメータが指定されている場合の処理
					inputManager.ClearEmurate ();
					rogueEngine.phase = PHASE.PLAYER_ACTION;
					return;
				} else if (playerClass.IsConfuse) {
					// 混乱時の処理
					if (inputManager.isPushSkip ()) {
						actionFlag = true;
						isMoveFlag = true;
						isSkipFlag = true;
						inputManager.SetSkipWait ();
					} else if (inputManager.isPushShot ()) {
						setItemShot (-1);
						actionFlag = true;
					} else if (inputManager.isPushInventory ()) {
						COMMAND.Helper.Add (COMMAND.ACTION.SYSTEM, "S01");
					} else if (inputManager.isPushStatus ()) {
						COMMAND.Helper.Add (COMMAND.ACTION.SYSTEM, "S02");
					} else if (inputManager.isPushDirection ()) {
						// 奇数パターン(斜め移動時)はすぐに操作可能にする
						if (inputManager.isDirectionNORTHWEST ()) {
							actionFlag = true;
							playerClass.saveNewDirection = DIRECTION.NORTHWEST;
						} else if (inputManager.isDirectionNORTHEAST ()) {
							actionFlag = true;
							playerClass.saveNewDirection = DIRECTION.NORTHEAST;
						} else if (inputManager.isDirectionSOUTHWEST ()) {
							actionFlag = true;
							playerClass.saveNewDirection = DIRECTION.SOUTHWEST;
						} else if (inputManager.isDirectionSOUTHEAST ()) {
							actionFlag = true;
							playerClass.saveNewDirection = DIRECTION.SOUTHEAST;
						} else if (inputManager.isDirectionNORTH ()) {
							actionFlag = true;
							playerClass.saveNewDirection = DIRECTION.NORTH;
						} else if (inputManager.isDirectionSOUTH ()) {
							actionFlag = true;
							playerClass.saveNewDirection = DIRECTION.SOUTH;
						} else if (inputManager.isDirectionEAST ()) {
							actionFlag = true;
							playerClass.saveNewDirection = DIRECTION.EAST;
						} else if (inputManager.isDirectionWEST ()) {
							actionFlag = true;
							playerClass.saveNewDirection = DIRECTION.WEST;
						}
					} else if (inputManager.isPushAttack ()) {
						
						// Under confusion the attack direction is drawn from dir8 using
						// RangeInt(0, 8) instead of the direction being faced.
						playerClass.saveNewDirection = DirectionHelper.dir8 [RogueDataManager.Random.RangeInt (0, 8)];
						
						actionFlag = true;
						isAttackFlag = true;
						// The tile offset uses y-1 for north. The final else covers SOUTH, and any
						// other value, with y+1.
						if (playerClass.saveNewDirection == DIRECTION.EAST) {
							playerClass.saveAttackPosition.x += 1;
						} else if (playerClass.saveNewDirection == DIRECTION.WEST) {
							playerClass.saveAttackPosition.x -= 1;
						} else if (playerClass.saveNewDirection == DIRECTION.NORTH) {
							playerClass.saveAttackPosition.y -= 1;
						} else if (playerClass.saveNewDirection == DIRECTION.NORTHWEST) {
							playerClass.saveAttackPosition.x -= 1;
							playerClass.saveAttackPosition.y -= 1;
						} else if (playerClass.saveNewDirection == DIRECTION.SOUTHWEST) {
							playerClass.saveAttackPosition.x -= 1;
							playerClass.saveAttackPosition.y += 1;
						} else if (playerClass.saveNewDirection == DIRECTION.NORTHEAST) {
							playerClass.saveAttackPosition.x += 1;
							playerClass.saveAttackPosition.y -= 1;
						} else if (playerClass.saveNewDirection == DIRECTION.SOUTHEAST) {
							playerClass.saveAttackPosition.x += 1;
							playerClass.saveAttackPosition.y += 1;
						} else {
							playerClass.saveAttackPosition.y += 1;
						}
					} else if (inputManager.isPushMove ()) {
						
						// UIのスキップボタンで混乱によって勝手にスキップされるのを防ぐためスキップ中ではない場合のみ処理
						bool skipButtonPressFlag = false;
						// The UIController is looked up by name. If it is missing or has no
						// component, the button counts as not pressed and the random move goes
						// ahead.
						GameObject go = GameObject.Find ("UIController");
						if (go != null) {
							UIController uiController = go.GetComponent<UIController> ();
							if (uiController != null) {
								skipButtonPressFlag = uiController.IsSkipButtonPress ();
							}
						}
						if (!skipButtonPressFlag) {
							List<int> list = new List<int> ();
							// While bound (bindRateCount not 0) the list stays empty, so the
							// confused move becomes a skip with no P105 message, unlike a bound
							// move in the normal branch.
							if (playerClass.bindRateCount == 0) {
								// 北西
								if (mapManager.isMovablePlayer (playerClass.position.x - 1, playerClass.position.y - 1) && (mapManager.mapArray [playerClass.position.x, playerClass.position.y].walkMoveBit & 4) != 0) {
									list.Add (0);
								}
								// 南西
								if (mapManager.isMovablePlayer (playerClass.position.x - 1, playerClass.position.y + 1) && (mapManager.mapArray [playerClass.position.x, playerClass.position.y].walkMoveBit & 128) != 0) {
									list.Add (1);
								}
								// 北東
								if (mapManager.isMovablePlayer (playerClass.position.x + 1, playerClass.position.y - 1) && (mapManager.mapArray [playerClass.position.x, playerClass.position.y].walkMoveBit & 1) != 0) {
									list.Add (2);
								}
								// 南東
								if (mapManager.isMovablePlayer (playerClass.position.x + 1, playerClass.position.y + 1) && (mapManager.mapArray [playerClass.position.x, playerClass.position.y].walkMoveBit & 32) != 0) {
									list.Add (3);
								}
								if (mapManager.isMovablePlayer (playerClass.position.x - 1, playerClass.position.y)) {
									list.Add (4);
								}
								if (mapManager.isMovablePlayer (playerClass.position.x, playerClass.position.y - 1)) {
									list.Add (5);
								}
								if (mapManager.isMovablePlayer (playerClass.position.x + 1, playerClass.position.y)) {
									list.Add (6);
								}
								if (mapManager.isMovablePlayer (playerClass.position.x, playerClass.position.y + 1)) {
									list.Add (7);
								}
							}
							if (list.Count > 0) {
								// The list values 0 to 7 stand for NW, SW, NE, SE, W, N, E and S.
								// Each direction present has the same chance. For example, with 3
								// open directions, RangeInt(0, 3) picks one list slot.
								int result = list [RogueDataManager.Random.RangeInt (0, list.Count)];
								if (result == 0) {
									actionFlag = true;
									playerClass.saveNewDirection = DIRECTION.NORTHWEST;
									isMoveFlag = true;
									playerClass.saveNewPosition.x -= 1;
									playerClass.saveNewPosition.y -= 1;
								} else if (result == 1) {
									actionFlag = true;
									playerClass.saveNewDirection = DIRECTION.SOUTHWEST;
									isMoveFlag = true;
									playerClass.saveNewPosition.x -= 1;
									playerClass.saveNewPosition.y += 1;
								} else if (result == 2) {
									actionFlag = true;
									playerClass.saveNewDirection = DIRECTION.NORTHEAST;
									isMoveFlag = true;
									playerClass.saveNewPosition.x += 1;
									playerClass.saveNewPosition.y -= 1;
								} else if (result == 3) {
									actionFlag = true;
									playerClass.saveNewDirection = DIRECTION.SOUTHEAST;
									isMoveFlag = true;
									playerClass.saveNewPosition.x += 1;
									playerClass.saveNewPosition.y += 1;
								} else if (result == 4) {
									actionFlag = true;
									playerClass.saveNewDirection = DIRECTION.WEST;
									isMoveFlag = true;
									playerClass.saveNewPosition.x -= 1;
								} else if (result == 5) {
									actionFlag = true;
									playerClass.saveNewDirection = DIRECTION.NORTH;
									isMoveFlag = true;
									playerClass.saveNewPosition.y -= 1;
								} else if (result == 6) {
									actionFlag = true;
									playerClass.saveNewDirection = DIRECTION.EAST;
									isMoveFlag = true;
									playerClass.saveNewPosition.x += 1;
								} else if (result == 7) {
									actionFlag = true;
									playerClass.saveNewDirection = DIRECTION.SOUTH;
									isMoveFlag = true;
									playerClass.saveNewPosition.y += 1;
								}
							} else {
								// With no candidate direction the move becomes a skip, so it still
								// uses a turn and sends the phase to enemy decision.
								actionFlag = true;
								isMoveFlag = true;
								isSkipFlag = true;
							}
						}
					}
				} else if (inputManager.isPushSkip ()) {
					// 移動コマンドを使用して処理

					actionFlag = true;
					isMoveFlag = true;
					isSkipFlag = true;
					inputManager.SetSkipWait ();
				} else if (inputManager.isPushShot ()) {
					// 投てき用の処理
					setItemShot (-1);

					// コマンド送信
					actionFlag = true;
				} else if (inputManager.isPushUpPickup ()) {
					// 足の下のアイテムを拾っていく
					setItemPickUp ();

					// コマンド送信
					actionFlag = true;
				} else if (inputManager.isPushUpUnderFoot ()) {
					// 足の下のアイテム情報を取る
					setUnderFoot ();

					// コマンド送信
					actionFlag = true;
				} else if (inputManager.isPushInventory ()) {
					// インベントリコマンド
					COMMAND.Helper.Add (COMMAND.ACTION.SYSTEM, "S01");
				} else if (inputManager.isPushStatus ()) {
					// ステータスコマンド
					COMMAND.Helper.Add (COMMAND.ACTION.SYSTEM, "S02");
				} else if (inputManager.isPushAttack ()) {
					// コマンド送信
					actionFlag = true;
					// A normal attack uses saveNewDirection, which still equals the direction
					// being faced. The offsets match the confused attack, with the else branch
					// giving y+1.
					isAttackFlag = true;

					if (playerClass.saveNewDirection == DIRECTION.EAST) {
						playerClass.saveAttackPosition.x += 1;
					} else if (playerClass.saveNewDirection == DIRECTION.WEST) {
						playerClass.saveAttackPosition.x -= 1;
					} else if (playerClass.saveNewDirection == DIRECTION.NORTH) {
						playerClass.saveAttackPosition.y -= 1;
					} else if (playerClass.saveNewDirection == DIRECTION.NORTHWEST) {
						playerClass.saveAttackPosition.x -= 1;
						playerClass.saveAttackPosition.y -= 1;
					} else if (playerClass.saveNewDirection == DIRECTION.SOUTHWEST) {
						playerClass.saveAttackPosition.x -= 1;
						playerClass.saveAttackPosition.y += 1;
					} else if (playerClass.saveNewDirection == DIRECTION.NORTHEAST) {
						playerClass.saveAttackPosition.x += 1;
						playerClass.saveAttackPosition.y -= 1;
					} else if (playerClass.saveNewDirection == DIRECTION.SOUTHEAST) {
						playerClass.saveAttackPosition.x += 1;
						playerClass.saveAttackPosition.y += 1;
					} else {
						playerClass.saveAttackPosition.y += 1;
					}
				} else if (inputManager.isPushDirection ()) {
					// プレイヤーの方向だけ変更コマンド
					// 奇数パターン(斜め移動時)はすぐに操作可能にする
					if (inputManager.isDirectionNORTHWEST ()) {
						actionFlag = true;
						playerClass.saveNewDirection = DIRECTION.NORTHWEST;
					} else if (inputManager.isDirectionNORTHEAST ()) {
						actionFlag = true;
						playerClass.saveNewDirection = DIRECTION.NORTHEAST;
					} else if (inputManager.isDirectionSOUTHWEST ()) {
						actionFlag = true;
						playerClass.saveNewDirection = DIRECTION.SOUTHWEST;
					} else if (inputManager.isDirectionSOUTHEAST ()) {
						actionFlag = true;
						playerClass.saveNewDirection = DIRECTION.SOUTHEAST;
					} else if (inputManager.isDirectionNORTH ()) {
						actionFlag = true;
						playerClass.saveNewDirection = DIRECTION.NORTH;
					} else if (inputManager.isDirectionSOUTH ()) {
						actionFlag = true;
						playerClass.saveNewDirection = DIRECTION.SOUTH;
					} else if (inputManager.isDirectionEAST ()) {
						actionFlag = true;
						playerClass.saveNewDirection = DIRECTION.EAST;
					} else if (inputManager.isDirectionWEST ()) {
						actionFlag = true;
						playerClass.saveNewDirection = DIRECTION.WEST;
					}
				} else {
					// 何もコマンドを発行しない場合
					bool moveTrapFlag = false;

					if (inputManager.isDirectionNORTHWEST ()) {
						actionFlag = true;
						playerClass.saveNewDirection = DIRECTION.NORTHWEST;
						// Checking the diagonal needs both the movable test and the walkMoveBit
						// bit of the current tile. While bound, the step is not taken and becomes
						// the trap case instead.
						if (mapManager.isMovablePlayer (playerClass.position.x - 1, playerClass.position.y - 1) && (mapManager.mapArray [playerClass.position.x, playerClass.position.y].walkMoveBit & 4) != 0) {
							if (playerClass.bindRateCount == 0) {
								isMoveFlag = true;
								playerClass.saveNewPosition.x -= 1;
								playerClass.saveNewPosition.y -= 1;
							} else {
								moveTrapFlag = true;
							}
						}
						// When the step was not taken and an enemy occupies the target tile, any
						// auto-repeat input is cleared. If that enemy's Ramming() returns true the
						// decision still counts as a move, even though saveNewPosition is
						// unchanged.
						int enemy_no = mapManager.mapArray [playerClass.position.x - 1, playerClass.position.y - 1].enemyNo;
						if (!isMoveFlag && enemy_no != 0) {
							inputManager.ClearEmurate ();

							// 敵に突進は位置の補正
							if (enemyManager.enemyClasses [enemy_no].Ramming ()) {
								isMoveFlag = true;
							}
						}
					} else if (inputManager.isDirectionSOUTHWEST ()) {
						actionFlag = true;
						playerClass.saveNewDirection = DIRECTION.SOUTHWEST;
						if (mapManager.isMovablePlayer (playerClass.position.x - 1, playerClass.position.y + 1) && (mapManager.mapArray [playerClass.position.x, playerClass.position.y].walkMoveBit & 128) != 0) {
							if (playerClass.bindRateCount == 0) {
								isMoveFlag = true;
								playerClass.saveNewPosition.x -= 1;
								playerClass.saveNewPosition.y += 1;
							} else {
								moveTrapFlag = true;
							}
						}
						int enemy_no = mapManager.mapArray [playerClass.position.x - 1, playerClass.position.y + 1].enemyNo;
						if (!isMoveFlag && enemy_no != 0) {
							inputManager.ClearEmurate ();

							// 敵に突進は位置の補正
							if (enemyManager.enemyClasses [enemy_no].Ramming ()) {
								isMoveFlag = true;
							}
						}
					} else if (inputManager.isDirectionNORTHEAST ()) {
						actionFlag = true;
						playerClass.saveNewDirection = DIRECTION.NORTHEAST;
						if (mapManager.isMovablePlayer (playerClass.position.x + 1, playerClass.position.y - 1) && (mapManager.mapArray [playerClass.position.x, playerClass.position.y].walkMoveBit & 1) != 0) {
							if (playerClass.bindRateCount == 0) {
								isMoveFlag = true;
								playerClass.saveNewPosition.x += 1;
								playerClass.saveNewPosition.y -= 1;
							} else {
								moveTrapFlag = true;
							}
						}
						int enemy_no = mapManager.mapArray [playerClass.position.x + 1, playerClass.position.y - 1].enemyNo;
						if (!isMoveFlag && enemy_no != 0) {
							inputManager.ClearEmurate ();
							
							// 敵に突進は位置の補正
							if (enemyManager.enemyClasses [enemy_no].Ramming ()) {
								isMoveFlag = true;
							}
						}
					} else if (inputManager.isDirectionSOUTHEAST ()) {
						actionFlag = true;
						playerClass.saveNewDirection = DIRECTION.SOUTHEAST;
						if (mapManager.isMovablePlayer (playerClass.position.x + 1, playerClass.position.y + 1) && (mapManager.mapArray [playerClass.position.x, playerClass.position.y].walkMoveBit & 32) != 0) {
							if (playerClass.bindRateCount == 0) {
								isMoveFlag = true;
								playerClass.saveNewPosition.x += 1;
								playerClass.saveNewPosition.y += 1;
							} else {
								moveTrapFlag = true;
							}
						}
						int enemy_no = mapManager.mapArray [playerClass.position.x + 1, playerClass.position.y + 1].enemyNo;
						if (!isMoveFlag && enemy_no != 0) {
							inputManager.ClearEmurate ();

							// 敵に突進は位置の補正
							if (enemyManager.enemyClasses [enemy_no].Ramming ()) {
								isMoveFlag = true;
							}
						}
					} else if (inputManager.isDirectionWEST ()) {
						actionFlag = true;
						playerClass.saveNewDirection = DIRECTION.WEST;
						// Straight directions need only the movable test, with no walkMoveBit
						// check. The enemy handling is the same as for diagonals.
						if (mapManager.isMovablePlayer (playerClass.position.x - 1, playerClass.position.y)) {
							if (playerClass.bindRateCount == 0) {
								isMoveFlag = true;
								playerClass.saveNewPosition.x -= 1;
							} else {
								moveTrapFlag = true;
							}
						}
						if (!isMoveFlag && mapManager.mapArray [playerClass.position.x - 1, playerClass.position.y].enemyNo != 0) {
							inputManager.ClearEmurate ();

							// 敵に突進は位置の補正
							if (enemyManager.enemyClasses [mapManager.mapArray [playerClass.position.x - 1, playerClass.position.y].enemyNo].Ramming ()) {
								isMoveFlag = true;
							}
						}
					} else if (inputManager.isDirectionNORTH ()) {
						actionFlag = true;
						playerClass.saveNewDirection = DIRECTION.NORTH;
						if (mapManager.isMovablePlayer (playerClass.position.x, playerClass.position.y - 1)) {
							if (playerClass.bindRateCount == 0) {
								isMoveFlag = true;
								playerClass.saveNewPosition.y -= 1;
							} else {
								moveTrapFlag = true;
							}
						}
						if (!isMoveFlag && mapManager.mapArray [playerClass.position.x, playerClass.position.y - 1].enemyNo != 0) {
							inputManager.ClearEmurate ();

							// 敵に突進は位置の補正
							if (enemyManager.enemyClasses [mapManager.mapArray [playerClass.position.x, playerClass.position.y - 1].enemyNo].Ramming ()) {
								isMoveFlag = true;
							}
						}
					} else if (inputManager.isDirectionEAST ()) {
						actionFlag = true;
						playerClass.saveNewDirection = DIRECTION.EAST;
						if (mapManager.isMovablePlayer (playerClass.position.x + 1, playerClass.position.y)) {
							if (playerClass.bindRateCount == 0) {
								isMoveFlag = true;
								playerClass.saveNewPosition.x += 1;
							} else {
								moveTrapFlag = true;
							}
						}
						if (!isMoveFlag && mapManager.mapArray [playerClass.position.x + 1, playerClass.position.y].enemyNo != 0) {
							inputManager.ClearEmurate ();
							// 敵に突進は位置の補正
							if (enemyManager.enemyClasses [mapManager.mapArray [playerClass.position.x + 1, playerClass.position.y].enemyNo].Ramming ()) {
								isMoveFlag = true;
							}
						}
					} else if (inputManager.isDirectionSOUTH ()) {
						actionFlag = true;
						playerClass.saveNewDirection = DIRECTION.SOUTH;
						if (mapManager.isMovablePlayer (playerClass.position.x, playerClass.position.y + 1)) {
							if (playerClass.bindRateCount == 0) {
								isMoveFlag = true;
								playerClass.saveNewPosition.y += 1;
							} else {
								moveTrapFlag = true;
							}
						}
						if (!isMoveFlag && mapManager.mapArray [playerClass.position.x, playerClass.position.y + 1].enemyNo != 0) {
							inputManager.ClearEmurate ();
							
							// 敵に突進は位置の補正
							if (enemyManager.enemyClasses [mapManager.mapArray [playerClass.position.x, playerClass.position.y + 1].enemyNo].Ramming ()) {
								isMoveFlag = true;
							}
						}
					}

					// 罠巻き込み処理
					if (moveTrapFlag) {
						isMoveFlag = true;
						isSkipFlag = true;
						// 足を捕らえられて移動に失敗しました
						COMMAND.Helper.Add ("P105", "{\"0\":\"" + playerClass.Name + "\"}");
					}
				}


				// Without actionFlag nothing is committed and the phase is left unchanged.
				// NextEmurate is called only once a decision is made.
				if (actionFlag) {
					inputManager.NextEmurate ();

					// 行動内容によってphaseで分岐行う
					if (isAttackFlag) {
						// Attack takes priority. A decision with no move, such as a turn in place,
						// goes to PLAYER_ACTION, and a move or skip goes to enemy decision.
						RogueEngine.Instance.phase = PHASE.PLAYER_ATTACK;
					} else if (!isMoveFlag) {
						// 移動しないという選択は、方向を切り替えたりの行動として存在する為
						RogueEngine.Instance.phase = PHASE.PLAYER_ACTION;
					} else {
						RogueEngine.Instance.phase = PHASE.ATTACK_ENEMY_ACTION_DECISION;
					}
				}
			}
		}
		
		/// <summary>
		/// Clears the auto-repeat input, the same call turnDecision uses to cancel it.
		/// </summary>
		public void StopDashMode(){
			InputManager.Instance.ClearEmurate ();
		}
		
		/// <summary>
		/// Returns the direction found by getSearchDirection, or the current direction while the
		/// direction is locked (then nothing changes). When autoFlag is set and a direction is
		/// found, the player is turned and S04 is queued with the direction faced before the turn,
		/// which setPlayerDirection returns. A NONE result is returned unchanged.
		/// </summary>
		public DIRECTION searchDirection (bool autoFlag)
		{
			// 向き固定中は現在の向きを返す
			if (playerClass.isLockDirectionFlag) {
				return playerClass.direction;
			}

			DIRECTION result = getSearchDirection ();
			if (result != DIRECTION.NONE) {
				if (autoFlag) {
					DIRECTION oldDir = setPlayerDirection (result, false);

					COMMAND.DATA commandList = new COMMAND.DATA (COMMAND.ACTION.SYSTEM, "S04");
					commandList.FromDirection (playerClass.position, oldDir);
					COMMAND.Helper.Add (commandList);
				}
			}
			return result;
		}
	}
}
