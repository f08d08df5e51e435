/*
 * Setting item fills the row's date, opponent and result labels and tags the replay button.
 */
using UnityEngine;

/// <summary>
/// デュエル履歴の1行。リプレイボタンの名前に記録の Id を入れ、PvpHistoryManager.OnReplayClick が読む。
/// </summary>
public class PvpHistoryItemManager : MonoBehaviour {
	public UILabel labelDate;
	public UILabel labelName;
	public UILabel labelResult;
	public GameObject buttonReplay;

	PvpHistory history;

	public PvpHistory item {
		get { return history; }
		set {
			history = value;
			labelDate.text = value.CreatedAt.ToString("yyyy/MM/dd HH:mm");
			var users = value.Data.Users;
			// With fewer than two users, the opponent name is blank.
			labelName.text = (users.Count > 1) ? users[1].Name : string.Empty;
			labelResult.text = (value.Winner == 0) ? "WIN" : "LOSE";
			buttonReplay.name = "Replay:" + value.Id;
		}
	}
}
