/// <summary>
/// 入ったまま終わっていないダンジョンの番号。入るときに書き、ゲームが始まれば消す。
/// 次にホームへ来たとき残っていれば、そのスタミナを返してもらう。
/// </summary>
public static class DungeonInData {
	const string Key = "dungeon_in";

	public static void WriteData(int dungeonNo) {
		// Flushed at once, so the number is written to storage before the dungeon starts.
		PellevoLib.CS.PlayerPrefs.SetInt(Key, dungeonNo);
		PellevoLib.CS.PlayerPrefs.Flush();
	}

	/// <summary>無ければ 0</summary>
	public static int GetData() {
		// 0 means no record, so a dungeon numbered 0 cannot be told apart from none.
		return PellevoLib.CS.PlayerPrefs.GetInt(Key, 0);
	}

	public static void DeleteData() {
		PellevoLib.CS.PlayerPrefs.DeleteKey(Key);
		PellevoLib.CS.PlayerPrefs.Flush();
	}
}
