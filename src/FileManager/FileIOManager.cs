/*
 * Builds the folder paths used for downloaded files, each ending in "/" so callers can append a
 * file name directly.
 */
using UnityEngine;

namespace FileManager
{
	public static class FileIOManager
	{
		/// <summary>Application.persistentDataPath に "/" を付けたものです。</summary>
		public static string PersistentDataPath
		{
			get { return Application.persistentDataPath + "/"; }
		}

		/// <summary>ダウンロードしたファイルを置くフォルダです。</summary>
		public static string CachePath
		{
			get { return PersistentDataPath + "cache/"; }
		}
	}
}
