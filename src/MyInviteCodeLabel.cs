/*
 * Each time it is enabled, it shows the user's invite ID upper-cased on its UILabel.
 */
using UnityEngine;

using Singleton = PellevoLib.CS.Singleton<UserData>;

public class MyInviteCodeLabel : MonoBehaviour {
    void OnEnable() {
        GetComponent<UILabel>().text = Singleton.Instance.InviteId.ToUpper();
    }
}
