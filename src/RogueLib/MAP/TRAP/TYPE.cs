namespace RogueLib.MAP.TRAP
{
	/// <summary>
	/// 罠タイプ
	/// </summary>
	public enum TYPE : byte
	{
		//以下の値を作る時は「_」を使わないこと
		NONE	= 0x00,
		LANDMINE,				//ノーマル
		RUST,					//サビ
		SLEEPINGGAS,			//眠り
		POISON,					//毒
		TELEPORTATION,			//ランダムワープ
		PIT,					//落とし穴
		BEARTRAP,				//トドメ罠
		EXPLOSION,				//爆発

		/// <summary>
		/// LANDMINE through EXPLOSION are implicitly 1 to 8. The next values are pinned at 0x09 and
		/// 0x0A, so DIRECTTELEPORTATION is 0x0B.
		/// </summary>
		TELEPORTATIONENSURE	= 0x09,		//確定ワープ
		SPECIAL = 0x0A,					//特殊
		DIRECTTELEPORTATION,			//新方式ランダムワープ
	}
}
