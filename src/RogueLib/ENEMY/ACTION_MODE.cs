namespace RogueLib.ENEMY
{
	public enum ACTION_MODE : byte
	{
		NONE = 0x00,

		//以下の値を作る時は「_」を使わないこと
		WAIT = 0x01,	//WAIT：随時行動（移動や攻撃をしない）
		/// <summary>
		/// Every mode from ACTIVE through SPECIAL contains bit 0x02; WAIT, HIDE and SLEEP contain
		/// bit 0x01.
		/// </summary>
		ACTIVE = 0x02,	//ACTIVE：随時行動
		ACTIVEMOVE = 0x62,	//ACTIVEMOVE：随時移動（攻撃しない）
		ANGER = 0x06,	//ANGER：怒り
		ATTACK = 0x0E,	//ATTACK：攻撃
		ESCAPE = 0x12,	//ESCAPE：逃げる
		LEAVE = 0x16,	//LEAVE：近くにいたら攻撃する
		RANDOM8 = 0x20,	//RANDOM8：８方向ランダム
		RANDOM = 0x22,	//RANDOM：徘徊
		SPECIAL = 0x0A,	//SPECIAL：特別（モンスター毎の特殊な動き）
		HIDE = 0x41,	//隠れ
		SLEEP = 0x81,	//寝ている
	}
}
