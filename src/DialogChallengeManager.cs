/*
 * Fills a challenge dialog with one mission of a dungeon from StageDataManager. The labels show
 * the area name and description, the mission text, its reward, the no-continue flag and whether
 * the mission is cleared. SetChallengeData must run first, because it stores the dungeon id, the
 * current index and the mission count. The next and previous handlers then only move that index
 * within bounds and redraw.
 */
using UnityEngine;
using PellevoLib.CS;

using UniRx;

public class DialogChallengeManager : MonoBehaviour {

	public UILabel labelDungeon;
    public UILabel labelMessage;
    public UILabel labelClear;

    public UILabel labelChallengeNo;

    public UILabel labelNoContinue;

    public GameObject buttonLeft;
    public GameObject buttonRight;

    private int dungeonId;
    private int nowIndex;
    /// <summary>
    /// Starts at 1 until SetChallengeData reads the real mission count, so the bounds checks in the
    /// button handlers never see zero.
    /// </summary>
    private int maxCount = 1;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// idx is used as given, with no range check here; an index outside the mission list fails when
    /// setData reads the mission.
    /// </summary>
    public void SetChallengeData(int dungeon_id, int idx) {
        dungeonId = dungeon_id;
        nowIndex = idx;
        maxCount = StageDataManager.Instance.dungeonDataDict[dungeon_id].mission_jobject.Count;
        setData(dungeonId, nowIndex);
    }

    void setData(int dungeon_id, int idx) {
        string area = string.Empty;
        string textDungeon = string.Empty;
        // Without area data, the dungeon label shows only a line break, because area and
        // description both stay empty.
        StageDataManager.AreaData areaData = StageDataManager.Instance.dungeonDataDict[dungeon_id].area;
        if(areaData != null)
        {
            area = "〜 " + areaData.areaName + " 〜";
            textDungeon = StageDataManager.Instance.dungeonDataDict[dungeon_id].description;
        }
		labelDungeon.text = area + "\n" + textDungeon;

        // The mission's "action" entry is read as a present command. Its description becomes the
        // reward part of the message, and a missing no_continue flag falls back to false, which
        // hides that label.
        var mission = StageDataManager.Instance.dungeonDataDict[dungeon_id].mission_jobject[idx];
        var action = mission["action"].Deserialize<UserData.PresentCommand>();
        labelMessage.text = mission.MissionJsonToString() + "すると、\n" + action.ToDescriptionString() + "をプレゼント！";
        labelNoContinue.gameObject.SetActive(mission.GetOrDefault<bool>("no_continue"));

        if (UserData.Instance.IsMissionAchieved(dungeon_id, idx)) {
            labelClear.text = "達成済み";
        } else {
            labelClear.text = "未達成";
        }

        // With several missions, the arrows appear only where a neighbour exists. Example:
        // maxCount 3, index 2 gives "No.3 / 3", shows the left arrow and hides the right one. With
        // one mission, both arrows are hidden and no total is shown.
        if(maxCount > 1) {
            labelChallengeNo.text = "No." + (nowIndex + 1) + " / " + maxCount;
            buttonLeft.SetActive(nowIndex > 0);
            buttonRight.SetActive(nowIndex < maxCount - 1);
        } else {
            labelChallengeNo.text = "No." + (nowIndex + 1);
            buttonLeft.SetActive(false);
            buttonRight.SetActive(false);
        }
    }

    /// <summary>
    /// Clamps to the last mission and redraws even when the index did not change.
    /// </summary>
    public void OnButtonNext() {
        nowIndex++;
        if(nowIndex >= maxCount) {
            nowIndex = maxCount - 1;
        }
        setData(dungeonId, nowIndex);
    }

    /// <summary>
    /// Clamps at 0, the mirror of OnButtonNext.
    /// </summary>
    public void OnButtonPrev() {
        nowIndex--;
        if(nowIndex < 0) {
            nowIndex = 0;
        }
        setData(dungeonId, nowIndex);
    }
}
