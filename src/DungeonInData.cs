/// <summary>
/// The dungeon a run was started in, kept in PlayerPrefs until the run ends (0 when none).
/// </summary>
public static class DungeonInData
{
	private const string KEY = "dungeon_in";

	public static void WriteData(int dungeonId)
	{
		PellevoLib.CS.PlayerPrefs.SetInt(KEY, dungeonId);
		PellevoLib.CS.PlayerPrefs.Flush();
	}

	public static int GetData()
	{
		return PellevoLib.CS.PlayerPrefs.GetInt(KEY, 0);
	}

	public static void DeleteData()
	{
		PellevoLib.CS.PlayerPrefs.DeleteKey(KEY);
		PellevoLib.CS.PlayerPrefs.Flush();
	}
}
