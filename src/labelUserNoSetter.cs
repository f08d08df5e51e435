/*
 * Every frame rewrites the attached label with the stored user number, prefixed by a grey NGUI
 * colour tag while a redirect is active.
 */
using UnityEngine;
using PellevoLib.CS;


public class labelUserNoSetter : MonoBehaviour {

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
	{
        string str = string.Empty;
        if (WebApiManager.IsRedirect)
        {
            str = "[888888]";
        }
        gameObject.GetComponent<UILabel>().text = str + PellevoLib.CS.PlayerPrefs.GetString("user_no_text", string.Empty);

	}
}
