/*
 * Reads files from the download cache or from StreamingAssets into LoadedFile objects at once,
 * then hands each one to its callback a frame later through a coroutine on
 * FileDownloader.Instance. A missing file does not throw: it yields a file whose Bytes are null
 * and whose IsLoadError is true. LoadAsync also reports that file to FileManager.Error, while
 * LoadAsyncNoMessage does not.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace FileManager
{
	/// <summary>
	/// ダウンロード済みのファイル (永続データフォルダの cache/) を読みます。
	/// Async のものは次のフレームでコールバックします。
	/// </summary>
	public static class FileLoader
	{
		/// <summary>
		/// File.Exists is checked first, so a missing path gives null bytes rather than an
		/// exception.
		/// </summary>
		static IFile Read(string path, string name)
		{
			return new LoadedFile(name, File.Exists(path) ? File.ReadAllBytes(path) : null);
		}

		/// <summary>無ければ IsLoadError のファイルを返します。</summary>
		public static IFile Load(string name)
		{
			return Read(FileIOManager.CachePath + name, name);
		}

		/// <summary>失敗は InitError の処理にも知らせます。</summary>
		public static void LoadAsync(string name, Action<IFile> callback)
		{
			IFile file = Load(name);
			if (file.IsLoadError) {
				// The error handler runs right away, a frame before the caller's callback.
				FileManager.Error(file);
			}
			Later(file, callback);
		}

		public static void LoadAsyncNoMessage(string name, Action<IFile> callback)
		{
			Later(Load(name), callback);
		}

		/// <summary>アプリに同梱したもの (StreamingAssets) を読みます。</summary>
		public static void LoadStreamAsync(string name, Action<IFile> callback)
		{
			Later(Read(Path.Combine(Application.streamingAssetsPath, name), name), callback);
		}

		/// <summary>ダウンロード済みのファイルのパスです。無ければ空文字です。</summary>
		public static string LoadPath(string name)
		{
			string path = FileIOManager.CachePath + name;
			return File.Exists(path) ? path : string.Empty;
		}

		static void Later(IFile file, Action<IFile> callback)
		{
			// Callbacks depend on that object: FileManager.ClearLoadList stops its coroutines, and
			// with them any callback still waiting for its frame.
			FileDownloader.Instance.StartCoroutine(CallNextFrame(file, callback));
		}

		static IEnumerator CallNextFrame(IFile file, Action<IFile> callback)
		{
			yield return null;
			callback(file);
		}
	}
}
