/*
 * Turn-progress phases, where explicit anchors at 7, 14, 15 and 21 fix the numbering: TURN_START
 * to PLAYER_MOVE run 7 to 13, and ENEMY_ACTION_DECISION to ENEMY_ATTACK run 15 to 20.
 */
namespace RogueLib
{
	/// <summary>
	/// 進行フェーズ
	/// </summary>
	public enum PHASE
	{
		NONE		= 0,
		CREATEWORLD,
		PLAYER_CHANGE,
		PLAYER_ALLDEAD,
		GAMEOVER,
		GAMEOVERING,
		EXITGAME,

		TURN_START			= 7,
		PLAYER_ACTION_DECISION,
		PLAYER_ACTION,
		PLAYER_ATTACK,
		ATTACK_ENEMY_ACTION_DECISION,
		ATTACK_ENEMY_ATTACK,
		PLAYER_MOVE,

		TRAP				= 14,

		ENEMY_ACTION_DECISION = 15,
		EVENT,
		EVENT_WAIT,
		ENEMY_MOVE,
		ENEMY_MOVE_EXECUTE,
		ENEMY_ATTACK,

		TURN_END			= 21,
	}
}
