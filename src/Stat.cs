/// <summary>
/// ユーザーステータスのマスターデータ
/// </summary>
public class Stat
{
	public int Id;
	public string Name;
	public string Desc;
}
