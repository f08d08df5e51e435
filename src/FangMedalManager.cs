/*
 * Drives the medal slots from the player's equipped fangs, with slot i mirroring fang i.
 * UpdateStatus sets icons, visibility and the skill-ready mark, and UpdateBurstPoint refreshes
 * every gauge. MakeCutinBurst fills one gauge and shows its burst effect. Gauges show burst points
 * as a fraction of each fang's burst cost.
 */
using RogueLib;
using UnityEngine;

/// <summary>
/// ダンジョンで装備中ファングのメダル。バーストポイントのゲージとバースト中の表示を出す。
/// 枠の番号は装備の番号と同じ。
/// </summary>
public class FangMedalManager : MonoSingleton<FangMedalManager> {

	public FangMedalSprite[] spriteFangs;

	RogueLib.PLAYER.FANG[] Fangs {
		get { return PlayerManager.Instance.playerClass.equippedFangs; }
	}

	/// <summary>
	/// アイコンを装備に合わせ、空き枠は隠す
	/// </summary>
	public void UpdateStatus() {
		var fangs = Fangs;
		for (int i = 0; i < spriteFangs.Length; i++) {
			// Slots past the end of the equipped array, and entries holding no fang, are hidden.
			var fang = (i < fangs.Length) ? fangs[i].fang : null;
			spriteFangs[i].gameObject.SetActive(fang != null);
			if (fang == null) {
				continue;
			}
			var iconName = "fang_icon_" + fang.CardId;
			var sprite = spriteFangs[i].GetComponent<UISprite>();
			var atlas = FangIconManager.Instance.GetAtlas(iconName);
			// The image is only swapped when both the sprite and an atlas for fang_icon_<CardId>
			// are found; otherwise the previous image stays.
			if (sprite != null && atlas != null) {
				sprite.atlas = atlas;
				sprite.spriteName = iconName;
			}
			spriteFangs[i].spriteSkillReady.gameObject.SetActive(fangs[i].skillReady);
		}
	}

	/// <summary>
	/// 全枠のゲージを今のポイントにする。showBursted ならバースト中の表示も合わせる。
	/// </summary>
	public void UpdateBurstPoint(bool showBursted) {
		var fangs = Fangs;
		// The loop stops at the shorter of the two arrays so neither index runs past its end.
		for (int i = 0; i < spriteFangs.Length && i < fangs.Length; i++) {
			UpdateFangBurstPoint(i, fangs[i].burstPoint);
			if (showBursted) {
				// Without showBursted the burst effects keep whatever state they had.
				spriteFangs[i].burstEffect.gameObject.SetActive(fangs[i].bursted);
			}
		}
	}

	/// <summary>
	/// no 番のゲージを point にする（コストで満タン）
	/// </summary>
	public void UpdateFangBurstPoint(int no, int point) {
		var cost = Fangs[no].burstCost;
		// 30 points of a 40 cost gives 0.75, points above the cost stay at 1, and a cost of 0 or
		// less shows an empty gauge.
		spriteFangs[no].gauge.value = (cost > 0) ? Mathf.Clamp01((float)point / cost) : 0f;
	}

	/// <summary>
	/// no 番のファングがバーストした
	/// </summary>
	public void MakeCutinBurst(int no, int point) {
		UpdateFangBurstPoint(no, point);
		spriteFangs[no].burstEffect.gameObject.SetActive(true);
	}
}
