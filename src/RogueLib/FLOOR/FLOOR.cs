/*
 * Maps a floor name or its one-letter code to TYPE. Matching is exact and case-sensitive, so
 * "Floor" or null yields TYPE.NONE.
 */
namespace RogueLib.FLOOR
{
    public static class Floor
    {
        public static TYPE GetType(string name)
        {
            if (name == "floor" || name == "f") return TYPE.FLOOR;
            if (name == "water" || name == "w") return TYPE.WATER;
            if (name == "wall" || name == "k") return TYPE.WALL;
            if (name == "rock" || name == "r") return TYPE.ROCKWALL;
            if (name == "door" || name == "d") return TYPE.DOOR;

            return TYPE.NONE;
        }
    }
}
