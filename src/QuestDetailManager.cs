/*
 * Shows the details of one quest in a frame window. OnFrameStart takes the quest from the frame
 * parameter and draws the title, description, given mark, jump button and reward once through the
 * dirty flag. When the frame activates on an Achieved quest, a completion effect plays with the
 * screen locked. When the effect's animation finishes, the window asks the server to give the
 * reward. On the response it marks the quest Given, flags the user's quest data as changed and
 * forces a home refresh.
 */
using UnityEngine;
using System;
using UniRx;
using PellevoLib.CS;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class QuestDetailManager : FrameWindowBase
{
	public UILabel titleLabel;
	public UISprite itemImage;
	public UISprite rewardSprite;
	public UILabel rewardLabel;
	public UISprite achievedMark;
	public UISprite buttonJump;
	public UISprite buttonLight;
	public UILabel descLabel;
	/// <summary>
	/// Starts true so the first Redraw draws; the Quest setter sets it again so a new quest is
	/// redrawn.
	/// </summary>
	private bool dirty = true;

	private Quest quest;
	public Quest Quest {
		get {
			return this.quest;
		}
		set {
			dirty = true;
			this.quest = value;
		}
	}

	public override void OnFrameStart(FrameOption opt)
	{
		opt.Background = "home";
		opt.HeaderTitle = "ミッション";
		opt.HeaderDesc = "ミッションの詳細";

		// The cast throws InvalidCastException if Param holds another type; the setter marks the
		// window dirty so the Redraw below draws.
		Quest = (Quest) opt.Param;
		Redraw ();
	}

    public override void OnFrameActivate()
    {
        if(quest.Status == QuestStatus.Achieved){
            ShowQuestAchievedEffect();
        }
    }

    void ShowQuestAchievedEffect()
    {
        // Effect 0 selects the short effect; any other value selects the combined name joined by
        // '#'.
        var effectName = quest.Effect == 0 ? "Effect188_QuestAchieved" : "Effect188_QuestAchieved#Effect188_QuestAchievedLong";

        // The effect waits 0.4 seconds, then loads and attaches the prefab and waits for its
        // animation to finish; Take(1) ends the sequence after the first finish, so the reward
        // request is sent once.
        Observable.Return(Unit.Default)
            .Delay(TimeSpan.FromSeconds(0.4))
            .SelectMany(_ => ResourceCache.Create<GameObject>(effectName))
            .SelectMany(obj => {
                // SetParent with false keeps the prefab's local values relative to this window
                // before it is placed 500 units down.
                obj.transform.SetParent(gameObject.transform, false);
                obj.transform.localPosition = new Vector3(0, -500);

                return obj.GetComponent<AnimationExtension>().OnFinished.AsObservable();
            })
            .Take(1)
            .ScreenLock()
            .Subscribe(_ => {
                var opt = new JObject ();
                opt ["quest_id"] = quest.QuestId;
                opt ["id"] = quest.Id;

                // The quest is switched to Given locally in the response callback, so nothing
                // changes if no response arrives.
                WebApiManager.instance.Request ("quests/give_reward", opt, (JToken res) => {
                    quest.Status = QuestStatus.Given;
                    Singleton<UserData>.Instance.QuestChanged = true;

                    MonoSingleton<HomeManager>.instance.UpdateUserAllForce();
                });
            });
    }

    void ShowPresentOpenEffect()
    {
        WindowManager.LockScreen ();
        ResourceCache.Create<GameObject>("Effect187_PresentOpen")
            .Delay(TimeSpan.FromSeconds(3.0))
            .Subscribe(obj => {
                obj.transform.parent = this.gameObject.transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = new Vector3(0, -600);

                Observable.Return(Unit.Default)
                    .Delay(TimeSpan.FromSeconds(3.0))
                    .Subscribe(_ => {
                        WindowManager.UnlockScreen ();
                        UnityEngine.Object.Destroy(obj);
                    });
            });
    }

	private void Redraw()
	{
		// Skips all widget work until Quest is set again.
		if (!dirty) {
			return;
		}

		// A null quest leaves every widget as it was but still clears the dirty flag.
		if (quest != null) {
			this.titleLabel.text = quest.Title;
			this.descLabel.text = quest.Desc;

			if (quest.Status == QuestStatus.Given) {
				achievedMark.gameObject.SetActive (true);
			} else {
				achievedMark.gameObject.SetActive (false);
			}

			bool show = true;

			if (string.IsNullOrEmpty (quest.Url)) {
				show = false;
			}

			// With a non-empty Url and Status Given, the button stays only if JumpAnytime is true;
			// an Achieved quest always hides it.
			if ((!quest.JumpAnytime && quest.Status == QuestStatus.Given) ||
			    quest.Status == QuestStatus.Achieved) {
				show = false;
			}

			if (!show) {
				buttonJump.gameObject.SetActive (false);
			} else {
				buttonJump.gameObject.SetActive (true);
			}

			// Without a reward, the reward sprite and label keep their earlier contents.
			if (quest.Reward != null) {
				var rewardInfo = quest.Reward.GetDisplayInfo ();
				rewardSprite.atlas = rewardInfo.atlas;
				rewardSprite.spriteName = rewardInfo.spriteName;
				rewardLabel.text = rewardInfo.itemName;
			}
		}

		dirty = false;
	}

	public void OnCloseClick()
	{
		SoundManager.PlaySE("button_on");
		WindowManager.PopFrame ();
	}

	public void OnJumpClick()
	{
		SoundManager.PlaySE("button_on");
		MonoSingleton<HomeManager>.instance.OpenUrl (quest.Url);
	}
}
