/*
 * Holds a range constant used when an explosion scatters carried items.
 */
namespace RogueLib
{
    public static class EXECUTE_EQUIP_VALUE
    {
        // 爆発の罠で持ち物が散らばる範囲
        public const int EXPLOSION = 2;
    }
}
