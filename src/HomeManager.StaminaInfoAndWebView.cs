/*
 * Drives the home screen's header and navigation. updateStaminaInfo reads the UserData singleton
 * and pushes level, experience, currency, stamina, present, mission, invite and PvP values into
 * labels, bars and sprites; closing the present box calls it again. The remaining methods open and
 * close panels such as the web view, present box and result dialog, and they keep the Android
 * back-key stack in step through paired AndroidBackKeyManager Push and Pop calls. Before starting
 * a game, the equipped fangs are checked against the cost limit, with optional recording flags.
 * Tutorial helpers swap the player's fangs for tutorial ones, keep the originals in FangBackupData
 * and put them back afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using SLua;
using Newtonsoft.Json.Linq;
using FiveRocksUnity;
using UniRx;

public partial class HomeManager : MonoSingleton<HomeManager>{

    public void updateStaminaInfo(bool house_update=true)
    {
        // Demo houses return at once, so no label, bar or analytics value is touched.
        if(houseManager.IsDemo()) {
            return;
        }
        var user = PellevoLib.CS.Singleton<UserData>.Instance;
        int lv = user.HouseLevel;
        int sta = user.StaminaNow;
        int sta_max = user.StaminaMax;
        int gold = user.Gold;
        int emerald = user.Emerald;
        // Integer division drops the remainder: a Scale of 45 gives 2, and anything under 20 gives
        // 0, which hides the counter below.
        int gacha_num = user.Scale / 20;
        labelHouseLv.text = string.Format("{0}", lv);
        // This is the fraction of the current level already earned. For example, Exp 150,
        // CurExpTotal 100 and NextExpTotal 300 give 50 / 200 = 0.25 on the bar.
        float x = (float)(user.Exp - user.CurExpTotal) / (float)(user.NextExpTotal - user.CurExpTotal);
        homeExpBar.value = x;
        // The same values are also reported to the analytics helpers each time the header
        // refreshes.
        TapjoyUnity.Tapjoy.SetUserLevel(user.HouseLevel);
        FiveRocksHelper.Emerald(user.Emerald);
        FiveRocksHelper.Gold(user.Gold);
        FiveRocksHelper.Scale(user.Scale);
        goldNumber.text = string.Format("{0}", gold);
        emeraldNumber.text = string.Format("{0}", emerald);
        if (gacha_num > 0){
            this.gachaNumber.gameObject.SetActive(true);
            gachaNumber.text = string.Format("{0}", gacha_num);
        }
        else{
            this.gachaNumber.gameObject.SetActive(false);
        }

        // Callers that only need the numbers refreshed can pass false to skip rebuilding the
        // house.
        if (house_update)
        {
            houseManager.SetNowHouse();
        }

        // The stamina bar changes only once user data is ready, so before that it keeps whatever
        // it last showed.
        if(PellevoLib.CS.Singleton<UserData>.Instance.IsReady)
        {
            this.staminaBar.Max = sta_max;
            this.staminaBar.Value = sta;
            int sta_rest_sec = user.StaminaRestSeconds;
            if (sta_rest_sec > 0)
            {
                // The remaining seconds become minutes and zero-padded seconds: 125 seconds gives
                // 2 and 05, so the label reads as 2:05 after the prefix.
                this.staminaBar.StaminaRest.text = "あと" + (sta_rest_sec / 60) + ":" + string.Format("{0:D2}", sta_rest_sec % 60);
            }
            else
            {
                this.staminaBar.StaminaRest.text = string.Empty;
            }
        }
        //プレゼントBOXの画像セット処理追加
        int new_presents_total = PellevoLib.CS.Singleton<UserData>.Instance.NewPresent;
        // Zero shows the empty box and hides the count. A positive count shows the full box with
        // its number. A negative value matches neither branch and leaves the sprite and label
        // unchanged.
        if (new_presents_total == 0){
            buttonPresent.spriteName="button_presentbox_empty";
            this.labelPresent.text = string.Empty;
            this.labelPresent.gameObject.SetActive(false);
        }
        else if(new_presents_total > 0){
            buttonPresent.spriteName="button_presentbox";
            this.labelPresent.text = string.Format("{0}", new_presents_total);
            this.labelPresent.gameObject.SetActive(true);
        }
        if (PellevoLib.CS.Singleton<UserData>.Instance.IsReady)
        {
            UserData.InviteInfoData invite = PellevoLib.CS.Singleton<UserData>.Instance.InviteInfo;
            // The invite button shows only when no invite was used today and the invited count is
            // still below the limit.
            if (!invite.UsedInToday &&
                invite.InvitedCount < invite.Limit)
            {
                buttonDraFan.SetActive(true);
            }
            else
            {
                buttonDraFan.SetActive(false);
            }
            // The badge shows the sum of achieved and found quests. For example, 2 achieved and 1
            // found shows 3, and 0 hides it.
            int mission_count = user.QuestSummary.Achieved + user.QuestSummary.Found;
            if(mission_count > 0)
            {
                missionLabel.GetComponent<UILabel>().text = string.Format ("{0}", mission_count);
                missionLabel.SetActive (true);
            }
            else
            {
                missionLabel.SetActive (false);
            }
        }

        // The PvP part runs only after master data is bound.
        if(MasterDataManager.Instance.isBinded) {
            var pvp = PellevoLib.CS.Singleton<UserData>.Instance.Pvp;
            for(int i=0;i<PvpGuages.Length;i+=1) {
                // Gauges at indexes below DpNow are filled. With 5 gauges and DpNow 2, gauges 0
                // and 1 are full and 2 to 4 are empty.
                if(i<pvp.DpNow) {
                    PvpGuages [i].spriteName = "header_gauge_dp";
                } else {
                    PvpGuages [i].spriteName = "header_gauge_dp_empty";
                }
            }
            // The remainder against the configured regain period gives the seconds left until the
            // next point. For example, 700 with a period of 600 gives 100.
            int sec = pvp.DpRestSeconds % Configure.GetInt("Home.RegainDpPerSec",0);
            if(sec>0) {
                string cp_str;
                // Under a minute, seconds are shown. Otherwise only whole minutes are shown, so
                // 100 seconds shows as 1 minute.
                if(sec<60) {
                    cp_str = "あと" + sec + "秒";
                } else {
                    cp_str = "あと" + (sec/60) + "分";
                }
                PvpCpRestTime.text = cp_str;
            } else {
                PvpCpRestTime.text = string.Empty;
            }

            // Plate is zero-based while the sprite names start at 1, so Plate 0 selects
            // pvp_emblem_1.
            PvpPlateSprite.spriteName="pvp_emblem_"+(pvp.GradeClass.Plate + 1);
            // When the timetable entry is the string true, the duel button's animation stops and
            // its sprite is swapped for the disabled icon. Otherwise only the animation is
            // re-enabled, and the sprite is left as it is.
            if(PellevoLib.CS.Singleton<UserData>.Instance.GetTimeTableContent("duel_disabled")=="true") {
                PvpDuelButtonSprite.gameObject.GetComponent<UISpriteAnimation>().enabled = false;
                PvpDuelButtonSprite.spriteName="portal_icon_dueldisable";
            } else {
                PvpDuelButtonSprite.gameObject.GetComponent<UISpriteAnimation>().enabled = true;
            }
        }
    }

    public void updateHeader(string sp_name){
        // The info label text is refreshed from the timetable on every call, whichever branch
        // follows.
        informationManager.SetLabelText(PellevoLib.CS.Singleton<UserData>.Instance.GetTimeTableContent("top_info"));

        // An empty name hides the sprite header and leaves the information label as it is. A
        // non-empty name hides the information label and writes the name into both header labels,
        // with the header's own sprite component disabled.
        if (sp_name == string.Empty){
            this.spriteHeader.gameObject.SetActive(false);
        }
        else{
            this.informationManager.gameObject.SetActive(false);
            this.spriteHeader.gameObject.SetActive(true);
            this.spriteHeader.enabled = false;
            this.spriteHeaderLabel.text = sp_name;
            spriteHeaderLabel2.text = sp_name;
        }
    }

    public void OpenResultDialog(string header, string body, bool need_special=false) {
        // The texts are set before the dialog opens, and the cutin flag is set on its controller
        // just after.
        this.labelResultHeader.text = header;
        this.labelResultBody.text = body;
        this.panelResultDialog.GetComponent<DialogController> ().OpenDialog ();
        this.panelResultDialog.GetComponent<DialogController> ().NeedSpecialCutin = need_special;
    }


    /// <summary>
    /// Waits the given seconds when positive, then one more frame, and does nothing else.
    /// </summary>
    IEnumerator DispLeftMenu(float wait) {
        if(wait>0.0f) {
            yield return new WaitForSeconds (wait);
        }
        yield return 0;
    }


    IEnumerator nextSceneDirect() {
        // The white backdrop's fade delay is set to zero before the loading panel is activated, so
        // the fade starts at once.
        panelLoading.transform.FindChild ("Sprite(WhiteBack)").transform.gameObject.GetComponent<TweenAlpha>().delay = 0.0f;
        panelLoading.SetActive (true);

        // The loading panel gets half a second on screen before the game scene starts loading.
        yield return new WaitForSeconds (0.5f);
        
        this.changeScene.gameObject.SetActive (true);
        changeScene.StartLoadScene ("03_Game", true);
    }

    public void CheckFangEquipAndGoToGame () {
        SoundManager.PlaySE ("button_on");

        bool is_equiped = false;
        // The belt panel refreshes the fang set first, so the loop below reads the current
        // EquipFangs.
        this.panelBeltDialog.GetComponent<PanelBeltDialog> ().UpdateFangSet ();

        int cost=0;
        // Empty slots are null and skipped. Equipped means at least one non-null slot, and the
        // cost sums only those slots.
        foreach (var fang in PellevoLib.CS.Singleton<UserData>.Instance.EquipFangs)  {
            if(fang!=null) {
                is_equiped = true;
                cost+=fang.Cost;
            }
        }
        if (is_equiped) {
            // The check passes when the cost equals CostMax and fails when it is higher. For
            // example, costs 10 and 15 with CostMax 20 total 25, so the cost-over dialog opens.
            if(PellevoLib.CS.Singleton<UserData>.Instance.CostMax<cost)  {
                dialogEquipCostOver.SetActive (true);
            }
            else{
                // Before a plain game start, recording mode is switched off under the recording
                // condition.
                Configure.Condition("Lobi.Rec",()=>{
                    LobiRecManager.Instance.RecordingMode = false;
                });
                this.GotoGame ();
            }
        } else {
            dialogNoEquip.SetActive (true);
        }
    }
	
	public void SetAcceptRec()
	{
		// The stored flag is the one read by the recording variants below, so later taps skip the
		// consent dialog. Flush writes it out at once.
		PellevoLib.CS.PlayerPrefs.SetBool("accept_rec",true);
		PellevoLib.CS.PlayerPrefs.Flush();
		SoundManager.PlaySE ("button_on");
    }
	
	public void CheckFangEquipAndGoToGameWithRec (){
		
		// Without stored consent, only the consent dialog opens. The equipment checks run only
		// after consent.
		if(PellevoLib.CS.PlayerPrefs.GetBool("accept_rec",false))
		{
			Configure.Condition("Lobi.Rec",()=>{
				SoundManager.PlaySE ("button_on");
				bool is_equiped = false;

				this.panelBeltDialog.GetComponent<PanelBeltDialog> ().UpdateFangSet ();

				int cost=0;
				foreach (var fang in PellevoLib.CS.Singleton<UserData>.Instance.EquipFangs)  {
					if(fang!=null) {
						is_equiped = true;
						cost+=fang.Cost;
					}
				}
				if (is_equiped) {
					if(PellevoLib.CS.Singleton<UserData>.Instance.CostMax<cost)  {
						dialogEquipCostOver.SetActive (true);
					}
					else{
						// This is the same equipment and cost check as CheckFangEquipAndGoToGame,
						// but a passing check turns on recording with the microphone before
						// GotoGame.
						LobiRecManager.Instance.RecordingMode = true;
						LobiRecManager.Instance.UseMic = true;
						this.GotoGame ();
					}
				} else {
					dialogNoEquip.SetActive (true);
				}
			});
		}
		else
		{
			SoundManager.PlaySE ("button_on");
			this.DialogAcceptRec.SetActive (true);
		}
	}

	/// <summary>
	/// Sets recording with microphone and camera and goes straight to GotoGame. This variant has no
	/// consent or fang check.
	/// </summary>
	public void CheckFangEquipAndGoToGameWithRecWithCamera () {

		Configure.Condition("Lobi.Rec",()=>{
			SoundManager.PlaySE ("button_on");
			LobiRecManager.Instance.RecordingMode = true;
			LobiRecManager.Instance.UseMic = true;
			LobiRecManager.Instance.UseCamera = true;
			this.GotoGame ();
		});
	}
	
	/// <summary>
	/// Same as the camera variant but with the camera off, and it also skips the consent and fang
	/// checks.
	/// </summary>
	public void CheckFangEquipAndGoToGameWithRecWithNoCamera () {
		
		Configure.Condition("Lobi.Rec",()=>{
			SoundManager.PlaySE ("button_on");
			LobiRecManager.Instance.RecordingMode = true;
			LobiRecManager.Instance.UseMic = true;
			LobiRecManager.Instance.UseCamera = false;
			this.GotoGame ();
		});
	}
	
	/// <summary>
	/// Matches CheckFangEquipAndGoToGameWithRec except that recording starts with the microphone
	/// off.
	/// </summary>
	public void CheckFangEquipAndGoToGameWithRecNoMic () {
		
		
		if(PellevoLib.CS.PlayerPrefs.GetBool("accept_rec",false))
		{
			Configure.Condition("Lobi.Rec",()=>{
				SoundManager.PlaySE ("button_on");
				bool is_equiped = false;

				this.panelBeltDialog.GetComponent<PanelBeltDialog> ().UpdateFangSet ();

				int cost=0;
				foreach (var fang in PellevoLib.CS.Singleton<UserData>.Instance.EquipFangs)  {
					if(fang!=null) {
						is_equiped = true;
						cost+=fang.Cost;
					}
				}
				if (is_equiped) {
					if(PellevoLib.CS.Singleton<UserData>.Instance.CostMax<cost)  {
						dialogEquipCostOver.SetActive (true);
					}
					else{
						LobiRecManager.Instance.RecordingMode = true;
						LobiRecManager.Instance.UseMic = false;
						this.GotoGame ();
					}
				} else {
					dialogNoEquip.SetActive (true);
				}
			});
		}
		else
		{
			SoundManager.PlaySE ("button_on");
			this.DialogAcceptRec.SetActive (true);
		}
	}
	
	
    public void SetFairyEndStory() {
    }

    public void ResetTitleKiyakuOn() {
        SoundManager.PlaySE ("button_on");
        // Clearing the first-boot preference and reloading the title scene sends the player back
        // through the title flow.
        PellevoLib.CS.PlayerPrefs.SetBool ("first_boot", false);
        Application.LoadLevel ("01_Title");
    }

    public void SetBackMode() {
        this.is_back_mode = true;
    }

    /// <summary>
    /// Only the first open view in this order handles the back press: monster detail, monster menu,
    /// story list, options, shop, tutorial select, belt dialog, difficulty select, then the window
    /// frame stack.
    /// </summary>
    public void OnBackButton () {
        SoundManager.PlaySE ("cancel");
        if(_monsterManager._detailManager.gameObject.activeInHierarchy) {
            _monsterManager._detailManager.CloseWindow();
        } else if(panelMonsterMenu.activeSelf) {
            _monsterManager.OnBackButton();
        } else if(MonoSingleton<StoryManager>.instance.objectStroyList.activeInHierarchy) {
            MonoSingleton<StoryManager>.instance.CloseStoryList ();
        } else if (panelOption.activeSelf) {
            CloseDialog (false);
        } else if (panelShop.activeSelf) {
            _shopManager.SetTopMenuMode ();
        } else if (panelTutorialSelect.activeSelf) {
            CloseTutorialOption ();
        } else if (panelBeltDialog.activeSelf) {
            panelBeltDialog.GetComponent<PanelBeltDialog> ().ClosePanel (false);
            // Closing the belt panel resets the header to the dungeon-select title.
            updateHeader ("ダンジョン選択");
		} else if (panelDifficultySelect.activeSelf) {
			// The difficulty screen goes back to whichever list it was entered from, as recorded
			// in lastSelectEvent.
			if(lastSelectEvent){
				BackToEventSelect();
			}else{
				BackToAreaSelect();
			}
		} else if(WindowManager.HasFrame()) {
            WindowManager.PopFrame(null);
        }
    }

    public void SetBackButton(bool is_active) {
        this.buttonBack.SetActive (is_active);
        // The stored flag mirrors the button's visibility so other code can read it without
        // querying the GameObject.
        this.IsButtonBack = is_active;
    }

    public void SetActiveAnchorUI(bool is_active) {
        this.anchorUITop.SetActive(is_active);
        this.anchorUIBottom.SetActive(is_active);
    }
	
    public void OpenWebView(string url="", string title="お知らせ") {
        if (url.StartsWith("dragonfang://")) {
            OpenUrl (url.Substring(13));
        } else {
            // If the panel is already showing, nothing happens, which avoids a second back-key
            // entry.
            if (!panelInfoWeb.activeSelf) {
                var footer_header = Util.FindName (panelInfoWeb, "Label(Info)");
                if (footer_header != null) {
                    var l = footer_header.GetComponent<UILabel> ();
                    if (l != null) {
                        l.text = title;
                    }
                }
                this.panelInfoWeb.SetActive (true);

                webView.ResetObject();
                // The web view is reset, then offset by 74 units, presumably to leave room for the
                // panel's title bar.
                webView.SetMarginPosition(0, 74);
                // An empty or null URL loads a fixed default page.
                if(string.IsNullOrEmpty(url)) {
                    webView.Load ("http://portal.app.example/app_info/");
                } else {
                    webView.Load(url);
                }
                webView.Show ();
                // The back key is routed to CloseWebView, which pops this entry, so each open and
                // close stays paired.
                AndroidBackKeyManager.Push (this.gameObject, "CloseWebView");
            }
        }
    }
    public void CloseWebView() {
        if (panelInfoWeb.activeSelf) {
            // If the info-viewed preference is still false, a full user refresh is forced on
            // close.
            if (!PellevoLib.CS.PlayerPrefs.GetBool ("is_view_info", false)) {
                UpdateUserAllForce ();
            }
            AndroidBackKeyManager.Pop ();
            SoundManager.PlaySE ("cancel");
            panelInfoWeb.SetActive (false);
            webView.Hide ();
        }
    }

    public void CheckLoginBonusNow() {
        this.is_tutorial_end_now = true;
        // The flag is read and cleared by CheckSpecialCutin to choose the tutorial-finished cutin.
        StartCoroutine (HomeSequence (true));
    }

    public void CloseWebViewAndOpenDungeonSelect(string pm) {
        if (!string.IsNullOrEmpty (pm)) {
            // The parameter must be an integer string, because int.Parse throws on anything else.
            // An empty or null value does nothing.
            dungeonSelectId = int.Parse(pm);
            // The coroutine is started by name and waits one frame before closing the web view and
            // opening the area list, then the chosen dungeon.
            StartCoroutine ("CloseWebViewAndOpenDungeonSelectLater");
        }
    }
    IEnumerator CloseWebViewAndOpenDungeonSelectLater() {
        yield return 0;
        this.CloseWebView();
        this.OpenAreaSelect ();
        this.OpenDungeonSelect (this.dungeonSelectId);
    }

    public void CloseWebViewAndOpenEventSelect() {
        StartCoroutine ("CloseWebViewAndOpenEventSelectLater");
    }
    /// <summary>
    /// Waits one frame, closes the web view, then opens the area list before the event list, in the
    /// same order as the dungeon variant.
    /// </summary>
    IEnumerator CloseWebViewAndOpenEventSelectLater() {
        yield return 0;
        this.CloseWebView();
        this.OpenAreaSelect ();
        this.OpenEventSelect ();
    }

    public void OpenPresentBox(){
        if(!panelPresentBox.activeSelf) {
            // Within the check window from the last request, the cached list is shown again with
            // no server call.
            if (lastCheckStartTime + lastCheckDurationTime > UnityEngine.Time.realtimeSinceStartup) {
                openPresentBoxList(true);
                this.is_open_present_1st=true;
                return;
            }
            lastCheckStartTime = UnityEngine.Time.realtimeSinceStartup;
            var param = new JObject ();
            // The present list is kept sorted by ascending Id, so the last entry carries the
            // highest Id. An empty list sends 0.
            if(user.Presents.Count>0) {
                param ["latest_present_id"] = user.Presents.Last ().Id;
            } else {
                param ["latest_present_id"] = 0;
            }

            MonoAutoSingleton<WebApiManager>.Instance.Request ("user/update_all", param, (JToken result) => {
                if(result["presents"]!=null){
                    // New presents from the response are appended, and the whole list is re-sorted
                    // by Id so the next request's latest id stays correct.
                    this.user.Presents = this.user.Presents.Concat (PellevoLib.CS.JsonUtil.Deserialize <List<global::UserData.Present>> (result ["presents"])).ToList ();
                    this.user.Presents.Sort ((a, b) => a.Id - b.Id);
                }
                // The rest of the response is applied to the user and the version is checked
                // before the list opens.
                this.user.Update (result);
                this.user.CheckVersion ();
                openPresentBoxList(true);
                this.is_open_present_1st=true;
            });
        }
    }
    void openPresentBoxList(bool update_list=true) {
        panelPresentBox.SetActive (true);
        // With update_list true, the list rebuilds its buttons. Either way, the scroll position
        // and scrollbar are reset to the top.
        if(update_list) {
            this.panelPresentBox.transform.FindChild ("Scroll View/Sprite/PresentListManager").gameObject.GetComponent<PresentListManager> ().SetPresentButtons ();
        }

        this.panelPresentBox.transform.FindChild ("Scroll View").gameObject.GetComponent<UIScrollView> ().SetDragAmount (0f, 0f, true);
        this.panelPresentBox.transform.FindChild ("Scroll View").gameObject.GetComponent<UIScrollView> ().verticalScrollBar.value = 0f;
        SoundManager.PlaySE ("button_home");
        updateHeader ("プレゼント");

        // The back key calls OnClose on the present panel. ClosePresentBox pops this entry.
        AndroidBackKeyManager.Push (panelPresentBox, "OnClose");
    }

    public void ClosePresentBox(){
        if(panelPresentBox.activeSelf) {
            panelPresentBox.SetActive (false);
            SoundManager.PlaySE ("button_on");
            // Closing refreshes the header numbers, such as the present count, and then checks for
            // a cutin.
            updateStaminaInfo ();
            updateHeader ("ホーム");
            AndroidBackKeyManager.Pop ();
            this.StartCheckSpecialCutin();
        }
    }

    public void StartCheckSpecialCutin() {
        StartCoroutine(this.CheckSpecialCutin());
    }

    IEnumerator CheckSpecialCutin() {
        // Nothing runs when mission notifications are turned off. With Lua cutins configured, a
        // script hook handles everything instead.
        if(PellevoLib.CS.PlayerPrefs.GetBool("notification_mission", true)) {
            if (!Configure.GetBool ("LuaSpecialCutin", false)) {
                string cutin_id = null;
                // At most one cutin is chosen per call, in this priority: tutorial just finished,
                // more achieved missions than last seen, then more found missions than last seen.
                // The chosen counter's last-seen value is updated so it does not fire again.
                if (this.is_tutorial_end_now) {
                    this.is_tutorial_end_now = false;
                    cutin_id = "tutorial_finished";
                } else if (PellevoLib.CS.Singleton<UserData>.Instance.QuestSummary.Achieved > PellevoLib.CS.Singleton<UserData>.Instance.QuestSummary.LastAchieved) {
                    cutin_id = "mission_achieved";
                    PellevoLib.CS.Singleton<UserData>.Instance.QuestSummary.LastAchieved = PellevoLib.CS.Singleton<UserData>.Instance.QuestSummary.Achieved;
                } else if (PellevoLib.CS.Singleton<UserData>.Instance.QuestSummary.Found > PellevoLib.CS.Singleton<UserData>.Instance.QuestSummary.LastFound){
                    cutin_id = "new_mission";
                    PellevoLib.CS.Singleton<UserData>.Instance.QuestSummary.LastFound = PellevoLib.CS.Singleton<UserData>.Instance.QuestSummary.Found;
                }
                // If a count has dropped below its last-seen value, the stored value is lowered to
                // match, so a later rise is detected from the new level.
                if(PellevoLib.CS.Singleton<UserData>.Instance.QuestSummary.Achieved < PellevoLib.CS.Singleton<UserData>.Instance.QuestSummary.LastAchieved) {
                    PellevoLib.CS.Singleton<UserData>.Instance.QuestSummary.LastAchieved = PellevoLib.CS.Singleton<UserData>.Instance.QuestSummary.Achieved;
                }
                if (PellevoLib.CS.Singleton<UserData>.Instance.QuestSummary.Found<PellevoLib.CS.Singleton<UserData>.Instance.QuestSummary.LastFound) {
                                PellevoLib.CS.Singleton<UserData>.Instance.QuestSummary.LastFound = PellevoLib.CS.Singleton<UserData>.Instance.QuestSummary.Found;
                }
                if (cutin_id != null) {
                    // The coroutine waits for the cutin to finish before marking that a special
                    // cutin has played.
                    yield return SpecialCutin.Open(SpecialCutinOption.Dict[cutin_id]).StartAsCoroutine();
                    this.is_special_cutin_play=true;
                }
            } else {
                yield return ScriptMachine.ExecuteThreadWithFunctionName("Hooks.OnSpecialCutin").StartAsCoroutine();
            }
        }
    }

    public void OpenTutorialConfirm(bool is_first=false) {
        if(is_first) {
            DialogTutorialConfirmFirst.GetComponent<GeneralDialogManager> ().OnOpen ();
        } else {
            // In forced mode, the final dialog is used once tutorial_no reaches EndNo minus 1.
            // With the default of 8, numbers 7 and above get the final dialog.
            if(Configure.GetBool("Tutorial.Force",false)) {
                if((int)PellevoLib.CS.Singleton<UserData>.Instance.Pref ["tutorial_no"]>=Configure.GetInt("Tutorial.EndNo",8)-1) {
                    DialogTutorialForceFinal.SetActive (true);
                    DialogTutorialForce.SetActive (false);
                } else {
                    DialogTutorialForceFinal.SetActive (false);
                    DialogTutorialForce.SetActive (true);
                }
            } else {
                DialogTutorialConfirm.SetActive (true);
            }
        }
    }

    public void CloseTutorialConfirm() {
        DialogTutorialForce.SetActive (false);
        DialogTutorialConfirm.SetActive (false);
        DialogTutorialConfirmFirst.SetActive (false);
    }

    public void OpenTutorialPlacement() {
        // The placement shows only when tutorial_no is present and equal to 0.
        if(PellevoLib.CS.Singleton<UserData>.Instance.Pref ["tutorial_no"]!=null && (int)PellevoLib.CS.Singleton<UserData>.Instance.Pref ["tutorial_no"] == 0) {
            PlacementManager.Show("BeforeTutorial",null);
        }
    }

    public void MakeTutorialEquipFang(string equip_fang) {
        // The current set index is saved for RestoreTutorialEquipFang, and set 0 is used during
        // the tutorial.
        this.recovery_fang_set = PellevoLib.CS.Singleton<UserData>.Instance.CurrentEquipFangSet;
        PellevoLib.CS.Singleton<UserData>.Instance.CurrentEquipFangSet = 0;
        bool is_change_atk=false;
        // A null or default spec becomes the default one-fang spec, whose fang has triple attack.
        if (equip_fang == null || equip_fang == "11001,0,0") {
            equip_fang = "11001,0,0";
            is_change_atk = true;
        }
        var ids = equip_fang.Split (',');
        // Each comma-separated id becomes a fang, or null when the id is 0 or less. For example,
        // 11001,0,0 gives one fang and two empty slots.
        var fangs = ids.Select (id_str => {
            int id = int.Parse (id_str);
            if (id > 0) {
                var fang = MonsterFang.FromCardId (id);
                if (is_change_atk) {
                    fang.Attack *= 3;
                }
                return fang;
            } else {
                return (MonsterFang)null;
            }
        }).ToList ();
        int i = 0;
        foreach (var fang in fangs) {
            // The user's current fangs are copied into the backup only while no backup exists, so
            // repeated calls keep the first, pre-tutorial set.
            if (!PellevoLib.CS.Singleton<FangBackupData> .Instance.EquipBackuped) {
                PellevoLib.CS.Singleton<FangBackupData> .Instance.EquipFangs [i] = PellevoLib.CS.Singleton<UserData>.Instance.EquipFangs [i];
                i++;
            }
        }
        PellevoLib.CS.Singleton<FangBackupData> .Instance.EquipBackuped = true;
        // The tutorial fangs replace both EquipFangs and the current set's entry.
        PellevoLib.CS.Singleton<UserData>.Instance.EquipFangs = fangs.ToArray ();
        PellevoLib.CS.Singleton<UserData>.Instance.EquipFangSets [PellevoLib.CS.Singleton<UserData>.Instance.CurrentEquipFangSet] = fangs;

        MonsterSwordManager swordManager = panelBeltDialog.GetComponent<PanelBeltDialog> ().GetMonsterSwordManager ();
        if (swordManager) {
            panelBeltDialog.GetComponent<PanelBeltDialog> ().SetCurrentSetNow();
        }
    }

    public void MakeTutorialBoxFang(string box_fang) {
        JObject body = new JObject();
        // Each comma-separated id is parsed with int.Parse, which throws on a non-numeric entry
        // before any request is made.
        body ["ids"] = new JArray (box_fang.Split (',').Select (n => int.Parse (n)));
        MonoAutoSingleton<WebApiManager>.Instance.Request ("query/fang_info", body, (JToken result) => {
            // The owned fangs are copied to the backup before the list is cleared and refilled
            // with the returned fangs. RestoreTutorialBoxFang copies them back.
            PellevoLib.CS.Singleton<FangBackupData>.Instance.Fangs.Clear ();
            foreach (var fang in PellevoLib.CS.Singleton<UserData>.Instance.Fangs) {
                PellevoLib.CS.Singleton<FangBackupData>.Instance.Fangs.Add (fang);
            }
            PellevoLib.CS.Singleton<UserData>.Instance.Fangs.Clear ();
            foreach (JToken r in result["fangs"]) {
                PellevoLib.CS.Singleton<UserData>.Instance.Fangs.Add (PellevoLib.CS.JsonUtil.Deserialize<MonsterFang> (r));
            }
            _monsterManager.ResetMonsterListScrollPointForce();
        });
    }

    public void RestoreTutorialEquipFang() {
        // Copies three slots back from the backup into EquipFangs and the current set, clears the
        // backup flag, and restores the set index saved by MakeTutorialEquipFang.
        for (int i = 0; i < 3; i++) {
            PellevoLib.CS.Singleton<UserData>.Instance.EquipFangs [i] = PellevoLib.CS.Singleton<FangBackupData>.Instance.EquipFangs [i];
            PellevoLib.CS.Singleton<UserData>.Instance.EquipFangSets [PellevoLib.CS.Singleton<UserData>.Instance.CurrentEquipFangSet] [i] = PellevoLib.CS.Singleton<FangBackupData>.Instance.EquipFangs [i];
        }
		PellevoLib.CS.Singleton<FangBackupData>.Instance.EquipBackuped = false;
		PellevoLib.CS.Singleton<UserData>.Instance.CurrentEquipFangSet = recovery_fang_set;
    }

    public void RestoreTutorialBoxFang() {
        PellevoLib.CS.Singleton<UserData>.Instance.Fangs.Clear ();
        foreach (var fang in PellevoLib.CS.Singleton<FangBackupData>.Instance.Fangs) {
            PellevoLib.CS.Singleton<UserData>.Instance.Fangs.Add (fang);
        }
        _monsterManager.ResetMonsterListScrollPointForce();
    }
    
    public void SetAutoEquipDuelFang() {
        var fangs = PellevoLib.CS.Singleton<UserData>.Instance.Fangs;
        // Fangs are sorted by descending Hp + Attack + Defense. The top five are padded with five
        // nulls and cut to five, so three owned fangs give a, b, c, null, null.
        var ids = fangs
            .OrderBy (f => -(f.Hp + f.Attack + f.Defense))
                .Take(5)
                .Concat(new MonsterFang[5])
                .Take (5);
        var pvp = PellevoLib.CS.Singleton<UserData>.Instance.Pvp;
        // Null slots are stored as id 0, and the party is saved through a subscription that
        // ignores its result.
        pvp.Parties [pvp.CurrentParty] = ids.Select (f => f == null ? 0 : f.Id).ToArray();
        var user = PellevoLib.CS.Singleton<UserData>.Instance.Pvp;
        user.SaveParty ().Subscribe();
    }


    public void SetAutoEquipFang() {
        var sets = CalcAutoChangeFang ();
        // The first three computed fangs go into the current set, and are then mirrored into
        // EquipFangs so the two agree.
        PellevoLib.CS.Singleton<UserData>.Instance.EquipFangSets [PellevoLib.CS.Singleton<UserData>.Instance.CurrentEquipFangSet] [0] = sets [0];
        PellevoLib.CS.Singleton<UserData>.Instance.EquipFangSets [PellevoLib.CS.Singleton<UserData>.Instance.CurrentEquipFangSet] [1] = sets [1];
        PellevoLib.CS.Singleton<UserData>.Instance.EquipFangSets [PellevoLib.CS.Singleton<UserData>.Instance.CurrentEquipFangSet] [2] = sets [2];
        var selected_set = user.CurrentEquipFangSet;        
        for (int i = 0; i < 3; i++) {
            user.EquipFangs [i] = user.EquipFangSets [selected_set] [i];
        }
        JObject param = new JObject ();
        // All sets are sent as nested id arrays with empty slots as 0, along with the current set
        // index. The response is ignored.
        param ["ids"] = new JArray (user.EquipFangSets.Select (set => new JArray (set.Select(fang => fang == null ? 0 : fang.Id))));
        param ["current_equip_fang_set"] = user.CurrentEquipFangSet;
        MonoAutoSingleton<WebApiManager>.Instance.Request ("/user/set_equip_fangs", param, r => {});
    }
}
