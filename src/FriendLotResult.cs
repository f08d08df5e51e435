/// <summary>
/// フレンドガシャの結果（ルームのイベントで JSON として届く）
/// </summary>
public class FriendLotResult
{
	/// <summary>引いたファング1体</summary>
	public class FangInfo
	{
		public int UserId;
		public string DrawerName;
		/// <summary>0 以下は通常、正の値は演出の種類</summary>
		public int Type;
		public bool IsFirstLot;
		public MonsterFang Fang;
	}

	/// <summary>ガシャ後のユーザーごとの残高</summary>
	public class UserInfo
	{
		public int UserId;
		public int Emerald;
		public UserData.StackItem StackItem;
	}
}
