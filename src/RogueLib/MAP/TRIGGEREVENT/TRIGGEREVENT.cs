/*
 * TriggerEvent holds a trigger's type, target ids, commands, active flag and position. DelayEvent
 * holds a named call with its parameter, delay and delete flag.
 */
using System;

//! @file
/*! @brief トリガーイベント拡張クラス
*/
namespace RogueLib.MAP.TRIGGEREVENT {
	/// トリガーイベント
	public class TriggerEvent {
		public TYPE triggerType;
		public int[] targetId = new int[0];
		public string command = string.Empty;
		public byte isActiveBit = 0;
		public string goalCommand = string.Empty;
		public POINT point = new POINT();
		/// <summary>
		/// Turns targetId into comma-separated text and back: {3,7} becomes "3,7". Setting an empty
		/// string gives an empty array. int.Parse throws FormatException on a part that is not a
		/// number.
		/// </summary>
		public string TargetId {
			get {
				if (targetId == null || targetId.Length == 0) {
					return string.Empty;
				}
				string[] arr = Array.ConvertAll(targetId, value => value.ToString());
				return String.Join(",", arr);
			}
			set {
				if (value == string.Empty) {
					targetId = new int[0];
				} else {
					targetId = Array.ConvertAll(value.Split(','), v => int.Parse(v));
				}
			}
		}

		/// <summary>
		/// A linear search. The parameter hides the field, so the array is reached through this.
		/// </summary>
		public bool FindTargetId(int targetId) {
			for (int i = 0; i < this.targetId.Length; i++) {
				if (this.targetId[i] == targetId) {
					return true;
				}
			}
			return false;
		}
	}
}

namespace RogueLib.MAP.DELAYEVENT {
	/// 遅延実行
	public class DelayEvent {
		public float delayTime;
		public bool deleteFlag = false;
		public string function = string.Empty;
		public string param = string.Empty;
		public POINT point = new POINT();
	}
}

namespace RogueLib {
	public class MapExtraScript {
	}
}
