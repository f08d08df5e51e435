/*
 * Room record: entry event command, covered cells, and an int-to-int mask map.
 */
using System.Collections.Generic;

//! @file
/*! @brief 部屋データ
*/
namespace RogueLib.MAP.ROOM {
	/// 部屋データ
	public class DATA {
		public string eventCommand = string.Empty;		// 部屋内部に入った時のイベント
		public List<POINT> position = new List<POINT>();
		public Dictionary<int, int> maskPattern = new Dictionary<int, int>();
	}
}
