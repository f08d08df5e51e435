/// <summary>
/// ファングのアイコンのアトラス
/// </summary>
public class FangIconManager : IconAtlasManager<FangIconManager> {

	/// <summary>属性とレアリティごとのアイコンの背景</summary>
	public string GetFangBackSpriteName(string property, int rarity) {
		// The property is lower-cased, so ("FIRE", 3) gives "fang_back_fire_3".
		return "fang_back_" + property.ToLower() + "_" + rarity;
	}

	/// <summary>属性ごとのファングの台座</summary>
	public string GetFangBaseName(string property) {
		// This is the same MonsterEquipManager lookup as DfangUtil.GetFangSpriteNameByProperty.
		return MonsterEquipManager.getFangKindName(property);
	}
}
