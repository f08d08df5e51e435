namespace RogueLib.SCOPE
{
	/// <summary>
	/// Shape of the area an action reaches. Values are implicit, counting from NONE = 0.
	/// </summary>
	public enum TYPE
	{
		NONE		= 0,	//方向を使わない
		FRONT,				//正面
		FRONTSIDE,			//正面＋斜め
		PLAYER8,			//８方向（Playerが基準）
		RANGE,				//設定した範囲
		ROOM,				//部屋
		STRAIGHT,			//一直線
		FLOOR,				//Playerのいるところだけ
		PIERCE,				//一直線で貫通するように
	}
}
