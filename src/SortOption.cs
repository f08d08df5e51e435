/// <summary>
/// Holds one sort key, filter and direction; Clone makes a shallow copy, and SortKeyString finds a
/// label by the key's integer value, so the label array must follow SortKey's order.
/// </summary>
public class SortOption
{
    static readonly string[] sortKeyName = { "入手", "レア", "レベル", "保護", "攻撃力", "防御力", "売却額", "コスト", "属性", "ＨＰ", "プラス値" , "限界突破"};

    public SortKey SortKey;
    public FilterKey FilterKey = FilterKey.All;
    public bool IsDesc = true;

    public SortOption Clone()
    {
        return MemberwiseClone() as SortOption;
    }

    public static string SortKeyString(SortKey key)
    {
        return sortKeyName[(int)key];
    }
}
