/*
 * Reads keyed values from Json.NET tokens, with or without a fallback, and turns any token into an
 * array.
 */
using Newtonsoft.Json.Linq;

namespace PellevoLib.CS
{
	/// <summary>JToken からキーで値を取り出すための拡張です。</summary>
	public static class JsonExtension
	{
		/// <summary>オブジェクトがキーを持っていれば true です。</summary>
		public static bool Contains(this JToken token, string key)
		{
			JObject obj = token as JObject;
			return obj != null && obj[key] != null;
		}

		/// <summary>キーの値を T で返します。キーが無ければ例外です。</summary>
		public static T Get<T>(this JToken token, string key)
		{
			return token[key].ToObject<T>();
		}

		/// <summary>キーの値を T で返します。キーが無いか null なら defaultValue です。</summary>
		public static T GetOrDefault<T>(this JToken token, string key, T defaultValue = default(T))
		{
			// An explicit null value counts as a missing key, so {"a":null} yields defaultValue.
			if (!Contains(token, key) || token[key].Type == JTokenType.Null) {
				return defaultValue;
			}
			return token[key].ToObject<T>();
		}

		/// <summary>配列はそのまま、null は空の配列、それ以外は 1 要素の配列にして返します。</summary>
		public static JArray ToJArray(this JToken token)
		{
			if (token == null || token.Type == JTokenType.Null) {
				return new JArray();
			}
			// A single value 5 becomes [5], and an existing array is returned as the same
			// instance.
			return token as JArray ?? new JArray(token);
		}
	}
}
