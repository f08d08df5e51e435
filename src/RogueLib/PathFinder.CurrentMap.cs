using System.Collections.Generic;

namespace RogueLib
{
	// 現在のマップを見る部分
	public partial class PathFinder
	{
		/// <summary>
		/// FindOneWay on the current map's walkable floor, ending at a room's floor.
		/// </summary>
		public List<POINT> FindOneWay2(POINT from, DIRECTION dir)
		{
			MapManager map = MapManager.Instance;
			return FindOneWay(from, dir, map.StepWalkable(), map.FloorIsRoom);
		}
	}
}
