/*
 * Builds and maintains a vertical list of event-area buttons under this object, one per entry in
 * the user's event-area list, cloned from a hidden template child. Start loads a lock-icon atlas
 * asynchronously and does the first forced build inside the load callback; OnEnable rebuilds on
 * every later reactivation. SetEventButtons fills each clone from stage data and hides expired or
 * unusable ones, then AdjustButtonPosition packs the visible ones into rows. Update separately
 * shows a rate-up banner while an "event" rate-up is active.
 */
using UnityEngine;
using SLua;
using System;


using PellevoLib.CS;
using PlayerPrefs = PellevoLib.CS.PlayerPrefs;
[CustomLuaClass]
public class DungeonButtonEventManager : MonoBehaviour
{
	private const float buttonHeight = 200.0F;

    public GameObject arrowObject;

    private GameObject dungeonButtonBase;
    /// <summary>
    /// Slots are indexed by position in the event-area list, so slot no belongs to EventAreas[no];
    /// null means that clone has not been created yet.
    /// </summary>
    private GameObject[] dungeonButtons = new GameObject[256];

	/// <summary>
	/// Set only after the first build inside the atlas callback, so OnEnable cannot rebuild before
	/// the template and slots are ready.
	/// </summary>
	private bool isLoad = false;

	public float buttonOffsetY = -40.0F;
    public GameObject objItemBonus = null;
    public UILabel labelItemBonus;
    public UILabel labelRest;

    /// <summary>
    /// Time.time of the last full rebuild, used to limit SetEventButtons to one full pass per
    /// second.
    /// </summary>
    float last_update_time = 0;

    // Use this for initialization
    void Start()
    {
        dungeonButtonBase = this.transform.FindChild("DungeonButtonBase").gameObject;
        var dbtn = dungeonButtonBase.GetComponent<DungeonButton>();
        // The whole first build happens inside this callback, so when the template has no lock
        // sprite, no buttons are built and isLoad stays false.
        if (dbtn.spriteLock != null)
        {
            FileManager.FileLoader.LoadAsync("EventLockAtlas.unity3d", (value) =>
            {
                // On a load error the lock sprite keeps its prefab look, but the button list is
                // still built below.
                if (value != null && value.IsLoadError == false)
                {
                    var obj = FileManager.FileManager.FindAssetObject(value, typeof(GameObject)) as GameObject;
                    dbtn.spriteLock.atlas = obj.GetComponent<UIAtlas>();
                    dbtn.spriteLock.spriteName = "event_lock";
                    // The parent button's normal sprite is switched too, so the button keeps
                    // showing the lock image when its state resets its sprite.
                    dbtn.spriteLock.transform.parent.gameObject.GetComponent<UIButton>().normalSprite = dbtn.spriteLock.spriteName;
                    dbtn.spriteLock.MakePixelPerfect();
                }
                //ローカル管理のダンジョンボタンを初期化
				for(var no = 0; no < dungeonButtons.Length; no++) {
					dungeonButtons[no] = null;
				}
                SetEventButtons(true);
                isLoad = true;
            });
        }
    }
	
    // Update is called once per frame
    void Update()
    {
        // The banner exists only after SetEventButtons has created it, so nothing happens here
        // before the first build.
        if (objItemBonus != null)
        {
            var now = UserData.Instance.ServerNow;
            // The banner is shown only while the rate-up has not expired and its type list
            // includes "event"; in every other case it is hidden and its labels are cleared.
            if (UserData.Instance.RateUpDisabledAt > now)
            {
                if (Array.IndexOf(UserData.Instance.RateUpTypes, "event") >= 0)
                {
                    objItemBonus.SetActive(true);
                    labelItemBonus.text = UserData.Instance.RateUpDesc;
                    labelRest.text = DfangUtil.RestTimeString(UserData.Instance.RateUpDisabledAt);
                }
                else
                {
                    objItemBonus.SetActive(false);
                    labelItemBonus.text = string.Empty;
                    labelRest.text = string.Empty;
                }
            }
            else
            {
                objItemBonus.SetActive(false);
                labelItemBonus.text = string.Empty;
                labelRest.text = string.Empty;
            }
        }
    }

	void OnEnable() {
		if (isLoad) {
            SetEventButtons(true);
		}
	}



    /// <summary>
    /// Packs visible buttons into consecutive rows, skipping inactive or nearly transparent ones so
    /// hidden buttons leave no gaps. With buttonHeight 200 and buttonOffsetY -40, three visible
    /// buttons get y = -40, -240 and -440, whatever their slot numbers.
    /// </summary>
    public void AdjustButtonPosition()
    {
        int index = 0;
        for (int no = 0; no < UserData.Instance.Event.EventAreas.Count; no++)
        {
            if (dungeonButtons[no] != null && dungeonButtons[no].activeInHierarchy && dungeonButtons[no].GetComponent<UIWidget>().alpha > 0.1f)
            {
                dungeonButtons[no].transform.localPosition = new Vector3(0.0F, -(buttonHeight * index) + buttonOffsetY, 0.0F);
                index++;
            }
        }
	}

    public void SetEventButtons(bool is_force = false)
    {
        // An unforced call within one second of the last full rebuild only repacks and re-clamps
        // the scroll view. For example, after a rebuild at Time.time 10.0, a call at 10.5 skips
        // the data refresh.
        if (!is_force && last_update_time + 1f > Time.time)
        {
            AdjustButtonPosition();
            this.transform.parent.parent.gameObject.GetComponent<UIScrollView>().RestrictWithinBounds(true);
            return;
        }

        last_update_time = Time.time;

		//ブースト促進ポップアップ表示
        if (objItemBonus == null)
        {
            // Created once and parented three levels up, beside the scroll view rather than inside
            // the scrolling content.
            var pnlObj = Resources.Load("Home/Panel(ItemBonus)") as GameObject;
            var tmp = Instantiate(pnlObj) as GameObject;
            tmp.transform.parent = this.transform.parent.parent.parent;
            tmp.transform.localPosition = new Vector3(0f, 320f, 0f);
            tmp.transform.localScale = Vector3.one;
            objItemBonus = tmp;
            objItemBonus.SetActive(false);

            labelItemBonus = objItemBonus.transform.FindChild("Label(Desc)").gameObject.GetComponent<UILabel>();
            labelRest = objItemBonus.transform.FindChild("Label(Rest)").gameObject.GetComponent<UILabel>();
        }

		//ダンジョンボタンを初期化
		int no;
		// All existing buttons are hidden first, so slots beyond the current event count stay
		// hidden after the list shrinks.
		for(no = 0; no < dungeonButtons.Length; no++) {
			if (dungeonButtons[no] != null) {
				dungeonButtons[no].SetActive(false);
			}
		}

		int eventNo = 0;

		for (no = 0; no < UserData.Instance.Event.EventAreas.Count; no++) {
			//配列にダンジョンがなければ追加する
			if (dungeonButtons [no] == null) {
				dungeonButtons [no] = Instantiate (dungeonButtonBase) as GameObject;
				dungeonButtons [no].SetActive(true);
				dungeonButtons [no].transform.parent = this.gameObject.transform;
				// This placement is provisional; AdjustButtonPosition at the end repacks the
				// visible rows.
				dungeonButtons [no].transform.localPosition = new Vector3(0.0F, -(buttonHeight * no) + buttonOffsetY, 0.0F);
				dungeonButtons [no].transform.localScale = Vector3.one;
				dungeonButtons [no].name = "Event" + string.Format("{0:D3}", no + 1);
				eventNo++;
			}

			//存在していたらダンジョンボタンを有効化して情報を更新
			if (dungeonButtons [no] != null) {
				// 冒険情報を取り出し
				var data = UserData.Instance.Event.EventAreas[no];
                int areaId = UserData.Instance.Event.EventAreas[no].AreaId;
                // The area id must exist in the stage data dictionary, because the indexer throws
                // on a missing key.
                StageDataManager.AreaData areaData = StageDataManager.Instance.areaDataDict[areaId];
				string areaName = areaData.areaName;
				string property = areaData.property;
				
                dungeonButtons[no].GetComponent<DungeonButton>().SetID(areaId);
                dungeonButtons[no].GetComponent<DungeonButton>().SetName(areaName);
                dungeonButtons[no].GetComponent<DungeonButton>().SetProperty(property, false);
                dungeonButtons[no].GetComponent<DungeonButton>().SetEventImage(areaId, false, no);
                dungeonButtons[no].GetComponent<DungeonButton>().SetEnableTime(UserData.Instance.Event.EventAreas[no].EnabledAt);
                dungeonButtons[no].GetComponent<DungeonButton>().SetDisableTime(UserData.Instance.Event.EventAreas[no].DisabledAt);

                var restTime = DfangUtil.RestTimeString(data.DisabledAt);

                string bonus = string.Empty;
                var dungeon = UserData.Instance.FindEnabledEventDungeon(data.AreaId);
                if (dungeon != null)
                {
                    bonus = DfangUtil.BonusMessage(dungeon);
                }

                // An empty remaining-time string hides the button; otherwise the bonus text and
                // remaining time are written into it before it is shown.
                if (restTime == string.Empty)
                {
                    dungeonButtons[no].SetActive(false);
                }
                else
                {
                    // ボーナス情報を更新
                    dungeonButtons[no].GetComponent<DungeonButton>().SetBonus(bonus, restTime, 240f, 80f, -215f);
                    dungeonButtons[no].SetActive(true);
                }

				//エリア解放フラグが立っていなければ、出来立てのストーリーIDをセットしておく(ストーリー画面開く用)
				if (PlayerPrefs.GetInt ("area_info_" + areaId.ToString(), 0) == 0) {
					// When several areas lack the flag, disp_story ends up holding the last one in
					// list order.
					PlayerPrefs.SetInt ("disp_story", areaId);
					PlayerPrefs.Flush();
				}

                // Even a button shown above is hidden again when it requires a stack item and the
                // user holds none of it.
                var stack = dungeonButtons[no].GetComponent<DungeonButton>().GetRequireStackItem();
                if (stack.StackItemId != 0 && stack.Num <= 0)
                {
                    dungeonButtons[no].SetActive(false);
                }
            }
        }

        AdjustButtonPosition();
        this.transform.parent.parent.gameObject.GetComponent<UIScrollView>().RestrictWithinBounds(true);
    }

    public void SetDebugEventButtons()
    {
        // The body runs only under the "Dev" condition; it marks every created event button as
        // debug and repacks.
        Configure.Condition("Dev", () =>
        {
            for (int no = 0; no < UserData.Instance.Event.EventAreas.Count; no++)
            {
                if (dungeonButtons[no] != null)
                {
                    dungeonButtons[no].GetComponent<DungeonButton>().SetDebug();
                }
            }
            AdjustButtonPosition();
        });
    }
}
