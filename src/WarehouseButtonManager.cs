/*
 * Forwards each call by slot index to a WarehouseButton in the array, so callers can drive rows
 * without holding references to them. no must be a valid index; the default array has two slots.
 */
using UnityEngine;

public class WarehouseButtonManager : MonoBehaviour {
	public WarehouseButton[] warehouseButton = new WarehouseButton[2];

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void SetGameItem(int no)
	{
		warehouseButton[no].isGame = true;
	}
	
	/// <summary>
	/// no picks the slot, and button_no is the item index stored in that slot; is_bag defaults to
	/// false.
	/// </summary>
	public void SetItem(int no, int button_no, string name, string mapchip, int price, int insurance, bool is_new, bool is_bag = false)
	{
		warehouseButton[no].SetItem(button_no, name, mapchip, price, insurance, is_new, is_bag);
	}
	
	public void ClearItem(int no)
	{
		warehouseButton[no].ClearItem();
	}

	public void SetSelected(int no, int mark_no)
	{
		warehouseButton[no].SetSelected(mark_no);
	}

	public void UnsetSelected(int no)
	{
		warehouseButton[no].UnsetSelected();
	}
	
	public void SetBring(int no)
	{
		warehouseButton[no].SetBring();
	}
	
	public void UnsetBring(int no)
	{
		warehouseButton[no].UnsetBring();
	}

	public void SetChangeButton(int no)
	{
		warehouseButton[no].SetChangeButton();
	}

	public void UnsetChangeButton(int no)
	{
		warehouseButton[no].UnsetChangeButton();
	}

	/// <summary>
	/// Unlike ClearItem, this only hides the object and leaves its labels and isActive unchanged.
	/// </summary>
	public void DisableItem(int no)
	{
		warehouseButton[no].gameObject.SetActive(false);
	}

}
