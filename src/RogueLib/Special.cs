/*
 * Runs one step of a skill or item effect: it resolves who is acting, hits the characters at
 * target points and computes the damage those hits deal. SetParam copies the numeric and string
 * settings out of a JSON block, and SetScope attaches the SpecialScope that found the targets.
 * Execute then calls SetFrom, queues the visual effect with AfterExecute after it, runs
 * EffectToCharacter on each target that passes its hit and protection checks, and finally runs the
 * scope's chained Next special. Subclasses override the empty virtual hooks; CalcBasicDamage
 * combines the settings with battle stats and JSON amplifiers.
 */
using Newtonsoft.Json.Linq;
using SLua;
using PellevoLib.CS;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RogueLib {
	[CustomLuaClass]
	public class Special {
		/// <summary>
		/// Acting character; SetFrom fills it from the map only while it is still null, so a value
		/// set earlier, as Execute does for a chained Next, is kept.
		/// </summary>
		public CharacterData fromCharacter;
		/// <summary>
		/// These singletons are read once, when the object is constructed.
		/// </summary>
		public RogueEngine rogue = RogueEngine.Instance;

		public MapManager map = MapManager.Instance;
		public GameEffectCreator effect = GameEffectCreator.instance;
		public JToken param;

		/// <summary>
		/// Percentage of the base battle damage that CalcBasicDamage adds to amount.
		/// </summary>
		public int pow;
		public int turn;
		public int amount;
		public int rand;
		/// <summary>
		/// direct and maxHpRate are percentages of the attacker's attack and max hit points that
		/// are added to the damage.
		/// </summary>
		public int direct;
		public int maxHpRate;
		public string effectName;
		public string option;
		/// <summary>
		/// When set, Execute shows this JSON effect through SpecialUtil.ShowJsonEffect instead of
		/// ShowEffect, and a "type" of "throw" lets MISSILE-protected targets ignore the hit.
		/// </summary>
		public JToken Effect;

		public int Prob;

		public MonsterFang targetFang;
		/// <summary>
		/// Percent chance rolled separately for each target in Execute; SetParam defaults it to
		/// 100.
		/// </summary>
		public int HitRate;

		protected POINT from;

		public Special() {
		}

		public SpecialScope Scope { get; private set; }

		public float Delay { get; protected set; }

		/// <summary>
		/// Any exception, including the one raised when the key is absent and ToString is called on
		/// null, yields null.
		/// </summary>
		public string GetParamStringFromLua( string name ) {
			try {
				return param[name].ToString();
			} catch {
				return null;
			}
		}

		/// <summary>
		/// Builds the class registered under this id with SpecialIDAttribute, or falls back to a
		/// Lua-backed special when the id is not registered.
		/// </summary>
		public static Special Create( string type ) {
			try {
				return RegisterAttributeContainer<Special, SpecialIDAttribute>.CreateEmptyObject(type);
			} catch (NotRegisterdClass ) {
				return new Lua( type );
			}
		}

		/// <summary>
		/// Must run before Execute or CalcBasicDamage, which read param directly; missing keys give
		/// 0 or null, and hit_rate gives 100.
		/// </summary>
		public void SetParam( JToken _param ) {
			this.param = _param;
			pow = _param.GetOrDefault<int>("pow", 0);
			turn = _param.GetOrDefault<int>("turn", 0);
			amount = _param.GetOrDefault<int>("amount", 0);
			rand = _param.GetOrDefault<int>("rand", 0);
			effectName = _param.GetOrDefault<string>("effect", null);
			option = _param.GetOrDefault<string>("option", null);
			direct = _param.GetOrDefault<int>("direct", 0);
			maxHpRate = _param.GetOrDefault<int>("max_hp_rate", 0);
			Prob = _param.GetOrDefault<int>("prob", 0);
			HitRate = _param.GetOrDefault<int>( "hit_rate", 100 );
		}

		public void SetScope(SpecialScope _scope) {
			this.Scope = _scope;
		}

		public string GetSoundName( string defaultName ) {
			return ( param["sound"] == null ? defaultName : (string)param["sound"] );
		}

		public string GetEffectName(string defaultName) {
			return effectName == null ? defaultName : effectName;
		}

		/// <summary>
		/// Takes a copy of the point, so later changes to the caller's point do not move it. A
		/// nonzero enemyNo on that cell picks that enemy, and zero picks the player. The
		/// single-player managers are used when the loaded level is 03_Game, and PVPEngine's
		/// managers otherwise.
		/// </summary>
		public void SetFrom( POINT _from ) {
			from = (POINT)_from.Clone();
			if ( fromCharacter != null )
				return;
			byte no = map.mapArray[from.x, from.y].enemyNo;
			if ( no != 0 ) {
				if ( Application.loadedLevelName == "03_Game" ) {
					fromCharacter = EnemyManager.Instance.enemyClasses[no];
				} else {
					fromCharacter = PVPEngine.enemyManager.enemyClasses[no];
				}
			} else {
				if ( Application.loadedLevelName == "03_Game" ) {
					fromCharacter = PlayerManager.Instance.playerClass;
				} else {
					fromCharacter = PVPEngine.playerManager.playerClass;
				}
			}
		}

		/// <summary>
		/// BeforeExecute runs before the effect is queued, and AfterExecute runs only once Delay
		/// has elapsed through GameEffectCreator.
		/// </summary>
		public virtual void Execute( POINT _from, List<POINT> targets, DIRECTION dir ) {
			SetFrom(_from);
			Configure.Log( "devlog", string.Format( "from:{0} targets:{1} param:{2}", from, targets, param ) );
			BeforeExecute();

			// The delegate returns Delay, the same value used to schedule AfterExecute.
			COMMAND.Helper.Do( delegate() {
				if (Effect != null ) {
					Delay = SpecialUtil.ShowJsonEffect(Scope, Effect);
				} else {
					ShowEffect();
				}
				GameEffectCreator.instance.Delay( Delay, () => {
					AfterExecute();
				} );
				return Delay;
			} );

			foreach( POINT p in targets ) {
				byte no = map.mapArray[p.x,p.y].enemyNo;
				// The hit roll happens before the character lookup, so a miss skips the point even
				// when nobody stands there.
				if ( !RogueDataManager.Random.Probability( HitRate ) )
					continue;
				CharacterData target = null;
				if ( no != 0 ) {
					if ( Application.loadedLevelName == "03_Game" ) {
						target = EnemyManager.Instance.enemyClasses[no];
					} else {
						target = PVPEngine.enemyManager.enemyClasses[no];
					}
				} else {
					if ( Application.loadedLevelName == "03_Game" ) {
						if ( PlayerManager.Instance.playerClass.position == p ) {
							target = PlayerManager.Instance.playerClass;
							// Only a player hit by an enemy records the attacker through
							// FromAttacked.
							if ( fromCharacter.Type == CharacterType.Enemy ) {
								target.FromAttacked(fromCharacter);
							}
						}
					} else {
						if ( PVPEngine.playerManager.playerClass.position == p ) {
							target = PVPEngine.playerManager.playerClass;
							if ( fromCharacter.Type == CharacterType.Enemy ) {
								target.FromAttacked(fromCharacter);
							}
						}
					}
				}
				if ( target != null ) {
					// A target protected against the scope's ProtectType is skipped completely: it
					// is not woken and no effect is applied.
					if ( !string.IsNullOrEmpty(Scope.ProtectType) && target.IsProtected( Scope.ProtectType ) ) {
						continue;
					}
					if ( Effect != null && Effect.GetOrDefault<string>( "type", string.Empty ) == "throw" && target.IsProtected( "MISSILE" ) ) {
						continue;
					}
					// Unless no_wakeup is true, the target gets BeforeWasAttacked before the
					// effect is applied.
					if ( !param.GetOrDefault<bool>( "no_wakeup", false ) ) {
						target.BeforeWasAttacked();
					}
					EffectToCharacter(target);
					// Revenge checks apply only in the 03_Game level, and only when a player is
					// hit by a scope that has a protect type.
					if ( !string.IsNullOrEmpty(Scope.ProtectType) && fromCharacter != null && target.Type == CharacterType.Player && Application.loadedLevelName == "03_Game" ) {
						PlayerManager.Instance.CheckOnRevenge(fromCharacter, Scope.ProtectType);
					}
				}
			}
			if ( Scope.Next != null ) {
				// A need_brave value blocks the chain when the acting player's braveChainCount is
				// below it; a non-player actor is never blocked by it.
				if ( Scope.Next.Scope.param["need_brave"] != null && fromCharacter != null && fromCharacter.Type == CharacterType.Player ) {
					int need = (int)Scope.Next.Scope.param["need_brave"];
					if ( ((PlayerClass)fromCharacter).braveChainCount < need ) {
						return;
					}
				}
				// The chained special finds new targets from the original origin and direction,
				// not from this step's targets.
				List<POINT> res = Scope.Next.Scope.FindTargets( _from, dir );
				Scope.Next.fromCharacter = this.fromCharacter;
				Scope.Next.Execute( _from, res, dir );
			}
		}

		/// <summary>
		/// Empty hooks for subclasses: ShowEffect draws the default visual, and EffectToCharacter
		/// applies the result to one target.
		/// </summary>
		public virtual void ShowEffect() {
		}

		public virtual void BeforeExecute() {
		}

		public virtual void AfterExecute() {
		}

		public virtual void EffectToCharacter(CharacterData target) {
		}

		public virtual void EffectToMap(POINT target) {
		}

		public virtual AmplifyDamageInfo AmplifyDamage( CharacterData target ) {
			return default( AmplifyDamageInfo );
		}

		public virtual JToken OnEvent( JToken arg = null ) {
			return null;
		}

		public int CalcBasicDamageNum( CharacterData target ) {
			return this.CalcBasicDamage(target).Num;
		}

		/// <summary>
		/// Example: with amount 10, pow 50 and a base battle damage of 40, the damage is 10 +
		/// 40*50/100 = 30. A player hitting a player gets amount alone.
		/// </summary>
		public DamageInfo CalcBasicDamage( CharacterData target ) {
			int damage;
			if (fromCharacter == null) {
				damage = amount;
			} else {
				if ( fromCharacter.Type == CharacterType.Player ) {
					if ( target.Type == CharacterType.Player ) {
						damage = amount;
					} else {
						damage = amount + CalculationBattle.CalcTotalDamageToEnemy(target as EnemyClass, false) * pow / 100;
					}
				} else {
					if ( target.Type == CharacterType.Player ) {
						damage = amount + CalculationBattle.CalcDamageEnemyToPlayer( (fromCharacter as EnemyClass), false ).Num * pow / 100;
					} else {
						damage = amount + CalculationBattle.CalcDamage( fromCharacter, target, false ).Num * pow / 100;
					}
				}
			}
			// Outside 03_Game, the direct and maxHpRate parts are scaled by the
			// PVP.Correction.calcHitPoint setting, which defaults to 1.
			if ( direct > 0 && fromCharacter != null ) {
				int d = fromCharacter.attack*direct/100;
				if ( Application.loadedLevelName != "03_Game" ) {
					d = (int)(d * Configure.GetFloat("PVP.Correction.calcHitPoint", 1f));
				}
				damage += d;
			}
			if ( maxHpRate > 0 && fromCharacter != null ) {
				int d = fromCharacter.maxHitPoint*maxHpRate/100;
				if ( Application.loadedLevelName != "03_Game" ) {
					d = (int)(d * Configure.GetFloat("PVP.Correction.calcHitPoint", 1f));
				}
				damage += d;
			}
			// Scales the damage by a percentage drawn with RangeInt(100, rand), using integer
			// division.
			if ( rand != 0 ) {
				damage = damage * RogueDataManager.Random.RangeInt(100, rand) / 100;
			}
			float amplifier = 1f;
			bool boost = false;
			// Matching amplifiers add up rather than multiply: attributes worth 1.5 and 1.2 give 1
			// + 0.5 + 0.2 = 1.7.
			if (param["amplify" ] != null ) {
				foreach( var pair in (JObject)param["amplify"] ) {
					if (target.HasAttribute(pair.Key)) {
						amplifier += (float)pair.Value - 1;
						boost = true;
					}
				}
			}
			// The area id is turned into a string so it can be compared with JSON object keys.
			string areaId = string.Empty + MapManager.Instance.DungeonData.area.areaId;
			if (param["amplify_area"] != null ) {
				foreach( var pair in (JObject)param["amplify_area"] ) {
					if (pair.Key == areaId) {
						amplifier += (float)pair.Value - 1;
						boost = true;
					}
				}
			}
			var type = ELEMENT.TYPE.NONE;
			bool elementBoost = false;

			// The element factor multiplies the summed amplifier, and a factor above 1 is later
			// reported as counter.
			if (param["element"] != null ) {
				type = ELEMENT.Element.GetType( ((string)param["element"]).ToUpperInvariant() );
				var a = CalculationBattle.ElementAmplifier(type, target.GetElement(), target.Type == CharacterType.Player);
				elementBoost = a > 1;
				amplifier *= a;
			}

			// Example: SUPPRESS 30 on the target and INCREASE 10 on the attacker give n = 80, so
			// the amplifier is multiplied by 0.8. A result below zero is clamped to 0.
			if ( param["attack_type"] != null && target.Type == CharacterType.Enemy ) {
				string suppress = "SUPPRESS_" + (string)param["attack_type"];
				string increase = "INCREASE_" + (string)param["attack_type"];
				suppress = suppress.ToUpperInvariant();
				increase = increase.ToUpperInvariant();
				float n = 100;
				if (target.IsDriverParam(suppress)) {
					var info = ((EnemyClass)target).GetDriverParam(suppress);
					int sup;
					if (int.TryParse(info[suppress], out sup)) {
						n -= sup;
					}
				}
				if (fromCharacter != null && fromCharacter.IsDriverParam(increase)) {
					var info = ((EnemyClass)fromCharacter).GetDriverParam(increase);
					int sup;
					if (int.TryParse(info[increase], out sup)) {
						n += sup;
					}
				}
				if ( n != 100 ) {
					amplifier = amplifier * n / 100;
					if (amplifier < 0) {
						amplifier = 0;
					}
				}
			}
			bool counter = elementBoost;
			return new DamageInfo( damage, amplifier, type, true, counter, boost );
		}
	}
}
