// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredPrefs: the values are kept in Unity's PlayerPrefs.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }
		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
		public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }
	}
}
