/*
 * Floor tile kinds stored as bytes, where FLOOR and WATER implicitly take the values 1 and 2.
 */
namespace RogueLib.FLOOR
{
	/// <summary>
	/// フロアータイプ
	/// </summary>
	public enum TYPE : byte
	{
		NONE = 0,
		FLOOR,
		WATER,
		WALL = 16,
		ROCKWALL = 48,
		DOOR = 5,
	}
}
