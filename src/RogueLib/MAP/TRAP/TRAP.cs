/*
 * Turns a trap name string into its TYPE by exact, case-sensitive matching. Unlike Event.getType,
 * the names are fixed camelCase strings, not enum member names. Any unknown name gives TYPE.NONE.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

//! @file
/*! @brief トラップ用クラス
*/
namespace RogueLib.MAP.TRAP {
	/// 汎用トラップデータ
	public static class Trap {
		/// 文字列解析
		public static TYPE getType(string name) {
			if (name == "landMine") {
				return TYPE.LANDMINE;
			} else if (name == "rust") {
				return TYPE.RUST;
			} else if (name == "sleepingGas") {
				return TYPE.SLEEPINGGAS;
			} else if (name == "poison") {
				return TYPE.POISON;
			} else if (name == "teleportation") {
				return TYPE.TELEPORTATION;
			} else if (name == "pit") {
				return TYPE.PIT;
			} else if (name == "bearTrap") {
				return TYPE.BEARTRAP;
			} else if (name == "explosion") {
				return TYPE.EXPLOSION;
			} else if (name == "teleportation_ensure") {
				return TYPE.TELEPORTATIONENSURE;
			} else if (name == "special") {
				return TYPE.SPECIAL;
			} else if (name == "directTeleportation") {
				return TYPE.DIRECTTELEPORTATION;
			}
			return TYPE.NONE;
		}
	}
}
