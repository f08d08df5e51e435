/*
 * Serializable group of the sprites, labels and object that make up one fang slot, assigned in the
 * inspector.
 */
using UnityEngine;

/// <summary>
/// 装備画面のファング1枠の部品
/// </summary>
[System.Serializable]
public class MonsterEquipManagerFang {
	public UISprite spriteMonster;
	public UISprite spriteFangSkill;
	public UISprite spriteFang;
	public GameObject fangObject;
	public UILabel labelMonsterName;
	public UILabel labelMonsterLevel;
	public UILabel labelMonsterHP;
	public UILabel labelMonsterAttack;
	public UILabel labelMonsterDefense;
	public UILabel labelMonsterCost;
	public UILabel labelMonsterBrave;
}
