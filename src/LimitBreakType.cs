/*
 * Holds per-step Hp, Attack and Defense increments whose running totals come from the Table
 * methods. It also holds four item arrays that OnDeserialized gathers into the jagged Items array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Text;
using System.Runtime.Serialization;

public class LimitBreakType
{
	public static Dictionary<string, LimitBreakType> Dict;

	ObscuredString _Id;
	public string Id {
		get {return _Id; }
		set { _Id = value; }
	}

	ObscuredString _Name;
	public string Name {
		get {return _Name; }
		set { _Name = value; }
	}

	public int[] Hp;

	public int[] Attack;

	public int[] Defense;

	public int[][] Items;
	public int[] Items0;
	public int[] Items1;
	public int[] Items2;
	public int[] Items3;
	/// <summary>
	/// Sums the first n entries, so Hp {10,20,30} gives HpTable(2) = 30; n of 0 or less gives 0,
	/// and n past the end sums the whole array.
	/// </summary>
	public int HpTable(int n)
	{
		return Hp.Take(n).Sum();
	}
	public int AttackTable(int n)
	{
		return Attack.Take(n).Sum();
	}
	public int DefenseTable(int n)
	{
		return Defense.Take(n).Sum();
	}

    public override string ToString()
    {
        // 自分の値を一行に表示する
        StringBuilder result = new StringBuilder();
        result.Append("Id:").Append(Id).Append(" Name:").Append(Name);
        result.Append(" Hp:").Append(String.Join(",", Array.ConvertAll(Hp, (value) => value.ToString())));
        result.Append(" Attack:").Append(String.Join(",", Array.ConvertAll(Attack, (value) => value.ToString())));
        result.Append(" Defense:").Append(String.Join(",", Array.ConvertAll(Defense, (value) => value.ToString())));
        // Separates item groups with slashes and values within a group with commas, e.g. 1,2/3.
        result.Append(" Items:").Append(String.Join("/", Array.ConvertAll(Items, (values) => String.Join(",", Array.ConvertAll(values, (value) => value.ToString())))));
        return  result.ToString();
    }

	[OnDeserialized]
    void OnDeserialized(StreamingContext context)
    {
       // Items is assembled only here, holding the four source arrays in order 0 to 3.
       Items = new int[][] { Items0, Items1, Items2, Items3 };
    }
}
