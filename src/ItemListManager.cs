/*
 * Builds and addresses the button grid that shows bag items and the item under the player. Awake
 * creates maxBagSize lines of two slots each, 120 units apart downward, plus one separate
 * foot-item line, and clears every slot. Most callers pass a flat button number that is split into
 * a line and a slot, while the selected-mark and bring methods take a line index and always use
 * slot 0. Use, throw, select and swap requests go to ItemMenuManager only when itemMenu is
 * assigned.
 */
using UnityEngine;

public class ItemListManager : MonoBehaviour {
    private const int maxBagSize = 8;

    public GameObject _warehouseButtonsPrefab;
    public ItemMenuManager itemMenu;        // アイテムメニュー

    public UIScrollView scrollView;// コンテンツサイズを変更するためのスクロールビュー

	/// <summary>
	/// Only the first maxBagSize entries are filled by Awake; the rest stay null.
	/// </summary>
	public WarehouseButtonManager[] _warehouseButtonManager = new WarehouseButtonManager[20];

	WarehouseButtonManager _footItemButtonManager;

    bool doneInit = false;
    
    void Awake()
    {
        // ボタンの生成
        for (int i = 0; i < maxBagSize; i++)
        {
            Vector3 pos = new Vector3(0, -120 * i, 0);

            GameObject temp = (GameObject)Instantiate(_warehouseButtonsPrefab, pos, Quaternion.identity);
            temp.name = "ItemButtonLine" + i;
            // Parenting first lets the following local position and scale be measured from this
            // object.
            temp.transform.parent = this.gameObject.transform;
            temp.transform.localPosition = pos;
            temp.transform.localScale = new Vector3(1, 1, 1);

            _warehouseButtonManager[i] = temp.GetComponent<WarehouseButtonManager>();
			_warehouseButtonManager[i].ClearItem(0);
			_warehouseButtonManager[i].ClearItem(1);
        }
		{
			// The foot-item line is a separate instance at (160, -480) and is not stored in the
			// array.
			Vector3 pos = new Vector3(160, -480, 0);
			
			GameObject temp = (GameObject)Instantiate(_warehouseButtonsPrefab, pos, Quaternion.identity);
			temp.name = "FootItemButtonLine";
			temp.transform.parent = this.gameObject.transform;
			temp.transform.localPosition = pos;
			temp.transform.localScale = Vector3.one;
			
			_footItemButtonManager = temp.GetComponent<WarehouseButtonManager>();
			_footItemButtonManager.ClearItem(0);
			_footItemButtonManager.ClearItem(1);
		}
        // Set only after every line exists, so UpdateItemList calls made earlier return at once.
        doneInit = true;
        UpdateItemList();
    }

    void Update()
    {

    }
    
    /// <summary>
    /// アイテムリストを更新
    /// </summary>
    public void UpdateItemList()
    {
        if (!doneInit)
            return;
    }


    public void SetItem(int button_no, int item_no, string strText, string mapchip, int price, int ins_count)
    {
		int lineIndex = button_no / 2;
		int index = button_no % 2;

        // The slot is switched to game-item mode before its contents are set.
        _warehouseButtonManager[lineIndex].SetGameItem(index);
		_warehouseButtonManager[lineIndex].SetItem(index, item_no, strText, mapchip, price, ins_count, false, false);
    }

    #region アイテムを表示しない時の処理

    public void ClearItem(int button_no)
    {
		int lineIndex = button_no / 2;
		int index = button_no % 2;

		_warehouseButtonManager[lineIndex].ClearItem(index);
    }
    #endregion

    #region 合成するアイテムをカーソルで指し示す時の処理

    /// <summary>
    /// 合成したいアイテムマークをセットする
    /// </summary>
    /// <param name="no">アイテム番号</param>
    public void SetSelectedItemMark(int no, int button_no)
    {
		// Here button_no is used directly as the line index, not split like SetItem.
		_warehouseButtonManager[button_no].SetSelected(0, no);
    }

    /// <summary>
    /// 合成したいアイテムマークをアンセットする
    /// </summary>
    public void UnsetSelectedItemMark(int button_no)
    {
		_warehouseButtonManager[button_no].UnsetSelected(0);
    }

    #endregion

    /// <summary>
    /// アイテムを整理する
    /// </summary>
    public void SortItem()
    {
        SoundManager.PlaySE("button_on");
        UpdateItemList();
    }

    /// <summary>
    /// アイテムを選択する
    /// </summary>
    public void SelectItem(int item_no)
    {
        // アイテムメニューの参照
        if (itemMenu != null)
        {
            
            // アイテムの選択
            itemMenu.SelectItemNo(item_no);

        }
    }

	public void SetBring(int button_no)
	{
		_warehouseButtonManager[button_no].SetBring(0);
	}
	
	public void UnsetBring(int button_no)
	{
		_warehouseButtonManager[button_no].UnsetBring(0);
	}

	public void SetChangeButton(int button_no)
	{
		int lineIndex = button_no / 2;
		int index = button_no % 2;
		
		_warehouseButtonManager[lineIndex].SetChangeButton(index);
	}
	
	public void UnsetChangeButton(int button_no)
	{
		int lineIndex = button_no / 2;
		int index = button_no % 2;
		
		_warehouseButtonManager[lineIndex].UnsetChangeButton(index);
	}

    /// <summary>
    /// 選択アイテムを使う
    /// </summary>
    public void UseItem(int item_no)
    {
        // アイテムメニューの参照
        if (itemMenu != null)
        {
            itemMenu.UseItem(item_no);
        }
    }

    /// <summary>
    /// 選択アイテムを手放す
    /// </summary>
    public void ThrowItem(int item_no)
    {
        // アイテムメニューの参照
        if (itemMenu != null)
        {
            itemMenu.ThrowItem(item_no);
        }
    }

	public void SetFootItem(int itemNo, string strText, string mapchip, int price, int ins_count)
	{
        _footItemButtonManager.SetGameItem(0);
		// Adding 100 marks the number as the foot item; ItemMenuManager treats numbers above 100
		// as the floor item in UseItem and ThrowItem.
		_footItemButtonManager.SetItem(0, itemNo + 100, strText, mapchip, price, ins_count, false, false);
	}

	public void ClearFootItem()
	{
		_footItemButtonManager.ClearItem(0);
	}

    public void ChangeItem(int item_no)
    {
        // アイテムメニューの参照
        if(itemMenu != null)
        {
            itemMenu.ChangeItem( item_no );
        }
    }
}
