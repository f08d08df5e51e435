/// <summary>
/// friend/cross_relations が返す、UserId から TargetId への友達関係
/// </summary>
public class Friendship
{
	public int UserId;
	public int TargetId;
	/// <summary>この相手と一緒に引いたフレンドガシャの回数</summary>
	public int FriendLotNum;
}
