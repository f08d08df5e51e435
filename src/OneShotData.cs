/*
 * Keeps a persistent sound-error flag in ObscuredPrefs: SetSoundError stores 1, DeleteData removes
 * it, and IsSoundError is true only for 1, defaulting to false.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class OneShotData {
	
	public static void DeleteData() {
		ObscuredPrefs.DeleteKey("soundError");
	}
	
	public static bool IsSoundError {
		get { return (ObscuredPrefs.GetInt("soundError",0)==1) ? true : false; }
	}

	public static void SetSoundError() {
		ObscuredPrefs.SetInt("soundError",1);
	}
}
