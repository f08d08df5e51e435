using System;
using System.Collections.Generic;

namespace RogueLib
{
	/// <summary>
	/// 距離分布。各マスに起点からの歩数 + 1 を持つ（0 は届かないマス）
	/// </summary>
	public class MapDistanceDistribution
	{
		private int[,] distance = new int[MAP.CONST.MAX_WIDTH, MAP.CONST.MAX_HEIGHT];

		public void Reset()
		{
			Array.Clear(distance, 0, distance.Length);
		}

		public int GetValue(int x, int y)
		{
			if (x < 0 || y < 0 || x >= MAP.CONST.MAX_WIDTH || y >= MAP.CONST.MAX_HEIGHT)
				return 0;
			return distance[x, y];
		}

		public int GetValue(int x, int y, DIRECTION direction)
		{
			return GetValue(x, y);
		}

		// 起点から放射状（8方向の歩数、壁は見ない）
		public void GenerateRadially(int x, int y)
		{
			for (int j = 0; j < MAP.CONST.MAX_HEIGHT; j++)
				for (int i = 0; i < MAP.CONST.MAX_WIDTH; i++)
					distance[i, j] = Math.Max(Math.Abs(i - x), Math.Abs(j - y)) + 1;
		}

		public void GenerateInRoomDistanceForWalk(int x, int y, int length)
		{
			Generate(x, y, length, false);
		}

		public void GenerateInRoomDistanceForFly(int x, int y, int length)
		{
			Generate(x, y, length, true);
		}

		// 移動ビットに沿って length 歩まで
		private void Generate(int x, int y, int length, bool fly)
		{
			MAP.FLOOR[,] map = MapManager.Instance.mapArray;
			var queue = new Queue<POINT>();
			distance[x, y] = 1;
			queue.Enqueue(new POINT(x, y));
			while (queue.Count > 0)
			{
				POINT p = queue.Dequeue();
				int d = distance[p.x, p.y];
				if (d > length)
					continue;
				byte bits = fly ? map[p.x, p.y].flyMoveBit : map[p.x, p.y].walkMoveBit;
				foreach (DIRECTION dir in DirectionHelper.dir8)
				{
					POINT n = p + dir;
					if ((bits & (byte)dir) == 0 || !n.InMapArray() || distance[n.x, n.y] != 0)
						continue;
					distance[n.x, n.y] = d + 1;
					queue.Enqueue(n);
				}
			}
		}
	}
}
