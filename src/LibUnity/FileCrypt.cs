/*
 * XORs data in place with a repeating key; with a 4-byte key, data[5] is XORed with key[1].
 */
namespace LibUnity
{
	/// <summary>バイト列を鍵のバイト列と XOR します。同じ鍵でもう一度かけると元に戻ります。</summary>
	public static class FileCrypt
	{
		public static void EncryptXOR(byte[] data, byte[] key)
		{
			for (int i = 0; i < data.Length; i++) {
				data[i] ^= key[i % key.Length];
			}
		}

		public static void DecryptXOR(byte[] data, byte[] key)
		{
			EncryptXOR(data, key);
		}
	}
}
