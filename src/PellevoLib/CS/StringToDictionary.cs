/*
 * Splits separator-delimited key:value text into a trimmed dictionary and skips blank items.
 * FindString runs the same parse to test for a key.
 */
using System.Collections.Generic;

namespace PellevoLib.CS
{
	/// <summary>"A:10,B:20" のような文字列を読みます。</summary>
	public static class StringToDictionary
	{
		/// <summary>
		/// separator で区切り、各項目を最初の ':' でキーと値に分けます。':' の無い項目は値が空です。
		/// 同じキーは後のものが勝ちます。
		/// </summary>
		public static Dictionary<string, string> Parse(string text, string separator)
		{
			var result = new Dictionary<string, string>();
			// Null or empty text yields an empty dictionary instead of an error.
			if (string.IsNullOrEmpty(text)) {
				return result;
			}
			foreach (string item in text.Split(separator)) {
				string entry = item.Trim();
				if (entry.Length == 0) {
					continue;
				}
				// Only the first colon splits, so "a:b:c" gives key a and value b:c.
				int colon = entry.IndexOf(':');
				if (colon < 0) {
					result[entry] = string.Empty;
				} else {
					result[entry.Substring(0, colon).Trim()] = entry.Substring(colon + 1).Trim();
				}
			}
			return result;
		}

		/// <summary>separator で区切った項目に word があれば true です。</summary>
		public static bool FindString(string text, string word, string separator)
		{
			return Parse(text, separator).ContainsKey(word);
		}
	}
}
