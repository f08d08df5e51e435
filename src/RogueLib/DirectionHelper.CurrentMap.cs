/*
 * Sight check against the room numbers of the current map.
 */
using System;

namespace RogueLib
{
	// 現在のマップを見る部分
	public static partial class DirectionHelper
	{
		// 同じ部屋にいるか、隣にいれば見える
		public static bool CheckVisibility(PlayerClass player, EnemyClass enemy)
		{
			return CheckVisibilityArea(player.position, player.direction, enemy.position);
		}

		public static bool CheckVisibilityArea(POINT from, DIRECTION dir, POINT target)
		{
			// Chebyshev distance: (2,3) to (3,4) is 1, so diagonal neighbours count.
			if (Math.Max(Math.Abs(target.x - from.x), Math.Abs(target.y - from.y)) <= 1)
				return true;
			MAP.FLOOR[,] map = MapManager.Instance.mapArray;
			int room = map[from.x, from.y].roomNo;
			// A roomNo of 0 never matches, even when both tiles have it.
			return room != 0 && room == map[target.x, target.y].roomNo;
		}
	}
}
