/*
 * Works in two steps that share static state. DownloadVersionList reads the local table of names
 * and hashes, fetches the server list, and fills pending with each entry that is new or has a
 * different hash, summing their sizes into RestDownloadSize. StartDownload then fetches the
 * pending entries one at a time, writes each into the cache folder and saves the table at once, so
 * a later check skips files already saved. Failures go to FileManager.Error first, and the
 * caller's callback runs only when that returns false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace FileManager
{
	/// <summary>
	/// サーバーからデータファイルをダウンロードします。取得先は設定の Url.Download です。
	/// Url.Download/versionlist.json がファイルの一覧 ([{"name", "size", "hash"}, ...]) で、
	/// ハッシュがダウンロード済みの表 (cache/versionlist.json) と違うものを Url.Download/名前 から取って来ます。
	/// </summary>
	public class FileDownloader : MonoAutoSingleton<FileDownloader>
	{
		public class Entry
		{
			public string name;
			public int size;
			public string hash;
		}

		const string VersionList = "versionlist.json";

		static Dictionary<string, string> cached;
		static readonly List<Entry> pending = new List<Entry>();

		/// <summary>残りのダウンロードのバイト数です。一覧が取れなかった時は -1 です。</summary>
		public static int RestDownloadSize { get; private set; }

		static string TablePath { get { return FileIOManager.CachePath + VersionList; } }

		/// <summary>ダウンロード済みの表を読みます。ファイルが消えているものは表から外します。</summary>
		internal static void ReadCacheTable()
		{
			cached = new Dictionary<string, string>();
			if (File.Exists(TablePath)) {
				// With no table file the table stays empty, so every listed file counts as new.
				cached = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(TablePath));
			}
			// The loop runs over a copy of the keys because entries are removed inside it; a
			// recorded file that was deleted from disk is downloaded again.
			foreach (string name in new List<string>(cached.Keys)) {
				if (!File.Exists(FileIOManager.CachePath + name)) {
					cached.Remove(name);
				}
			}
		}

		public void CheckCacheList(Action done)
		{
			ReadCacheTable();
			// Rereads the table from disk, replacing the one in memory, and then calls done
			// synchronously.
			done();
		}

		/// <summary>一覧を取り、ダウンロードするものと RestDownloadSize を決めてから done を呼びます。</summary>
		public void DownloadVersionList(Action done)
		{
			// The table is read only when no earlier call has loaded it.
			if (cached == null) {
				ReadCacheTable();
			}
			StartCoroutine(Fetch(VersionList, bytes => {
				pending.Clear();
				int size = 0;
				foreach (Entry entry in JsonConvert.DeserializeObject<List<Entry>>(System.Text.Encoding.UTF8.GetString(bytes))) {
					string hash;
					// A list of a (size 100, same hash), b (200, new) and c (300, changed hash)
					// leaves b and c pending and RestDownloadSize at 500.
					if (!cached.TryGetValue(entry.name, out hash) || hash != entry.hash) {
						pending.Add(entry);
						size += entry.size;
					}
				}
				RestDownloadSize = size;
				done();
			}, () => {
				RestDownloadSize = -1;
				if (!FileManager.Error(new LoadedFile(VersionList, null))) {
					done();
				}
			}));
		}

		public void TinyDownloadVersionList(Action done)
		{
			// Does the same work as DownloadVersionList.
			DownloadVersionList(done);
		}

		/// <summary>残りを全てダウンロードし、終わったら onEnd(true) です。失敗は InitError の処理か onEnd(false) に知らせます。</summary>
		public static void StartDownload(Action<bool> onEnd)
		{
			Instance.StartCoroutine(Instance.DownloadAll(onEnd));
		}

		IEnumerator DownloadAll(Action<bool> onEnd)
		{
			while (pending.Count > 0) {
				// The head is always taken and only the success callback removes it, so after a
				// failure the entry stays first in pending.
				Entry entry = pending[0];
				bool failed = false;
				yield return Fetch(entry.name, bytes => {
					string path = FileIOManager.CachePath + entry.name;
					Directory.CreateDirectory(Path.GetDirectoryName(path));
					File.WriteAllBytes(path, bytes);
					cached[entry.name] = entry.hash;
					// The whole table is rewritten after every file rather than once at the end.
					File.WriteAllText(TablePath, JsonConvert.SerializeObject(cached));
					pending.RemoveAt(0);
					RestDownloadSize -= entry.size;
				}, () => failed = true);
				if (failed) {
					if (!FileManager.Error(new LoadedFile(entry.name, null))) {
						onEnd(false);
					}
					// The loop stops at the first failure, and later pending files are not tried.
					yield break;
				}
			}
			onEnd(true);
		}

		static IEnumerator Fetch(string name, Action<byte[]> onLoaded, Action onFailed)
		{
			string baseUrl = Configure.Get("Url.Download");
			// With no Url.Download setting, every fetch fails at once without making a request.
			if (string.IsNullOrEmpty(baseUrl)) {
				onFailed();
				yield break;
			}
			// Each path segment is escaped separately so '/' stays a separator. For example,
			// "img/a b.png" becomes "img/a%20b.png" after the base with any trailing '/' trimmed.
			UnityEngine.WWW www = new UnityEngine.WWW(baseUrl.TrimEnd('/') + "/" + string.Join("/", Array.ConvertAll(name.Split('/'), Uri.EscapeDataString)));
			yield return www;
			if (www.error == null) {
				onLoaded(www.bytes);
			} else {
				onFailed();
			}
		}
	}
}
