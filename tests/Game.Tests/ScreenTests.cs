using TextEngine;
using Xunit;

public class ScreenTests
{
	[Fact]
	public void SortKeysNameTheirColumnsAndElementFiltersComeAfterTheOthers()
	{
		Assert.Equal("入手", SortOption.SortKeyString(SortKey.ID));
		Assert.Equal("限界突破", SortOption.SortKeyString(SortKey.LIMIT_BREAK));
		foreach (var element in new[] { FilterKey.Fire, FilterKey.Water, FilterKey.Tree, FilterKey.Light, FilterKey.Dark, FilterKey.None })
			Assert.True(element >= FilterKey.ATTRIBUTE_FIRE);
		foreach (var other in new[] { FilterKey.Exp, FilterKey.Gold, FilterKey.Merge, FilterKey.Other })
			Assert.True(other < FilterKey.ATTRIBUTE_FIRE);
		Assert.Equal(FilterKey.All, new SortOption().FilterKey);
	}

	[Fact]
	public void TextEngineBreaksAtTagsAndWrapsAtTheWidth()
	{
		TxEngine.DefaultFontSize = 20;
		using (var compiler = TxEngine.GetCompiler())
		{
			// generic font: 10 wide a char, 20 high
			compiler.Compile("ab cd[br][ff0000]efghijkl[-]", 60);
			Assert.Equal(3, compiler.LineCount);
			Assert.Equal(60, compiler.CompiledHeight);
			compiler.Compile("ab cd", 60);
			Assert.Equal(1, compiler.LineCount);
		}
	}
}
