/*
 * Shows the player's house sprite for the current house level and animates level-ups.
 * UpdateHouseObject sets the before and after filter sprites and plays the tween.
 * ShowAfterHouseObject then commits the new level as houseLevel, so until it runs, repeated
 * updates keep the same before level.
 */
using UnityEngine;
using PellevoLib.CS;
using TapjoyUnity;
using UniRx;

public class HouseObjectManager : MonoBehaviour {
	public UISprite spriteBaseHouse;
	public UISprite spriteBeforeHouseFilter;
	public UISprite spriteAfterHouseFilter;
	public UISprite spriteWindmill;

	private int houseLevel;
	private int before_houseLevel;
	private int after_houseLevel;

	/// <summary>
	/// Indexed by house level from 0 to 14. Levels 0 and 1 share "01", and 13 and 14 share "13".
	/// Any other level throws IndexOutOfRangeException.
	/// </summary>
	private string[] houseSpriteNameNo = new string[]{"01", "01", "02", "03", "04", "05", "06", "07", "08", "09", "10", "11", "12", "13", "13"};

	// Use this for initialization
	void Start () {
		houseLevel = Singleton<UserData>.Instance.HouseLevel;
		before_houseLevel = houseLevel;
		after_houseLevel = houseLevel;

		ShowAfterHouseObject();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void UpdateHouseObject() {
		before_houseLevel = houseLevel;
		after_houseLevel = Singleton<UserData>.Instance.HouseLevel;

		// Reports the new house level to Tapjoy as the user level.
		Tapjoy.SetUserLevel(Singleton<UserData>.Instance.HouseLevel);

		spriteBeforeHouseFilter.spriteName = "house_white_" + houseSpriteNameNo[before_houseLevel];
		spriteAfterHouseFilter.spriteName = "house_white_" + houseSpriteNameNo[after_houseLevel];


		GetComponent<UIPlayTween>().resetOnPlay = true;
		GetComponent<UIPlayTween>().Play(true);
	}

	public void HideHouseObject() {
		spriteBaseHouse.gameObject.SetActive(false);
	}

	public void ShowAfterHouseObject() {
		spriteBaseHouse.spriteName = "house_" + houseSpriteNameNo[after_houseLevel];
		spriteBaseHouse.MakePixelPerfect();
		// The windmill is switched on only at level 14 and is never switched off here.
		if(after_houseLevel == 14) {
			spriteWindmill.gameObject.SetActive(true);
		}
		spriteBaseHouse.gameObject.SetActive(true);
		houseLevel = after_houseLevel;
	}
}
