using SLua;

/// <summary>
/// PVPの階級ごとの設定（Config の array を Grade - 1 で引く）。
/// EquipFangSets はパーティごとに装備するファングの番号。負の番号は空き枠。
/// </summary>
[CustomLuaClass]
public class PvpGradeClass
{
	public int Id;
	public string Name;
	public int[][] EquipFangSets = new int[0][];
}
