using SLua;

/// <summary>
/// ダイアログの表示位置
/// </summary>
[CustomLuaClass]
public class DialogManagerOption
{
	public int X;
	public int Y;
}
