namespace PellevoLib.CS
{
	/// <summary>
	/// 端末全体の設定です。C# からはどの項目も使っていないので、Lua に型として登録されるだけです
	/// (SLua/BindCustom.cs)。
	/// </summary>
	public static class SystemPrefs
	{
	}
}
