using UnityEngine;

/// <summary>
/// アイテムダイアログマネージャ
/// </summary>
public class ItemDialogManager : MonoBehaviour {
    /// <summary>
    /// アイテム名
    /// </summary>
    public UILabel labelItemName;
    /// <summary>
    /// アイテムスプライト
    /// </summary>
    public UISprite spriteItem;
    /// <summary>
    /// 名前変更ボタン
    /// </summary>
    public GameObject buttonName;
    /// <summary>
    /// アイテム値（攻撃／防御）ラベル
    /// </summary>
    public UILabel labelItemValue;
    /// <summary>
    /// アイテム価格
    /// </summary>
    public UILabel labelItemPrice;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// アイテムの詳細をダイアログに設定します
    /// </summary>
    /// <param name="item_name">アイテム名</param>
    /// <param name="excel_id">マップチップのスプライト名を取得するために必要なExcel_ID</param>
    /// <param name="name_button">{true:名前変更ボタンあり、false:名前変更ボタンなし}</param>
    public void SetItemDialog(string item_name, int excel_id, bool name_button = false)
    {
        // 非表示状態になっているダイアログを表示
        gameObject.SetActive(true);
        // 名前変更ボタンを設定
        this.buttonName.SetActive(name_button);

        // アイテム名を設定
        labelItemName.text = item_name;

        // With excel_id of 0 or less, the sprite, value and price labels keep whatever the
        // previous item set.
        if (excel_id > 0)
        {
            // アイテムスプライトを初期化
            spriteItem.spriteName = string.Empty;

            // Excelデータマネージャよりアイテムを取得
            ExcelDataManager excel = ExcelDataManager.Instance;
            ExcelItems.Item item = excel.GetItemData(excel_id);

            // アイテムスプライトをExcelに記載があるスプライト名に設定
            spriteItem.spriteName = item.macpchip;

            // アイテムのステータスタイプによって攻撃／防御のどちらか表示
            if (item.type == "WEAPON")
            {
                // 武器の場合は攻撃
                labelItemValue.text = "攻撃 " + item.attackAdjust;
            }
            else if (item.type == "ARMOR")
            {
                // 防具の場合は防御
                labelItemValue.text = "防御 " + item.defenseAdjust;
            }
            else
            {
                // Items that are neither WEAPON nor ARMOR show no value line, so an attack or
                // defense figure from the previous item is cleared.
                labelItemValue.text = string.Empty;
            }

            // アイテムの値段を設定
            labelItemPrice.text = "売価 " + item.price + "G";

            // NGUI用にピクセルパーフェクト
            spriteItem.MakePixelPerfect();
        }
    }

    /// <summary>
    /// アイテムの詳細ダイアログを閉じます
    /// </summary>
    public void CloseItemDialog()
    {
        // ダイアログボックスを非表示に設定
        gameObject.SetActive(false);
    }
}
