/*
 * Gives PVP maps the maze map's size and floor bounds, taken directly from MAP.CONST.
 */
namespace RogueLib
{
	// PVP のマップも迷路と同じ大きさ
	public static class PVPMapConstant
	{
		public const int MapSizeWidth = MAP.CONST.MAX_WIDTH;
		public const int MapSizeHeight = MAP.CONST.MAX_HEIGHT;
		public const int LeftX = MAP.CONST.FLOOR_LEFT;
		public const int RightX = MAP.CONST.FLOOR_RIGHT;
		public const int BottomY = MAP.CONST.FLOOR_TOP;
		public const int UpperY = MAP.CONST.FLOOR_BOTTOM;
	}
}
