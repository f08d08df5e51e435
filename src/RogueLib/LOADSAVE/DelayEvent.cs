/*
 * Serializable save record for one delayed event, holding its function name, parameter, delay,
 * byte map position and deletion flag.
 */
using System;

namespace RogueLib.LOADSAVE
{
	/// <summary>
	/// 遅延イベント
	/// </summary>
	[Serializable]
	internal struct DelayEvent
	{
		public string function;
		public string param;
		public float delayTime;

		public byte position_x;			//位置情報
		public byte position_y;

		public bool deleteFlag;
	}
}
