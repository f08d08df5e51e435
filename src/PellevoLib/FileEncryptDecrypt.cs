/*
 * Encrypts bytes with AES-CBC under a key derived from a string and writes save files. It returns
 * the size and hex hash of the encrypted bytes as written, which is exactly what LoadFile compares
 * later.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PellevoLib
{
	/// <summary>
	/// セーブファイルの暗号化です。鍵の文字列の SHA-256 を AES の鍵にし、
	/// ファイルごとの IV を先頭 16 バイトに置きます。
	/// </summary>
	public class FileEncryptDecrypt
	{
		const int IvSize = 16;

		static Aes CreateAes(string rgbKey)
		{
			Aes aes = Aes.Create();
			// SHA-256 yields 32 bytes for any key string, so the key is always AES-256.
			aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(rgbKey));
			return aes;
		}

		public byte[] Encrypt(byte[] data, string rgbKey)
		{
			using (Aes aes = CreateAes(rgbKey)) {
				// Each Aes instance creates its own random IV, and EncryptCbc pads with PKCS7 by
				// default. So 20 data bytes give 16 + 32 = 48 bytes, and 32 give 16 + 48 = 64.
				byte[] body = aes.EncryptCbc(data, aes.IV);
				byte[] result = new byte[IvSize + body.Length];
				Buffer.BlockCopy(aes.IV, 0, result, 0, IvSize);
				Buffer.BlockCopy(body, 0, result, IvSize, body.Length);
				return result;
			}
		}

		/// <summary>Encrypt したものを戻します。鍵が違うか壊れていれば CryptographicException です。</summary>
		public byte[] Decrypt(byte[] data, string rgbKey)
		{
			using (Aes aes = CreateAes(rgbKey)) {
				return aes.DecryptCbc(new ReadOnlySpan<byte>(data, IvSize, data.Length - IvSize), new ReadOnlySpan<byte>(data, 0, IvSize));
			}
		}

		/// <summary>暗号化して path に書き、書いた長さとハッシュを返します (DataPrefs.SetNext に渡すもの)。</summary>
		public void EncryptSave(string path, string rgbKey, byte[] data, out int size, out string hash)
		{
			byte[] encrypted = Encrypt(data, rgbKey);
			File.WriteAllBytes(path, encrypted);
			size = encrypted.Length;
			hash = Hash(encrypted);
		}

		/// <summary>ファイルの中身が書いた時のままか調べるためのハッシュです。</summary>
		public static string Hash(byte[] bytes)
		{
			return Convert.ToHexString(SHA256.HashData(bytes));
		}
	}
}
