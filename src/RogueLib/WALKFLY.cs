namespace RogueLib
{
	/// <summary>
	/// 移動手段
	/// </summary>
	public enum WALKFLY
	{
		/// <summary>
		/// WALK is zero, so a default-initialised value means walking.
		/// </summary>
		WALK = 0,	//歩く
		FLY,		//飛ぶ
	}
}
