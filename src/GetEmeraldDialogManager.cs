/*
 * Runs the invite-code reward dialog. Start fills the reward and limit placeholders once. Update
 * polls the user's invite info every frame to choose between the enter-code button and a done
 * label, and to refresh the usage count.
 */
using UnityEngine;

public class GetEmeraldDialogManager : MonoBehaviour
{
    public UILabel labelEnterGet;
    public UILabel labelReviewGet;
    public UILabel labelDoneEnterCode;
    public UILabel labelDoneAllEnterCode;
    public UILabel labelCodeRest;
    public GameObject buttonEnterCode;

    int restCount = -1;

    void Start()
    {
        var invite_info = PellevoLib.CS.Singleton<UserData>.Instance.InviteInfo;
        // Adding the number to string.Empty turns it into text. Because Start runs only once,
        // later reward changes don't reach these labels.
        labelEnterGet.text = labelEnterGet.text.Replace("%%reward%%", string.Empty + invite_info.RewardEmerald);
        labelReviewGet.text = labelReviewGet.text.Replace("%%reward%%", string.Empty + invite_info.RewardEmerald);
        labelDoneAllEnterCode.text = labelDoneAllEnterCode.text.Replace("%%limit%%", string.Empty + invite_info.Limit);
    }

    void Update()
    {
        var invite_info = PellevoLib.CS.Singleton<UserData>.Instance.InviteInfo;
        // Reaching the limit takes precedence over the daily check. Only the last branch hides the
        // daily label again, and none of the branches hides the limit label.
        if (invite_info.InvitedCount >= invite_info.Limit)
        {
            buttonEnterCode.SetActive(false);
            labelDoneAllEnterCode.gameObject.SetActive(true);
        }
        else if (invite_info.UsedInToday)
        {
            buttonEnterCode.SetActive(false);
            labelDoneEnterCode.gameObject.SetActive(true);
        }
        else
        {
            buttonEnterCode.SetActive(true);
            labelDoneEnterCode.gameObject.SetActive(false);
        }

        // restCount starts at -1, so the label is written on the first frame unless InviteCount is
        // also -1; after that it is rewritten only when the count changes.
        if (restCount != invite_info.InviteCount)
        {
            restCount = invite_info.InviteCount;
            labelCodeRest.text = string.Empty + restCount + "回使用";
        }
    }

    public void OnClose(){
      SoundManager.PlaySE("button_on");
      gameObject.SetActive(false);
      AndroidBackKeyManager.Pop();                    // Android BackKey Pop
    }

    public void OnOpen(){
      SoundManager.PlaySE("button_on");
      gameObject.SetActive(true);
      AndroidBackKeyManager.Push(gameObject, "OnClose");            // Android BackKey Push
    }
}
