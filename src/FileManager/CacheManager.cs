/*
 * Keeps one static name-to-file table. Adding under an existing name replaces the old entry, and
 * Find returns null for an unknown name.
 */
using System.Collections.Generic;

namespace FileManager
{
	/// <summary>読み込んだファイルを名前で持っておきます。</summary>
	public static class CacheManager
	{
		static readonly Dictionary<string, IFile> files = new Dictionary<string, IFile>();

		public static void Add(IFile file, string name)
		{
			files[name] = file;
		}

		/// <summary>無ければ null です。</summary>
		public static IFile Find(string name)
		{
			IFile file;
			return files.TryGetValue(name, out file) ? file : null;
		}

		public static void Release(string name)
		{
			files.Remove(name);
		}

		public static void ReleaseAll()
		{
			files.Clear();
		}

		/// <summary>keepName 以外を全て放します。空文字なら全てです。</summary>
		public static void ReleaseWithoutScene(string keepName)
		{
			// The entry is taken before clearing and put back under the same name, so a name that
			// was never added leaves the table empty.
			IFile keep = Find(keepName);
			files.Clear();
			if (keep != null) {
				files[keepName] = keep;
			}
		}
	}
}
