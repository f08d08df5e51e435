namespace PellevoLib.CS
{
	/// <summary>PellevoLib.CS から呼ぶ時の名前です。中身はグローバルの Configure です。</summary>
	public class Configure : global::Configure
	{
	}
}
