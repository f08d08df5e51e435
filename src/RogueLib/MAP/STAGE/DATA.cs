//! @file
/*! @brief ダンジョン固定データ

	以下で構成される
	1. ダンジョン、ステージ番号
	2. シード
	3. ランダムカウンター
*/
namespace RogueLib.MAP.STAGE {
	/// 面ごとのデータ構造
	public class Data {
		public int dungeonId;		/**<ダンジョン番号*/
		public int stageId;			/**<面番号 */
		public int seed;			/**<乱数シード値 */
		public int randomCounter;	/**<ランダムカウンター */
		public bool isTeleportReadyFlag = true;
		/// <summary>
		/// Restores isTeleportReadyFlag to true, matching the field initializer, so a reset stage
		/// matches a new one.
		/// </summary>
		public void Reset() {
			dungeonId = 0;
			stageId = 0;
			seed = 0;
			randomCounter = 0;
			isTeleportReadyFlag = true;
		}
	}
}
