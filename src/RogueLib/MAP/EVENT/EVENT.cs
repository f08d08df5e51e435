/*
 * Turns an event name into its TYPE by matching enum member names. "PLAYER" and any unknown name
 * both give TYPE.NONE.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

//! @file
/*! @brief イベントManager
*/
namespace RogueLib.MAP.EVENT {
	/// イベント共通定義
	public static class Event {
		/// 文字列解析
		public static TYPE getType(string name) {
			if (name == TYPE.STAIRS.ToString()) {
				return TYPE.STAIRS;
			} else if (name == TYPE.PITFALL.ToString()) {
				return TYPE.PITFALL;
			} else if (name == "PLAYER") {
				return TYPE.NONE;
			} else if (name == TYPE.MESSAGE.ToString()) {
				return TYPE.MESSAGE;
			} else if (name == TYPE.ACTION.ToString()) {
				return TYPE.ACTION;
			}
			return TYPE.NONE;
		}
	}
}
