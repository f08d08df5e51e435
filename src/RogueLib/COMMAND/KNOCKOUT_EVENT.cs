namespace RogueLib.COMMAND
{
	/// <summary>
	/// ノックアウトイベント
	/// </summary>
	public enum KNOCKOUT_EVENT
	{
		NONE		= 0,

		/// <summary>
		/// Explicit numbers keep each cause's value fixed if members are reordered.
		/// </summary>
		MONSTER_KILL	= 1,
		TRAP_DEATH		= 2,	//罠によるノックアウト
		HUNGER			= 3,	//満腹度０
	}
}
