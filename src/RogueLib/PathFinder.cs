using System;
using System.Collections.Generic;
using RogueLib.Algorithm.AStar;

namespace RogueLib
{
	/// <summary>
	/// Route and area searches on the 42 x 68 map. Two kinds: A* on a GridData grid (a cell with
	/// direction 0 is blocked, cost is the price of entering it), and searches driven by a
	/// Stepable, where a step cost of 9999 or more is blocked.
	/// </summary>
	public partial class PathFinder
	{
		public delegate int Stepable(POINT from, POINT to);

		public const int BLOCKED = 9999;

		private PriorityQueue<PathFinderNode> open = new PriorityQueue<PathFinderNode>(new ComparePFNode());

		#region A*（GridData）
		public List<PathFinderNode> FindPath(ref GridData[,] grid, POINT start, POINT goal, bool diagonal, int searchLimit = 2000)
		{
			return Search(grid, start, goal, diagonal, searchLimit, false);
		}

		// 推定コストに直線距離を使う
		public List<PathFinderNode> FindPathForStraightlineDistance(ref GridData[,] grid, POINT start, POINT goal, bool diagonal, int searchLimit)
		{
			return Search(grid, start, goal, diagonal, searchLimit, true);
		}

		/// <summary>
		/// A step in direction d enters a cell whose direction bits hold the way back (the bits are
		/// written on both sides), so the start itself may be blocked. The path runs from start to
		/// goal, both included; null when none is found within searchLimit closed nodes.
		/// </summary>
		private List<PathFinderNode> Search(GridData[,] grid, POINT start, POINT goal, bool diagonal, int searchLimit, bool straightline)
		{
			int w = grid.GetLength(0), h = grid.GetLength(1);
			var closed = new Dictionary<int, PathFinderNode>();
			var best = new Dictionary<int, int>();
			open.Clear();
			var first = new PathFinderNode { X = start.x, Y = start.y, PX = start.x, PY = start.y };
			first.H = Estimate(start.x, start.y, goal, straightline);
			first.S = first.H;
			open.Push(first);
			best[start.y * w + start.x] = 0;
			int dirs = diagonal ? 8 : 4;
			while (open.Count > 0 && closed.Count < searchLimit)
			{
				PathFinderNode node = open.Pop();
				int key = node.Y * w + node.X;
				if (closed.ContainsKey(key))
				{
					continue;
				}
				closed[key] = node;
				if (node.X == goal.x && node.Y == goal.y)
				{
					return Trace(closed, node, w);
				}
				for (int i = 0; i < dirs; i++)
				{
					DIRECTION dir = Way8[diagonal ? i : i * 2];
					POINT v = dir.ToPos();
					int nx = node.X + v.x, ny = node.Y + v.y;
					if (nx < 0 || ny < 0 || nx >= w || ny >= h)
					{
						continue;
					}
					GridData cell = grid[nx, ny];
					if (cell == null || (cell.direction & (byte)dir.Inverse()) == 0)
					{
						continue;
					}
					int c = node.C + Math.Max(cell.cost, 1);
					int nkey = ny * w + nx;
					int known;
					if (closed.ContainsKey(nkey) || (best.TryGetValue(nkey, out known) && known <= c))
					{
						continue;
					}
					best[nkey] = c;
					var next = new PathFinderNode { X = nx, Y = ny, C = c, PX = node.X, PY = node.Y };
					next.H = Estimate(nx, ny, goal, straightline);
					next.S = c + next.H;
					open.Push(next);
				}
			}
			return null;
		}

		private static float Estimate(int x, int y, POINT goal, bool straightline)
		{
			int dx = Math.Abs(goal.x - x), dy = Math.Abs(goal.y - y);
			if (straightline)
			{
				return (float)Math.Sqrt(dx * dx + dy * dy);
			}
			return Math.Max(dx, dy);
		}

		private static List<PathFinderNode> Trace(Dictionary<int, PathFinderNode> closed, PathFinderNode node, int w)
		{
			var path = new List<PathFinderNode>();
			path.Add(node);
			while (node.PX != node.X || node.PY != node.Y)
			{
				node = closed[node.PY * w + node.PX];
				path.Add(node);
			}
			path.Reverse();
			return path;
		}
		#endregion

		// 北から時計回り
		private static readonly DIRECTION[] Way8 = {
			DIRECTION.NORTH, DIRECTION.NORTHEAST, DIRECTION.EAST, DIRECTION.SOUTHEAST,
			DIRECTION.SOUTH, DIRECTION.SOUTHWEST, DIRECTION.WEST, DIRECTION.NORTHWEST,
		};

		private static bool Inside(POINT p)
		{
			return p.x >= 0 && p.y >= 0 && p.x < MapManager.MAP_WIDTH && p.y < MapManager.MAP_HEIGHT;
		}

		#region Stepable
		/// <summary>
		/// Cheapest route from from to to costing at most movePoint, from excluded; empty when none.
		/// </summary>
		public List<POINT> FindPath(POINT from, POINT to, int movePoint, Stepable step)
		{
			var cost = new Dictionary<int, int>();
			var parent = new Dictionary<int, POINT>();
			var queue = new PriorityQueue<KeyValuePair<int, POINT>>(new CompareCost());
			cost[Key(from)] = 0;
			queue.Push(new KeyValuePair<int, POINT>(0, from));
			while (queue.Count > 0)
			{
				var top = queue.Pop();
				POINT p = top.Value;
				if (top.Key > cost[Key(p)])
				{
					continue;
				}
				if (p.Equals(to))
				{
					var path = new List<POINT>();
					for (; !p.Equals(from); p = parent[Key(p)])
					{
						path.Add(p);
					}
					path.Reverse();
					return path;
				}
				foreach (DIRECTION d in Way8)
				{
					POINT n = p + d;
					if (!Inside(n))
					{
						continue;
					}
					int s = step(p, n);
					int c = top.Key + s;
					int known;
					if (s >= BLOCKED || c > movePoint || (cost.TryGetValue(Key(n), out known) && known <= c))
					{
						continue;
					}
					cost[Key(n)] = c;
					parent[Key(n)] = p;
					queue.Push(new KeyValuePair<int, POINT>(c, n));
				}
			}
			return new List<POINT>();
		}

		/// <summary>
		/// Every point within range (in both axes) of center that passes predicate, row by row;
		/// center itself only when includeCenter is set.
		/// </summary>
		public List<POINT> FindAround(POINT center, int range, bool includeCenter = false, Predicate<POINT> predicate = null)
		{
			var list = new List<POINT>();
			for (int y = center.y - range; y <= center.y + range; y++)
			{
				for (int x = center.x - range; x <= center.x + range; x++)
				{
					var p = new POINT(x, y);
					if (!Inside(p) || (!includeCenter && p.Equals(center)) || (predicate != null && !predicate(p)))
					{
						continue;
					}
					list.Add(p);
				}
			}
			return list;
		}

		/// <summary>
		/// The nearest point to from (ring by ring, up to range) that passes predicate; (0, 0) when
		/// none does.
		/// </summary>
		public POINT FindNearest(POINT from, int range, bool includeCenter, Predicate<POINT> predicate)
		{
			if (includeCenter && predicate(from))
			{
				return new POINT(from);
			}
			for (int r = 1; r <= range; r++)
			{
				foreach (POINT p in FindAround(from, r, false, predicate))
				{
					if (Math.Max(Math.Abs(p.x - from.x), Math.Abs(p.y - from.y)) == r)
					{
						return p;
					}
				}
			}
			return new POINT(0, 0);
		}

		/// <summary>
		/// The points on a line from from (excluded) in dir, up to len of them (len 0: no limit),
		/// until a blocked step; includeBlocked adds the point that blocked the line.
		/// </summary>
		public List<POINT> FindStraight(POINT from, DIRECTION dir, int len, bool includeBlocked, Stepable step)
		{
			var list = new List<POINT>();
			POINT p = from;
			for (int i = 0; len <= 0 || i < len; i++)
			{
				POINT n = p + dir;
				if (!Inside(n))
				{
					break;
				}
				if (step(p, n) >= BLOCKED)
				{
					if (includeBlocked)
					{
						list.Add(n);
					}
					break;
				}
				list.Add(n);
				p = n;
			}
			return list;
		}

		/// <summary>
		/// Every point reachable from from by unblocked steps; from itself only with includeCenter.
		/// </summary>
		public List<POINT> FindFill(POINT from, bool includeCenter, Stepable step)
		{
			var seen = new HashSet<int> { Key(from) };
			var list = new List<POINT>();
			var queue = new Queue<POINT>();
			queue.Enqueue(from);
			if (includeCenter)
			{
				list.Add(from);
			}
			while (queue.Count > 0)
			{
				POINT p = queue.Dequeue();
				foreach (DIRECTION d in Way8)
				{
					POINT n = p + d;
					if (!Inside(n) || seen.Contains(Key(n)) || step(p, n) >= BLOCKED)
					{
						continue;
					}
					seen.Add(Key(n));
					list.Add(n);
					queue.Enqueue(n);
				}
			}
			return list;
		}

		/// <summary>
		/// Follows a one-way passage from from, first stepping in dir, to where it branches or
		/// reaches a room (its last point); empty when it ends in a dead end.
		/// </summary>
		public List<POINT> FindOneWay(POINT from, DIRECTION dir, Stepable step, Predicate<POINT> isEnd = null)
		{
			var way = new List<POINT>();
			var seen = new HashSet<int> { Key(from) };
			POINT prev = from;
			POINT p = from + dir;
			if (!Inside(p) || step(from, p) >= BLOCKED)
			{
				return way;
			}
			while (true)
			{
				way.Add(p);
				seen.Add(Key(p));
				if (isEnd != null && isEnd(p))
				{
					return way;
				}
				var next = new List<POINT>();
				foreach (DIRECTION d in Way8)
				{
					POINT n = p + d;
					if (!Inside(n) || seen.Contains(Key(n)) || step(p, n) >= BLOCKED)
					{
						continue;
					}
					// prev から直接行ける所は分岐に数えない
					if (Math.Abs(n.x - prev.x) <= 1 && Math.Abs(n.y - prev.y) <= 1 && step(prev, n) < BLOCKED)
					{
						continue;
					}
					next.Add(n);
				}
				if (next.Count == 0)
				{
					return new List<POINT>();
				}
				if (next.Count > 1)
				{
					return way;
				}
				prev = p;
				p = next[0];
			}
		}

		#endregion

		private static int Key(POINT p)
		{
			return p.y * MapManager.MAP_WIDTH + p.x;
		}

		private class CompareCost : IComparer<KeyValuePair<int, POINT>>
		{
			public int Compare(KeyValuePair<int, POINT> a, KeyValuePair<int, POINT> b)
			{
				return a.Key.CompareTo(b.Key);
			}
		}
	}
}
