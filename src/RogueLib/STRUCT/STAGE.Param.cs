using Newtonsoft.Json.Converters;

namespace RogueLib.STRUCT
{
	/// <summary>
	/// ダンジョンとステージのIDを格納
	/// </summary>
	public struct STAGE
	{
		public int dungeonId;	//ダンジョンID
		public int stageId;		//ステージID
		/// <summary>
		/// Keeping the generation seed allows the same stage layout to be generated again.
		/// </summary>
		public int seed;		//ステージ生成時のシードを記憶
		public int randCounter; //ステージ生成時のシードを記憶
	}

}
