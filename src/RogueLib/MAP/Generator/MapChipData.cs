using UnityEngine;

namespace RogueLib.MAP.Generator
{
	public struct MapChipData
	{
		public bool isMapChipFix;			//マップチップ固定
		public bool isObstacles;			//障害物有り
		public bool isSlantProtection;		//斜め移動保護
		/// <summary>
		/// Zero also means "none", so room number 0 cannot be marked as a monster house.
		/// </summary>
		public int monsterHouse;			//なし＝０、あり＝部屋番号
		public int goalNo;					//ゴールの部屋情報
		public int doorNo;					//出入り口の部屋情報
	}
}
