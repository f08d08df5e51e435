/*
 * Shows one button for each non-null entry of the user's custom button list. Button objects are
 * cloned from a template and kept in a pool that only grows. Each refresh first shrinks every
 * pooled button to zero scale. It then hands each entry's JSON text to a pooled button in order,
 * or to a new clone when the pool runs out.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using PellevoLib.CS;
using UnityEngine;
using UniRx;

public class CustomButtonManager : MonoSingleton<CustomButtonManager> {

    public GameObject customButtonBase;

    private List<GameObject> customButtons = new List<GameObject>();

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// count moves only on non-null entries, so buttons fill the pool from index 0 with no gaps.
    /// Example: entries [a, null, b] use pool slots 0 and 1. Pooled buttons beyond the last one
    /// used keep the zero scale set in the first loop and stay hidden.
    /// </summary>
    public void UpdateButtons() {
        var count = 0;
        foreach (var customButton in customButtons) {
            customButton.transform.localScale = Vector3.zero;
        }
        if ((UserData.Instance.CustomButtons as JArray).Count > 0) {
            foreach (var jtoken in UserData.Instance.CustomButtons) {
                if (jtoken != null) {
                    //生成されていない時は生成する
                    if (customButtons.Count < (count + 1)) {
                        // A clone is made only when the pool has no slot at index count. The
                        // template may be inactive, so each clone is switched on before SetButton
                        // is called.
                        var customButton = (GameObject)Instantiate(customButtonBase);
                        customButton.SetActive(true);
                        customButton.GetComponent<CustomButton>().SetButton(jtoken.ToString(), false);
                        customButtons.Add(customButton);
                    } else {
                        customButtons[count].GetComponent<CustomButton>().SetButton(jtoken.ToString(), false);
                    }
                    count++;
                }
            }
        }
    }
}
