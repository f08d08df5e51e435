/*
 * Fills one result row for a stack item: its icon, its name, the reward and drop counts, and the
 * held count before and after.
 */
using UnityEngine;

/// <summary>
/// リザルトのスタック型アイテムの入手表示（報酬・ドロップの数と、所持数の前後）
/// </summary>
public class GetStackItemManager : MonoBehaviour {
	public UISprite spriteItem;
	public UILabel labelName;
	public UILabel labelReward;
	public UILabel labelDrop;
	public UILabel labelNum;

	public void SetStackItem(int id, int rewardNum, int dropNum, int before, int after) {
		// An id of 3 gives the sprite "mc_stack_item3"; the atlas is whichever icon atlas holds
		// that sprite.
		var spriteName = "mc_stack_item" + id;
		spriteItem.atlas = MapChipsIconManager.Instance.GetAtlas(spriteName);
		spriteItem.spriteName = spriteName;
		labelName.text = UserData.StackItemTemplate.Dict[id].Name;
		labelReward.text = "報酬 " + rewardNum + "個";
		labelDrop.text = "ドロップ " + dropNum + "個";
		labelNum.text = before + " → " + after;
	}
}
