/*
 * Passes every call straight to the engine's PlayerPrefs, adding default arguments and a bool pair
 * built on the int storage.
 */
namespace PellevoLib.CS
{
	/// <summary>
	/// エンジンの PlayerPrefs に bool を足したものです。bool は 1 と 0 の int で保存します。
	/// Flush するまでファイルには書かれません。
	/// </summary>
	public static class PlayerPrefs
	{
		public static bool HasKey(string key) { return UnityEngine.PlayerPrefs.HasKey(key); }
		public static void DeleteKey(string key) { UnityEngine.PlayerPrefs.DeleteKey(key); }
		public static void DeleteAll() { UnityEngine.PlayerPrefs.DeleteAll(); }
		public static void Flush() { UnityEngine.PlayerPrefs.Save(); }

		/// <summary>
		/// Missing keys return the given default, or else 0, 0f or an empty string.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) { return UnityEngine.PlayerPrefs.GetInt(key, defaultValue); }
		public static void SetInt(string key, int value) { UnityEngine.PlayerPrefs.SetInt(key, value); }
		public static float GetFloat(string key, float defaultValue = 0f) { return UnityEngine.PlayerPrefs.GetFloat(key, defaultValue); }
		public static void SetFloat(string key, float value) { UnityEngine.PlayerPrefs.SetFloat(key, value); }
		public static string GetString(string key, string defaultValue = "") { return UnityEngine.PlayerPrefs.GetString(key, defaultValue); }
		public static void SetString(string key, string value) { UnityEngine.PlayerPrefs.SetString(key, value); }

		public static bool GetBool(string key, bool defaultValue = false)
		{
			// Any nonzero stored int reads as true, so a 2 written through SetInt also reads true.
			// A missing key returns defaultValue through its 1 or 0.
			return UnityEngine.PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
		}

		public static void SetBool(string key, bool value)
		{
			UnityEngine.PlayerPrefs.SetInt(key, value ? 1 : 0);
		}
	}
}
