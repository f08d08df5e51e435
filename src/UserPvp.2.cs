/*
 * Holds a player's pvp state: saved parties, grade and points, rankings, and a dp gauge with its
 * refill timing. Initialize derives the read-only values from the fields and a server JSON token.
 * GetParty resolves one party to monster objects, with a fallback when no parties are saved, and
 * SaveParty posts Parties to the server.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using PellevoLib.CS;
using UnityEngine;
using UniRx;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PellevoLib.Http;

public class UserPvp : Singleton<UserData> {
	public const int DpMax = 3;
    public const int PartyMax = 5;
	public long[][] Parties;
	public int CurrentParty;
	public int Grade;
	public int BestGrade;
	public int Point;
	/// <summary>賞金首</summary>
	public int Cp;
	public DateTime LastCpChangedAt;
    public List<PvpLeagueRanking> Rankings;
	/// <summary>DP回復用ゲージ</summary>
	public int Dp;
	public DateTime LastDpChangedAt;
	public PvpGradeClass GradeClass { get; private set; }
	public MonsterFang[][] EquipFangSets { get; private set; }
	public int DpNow { get; private set; }
	public int DpRestSeconds { get; private set; }

	public void Initialize(UserData data, JToken userPvp)
	{
		var seconds = DateTime.Now.TotalSeconds();
		LastDpChangedAt = userPvp["last_dp_changed_at"].ToObjectTime();
		// One dp is regained per 900 elapsed seconds, and DpNow is capped at DpMax. For example,
		// Dp 0 with 1000 seconds elapsed gives DpNow 1 and DpRestSeconds 2700 - 1000 = 1700.
		var newDpNow = (int)(Dp + Math.Floor((seconds - DateTimeExt.ToUnixTime(LastDpChangedAt)) / 900f));
		DpNow = newDpNow < DpMax ? newDpNow : DpMax;
		var dpRestSeconds = (DpMax - Dp) * 900 - (seconds - LastDpChangedAt.TotalSeconds());
		DpRestSeconds = dpRestSeconds < 0 ? 0 : (int)dpRestSeconds;

		LastCpChangedAt = userPvp["last_cp_changed_at"].ToObjectTime();
		// Grade is 1-based, so Grade 1 reads array[0] and Grade 0 throws.
		GradeClass = Config.Get<PvpGradeClass>().array[Grade - 1];
		EquipFangSets = PvpGradeClass.EquipFangSets
			.Select(arr => arr.Select(it => it < 0 ? null : data.FangMonsters[it])
			.ToArray())
			.ToArray();
	}

	public MonsterFang[] GetParty(int index)
	{
		// Party ids are sorted ascending before lookup. If Parties is null, DataChecker.PvpParties
		// supplies level-1 monsters numbered from 1; if that is also null, an empty array is
		// returned.
		return Parties?[index]
			.OrderBy(it => it)
			.Select(id => UserData.Current.FangMonsters[id])
			.ToArray()
			?? (DataChecker.PvpParties?[index]
				?.Select((monId, i) => new MonsterFang(new Monster(monId).SetLevel(1), i + 1))
				?.ToArray()
			?? new MonsterFang[] {});
	}

	public PvpLeagueRanking[] UpdateRankings(IEnumerable<PvpLeagueRanking> newRankings)
	{
		return (Rankings = newRankings.ToList()).ToArray();
	}

	/// <summary>
	/// pvp_uses/parties_save.json
	/// </summary>
	public UniRx.IObservable<Unit> SaveParty()
	{
		return new Request("pvp_uses/parties_save.json").Add("parties", Parties).Send().Select(_ => _.Unit());
	}
}
