/*
 * Shows a mission's text and its reward text on two assigned labels.
 */
using UnityEngine;

/// <summary>
/// ダンジョンのミッション達成の表示
/// </summary>
public class MissionClearManager : MonoBehaviour {
	public UILabel labelMission;
	public UILabel labelReward;

	/// <summary>
	/// Both labels must be assigned before this is called.
	/// </summary>
	public void SetMissionInfo(string mission, string reward) {
		labelMission.text = mission;
		labelReward.text = reward;
	}
}
