/*
 * Holds one PVP battle record as deserialized from the server, keyed by Id for the shared cache.
 * HistoryData carries each user's party and rank before and after the battle.
 */
using System;
using System.Collections.Generic;
using SLua;

/// <summary>
/// PVPの対戦記録。サーバーの pvp/battle・pvp/histories が返す history をそのまま読む。
/// </summary>
[CustomLuaClass]
public class PvpHistory : RecordCacheItem
{
	/// <summary>読んだ記録の共有キャッシュ</summary>
	public static RecordCache<PvpHistory> Cache = new RecordCache<PvpHistory>();

	/// <summary>
	/// Id is a long to match RecordCacheItem.GetId, the cache key.
	/// </summary>
	public long Id;
	public int UserId;
	public int TargetId;
	/// <summary>勝者の Users の番号（0 は自分）</summary>
	public int Winner;
	public DateTime CreatedAt;
	public HistoryData Data;

	public long GetId()
	{
		return Id;
	}

	/// <summary>
	/// 対戦の中身。Users[0] が自分、Users[1] が相手。
	/// </summary>
	public class HistoryData
	{
		/// <summary>記録したときのデータ版。pvp_version より古いものはリプレイできない</summary>
		public int Version;
		public bool IsFirstPromote;
		/// <summary>
		/// Users starts as an empty list, so a record without a users key still reads as empty.
		/// </summary>
		public List<UserInfo> Users = new List<UserInfo>();
	}

	public class UserInfo
	{
		public int Id;
		public string Name;
		public List<MonsterFang> Fangs = new List<MonsterFang>();
		public List<MonsterFang> FangsAfter = new List<MonsterFang>();
		public int Grade;
		public int Point;
		public int GradeAfter;
		public int PointAfter;
	}
}
