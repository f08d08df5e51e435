using System;

namespace RogueLib.LOADSAVE
{
	/// <summary>
	/// フロア情報
	/// </summary>
	[Serializable]
	internal struct Floor
	{
		/// <summary>
		/// Each of the four layers stores a chip id from 0 to 65535.
		/// </summary>
		public ushort baseMapChipId;		//床でベースマップ番号
		public ushort backMapChipId;		//裏マップ番号
		public ushort backFrontMapChipId;	//裏前マップ番号
		public ushort frontMapChipId;		//前マップ番号
		public string eventCommand;
		public string goalCommand;			//存在しない場合はnull

		/// <summary>
		/// These indices are single bytes, so room, enemy and item numbers above 255 cannot be
		/// recorded.
		/// </summary>
		public byte roomNo;              //部屋
		public byte enemyNo;             //所持している敵Index
		public byte itemNo;              //所持しているアイテムIndex
		public byte trapExcelId;		//罠のエクセルナンバー

		public byte floorBit;				//床情報
		public byte elementPositiveBit;		//属性（このフロア上にいると下記の属性の効果を得る）
		public byte elementNegativeBit;     //属性（このフロア上にいると下記の属性の効果を得る）

		public byte walkMoveBit;	//歩行移動用のドア向き情報（16進数で＝０Ｆまで）
		public byte flyMoveBit;		//飛行移動用のドア向き情報（16進数で＝０Ｆまで）
		public byte directAttackBit;	//直接攻撃用の視点情報
		public byte rangeAttackBit;		//範囲攻撃用の視点情報
		public byte enemyDirection;     //敵の向きのデフォルト	

		/// <summary>
		/// Byte copies of the isObstacles and isSlantProtection flags, which MapChipData holds as
		/// bool.
		/// </summary>
		public byte isObstacles;
		public byte isSlantProtection;

		public byte isBit1;
		public byte isBit2;

		public byte isDoorBit;			//開口部があるかどうか
		public byte isWalkBit;			//通路あるかどうか
		public byte isTeleportBit;		//ワープしたかどうか（表示後に消す）
		public byte isHazeBit;			//靄をかける
		public byte isFogBit;			//霧をかける
		public byte isMistBit;			//もやをかける
		public byte isMonsterHouseBit;	//モンスターハウスか
		public byte isBossHouseBit;		//ボス部屋か
		public byte isViewTrapBit;		//罠の状態
		public byte isWalkmapBit;		//道がわかる
		public byte isViewmapBit;		//全体マップ表示
		public byte isMinimapBit;		//ミニマップ表示
		public byte isPlusTurnBit;		//物語のターンに発動できるか
	}
}
