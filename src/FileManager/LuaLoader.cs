/*
 * Finds Lua source by name and prefers a downloaded copy in the cache folder over one packed in
 * Resources. It returns an empty string when neither exists and logs an error unless ignoreError
 * is set.
 */
using System.IO;
using UnityEngine;

namespace FileManager
{
	/// <summary>
	/// Lua スクリプトを読みます。ダウンロード済みの cache/名前.lua、無ければ同梱の Resources の Lua/名前 です。
	/// </summary>
	public static class LuaLoader
	{
		/// <summary>末尾の .lua は外して探します。見つからなければ空文字です。</summary>
		public static string LoadFile(string filename, bool ignoreError = false)
		{
			// "enemy.lua" and "enemy" both become "enemy", so the search is cache/enemy.lua first
			// and then Resources Lua/enemy.
			string name = filename.EndsWith(".lua") ? filename.Substring(0, filename.Length - 4) : filename;
			string path = FileIOManager.CachePath + name + ".lua";
			if (File.Exists(path)) {
				return File.ReadAllText(path);
			}
			TextAsset asset = Resources.Load("Lua/" + name, typeof(TextAsset)) as TextAsset;
			// An asset whose text is empty counts as not found.
			if (asset != null && !string.IsNullOrEmpty(asset.text)) {
				return asset.text;
			}
			if (!ignoreError) {
				Debug.LogError("lua file not found: " + filename);
			}
			return string.Empty;
		}

		/// <summary>敵の行動スクリプトです。</summary>
		public static string LoadEnemy()
		{
			return LoadFile("enemy.lua");
		}

		/// <summary>ボスの行動スクリプトです。</summary>
		public static string LoadBoss()
		{
			return LoadFile("boss.lua");
		}
	}
}
