using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PellevoLib.CS
{
	/// <summary>Json.NET で読み書きする短い入口です。</summary>
	public static class JsonUtil
	{
		public static T Deserialize<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json);
		}

		public static T Deserialize<T>(this JToken token)
		{
			return token.ToObject<T>();
		}

		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value);
		}
	}
}
