/*
 * Runs the fang box screen: a scrolling grid of button rows, five fangs per row, plus mode
 * switching among list, merge, sell, equip and PvP equip. Rows are cloned from a template child, a
 * few per frame at first, and their count follows the larger of the box capacity and the
 * owned-fang count rounded up to five. Each mode setter clears the side panels, sets mode, and
 * refreshes every slot through UpdateMonsterList. It then calls the Update* helpers, which put
 * equipped, busy, cost and limit-break states on top of that refresh. A fang is found by its index
 * in UserData.Instance.Fangs: row index/5, column index%5.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;
using PellevoLib.CS;
using SLua;

[CustomLuaClass]
public class MonsterManager : MonoBehaviour
{

    /// <summary>
    /// Takes over when a fang is opened in list mode; OpenDetail hands it the fang, and clearPanel
    /// closes it when its panel is active.
    /// </summary>
    public MonsterDetailManager  _detailManager;
    public MonsterMergeManager   _mergeManager;
	public MonsterSellModeManager _sellManager;

    public UILabel labelInfo;
	public UILabel labelSort;
	public UILabel labelBox;
	public UIScrollView scrollView;
    public UIPanel uIPanel;

    /// <summary>
    /// Shown by SetSellMode; when active, setScrollViewRange(true) raises the list's bottom edge to
    /// leave room for it.
    /// </summary>
    public GameObject panelSell;
    public GameObject panelMergeMulti;
    public GameObject panelFangOver;
	public GameObject panelEquip;
	public GameObject panelEquipRemover;
    public GameObject panelMerge;
    public GameObject panelTopMenu;
    public GameObject panelDetail;
	public GameObject scrollBar;
	public GameObject sortWidget;
	public GameObject numberWidget;

    /// <summary>
    /// Invoked by OpenDetail in EQUIP_PVP mode with the chosen fang, and by OnBackButton with null
    /// when the pick is cancelled.
    /// </summary>
    public Action<MonsterFang> onFangSelected;

    public UISprite[] spriteIcon = new UISprite[20];
    public UIButton[] buttonIcon = new UIButton[20];
    /// <summary>
    /// Row controllers indexed by row number; a null entry means the row has not been created yet
    /// or was destroyed by ShrinkMonsterButtons, and every caller checks for null before use.
    /// </summary>
    private MonsterButtonManager[] _monsterButtonManager = new MonsterButtonManager[300];
    /// <summary>
    /// Parallel to _monsterButtonManager; LateUpdate reads each row's collider bounds to decide
    /// whether that row is inside the view.
    /// </summary>
    private BoxCollider[] monsterButtonCollider = new BoxCollider[300];
    private int[] feedsNo = new int[5];
	public UISprite[] spriteModeButton = new UISprite[5];

    /// <summary>
    /// Total slot count, always handled in whole rows of five, so monsterBox / 5 is the row count;
    /// it starts at 100 and is recomputed in Initialize and UpdateMonsterList.
    /// </summary>
    private int monsterBox = 100;
    /// <summary>
    /// Scales both the row spacing (150 units per row) and each row's local scale, so row n sits at
    /// y = -150 * grid_scale * n.
    /// </summary>
    private float grid_scale = 1.0f;
    /// <summary>
    /// Drives how every refresh marks slots and how OpenDetail and OnBackButton react; GetSortMode
    /// also turns it into the key under which sort options are stored.
    /// </summary>
    private Mode mode = Mode.MENU;

	public MonsterSortButtonManager _monsterSortButtonManager;

    public bool doneInit = false;
    /// <summary>
    /// Cost limit handed to each slot's SetCostLimit in equip modes; every non-equip setter resets
    /// it to 0 and SetPvPEquipMode sets it to 999.
    /// </summary>
    public int limit_cost = 0;

    /// <summary>
    /// Uid of the fang last given to SetDetailUID, used as the merge base or the sell candidate
    /// when a mode is entered from a detail view.
    /// </summary>
    private long detail_monster_id;
    /// <summary>
    /// Index of the last row created; ExpandMonsterButtons continues from the row after it and
    /// LateUpdate culls rows below it.
    /// </summary>
    private int makedLineNo = 0;

    /* Mode.MERGE_*用フラグ */
    public bool IsLimitBreakMerge = false;
    public bool IsCustomSoul = false;
    public bool IsChangeJewel = false;
    /// <summary>
    /// Jewel slot handed to the merge manager in change-jewel mode; -1 until set from outside.
    /// </summary>
    public int  ChangeJewelNo = -1;
    public GameObject limitBreakModeButtons;

    private GameObject monsterButtonBase;
    /// <summary>
    /// True while makeMonsterFangList is still creating rows; OnEnable uses it to restart the
    /// coroutine after the object was disabled mid-build.
    /// </summary>
    private bool is_making = false;
    private bool is_make_complete = false;
    /// <summary>
    /// Kept from SetPvPEquipMode so OpenSortDialog can mark the same fangs busy again after a
    /// re-sort.
    /// </summary>
    private MonsterFang[] pvpEquipedFangs;

    /// <summary>
    /// Mode values; GetSortMode relies on their ToString names as sort-option keys, so renaming a
    /// member changes which stored sort option it uses.
    /// </summary>
    private enum Mode : int
    {
        MENU=0,
        LIST=1,
        MERGE_BASE=2,
        MERGE_FEED=3,
        MERGE_FEED_MULTI=4,
        SELL=5,
        EQUIP=6,
        EQUIP_PVP=7,
    }

    void Start()
    {
        // Initialize returns at once if already done, so a call made before Start does not build
        // the grid twice.
        Initialize();
    }

    public void Initialize()
    {
        if (doneInit)
        {
            return;
        }


        // Resets the five feed slots to -1.
        for (int i = 0; i < 5;++i )
        {
            feedsNo[i] = -1;
        }


        UserData userData = UserData.Instance;

        // Capacity is the box maximum unless the player owns more fangs than that; for example 100
        // max and 100 fangs gives 100 slots (20 rows).
        if (userData.Fangs.Count > userData.MonsterBoxMax)
        {
            if (userData.Fangs.Count % 5 == 0)
            {
                monsterBox = userData.Fangs.Count;
            }
            else
            {
                // This branch pads the fang count up to the next multiple of five, as
                // UpdateMonsterList does.
                monsterBox = userData.Fangs.Count + 5 - (userData.Fangs.Count % 5);
            }
        }
        else
        {
            monsterBox = userData.MonsterBoxMax;
        }

        // The coroutine creates the first row before its first yield and only calls
        // UpdateMonsterList after the last row, so doneInit is already set by then whenever it has
        // yielded at least once.
        StartCoroutine (makeMonsterFangList());

        doneInit = true;
        // Shows the count label at once, before the rows finish building over the following
        // frames.
        updateBoxNumber();

        // Tutorial always shows the ID key; otherwise the label comes from the sort option stored
        // for the current mode's sort key.
        if ( TutorialController.isTutorial )
        {
            labelSort.text = SortOption.SortKeyString(SortKey.ID);
        }
        else
        {
            labelSort.text = SortOption.SortKeyString(UserData.Instance.GetSortOption(GetSortMode()).SortKey);
        }

	    scrollView.ResetPosition ();
    }


    private IEnumerator makeMonsterFangList()
    {
        //複製元の取得
        monsterButtonBase = transform.FindChild("MonsterDataLineBase").gameObject;

        is_making = true;
        {
            for (int line_no = 0; line_no < (monsterBox / 5); line_no++)
            {
                // Skipping rows that already exist lets OnEnable restart the coroutine without
                // duplicating rows built before the object was disabled.
                if (_monsterButtonManager[line_no] == null)
                {
                    // Row y offsets grow downward, e.g. with grid_scale 1 row 3 sits at y = -450.
                    Vector3 make_pos = new Vector3(0, -1.0f * (150 * grid_scale) * line_no, 0);
                    GameObject monster = (GameObject)Instantiate(monsterButtonBase, make_pos, Quaternion.identity);
                    monster.SetActive(true);
                    monster.transform.parent = this.gameObject.transform;
                    // localPosition is set again after parenting so the offset is relative to this
                    // manager rather than world space.
                    monster.transform.localPosition = make_pos;
                    monster.transform.localScale = new Vector3(grid_scale, grid_scale, 1);
                    monsterButtonCollider[line_no] = monster.collider as BoxCollider;
                    _monsterButtonManager[line_no] = monster.GetComponent<MonsterButtonManager>();

                    for ( int no = 0; no < 5; no++ )
                    {
                        // Each of the five slots is bound to its absolute fang index, e.g. row 3
                        // slot 2 is index 17.
                        _monsterButtonManager[line_no].SetMonster(no, (line_no * 5) + no);
                        _monsterButtonManager[line_no].SetEnable(no);
                    }
                    makedLineNo = line_no;
                    // Yields one frame per row to spread the cloning cost; a 100-slot box takes 20
                    // frames to build.
                    yield return 0;
                }
            }

        }
        // The final refresh applies sorting and mode marks to the rows just created.
        UpdateMonsterList();

        is_making = false;
        is_make_complete = true;
    }

    void OnEnable()
    {

        // Unity stops a MonoBehaviour's coroutines when its GameObject is deactivated, so an
        // interrupted build is started again here; rows already made are skipped.
        if (doneInit)
        {
            if (is_make_complete)
            {
                return;
            }
            if (is_making)
            {
                StartCoroutine(makeMonsterFangList());
            }
        }
    }

    void LateUpdate()
    {
        // Rows are culled against the panel's clip rectangle in the panel's local space, where
        // clipOffset is the centre of the view.
        Vector2 clipOffset = uIPanel.clipOffset;
        Vector2 viewSize   = uIPanel.GetViewSize();

        float top    = clipOffset.y - viewSize.y /2;
        float bottom = clipOffset.y + viewSize.y /2;

        // 上側が変わっているので 下側も同じだけ変更する
        float adjustHeight = (bottom - top) / 2;
        // Widening by half the view height on each side keeps rows alive within one extra screen;
        // e.g. clip y -300 and height 800 give top -700 and bottom 100, widened to -1100 and 500.
        top  -= adjustHeight;
        bottom  += adjustHeight;

        // Only rows 1 to makedLineNo - 1 are toggled; row 0 and the last created row keep their
        // current active state.
        for (int line_no = 1; line_no < makedLineNo; line_no++) {
            if (_monsterButtonManager[line_no] != null) {
                // The collider centre plus the row's local position gives the row's centre in the
                // manager's space.
                Vector3 localPosition = monsterButtonCollider[line_no].center + _monsterButtonManager[line_no].transform.localPosition;
                Vector3 size          = monsterButtonCollider[line_no].size;

                // The row counts as visible unless its span of one collider height on each side of
                // the centre lies wholly outside [top, bottom].
                float upY   = localPosition.y + size.y;
                float underY = localPosition.y - size.y;

                GameObject go = _monsterButtonManager[line_no].gameObject;
                if (top > upY || bottom < underY) {
                    if (go.activeSelf) {
                        go.SetActive(false);
                    }
                } else {
                    if (!go.activeSelf) {
                        go.SetActive(true);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Refreshes every slot of every row: sorts the fangs, updates the sort label, resizes the grid
    /// to fit, reassigns each slot's index, applies the base state for the current mode and
    /// disables filtered fangs. Passing is_force skips the doneInit guard, as OpenSortDialog does.
    /// </summary>
    public void UpdateMonsterList(bool is_force=false)
    {
        if (!is_force)
        {
            if (!doneInit)
            {
                return;
            }
        }

        UserData userData = UserData.Instance;
	    // Sorting happens before slots are reassigned because each slot is bound by position in
	    // UserData.Instance.Fangs, so the new order shows on the next SetMonster.
	    if(TutorialController.isTutorial)
	    {
            UserData.Instance.Sort("tutorial");
			labelSort.text = SortOption.SortKeyString(SortKey.ID);
	    }
	    else
	    {
			UserData.Instance.Sort (GetSortMode ());
			SortOption sortOption = userData.GetSortOption (GetSortMode ());

			labelSort.text = SortOption.SortKeyString (sortOption.SortKey);

			// The arrow after the key name shows descending (▼) or ascending (▲) order.
			if (sortOption.IsDesc)
		    {
				labelSort.text += "▼";
			}
		    else
		    {
				labelSort.text += "▲";
			}
		}


        /* ボックス数チェック */
        if (userData.Fangs.Count > monsterBox)
        {
            if (userData.Fangs.Count > userData.MonsterBoxMax)
            {
                if (userData.Fangs.Count % 5 == 0)
                {
                    monsterBox = userData.Fangs.Count;
                }
                else
                {
                    monsterBox = userData.Fangs.Count + 5 - (userData.Fangs.Count % 5);
                }
            }
            else
            {
                monsterBox = userData.MonsterBoxMax;
            }
            ExpandMonsterButtons();
        }
        else if (userData.MonsterBoxMax > monsterBox)
        {
            monsterBox = userData.MonsterBoxMax;
            ExpandMonsterButtons();
        }
        else if (userData.MonsterBoxMax < monsterBox)
        {
            if (userData.Fangs.Count <= userData.MonsterBoxMax)
            {
                monsterBox = userData.MonsterBoxMax;
                ShrinkMonsterButtons();
            }
            else
            {
                if (userData.Fangs.Count % 5 == 0)
                {
                    monsterBox = userData.Fangs.Count;
                }
                else
                {
                    monsterBox = userData.Fangs.Count + 5 - (userData.Fangs.Count % 5);
                }
                ShrinkMonsterButtons();
            }
        }

        for (int line_no = 0; line_no < (monsterBox / 5); line_no++)
        {
            if (_monsterButtonManager[line_no] != null)
            {
                for (int no = 0; no < 5; no++)
                {
                    _monsterButtonManager[line_no].SetMonster(no, (line_no * 5) + no);
                    _monsterButtonManager[line_no].SetEnable(no);

                    // Feed and sell modes add protection marks on top of the enabled state.
                    if (mode == Mode.MERGE_FEED || mode == Mode.MERGE_FEED_MULTI || mode == Mode.SELL)
                    {
                        _monsterButtonManager[line_no].SetProtect(no);
                    }
                    if (mode == Mode.EQUIP_PVP)
                    {
                        _monsterButtonManager[line_no].SetAttribute(no);
                    }

                    int monsterIndex = line_no * 5 + no;
                    // The bound check leaves padding slots past the last fang untouched, since
                    // they have no entry to read Filtered from.
                    if (monsterIndex < UserData.Instance.Fangs.Count && UserData.Instance.Fangs[monsterIndex].Filtered)
                    {
                        _monsterButtonManager[line_no].SetDisable(no);
                    }
                }
            }
        }
        // After the base refresh, custom-soul limit-break and change-jewel selection further
        // disable every still-enabled fang whose LimitBreakItem is not 2.
        if (IsLimitBreakMerge && IsCustomSoul)
        {
            AvailableFilter(fang =>
            {
                return fang.LimitBreakItem == 2;
            });
        }
        if (IsChangeJewel) {
            AvailableFilter(fang =>
            {
                return fang.LimitBreakItem == 2;
            });
        }


        updateBoxNumber();
    }

    /// <summary>
    /// Writes the owned-fang count over the box maximum into labelBox; it shows the maximum, not
    /// monsterBox, even when fangs exceed it.
    /// </summary>
    private void updateBoxNumber()
    {
        int fang_num = UserData.Instance.Fangs.Count;
        labelBox.text = "所持数 " + fang_num + "/" + UserData.Instance.MonsterBoxMax;
    }

    // モードがかわったら左上に
    public void ResetMonsterListScrollPoint()
    {
        if (mode != Mode.MENU)
        {
            scrollView.ResetPosition();
        }
    }

    public void ResetMonsterListScrollPointForce()
    {
        scrollView.ResetPosition();
    }

    /// <summary>
    /// Creates the rows from makedLineNo + 1 up to monsterBox / 5 in one go, with the same
    /// placement and slot binding as makeMonsterFangList but without yielding.
    /// </summary>
    public void ExpandMonsterButtons()
    {

        for (int line_no = makedLineNo+1; line_no < (monsterBox / 5); line_no++)
        {
                Vector3 make_pos = new Vector3(0, -1.0f * (150 * grid_scale) * line_no, 0);
                GameObject monster = (GameObject)Instantiate(monsterButtonBase, make_pos, Quaternion.identity);
                monster.SetActive(true);
                monster.transform.parent = this.gameObject.transform;
                monster.transform.localPosition = make_pos;
                monster.transform.localScale = new Vector3(grid_scale, grid_scale, 1);
                monsterButtonCollider[line_no] = monster.collider as BoxCollider;
                _monsterButtonManager[line_no] = monster.GetComponent<MonsterButtonManager>();

                for (int no = 0; no < 5; no++)
                {
                    _monsterButtonManager[line_no].SetMonster(no, (line_no * 5) + no);
                    _monsterButtonManager[line_no].SetEnable(no);
                }

            makedLineNo = line_no;
        }
    }

    /// <summary>
    /// Destroys every row at or beyond the new row count, then sets makedLineNo to the last kept
    /// row; e.g. shrinking to 100 slots keeps rows 0 to 19 and makedLineNo becomes 19.
    /// </summary>
    public void ShrinkMonsterButtons()
    {
        for (int line_no = 0; line_no < _monsterButtonManager.Length; line_no++)
        {
            if (line_no >= (monsterBox / 5))
            {
                if (_monsterButtonManager[line_no] != null)
                {
                    Destroy(_monsterButtonManager[line_no].gameObject);
                    _monsterButtonManager[line_no]=null;
                }
            }
        }

        makedLineNo = (monsterBox / 5) - 1;

    }


    /// <summary>
    /// Writes icons into the fixed 20-entry spriteIcon array, so fangs past its end get no icon;
    /// slots beyond the fang count show the blank icon.
    /// </summary>
    public void SetMonsterList () {
        int fang_num = UserData.Instance.Fangs.Count;
	    for(int i=0; i<fang_num && i<spriteIcon.Length; i++)
	    {
		    MonsterFang fang=UserData.Instance.Fangs[i];
            // A null entry is skipped, leaving whatever icon that slot already showed.
            if (fang == null)
            {
                continue;
            }

		    spriteIcon[i].spriteName="icon_l_"+fang.CardId;
		    spriteIcon[i].MakePixelPerfect();
	    }

        // Only runs when there are fewer than 20 fangs; e.g. 7 fangs blank slots 7 through 19.
        for (int i = fang_num; i < 20 ; i++)
	    {
		    spriteIcon[i].spriteName="icon_l_blank";
		    spriteIcon[i].MakePixelPerfect();
	    }
    }

    public void SetSelectedMonster (int target_id) {
        // The fang's list index maps to a row and column, e.g. index 12 is row 2, column 2.
        int target_index = UserData.Instance.FindFangIndexById(target_id);
        if (_monsterButtonManager[target_index / 5] != null)
        {
            _monsterButtonManager[target_index / 5].SetDisable(target_index % 5);
        }
    }

    public void UnsetSelectedMonster(int target_id)
    {
        int target_index = UserData.Instance.FindFangIndexById(target_id);
        if (_monsterButtonManager[target_index / 5] != null)
        {
            _monsterButtonManager[target_index / 5].SetEnable(target_index % 5);
        }
    }

    /// <summary>
    /// Marks the chosen merge base on its slot.
    /// </summary>
    public void SetBaseMonster (long target_id) {
        int target_index = UserData.Instance.FindFangIndexById(target_id);
        if (_monsterButtonManager[target_index / 5] != null)
        {
            _monsterButtonManager[target_index / 5].SetBaseMonster(target_index % 5);
        }
    }


	public void OpenSortDialog()
	{

        SoundManager.PlaySE("button_on");
        // Builds the sort dialog from a resource each time and reacts through its OnClose
        // callback.
        GameObject dialogObject = DfangUtil.CreateObjectFromResource("Panel(DialogSort)", null);
        UIPanel dialog = dialogObject.GetComponent<UIPanel>();

		MonsterSortButtonManager sortDialog = dialog.GetComponent<MonsterSortButtonManager>();
		// On close the chosen option is stored under the current sort key, the list is re-sorted
		// and force-refreshed, and the mode-specific marks are applied again because the refresh
		// reassigned every slot.
		sortDialog.OnClose = (MonsterSortButtonManager sender) =>
        {
			SortOption option = sortDialog.Option.Clone();
			UserData.Instance.SetSortOption(GetSortMode(), option);

			UserData.Instance.Sort(GetSortMode());
			UpdateMonsterList(true);

            switch (mode)
            {
                case Mode.LIST:
                    UpdateEquipedMonster(true);
                    break;
                case Mode.EQUIP:
                    // Equip modes re-run the cost check, which rebinds slots, before the busy
                    // marks for the equipped fangs.
                    UpdateMonsterListCostCheck(limit_cost);
                    UpdateCurrentEquipedMonster();
                    break;
                case Mode.EQUIP_PVP:
                    UpdateMonsterListCostCheck(limit_cost);
                    UpdateCurrentEquipedPvpMonster(pvpEquipedFangs);
                    break;
                case Mode.MERGE_BASE:
                    UpdateEquipedMonster(true);
                    // Merge base marks the fangs that can be limit-broken in limit-break merge,
                    // otherwise the limit-break item marks, the same split as in SetMergeBaseMode.
                    if (IsLimitBreakMerge)
                    {
                        UpdateLimitBreakAvailableMonster();
                    }
                    else
                    {
                        UpdateLimitBreakItemMonster();
                    }
                    break;
                case Mode.MERGE_FEED:
                    UpdateEquipedMonster();
                    _mergeManager.SetNowFeedMark(false);
                    // Custom-soul and change-jewel feed selection skip the limit-break marks
                    // because UpdateMonsterList has already narrowed them with AvailableFilter.
                    if (!IsCustomSoul && !IsChangeJewel)
                    {
                        UpdateLimitBreakItemMonster();
                        if (IsLimitBreakMerge)
                        {
                            UpdateLimitBreakMergeFeedsMonster(_mergeManager.GetBaseMonsterCardId());
                        }
                    }
                    break;
                case Mode.MERGE_FEED_MULTI:
                    UpdateEquipedMonster();
                    _mergeManager.SetNowFeedMark(true);
                    if (!IsCustomSoul && !IsChangeJewel)
                    {
                        UpdateLimitBreakItemMonster();
                        if (IsLimitBreakMerge)
                        {
                            UpdateLimitBreakMergeFeedsMonster(_mergeManager.GetBaseMonsterCardId());
                        }
                    }
                    break;
                case Mode.SELL:
                    UpdateEquipedMonster();
                    _sellManager.SetNowSellMark();
                    break;
            }
			// Hides the sort button manager held by this screen, not the dialog created above.
			_monsterSortButtonManager.gameObject.SetActive(false);
        };

        // The dialog gets a Clone of the stored option; the stored option is only replaced in
        // OnClose.
        sortDialog.Open(UserData.Instance.GetSortOption(GetSortMode()).Clone(), GetSortModeString());
	}

	/// <summary>
	/// Maps the mode to the key under which sort options are stored, so related modes share one
	/// sort: single feed uses the multi-feed key, and both equip modes use the list key. MENU,
	/// LIST, MERGE_BASE, MERGE_FEED_MULTI and SELL keep their own names.
	/// </summary>
	public string GetSortMode()
	{
		string ret = mode.ToString();
		switch(ret)
		{
		case "MERGE_FEED":
			ret = "MERGE_FEED_MULTI";
			break;
		case "EQUIP_PVP":
            ret = "LIST";
			break;
		case "EQUIP":
            ret = "LIST";
			break;
        default:
            break;

		}
		return ret;
	}

	/// <summary>
	/// Turns the sort key into the dialog title; any key without a case, such as "MENU", is
	/// returned as the raw key name.
	/// </summary>
	public string GetSortModeString()
	{
		string mode = GetSortMode();

        switch(mode)
        {
            case "LIST":
                return "一覧";
            case "MERGE_BASE":
                return "合成ベース";
            case "MERGE_FEED_MULTI":
                return "合成素材";
            case "SELL":
                return "売却";
		}

        return mode;
	}

    /// <summary>
    /// Handles a tap on a slot; button_no is the fang's index in UserData.Instance.Fangs, which
    /// LIST mode uses to open the detail and which also gives the row and column.
    /// </summary>
    public void OpenDetail(int button_no, long uid)
    {
        switch (mode)
        {
            case Mode.LIST:
                HomeManager.instance.labelGuide.text = "ファングの詳しい情報です";
                HomeManager.instance.updateHeader(string.Empty);
                _detailManager.Open(UserData.Instance.Fangs[button_no]);
                break;
            case Mode.MERGE_BASE:
                SoundManager.PlaySE("button_on");
                // The chosen base is disabled on its slot so it cannot also be picked as a feed.
                if (_monsterButtonManager[button_no / 5] != null)
                {
                    _monsterButtonManager[button_no / 5].SetDisable(button_no % 5);
                }
                _mergeManager.DecideBaseMonsterByUID(uid);
                HomeManager.instance.PushMonsterMergeSelectBase();
                HomeManager.instance.labelGuide.text = "素材となるファングを選んでください";
                break;
            case Mode.MERGE_FEED:
                // Picking a single feed ends custom-soul selection before the merge manager takes
                // the choice.
                IsCustomSoul = false;
                SoundManager.PlaySE("button_on");
                _mergeManager.DecideFeedMonsterByUID(uid);
                HomeManager.instance.PushMonsterMergeSelectFeeds();
                break;
            // Multi-feed mode adds the fang to the feed list and stays in the grid so more can be
            // picked.
            case Mode.MERGE_FEED_MULTI:
                SoundManager.PlaySE("systemCursor");
                _mergeManager.DecideFeedMonsterByUID(uid);
                break;
            case Mode.SELL:
				_sellManager.AddSellMonster(uid);
                break;
            case Mode.EQUIP:
            {
                // The equip choice is passed to the sword manager only when the belt dialog is in
                // MonsterSword mode; it is shown in equip mode and given to the manager of the
                // current fang set.
                if(panelEquip.GetComponent<PanelBeltDialog>().IsMode(PanelBeltDialog.SHOW_MODE.MonsterSword))
                {
                    //通常の修正
                    panelEquip.GetComponent<PanelBeltDialog>().Show(PanelBeltDialog.SHOW_MODE.MonsterSword_EquipMode);
                    MonsterSwordManager monsterSwordManager = panelEquip.GetComponent<PanelBeltDialog>().GetMonsterSwordManager();
                    monsterSwordManager._equipManagers[UserData.Instance.CurrentEquipFangSet].DecideEquipMonsterByUID(uid);
                }

                HomeManager.instance.PushMonsterEquipFang();
                break;
            }
            case Mode.EQUIP_PVP:
                // PvP equip returns the chosen fang through the callback and then closes this
                // frame.
                if (onFangSelected != null)
                {
                    onFangSelected(UserData.Instance.FindFangById(uid));
                }
                WindowManager.PopFrame();
                break;
        }
    }

    /// <summary>
    /// Ends multi-feed selection by returning to MERGE_BASE and opening the merge panel.
    /// </summary>
    public void DecideFeedsMulti()
    {
        clearPanel();
        mode = Mode.MERGE_BASE;
        updateModeButton();
        _mergeManager.OpenPanel();
    }


    public void SetTopMenuMode()
    {
        mode = Mode.MENU;
        limit_cost = 0;

        clearPanel();
        updateModeButton();

        HomeManager.instance.labelGuide.text = "ファングの処理を選んでください";
        HomeManager.instance.SetBackButton(false);
        HomeManager.instance.updateHeader("ファング管理");

        // Leaving to the top menu ends limit-break and change-jewel merges, so SetMergeBaseMode is
        // no longer blocked by IsChangeJewel; IsCustomSoul is left as it is.
        IsChangeJewel = false;
        IsLimitBreakMerge = false;

        panelTopMenu.SetActive(true);
        setScrollViewRange(false);
    }


    public void SetListMode(bool noSound=false)
    {
        // The mode is set before UpdateMonsterList so the refresh uses list-mode marks.
        mode = Mode.LIST;
        
		
        if (!noSound)
        {
            SoundManager.PlaySE("button_on");
        }

        limit_cost = 0;

        clearPanel();
        UpdateMonsterList();
        // In the list, equipped fangs get the selectable equip mark rather than busy, so their
        // details can still be opened.
        UpdateEquipedMonster(true);
        updateModeButton();

        HomeManager.instance.labelGuide.text = "情報を見たいファングを選んでください";
        HomeManager.instance.updateHeader("ファング一覧");
        HomeManager.instance.SetBackButton(true);
        setListWidget(true);
        setScrollViewRange(false);

        if (TutorialController.isTutorial)
        {
            scrollView.ResetPosition();
        }
    }

    public void SetMergeBaseMode()
    {
        // チェンジジュエルの時は違うモード再進入しないようにする
        if (IsChangeJewel) {
            return;
        }
        mode = Mode.MERGE_BASE;

        SoundManager.PlaySE("button_on");

        limit_cost = 0;

        clearPanel();

        UpdateMonsterList();
        UpdateEquipedMonster(true);
        updateModeButton();

        if (IsLimitBreakMerge)
        {
            UpdateLimitBreakAvailableMonster();
            HomeManager.instance.labelGuide.text = "限界突破するファングを選んでください";
            HomeManager.instance.updateHeader("限界突破合成");
        }
        else
        {
            UpdateLimitBreakItemMonster();
            HomeManager.instance.labelGuide.text = "ベースとなるファングを選んでください";
            HomeManager.instance.updateHeader("ファング合成");
        }
        HomeManager.instance.SetBackButton(true);

        // Reset runs after the grid marks are set.
        _mergeManager.Reset();

        setListWidget(true);
        setScrollViewRange(false);

        if (TutorialController.isTutorial)
        {
            scrollView.ResetPosition();
        }
    }

    public void SetMergeBaseModePowerUp()
    {
        IsLimitBreakMerge = false;
        IsCustomSoul = false;
        IsChangeJewel = false;
        SetMergeBaseMode();
    }

    public void SetMergeBaseModeLimitBreak()
    {
        // Limit-break merge is unavailable during the tutorial, as are custom soul and change
        // jewel below.
        if ( TutorialController.isTutorial ) return;

        IsLimitBreakMerge = true;
        IsCustomSoul = false;
        IsChangeJewel = false;
        SetMergeBaseMode();
    }

    public void SetMergeFeedCustomSoulMode()
    {
        if ( TutorialController.isTutorial ) return;
        IsCustomSoul = true;
        IsChangeJewel = false;
        // SetMergeFeedsMode's own refresh filters only when IsLimitBreakMerge is also set, so the
        // filter is applied again here to restrict feeds in every case.
        SetMergeFeedsMode();

        AvailableFilter(fang =>
        {
            return fang.LimitBreakItem == 2;
        });

        // These labels overwrite the ones SetMergeFeedsMode just set.
        HomeManager.instance.labelGuide.text = "限界突破の素材ファングを選んでください";
        HomeManager.instance.updateHeader("限界突破合成");
    }

    public void SetMergeFeedChangeJewelMode() {
        if (TutorialController.isTutorial) return;

        // Clearing the limit-break flag makes SetMergeFeedsMode pick its change-jewel labels,
        // which are then replaced below.
        IsLimitBreakMerge = false;
        // Only the first entry takes the base from the detail fang and resets the merge manager;
        // re-entering keeps the stored auto_base_uid and any earlier state.
        if (!IsChangeJewel) {
            IsChangeJewel = true;
            _mergeManager.auto_base_uid = detail_monster_id;
            _mergeManager.Reset();
        }
        _mergeManager.DecideBaseMonsterByUID(_mergeManager.auto_base_uid);
        _mergeManager.DecideChangeEquipedJewel(ChangeJewelNo);
        _mergeManager.SetFeedsNo(0);
        _mergeManager.SetAddMode(0);


        IsCustomSoul = false;
        SetMergeFeedsMode();

        AvailableFilter(fang =>
        {
            return fang.LimitBreakItem == 2;
        });
        HomeManager.instance.labelGuide.text = "付替合成の素材ファングを選んでください";
        HomeManager.instance.updateHeader("付替合成");
    }

    /// <summary>
    /// Enters single-feed selection: equipped fangs are marked busy and, for plain and limit-break
    /// merges, limit-break item and feed marks are added.
    /// </summary>
    public void SetMergeFeedsMode()
    {
        mode = Mode.MERGE_FEED;
        UpdateEquipedMonster();

        SoundManager.PlaySE("button_on");
        
        clearPanel();

        UpdateMonsterList();
        updateModeButton();
        
        if ( IsLimitBreakMerge )
        {
            HomeManager.instance.labelGuide.text = "限界突破の素材ファングを選んでください";
            HomeManager.instance.updateHeader("限界突破合成");
        } 
        else if ( IsChangeJewel )
        {
            HomeManager.instance.labelGuide.text = "付け替え合成の素材ファングを選んでください";
            HomeManager.instance.updateHeader("付替合成");
        }
        else
        {
            HomeManager.instance.labelGuide.text = "素材となるファングを選んでください";
            HomeManager.instance.updateHeader("ファング合成");
        }

        HomeManager.instance.SetBackButton(true);
        // Busy marks are applied again after UpdateMonsterList, which reassigned every slot after
        // the first call above.
        UpdateEquipedMonster();
        
        if ( IsCustomSoul == false && IsChangeJewel == false )
        {
            UpdateLimitBreakItemMonster();

            if ( IsLimitBreakMerge )
            {
                // Limit-break merge also marks which fangs are valid feeds for the chosen base's
                // card id.
                UpdateLimitBreakMergeFeedsMonster(_mergeManager.GetBaseMonsterCardId() );
            }
        }

        setListWidget(true);
        setScrollViewRange(false);

        _mergeManager.SetNowFeedMark(false);
    }

    public void SetMergeFeedsMultiModeSelected()
    {
        SoundManager.PlaySE("button_on");
        limit_cost = 0;
        clearPanel();
        // The mode is set after clearPanel (closing the detail sets the list mode) and before
        // UpdateMonsterList, so the refresh applies feed-mode protection marks.
        mode = Mode.MERGE_FEED;
        UpdateMonsterList();
        UpdateEquipedMonster();
        UpdateLimitBreakItemMonster();
        updateModeButton();

        // The fang from the detail view becomes the merge base and is remembered as auto_base_uid.
        _mergeManager.auto_base_uid = detail_monster_id;
        _mergeManager.DecideBaseMonsterByUID(detail_monster_id);

        HomeManager.instance.PushMonsterMergeSelectBase();

        HomeManager.instance.labelGuide.text = "素材となるファングを選んでください";
        HomeManager.instance.updateHeader("ファング合成");
        HomeManager.instance.SetBackButton(true);
        setListWidget(true);
    }

    public void SetMergeFeedsMultiMode()
    {
        mode = Mode.MERGE_FEED_MULTI;

        clearPanel();
        UpdateMonsterList();
        UpdateEquipedMonster();
        UpdateLimitBreakItemMonster();
        // Multi-feed mode starts with no auto-selected base.
        _mergeManager.auto_base_uid = 0;

        SoundManager.PlaySE("button_on");
        updateModeButton();

        HomeManager.instance.labelGuide.text = "素材となるファングを選んで決定を押してください";
        HomeManager.instance.updateHeader("ファング合成");
        HomeManager.instance.SetBackButton(true);

        panelMergeMulti.gameObject.SetActive(true);
        // The multi-feed panel sits under the list, so the list's bottom edge is raised.
        setScrollViewRange(true);
        setListWidget(true);
    }

    public void SetSellModeSelect()
    {
        // SetSellMode clears auto_add_id, so the detail fang's uid has to be written after it
        // returns.
        SetSellMode();
        _sellManager.auto_add_id = detail_monster_id;
    }

    public void SetSellMode()
    {
        _sellManager.auto_add_id = 0;

        SoundManager.PlaySE("button_on");
        limit_cost = 0;

        // Set after clearPanel: closing a detail opened from the list (SetSellModeSelect) sets the list mode.
        clearPanel();
        mode = Mode.SELL;

        UpdateMonsterList();
        UpdateEquipedMonster();
        updateModeButton();

        // Any earlier sell selection is cleared after the grid refresh.
        _sellManager.ClearSellData();
        

        HomeManager.instance.labelGuide.text = "売却するファングを選んでください";
        HomeManager.instance.updateHeader("ファング売却");
        HomeManager.instance.SetBackButton(true);

        panelSell.gameObject.SetActive(true);
        setListWidget(true);
        setScrollViewRange(true);
    }

    public void SetEquipMode()
    {
        mode = Mode.EQUIP;

        SoundManager.PlaySE("button_on");

        clearPanel();

        UpdateMonsterList();
        // The cost check rebinds each slot and applies limit_cost, then the current set's fangs
        // are marked busy.
        UpdateMonsterListCostCheck(limit_cost);
        UpdateCurrentEquipedMonster();
        updateModeButton();

        HomeManager.instance.labelGuide.text = "装着するファングを選んでください";
        HomeManager.instance.updateHeader("ファング装着");
        HomeManager.instance.SetBackButton(true);

        panelEquip.GetComponent<PanelBeltDialog>().Show(PanelBeltDialog.SHOW_MODE.MonsterSword_EquipMode);
        HomeManager.instance.PushMonsterEquip();
        setListWidget(true);
        setScrollViewRange(false);
    }

    public void SetPvPEquipMode(MonsterFang[] equipFangs)
    {
        mode = Mode.EQUIP_PVP;

        clearPanel();

        UpdateMonsterList();
        // A limit of 999 with the cost check still adds attribute display in PvP mode.
        limit_cost = 999;
        UpdateMonsterListCostCheck(limit_cost);
        pvpEquipedFangs = equipFangs;
        UpdateCurrentEquipedPvpMonster(equipFangs);
        updateModeButton();

        HomeManager.instance.labelGuide.text = "装着するファングを選んでください";
        HomeManager.instance.updateHeader("ファング装着");
        HomeManager.instance.SetBackButton(true);
        HomeManager.instance.PushMonsterEquip();
        setListWidget(true);
        setScrollViewRange(false);
    }

    // パネル表示をオフにする、リストビューの変化を無効には出来ない
    public void clearPanel()
    {
        // The detail window is closed through its manager, and only when its panel is active.
        if ( panelDetail.activeSelf )
        {
            _detailManager.CloseWindow();
        }
        panelSell.gameObject.SetActive(false);
		panelMergeMulti.gameObject.SetActive(false);
		panelTopMenu.SetActive(false);
		panelMerge.gameObject.SetActive(false);
		// The list widgets are hidden too; every mode setter that shows the list turns them back
		// on with setListWidget(true).
		panelEquip.GetComponent<PanelBeltDialog>().Hide();
		setListWidget(false);
    }

    private void updateModeButton()
    {
        // All three menu buttons are turned off, then the one for the mode is lit: list 0, any
        // merge mode 1, sell 2. MENU and the equip modes leave all three off.
        for ( int i = 0; i < 3; i++ )
        {
            spriteModeButton[i].spriteName = "btn_menu_off";
        }

        switch (mode)
        {
            case Mode.LIST:
                spriteModeButton[0].spriteName = "btn_menu_on";
                break;
            case Mode.MERGE_BASE:
                spriteModeButton[1].spriteName = "btn_menu_on";
                break;
            case Mode.MERGE_FEED:
                spriteModeButton[1].spriteName = "btn_menu_on";
                break;
            case Mode.MERGE_FEED_MULTI:
                spriteModeButton[1].spriteName = "btn_menu_on";

                break;
            case Mode.SELL:
                spriteModeButton[2].spriteName = "btn_menu_on";
                break;
        }
    }

    /// <summary>
    /// Passes the mark number and selectable flag for the fang with this uid through to its slot.
    /// </summary>
    public void SetSelectedMonsterMark(int no, long uid, bool selectable=true)
    {

        int target_index = UserData.Instance.FindFangIndexById(uid);

        if (_monsterButtonManager[target_index / 5] != null)
        {
            _monsterButtonManager[target_index / 5].SetSelected(target_index % 5, no, selectable);
        }
    }

    public void UnsetSelectedMonsterMark(long uid)
    {

        int target_index = UserData.Instance.FindFangIndexById(uid);

        if (_monsterButtonManager[target_index / 5] != null)
        {
            _monsterButtonManager[target_index / 5].UnsetSelected(target_index % 5);
        }
    }


    /// <summary>
    /// Marks as busy only the fangs in the three slots of the current equip set; other sets and PvP
    /// parties are left unmarked.
    /// </summary>
    public void UpdateCurrentEquipedMonster() {
        if (!doneInit)
        {
            return;
        }

        UserData userData = UserData.Instance;

        for (int equipNo = 0; equipNo < 3; equipNo++)
        {

            if (userData.EquipFangSets[userData.CurrentEquipFangSet][equipNo] != null)
            {
                int target_index = UserData.Instance.FindFangIndexById(userData.EquipFangSets[userData.CurrentEquipFangSet][equipNo].Id);
                // A negative index means the equipped fang is no longer in the list, and it is
                // skipped.
                if (target_index > -1 && _monsterButtonManager[target_index / 5] != null)
                {
                    _monsterButtonManager[target_index / 5].SetBusy(target_index % 5);
                }
            }
        }

        updateBoxNumber();
    }

    /// <summary>
    /// Marks the given PvP fangs busy with the PvP state; null entries are empty slots, and unlike
    /// the other Update* methods this one has no doneInit guard.
    /// </summary>
    public void UpdateCurrentEquipedPvpMonster(MonsterFang[] equipFangs)
    {
        foreach (var equipFang in equipFangs)
        {
            if (equipFang == null)
            {
                continue;
            }
            
            // 他のパーティーに入ってたら選択できないように
            int target_index = UserData.Instance.FindFangIndexById(equipFang.Id);
            if (target_index > -1 && _monsterButtonManager[target_index / 5] != null)
            {
                _monsterButtonManager[target_index / 5].SetBusyPVP(target_index % 5);
            }
        }

        updateBoxNumber();
    }

    /// <summary>
    /// Marks every fang used in any PvP party or any of the first maxFangSet equip sets; selectable
    /// true gives the equip mark (list and merge base), false the busy mark (feed and sell).
    /// </summary>
    public void UpdateEquipedMonster(bool selectable = false) {
        if (!doneInit)
        {
            return;
        }

		// The number of equip sets checked comes from configuration, with 3 as the default.
		int maxFangSet = Configure.GetInt("Home.MaxFangSet", 3);
        
        UserData userData=UserData.Instance;

        foreach (var party in userData.Pvp.Parties)
        {
            foreach (var fangUID in party)
            {
                // 使っていない場合は無視
                if (fangUID == 0)
                {
                    continue;
                }

                int target_index = userData.FindFangIndexById(fangUID);
                
                if (target_index > -1 && _monsterButtonManager[target_index / 5] != null)
                {
                    if (selectable)
                    {
                        _monsterButtonManager[target_index / 5].SetEquip(target_index % 5);
                    }
                    else
                    {
                        _monsterButtonManager[target_index / 5].SetBusy(target_index % 5);
                    }
                }
            }
        }

        for (int setNo = 0; setNo < maxFangSet; setNo++)
        {
            for (int equipNo = 0; equipNo < 3; equipNo++)
            {
                if (userData.EquipFangSets[setNo][equipNo] != null)
                {
                    int target_index = userData.FindFangIndexById(userData.EquipFangSets[setNo][equipNo].Id);
                    if (target_index > -1 && _monsterButtonManager[target_index / 5] != null)
                    {
                        if (selectable)
                        {
                            _monsterButtonManager[target_index / 5].SetEquip(target_index % 5);
                        }
                        else
                        {
                            _monsterButtonManager[target_index / 5].SetBusy(target_index % 5);
                        }
                    }
                }
            }
        }

        updateBoxNumber();
    }


    /// <summary>
    /// Rebinds every slot to its index and then applies the cost limit, so it works as a refresh as
    /// well as a mark; in PvP mode attributes are added again too.
    /// </summary>
    public void UpdateMonsterListCostCheck(int limit) {
        if (!doneInit)
        {
            return;
        }

        for (int line_no = 0; line_no < (monsterBox / 5); line_no++) {
            for (int no = 0; no < 5; no++)
            {
                if (_monsterButtonManager[line_no] != null)
                {
                    _monsterButtonManager[line_no].SetMonster(no, (line_no * 5) + no);
                    _monsterButtonManager[line_no].SetCostLimit(no, limit);
                    if (mode == Mode.EQUIP_PVP)
                    {
                        _monsterButtonManager[line_no].SetAttribute(no);
                    }
                }
            }
        }

        updateBoxNumber();
    }


    public void SetDetailUID(long uid)
    {
        detail_monster_id = uid;
    }

    public void ClosePnaelMerge () {
        panelMerge.SetActive(false);
    }

    /// <summary>
    /// Moves the list's bottom edge up when a panel sits below it: 146 for the list and 170 for the
    /// scroll bar normally, 222 and 240 with a panel open. Both anchor arguments get the same
    /// value, and the panel is refreshed so the new clip area applies.
    /// </summary>
    private void setScrollViewRange(bool panel_active, bool resetPosition=false)
    {
        UIPanel listPanel = scrollView.gameObject.GetComponent<UIPanel>();

        float bottomAchorWithMargin = 146f;
        float bottomAchorWithoutMargine = 170f;

        // 高さがもつ変動するときは　上の方を調整する
        if (panel_active)
        {
            bottomAchorWithMargin = 222f;
            bottomAchorWithoutMargine = 240f;
        }
        
        listPanel.bottomAnchor.Set(bottomAchorWithMargin, bottomAchorWithMargin);
        listPanel.Refresh();

        // Both scroll bar widgets use the larger offset so the bar lines up with the list.
        UIProgressBar scrollBar = scrollView.verticalScrollBar;

        if (scrollBar != null)
        {
            UIWidget widget = scrollBar.backgroundWidget;
            if (widget != null)
            {
                widget.bottomAnchor.Set(bottomAchorWithoutMargine, bottomAchorWithoutMargine);
            }
            widget = scrollBar.foregroundWidget;
            if (widget != null)
            {
                widget.bottomAnchor.Set(bottomAchorWithoutMargine, bottomAchorWithoutMargine);
            }
            
        }

        if (resetPosition)
        {
            scrollView.ResetPosition();
        }
    }
    
    /// <summary>
    /// The list is hidden through panel alpha rather than deactivation, so the rows and the scroll
    /// view stay active while the side widgets are toggled.
    /// </summary>
    private void setListWidget(bool active)
    {
        if (active)
        {
            scrollView.gameObject.GetComponent<UIPanel>().alpha = 1;
        }
        else
        {
            scrollView.gameObject.GetComponent<UIPanel>().alpha = 0;
        }

        scrollBar.SetActive(active);
        sortWidget.SetActive(active);
        numberWidget.SetActive(active);
    }

    // mainButtonの戻るに対応しているので関数名を変更しました
    public void OnBackButton()
    {
        switch (mode)
        {
            case Mode.LIST:
                SetTopMenuMode();
                break;
            case Mode.MERGE_BASE:
                // If the merge manager is active the back step returns to base selection, or to
                // the top menu during change-jewel; otherwise a sub-step is closed.
                if (_mergeManager.gameObject.activeInHierarchy)
                {
                    if (IsChangeJewel) {
                        SetTopMenuMode();
                    } else {
                        SetMergeBaseMode();
                    }
                }
                else
                {
                    SetTopMenuMode();
                }
                break;
            case Mode.MERGE_FEED:
                if (_mergeManager.gameObject.activeInHierarchy)
                {
                    if (IsChangeJewel) {
                        SetTopMenuMode();
                    } else {
                        SetMergeBaseMode();
                    }
                }
                else if (IsChangeJewel)
                {
                    _mergeManager.auto_base_uid = detail_monster_id;
                    _mergeManager.DecideBaseMonsterByUID(detail_monster_id);
                    _mergeManager.DecideChangeEquipedJewel(ChangeJewelNo);
                    _mergeManager.SetFeedsNo(0);
                }
                else
                {
                    // Back from custom-soul feed selection ends custom soul and shows the merge
                    // panel again.
                    IsCustomSoul = false;
                    _mergeManager.panelMerge.SetActive(true);
                }
                break;
            case Mode.MERGE_FEED_MULTI:
                Debug.Log("MERGE_FEED_MULTI");
                if (_mergeManager.gameObject.activeInHierarchy)
                {
                    if (IsChangeJewel) {
                        SetTopMenuMode();
                    } else {
                        SetMergeBaseMode();
                    }
                }
                else
                {
                    _mergeManager.panelMerge.SetActive(true);
                }
                break;
            case Mode.SELL:
                SetTopMenuMode();
                break;
            case Mode.EQUIP:
                //通常の修正
                if (panelEquip.activeInHierarchy)
                {
                    panelEquip.GetComponent<PanelBeltDialog>().UpdateFangSet();
                    SetTopMenuMode();
                }
                else
                {
                    panelEquip.GetComponent<PanelBeltDialog>().OnBackEquip();
                }
                break;
            case Mode.EQUIP_PVP:
                // Cancelling PvP selection reports null through the callback before the frame
                // closes.
                if (onFangSelected != null)
                {
                    onFangSelected(null);
                }
                WindowManager.PopFrame();
                break;
        }
    }

    // protect=true のとき uidのモンスターをselectableにセットしなおす
    public void RecoverySetMode(long uid, bool protect)
    {
        // Refreshes the grid and reapplies the current mode's marks, the same sequence
        // OpenSortDialog runs; only when protect is set is the uid also removed from the merge or
        // sell selection.
        UpdateMonsterList();
        switch (mode)
        {
            case Mode.LIST:
                UpdateEquipedMonster(true);
                break;
            case Mode.EQUIP:
                UpdateMonsterListCostCheck(limit_cost);
                UpdateCurrentEquipedMonster();
                break;
            case Mode.MERGE_BASE:
                UpdateEquipedMonster(true);
                if (protect)
                {
                    _mergeManager.Remove(uid);
                }
                if (IsLimitBreakMerge)
                {
                    UpdateLimitBreakAvailableMonster();
                }
                else
                {
                    UpdateLimitBreakItemMonster();
                }
                break;
            case Mode.MERGE_FEED:
                UpdateEquipedMonster();
                if (protect)
                {
                    _mergeManager.Remove(uid);
                    _mergeManager.SetNowFeedMark(false);

                    if (!IsCustomSoul)
                    {
                        UpdateLimitBreakItemMonster();
                        if (IsLimitBreakMerge)
                        {
                            UpdateLimitBreakMergeFeedsMonster(_mergeManager.GetBaseMonsterCardId());
                        }
                    }
                }
                
                break;
            case Mode.MERGE_FEED_MULTI:
                UpdateEquipedMonster();
                if (protect)
                {
                    _mergeManager.Remove(uid);
                    _mergeManager.SetNowFeedMark(true);

                    if (!IsCustomSoul)
                    {
                        UpdateLimitBreakItemMonster();
                        if (IsLimitBreakMerge)
                        {
                            UpdateLimitBreakMergeFeedsMonster(_mergeManager.GetBaseMonsterCardId());
                        }
                    }
                }
                break;
            case Mode.SELL:
                UpdateEquipedMonster();
                if (protect)
                {
                    _sellManager.Remove(uid);
                    _sellManager.SetNowSellMark();
                }
                break;
        }
    }

    /// <summary>
    /// Applies the limit-break availability state to every slot of every existing row.
    /// </summary>
    public void UpdateLimitBreakAvailableMonster()
    {
        if ( doneInit == false )
        {
            return;
        }

        for ( int line_no = 0;line_no < (monsterBox / 5);line_no++ )
        {
            for ( int no = 0;no < 5;no++ )
            {
                if ( _monsterButtonManager[line_no] != null )
                {
                    _monsterButtonManager[line_no].SetLimitBreakAvailable(no);
                }
            }
        }
    }

    /// <summary>
    /// Can only narrow: slots already disabled or without a fang are skipped, so a slot the
    /// callback rejects is disabled and one it accepts keeps its enabled state.
    /// </summary>
    public void AvailableFilter(System.Predicate<MonsterFang> callback)
    {
        for (int lineNo = 0; lineNo < (monsterBox / 5); ++lineNo)
        {
            for (int no = 0;no < 5;++no)
            {
                if (_monsterButtonManager[lineNo] != null)
                {
                    var btn = _monsterButtonManager[lineNo].monsterButton[no];

                    if (!btn.gameObject.GetComponent<UIButton>().isEnabled)
                    {
                        continue;
                    }

                    if (btn.Fang == null)
                    {
                        continue;
                    }

                    btn.gameObject.GetComponent<UIButton>().isEnabled = callback(btn.Fang);
                }
            }
        }
    }

    /// <summary>
    /// Switches merge base selection to limit-break and highlights its button green while the
    /// normal button goes plain; SetMergeBaseMode does nothing while IsChangeJewel is set, but the
    /// button sprites still change.
    /// </summary>
    public void OnPushLimitBreakModeButton()
    {
        IsLimitBreakMerge = true ;
        SetMergeBaseMode();
        
        limitBreakModeButtons.transform.FindChild("Button(01_Normal)").gameObject.GetComponent<UIButton>().normalSprite = "button_general";
        limitBreakModeButtons.transform.FindChild("Button(01_Normal)/Background").gameObject.GetComponent<UISprite>().spriteName = "button_general";
        
        limitBreakModeButtons.transform.FindChild("Button(02_LimitBreak)").gameObject.GetComponent<UIButton>().normalSprite = "button_general_green";
        limitBreakModeButtons.transform.FindChild("Button(02_LimitBreak)/Background").gameObject.GetComponent<UISprite>().spriteName = "button_general_green";

    }
    
    /// <summary>
    /// The reverse of OnPushLimitBreakModeButton: plain merge, with the normal button highlighted.
    /// </summary>
    public void OnPushPowerUpModeButton()
    {
        IsLimitBreakMerge = false;
        SetMergeBaseMode();

        limitBreakModeButtons.transform.FindChild("Button(01_Normal)").gameObject.GetComponent<UIButton>().normalSprite = "button_general_green";
        limitBreakModeButtons.transform.FindChild("Button(01_Normal)/Background").gameObject.GetComponent<UISprite>().spriteName = "button_general_green";
        
        limitBreakModeButtons.transform.FindChild("Button(02_LimitBreak)").gameObject.GetComponent<UIButton>().normalSprite = "button_general";
        limitBreakModeButtons.transform.FindChild("Button(02_LimitBreak)/Background").gameObject.GetComponent<UISprite>().spriteName = "button_general";
   }

    /// <summary>
    /// Marks each slot as a valid or invalid limit-break feed against the base's card id.
    /// </summary>
    public void UpdateLimitBreakMergeFeedsMonster(int base_card_id )
    {
        if ( doneInit == false )
        {
            return;
        }

        for ( int line_no = 0;line_no < (monsterBox / 5);line_no++ )
        {
            for ( int no = 0;no < 5;no++ )
            {
                if ( _monsterButtonManager[line_no] != null )
                {
                    _monsterButtonManager[line_no].SetLimitBreakFeeds(no,base_card_id);
                }
            }
        }

    }

    /// <summary>
    /// Applies the limit-break item state to every slot of every existing row.
    /// </summary>
    public void UpdateLimitBreakItemMonster()
    {
        if ( doneInit == false )
        {
            return;
        }

        for ( int line_no = 0;line_no < (monsterBox / 5);line_no++ )
        {
            for ( int no = 0;no < 5;no++ )
            {
                if ( _monsterButtonManager[line_no] != null )
                {
                    _monsterButtonManager[line_no].SetLimitBreakItem(no);
                }
            }
        }
    }

    #region "helper"

    public bool IsListMode()
    {
        return mode == Mode.LIST;
    }

    #endregion
}
