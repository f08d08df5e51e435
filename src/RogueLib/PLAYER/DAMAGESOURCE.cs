namespace RogueLib.PLAYER
{
	/// <summary>
	/// ダメージの原因
	/// </summary>
	public enum DAMAGESOURCE
	{
		/// <summary>
		/// Numbered implicitly from 0, so NONE is also the default value.
		/// </summary>
		NONE,			//不明な原因
		ENEMY_ATTACK,	//敵の攻撃
		ENEMY_SKILL,	//敵の技（スキル）
		TRAP,			//罠
		HUNGER,			//空腹
	}
}
