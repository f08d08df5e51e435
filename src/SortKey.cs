/// <summary>
/// ファングのソート順。SortOption の表示名配列と同じ並び。
/// </summary>
public enum SortKey
{
	ID,
	RANK,
	LEVEL,
	PROTECT,
	ATTACK,
	DEFENSE,
	GOLD,
	COST,
	PROPERTY,
	HP,
	PLUS,
	LIMIT_BREAK,
}
