/*
 * Groups nine integer modifiers to player stats, each in an obscured field behind a plain int
 * property. Reset clears them, and its flag decides whether maxHP is cleared too.
 */
using CodeStage.AntiCheat.ObscuredTypes;
namespace RogueLib.PLAYER
{
	public class PLAYERADJUST {
		ObscuredInt _maxHP;
		ObscuredInt _satiety;
		ObscuredInt _attack;
		ObscuredInt _defense;
		ObscuredInt _critical;
		ObscuredInt _miss;
		ObscuredInt _sneak;
		ObscuredInt _cureRate;
		ObscuredInt _getGold;

		/// <summary>
		/// Passing true clears maxHP as well, so a new instance starts with all nine values at 0.
		/// </summary>
		public PLAYERADJUST() {
			Reset(true);
		}
		public int maxHP {
			get{
				return _maxHP;
			}
			set{
				_maxHP = value;
			}
		}
		public int satiety {
			get{
				return _satiety;
			}
			set{
				_satiety = value;
			}
		}
		public int attack {
			get{
				return _attack;
			}
			set{
				_attack = value;
			}
		}
		public int defense {
			get{
				return _defense;
			}
			set{
				_defense = value;
			}
		}
		public int critical {
			get{
				return _critical;
			}
			set{
				_critical = value;
			}
		}
		public int miss {
			get{
				return _miss;
			}
			set{
				_miss = value;
			}
		}
		public int sneak {
			get{
				return _sneak;
			}
			set{
				_sneak = value;
			}
		}
		public int cureRate {
			get{
				return _cureRate;
			}
			set{
				_cureRate = value;
			}
		}
		public int getGold {
			get{
				return _getGold;
			}
			set{
				_getGold = value;
			}
		}

		/// <summary>
		/// With isReset false, every modifier except maxHP returns to 0, so a previously set maxHP
		/// survives. With isReset true, all nine are zeroed. The method writes the backing fields
		/// directly instead of going through the properties.
		/// </summary>
		public void Reset (bool isReset) {
			if( isReset ) {
				_maxHP = 0;
			}
			_satiety = 0;
			_attack = 0;
			_defense = 0;
			_critical = 0;
			_miss = 0;
			_sneak = 0;
			_cureRate = 0;
			_getGold = 0;
		}
	}
}
