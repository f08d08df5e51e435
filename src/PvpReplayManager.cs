/// <summary>
/// リプレイ画面。PvpReadyManager を mode=replay で開いたものと同じ。
/// </summary>
public class PvpReplayManager : PvpReadyManager {
}
