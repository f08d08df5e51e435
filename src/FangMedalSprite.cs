/*
 * References to one medal slot's parts, used by FangMedalManager.
 */
using UnityEngine;

/// <summary>
/// ファングメダル1枠の部品（スキル準備・残りターン・ゲージ・バースト表示）
/// </summary>
public class FangMedalSprite : MonoBehaviour {
	public UISprite spriteSkillReady;
	public UILabel labelRestSkillTurn;
	public UIProgressBar gauge;
	public UISprite burstEffect;
}
