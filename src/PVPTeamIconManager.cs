/*
 * Passes a team number, an HP rate and an aura flag from callers on to the sprite, the progress
 * bar and the aura object.
 */
using UnityEngine;

/// <summary>
/// オンライン対戦で敵の頭上に出すチームのアイコンとHPゲージ
/// </summary>
public class PVPTeamIconManager : MonoBehaviour {
	public UISprite spriteTeam;
	public UIProgressBar hpbar;
	/// <summary>スキルが使えるときのオーラ</summary>
	public GameObject aura;

	/// <summary>team はチームの番号（1 から）</summary>
	public void SetTeam(int team) {
		spriteTeam.spriteName = "icon_pvp_team" + team;
	}

	public void SetHPGaugeRate(float rate) {
		// Rates outside 0..1 are clamped, so 1.3 shows a full bar and -0.2 an empty one.
		hpbar.value = Mathf.Clamp01(rate);
	}

	public void SetAura(bool active) {
		aura.SetActive(active);
	}
}
