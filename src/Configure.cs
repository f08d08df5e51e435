/*
 * Holds one static key-to-string table that is filled lazily. The first access through Values
 * creates it and parses the Misc/config resource, and later Parse or LoadFromResource calls add to
 * it, a later line winning for the same key. The typed getters convert the stored string using the
 * invariant culture and return the default when the key is missing or conversion throws. GetBool
 * has its own rule, and Condition and Log act only when their key reads as true.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 設定値です。"key=value" の行を並べたテキストを読み、キーで引きます。
/// 最初に使われた時に Resources の Misc/config を読み、後から Parse したものが上書きします。
/// 行頭が # の行と空行は読み飛ばします。
/// </summary>
public class Configure
{
	public const string DefaultResource = "Misc/config";

	static Dictionary<string, string> values;

	static Dictionary<string, string> Values
	{
		get {
			if (values == null) {
				// The table is assigned before loading so that Parse, which goes back through
				// Values, finds it instead of creating it again.
				values = new Dictionary<string, string>();
				LoadFromResource(DefaultResource);
			}
			return values;
		}
	}

	/// <summary>Resources のテキストを読んで設定に加えます。無ければ何もしません。</summary>
	public static void LoadFromResource(string path)
	{
		TextAsset asset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		if (asset != null && asset.text != null) {
			Parse(asset.text);
		}
	}

	/// <summary>"key=value" の行を読み、同じキーは後のもので上書きします。</summary>
	public static void Parse(string text)
	{
		if (string.IsNullOrEmpty(text)) {
			return;
		}
		foreach (string raw in text.Split('\n')) {
			string line = raw.Trim();
			int eq = line.IndexOf('=');
			// eq <= 0 skips lines with no '=' or an empty key. "a = b" gives key "a" and value
			// "b", "k=" gives an empty value, and "a=b=c" gives value "b=c".
			if (line.Length == 0 || line[0] == '#' || eq <= 0) {
				continue;
			}
			Values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
		}
	}

	public static string Get(string key, string defaultValue = null)
	{
		string value;
		return Values.TryGetValue(key, out value) ? value : defaultValue;
	}

	/// <summary>値を T に変えて返します。無いか変えられなければ defaultValue です。</summary>
	public static T Get<T>(string key, T defaultValue = default(T))
	{
		string value = Get(key);
		if (value == null) {
			return defaultValue;
		}
		try {
			// For example, "1.5" read as float gives 1.5 under any device locale, while "abc" read
			// as int falls back to defaultValue.
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		} catch (Exception) {
			return defaultValue;
		}
	}

	public static int GetInt(string key, int defaultValue = 0)
	{
		return Get<int>(key, defaultValue);
	}

	public static float GetFloat(string key, float defaultValue = 0f)
	{
		return Get<float>(key, defaultValue);
	}

	/// <summary>"true" か "1" なら true です。</summary>
	public static bool GetBool(string key, bool defaultValue = false)
	{
		string value = Get(key);
		if (value == null) {
			return defaultValue;
		}
		// Any other present text, such as "yes" or "0", reads as false rather than as
		// defaultValue.
		return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>キーが true の時だけ action を実行します。</summary>
	public static void Condition(string key, Action action)
	{
		if (GetBool(key)) {
			action();
		}
	}

	/// <summary>Condition と同じです。T は呼び出し側の書き方のためだけにあります。</summary>
	public static void Condition<T>(string key, Action action)
	{
		Condition(key, action);
	}

	/// <summary>キーが true の時だけログに出します。</summary>
	public static void Log(string key, object message)
	{
		if (GetBool(key)) {
			Debug.Log(message);
		}
	}
}
