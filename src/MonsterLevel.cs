using System.Collections.Generic;

/// <summary>
/// ファングのレベル表です。List[レベル] がそのレベルの始まりの累計経験値です。
/// サーバーのマスターデータから WebApiManager.GetAll が入れます。
/// </summary>
public class MonsterLevel
{
	public int Level;
	public int ExpTotal;

	public static List<MonsterLevel> List = new List<MonsterLevel>();
}
