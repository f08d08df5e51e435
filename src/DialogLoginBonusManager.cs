/*
 * Plays the login bonus sequence as a coroutine. It waits until IsReady is true and then 1.5
 * seconds more. Next it runs the Lua hook if one is defined, or queues the default fairy messages.
 * After the fairy dialog closes, it shows each bonus in turn and then turns on the Next button.
 * Whoever opens the dialog fills Bonuses, the reward texts and IsNextNewSheet beforehand; they are
 * read only after the IsReady wait ends.
 */
using Newtonsoft.Json.Linq;
using SLua;
using System;
using System.Collections;
using System.Collections.Generic;
using PellevoLib.CS;
using UnityEngine;
using UniRx;

[CustomLuaClass]
public class DialogLoginBonusManager : MonoBehaviour {

    public LoginBonusResult.BonusElement[] Bonuses;
    public bool IsNextNewSheet = false;

    public bool IsReady = true;

    public string today_reward = string.Empty;
    public string next_reward = string.Empty;

    // Use this for initialization
    IEnumerator Start() {
        while (!IsReady) {
            yield return null;
        }
        yield return new WaitForSeconds(1.5f);

		var hook_name = "Hooks.PlayFairyLoginBonus"; 
		if (ScriptMachine.Instance.HasFunction(hook_name))
		{
			ScriptMachine.Instance.Execute(hook_name);
			yield return null;
		}
		else
		{
			//デフォルトのフェアリーセリフを表示。
			HomeManager.Instance.fairyDialog.ClearMessage ();
			// The message count comes from configuration and defaults to 2. Keys run from index 0
			// on the LOGIN_BONUS_NEW or LOGIN_BONUS prefix, and each message has its
			// %%%today_reward%%% and %%%next_reward%%% placeholders filled in.
			for (int i = 0; i < Configure.GetInt ("FairyLoginBonusMessage", 2); i++) {
				string message = StringManager.GetString ("Fairy:" + ( this.IsNextNewSheet ? "LOGIN_BONUS_NEW" : "LOGIN_BONUS") + i);
				message = message.Replace ("%%%today_reward%%%", this.today_reward);
				message = message.Replace ("%%%next_reward%%%", this.next_reward);
				HomeManager.Instance.fairyDialog.AddMessage (message);
			}
			HomeManager.Instance.fairyDialog.Play (true, true, true, false, false, true);
			yield return null;
		}

		// This wait covers both branches: the hook or the default messages are expected to bring
		// up the fairy dialog, and the bonuses only start after it is no longer active in the
		// hierarchy.
		while (HomeManager.Instance.fairyDialog.gameObject.activeInHierarchy) {
			yield return null;
		}

		HomeManager.Instance.fairyDialog.ClearMessage ();
        int count = 0;
        // The hidden template child is cloned once for each bonus and placed beside it under the
        // same parent.
        GameObject original = gameObject.transform.FindChild("Dialog(Reward)Base").gameObject;
        foreach (var reward in Bonuses) {
            GameObject bonus = null;
            var isWaiting = true;

            var info = reward.Action.GetDisplayInfo();
            // Bonuses with no display info are skipped without raising count, so clone names stay
            // consecutive.
            if (info == null) continue;

            // A per-loop copy of count is used because the lambda may run after count has moved
            // on.
            var nowCount = count;
            ResourceCache.Load<GameObject>(reward.AtlasName).Subscribe(atlas =>
            {
                bonus = Instantiate(original) as GameObject;
                bonus.transform.parent = original.transform.parent;
                bonus.transform.localScale = Vector3.one;
                bonus.transform.localPosition = original.transform.localPosition;
                bonus.name = "bonus" + nowCount;

                bonus.GetComponent<DialogRewardManager>().labelReward.text = reward.Name;
                var image = bonus.GetComponent<DialogRewardManager>().spriteReward;
                image.atlas = atlas.GetComponent<UIAtlas>();
                image.spriteName = reward.SpriteName;
                bonus.SetActive(true);
                isWaiting = false;
                SoundManager.PlaySE("202_rankup");
            });
            while (isWaiting) yield return null;
            if (bonus != null) {
                while (bonus.activeInHierarchy) yield return null;
            }
            count++;
        }
        gameObject.transform.FindChild("Button (Next)").gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update () {
	}
}
