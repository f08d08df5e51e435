/*
 * Central helpers around IFile. InitError sets the handler that FileLoader reports failures to.
 * Decode gunzips bytes in place and attaches a sound clip. FindAssetObject looks up Resources
 * assets by a file's base name. Two methods delete the download cache, and both then reread the
 * cache table through FileDownloader, as ReloadCacheTable does.
 */
using System;
using System.IO;
using System.IO.Compression;
using UnityEngine;

namespace FileManager
{
	/// <summary>
	/// ファイルの読み込みとダウンロードのまとめ役です。
	/// 失敗は InitError で渡された処理に知らせます (無ければ呼び出し元のコールバックだけです)。
	/// </summary>
	public static class FileManager
	{
		/// <summary>
		/// Null until InitError is called; Error then reports nothing and returns false.
		/// </summary>
		static Action<IFile> errorHandler;

		/// <summary>読み込みやダウンロードが失敗した時に呼ぶ処理を入れ替えます。</summary>
		public static void InitError(Action<IFile> handler)
		{
			errorHandler = handler;
		}

		/// <summary>失敗を知らせます。処理が無ければ false です。</summary>
		internal static bool Error(IFile file)
		{
			if (errorHandler == null) {
				return false;
			}
			errorHandler(file);
			return true;
		}

		/// <summary>
		/// ファイルの中身を読める形に戻します。gzip で圧縮されていれば展開し、
		/// サウンドデータ (.wdat) なら SoundClip を作ります。
		/// </summary>
		public static void Decode(IFile file)
		{
			if (file == null || file.IsLoadError) {
				return;
			}
			byte[] bytes = file.Bytes;
			// A file that starts with the two gzip magic bytes is inflated and its Bytes are
			// replaced; any other content is left unchanged.
			if (bytes.Length >= 2 && bytes[0] == 0x1f && bytes[1] == 0x8b) {
				using (var input = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress))
				using (var output = new MemoryStream()) {
					input.CopyTo(output);
					file.Bytes = output.ToArray();
				}
			}
			if (file.FileName.EndsWith(".wdat")) {
				// The clip comes from Resources by base name, not from the bytes, so "se_01.wdat"
				// loads "se_01".
				file.SoundClip = Resources.Load(BaseName(file.FileName), typeof(AudioClip)) as AudioClip;
			}
		}

		/// <summary>
		/// バンドルから type のアセットを探します。名前を省くとバンドル名です。
		/// バンドルの形式は読めないので、その名前の Resources のもの (無ければ空の置き換え) を返します。
		/// </summary>
		public static UnityEngine.Object FindAssetObject(IFile file, Type type, bool newScene = false, string name = null)
		{
			if (file == null || file.IsLoadError) {
				return null;
			}
			// An explicit name wins over the file's base name.
			return Resources.Load(name ?? BaseName(file.FileName), type);
		}

		/// <summary>ファイルの中身を放し、キャッシュからも外します。</summary>
		public static void ReleaseData(IFile file)
		{
			if (file == null) {
				return;
			}
			file.Bytes = null;
			// The file is released from CacheManager by base name, so "a.unity3d" and "a.bytes"
			// both use the key "a".
			CacheManager.Release(BaseName(file.FileName));
		}

		/// <summary>ダウンロードしたファイルを全て消します。</summary>
		public static void DeleteCacheFile()
		{
			if (Directory.Exists(FileIOManager.CachePath)) {
				Directory.Delete(FileIOManager.CachePath, true);
			}
			FileDownloader.ReadCacheTable();
		}

		/// <summary>ダウンロードしたデータファイル (.bdat) だけを消します。</summary>
		public static void DeleteCacheDataFile()
		{
			if (Directory.Exists(FileIOManager.CachePath)) {
				// GetFiles looks only in the cache folder itself, not in its subfolders.
				foreach (string path in Directory.GetFiles(FileIOManager.CachePath, "*.bdat")) {
					File.Delete(path);
				}
			}
			FileDownloader.ReadCacheTable();
		}

		/// <summary>途中の読み込みとダウンロードを止めます。</summary>
		public static void ClearLoadList()
		{
			// This stops every coroutine on that object, including FileLoader's pending next-frame
			// callbacks.
			FileDownloader.Instance.StopAllCoroutines();
		}

		/// <summary>ダウンロード済みの表をファイルから読み直します。</summary>
		public static void ReloadCacheTable()
		{
			FileDownloader.ReadCacheTable();
		}

		/// <summary>"a.unity3d.bytes" なら "a" です。</summary>
		internal static string BaseName(string fileName)
		{
			// Cuts at the first dot; a name with no dot is returned whole.
			int dot = fileName.IndexOf('.');
			return dot < 0 ? fileName : fileName.Substring(0, dot);
		}
	}
}
