/*
 * Builds a 5 x 5 grid whose column x = 2 is open only at y = 4, and checks that the path between
 * the row-2 ends detours through that gap.
 */
using RogueLib;
using RogueLib.Algorithm.AStar;
using Xunit;

public class PathFinderTests
{
	[Fact]
	public void FindPathGoesRoundAWall()
	{
		// 5 x 5, a wall at x = 2 but for its bottom cell
		var grid = new GridData[5, 5];
		for (int x = 0; x < 5; x++)
			for (int y = 0; y < 5; y++)
				grid[x, y] = new GridData { direction = (byte)(x == 2 && y < 4 ? 0 : 0xFF), cost = 1 };

		var path = new PathFinder().FindPath(ref grid, new POINT(0, 2), new POINT(4, 2), false, 100);

		// Nine nodes are the start plus eight one-cell steps: two across and two down to the gap
		// at (2, 4), then two across and two up to (4, 2).
		Assert.Equal(9, path.Count);
		Assert.Equal((0, 2), (path[0].X, path[0].Y));
		Assert.Equal((4, 2), (path[8].X, path[8].Y));
		Assert.DoesNotContain(path, n => n.X == 2 && n.Y < 4);
	}
}
