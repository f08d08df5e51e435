/*
 * Integer codes for an enemy's keep-distance mode.
 */
namespace RogueLib
{
	public static class AiCommand
	{
		// EnemyDecisionData.isKeepDistanceMode
		public static class KEEP_DISTANCE
		{
			public const int NONE = 0;
			public const int TO_ESCAPE = 1;
		}
	}
}
