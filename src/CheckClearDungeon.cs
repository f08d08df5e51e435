using UnityEngine;

public class CheckClearDungeon : MonoBehaviour {

	public int difficulty = 0;
	public GameObject objectClear;

	// Use this for initialization
	void Start () {
		// Difficulty 1 buttons are always disabled.
		if(difficulty == 1)
		{
			gameObject.GetComponent<UIButton> ().isEnabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnEnable() {
		int n = PellevoLib.CS.PlayerPrefs.GetInt("dungeon_no", 0);
		// Cleared when the key "dungeon<no>-<difficulty>" is above 0, e.g. dungeon 3 at difficulty
		// 2 reads "dungeon3-2".
		bool isClear = PellevoLib.CS.PlayerPrefs.GetInt("dungeon" + n + "-" + difficulty, 0) > 0;
		objectClear.SetActive(isClear);
	}
}
