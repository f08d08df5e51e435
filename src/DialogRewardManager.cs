/*
 * Shows one present in a reward dialog, taking its sprite atlas, sprite name and item name from
 * its display info, then runs Hooks.OnSetReward on the dialog. It closes through DialogManager, or
 * deactivates after a button sound.
 */
using UnityEngine;
using SLua;

[CustomLuaClass]
public class DialogRewardManager : MonoBehaviour {

	public UISprite spriteReward;
	public UILabel labelReward;
	
	public UserData.Present prst;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void SetReward(UserData.Present present) {
		prst = present;
		
		UserData.PresentAction.DisplayInfo info = present.ActionInfo.GetDisplayInfo();
		
		// With no display info the labels keep their old contents, but the hook still runs.
		if (info != null) {
			spriteReward.atlas = info.atlas;
			spriteReward.spriteName = info.spriteName;
			labelReward.text = info.itemName;
		}
		
		ScriptMachine.Instance.ExecuteSafe ("Hooks.OnSetReward", new object[] { gameObject } );
	}
	
	public void OnClose()
	{
		DialogManager.Close();
	}
	
	public void OnCloseDeactive()
	{
		SoundManager.PlaySE("button_on");
		gameObject.SetActive(false);
	}
}
