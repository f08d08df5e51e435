/*
 * Draws one quest entry in a list. Setting Quest marks the entry dirty, and LateUpdate calls
 * Redraw every frame. Redraw rebuilds the widgets only once per change: the title, progress from
 * the user's stat, a frame colour by kind, the achieved and new marks, the reward icon and count,
 * and the object name.
 */
using UnityEngine;
using PellevoLib.CS;

public class QuestItemManager : MonoBehaviour
{
	public UISprite backgroundSprite;
	public UILabel itemName;
	public UISprite itemImage;
	public UISprite rewardSprite;
	public UILabel rewardNum;
    public UILabel bottomLabel;
    public UISprite bottomPanel;
	public UISprite achievedMark;
	public GameObject newMark;

    private Quest quest;
    private bool dirty = true;

    public Quest Quest
    {
        get { return quest; }
        set
        {
            dirty = true;
            quest = value;
        }
    }

	/// <summary>
	/// Running in LateUpdate shows a change to Quest by the end of the same frame.
	/// </summary>
	void LateUpdate()
	{
		Redraw ();
	}

	void Redraw()
	{
		if (!dirty) {
			return; 
		}

		if (quest != null) {
            var user = Singleton<UserData>.Instance;
			itemName.text = quest.Title;

            // With stat 3 and CondNum 5 the label reads 達成度: 3/5, and at 5 or more it reads 達成！;
            // an empty CondStat leaves the label unchanged.
            if (!string.IsNullOrEmpty(quest.CondStat)) {
                if (user.GetStatNum(quest.CondStat) >= quest.CondNum) {
                    bottomLabel.text = "達成！";
                } else {
                    bottomLabel.text = "達成度: " + user.GetStatNum (quest.CondStat) + "/" + quest.CondNum;
                }
            }

			// The UIButton is taken from this GameObject, and its normalSprite is set with the
			// background so the button's normal state shows the same frame.
			var button = GetComponent<UIButton> ();

            // Beginner quests are yellow and daily quests red; other kinds are purple when
            // CondStat is "mission_clear", else blue.
            switch (quest.Kind) {
				case "beginner":
				backgroundSprite.spriteName = "frame_mission_yellow";
				button.normalSprite = "frame_mission_yellow";
				bottomPanel.color = new Color (0.6f, 0.5f, 0.05f);
				break;

				case "daily":
				backgroundSprite.spriteName = "frame_mission_red";
		 		button.normalSprite = "frame_mission_red";
				bottomPanel.color = new Color (0.7f, 0.2f, 0.0f);
				break;

				default:
                if (quest.CondStat == "mission_clear")
                {
					backgroundSprite.spriteName = "frame_mission_purple";
					button.normalSprite = "frame_mission_purple";
					bottomPanel.color = new Color (0.3f, 0.1f, 0.5f);
				} else {
					backgroundSprite.spriteName = "frame_mission_blue";
					button.normalSprite = "frame_mission_blue";
					bottomPanel.color = new Color (0.1f, 0.1f, 0.7f);
				}
				break;
			}

			if (quest.Status == QuestStatus.Achieved || quest.Status == QuestStatus.Given) {
				achievedMark.gameObject.SetActive (true);
				var rot = achievedMark.GetComponent<TweenRotation> ();
				// The mark shows for Achieved and Given, but the rotation only runs for Achieved;
				// ResetToBeginning restarts it from its start.
				rot.enabled = (quest.Status == QuestStatus.Achieved);
				rot.ResetToBeginning ();
			} else {
				achievedMark.gameObject.SetActive (false);
			}

			newMark.gameObject.SetActive (quest.Status == QuestStatus.Found);

            if (quest.Reward != null) {
                var rewardInfo = quest.Reward.GetDisplayInfo ();
                rewardSprite.atlas = rewardInfo.atlas;
                rewardSprite.spriteName = rewardInfo.spriteName;
                // A count of 3 shows "x3", while 1 or less shows nothing.
                if (rewardInfo.num > 1) {
                    rewardNum.text = "x" + rewardInfo.num;
                } else {
                    rewardNum.text = string.Empty;
                }
            } else {
                // Clears the atlas and count so a reused entry shows no earlier reward.
                rewardSprite.atlas = null;
                rewardNum.text = string.Empty;
            }

			// Renames the GameObject, e.g. Id 12 gives "Quest:12".
			this.name = "Quest:" + quest.Id;
		}

		dirty = false;
	}
}
