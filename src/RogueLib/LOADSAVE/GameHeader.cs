/*
 * Serializable header for a whole saved game: format version, random seed, play time, step
 * counters, clear state and text parameters.
 */
using System;

namespace RogueLib.LOADSAVE
{
	/// <summary>
	/// ゲーム情報のヘッダ
	/// </summary>
	[Serializable]
	internal struct GameHeader
	{
		public byte version;
		public byte isStartBit;

		public int	gameSeed;
		public string stageDropFangs;

		public float playTime;
		/// <summary>
		/// Both step counters are ushort, so each holds at most 65535 steps.
		/// </summary>
		public ushort stageStepCount;
		public ushort floorStepCount;

		public byte isBit1;
		public bool isClear;

		public string bgmAfterContinue;	//コンティニュー後のBGMは、これで設定する

		public string playGuid;			//プレイのGUID
		public string exParam;
	}
}
