/*
 * Serializable save record of a trigger at a byte map position, with its type, active flag and
 * command strings.
 */
using System;

namespace RogueLib.LOADSAVE
{
	/// <summary>
	/// 発動イベント
	/// </summary>
	[Serializable]
	internal struct TriggerEvent
	{
		public byte position_x;			//位置情報
		public byte position_y;

		public byte triggerType;
		public byte isActiveBit;	//有効なトリガーか

		public string targetId;
		public string command;
		public string goalCommand;
	}
}
