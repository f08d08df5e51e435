using SLua;

namespace RogueLib.COMMAND
{
	/// <summary>
	/// アクションID
	/// </summary>
	[CustomLuaClass]
	public enum ACTION : int
	{
		/// <summary>
		/// Every value is explicit and exported to Lua, so the numbers stay fixed if members are
		/// reordered.
		/// </summary>
		NONE		= 0,

		//以下の値を作る時は「_」を使わないこと
		RESET		= 1,	//停止
		IDLE		= 2,	//退避と復帰
		MESSAGE		= 3,	//メッセージ
		PLAINTEXT	= 4,
		EVENT		= 5,	//イベント
		NOTIFICATION = 6,	//プレイヤー通知

		//以下の値を作る時は「_」を使わないこと
		SYSTEM		= 7,	//システム
		BGM			= 8,	//サウンド
		BGMFADE		= 9,	
		BGMCONTINUE = 10,

		//以下の値を作る時は「_」を使わないこと
		SOUND		= 11,	//演出

		//以下の値を作る時は「_」を使わないこと
		MOVEPLAYER	= 12,	//移動命令（プレイヤー）
		MOVEENEMY	= 13,	//移動命令（敵）
		DIRECTIONENEMY = 14,//移動命令（敵・方向）
		ATTACK		= 15,	//アタック

		//以下の値を作る時は「_」を使わないこと
		KNOCKOUT	= 16,	//ノックアウト
		GAMEOVER	= 17,	//ゲームオーバー時
	}
}
