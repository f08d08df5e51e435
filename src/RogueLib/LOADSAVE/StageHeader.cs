/*
 * Serializable header for the current stage, holding the seed and random counter, the dungeon and
 * stage ids, and a count for each list of saved records.
 */
using System;

namespace RogueLib.LOADSAVE
{
	/// <summary>
	/// ステージ情報のヘッダ
	/// </summary>
	[Serializable]
	internal struct StageHeader
	{
		public int stageSeed;
		public int randomCounter;

		//次の階へ
		public int dungeonId;
		public int stageId;
		public int nextStageId;

		//次の階へ用
		public bool isTeleportReadyFlag;

		//遅延イベント情報
		public byte delayEventCount;

		//発動イベント情報
		public byte triggerEventCount;

		//所持モンスター情報
		public byte enemyCount;

		//所持アイテム情報
		public byte playerBagCount;

		/// <summary>
		/// Every count is a byte, so each record list is limited to 255 entries.
		/// </summary>
		public byte itemCount;

		public string exParam;
	}
}
