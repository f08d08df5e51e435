/*
 * IFile is the handle that every loader returns. LoadedFile fills it from raw bytes and marks a
 * load error when none were read. For a name containing ".unity3d", it exposes one Resources asset
 * in place of the bundle's contents.
 */
using UnityEngine;

namespace FileManager
{
	/// <summary>読み込んだ (またはダウンロードした) ファイル 1 つです。</summary>
	public interface IFile
	{
		string FileName { get; }
		bool IsLoadError { get; }
		/// <summary>ファイルの中身です。FileManager.Decode で復号したものに置き換わります。</summary>
		byte[] Bytes { get; set; }
		/// <summary>アセットバンドル (.unity3d) の中身です。</summary>
		Object[] AssetObjects { get; }
		/// <summary>サウンドデータ (.wdat) を Decode した時の音です。</summary>
		AudioClip SoundClip { get; set; }
	}

	class LoadedFile : IFile
	{
		public string FileName { get; private set; }
		public bool IsLoadError { get; private set; }
		public byte[] Bytes { get; set; }
		public Object[] AssetObjects { get; private set; }
		public AudioClip SoundClip { get; set; }

		public LoadedFile(string fileName, byte[] bytes)
		{
			FileName = fileName;
			Bytes = bytes;
			// Null bytes are the only thing that sets this flag.
			IsLoadError = bytes == null;
			// Never null: the array stays empty unless the bundle case below applies.
			AssetObjects = new Object[0];
			// バンドルの形式は読めないので、中身はバンドル名の空の置き換えです。
			if (bytes != null && fileName.Contains(".unity3d")) {
				AssetObjects = new Object[] { Resources.Load(FileManager.BaseName(fileName)) };
			}
		}
	}
}
