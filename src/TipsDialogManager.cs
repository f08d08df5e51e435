/*
 * Shows queued tip messages one at a time in a tweened dialog. ClearMessage resets the queue,
 * AddMessage fills it, DispMessage shows the current entry through a StringManager lookup, and
 * NextMessage steps on. A MAPCHIP tag sets a sprite and plays a delayed present effect, and a
 * GETGOLD tag adds gold either locally or through a web request.
 */
using UnityEngine;
using System.Collections;

public class TipsDialogManager : MonoSingleton<TipsDialogManager> {

	public UILabel labelMessage;
	public FairyDialogManager dialogFairy;
	/// <summary>
	/// Holds at most 16 messages between ClearMessage calls.
	/// </summary>
	private string[] messageQue = new string[16];
	private int nowStringNo, stringNum;
	public bool isBackFairy;
	public UIController _uiController;
	public GameManager _gameManager;
	public GameObject backSprite;
	public HomeManager _homeManager;
	public ItemMenuManager _itemManager;
	public UISprite spriteMapChip;
	public GameObject objPresent;
	public GameObject buttonClose;
	public ParticleSystem presentParticle;

	void Start () {
	}

	void Update () {
	}
	
	public void ClearMessage() {
		nowStringNo = 0;
		stringNum = 0;
		for (int i = 0; i < messageQue.Length; i ++) {
			messageQue[i] = string.Empty;
		}
	}

	public void AddMessage(string message) {
		if(backSprite != null) {
			backSprite.SetActive(true);
		}
		// Turns literal backslash-n sequences into real line breaks.
		messageQue[stringNum] = message.Replace("\\n", "\n");
		stringNum ++;
	}

	public void DispMessage() {
		this.gameObject.SetActive (true);
		string message = messageQue[nowStringNo];
		string tipsMessage = StringManager.GetString(message).Replace("\\n", "\n");

		if (spriteMapChip != null) {
			objPresent.SetActive(false);

			if(tipsMessage.Contains("MAPCHIP:") == true) {
				// The value runs from index 9 up to the first "]", so "[MAPCHIP:abc]Hello" gives
				// "abc", and the text after "]" stays as the message.
				string mapChip = tipsMessage.Substring(9, tipsMessage.IndexOf("]") - 9);
				tipsMessage = tipsMessage.Substring(tipsMessage.IndexOf("]") + 1);
				spriteMapChip.spriteName = mapChip;
				// The close button stays hidden here until DispButton shows it again.
				buttonClose.SetActive(false);
				StartCoroutine(makePresent());
			}

			// This runs on the text left after any MAPCHIP tag was cut, so one message can carry
			// both tags in that order.
			if(tipsMessage.Contains("GETGOLD:") == true) {
				string gold_str = tipsMessage.Substring(9, tipsMessage.IndexOf("]") - 9);
				Configure.Condition("Dev", new System.Action(() => {
					Debug.Log(gold_str);
				}));
				int gold = int.Parse(gold_str);
				if(_gameManager != null) {
					_gameManager.PlusGold(gold);
				} else {
					// With no linked GameManager, the gold goes to the /user/add request, and the
					// returned total replaces the local UserData gold.
					Newtonsoft.Json.Linq.JObject json = new Newtonsoft.Json.Linq.JObject();
					json["gold"] = gold;
					MonoAutoSingleton<WebApiManager>.Instance.Request("/user/add", json, (res) => {
						PellevoLib.CS.Singleton<UserData>.Instance.Gold = (int)res["gold"];
					}, null);
				}
				tipsMessage = tipsMessage.Substring(tipsMessage.IndexOf("]") + 1);
			}
		}

		labelMessage.text = tipsMessage;
		SoundManager.PlaySE ("decide");
		this.GetComponent<TweenPosition> ().ResetToBeginning ();
		this.GetComponent<TweenPosition> ().PlayForward ();
		// Registers CloseDialog as the back-key handler, and CloseDialog pops it again.
		AndroidBackKeyManager.PushForce (this.gameObject, "CloseDialog");
	}

	IEnumerator makePresent() {
		yield return new WaitForSeconds(0.5f);
		objPresent.SetActive(true);
		objPresent.GetComponent<UIPlayTween>().resetOnPlay = true;
		objPresent.GetComponent<UIPlayTween>().Play(true);
		SoundManager.PlaySE ("appearDungeon");
		presentParticle.Play();
	}

	public void DispButton() {
		buttonClose.SetActive(true);
	}

	public void NextMessage() {
		nowStringNo ++;
		Debug.Log(nowStringNo + "," + stringNum);
		if (nowStringNo >= stringNum) {
			this.gameObject.SetActive (false);
		} else {
			// Later entries use the raw queued text without a StringManager lookup, and their
			// MAPCHIP tag is stripped without setting the sprite.
			string message = messageQue[nowStringNo];
			if(message.Contains("MAPCHIP:") == true) {
				message = message.Substring(message.IndexOf("]") + 1);
			}

			if(message.Contains("GETGOLD:") == true) {
				string getgold = message.Substring(9, message.IndexOf("]") - 9);
				int gold = int.Parse(getgold);
				if(_gameManager != null) {
					_gameManager.PlusGold(gold);
				} else {
					Newtonsoft.Json.Linq.JObject json = new Newtonsoft.Json.Linq.JObject();
					json["gold"] = gold;
					MonoAutoSingleton<WebApiManager>.Instance.Request("/user/add", json, (res) => {
						PellevoLib.CS.Singleton<UserData>.Instance.Gold = (int)res["gold"];
					}, null);
				}
				message = message.Substring(message.IndexOf("]") + 1);
			}
			labelMessage.text = message;
		}
	}
	
	public void CloseDialog() {
		SoundManager.PlaySE ("button_on");
		backSprite.SetActive(false);
		this.gameObject.SetActive (false);
		// Replays the fairy dialog only when isBackFairy is set and a fairy dialog is linked.
		if (isBackFairy && dialogFairy != null) {
			dialogFairy.Play (true, true, true, true, false, true);
		}
		AndroidBackKeyManager.PopForce ();
	}

	public void SetBack() {
		backSprite.SetActive(true);
	}
}
