/*
 * Holds a user's PVP state: party fang-id arrays, grade, points, challenge count and league
 * rankings. Initialize must run first, because GetParty and DpNow read the parent UserData it
 * stores. Dp and LastDpChangedAt are aliases of Cp and LastCpChangedAt, so both names share one
 * value. DpNow regenerates the challenge count from elapsed server time without writing it back.
 * SaveParty sends Parties and CurrentParty to the server and returns an observable that signals on
 * response.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using static Quest;
using System;
using SLua;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;
using UniRx;

// PVP のデータ
// ユーザーデータの一部

[CustomLuaClass]
public class UserPvp : PellevoLib.CS.Singleton<UserData>
{
		public const int DpMax = 3; // 今は3固定っぽい
	
		public const int PartyMax = 5;
		
		UserData user; // 親参照
	
		/// <summary>パーティセットパーティ</summary>
		public long[][] Parties;

	
		/// <summary>現在参加しているパーティ番号</summary>
		public int CurrentParty;

	
		/// <summary>現在の所属ランク</summary>
		public int Grade;
	
		/// <summary>歴代の最高ランク</summary>
		public int BestGrade;

		/// <summary>現在のポイント</summary>
		public int Point;

		// 挑戦回数。覚え方が面倒くさいのでCPにした
		public int Dp
		{
				set { Cp = value; }
				get { return Cp; }
		}

		/// <summary>挑戦回数回復は、かつDPの部分にも同じ処理をしてる</summary>
		public int Cp;

		/// <summary>挑戦回数回復は、かつDPの部分にも同じ処理をしてる</summary>
		public DateTime LastCpChangedAt;

		public DateTime LastDpChangedAt
		{
				set { LastCpChangedAt = value; }
				get { return LastCpChangedAt; }
		}

		/// <summary>
		/// 現在のランキング
		/// </summary>
		public List<PvpLeagueRanking> Rankings;
		
		public PvpGrade GradeClass
		{
				// Grade is used directly as a zero-based index into PvpGrade.List, so a value out
				// of range throws.
				get { return PvpGrade.List[Grade]; }
		}

		public void Initialize(UserData _user, JToken json)
		{
			user = _user;
			// If the "rankings" key is missing, an empty array is used, so Rankings starts as an
			// empty list rather than null.
			Rankings = JsonUtil.Deserialize<List<PvpLeagueRanking>>((JsonExtension.GetOrDefault<JArray>(json, "rankings", new JArray()))); // ここでランキングも取ってくる
		}
		
		
		/// <summary>
		/// 各パーティの牙リスト
		/// </summary>
		public List<List<MonsterFang>> EquipFangSets			
		{
				get
				{
						var list = new List<List<MonsterFang>>();

						// Each party gives one list of fangs, with a null entry for each empty
						// slot.
						for (var i = 0; i < Parties.Length; i++)
								list.Add(GetParty(i).ToList());

						return list;
				}
		}

		public MonsterFang[] GetParty(int n)
		{
				return Parties[n].Select(fangId => {
						// A zero id marks an empty slot and yields null without searching
						// user.Fangs.
						if (fangId == 0) return null;
						return user.Fangs.Find(f => f.Id == fangId);
				}).ToArray();
		}

		/// <summary>
		/// サーバーから取得した新しいランキング情報で更新
		/// 戻り値は、以前のリーグ情報（リーグID・順位・ポイント）が格納された配列
		/// </summary>
		public PvpLeagueRanking[] UpdateRankings(IEnumerable<PvpLeagueRanking> newRankings)
		{
				// 以前の情報を切り取る
				var oldRankings = Rankings.FindAll(r => newRankings.Any(r2 => r.Id == r2.Id)).ToArray();
				// Entries are matched by Id. For example, with current ids {1,2} and new ids
				// {2,3}, the old entry 2 is returned and Rankings becomes 1, new 2, 3.
				Rankings.RemoveAll(r => newRankings.Any(r2 => r.Id == r2.Id));

				// 新しい情報を入れ込む
				Rankings.AddRange(newRankings);

				return oldRankings;
		}

		/// <summary>
		/// 挑戦回数
		/// </summary>
		public int DpNow
		{
				get
				{
						// At or above the cap, the stored value is returned unchanged, even if it
						// exceeds DpMax.
						if (Dp >= DpMax)
								return Dp;
						
						var dpTime = (user.ServerNow - LastDpChangedAt).TotalSeconds;
						
						// If the server clock is behind the last change, no regeneration is
						// counted.
						if (dpTime < 0)
								return Dp;
						
						// With Dp 1, 600 seconds per point and 900 seconds elapsed, this gives 1 +
						// 1.5 = 2.5, which truncates to 2. With 1500 seconds elapsed it is capped
						// at 3.
						return (int)Math.Min(DpMax, Dp + dpTime / Configure.GetInt("Home.RegainDpPerSec"));
				}
		}
		
		/// <summary>
		/// DP回復までの残り秒数
		/// DPが3以上の場合は0
		/// DPが3未満の場合は sec
		/// </summary>
		public int DpRestSeconds
		{
				get {
						var now = DateTime.Now;
						var regainAt = LastDpChangedAt.AddSeconds(Configure.GetInt("Home.RegainDpPerSec") * (DpMax - Dp)); // 次回のDP回復時刻
						// Unlike DpNow, this uses DateTime.Now. With Dp 1, 600 seconds per point
						// and 700 seconds elapsed, full recovery is 500 seconds away, and 500 %
						// 600 = 500. At Dp 3 it returns 0.
						return (int) Math.Max(0, (regainAt - now).TotalSeconds) % Configure.GetInt("Home.RegainDpPerSec");
				}
		}

		/// <summary>
		/// SPで使用したパーティを保存する
		/// </summary>
		public UniRx.IObservable<Unit> SaveParty()
		{
				var subject = new Subject<Unit>();
				
				var param = new JObject();
				param["ids"] = JToken.FromObject(Parties);
				param["current_party"] = CurrentParty;
				// The subject emits one Unit and completes only inside the response callback, so
				// nothing is emitted if that callback never runs.
				MonoAutoSingleton<WebApiManager>.instance.Request("pvp/set_parties", param, res => {
					subject.OnNext(Unit.Default);
					subject.OnCompleted();
				}, null);

				return subject.AsObservable();
		}
}
