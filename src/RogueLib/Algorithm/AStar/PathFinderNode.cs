namespace RogueLib.Algorithm.AStar
{
	/// <summary>
	/// A* search node. PX and PY let the path be traced back from the goal.
	/// </summary>
	public struct PathFinderNode
	{
		public int		X;		//X位置
		public int		Y;		//Y位置
		public int		C;		//コスト
		public float	S;		//実コスト
		public float	H;		//推定コスト
		public int		PX;		//親ノードのX位置
		public int		PY;		//親ノードのY位置
	}
}
