/*
 * Holds one grid cell's search state, a direction byte and a cost, which Reset zeroes so the cell
 * can be reused.
 */
namespace RogueLib.Algorithm.AStar {
	public class GridData
	{
		public byte direction; // 引き返し防止用	
		public int cost; // 計算用
	 
		public GridData() {
		}
		
		public void Reset() {
			direction = 0;
			cost   = 0;
		}
		
	}

}
