/*
 * Converts between grid offsets, world vectors, angles, keypad strings and DIRECTION values, using
 * tables filled once when the type initializes. Table turns each dir8 entry by a list of steps,
 * Vectors maps a table to vec8 offsets, and Indices maps it to vec8 rows. Static fields initialize
 * in textual order within this file, so dir8 and vec8 come before the tables built from them.
 */
using System;
using SLua;
using UnityEngine;

namespace RogueLib
{
	/// <summary>
	/// Direction tables and sums. The index of a direction (ConvDirectionToIndex) is its row in
	/// dir8 and vec8: west, east, north, south, northwest, northeast, southwest, southeast; the
	/// first four rows are vec4.
	/// </summary>
	[CustomLuaClass]
	public static partial class DirectionHelper
	{
		public static readonly DIRECTION[] dir8 = {
			DIRECTION.WEST, DIRECTION.EAST, DIRECTION.NORTH, DIRECTION.SOUTH,
			DIRECTION.NORTHWEST, DIRECTION.NORTHEAST, DIRECTION.SOUTHWEST, DIRECTION.SOUTHEAST,
		};
		public static readonly int[,] vec8 = { {-1, 0}, {1, 0}, {0, -1}, {0, 1}, {-1, -1}, {1, -1}, {-1, 1}, {1, 1} };
		public static readonly int[,] vec4 = { {-1, 0}, {1, 0}, {0, -1}, {0, 1} };
		public static readonly DIRECTION[] dir8diagonally = { DIRECTION.NORTHWEST, DIRECTION.NORTHEAST, DIRECTION.SOUTHWEST, DIRECTION.SOUTHEAST };

		// 左右（向きから 90 度ずつ）
		public static readonly DIRECTION[,] dir8side = Table(new[] { -2, 2 });
		public static readonly int[,,] vec8side = Vectors(dir8side);
		// 正面から左右へ広がる順
		public static readonly DIRECTION[,] front6dir8 = Table(new[] { 0, -1, 1, -2, 2, 3 });
		public static readonly int[,,] front6vec8 = Vectors(front6dir8);
		/// <summary>
		/// Rows follow the first four dir8 entries, each giving front, then the two perpendiculars.
		/// </summary>
		public static readonly DIRECTION[,] front4dir4 = {
			{ DIRECTION.WEST, DIRECTION.NORTH, DIRECTION.SOUTH },
			{ DIRECTION.EAST, DIRECTION.SOUTH, DIRECTION.NORTH },
			{ DIRECTION.NORTH, DIRECTION.EAST, DIRECTION.WEST },
			{ DIRECTION.SOUTH, DIRECTION.WEST, DIRECTION.EAST },
		};
		public static readonly int[,,] front4vec4 = Vectors(front4dir4);
		// 正面、右、左、… 背面の順に探す
		public static readonly DIRECTION[,] nearSearch8 = Table(new[] { 0, 1, -1, 2, -2, 3, -3, 4 });
		// 正面と斜め前の 3 方向（vec8 の行）
		public static readonly int[][] visibility8 = Indices(Table(new[] { 0, -1, 1 }));
		// テンキーの数字の方向（5 と 0 は無し）
		public static readonly DIRECTION[] tenkeyDirection = {
			DIRECTION.NONE, DIRECTION.SOUTHWEST, DIRECTION.SOUTH, DIRECTION.SOUTHEAST, DIRECTION.WEST,
			DIRECTION.NONE, DIRECTION.EAST, DIRECTION.NORTHWEST, DIRECTION.NORTH, DIRECTION.NORTHEAST,
		};

		private static DIRECTION[,] Table(int[] turns)
		{
			var t = new DIRECTION[8, turns.Length];
			for (int i = 0; i < 8; i++)
				for (int j = 0; j < turns.Length; j++)
					t[i, j] = dir8[i].Rotate(turns[j]);
			return t;
		}

		private static int[,,] Vectors(DIRECTION[,] dirs)
		{
			var v = new int[dirs.GetLength(0), dirs.GetLength(1), 2];
			for (int i = 0; i < dirs.GetLength(0); i++)
				for (int j = 0; j < dirs.GetLength(1); j++)
				{
					int k = ConvDirectionToIndex(dirs[i, j]);
					v[i, j, 0] = vec8[k, 0];
					v[i, j, 1] = vec8[k, 1];
				}
			return v;
		}

		private static int[][] Indices(DIRECTION[,] dirs)
		{
			var r = new int[8][];
			for (int i = 0; i < 8; i++)
			{
				r[i] = new int[dirs.GetLength(1)];
				for (int j = 0; j < r[i].Length; j++)
					r[i][j] = ConvDirectionToIndex(dirs[i, j]);
			}
			return r;
		}

		public static DIRECTION InvertDirection(DIRECTION dir)
		{
			int i = ConvDirectionToIndex(dir);
			// Negates the offset, so northeast (1,-1) becomes (-1,1), the southwest offset. NONE
			// and other values outside dir8 give NONE.
			return i < 0 ? DIRECTION.NONE : CalcAdjoinDirection(-vec8[i, 0], -vec8[i, 1]);
		}

		// 隣接マスへの方向（隣接していなければ NONE）
		public static DIRECTION CalcAdjoinDirection(int dx, int dy)
		{
			return new POINT(dx, dy).ToDir();
		}

		public static DIRECTION CalcAdjoinDirection(POINT from, POINT to)
		{
			return (to - from).ToDir();
		}

		// 遠くの位置へのおおよその方向（縦横の符号）
		public static DIRECTION CalcDirectionLong(POINT from, POINT to)
		{
			// Uses only the sign of each axis, so (0,0) to (5,-2) gives (1,-1), the northeast
			// step, however unequal the distances are.
			return CalcAdjoinDirection(Math.Sign(to.x - from.x), Math.Sign(to.y - from.y));
		}

		// ワールド座標（y が上）の向きに近い 8 方向
		public static DIRECTION calcDirectionVector(Vector3 from, Vector3 to)
		{
			// The y difference is flipped because world y grows upward while grid north is -1 in
			// vec8.
			return Nearest8(to.x - from.x, from.y - to.y);
		}

		// 角度が一番近い 8 方向
		public static DIRECTION CalcHeadToward(POINT from, POINT to)
		{
			return Nearest8(to.x - from.x, to.y - from.y);
		}

		public static DIRECTION calcDirection4(POINT from, POINT to)
		{
			int dx = to.x - from.x, dy = to.y - from.y;
			// Ties go to the horizontal axis, so (3,-3) gives east.
			if (Math.Abs(dx) >= Math.Abs(dy))
				return CalcAdjoinDirection(Math.Sign(dx), 0);
			return CalcAdjoinDirection(0, Math.Sign(dy));
		}

		private static DIRECTION Nearest8(float dx, float dy)
		{
			if (dx == 0 && dy == 0)
				return DIRECTION.NONE;
			// 北を 0 に時計回り 45 度刻み
			int step = (int)Math.Round(Math.Atan2(dx, -dy) / (Math.PI / 4));
			return DIRECTION.NORTH.Rotate(step);
		}

		public static int ConvDirectionToIndex(DIRECTION dir)
		{
			// Gives -1 for any value not in dir8, such as NONE.
			return Array.IndexOf(dir8, dir);
		}

		// 正面と斜め前の vec8 の行。方向でなければ null
		public static int[] ConvDirectionToIndexStraight(DIRECTION dir)
		{
			int i = ConvDirectionToIndex(dir);
			return i < 0 ? null : visibility8[i];
		}

		public static POINT CalcAddDirection(int x, int y, DIRECTION dir)
		{
			return new POINT(x, y) + dir;
		}

		// 縦横斜めの一直線上なら距離、そうでなければ 0
		public static int CalcRayLine(POINT from, POINT to)
		{
			int dx = Math.Abs(to.x - from.x), dy = Math.Abs(to.y - from.y);
			// Straight or diagonal lines give the step count: (0,0) to (3,3) is 3, (0,0) to (2,3)
			// is 0, and the same point is also 0.
			if (dx == 0 || dy == 0 || dx == dy)
				return Math.Max(dx, dy);
			return 0;
		}

		// "2468" のようなテンキーの数字の並び
		public static DIRECTION[] Conv10KeyStringToDirections(string keys)
		{
			var list = new System.Collections.Generic.List<DIRECTION>();
			foreach (char c in keys ?? string.Empty)
			{
				// Other characters and 5 are skipped, so "2a5x8" gives south then north, and null
				// gives an empty array.
				if (c >= '1' && c <= '9' && c != '5')
					list.Add(tenkeyDirection[c - '0']);
			}
			return list.ToArray();
		}

		public static byte Conv10KeyStringToBit(string keys)
		{
			byte bit = 0;
			foreach (DIRECTION d in Conv10KeyStringToDirections(keys))
				bit |= (byte)d;
			return bit;
		}
	}
}
