/*
 * Shows and stores the mission notification setting as a pair of ON/OFF buttons, with only one of
 * them active at a time.
 */
using UnityEngine;
using UniRx;

public class MissionNotifyDialogManager : MonoBehaviour {
    public GameObject notifyButtonON;       // ON色
    public GameObject notifyButtonOFF;      // OFF色

	// Use this for initialization
	void Start () {
	}

    void OnEnable()
    {
        // The saved flag defaults to on when never set, and is read again each time the object is
        // enabled.
        if (PellevoLib.CS.PlayerPrefs.GetBool("notification_mission", true))
        {
            notifyButtonON.SetActive(true);
            notifyButtonOFF.SetActive(false);
        }
        else
        {
            notifyButtonON.SetActive(false);
            notifyButtonOFF.SetActive(true);
        }
    }

	// Update is called once per frame
	void Update () {
	
	}

    public void OnPushOn()
    {
        notifyButtonON.SetActive(true);
        notifyButtonOFF.SetActive(false);

        // Flush writes the choice to storage right away.
        PellevoLib.CS.PlayerPrefs.SetBool("notification_mission", true);
        PellevoLib.CS.PlayerPrefs.Flush();
    }

    public void OnPushOff()
    {
        notifyButtonON.SetActive(false);
        notifyButtonOFF.SetActive(true);

        PellevoLib.CS.PlayerPrefs.SetBool("notification_mission", false);
        PellevoLib.CS.PlayerPrefs.Flush();
    }
}
