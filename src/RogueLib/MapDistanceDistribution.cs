/*
 * Fills a map-sized grid with step counts from an origin, stored as steps + 1 so that 0 can mean
 * unreached. Radial fill ignores terrain entirely. The other fills run a breadth-first search
 * whose step rule is walk bits, fly bits, or the floor type of the target cell.
 */
using System;
using System.Collections.Generic;

namespace RogueLib
{
	/// <summary>
	/// 距離分布。各マスに起点からの歩数 + 1 を持つ（0 は届かないマス）
	/// </summary>
	public class MapDistanceDistribution
	{
		public int[,] valueArray = new int[MAP.CONST.MAX_WIDTH, MAP.CONST.MAX_HEIGHT];

		public void Reset()
		{
			// Zeroes every cell. Generate treats any non-zero cell as already visited, so stale
			// values from an earlier fill would block the search.
			Array.Clear(valueArray, 0, valueArray.Length);
		}

		public int GetValue(int x, int y)
		{
			// Points off the grid read as 0, the same as unreached.
			if (x < 0 || y < 0 || x >= MAP.CONST.MAX_WIDTH || y >= MAP.CONST.MAX_HEIGHT)
				return 0;
			return valueArray[x, y];
		}

		public int GetValue(int x, int y, DIRECTION direction)
		{
			// The direction is ignored; the result equals the two-argument overload.
			return GetValue(x, y);
		}

		// 起点から放射状（8方向の歩数、壁は見ない）
		public void GenerateRadially(int x, int y)
		{
			// The value is the Chebyshev distance + 1. With origin (3,3), cell (5,4) gets max(2,1)
			// + 1 = 3.
			for (int j = 0; j < MAP.CONST.MAX_HEIGHT; j++)
				for (int i = 0; i < MAP.CONST.MAX_WIDTH; i++)
					valueArray[i, j] = Math.Max(Math.Abs(i - x), Math.Abs(j - y)) + 1;
		}

		public void GenerateInRoomDistanceForWalk(int x, int y, int length)
		{
			// The step is allowed when the cell being left has the walk bit for that direction.
			Generate(x, y, length, (map, p, dir) => (map[p.x, p.y].walkMoveBit & (byte)dir) != 0);
		}

		public void GenerateInRoomDistanceForFly(int x, int y, int length)
		{
			Generate(x, y, length, (map, p, dir) => (map[p.x, p.y].flyMoveBit & (byte)dir) != 0);
		}

		public void GenerateDistance(int x, int y, int length)
		{
			GenerateInRoomDistanceForWalk(x, y, length);
		}

		// 床と水の上を広がる（移動ビットは見ない）
		public void GenerateDistanceFloor(int x, int y, int length)
		{
			// The target cell is checked here. Generate has already confirmed it is inside the map
			// before calling this.
			Generate(x, y, length, (map, p, dir) => {
				POINT n = p + dir;
				var type = (FLOOR.TYPE)map[n.x, n.y].floorBit;
				return type == FLOOR.TYPE.FLOOR || type == FLOOR.TYPE.WATER;
			});
		}

		// canStep が許す向きに length 歩まで
		private void Generate(int x, int y, int length, Func<MAP.FLOOR[,], POINT, DIRECTION, bool> canStep)
		{
			MAP.FLOOR[,] map = MapManager.Instance.mapArray;
			var queue = new Queue<POINT>();
			// The origin gets 1 (zero steps). Its coordinates are not range-checked.
			valueArray[x, y] = 1;
			queue.Enqueue(new POINT(x, y));
			while (queue.Count > 0)
			{
				POINT p = queue.Dequeue();
				int d = valueArray[p.x, p.y];
				// Cells whose value exceeds length are stored but not expanded. With length 2,
				// values run 1, 2, 3, so cells up to two steps away are reached.
				if (d > length)
					continue;
				foreach (DIRECTION dir in DirectionHelper.dir8)
				{
					POINT n = p + dir;
					// The cheap checks come first, so canStep only runs for in-map cells that have
					// not been visited yet.
					if (!n.InMapArray() || valueArray[n.x, n.y] != 0 || !canStep(map, p, dir))
						continue;
					valueArray[n.x, n.y] = d + 1;
					queue.Enqueue(n);
				}
			}
		}
	}
}
