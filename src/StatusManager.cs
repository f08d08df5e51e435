/*
 * Writes the floor, level and HP labels and colours them by remaining HP, and plays or stops a
 * colour tween on the level and HP labels.
 */
using UnityEngine;

public class StatusManager : MonoBehaviour {

	public UILabel labelBF;
	public UILabel labelLevel;
	public UILabel labelHP;
	
	public StatusManager ()
	{
	}
	
	void Start () {
	}
	
	void Update () {
	}
	
	public void SetStatus(int bf, int bf_max, int level, int hp, int hp_max, bool is_stair_up = false){

		// The floor text shows only when progressNumber is 100, and once SystemData.isClear is
		// true the label keeps whatever it showed before.
		if(GameManager.instance.progressNumber != 100) {
			labelBF.text = string.Empty;
		}else {
			if(RogueLib.RogueEngine.Instance.SystemData.isClear == false) {
				if(is_stair_up) {
					labelBF.text = "F " + bf + "/" + bf_max;
				} else {
					labelBF.text = "BF " + bf + "/" + bf_max;
				}
			}
		}

		labelLevel.text = "LV " + get2Digit (level);
		labelHP.text = "HP " + get2Digit (hp) + "/" + get2Digit (hp_max);
		
		// The colour bands depend on the fraction of max HP: with hp_max 50, HP of 10 or less gets
		// (255,0,0), 11 to 25 gets (255,255,0), and higher gets (255,255,255).
		if ( hp <= hp_max * 0.2f) {
			labelLevel.color = new Color (255, 0, 0);
			labelHP.color = new Color (255, 0, 0);
		} else if ( hp <= hp_max * 0.5f) {
			labelLevel.color = new Color (255, 255, 0);
			labelHP.color = new Color (255, 255, 0);
		} else {
			labelLevel.color = new Color (255, 255, 255);
			labelHP.color = new Color (255, 255, 255);
		}
	}
	
	public void SetTimeZeroEffect() {
		labelLevel.gameObject.GetComponent<TweenColor>().PlayForward();
		labelHP.gameObject.GetComponent<TweenColor>().PlayForward();
	}
	
	public void UnsetTimeZeroEffect() {
		labelLevel.gameObject.GetComponent<TweenColor>().ResetToBeginning();
		labelLevel.color = new Color(255, 255, 255);
		// Disabling the tween after the reset keeps it from overwriting the restored colour.
		labelLevel.gameObject.GetComponent<TweenColor>().enabled = false;
		labelHP.gameObject.GetComponent<TweenColor>().ResetToBeginning();
		labelHP.color = new Color(255, 255, 255);
		labelHP.gameObject.GetComponent<TweenColor>().enabled = false;
	}
	//0を付ける
	private string get2Digit (int number){
		// Pads single digits, so 7 becomes "07" while 12 and 123 are unchanged.
		if (number < 10) {
			return "0" + number.ToString ();
		}
		return number.ToString ();
	}
}
