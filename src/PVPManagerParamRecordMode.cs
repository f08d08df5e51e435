/// <summary>
/// PVPシーンの録画モード
/// </summary>
public enum PVPManagerParamRecordMode
{
	None,
	Record,
	RecordNoMic,
}
