/*
 * A single item button: SetItem fills it from a slot number, item number, name and spreadsheet id,
 * and a click is reported to ItemMenuManager and lights the active sprite. SetDeactive and
 * SetActive switch whether clicks count.
 */
using UnityEngine;

public class ItemButton : MonoBehaviour
{
    public int itemNo;		// アイテムの番号
    public int buttonNo;	// ボタンの番号

    public UILabel itemName;			// アイテムの名前テキスト
    public UISprite activeSprite;		// ボタンが押されてるときのスプライト
    public UISprite mapchipSprite;      // アイテムのマップチップスプライト
    public ItemMenuManager _itemManager;// アイテムマネージャへの参照
    
    void Start()
    {

    }

    void Update()
    {

    }

    public void SetItem(int button, int item_no, string item_name, int excel_id)
    {
        // Item numbers of zero or below hide the whole button, so empty slots vanish while keeping
        // their last values.
        gameObject.SetActive(item_no > 0);
        buttonNo = button;
        itemNo = item_no;
        itemName.text = item_name;
        gameObject.GetComponent<UIButton>().enabled = true;
        activeSprite.gameObject.SetActive(false);
        // The map-chip sprite changes only for a positive spreadsheet id; otherwise the previous
        // sprite stays.
        if (excel_id > 0)
        {
            ExcelDataManager excel = ExcelDataManager.Instance;
            ExcelItems.Item item = excel.GetItemData(excel_id);
            mapchipSprite.spriteName = item.macpchip;
            mapchipSprite.MakePixelPerfect();
        }
    }

    void OnClick()
    {
        // Clicks are ignored while the UIButton component is disabled by SetDeactive.
        if (gameObject.GetComponent<UIButton>().enabled)
        {
            SoundManager.PlaySE("button_on");
            _itemManager.SelectItem(buttonNo, itemNo);
            activeSprite.gameObject.SetActive(true);
        }
    }

    public void SetDeactive()
    {
        gameObject.GetComponent<UIButton>().enabled = false;
    }

    /// <summary>
    /// Re-enables clicks and drops the highlight that OnClick turned on.
    /// </summary>
    public void SetActive()
    {
        gameObject.GetComponent<UIButton>().enabled = true;
        activeSprite.gameObject.SetActive(false);
    }
}
