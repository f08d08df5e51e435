/*
 * Drives the in-game item menu: it fills ItemListManager's rows from a RogueEngine inventory page
 * and from the map tile under the player, keeps the selected item number, and sends use, throw,
 * shoot, drop and swap actions to RogueEngine before closing the menu. It also shows up to three
 * equipped fangs, caching their card id, cost and stats from UserData in parallel arrays that
 * UseFang and OpenFangStatus read later. selectedItemNo and selectedPageNo are shared by the
 * methods, so the item must be chosen (by SelectItem or the optional argument of an action) before
 * an action runs. Item numbers above 100 denote the foot item.
 */
using UnityEngine;
using System.Collections.Generic;
using RogueLib;
using MAP = RogueLib.MAP;

/// <summary>
/// アイテムメニューマネージャ
/// </summary>
public class ItemMenuManager : MonoSingleton<ItemMenuManager>
{
    public GameObject itemCloseButton;  // アイテムを閉じるボタン
    public GameObject itemSortButton;   // アイテムを整理するボタン

    public GameObject itemShotButton;   // ﾀｰｹﾞｯﾄｼｮｯﾄするためのボタン

    public GameObject uiController;     // UIコントローラ

    public UILabel itemUseLabel;        // 使うボタンのテキスト

    public UILabel itemTargetLabel;     // ターゲット選択のテキスト

    /// <summary>
    /// Bag numbers are 1-based, as the bag is read with selectedItemNo - 1; values above 100 mean
    /// the item under the player.
    /// </summary>
    private int selectedItemNo;         // 選択中のアイテム番号

    /// <summary>
    /// Page index passed to GetInventory; the page buttons set it to 0 or 1.
    /// </summary>
    private int selectedPageNo = 0;     // 選択中のページ番号

    public UILabel itemDescriptionLabel;    // アイテム説明ラベル

    public FairyDialogManager fairyDialog;    // 妖精ダイアログマネージャ

    /// <summary>
    /// Set by UseItem for item codes S09 and S12; OpenItemMenu then shows the target label and
    /// hides the sort button.
    /// </summary>
    private bool isTargetMode = false;    // ターゲット選択状態のフラグ

    public GameManager _gameManager;

    public GameObject panelItem;

    public GameObject panelFang;

    public GameObject panelStatus;

    public UISprite[] spriteMonster = new UISprite[3];

    public UISprite[] spriteFangSkill = new UISprite[3];

    public UISprite[] spriteFang = new UISprite[3];

    public UILabel[] labelMonsterName = new UILabel[3];

    public UILabel[] labelSkillName = new UILabel[3];

    public UILabel[] labelSkillLevel = new UILabel[3];

    public UILabel[] labelSkillDscrpt = new UILabel[3];

	public GameObject[] fangObject = new GameObject[3];

    public UIProgressBar[] gaugeObject = new UIProgressBar[3];

	/// <summary>
	/// 1-based fang slot set by OpenFangStatus or UseFangDebug; UseFang indexes with useFangNo - 1,
	/// so it must be at least 1 by then.
	/// </summary>
	int useFangNo = 0;
    
    /// <summary>
    /// Parallel per-slot caches filled by getEnemyNoEquip; a zero cost makes OpenFangStatus ignore
    /// the slot.
    /// </summary>
    int [] fangCost = new int[3];
    
    public UILabel labelCost;

    int[] fangCardID = new int[3];

    int[] fangHP = new int[3];

    int[] fangAttack = new int[3];

    int[] fangDefense = new int[3];

    string[] fangProperty = new string[3];

    public UILabel labelDialogNeedCost;

    public UILabel labelDialogNowCost;

    public ItemListManager itemListManager;

	public GameObject footerButtonInGame;

	public GameObject footerButtonInItem;

	public GameObject footerButtonMenu;
	
	public GameObject dialogUseFang;
    
    public UILabel labelUseFangHP;
    
    public UILabel labelUseFangAttack;
    
    public UILabel labelUseFangDefense;
    
    public UILabel labelUseFangMonsterSkillName;

    public UILabel labelUseFangMonsterSkillDscrpt;

	public GameObject dialogNoCost;

    public GameObject dialogMenu;

    public MonsterDetailManager _detailManager;

    public UISprite spriteUseFangIcon;

    /// <summary>
    /// Rows cleared and entries requested in OpenItemMenu and GetItemCount; the other inventory
    /// lookups use a page size of 10.
    /// </summary>
    public int maxBagSize = 8;
    
	// Use this for initialization
	void Start () 
    {
        // Blanks each icon, its button's normal sprite and the "Sprite(Back)" child before
        // updateFangData fills the equipped ones.
        for (int i = 0; i < spriteMonster.Length; i++)
        {
            spriteMonster[i].spriteName = string.Empty;
            spriteMonster[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteMonster[i].spriteName;
            spriteMonster[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = string.Empty;
        }
        updateFangData();

    }

    /// <summary>
    /// For each slot it blanks the icon, refreshes the cached arrays through getEnemyNoEquip, then
    /// for a positive card id shows the icon, back sprite, base sprite and burst gauge; otherwise
    /// it hides the icon and the fang object.
    /// </summary>
    void updateFangData()
    {
        RogueLib.PLAYER.FANG[] equip = RogueLib.PlayerManager.Instance.playerClass.equippedFangs;

        for (int i = 0; i < fangObject.Length; i++)
        {
            {
                spriteMonster[i].spriteName = string.Empty;
                spriteMonster[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteMonster[i].spriteName;
                spriteMonster[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = string.Empty;

                // Called for its side effect of filling fangCardID[i], which is read on the next
                // line.
                int enemy_no = this.getEnemyNoEquip(i + 1);

                int cardId = fangCardID[i];

                if (cardId > 0)
                {
                    // Multiplying by 1.0f forces float division: 3 burst points of a cost of 12
                    // give 0.25 rather than integer 0.
                    gaugeObject[i].value = 1.0f * equip[i].burstPoint / equip[i].burstCost;

                    spriteMonster[i].gameObject.SetActive(true);

                    string icon = "fang_icon_" + cardId;

                    UIAtlas _atlas = FangIconManager.Instance.GetAtlas(icon);

                    // With no atlas for the icon name, the icon stays blank but the slot is still
                    // shown.
                    if (_atlas != null)
                    {
                        spriteMonster[i].atlas = _atlas;
                        spriteMonster[i].spriteName = icon;
                        spriteMonster[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteMonster[i].spriteName;
                    }

                    // The back sprite is chosen from the fang's property and rarity, independent
                    // of the atlas lookup above.
                    spriteMonster[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBackSpriteName(equip[i].fang.Property, equip[i].fang.Rarity);

					spriteFang[i].spriteName = getFangKindName(fangProperty[i]);

					fangObject[i].SetActive(true);

                }
                else
                {
                    spriteMonster[i].gameObject.SetActive(false);
					fangObject[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Maps a fang property to its base sprite name; any property not listed returns an empty
    /// string.
    /// </summary>
    string getFangKindName(string property)
    {
        switch (property)
        {
            case "NONE":
                return "fang_base_none";
            case "FIRE":
                return "fang_base_red";
            case "WATER":
                return "fang_base_blue";
            case "TREE":
                return "fang_base_green";
            case "LIGHT":
                return "fang_base_light";
            case "DARK":
                return "fang_base_dark";
        }

        return string.Empty;
    }
	
	// Update is called once per frame
	void Update () 
    {

	}

    /// <summary>
    /// 装備ファングの敵の番号を取得する
    /// </summary>
    /// <param name="fang_no">装備ファング番号(1-3)</param>
    int getEnemyNoEquip(int fang_no)
    {
        // Converts the 1-based fang number to an array index, so fang 1 reads EquipFangs[0].
        fang_no -= 1;

        UserData userData = UserData.Instance;

		MonsterFang equip_fang = userData.EquipFangs[fang_no];

        // With an empty slot it returns 0 and leaves that slot's cached values unchanged.
        if (equip_fang != null)
        {
            int enemy_no = equip_fang.EnemyNo;

            fangCardID[ fang_no ] = equip_fang.CardId;
            fangCost[ fang_no ] = equip_fang.Cost;
            fangHP[ fang_no ] = equip_fang.Hp;
            fangAttack[ fang_no ] = equip_fang.Attack;
            fangDefense[ fang_no ] = equip_fang.Defense;
            fangProperty[ fang_no ] = equip_fang.Property;

            return enemy_no;
        }

        return 0;
    }

    /// <summary>
    /// Shows the selected item's description in the fairy dialog only if the item is on the current
    /// page of 10; the description comes from the bag entry at selectedItemNo - 1.
    /// </summary>
    public void OpenFairyDialog()
    {
        SoundManager.PlaySE("button_on");
        List<RogueLib.STRUCT.INVENTORY> inventory = RogueEngine.Instance.GetInventory(selectedPageNo, 10, false);

        foreach (RogueLib.STRUCT.INVENTORY item in inventory)
        {
            if (item.itemNo == selectedItemNo)
            {
                PlayerClass player = PlayerManager.Instance.playerClass;
                ExcelDataManager excel = ExcelDataManager.Instance;

                ExcelItems.Item item_data = excel.GetItemData(player.bag[selectedItemNo - 1].excelId);
                this.fairyDialog.ClearMessage();
                this.fairyDialog.AddMessage(item_data.description);
                this.fairyDialog.Play(true, true, true, true, false, true);
            }
        }
    }

    /// <summary>
    /// Re-enables the close and sort buttons.
    /// </summary>
    public void CloseFairyDialog()
    {
        SoundManager.PlaySE("button_on");
        itemCloseButton.GetComponent<UIButton>().enabled = true;
        itemSortButton.GetComponent<UIButton>().enabled = true;
    }

    /// <summary>
    /// Sorts first so the redraw in OpenItemMenu shows the new order.
    /// </summary>
    public void SortItemMenu()
    {
        SoundManager.PlaySE("button_on");
        RogueEngine.Instance.SortInventory();
        OpenItemMenu();
    }

    public void OpenItemMenuPage1()
    {
        SoundManager.PlaySE("button_on");
        selectedPageNo = 0;
        OpenItemMenu();
    }

    public void OpenItemMenuPage2()
    {
        SoundManager.PlaySE("button_on");
        selectedPageNo = 1;
        OpenItemMenu();
    }

    /// <summary>
    /// Shows both panels so OpenItemMenu takes the item branch, then registers CloseItemMenu for
    /// the Android back key.
    /// </summary>
    public void OpenItemMenuItem( bool time_scale_zero = true )
    {
        panelItem.gameObject.SetActive(true);
        panelFang.gameObject.SetActive(true);
        OpenItemMenu( time_scale_zero );

        AndroidBackKeyManager.Push(gameObject, "CloseItemMenu");
    }

    /// <summary>
    /// Hiding the item panel makes OpenItemMenu skip the item rows and hide the footer menu.
    /// </summary>
    public void OpenItemMenuFang()
    {
        panelItem.gameObject.SetActive( false );
        panelFang.gameObject.SetActive( true );
        OpenItemMenu();
    }

    /// <summary>
    /// Refreshes fang data, swaps the in-game footer for the item footer, hides the log and auto
    /// buttons and the UI controller, then, when the item panel is visible, redraws the bag rows
    /// and the foot item; the cost label is updated in both cases.
    /// </summary>
    public void OpenItemMenu( bool time_scale_zero = true )
    {
        PlayerClass player = PlayerManager.Instance.playerClass;

        SoundManager.PlaySE("button_on");
        this.updateFangData();
        this.gameObject.SetActive(true);

        footerButtonInGame.SetActive(false);
        footerButtonInItem.SetActive(true);

        if (_gameManager != null)
        {
            _gameManager.buttonLogView.SetActive(false);
            _gameManager.buttonAuto.gameObject.SetActive(false);
        }

        if (isTargetMode)
        {
            itemTargetLabel.gameObject.SetActive(true);
            itemSortButton.gameObject.SetActive(false);
        }
        else
        {
            itemTargetLabel.gameObject.SetActive(false);
            itemSortButton.gameObject.SetActive(true);
        }

        uiController.gameObject.SetActive(false);

        // The panel's active state chooses between the item list and the status view.
        if (panelItem.activeSelf)
        {
            int pageNo = selectedPageNo;
            int count = maxBagSize;
            bool is_point = false;

            // Every row is cleared first so a shorter inventory leaves no stale rows from an
            // earlier draw.
            for (int i = 0; i < maxBagSize; i++)
            {
                itemListManager.ClearItem(i);
            }

            itemListManager.ClearFootItem();

            List<RogueLib.STRUCT.INVENTORY> inventory = RogueEngine.Instance.GetInventory(pageNo, count, is_point);
            int itemIndex = 0;

            foreach (RogueLib.STRUCT.INVENTORY item in inventory)
            {
                // アイテム名を表示用に変更
                string disp_name = item.itemName;

                // Swing items with stackCount 3 show as name[3]; at zero the name is wrapped in
                // NGUI color tags instead.
                if (item.isSwingFlag)
                {
                    if (item.stackCount > 0)
                    {
                        disp_name += string.Format("[{0}]", item.stackCount);
                    }
                    else
                    {
                        disp_name = "[FF0000]" + disp_name + "[FFFFFF]";
                    }
                }


                ExcelDataManager excel = ExcelDataManager.Instance;
                // Map chip and price come from the spreadsheet entry of the bag item at itemNo -
                // 1.
                ExcelItems.Item _item = excel.GetItemData(player.bag[item.itemNo - 1].excelId);

                // itemIndex is the display slot, which ItemListManager splits into a line and a
                // side.
                itemListManager.SetItem(itemIndex, item.itemNo, disp_name, _item.macpchip, _item.price, 0);
                itemIndex++;
            }


            #region マップから足元アイテムを取得

            PlayerClass _player = PlayerManager.Instance.playerClass;

            int player_x = _player.position.x;
            int player_y = _player.position.y;
            // The map tile under the player holds an item number; only a positive number means an
            // item lies there.
            int item_no = MapManager.Instance.mapArray[player_x, player_y].itemNo;

            if (item_no > 0)
            {
                // マップ上のアイテムを取得
                MAP.ITEM.DATA player_item = MapManager.Instance.itemDict[item_no];

                // 取得したアイテムから足元アイテムに使えるボタンを設定
                ExcelDataManager excel = ExcelDataManager.Instance;
                ExcelItems.Item item = excel.GetItemData(player_item.excelId);

                // アイテム名を表示用に変更
                string disp_name = player_item.ItemName;

                if (item.isSwing)
                {
                    if (player_item.durability > 0)
                    {
                        disp_name += string.Format("[{0}]", player_item.durability);
                    }
                    else
                    {
                        disp_name = "[FF0000]" + disp_name + "[FFFFFF]";
                    }
                }

                // SetFootItem adds 100 to item_no, which lets UseItem and ThrowItem tell it from
                // bag items.
                itemListManager.SetFootItem(item_no, disp_name, item.macpchip, item.price, 0);

                // With an item underfoot, each drawn row gets a swap button, one per inventory
                // entry.
                for (int i = 0; i < inventory.Count; i++)
                {
                    itemListManager.SetChangeButton(i);
                }

            }

			footerButtonMenu.SetActive(true);
			
			#endregion

        }
        else
        {
            // ステータス
            footerButtonMenu.SetActive(false);
        }
        
        // Shows current and maximum cost, such as "コスト 3/10".
        labelCost.text = "コスト " + player.cost + "/" + player.maxCost;
    }

    /// <summary>
    /// Reverses OpenItemMenu: restores the controller, in-game footer, log and auto buttons, hides
    /// the detail view and pops the back-key handler.
    /// </summary>
    public void CloseItemMenu()
    {
        SoundManager.PlaySE("button_on");
        this.gameObject.SetActive(false);
        uiController.gameObject.SetActive(true);

		footerButtonInGame.SetActive(true);
		footerButtonInItem.SetActive(false);


        _detailManager.gameObject.SetActive( false );


        if (_gameManager != null)
        {
            _gameManager.buttonLogView.SetActive(true);
            _gameManager.buttonAuto.gameObject.SetActive(true);
        }

		AndroidBackKeyManager.Pop();
    }    

    public void SelectItemNo( int item_no )
    {
        selectedItemNo = item_no;
        OpenFairyDialog();
    }

    /// <summary>
    /// Looks up the item on the current page of 10; when found it opens the detail dialog, labels
    /// the use button "振る" for swing items or "使う" for usable ones, and shows the shot button only
    /// for the "arrow" fitting type.
    /// </summary>
    public void SelectItem(int button_no, int item_no)
    {
        SoundManager.PlaySE("button_on");
        
        int pageNo = selectedPageNo;
        int count = 10;
        bool is_point = false;
        List<RogueLib.STRUCT.INVENTORY> inventory = RogueEngine.Instance.GetInventory(pageNo, count, is_point);
        foreach (RogueLib.STRUCT.INVENTORY item in inventory)
        {
            // 選択したIDを検索
            if (item_no == item.itemNo)
            {
                if (_gameManager != null)
                {
                    _gameManager.OpenItemDetailDialog();
                }


                ExcelDataManager excel = ExcelDataManager.Instance;
                // The spreadsheet lookup here uses the inventory entry's itemId, not the bag's
                // excelId.
                ExcelItems.Item item_data = excel.GetItemData(item.itemId);

                if (item_data.isSwing)
                {
                    itemUseLabel.text = "振る";
                }
                else if (item.isUseFlag)
                {
                    itemUseLabel.text = "使う";
                }

                itemShotButton.SetActive(item_data.fittingType == "arrow");




                break;
            }
        }

        // Stored even if the item was not found on the page.
        selectedItemNo = item_no;


    }

    /// <summary>
    /// Calls ItemShot only when the selected item is on the current page; the menu closes either
    /// way.
    /// </summary>
    public void ShotItem()
    {
        Debug.Log( "shot" );
        SoundManager.PlaySE("button_on");

        int pageNo = selectedPageNo;
        int count = 10;
        bool is_point = false;
        List<RogueLib.STRUCT.INVENTORY> inventory = RogueEngine.Instance.GetInventory(pageNo, count, is_point);
        foreach (RogueLib.STRUCT.INVENTORY item in inventory)
        {
            // 選択したIDを検索
            if (item.itemNo == selectedItemNo)
            {
                RogueEngine.Instance.ItemShot(selectedItemNo);
            }
        }

        CloseItemMenu();
    }

    public void UseItem(int select_item_no = -1)
    {
        SoundManager.PlaySE("button_on");
        // The default -1 keeps the earlier selection.
        if (select_item_no > -1)
        {
            selectedItemNo = select_item_no;
        }

        int pageNo = selectedPageNo;
        int count = 10;
        bool is_point = false;
		// Numbers above 100 are the foot item, so the floor item is used instead of a bag item.
		if (selectedItemNo > 100)
		{
			RogueEngine.Instance.FloorItemUse();
		}
		else
		{
	        List<RogueLib.STRUCT.INVENTORY> inventory = RogueEngine.Instance.GetInventory(pageNo, count, is_point);
	        foreach (RogueLib.STRUCT.INVENTORY item in inventory)
	        {
	            // 選択したIDを検索
	            if (item.itemNo == selectedItemNo)
	            {
	                PlayerClass player = PlayerManager.Instance.playerClass;
	                ExcelDataManager excel = ExcelDataManager.Instance;

                    ExcelItems.Item item_data = excel.GetItemData(player.bag[selectedItemNo - 1].excelId);

                    // Swing items are swung, codes S09 and S12 only switch on target mode, and
                    // every other item is used directly.
                    if (item_data.isSwing)
                    {
                        RogueEngine.Instance.ItemSwing(selectedItemNo);
                    }
                    else if (item_data.itemCode == "S09")
                    {
                        isTargetMode = true;
                    }
                    else if (item_data.itemCode == "S12")
                    {
                        isTargetMode = true;
                    }
                    else
                    {
                        RogueEngine.Instance.ItemUse(selectedItemNo);
                    }

	                break;
	            }
	        }
		}

        // Target mode redraws the menu with the target label before it is closed.
        if (isTargetMode)
        {
            OpenItemMenu();
        }

        this.CloseItemMenu();
    }

    public void DropItem()
    {
        SoundManager.PlaySE("button_on");
        RogueEngine.Instance.ItemDrop(selectedItemNo);
        this.CloseItemMenu();
    }

    /// <summary>
    /// Same foot-item rule as UseItem: above 100 throws the floor item.
    /// </summary>
    public void ThrowItem(int select_item_no = -1)
    {
        if (select_item_no > -1)
        {
            selectedItemNo = select_item_no;
        }

        SoundManager.PlaySE("button_on");
		if (selectedItemNo > 100)
		{
			RogueEngine.Instance.FloorItemThrow();
		}
		else
		{
			RogueEngine.Instance.ItemThrow(selectedItemNo);
		}
        this.CloseItemMenu();
    }

    /// <summary>
    /// Exchanges the item underfoot with the selected bag item.
    /// </summary>
    public void ChangeItem( int select_item_no = -1 )
    {
        if( select_item_no > -1 )
        {
            selectedItemNo = select_item_no;
        }

        SoundManager.PlaySE("button_on");

        RogueEngine.Instance.FloorItemPickupAndPutDownBagItem( selectedItemNo );

        this.CloseItemMenu();
    }

    public void CloseItemDialog()
    {
        SoundManager.PlaySE("button_on");
        _detailManager.gameObject.SetActive(false);
    }

    public void NameItem()
    {
    }

    /// <summary>
    /// The item panel slides from y 0 to 640 and fades out while the fang panel slides from 640 to
    /// 0 and fades in after 0.2 s; ResetToBeginning before PlayForward restarts each tween from its
    /// new start values.
    /// </summary>
    public void SwitchFangMode() 
    {
        SoundManager.PlaySE("button_on");

        panelItem.GetComponent<TweenPosition>().from.y = 0.0f;
        panelItem.GetComponent<TweenPosition>().to.y = 640.0f;
        panelItem.GetComponent<TweenPosition>().delay = 0f;
        panelItem.GetComponent<TweenPosition>().ResetToBeginning();
        panelItem.GetComponent<TweenPosition>().PlayForward();
        panelItem.GetComponent<TweenAlpha>().from = 1.0f;
        panelItem.GetComponent<TweenAlpha>().to = 0.0f;
        panelItem.GetComponent<TweenAlpha>().ResetToBeginning();
        panelItem.GetComponent<TweenAlpha>().PlayForward();

        panelFang.GetComponent<TweenPosition>().from.y = 640.0f;
        panelFang.GetComponent<TweenPosition>().to.y = 0.0f;
        panelFang.GetComponent<TweenPosition>().delay = 0.2f;
        panelFang.GetComponent<TweenPosition>().ResetToBeginning();
        panelFang.GetComponent<TweenPosition>().PlayForward();
        panelFang.GetComponent<TweenAlpha>().from = 0.0f;
        panelFang.GetComponent<TweenAlpha>().to = 1.0f;
        panelFang.GetComponent<TweenAlpha>().ResetToBeginning();
        panelFang.GetComponent<TweenAlpha>().PlayForward();

        PlayerClass player = PlayerManager.Instance.playerClass;
        labelCost.text = "コスト " + player.cost + "/" + player.maxCost;
    }

    /// <summary>
    /// Mirror of SwitchFangMode: here the item panel waits 0.2 s and the fang panel leaves at once.
    /// </summary>
    public void SwitchItemMode()
    {
        SoundManager.PlaySE("button_on");

        panelItem.GetComponent<TweenPosition>().from.y = 640.0f;
        panelItem.GetComponent<TweenPosition>().to.y = 0.0f;
        panelItem.GetComponent<TweenPosition>().delay = 0.2f;
        panelItem.GetComponent<TweenPosition>().ResetToBeginning();
        panelItem.GetComponent<TweenPosition>().PlayForward();
        panelItem.GetComponent<TweenAlpha>().from = 0.0f;
        panelItem.GetComponent<TweenAlpha>().to = 1.0f;
        panelItem.GetComponent<TweenAlpha>().ResetToBeginning();
        panelItem.GetComponent<TweenAlpha>().PlayForward();

        panelFang.GetComponent<TweenPosition>().from.y = 0.0f;
        panelFang.GetComponent<TweenPosition>().to.y = 640.0f;
        panelFang.GetComponent<TweenPosition>().delay = 0.0f;
        panelFang.GetComponent<TweenPosition>().ResetToBeginning();
        panelFang.GetComponent<TweenPosition>().PlayForward();
        panelFang.GetComponent<TweenAlpha>().from = 1.0f;
        panelFang.GetComponent<TweenAlpha>().to = 0.0f;
        panelFang.GetComponent<TweenAlpha>().ResetToBeginning();
        panelFang.GetComponent<TweenAlpha>().PlayForward();
    }

    public void UseFang()
    {
        SoundManager.PlaySE("button_on");

		PlayerClass player = PlayerManager.Instance.playerClass;

		// The fang is used only when the player's cost covers the cached cost of slot useFangNo.
		if (player.cost >= fangCost[useFangNo - 1])
		{
			// The engine gets 1000 plus the slot number, so slot 2 sends 1002.
			RogueEngine.Instance.ItemUse( 1000 + useFangNo);
	        this.CloseItemMenu();
		}
		else
		{
			OpenNoCostDialog();
		}
    }

    public void OpenFangDialog()
    {
    }

    public void OpenNoCostDialog()
    {
        SoundManager.PlaySE("button_on");
        dialogNoCost.SetActive(true);
    }

    /// <summary>
    /// Fills the cost to its maximum, then uses slot 1 without the cost check.
    /// </summary>
    public void UseFangDebug()
    {
        SoundManager.PlaySE("button_on");

		useFangNo = 1;

        PlayerClass player = PlayerManager.Instance.playerClass;
        player.cost = player.maxCost;
        RogueEngine.Instance.ItemUse( 1000 + useFangNo );
        this.CloseItemMenu();
    }

    /// <summary>
    /// The back key is pointed at the dialog's OnClose, and any open detail view is hidden.
    /// </summary>
    public void OpenMenuDialog()
    {
        SoundManager.PlaySE("button_on");
        dialogMenu.SetActive(true);
        AndroidBackKeyManager.Push(dialogMenu, "OnClose");

        if (_detailManager.gameObject.activeSelf)
        {
            _detailManager.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Counts the entries on page 0, up to maxBagSize.
    /// </summary>
    public int GetItemCount()
    {
        List<RogueLib.STRUCT.INVENTORY> inventory = RogueEngine.Instance.GetInventory(0, maxBagSize, false);
        return inventory.Count;
    }

    public int GetItemMaxCount()
    {
        return maxBagSize;
    }

    public void OpenFangStatus()
    {

        // UIButton.current is the NGUI button whose click is being handled.
        string btn_name = UIButton.current.name;

        // The last two characters of the button name give the slot: a name ending in "02" gives 2,
        // index 1. int.Parse throws when they are not digits.
        useFangNo = int.Parse( (btn_name.Substring( btn_name.Length - 2, 2 )));

        // A zero cached cost marks an empty slot, so no detail view opens.
        if( fangCost[ useFangNo - 1 ] == 0 ){ return;}
               
        RogueLib.PlayerClass player = PlayerManager.Instance.playerClass;
        // The burst state is set before Open so the detail view can use it.
        _detailManager.is_burst = (player.equippedFangs[ useFangNo - 1 ].bursted);
        _detailManager.Open( player.equippedFangs[ useFangNo - 1 ].fang ,2 );
        _detailManager.gameObject.SetActive( true );

        SoundManager.PlaySE("button_on");
    }

}
