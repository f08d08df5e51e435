using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace PellevoLib.CS
{
	/// <summary>
	/// Json.NET で読み書きする短い入口です。
	/// サーバーとデータの JSON のキーは snake_case (stack_item_id) なので、C# の名前 (StackItemId) とはその規則で対応させます。
	/// </summary>
	public static class JsonUtil
	{
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings {
			ContractResolver = new DefaultContractResolver { NamingStrategy = new SnakeCaseNamingStrategy() },
		};

		static readonly JsonSerializer serializer = JsonSerializer.Create(settings);

		public static T Deserialize<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json, settings);
		}

		/// <summary>無いキーの token (null) からは default(T) です。</summary>
		public static T Deserialize<T>(this JToken token)
		{
			return token == null ? default(T) : token.ToObject<T>(serializer);
		}

		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value, settings);
		}
	}
}
