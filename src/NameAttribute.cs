/// <summary>
/// 列挙子の表示名。[Name("ランダム")] のように付け、TextAttribute.ToString で読む。
/// </summary>
public class NameAttribute : TextAttribute
{
	public NameAttribute(string name) : base(name) {}
}
