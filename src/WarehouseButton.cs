/*
 * One item slot in a list. SetItem fills and enables the slot, ClearItem blanks and hides it, and
 * the Set and Unset methods toggle the selection mark, the bring label and the change button.
 * Clicks and the use, throw and change handlers pass the stored button_no to the ItemListManager
 * on the grandparent object, but only while the slot is active and isGame is set.
 * WarehouseButtonManager sets isGame through SetGameItem.
 */
using UnityEngine;

public class WarehouseButton : MonoBehaviour {
	public UISprite spriteItem;
	public UISprite spriteMark;
	public UISprite spriteNew;
	public UILabel labelItemName;
	public UILabel labelInsurance;
	public UILabel labelBringOK;
	/// <summary>
	/// SetItem shows the first insurance icons; for example, insurance 2 shows icons 0 and 1, and
	/// any value of 3 or more shows all three.
	/// </summary>
	public GameObject[] spriteInsurance = new GameObject[3];

	/// <summary>
	/// The item index reported back to ItemListManager, separate from the slot's index in
	/// WarehouseButtonManager.
	/// </summary>
	int button_no;
	bool isActive = true;
	bool isBag;
	public bool isGame;

	public GameObject changeButton;
	

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// A plain click only selects the item; using, throwing and changing come from their own
	/// handlers.
	/// </summary>
	void OnClick() {
		if( this.isActive )
		{
			if( this.isGame )
			{
				this.transform.parent.transform.parent.gameObject.GetComponent<ItemListManager>().SelectItem(button_no);
				
			}
		}
	}
	
	public void SetItem(int no, string name, string mapchip, int price, int insurance, bool is_new, bool is_bag)
	{
		gameObject.SetActive(true);
		gameObject.GetComponent<UIButton>().isEnabled = true;
		isActive = true;
		isBag = is_bag;

		button_no = no;
		spriteItem.spriteName = mapchip;
		// The atlas is looked up by mapchip name; if none is found, the sprite keeps its current
		// atlas and size.
		UIAtlas atlas = MapChipsIconManager.Instance.GetAtlas(spriteItem.spriteName);
		if(atlas != null)
		{
			spriteItem.atlas = atlas;
			spriteItem.MakePixelPerfect();
		}

		labelItemName.text = name;
		
		spriteMark.gameObject.SetActive(false);
		spriteNew.gameObject.SetActive(is_new);
		// The change button is hidden on every fill and shown only by SetChangeButton.
		changeButton.gameObject.SetActive(false);


		for( int i=0 ; i<3 ; i++ )
		{
			if( i < insurance )
			{
				this.spriteInsurance[i].SetActive(true);
			}else
			{
				this.spriteInsurance[i].SetActive(false);
			}
		}
	}
	
	public void ClearItem()
	{
		// Clearing both the UIButton and isActive means OnClick and the action handlers do nothing
		// for an empty slot.
		gameObject.GetComponent<UIButton>().isEnabled = false;
		isActive = false;
		spriteItem.spriteName = string.Empty;
		
		labelItemName.text = string.Empty;
		
		spriteMark.gameObject.SetActive(false);
		spriteNew.gameObject.SetActive(false);
		labelInsurance.gameObject.SetActive(false);

		for( int i=0 ; i<3 ; i++ )
		{
			this.spriteInsurance[i].SetActive(false);
		}

		gameObject.SetActive(false);
		changeButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// A mark_no of 99 or more shows a check mark; any other value shows a numbered sprite offset
	/// by one, so 0 gives "select_mark1".
	/// </summary>
	public void SetSelected(int mark_no)
	{
		if( mark_no >= 99 )
		{
			spriteMark.spriteName = "mark_check";
		}else
		{
			spriteMark.spriteName = "select_mark" + (mark_no + 1);
		}
		spriteMark.gameObject.SetActive(true);
	}

	public void UnsetSelected()
	{
		spriteMark.gameObject.SetActive(false);
	}

	public void SetBring()
	{
		labelBringOK.gameObject.SetActive(true);
	}

	public void UnsetBring()
	{
		labelBringOK.gameObject.SetActive(false);
	}

	public void SetChangeButton()
	{
		changeButton.gameObject.SetActive(true);
	}

	public void UnsetChangeButton()
	{
		changeButton.gameObject.SetActive(false);
	}

	public void OnButtonUse()
	{
		if( isActive && isGame )
		{
			this.transform.parent.transform.parent.gameObject.GetComponent<ItemListManager>().UseItem(button_no);
		}
	}

	public void OnButtonThrow()
	{
		if( isActive && isGame )
		{
			this.transform.parent.transform.parent.gameObject.GetComponent<ItemListManager>().ThrowItem(button_no);
		}
	}

	public void OnButtonChange()
	{
		if( isActive && isGame )
		{
			this.transform.parent.transform.parent.gameObject.GetComponent<ItemListManager>().ChangeItem(button_no);
		}
	}

}
