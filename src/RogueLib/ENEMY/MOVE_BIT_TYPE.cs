/*
 * Index values for the two movement kinds, walking and flying, with MAX as their count.
 */
namespace RogueLib.ENEMY
{
	// walkflyType: 歩行 0、飛行 1
	public static class MOVE_BIT_TYPE
	{
		public const int WALK = 0;
		public const int FLY = 1;
		public const int MAX = 2;
	}
}
