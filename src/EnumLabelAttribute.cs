/// <summary>
/// インスペクタに出す列挙子・フィールドの表示名。TextAttribute.ToString で読む。
/// </summary>
public class EnumLabelAttribute : TextAttribute
{
	public EnumLabelAttribute(string label) : base(label) {}
}
