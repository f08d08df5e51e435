/*
 * Displays one stack item as a row with its name, count, icon and a use button; LateUpdate redraws
 * it only after the stackItem setter has marked it dirty.
 */
using System;
using UnityEngine;

public class ItemBoxItemManager : MonoBehaviour
{
	public UILabel itemName;
	public UILabel itemNum;
	public UISprite itemImage;
	public UIButton useButton;

	UserData.StackItem _stackItem;
	public UserData.StackItem stackItem
	{
		get { return _stackItem; }
		set
		{
			dirty      = true;
			_stackItem = value;
		}
	}

	private bool dirty = true;

	// Use this for initialization
	private void Start()
	{

	}

	// Update is called once per frame
	private void LateUpdate()
	{
		Redraw();
	}

	private void Redraw()
	{
		if (!dirty)
		{
			return;
		}

		if (stackItem != null)
		{
			itemName.text = stackItem.Name;
			itemNum.text = "×" + stackItem.Num;

			string iconname = "mc_stack_item" + stackItem.StackItemId;
			itemImage.atlas = MapChipsIconManager.Instance.GetAtlas(iconname);
			itemImage.spriteName = iconname;

			// Only gacha, consume and event items get a visible use button.
			switch (stackItem.Type)
			{
				case "gacha":
				case "consume":
				case "event":
					useButton.gameObject.SetActive(true);
					break;
				default:
					useButton.gameObject.SetActive(false);
					break;
			}

			// The item Id is written into the object names so a shared click handler can split on
			// ':' and recover it.
			useButton.name = "UseButton:" + stackItem.Id;
			name = "Item:" + stackItem.Id;
		}

		dirty = false;
	}
}
