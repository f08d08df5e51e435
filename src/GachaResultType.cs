/// <summary>
/// フレンドガシャで引いたファングのランク（FriendLotResult.FangInfo.Type）。負はプレミアム。
/// </summary>
public enum GachaResultType
{
	S = 1,
	A = 2,
	B = 3,
	C = 4,
}
