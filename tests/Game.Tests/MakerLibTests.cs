/*
 * Checks two PellevoLib helpers: Configure's text settings, and the encrypted save whose size and
 * hash DataPrefs records and checks again when the file is loaded.
 */
using System.IO;
using PellevoLib;
using PellevoLib.CS;
using Xunit;

public class MakerLibTests
{
	static string NewFolder()
	{
		// A new random folder under the temp path, so files from earlier runs can't be read back.
		string dir = Path.Combine(Path.GetTempPath(), "maker-tests-" + Path.GetRandomFileName());
		Directory.CreateDirectory(dir);
		return dir;
	}

	[Fact]
	public void SettingIsParsedAndMissingOneTakesDefault()
	{
		// The # line is skipped and spaces around = are allowed: Test.Count = 5 reads as 5.
		global::Configure.Parse("# comment\nTest.Count = 5\nTest.On=true\n");
		Assert.Equal(5, global::Configure.GetInt("Test.Count", 1));
		Assert.Equal(7, global::Configure.GetInt("Test.Absent", 7));
		bool ran = false;
		// Condition runs the action at once when the key is true.
		global::Configure.Condition("Test.On", () => ran = true);
		Assert.True(ran);
	}

	[Fact]
	public void EncryptedSaveReadsBackEqualAndChangedFileIsRefused()
	{
		UnityEngine.Application.persistentDataPath = NewFolder();
		byte[] data = { 1, 2, 3, 4, 5, 250 };
		string path = Path.Combine(UnityEngine.Application.persistentDataPath, "state" + DataPrefs.GetNextNo("state") + ".dat");
		var crypto = new FileEncryptDecrypt();
		int size;
		string hash;
		crypto.EncryptSave(path, "REPLACE_WITH_RGB_KEY", data, out size, out hash);
		DataPrefs.SetNext("state", size, hash);

		DataPrefs.DataFAT now = DataPrefs.GetNow("state");
		Assert.Equal(data, crypto.Decrypt(DataPrefs.LoadFile(path, now), "REPLACE_WITH_RGB_KEY"));

		byte[] changed = File.ReadAllBytes(path);
		// Flipping one bit of the last byte is enough for LoadFile to return null against the
		// recorded size and hash.
		changed[changed.Length - 1] ^= 1;
		File.WriteAllBytes(path, changed);
		Assert.Null(DataPrefs.LoadFile(path, now));
	}
}
