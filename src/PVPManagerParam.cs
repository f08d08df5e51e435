/*
 * Singleton holding PVP battle settings: match history, battle and record modes, bout count.
 */
using RoguePVP;
using PellevoLib.CS;

public class PVPManagerParam : Singleton<PVPManagerParam> {
	//対戦データ
	public PvpHistory History;

	//戦闘モード
	public PVPManagerParamMode Mode;
	//戦闘記録モード
	public PVPManagerParamRecordMode RecordMode;
	public int BoutsCount = 1;

	//コンストラクタ
	private PVPManagerParam() {
	}
}
