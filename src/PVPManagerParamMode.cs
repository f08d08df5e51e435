/// <summary>
/// PVPシーンの戦闘モード
/// </summary>
public enum PVPManagerParamMode
{
	Battle,
	Replay,
	Debug,
}
