/*
 * Defines master-data record types and a generic cache of records keyed by id. RecordCache adds
 * items either from a sequence, keyed by each item's GetId(), or from a dictionary, keyed by its
 * int key. Null items are skipped, and a later item with the same id overwrites the earlier one.
 * PvpLeague and PvpUnificationRule keep static dictionaries keyed by id, and PvpGrade keeps a
 * static array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static Quest;
using UnityEngine;
using SLua;

/// <summary>
/// マスターデータへのキャッシュ参照機能
/// </summary>
[CustomLuaClass]
public class RecordCache<T> where T : RecordCacheItem
{
	public Dictionary<long, T> Cache = new Dictionary<long, T>();

	public T Get(long id)
	{
		return Cache.Get(id);
	}
	public T this[long id]
	{
		get { return Cache.Get(id); }
	}
	public void Add(IEnumerable<T> list)
	{
		foreach (var t in list)
			if(t != null)
				Cache[t.GetId()] = t;
	}
	
	/// <summary>
	/// This uses the dictionary key rather than GetId(), so an item is cached under its key even
	/// when its own id differs.
	/// </summary>
	public void Add(IDictionary<int, T> dict)
	{
		foreach (var t in dict)
			if(t.Value != null)
				Cache[t.Key] = t.Value;
	}
}

[CustomLuaClass]
public class PvpLeague
{
		public static Dictionary<int, PvpLeague> Dict;
	
		public int Id;
		public string Name;
		public int Season;
}

/// <summary>
/// PVPリーグの順位
/// </summary>
[CustomLuaClass]
public class PvpLeagueRanking
{
		public long Id;
		public int UserId;
		public int PvpLeagueId;
		public int Season;
		public int Point;
		public int Rank;
		public DateTime EnabledAt;
		public DateTime DisabledAt;

		public PvpLeague League
		{
				// This throws NullReferenceException if Dict is unassigned and
				// KeyNotFoundException if PvpLeagueId is absent; there is no fallback.
				get { return PvpLeague.Dict[PvpLeagueId]; }
		}
}

[CustomLuaClass]
public class PvpGrade
{
	public static PvpGrade[] List;

	public long Id;
	public string Name;
	public int Plate;
	public int PromotePoint;
	public int DepromotePoint;
	
	public UserData.PresentCommand Reward;
	public String RewardDesc;
}

/// <summary>
/// PVPマージルール
/// マージというより、テーブルを置き換えるルール
/// </summary>
[CustomLuaClass]
public class PvpUnificationRule
{
		public static Dictionary<int, PvpUnificationRule> Dict;

		public int Id;
		public string Name;
		public string Cond;
		public int PvpSoulNo;
		public string Effect; 
		public int OverrideId;
		public bool Anywhere;

		public override string ToString()
		{
				return $"{Id} Name:{Name} Cond:{Cond} PvpSoulNo:{PvpSoulNo} Effect:{Effect} OverrideId:{OverrideId} Anyware:{Anywhere}";
		}
}
