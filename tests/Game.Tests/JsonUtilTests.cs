using Newtonsoft.Json.Linq;
using PellevoLib.CS;
using Xunit;

// The server's JSON keys are snake_case; JsonUtil binds them to the C# names.
public class JsonUtilTests
{
	public class Item
	{
		public int StackItemId;
		public bool IsNew;
	}

	[Fact]
	public void SnakeCaseKeysBindToCSharpNames()
	{
		var item = JsonUtil.Deserialize<Item>(JToken.Parse("{\"stack_item_id\": 1001, \"is_new\": true}"));
		Assert.Equal(1001, item.StackItemId);
		Assert.True(item.IsNew);
	}
}
