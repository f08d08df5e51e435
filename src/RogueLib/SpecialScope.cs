/*
 * Turns a JSON scope description into the board points a special hits. The constructor reads the
 * target type, protection type, limit, order and an optional chained Next special. FindTargets
 * builds a Path of cells from the scope shape, range, direction and a direction bitmask. It then
 * keeps the cells holding characters of the wanted side, filters them by attributes, and finally
 * sorts them or cuts them down. It also records line endpoints in StraightPaths and the PVP
 * TeamDir as side results that callers can read.
 */
using Newtonsoft.Json.Linq;
using static RogueLib.PathFinder;
using SLua;
using System;
using System.Collections.Generic;
using System.Linq;
using PellevoLib.CS;
using UnityEngine;

namespace RogueLib {
	public class SpecialScope {
		[CustomLuaClass]
		public enum ScopeType {
			SELF,
			PLAYER,
			DIRECT_ATTACK,
			STRAIGHT,
			THREEWAY,
			FIVEWAY,
			EIGHTWAY,
			AROUND,
			ROOM,
			FLOOR,
			BEAM,
			CROSS,
			UNSPECIFIED,
		}

		[CustomLuaClass]
		public enum TargetType {
			PLAYER,
			ENEMY,
			BOTH,
			FLOOR,
			PVP_ENEMY,
			PVP_PLAYER,
		}

		/// <summary>
		/// Null unless the path finder is a MapManager; without it, FindTargets keeps path cells
		/// only for SELF and PLAYER and skips the attribute filter.
		/// </summary>
		private MapManager map;

		public JToken param;
		public string ProtectType;
		public IScopePathFinder pathFinder;
		public string Order;
		/// <summary>
		/// Set only for PVP target types: 1 when the acting character is in party 2, otherwise -1.
		/// </summary>
		public int TeamDir = -1;
		/// <summary>
		/// Number of targets kept after an order sort; this cap applies only when order is given.
		/// </summary>
		public int Limit = 1;

		/// <summary>
		/// A "target" key overrides the passed target type and is parsed case-insensitively; the
		/// Next special is built with the same map and target type.
		/// </summary>
		public SpecialScope(IScopePathFinder _map, JToken _param, TargetType _targetType) {
			this.pathFinder = _map;
			if (_map is MapManager)
				this.map = (MapManager)_map;
			this.param = _param;
			this.StraightPaths = new List<POINT2>();
			if ( _param["target"] != null ) {
				this.targetType = (TargetType)Enum.Parse( typeof(TargetType), (string)_param["target"], true );
			} else {
				this.targetType = _targetType;
			}

			if (param["next"] != null) {
				Next = SpecialUtil.CreateSpecialFromSkillJson(param["next"], map, targetType);
			}
			ProtectType = _param.GetOrDefault<string>("protect_type", string.Empty);
			Limit = _param.GetOrDefault<int>("limit", 1);
			Order = _param.GetOrDefault<string>("order", null);
		}

		public TargetType targetType { get; private set; }
		public ScopeType Scope { get; private set; }
		public int Range { get; private set; }
		public DIRECTION Dir { get; private set; }
		public POINT From { get; private set; }
		public List<POINT> Path { get; private set; }
		public List<POINT2> StraightPaths { get; private set; }

		public List<POINT> Targets { get; private set; }
		public Special Next { get; private set; }

		/// <summary>
		/// Scope and range are re-read from param on each call. StraightPaths is never cleared
		/// here, so its entries accumulate across calls.
		/// </summary>
		public List<POINT> FindTargets( POINT from, DIRECTION dir, byte mask = 255 ) {
			this.From = (POINT)from.Clone();
			this.Dir = dir;
			this.Scope = (ScopeType)Enum.Parse(typeof(ScopeType), ((string)param["scope"]).ToUpper());
			this.Range = param["range"] == null ? 0 : (int)param["range"];
			bool center = param["center"] != null && (bool)param["center"];
			// Projectile lines normally use StepThrowableNow; a true "pierce" switches them to
			// StepThrowable.
			Stepable stepable = pathFinder.StepThrowableNow();
			if ( param["pierce"] != null && (bool)param["pierce"] ) {
				stepable = pathFinder.StepThrowable();
			}
			switch( Scope ) {
			case ScopeType.SELF:
				Path = new List<POINT>() { from };
				break;
			case ScopeType.PLAYER:
				Path = new List<POINT>() { PlayerManager.Instance.playerClass.position };
				break;
			case ScopeType.DIRECT_ATTACK:
				// A set bit in mask lets a direction through; when the AND with dir's byte value
				// is zero, that direction yields no cells.
				if ( (mask & (byte)dir) == 0 ) {
					Path = new List<POINT>();
				} else {
					// Direct attacks pass false and use StepFlyable, and a line is recorded only
					// when the path found at least one cell.
					var res = pathFinder.GetPathFinder().FindStraight( from, dir, Range, false, pathFinder.StepFlyable() );
					Path = res;
					if ( res.Count > 0 ) {
						StraightPaths.Add( new POINT2( from, res[res.Count-1] ) );
					}
				}
				break;
			case ScopeType.STRAIGHT:
				if ( (mask & (byte)dir) == 0 ) {
					Path = new List<POINT>();
				} else {
					var res = pathFinder.GetPathFinder().FindStraight( from, dir, Range, true, stepable );
					Path = res;
					StraightPaths.Add( new POINT2( from, res[res.Count-1] ) );
				}
				break;
			// The facing direction and one rotation step to each side; FIVEWAY widens this to two
			// steps, EIGHTWAY covers all eight rotations, and CROSS uses every second rotation.
			case ScopeType.THREEWAY:
				Path = new List<POINT>();
				foreach ( int i in new int[] {0, -1, 1 } ) {
					DIRECTION d = dir.Rotate( i );
					if ( (mask & (byte)d) == 0 ) {
						continue;
					}
					var res = pathFinder.GetPathFinder().FindStraight( from, d, Range, true, stepable );
					Path = Path.Concat( res ).ToList();
					StraightPaths.Add( new POINT2( from, res[res.Count-1] ) );
				}
				break;
			case ScopeType.FIVEWAY:
				Path = new List<POINT>();
				for ( int i = -2; i <= 2; i += 1 ) {
					DIRECTION d = dir.Rotate( i );
					if ( (mask & (byte)d) == 0 ) {
						continue;
					}
					var res = pathFinder.GetPathFinder().FindStraight( from, d, Range, true, stepable );
					Path = Path.Concat( res ).ToList();
					StraightPaths.Add( new POINT2( from, res[res.Count-1] ) );
				}
				break;
			case ScopeType.EIGHTWAY:
				Path = new List<POINT>();
				for ( int i = 0; i <= 7; i += 1 ) {
					DIRECTION d = dir.Rotate( i );
					if ( (mask & (byte)d) == 0 ) {
						continue;
					}
					var res = pathFinder.GetPathFinder().FindStraight( from, d, Range, true, stepable );
					Path = Path.Concat( res ).ToList();
					StraightPaths.Add( new POINT2( from, res[res.Count-1] ) );
				}
				break;
			case ScopeType.AROUND:
				// Cells within Range of the origin that are flyable; center decides whether the
				// origin cell itself is included.
				Path = pathFinder.GetPathFinder().FindAround( from, Range, center, pathFinder.FloorIsFlyable );
				break;
			case ScopeType.ROOM:
				// In an aisle the scope shrinks to the eight neighbouring cells. Inside a room it
				// flood-fills room cells, which cost 1 while other cells cost 9999, and keeps
				// cells within roomRange in Chebyshev distance.
				if ( pathFinder.FloorIsAisle( from ) ) {
					Path = pathFinder.GetPathFinder().FindAround( from, 1, center, pathFinder.FloorIsAnywhere );
				} else {
					// Range 0 means 99. Example: from (5,5), the cell (8,3) has distance max(3,2)
					// = 3.
					int roomRange = (Range == 0 ? 99 : Range);
					var res = pathFinder.GetPathFinder().FindFill( from, center, delegate( POINT _, POINT p ) { return (pathFinder.FloorIsRoom( p )) ? 1 : 9999; } );
					var res1 = res.Where( p => {
						POINT pos = from - p;
						return Math.Max( Math.Abs( pos.x ), Math.Abs( pos.y ) ) <= roomRange;
					} );
					Path = res1.ToList();
				}
				break;
			// Three parallel lines along dir: one from the origin, and two starting one step back
			// from it and then one rotation step to each side.
			case ScopeType.BEAM:
				Path = new List<POINT>();
				Path = Path.Concat( pathFinder.GetPathFinder().FindStraight( from, dir, Range, true, stepable ) ).ToList();
				Path = Path.Concat( pathFinder.GetPathFinder().FindStraight( from - dir.ToPos() + dir.Rotate(1).ToPos(), dir, Range, true, stepable ) ).ToList();
				Path = Path.Concat( pathFinder.GetPathFinder().FindStraight( from - dir.ToPos() + dir.Rotate(-1).ToPos(), dir, Range, true, stepable ) ).ToList();
				break;
			case ScopeType.CROSS:
				Path = new List<POINT>();
				foreach ( int i in new int[] {0, 2, 4, 6 } ) {
					DIRECTION d = dir.Rotate( i );
					if ( (mask & (byte)d) == 0 ) {
						continue;
					}
					var res = pathFinder.GetPathFinder().FindStraight( from, d, Range, true, stepable );
					Path = Path.Concat( res ).ToList();
					StraightPaths.Add( new POINT2( from, res[res.Count-1] ) );
				}
				break;
			default:
				throw new Exception( "invalid scope " + Scope );
			}
			// SELF and PLAYER use the path as is, even on empty cells.
			if ( Scope == ScopeType.SELF || Scope == ScopeType.PLAYER ) {
				Targets = Path;
			} else {
				Targets = new List<POINT>();
				// The player is matched by position only in the 03_Game level.
				if ( targetType == TargetType.PLAYER || targetType == TargetType.BOTH ) {
					if ( this.map != null && Application.loadedLevelName == "03_Game" ) {
						Targets = Targets.Concat( Path.FindAll( p => { return (p == PlayerManager.Instance.playerClass.position); } ) ).ToList();
					}
				}
				if ( targetType == TargetType.ENEMY || targetType == TargetType.BOTH ) {
					if ( this.map != null ) {
						Targets = Targets.Concat( Path.FindAll( p => {
							byte no = map.mapArray[p.x,p.y].enemyNo;
							if ( no == 0 ) {
								return false;
							} else {
								EnemyClass klass;
								if ( Application.loadedLevelName == "03_Game" ) {
									klass = EnemyManager.Instance.enemyClasses[no];
								} else {
									klass = PVPEngine.enemyManager.enemyClasses[no];
								}
								if ( klass != null ) {
									// without_rock drops enemies with the ROCK driver param, and
									// only_rock keeps only those enemies.
									if (param.GetOrDefault<bool>("without_rock", false)) {
										if (klass.IsDriverParam("ROCK"))
											return false;
									}
									if (param.GetOrDefault<bool>("only_rock", false)) {
										if ( !klass.IsDriverParam("ROCK") )
											return false;
									}
								}
								return true;
							}

						} ) ).ToList();
					}
				}
				if ( Application.loadedLevelName != "03_Game" && map != null ) {
					if ( targetType == TargetType.PVP_ENEMY || targetType == TargetType.PVP_PLAYER ) {
						// In PVP, a cell counts when its character's party differs from the
						// actor's for PVP_ENEMY, or matches it for PVP_PLAYER.
						RoguePVP.Character myCharacter = PVPEngine.characters.FindPosition(from);
						Targets = Targets.Concat( Path.FindAll( p => {
							byte no = map.mapArray[p.x,p.y].enemyNo;
							if ( no == 0 ) {
								return false;
							} else {
								EnemyClass klass = PVPEngine.enemyManager.enemyClasses[no];
								if ( klass != null ) {
									var c = PVPEngine.characters.FindPosition(p);
									if (c == null )
										return false;
									if ( targetType == TargetType.PVP_ENEMY &&  c.partyNo == myCharacter.partyNo ) {
										return false;
									}
									if ( targetType == TargetType.PVP_PLAYER &&  c.partyNo != myCharacter.partyNo ) {
										return false;
									}
									if (param.GetOrDefault<bool>("without_rock", false)) {
										if (klass.IsDriverParam("ROCK"))
											return false;
									}
									if (param.GetOrDefault<bool>("only_rock", false)) {
										if ( !klass.IsDriverParam("ROCK") )
											return false;
									}
								}
								return true;
							}
						} ) ).ToList();
						TeamDir = myCharacter.partyNo == 2 ? 1 : -1;
					}
				}

				if ( targetType == TargetType.FLOOR ) {
					throw new Exception( "invalid targetType " + targetType );
				}
			}
			// Any attribute listed in "without" removes a target, and a target must have at least
			// one attribute listed in "only".
			Targets = Targets.FindAll( p => {
				if ( this.map == null )
					return true;
				CharacterData cd = this.map.GetCharacterAt( p );

				if ( param["without"] != null ) {
					if ( param["without"].ToJArray().Any( v => { return cd.HasAttribute((string)v); } ) )
						return false;
				}

				if ( param["only"] != null ) {
					if ( !param["only"].ToJArray().Any( v => { return cd.HasAttribute((string)v); } ) )
						return false;
				}

				return true;
			} ).ToList();
			if ( param["priority"] != null ) {
				// OrderBy is stable, so enemies with a priority attribute move to the front and
				// the remaining order is kept.
				var res = Targets.OrderBy( p => {
					byte no = this.map.mapArray[ p.x, p.y ].enemyNo;
					EnemyClass enemy = null;
					if ( no != 0 ) {
						if ( Application.loadedLevelName == "03_Game" ) {
							enemy = EnemyManager.Instance.enemyClasses[no];
						} else {
							enemy = PVPEngine.enemyManager.enemyClasses[no];
						}
					}
					if (enemy != null && param["priority"].ToJArray().Any( v => { return enemy.HasAttribute((string)v); } ) ) {
						return 0;
					}
					return 1;
				} );
				Targets = res.ToList();
			}
			// Sorts by hit points from highest to lowest, and a leading "-" makes it lowest first.
			// Example: "-hp" with HP 30, 10 and 20 and Limit 1 keeps the 10.
			if (Order != null) {
				string orderType = Order;
				bool reverse = false;
				if (orderType.StartsWith("-" )) {
					orderType = orderType.Substring(1);
					reverse = true;
				}
				IEnumerable<POINT> res = Targets.OrderByDescending( p => {
					CharacterData c = this.map.GetCharacterAt( p );
					if (c == null)
						return 0;
					switch(orderType) {
					case "hp": return c.hitPoint;
					default: return 0;
					}
				} );
				if ( reverse ) {
					res = res.Reverse();
				}
				Targets = res.Take(Limit).ToList();
			}
			if ( param["max_num"] != null ) {
				int num = (int)param["max_num"];
				// With priority the list is cut at num, so prioritised targets survive; otherwise
				// random targets are removed until only num remain.
				if ( param["priority"] != null ) {
					if ( num < Targets.Count )
						Targets.RemoveRange(num, Targets.Count-num);
				} else {
					while( Targets.Count > num ) {
						Targets.RemoveAt(RogueDataManager.Random.RangeInt(0, Targets.Count));
					}
				}
			}
			return Targets;
		}
	}
}
