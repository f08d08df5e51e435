using RogueLib.Random;
using Xunit;

public class RogueRandomTests
{
	[Fact]
	public void SavedSeedAndCounterResumeTheSameRolls()
	{
		// A save keeps Seed and Counter; a generator made from them goes on with the same rolls.
		var first = new RandomXS(1234);
		first.RangeInt(0, 100);
		first.RangeInt(0, 100);
		var resumed = new RandomXS(first.Seed, first.Counter);

		for (int i = 0; i < 5; i++)
			Assert.Equal(first.RangeInt(0, 1000), resumed.RangeInt(0, 1000));
	}
}
