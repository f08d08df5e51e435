/*
 * Builds the list of area buttons, or of tutorial buttons when IsTutorialMode is set, as clones of
 * a hidden template child kept in a 256-slot array indexed by area or tutorial number. Start
 * clears the slots and does the first build, and OnEnable repeats the same build on every later
 * reactivation. Both builds lay out rows from the current position down to zero, so the newest
 * entry sits at the top. They mark each row new, default or cleared, and may play an unlock flash
 * once, which they record in PlayerPrefs. Update shows a rate-up banner while a "normal" rate-up
 * is active.
 */
using UnityEngine;
using SLua;
using System;
using System.Collections;
using System.Collections.Generic;

using PellevoLib.CS;
using PlayerPrefs = PellevoLib.CS.PlayerPrefs;

[CustomLuaClass]
public class DungeonButtonManager: MonoBehaviour
{
	/// <summary>
	/// Must be set before Start runs; it decides which of the two build methods Start and OnEnable
	/// call.
	/// </summary>
	public bool IsTutorialMode = false;
    /// <summary>
    /// In story mode, clones are named "Story…" and every row uses the default look instead of the
    /// progress-based states.
    /// </summary>
    public bool IsStoryMode = false;

	public GameObject arrowObject;

    public GameObject objItemBonus = null;
    public UILabel labelItemBonus;
    public UILabel labelRest;

    private GameObject dungeonButtonBase;
    private GameObject[] dungeonButtons = new GameObject[256];
	
	public string[] tutorialName = new string[6];

	/// <summary>
	/// Set after the first build, so the OnEnable that Unity sends before Start does not rebuild
	/// with an unset template.
	/// </summary>
	private bool isLoad = false;
	
	// Use this for initialization
	void Start ()
	{
        dungeonButtonBase = this.transform.FindChild("DungeonButtonBase").gameObject;
		//ローカル管理のダンジョンボタンを初期化		
		for(var no = 0; no < dungeonButtons.Length; no++) {
			dungeonButtons[no] = null;
		}

        if (IsTutorialMode)
        {
            SetTutorialDungeonButtons();
        }
        else
        {
            SetAreaButtons();
        }
        isLoad = true;
    }
	
	// Update is called once per frame
    void Update()
    {
        if (objItemBonus != null)
        {
            var now = UserData.Instance.ServerNow;
            // The banner is shown only while the rate-up has not expired and its type list
            // includes "normal"; otherwise it is hidden and its labels are cleared.
            if (UserData.Instance.RateUpDisabledAt > now)
            {
                if (Array.IndexOf(UserData.Instance.RateUpTypes, "normal") >= 0)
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
			if(IsTutorialMode)
				SetTutorialDungeonButtons();
			else
				SetAreaButtons();
		}
	}
	
	
	public void SetAreaButtons()
    {
        if (objItemBonus == null)
        {
            // Created once and parented three levels up, outside the scrolling content.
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

		int areaNo = UserData.Instance.AreaNo;
		int at = 0;
		// Walks from the user's current area down to 0, so the current area gets the first row.
		// Indexes past the stage data's area list or above the server's MaxAreaNo are skipped and
		// take no row.
		for (int no = areaNo; no >= 0; no--) {
            if (StageDataManager.Instance.areas.Count <= no || 
                no > int.Parse(UserData.Instance.Settings.MaxAreaNo))           //最大進捗まで
            {
                continue;
            }

			//配列にダンジョンがなければ追加する
			if (dungeonButtons [no] == null) {
				dungeonButtons [no] = Instantiate (dungeonButtonBase) as GameObject;
				dungeonButtons [no].SetActive(true);
				dungeonButtons [no].transform.parent = this.gameObject.transform;
				// A row is placed when its button is first created and placed again on every
				// rebuild below.
				dungeonButtons [no].transform.localPosition = new Vector3(0.0F, -(120 * at), 0.0F);
				dungeonButtons [no].transform.localScale = Vector3.one;
                if (IsStoryMode)
                {
                    dungeonButtons[no].name = "Story" + string.Format("{0:D3}", no + 1);
                }
                else
                {	
				    dungeonButtons[no].name = "Area" + string.Format("{0:D3}", no + 1);
                }
			}
			//存在していたらダンジョンボタンを有効化して情報を更新
			if (dungeonButtons [no] != null) {
				// 冒険情報を取り出し
                int areaId = StageDataManager.Instance.areas[no].areaId;
                string areaName = StageDataManager.Instance.areas[no].areaName;
                string property = StageDataManager.Instance.areas[no].property;

                // Every build re-places the row from the counter at. With current area 2, area 2
                // lands at y 0, area 1 at -120 and area 0 at -240.
                dungeonButtons[no].transform.localPosition = new Vector3(0.0F, -(120 * at), 0.0F);
                at++;

                dungeonButtons[no].GetComponent<DungeonButton>().SetID(areaId);
                dungeonButtons[no].GetComponent<DungeonButton>().SetName(areaName);
                dungeonButtons[no].GetComponent<DungeonButton>().SetProperty(property, false);
                dungeonButtons[no].SetActive(true);

                if (!IsStoryMode)
                {
                    // Earlier areas always show cleared; the current area shows new until its
                    // area_info value reaches 2, and default after that.
                    if (areaNo != no)
                    {
                        dungeonButtons[no].GetComponent<DungeonButton>().SetClear();
                    }
                    else if (PlayerPrefs.GetInt("area_info_" + areaId.ToString(), 0) < 2)
                    {
                        dungeonButtons[no].GetComponent<DungeonButton>().SetNew();
                    }
                    else
                    {
                        dungeonButtons[no].GetComponent<DungeonButton>().SetDefault();
                    }
                }
                else
                {
                    dungeonButtons[no].GetComponent<DungeonButton>().SetDefault();
                }
			}
		}
		//NewButtonのophene再生
		if(areaNo >= PlayerPrefs.GetInt("new_area_no", -1) && areaNo <= int.Parse(UserData.Instance.Settings.MaxAreaNo) && areaNo < StageDataManager.Instance.areas.Count) {
			int tmpAreaId = StageDataManager.Instance.areas[areaNo].areaId;
			//エリア解放フラグが立っていない場合
			if(PlayerPrefs.GetInt("area_info_" + tmpAreaId, 0) == 0) {
				//エリアアンロックフラグを立てる
				dungeonButtons[areaNo].GetComponent<DungeonButton>().PlayFlash();
				PlayerPrefs.SetInt("new_area_no", areaNo);
				PlayerPrefs.SetInt("disp_story", tmpAreaId);
				PlayerPrefs.Flush();
			}
		}
        // Clamps the scroll view two levels up so the rebuilt list stays within its bounds.
        this.transform.parent.parent.gameObject.GetComponent<UIScrollView>().RestrictWithinBounds(true);
    }
	
	/// <summary>
	/// Rows run from the tutorial progress number down to 0, with the current one on top. A
	/// progress value above Tutorial.EndNo minus 2 (6 with the default 8) is capped there and every
	/// row is shown cleared; a stored value of 9 builds rows 6 to 0, all cleared.
	/// </summary>
	public void SetTutorialDungeonButtons() {
        int no = 0;
        if (UserData.Instance.Pref["tutorial_no"] != null)
        {
            no = (int)UserData.Instance.Pref["tutorial_no"];
        }
		// A missing or negative tutorial_no starts at row 0.
		if (no < 0) {
			no = 0;
		}
        int count = 0;
        bool isAppear = false;
        bool isEnd = false;
        if(no > Configure.GetInt("Tutorial.EndNo", 8) - 2) {
			isEnd = true;
            no = Configure.GetInt("Tutorial.EndNo", 8) - 2;

        }
		for (int i = no; i >= 0; i--) {
			bool isNew = false;
			// Only the current row can be new, and only when its number exceeds the recorded
			// new_tutorial_no.
			if (i == no && no > PlayerPrefs.GetInt("new_tutorial_no", -1)) {
				isNew = true;
			}
			//配列にダンジョンがなければ追加する
			if (dungeonButtons [i] == null) {
				dungeonButtons [i] = Instantiate (dungeonButtonBase) as GameObject;
				dungeonButtons [i].SetActive(true);
				dungeonButtons [i].transform.parent = this.gameObject.transform;
				dungeonButtons [i].transform.localPosition = new Vector3(0.0F, -(120 * (no - i)), 0.0F);
				dungeonButtons [i].transform.localScale = Vector3.one;
				// count goes up once per clone made in this pass, so a first build with no 2 names
				// rows 2, 1 and 0 "Tutorial00-03", "Tutorial01-02" and "Tutorial02-01".
				dungeonButtons [i].name = "Tutorial0" + count + "-0" + (i + 1);
				count++;

				dungeonButtons [i].GetComponent<DungeonButton>().SetName(StringManager.GetString("Tutorial:NAME" + i));
				dungeonButtons [i].GetComponent<DungeonButton>().SetProperty("none", false);
                dungeonButtons[i].GetComponent<DungeonButton>().IsTutorial = true;

				// The flash and the disabling happen only when a clone is first created, so
				// rebuilding existing buttons never flashes again.
				if(isNew) {
					//エリアアンロックフラグを立てる
					dungeonButtons[no].GetComponent<DungeonButton>().PlayFlash();
					PlayerPrefs.SetInt("new_tutorial_no", no);
					PlayerPrefs.Flush();
					isAppear = true;
				} else {
					dungeonButtons[i].GetComponent<DungeonButton>().DisableButton();
				}
			}
			//存在していたらダンジョンボタンを有効化して情報を更新
			if (dungeonButtons [i] != null) {
				dungeonButtons [i].SetActive(true);
				dungeonButtons [i].transform.localPosition = new Vector3 (0, - (120 * (no - i)), 0);
				// Rows below the current one show cleared, as do all rows once the tutorial is
				// capped; the current row shows new.
				if((no > i) || isEnd) {
					dungeonButtons [i].GetComponent<DungeonButton>().SetClear();
				} else {
					dungeonButtons [i].GetComponent<DungeonButton>().SetNew();
				}
			}

		}
		// After a flash, every button stays disabled for three seconds until the coroutine enables
		// them; without a flash, they are enabled at once.
		if(isAppear) {
			StartCoroutine (SetEnableTutorialDungeonButtons());
		} else {
			for(int i = 0;i < dungeonButtons.Length; i++) {
				if(dungeonButtons[i] != null) {
					dungeonButtons[i].GetComponent<DungeonButton>().EnableButton();
				}
			}
		}
	}

	private IEnumerator SetEnableTutorialDungeonButtons() {
		//この時間はappear開放
		yield return new WaitForSeconds(3.0F);
		for(int no = 0; no < dungeonButtons.Length; no++) {
			if(dungeonButtons[no] != null) {
				dungeonButtons[no].GetComponent<DungeonButton>().EnableButton();
			}
		}
		yield return 0;
	}

	/// <summary>
	/// A negative index picks the highest-numbered slot whose button is active in the hierarchy,
	/// which in this layout is the top row.
	/// </summary>
	public DungeonButton GetButton(int index = -1) {
		if (index < 0) {
			for (var no = 0; no < dungeonButtons.Length; no++) {
				if (dungeonButtons[no] != null && dungeonButtons[no].activeInHierarchy) {
					index = no;
				}
			}
		}
		return dungeonButtons[index].GetComponent<DungeonButton>();
	}
}
