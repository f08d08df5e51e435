/*
 * Shows a label, refreshed about once a second, when a merge bonus window is open by server time
 * (from EnabledAt up to but not including DisabledAt). The merge bonus is checked before the skill
 * bonus, and with neither open both labels are blank.
 */
using UnityEngine;
using PellevoLib.CS;

public class MonsterTopManager : MonoBehaviour
{
		public UILabel BonusLabel;
		public UILabel RestLabel;
		private float timer = 0f;

		void Start ()
		{
				UpdateBonusLabel ();
		}

		void Update ()
		{
				timer += Time.deltaTime;
				if (timer > 1f) {
						// Subtracting instead of resetting to zero keeps the extra fraction, so
						// the refreshes stay about one second apart on average.
						timer -= 1f;
						UpdateBonusLabel ();
				}
		}

		void UpdateBonusLabel ()
		{
				var settings = Singleton<UserData>.Instance.Settings;
				var now = Singleton<UserData>.Instance.ServerNow;
				if (settings.MergeBonusEnabledAt <= now && settings.MergeBonusDisabledAt > now) {
						BonusLabel.text = "大成功確率２倍！";
						RestLabel.text = DfangUtil.RestTimeString (settings.MergeBonusDisabledAt);
				} else if (settings.MergeSkillBonusEnabledAt <= now && settings.MergeSkillBonusDisabledAt > now) {
						BonusLabel.text = "スキルUP大成功確率２倍！";
						RestLabel.text = DfangUtil.RestTimeString (settings.MergeSkillBonusDisabledAt);
				} else {
						BonusLabel.text = string.Empty;
						RestLabel.text = string.Empty;
				}
		}
}
