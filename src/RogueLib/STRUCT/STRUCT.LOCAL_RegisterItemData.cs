/*
 * Plain inventory entry holding a name, ids, adjustments, a stack count, and use, drop, shot and
 * swing flags.
 */
namespace RogueLib.STRUCT
{
	public struct INVENTORY
	{
		public string itemName;
		public int	itemNo;
		public int	itemId;
		public int	attackAdjust;
		public int	defenseAdjust;
		public int	stackCount;
		public bool	isUseFlag;
		public bool isDropFlag;
		public bool	isShotFlag;
		public bool	isSwingFlag;
	}

}
