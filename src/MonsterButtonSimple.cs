/*
 * Lighter icon with no click action that opens the detail view once a press is held for more than
 * 0.36 s. It does nothing until SetMonster supplies a fang, and it is inactive during the
 * tutorial.
 */
using UnityEngine;

public class MonsterButtonSimple : MonoBehaviour {

	private UIButton myButton;
	public MonsterFang Fang;
	private float pressTime;
	private bool isOpenDetail = true;

	void Start () {
		myButton = gameObject.GetComponent<UIButton>();
		pressTime = 0;
	}
	
	void Update () {
		if (TutorialController.isTutorial) { return; }

		if (Fang == null) {
			return;
		}
		// The press timer resets and rearms on release, so each hold opens the view only once.
		if (myButton.state == UIButtonColor.State.Pressed) {
			if (isOpenDetail) {
				pressTime += Time.deltaTime;
				if (pressTime > 0.36f) {
					if (Fang != null) {
						HomeManager.instance._monsterManager._detailManager.Open(Fang, 5);
					}
					isOpenDetail = false;
				}
			}
		}
		else {
			pressTime = 0;
			isOpenDetail = true;
		}

		return;
	}

	public void SetMonster(MonsterFang fang) {
		Fang = fang;
	}

	void OnClick () {
	}

}
