/// <summary>
/// Constants shared by the game and RogueLib.
/// </summary>
public class GlobalDefine
{
	/// <summary>
	/// The player's action for this turn (PlayerManager.commandParams[0]).
	/// </summary>
	public enum TURN_STATE
	{
		NONE = 0,
		ATTACK = 1,
		SHOT = 2,
		PICKUP = 3,
		UNDERFOOT = 4,
		DROP = 5,
		THROW = 6,
		USE = 7,
		SKILL = 8,
		THROW_FLOOR_ITEM = 9,
		USE_FLOOR_ITEM = 10,
		ITEM_CHANGE = 11,
	}
}
