/*
 * Tracks a MonsterFang reference together with a burst cost, burst points, a skill cooldown and a
 * burst flag, each of the last four held in an obscured field. skillReady combines the reference
 * and the cooldown.
 */
using CodeStage.AntiCheat.ObscuredTypes;
namespace RogueLib.PLAYER
{
	public class FANG {
		public MonsterFang fang;
		private ObscuredInt _burstCost;
		private ObscuredInt _burstPoint;
		private ObscuredInt _skillCooldown;
		private ObscuredBool _bursted;

		/// <summary>
		/// fang stays null here, so skillReady is false until Reset assigns one.
		/// </summary>
		public FANG() {
		}
		public int burstCost {
			get{
				return _burstCost;
			}
			set{
				_burstCost = value;
			}
		}
		public int burstPoint {
			get{
				return _burstPoint;
			}
			set{
				_burstPoint = value;
			}
		}
		public int skillCooldown {
			get{
				return _skillCooldown;
			}
			set{
				_skillCooldown = value;
			}
		}
		public bool bursted {
			get{
				return _bursted;
			}
			set{
				_bursted = value;
			}
		}
		/// <summary>
		/// True only when a fang with a non-null Skill exists and the cooldown has reached zero or
		/// below. For example, a cooldown of 3 gives false, while 0 or -1 gives true.
		/// </summary>
		public bool skillReady {
			get {
				return fang != null && fang.Skill != null && skillCooldown <= 0;
			}
		}
		/// <summary>
		/// Replaces fang with a new MonsterFang, drops the previous reference, and zeroes the
		/// counters and the burst flag.
		/// </summary>
		public void Reset () {
			fang = new MonsterFang();
			burstCost = 0;
			burstPoint = 0;
			skillCooldown = 0;
			bursted = false;
		}
	}
}
