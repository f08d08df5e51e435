/*
 * Adds a Get that returns default(TValue), such as null or 0, for a missing key instead of
 * throwing.
 */
using System.Collections.Generic;

/// <summary>
/// 無いキーを引くと例外ではなく既定値を返す Get
/// </summary>
public static class DictionaryExtension
{
	public static TValue Get<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key)
	{
		TValue value;
		return dict.TryGetValue(key, out value) ? value : default(TValue);
	}
}
