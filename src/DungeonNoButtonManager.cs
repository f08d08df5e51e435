/*
 * Shows the dungeon buttons of the area whose key is stored in PlayerPrefs under "area_no", as
 * clones of a hidden template child kept in a 20-slot array indexed by dungeon position.
 * SetDungeonButtons decides how many dungeons are visible, fills and positions each row from stage
 * data and PlayerPrefs state, and counts the rows. CheckAndSetExchangeButton then uses that count
 * to place an exchange button below the rows, and reveals an info button for event areas. Start
 * and every later OnEnable run the two in that order, and OnInfoButton opens the area's info page.
 */
using UnityEngine;
using SLua;
using System;
using System.Collections;
using System.Collections.Generic;

using PellevoLib.CS;
using PlayerPrefs = PellevoLib.CS.PlayerPrefs;

public class DungeonNoButtonManager : MonoBehaviour
{
    private GameObject dungeonButtonBase;
	private GameObject exchangeButton;

    /// <summary>
    /// Number of rows configured in the latest SetDungeonButtons pass; the exchange button is
    /// placed from this count.
    /// </summary>
    private int dungeonButtonNum;
    private GameObject[] dungeonButtons = new GameObject[20];

	private bool isLoad = false;

    public GameObject dialogChallenge;

    /// <summary>
    /// Found under the container two levels up. It stays null when that container is absent, and
    /// every use checks for that.
    /// </summary>
    private GameObject infoButton;
    private string infoUrl = string.Empty;

    private IEnumerator Start()
    {

        dungeonButtonBase = this.transform.FindChild("DungeonButtonBase").gameObject;

        var infoTf = this.transform.parent.parent.FindChild("Container(Button)");
        if (infoTf != null)
        {
            infoButton = infoTf.gameObject;
            infoButton.SetActive(false);
        }

        //ローカル管理のダンジョンボタンを初期化
		for(var no = 0; no < dungeonButtons.Length; no++) {
			dungeonButtons[no] = null;
		}
		
		//ダンジョンボタンを描画
		SetDungeonButtons();
		CheckAndSetExchangeButton();

		// Set after the first build, so the OnEnable that Unity sends before Start does not
		// rebuild before the template is found.
		isLoad = true;
        yield return 0;
    }
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnEnable() {
		if (isLoad) {
			//ダンジョンボタンを描画
			SetDungeonButtons();
			CheckAndSetExchangeButton();
		}
	}
	
	public void SetDungeonButtons()
    {
        bool isNew = false;
        int no = PlayerPrefs.GetInt("area_no");
        List<StageDataManager.DungeonData> dungeons = StageDataManager.Instance.areaDataDict[no].dungeons;
        // no is the area's dictionary key, while areaNo is its position in progression; areaNo is
        // compared with the user's current area and used in bfNo.
        int areaNo = StageDataManager.Instance.areaDataDict[no].areaNo;
        int n = dungeons.Count - 1;

        // n is the index of the last dungeon to show. Non-normal areas and normal areas other than
        // the user's current one show all dungeons and set isNew, which suppresses the unlock
        // flash. The user's current normal area shows dungeons only up to the current DungeonNo.
        if (StageDataManager.Instance.areaDataDict[no].kind != "NORMAL")
        {
            isNew = true;
        }
        else if (areaNo == UserData.Instance.AreaNo)
        {
            n = UserData.Instance.DungeonNo;
        }
        else
        {
            isNew = true;
        }

        dungeonButtonNum = 0;
        // Every earlier button, plus the exchange and info buttons, is hidden first, so only what
        // this pass re-enables stays visible.
        for (int i = 0; i < dungeonButtons.Length; i++) {
			if (dungeonButtons[i] != null) {
                dungeonButtons[i].SetActive(false);
			}
		}
		if (exchangeButton != null)
        {
			exchangeButton.SetActive(false);
		}

        if (infoButton != null)
        {
            infoButton.SetActive(false);
        }

        if (UserData.Instance.Event != null)
        {
            foreach (UserData.EventArea ea in UserData.Instance.Event.EventAreas)
            {
                // In an exchange event area whose exchange period has ended, n becomes -1, so no
                // dungeon rows are shown and the flash steps below are skipped.
                if (ea.AreaId == no && StageDataManager.Instance.areaDataDict[no].exchangeId != 0)
                {
                    TimeSpan ts = ea.ExchangeDisabledAt - UserData.Instance.ServerNow;
                    if (ts.TotalSeconds <= 0)
                    {
                        n = -1;
                    }
                }
            }
        }

        // Rows run from the last shown dungeon down to 0, so dungeon n sits at the top. Position
        // is -120*(n-1-i): with n = 3, dungeons 3, 2, 1 and 0 land at y 120, 0, -120 and -240.
        for (int i = n; i >= 0; i--)
        {
            if (dungeonButtons[i] == null) {
				dungeonButtons[i] = Instantiate(dungeonButtonBase) as GameObject;
                dungeonButtons[i].SetActive(true);
				dungeonButtons[i].transform.parent = this.gameObject.transform;
				dungeonButtons[i].transform.localPosition = new Vector3(0.0F, -(120 * (n - 1 - i)), 0.0F);
				dungeonButtons[i].transform.localScale = Vector3.one;
				dungeonButtons[i].name = "Dungeon" + string.Format("{0:D3}", i + 1);
            }

			if (dungeonButtons[i] != null && dungeons[i] != null) {
				int dungeonId = dungeons[i].id;
				string description = dungeons[i].description;
				string property = dungeons [i].property;

                // Challenge markers are reset, then set again for each mission index with its
                // achievement flag, so markers from another area do not carry over.
                dungeonButtons[i].GetComponent<DungeonButton>().ClearChallengeButton();
                dungeonButtons[i].GetComponent<DungeonButton>().dialogChallenge = this.dialogChallenge;
                dungeonButtons[i].GetComponent<DungeonButton>().SetID(dungeonId);
				dungeonButtons[i].GetComponent<DungeonButton>().SetName(description);
				dungeonButtons[i].GetComponent<DungeonButton>().SetProperty(property, false);

                if (dungeons[i].mission_jobject != null && dungeons[i].mission_jobject.Count > 0)
                {
                    for (int mNo = 0; mNo < dungeons[i].mission_jobject.Count; mNo++)
                    {
                        dungeonButtons[i].GetComponent<DungeonButton>().SetChallengeButton(mNo, dungeons[i].mission_jobject.Count, UserData.Instance.IsMissionAchieved(dungeonId, mNo));
                    }
                }

                dungeonButtons[i].transform.localPosition = new Vector3(0.0F, -(120 * (n - 1 - i)), 0.0F);
				dungeonButtonNum ++;

                // A dungeon_info value below 2 shows new, exactly 2 shows default, and anything
                // above shows cleared.
                if (PlayerPrefs.GetInt("dungeon_info_" + dungeonId, 0) < 2)
                {
                    dungeonButtons[i].GetComponent<DungeonButton>().SetNew();
                }
                else if (PlayerPrefs.GetInt("dungeon_info_" + dungeonId, 0) == 2)
                {
                    dungeonButtons[i].GetComponent<DungeonButton>().SetDefault();
                }
                else
                {
                    dungeonButtons[i].GetComponent<DungeonButton>().SetClear();
                }
                dungeonButtons[i].GetComponent<DungeonButton>().SetStamina(dungeons[i].stamina);
                dungeonButtons[i].GetComponent<DungeonButton>().SetBF(dungeons[i].maxStage);

                dungeonButtons[i].SetActive(true);
			}
		}
        // Packs area position and dungeon index into one comparable number; area 4 with n = 7
        // gives 407. The flash plays only when this value is at or above the recorded
        // new_dungeon_no and the dungeon's info flag is still 0.
        int bfNo = areaNo * 100 + n;
        //NewButtonのophene再生
        if (!isNew && n != -1 && bfNo >= PlayerPrefs.GetInt("new_dungeon_no", -1))
        {
            int tmpDungeonId = dungeons[n].id;
            //ダンジョン解放フラグが立っていない場合
            if (PlayerPrefs.GetInt("dungeon_info_" + tmpDungeonId, 0) == 0)
            {
                //エリアアンロックフラグを立てる
                dungeonButtons[n].GetComponent<DungeonButton>().PlayFlash();
                PlayerPrefs.SetInt("new_dungeon_no", bfNo);
                PlayerPrefs.SetInt("disp_story", tmpDungeonId);
                PlayerPrefs.Flush();
            }
        }
        // For area keys above 10000, disp_story is still set for an unflagged dungeon, even when
        // isNew suppressed the flash; any exception in this step is swallowed.
        if (no > 10000 && n != -1)
        {
            try
            {
                int tmpDungeonId = dungeons[n].id;
                //ダンジョン解放フラグが立っていない場合
                if (PlayerPrefs.GetInt("dungeon_info_" + tmpDungeonId, 0) == 0)
                {
                    PlayerPrefs.SetInt("disp_story", tmpDungeonId);
                    PlayerPrefs.Flush();
                }
            }
            catch { }
        }
        // Here the scroll view is the direct parent; it is clamped to its bounds and its drag
        // amount is set to 0, 0.
        this.transform.parent.gameObject.GetComponent<UIScrollView>().RestrictWithinBounds(true);
        this.transform.parent.gameObject.GetComponent<UIScrollView>().SetDragAmount(0f, 0f, true);
    }

	/// <summary>
	/// A negative index returns the highest slot whose button is active in the hierarchy, which
	/// here is the top row.
	/// </summary>
	public DungeonButton GetButton(int index = -1) {
		if (index < 0) {
			for (var i = 0; i < dungeonButtons.Length; i++) {
				if (dungeonButtons[i] != null && dungeonButtons[i].activeInHierarchy) {
					index = i;
				}
			}
		}
		return dungeonButtons[index].GetComponent<DungeonButton>();
	}
	
	/// <summary>
	/// Must run after SetDungeonButtons because it reads dungeonButtonNum. With four rows at y 120
	/// down to -240, the exchange button goes to -120*(4-1) = -360, directly below them. Only the
	/// event area matching area_no gets the button, and only when its stage data has a non-zero
	/// exchangeId.
	/// </summary>
	private void CheckAndSetExchangeButton() {
		int no = PlayerPrefs.GetInt ("area_no");
        if (UserData.Instance.Event != null)
        {
            foreach (UserData.EventArea ea in UserData.Instance.Event.EventAreas)
            {
                if (ea.AreaId == no)
                {
                    if (StageDataManager.Instance.areaDataDict[no].exchangeId != 0)
                    {
                        if (exchangeButton == null)
                        {
                            exchangeButton = Instantiate(dungeonButtonBase) as GameObject;
                            exchangeButton.SetActive(true);
                            exchangeButton.transform.parent = this.gameObject.transform;
                            exchangeButton.transform.localScale = Vector3.one;
                            exchangeButton.name = "ExchangeButton";
                        }

                        if (exchangeButton != null)
                        {
                            exchangeButton.transform.localPosition = new Vector3(0.0F, -(120 * (dungeonButtonNum - 1)), 0.0F);
                            // The exchange button gets the area key as its id and -1 as its index,
                            // and its icon container is hidden.
                            exchangeButton.GetComponent<DungeonButton>().SetEventImage(no, true, -1);
                            exchangeButton.GetComponent<DungeonButton>().SetDisableTime(ea.ExchangeDisabledAt);
                            exchangeButton.GetComponent<DungeonButton>().SetID(no);
                            exchangeButton.GetComponent<DungeonButton>().containerIcon.SetActive(false);
                            exchangeButton.SetActive(true);
                        }
                    }
                    // The info button is shown for the matching event area whenever its stage data
                    // has an info URL, whatever its exchangeId.
                    if (StageDataManager.Instance.areaDataDict[no].infoUrl != null && infoButton != null)
                    {
                        infoUrl = StageDataManager.Instance.areaDataDict[no].infoUrl;
                        infoButton.SetActive(true);
                    }
                }
            }
        }
	}

    /// <summary>
    /// Does nothing until CheckAndSetExchangeButton has stored a non-empty URL; the title passed to
    /// the web view is fixed.
    /// </summary>
    public void OnInfoButton()
    {
        if (!string.IsNullOrEmpty(infoUrl))
        {
            MonoSingleton<HomeManager>.instance.OpenWebView(infoUrl, "お知らせ");
        }
    }
}
