/*
 * Slides an action-button panel between a closed and an open x position with NGUI tweens, and
 * remembers whether it was left open. Start reads the layout mode and, outside the tutorial,
 * replays the open animation if the saved state is above zero. OnOpen and OnClose play the tween
 * forward or in reverse and save 1 or 0. SetFairyButtonMode moves the panel straight to the
 * position for a new mode. fairy_button_mode indexes both position arrays, so it must be 0 or 1.
 */
using UnityEngine;
using PellevoLib.CS;

public class ActionButtonManager : MonoBehaviour {
	public int fairy_button_mode;

	GameObject buttonOpen;
	GameObject buttonSet;

	/// <summary>
	/// The two arrays are paired by fairy_button_mode; for example, mode 1 moves the panel from x
	/// -210 to x 140, always at y 180.
	/// </summary>
	float[] close_pos_x = {-360, -210};
	float[] open_pos_x = { 0, 140 };

	// Use this for initialization
	void Start () {
		buttonSet = transform.FindChild("Container(buttons)").gameObject;
		// This setting comes from Unity's PlayerPrefs, while the open state is read through
		// PellevoLib.CS.PlayerPrefs.
		fairy_button_mode = UnityEngine.PlayerPrefs.GetInt("game_play_config_fairybutton");

		buttonOpen = transform.FindChild("SpriteButton(00_Open)").gameObject;
		// During the tutorial the saved state is ignored, so the panel starts closed with only the
		// open button showing.
		if( !TutorialController.isTutorial ){
			if( PellevoLib.CS.PlayerPrefs.GetInt("actionbutton_stat", 0) > 0 )
			{
				buttonOpen.SetActive(false);
				// Both ends of the tween are set before each play because the mode may have
				// changed since the last play.
				this.GetComponent<TweenPosition>().from = new Vector3(close_pos_x[fairy_button_mode], 180, 0);
				this.GetComponent<TweenPosition>().to = new Vector3(open_pos_x[fairy_button_mode], 180, 0);
				this.GetComponent<TweenPosition>().PlayForward();
				this.buttonSet.GetComponent<TweenAlpha>().PlayForward();
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnOpen()
	{
		SoundManager.PlaySE("button_on");
		buttonOpen.SetActive(false);
		this.GetComponent<TweenPosition>().from = new Vector3(close_pos_x[fairy_button_mode], 180, 0);
		this.GetComponent<TweenPosition>().to = new Vector3(open_pos_x[fairy_button_mode], 180, 0);
		this.GetComponent<TweenPosition>().PlayForward();
		this.buttonSet.GetComponent<TweenAlpha>().PlayForward();

		// The state is saved only outside the tutorial, so taps made in the tutorial do not change
		// what a later Start restores.
		if( !TutorialController.isTutorial ){
			PellevoLib.CS.PlayerPrefs.SetInt("actionbutton_stat", 1);
			PellevoLib.CS.PlayerPrefs.Flush();
		}
	}

	public void OnClose()
	{
		SoundManager.PlaySE("button_on");
		buttonOpen.SetActive(true);
		// OnClose sets the same ends as OnOpen and plays in reverse, which moves the panel from
		// the open position back to the closed one.
		this.GetComponent<TweenPosition>().from = new Vector3(close_pos_x[fairy_button_mode], 180, 0);
		this.GetComponent<TweenPosition>().to = new Vector3(open_pos_x[fairy_button_mode], 180, 0);
		this.GetComponent<TweenPosition>().PlayReverse();
		this.buttonSet.GetComponent<TweenAlpha>().PlayReverse();
		if( !TutorialController.isTutorial ){
			PellevoLib.CS.PlayerPrefs.SetInt("actionbutton_stat", 0);
			PellevoLib.CS.PlayerPrefs.Flush();
		}
	}

	/// <summary>
	/// This sets localPosition directly, with no tween. During the tutorial only the mode is
	/// stored, and the next OnOpen or OnClose uses it.
	/// </summary>
	public void SetFairyButtonMode(int mode)
	{
		fairy_button_mode = mode;
		if( !TutorialController.isTutorial ){
			if( PellevoLib.CS.PlayerPrefs.GetInt("actionbutton_stat", 0) > 0 )
			{
				transform.localPosition = new Vector3(open_pos_x[fairy_button_mode], 180, 0);
			}else{
				transform.localPosition = new Vector3(close_pos_x[fairy_button_mode], 180, 0);
			}
		}
	}
}
