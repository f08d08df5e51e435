/*
 * Fixes the dungeon grid and per-cell state. CONST sets a 42x68 map with a 38x60 floor inset from
 * the walls, caps on items, traps and events per floor, and item number ranges. FLOOR is the
 * record for one map cell: four map-chip layers, the room, enemy and item indexes in that cell,
 * and a set of byte flags. Reset puts a cell back to its default state before a floor is built or
 * rebuilt.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

//! @file
/*! @brief ダンジョン構造情報
*/
namespace RogueLib.MAP {
	/// 定数クラス
	[SLua.CustomLuaClass]
	public class CONST {
		public const int MAX_WIDTH = 42; /**<ダンジョン横幅（フロア[38]＋上下左右壁[4] */
		public const int MAX_HEIGHT = 68; /**<ダンジョン高さ */
		public const int FLOOR_WIDTH = 38; /**<フロア横幅（MAX_WIDTH - 左右2マス） */
		public const int FLOOR_HEIGHT = 60; /**<フロア高さ */
		public const int FLOOR_LEFT = 2; /**<フロア左端 */
		public const int FLOOR_TOP = 4; /**<フロア上端 */
		/// <summary>
		/// 2 + 38 = 40 is one past the last floor column (39), so columns 40 and 41 are the
		/// right-hand wall that fills out MAX_WIDTH 42.
		/// </summary>
		public const int FLOOR_RIGHT = FLOOR_LEFT + FLOOR_WIDTH; /**<フロア右端 */
		/// <summary>
		/// 4 + 60 = 64 is one past the last floor row (63), so rows 64 to 67 are the bottom wall of
		/// MAX_HEIGHT 68, matching the four rows above FLOOR_TOP.
		/// </summary>
		public const int FLOOR_BOTTOM = FLOOR_TOP + FLOOR_HEIGHT; /**<フロア下端 */
		public const int MAX_FOOR_ITEM = 32; /**<フロアに配置できるアイテム最大数 */
		public const int MAX_FOOR_TRAP = 64; /**<フロアに配置できるトラップ最大数 */
		public const int MAX_FOOR_EVENT = 20; /**<フロアに配置できるイベント最大数 */
		public const int MAP_VIEW_DX = 3; /**<マップ描画 横幅 */
		public const int MAP_VIEW_DY = 5; /**<マップ描画 高さ */
		public const int ITEM_ENEMY_INDEX_START = 170; /**<敵アイテム開始番号 */
		public const int ITEM_INDEX_START = 200; /**<倉庫アイテム開始番号 */
		/// <summary>
		/// 255 is also the largest value a byte index such as FLOOR.itemNo can hold.
		/// </summary>
		public const int MAX_ITEM_NO = 255; /**<アイテム最大値 */
		public const int MAX_ITEM_ADJUST = 99; /**<アイテム修正値最大値 */
		public const int MAPCHIP_WALL_FLOOR = 6; /**<壁底面マップチップ番号 */
	}

	/// フロアデータ構造体
	public struct FLOOR {
		/// <summary>
		/// The four map-chip ids are separate layers for one cell, from the base up to the front.
		/// </summary>
		public int			baseMapChipId;			/**<ベースマップチップ番号					*/
		public int			backMapChipId;			/**<後景マップチップ番号					*/
		public int			backFrontMapChipId;		/**<後景マップチップ番号.前景					*/
		public int			frontMapChipId;		/**<前景マップチップ番号					*/
		public byte			roomNo;					/**<部屋番号										*/
		public byte			enemyNo;				/**<敵番号 プレイヤは 0として扱う			*/
		public byte			itemNo;					/**<それぞれの番号が格納されている配列の添字*/
		public byte			trapExcelId;
		public byte			floorBit;				/**<フロアビット */
		public byte			elementPositiveBit;		/**<属性プラスビット */
		public byte			elementNegativeBit;		/**<属性マイナスビット */
		public byte			walkMoveBit;			/**<歩行移動ビット */
		public byte			flyMoveBit;				/**<飛行移動ビット */
		public byte			directAttackBit;		/**<直接攻撃ビット */
		public byte			rangeAttackBit;			/**<遠隔攻撃ビット */
		public byte			isDoorBit;				/* ドア部分フラグ */
		public byte			isWalkBit;				/* 通路判定フラグ */
		public byte			isTeleportBit;			/**<ランタン使用時ビット */
		public byte			isMonsterHouseBit;		/**<モンスターハウス部分フラグ */
		public byte			isBossHouseBit;			/**<ボスルーム部分フラグ */
		public byte			isViewTrapBit;			/**<罠表示可能フラグ */
		public byte			isHazeBit;				/**<視野不良.もや */
		public byte			isFogBit;				/**<視野不良.霧 */
		public byte			isMistBit;				/**<視野不良.ガス */
		public byte			isWalkmapBit;			/**<マップ地図移動済みフラグ */
		public byte			isViewmapBit;			/**<マップ地図表示ON/OFFフラグ*/
		public byte			isMinimapBit;			/**<ミニマップ表示ON/OFFフラグ*/
		public byte			isPlusTurnBit;			/**<プレイヤ行動後ターン進行ビット */
		public byte			isObstacles;			/**<障害にあたっている*/
		public byte			isSlantProtection;		/**<壁斜め接触禁止*/
		public string		eventCommand;			/**<フロアイベント */
		public string		goalCommand;			/**<ゴールイベント */
		public DIRECTION 	enemyDirection;			/**<エネミー向き */
		/// 初期化
		public void Reset() {
			baseMapChipId = 0;
			backMapChipId = 0;
			backFrontMapChipId = 0;
			frontMapChipId = 0;
			roomNo = 0;
			enemyNo = 0;
			itemNo = 0;
			trapExcelId = 0;
			// A reset cell keeps only bit 4 (value 16) of floorBit set, not zero like the other
			// bit fields.
			floorBit = 1 << 4;
			elementPositiveBit = 0;
			elementNegativeBit = 0;
			walkMoveBit = 0;
			flyMoveBit = 0;
			directAttackBit = 0;
			rangeAttackBit = 0;
			isDoorBit = 0;
			isWalkBit = 0;
			// isTeleportBit starts at 1, so a cell counts as teleport-enabled until something
			// clears it.
			isTeleportBit = 1 << 0;
			isMonsterHouseBit = 0;
			isBossHouseBit = 0;
			isViewTrapBit = 0;
			isHazeBit = 0;
			isFogBit = 0;
			isMistBit = 0;
			isWalkmapBit = 0;
			isViewmapBit = 0;
			isMinimapBit = 0;
			isPlusTurnBit = 0;
			isObstacles = 0;
			isSlantProtection = 0;
			// The command strings are reset to empty rather than null, so later code can compare
			// them with string.Empty.
			eventCommand = string.Empty;
			goalCommand = string.Empty;
			enemyDirection = DIRECTION.NONE;
		}
	}
}
