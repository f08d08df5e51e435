/*
 * Indexes a save that alternates between files 1 and 2. SetNext stores the written file's size and
 * hash under the slot not marked now, then moves the now pointer there, so the previous slot stays
 * recorded. GetNow and LoadFile(path, fat) read the current slot and reject a file that does not
 * match, and MovePrev can then fall back to the other slot.
 */
using System.IO;

namespace PellevoLib.CS
{
	/// <summary>
	/// 交互に書く 2 つのデータファイル (番号 1 と 2) の表です。
	/// 書いたファイルの長さとハッシュを PlayerPrefs に残し、読む時に照らし合わせます。
	/// </summary>
	public static class DataPrefs
	{
		/// <summary>表の 1 行: ファイル番号と、書いた時の長さとハッシュです。</summary>
		public class DataFAT
		{
			public int no;
			public int size;
			public string key;
		}

		static string NowKey(string name) { return name + ".now"; }
		static string SizeKey(string name, int no) { return name + "." + no + ".size"; }
		static string HashKey(string name, int no) { return name + "." + no + ".key"; }

		static DataFAT Find(string name, int no)
		{
			// Slot 0 means no now key was stored, and a slot with no hash key counts as absent.
			if (no == 0 || !UnityEngine.PlayerPrefs.HasKey(HashKey(name, no))) {
				return null;
			}
			return new DataFAT {
				no = no,
				size = UnityEngine.PlayerPrefs.GetInt(SizeKey(name, no)),
				key = UnityEngine.PlayerPrefs.GetString(HashKey(name, no)),
			};
		}

		/// <summary>最後に書いたファイルです。まだ無ければ null です。</summary>
		public static DataFAT GetNow(string name)
		{
			return Find(name, UnityEngine.PlayerPrefs.GetInt(NowKey(name), 0));
		}

		/// <summary>次に書くファイルの番号です。最後に書いたものではない方です。</summary>
		public static int GetNextNo(string name)
		{
			// A now of 1 gives 2, while a now of 2, a missing now key or any other value gives 1.
			return UnityEngine.PlayerPrefs.GetInt(NowKey(name), 0) == 1 ? 2 : 1;
		}

		/// <summary>次の番号に書いたファイルの長さとハッシュを残し、それを最後のファイルにします。</summary>
		public static void SetNext(string name, int size, string key)
		{
			int no = GetNextNo(name);
			UnityEngine.PlayerPrefs.SetInt(SizeKey(name, no), size);
			UnityEngine.PlayerPrefs.SetString(HashKey(name, no), key);
			UnityEngine.PlayerPrefs.SetInt(NowKey(name), no);
			UnityEngine.PlayerPrefs.Save();
		}

		/// <summary>もう一方のファイルに記録があればそちらに戻して true を返します。</summary>
		public static bool MovePrev(string name)
		{
			// The slot that GetNextNo names is the one written before the current one.
			DataFAT prev = Find(name, GetNextNo(name));
			if (prev == null) {
				return false;
			}
			UnityEngine.PlayerPrefs.SetInt(NowKey(name), prev.no);
			UnityEngine.PlayerPrefs.Save();
			return true;
		}

		public static void Remove(string name)
		{
			for (int no = 1; no <= 2; no++) {
				UnityEngine.PlayerPrefs.DeleteKey(SizeKey(name, no));
				UnityEngine.PlayerPrefs.DeleteKey(HashKey(name, no));
			}
			UnityEngine.PlayerPrefs.DeleteKey(NowKey(name));
			UnityEngine.PlayerPrefs.Save();
		}

		/// <summary>ファイルを読みます。無ければ null です。</summary>
		public static byte[] LoadFile(string path)
		{
			return File.Exists(path) ? File.ReadAllBytes(path) : null;
		}

		/// <summary>ファイルを読み、長さかハッシュが表と違えば null を返します。</summary>
		public static byte[] LoadFile(string path, DataFAT fat)
		{
			byte[] bytes = LoadFile(path);
			// The length is checked before hashing, so a truncated file fails without a SHA-256
			// pass; fat must not be null.
			if (bytes == null || bytes.Length != fat.size || FileEncryptDecrypt.Hash(bytes) != fat.key) {
				return null;
			}
			return bytes;
		}
	}
}
