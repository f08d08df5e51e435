/*
 * Adds Lua-exposed helpers for DIRECTION: converting to a grid offset, inverting, rotating in
 * eighth steps, numbering, picking at random and naming. Offsets and the eight-entry direction
 * list come from DirectionHelper. Rotate maps a DirectionHelper index into a rotation step, adds
 * the step count, and maps back.
 */
using System;
using SLua;

namespace RogueLib
{
    [CustomLuaClass]
    public static class DIRECTIONExtension
    {
        /// <summary>
        /// These two tables are inverse permutations: idx2rot[i] == r exactly when rot2idx[r] == i.
        /// For example, index 0 goes to step 6 and step 6 goes back to index 0.
        /// </summary>
        private static readonly int[] idx2rot = { 6, 2, 0, 4, 7, 1, 5, 3 };
        private static readonly int[] rot2idx = { 2, 5, 1, 7, 3, 6, 0, 4 };

        public static POINT ToPos(this DIRECTION dir)
        {
            int idx = DirectionHelper.ConvDirectionToIndex(dir);
            return new POINT(DirectionHelper.vec8[idx, 0], DirectionHelper.vec8[idx, 1]);
        }

        public static DIRECTION Inverse(this DIRECTION dir)
        {
            return DirectionHelper.InvertDirection(dir);
        }

        public static DIRECTION Rotate(this DIRECTION dir, int n)
        {
            int idx = DirectionHelper.ConvDirectionToIndex(dir);
            int rot = idx2rot[idx];
            // Masking with 7 wraps the step modulo 8, negative n included. Step 6 with n = 3 gives
            // 9 & 7 = 1, and step 0 with n = -1 gives -1 & 7 = 7.
            rot = (rot + n) & 7;
            return DirectionHelper.dir8[rot2idx[rot]];
        }

        /// <summary>
        /// Numbers run clockwise from NORTH = 0: NORTHEAST 1, EAST 2, and so on up to NORTHWEST 7.
        /// </summary>
        public static int ToNumber(this DIRECTION dir)
        {
            if (dir == DIRECTION.WEST) return 6;
            else if (dir == DIRECTION.EAST) return 2;
            else if (dir == DIRECTION.NORTH) return 0;
            else if (dir == DIRECTION.SOUTH) return 4;
            else if (dir == DIRECTION.NORTHWEST) return 7;
            else if (dir == DIRECTION.NORTHEAST) return 1;
            else if (dir == DIRECTION.SOUTHWEST) return 5;
            else if (dir == DIRECTION.SOUTHEAST) return 3;
            // Any value other than the eight listed directions yields -1.
            return -1;
        }

        public static DIRECTION Random()
        {
            return DirectionHelper.dir8[RogueDataManager.Random.RangeInt(0, 8)];
        }

        public static string ToName(DIRECTION dir)
        {
            if (dir == DIRECTION.WEST) return "WEST";
            else if (dir == DIRECTION.EAST) return "EAST";
            else if (dir == DIRECTION.NORTH) return "NORTH";
            else if (dir == DIRECTION.SOUTH) return "SOUTH";
            else if (dir == DIRECTION.NORTHWEST) return "NORTHWEST";
            else if (dir == DIRECTION.NORTHEAST) return "NORTHEAST";
            else if (dir == DIRECTION.SOUTHWEST) return "SOUTHWEST";
            else if (dir == DIRECTION.SOUTHEAST) return "SOUTHEAST";
            // "NONE" is returned for any value outside the eight named directions.
            return "NONE";
        }
    }
}
