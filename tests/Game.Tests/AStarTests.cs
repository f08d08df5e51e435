using RogueLib.Algorithm.AStar;
using Xunit;

public class AStarTests
{
	[Fact]
	public void PriorityQueuePopsSmallestFirst()
	{
		var queue = new PriorityQueue<int>();
		foreach (var n in new[] { 5, 1, 4, 2, 3 }) queue.Push(n);
		var popped = new System.Collections.Generic.List<int>();
		while (queue.Count > 0) popped.Add(queue.Pop());
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, popped);
	}
}
