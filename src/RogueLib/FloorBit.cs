namespace RogueLib
{
    /// <summary>
    /// Bits of MAP.FLOOR.floorBit (see FLOOR.TYPE): walls (16 and 48) stop shots.
    /// </summary>
    [System.Flags]
    public enum FloorBit : byte
    {
        NO_SHOT = 0x10,
    }
}
