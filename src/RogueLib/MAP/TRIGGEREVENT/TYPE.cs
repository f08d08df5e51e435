/*
 * Trigger kinds stored as bytes; EVENT_HOOK_ROOM is 129 (0x81), which sets the high bit.
 */
namespace RogueLib.MAP.TRIGGEREVENT
{
	/// <summary>
	/// トリガーイベントタイプ
	/// </summary>
	public enum TYPE : byte
	{
		NONE		= 0,
		ENEMY_DEAD	= 1,
		CLEARANCE_ROOM = 3,
		EVENT_HOOK_ROOM = 129,
	}
}
