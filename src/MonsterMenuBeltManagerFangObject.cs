/*
 * A serializable pair of sprites, one for the monster and one for the fang, for a single belt
 * slot.
 */
using UnityEngine;

/// <summary>
/// モンスターメニューのベルトに並ぶファング1枠の部品
/// </summary>
[System.Serializable]
public class MonsterMenuBeltManagerFangObject {
	public UISprite spriteMonster;
	public UISprite spriteFang;
}
