/*
 * Ten single-bit filters on bits 0 to 9; All combines them into 1023, and ATTRIBUTE_FIRE equals
 * Fire, which is 16.
 */
using System;

/// <summary>
/// ファングの絞り込み（ビット集合）。下位がその他のフィルタ、ATTRIBUTE_FIRE から上が属性フィルタ。
/// </summary>
[Flags]
public enum FilterKey
{
	Exp = 1 << 0,
	Gold = 1 << 1,
	Merge = 1 << 2,
	Other = 1 << 3,

	Fire = 1 << 4,
	Water = 1 << 5,
	Tree = 1 << 6,
	Light = 1 << 7,
	Dark = 1 << 8,
	None = 1 << 9,

	ATTRIBUTE_FIRE = Fire,
	All = Exp | Gold | Merge | Other | Fire | Water | Tree | Light | Dark | None,
}
