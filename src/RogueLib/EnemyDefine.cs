namespace RogueLib
{
	public static class EnemyDefine
	{
		// enemyClasses は 1..maxCount、0 は未使用
		public const int maxCount = 128;
		public const int unUsedEnemyNo = 0;
	}
}
