/*
 * Keeps a list of at most two teams keyed by teamNo, created on demand and removable by object or
 * by number.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RoguePVP
{
	
	// ====================================
	// チーム
	// ====================================
	public class Teams
	{
		const int MAX_TEAM = 2;
		
		List<Team> teamlist;
		
		public Teams ()
		{
			teamlist = new List<Team>();
			Initialze();
		}
		
		//初期化
		public void Initialze ()
		{
			teamlist.Clear();
		}
		
		//チームを追加
		public Team Add (int teamNo)
		{
			// A repeated teamNo returns the team already in the list, so duplicates are never
			// added; a new number beyond MAX_TEAM logs "TEAM MAX" and returns null.
			Team find = teamlist.Find (delegate(Team dt) {
				if (dt.teamNo == teamNo) {
					return true;
				}
				return false;
			});
			
			//チームデータがない
			if (find == null) {
				if (teamlist.Count >= MAX_TEAM) {
					Debug.Log("TEAM MAX");
					return null;
				}
				Team temp = new Team(teamNo);
				teamlist.Add (temp);
				return temp;
			}
			
			//チームデータがあった
			return find;
		}
		
		//チームを削除
		public void Remove(Team obj)
		{
			teamlist.Remove(obj);
		}
		
		//チームを削除
		public void Remove (int teamNo)
		{
			// Removes every team with this number, and does nothing when none match.
			teamlist.RemoveAll(delegate (Team dt) {
				if(dt.teamNo == teamNo){
					return true;
				}
				return false;
			});
		}
	}
	
	//チーム
	public class Team
	{
		public int teamNo;		//チームナンバー
	
		public Team ()
		{
		}
	
		public Team (int teamNo)
		{
			this.teamNo = teamNo;
		}
	}
}
