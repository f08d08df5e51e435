/*
 * Fills a PvP league dialog from a ranking, with the league name as header and the points and rank
 * as labels, then lets Hooks.OnSetPvpEvent adjust it. OnClose closes it through DialogManager.
 */
using UnityEngine;
using SLua;

[CustomLuaClass]
public class DialogPvpEventsManager : MonoBehaviour {
	public UILabel labelHeader;
	public UILabel labelMessage;
	
	
	public UILabel labelPoint;
	public UILabel labelRank;
	public UILabel labelRankName;
	public UILabel labelEventDate;
	
	public PvpLeagueRanking pvplr;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetEvent(PvpLeagueRanking eve)
	{
		pvplr = eve;
		
		labelHeader.text = eve.League.Name;

		// Point 120 and Rank 3 show as "現在のポイント 120pt" and "3位".
		labelPoint.text = "現在のポイント " + eve.Point + "pt";
		labelRank.text = eve.Rank + "位";
		
		ScriptMachine.Instance.ExecuteSafe ("Hooks.OnSetPvpEvent", new object[] { gameObject } );
	}
	
	public void OnClose()
	{
		DialogManager.Close();
	}
}
