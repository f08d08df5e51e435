/*
 * Compile-time player limits and rates for the dungeon game, grouped as movement and hunger
 * counts, inventory and arrow caps, continue limit, critical and weapon-break values, and
 * per-floor caps on gold and experience.
 */
using System;

namespace RogueLib {
	
	// プレイヤーの定数
	namespace PLAYER {
		
		// 定数
		public class CONST {
			public const Int32 STEPCOUNT			= 100;	// 1ステップ当たりの歩数(デフォルト:100)
			public const Int32 HUNGERCOUNT			= 2;	// 空腹になるまでの歩数(50だと歩数ごと、2だと半歩ごと)
			public const Int32 MAX_ARROW			= 99;	// 矢の最大数
			public const Int32 MAX_BAGSIZE			= 8;	// 持ち物数の最大	ゲーム用
			public const Int32 MAX_BAGSIZE_BUF		= 64;	// 持ち物数の最大	コマンドバッファ用
			public const Int32 MAX_CONTINUE			= 999;	// コンティニューの最大数
			
			/// <summary>
			/// Each of the three critical multipliers is its own constant, and all three currently
			/// hold 2, so one case can be tuned without touching the others.
			/// </summary>
			public const Int32 CRITICAL_MAGNIFYING_BAREHANDED		= 2;	// 完全素手のクリティカル倍率
			public const Int32 CRITICAL_MAGNIFYING_WEAPON			= 2;	// 武器所持時のクリティカル倍率
			public const Int32 CRITICAL_MAGNIFYING_ENEMY			= 2;	// モンスター用クリティカル倍率
			public const Int32 BROKEN_WEAPON_RATE					= 30;	// 武器破損チェック確率
			
			public const Int32 STAGE_MAX_GOLD					    = 1000000;	// 1フロアのみ最大ゴールド量
			public const Int32 STAGE_MAX_EXPERIENCE					= 1500000;	// 1フロアのみ最大経験値量
			
			public CONST(){}
		}
	}
}
