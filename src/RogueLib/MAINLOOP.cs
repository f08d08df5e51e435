namespace RogueLib
{
	/// <summary>
	/// メインループ
	/// </summary>
	public enum MAINLOOP
	{
		/// <summary>
		/// NONE is the default and is distinct from both running and paused.
		/// </summary>
		NONE		= 0,
		RUN,		//実行中
		PAUSE,		//一時停止
	}
}
