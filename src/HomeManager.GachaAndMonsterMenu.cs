/*
 * Drives the home screen's summon (gacha) flow, plus entry into PvP, the item box and the monster
 * menu, and stamina recovery. The Open* methods show a dialog and push a back-key handler, and the
 * matching Close* methods hide it and pop that handler. The play methods check currency, set
 * now_gacha_play and call an exec or draw method. Those methods send a lot/draw or presents
 * request, copy the server's scale, emerald, fang and stack-item values into the UserData
 * singleton, record analytics events and pass the drawn fangs to a makeGachaPlay* method for
 * display. Shared state includes now_gacha_play, the back-navigation pair
 * is_back_mode/backToScreenNo, friendGachaFangsIndex and the tutorial flags.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UniRx;
using PellevoLib.CS;
using Newtonsoft.Json.Linq;
using FiveRocksUnity;

public partial class HomeManager : MonoSingleton<HomeManager> {

    /// <summary>
    /// Runs four checks in order and stops at the first that fails: a full monster box (outside the
    /// tutorial), a timetable entry "duel_disabled" equal to "true", and an empty user name. Only
    /// when all pass does it push the PvP panel frame. The box check passes no argument, so the
    /// over-capacity variant of the error dialog is shown even when the count exactly equals the
    /// maximum.
    /// </summary>
    public void OpenPvpReady() {
        if (!TutorialController.isTutorial && Singleton<UserData>.Instance.Fangs.Count >= Singleton<UserData>.Instance.MonsterBoxMax) {
            OpenDialogLotsMaxError();
            return;
        }
        if (Singleton<UserData>.Instance.GetTimeTableContent("duel_disabled") == "true") {
            CommonDialog.Instance.Open("準備中", "デュエルは現在準備中です。\n開催までお待ちください。", null, "閉じる");
            return;
        }
        if (string.IsNullOrEmpty(Singleton<UserData>.Instance.Name)) {
            OptionManager.ShowInitName();
            return;
        }
        // The PvpReady frame is pushed inside the subscription, so it is only added after the PvP
        // panel frame's push has emitted.
        WindowManager.PushFrame("Panel(31_PvP)", new FrameOption()).Subscribe(_=>{
            WindowManager.PushFrame("PvpReady", new FrameOption()).Subscribe(_2=>{});
        });
    }

    public void OpenItemBox() {
        SoundManager.PlaySE("button_home");
        WindowManager.PushFrame("ItemBoxManager");
        windowBack.StartFadeIn();
    }

    /// <summary>
    /// Updates the header and guide before the capacity check, so the header changes even when the
    /// error dialog cuts the method short. Both tutorial flags are consulted: the HomeManager field
    /// isTutorial drives the tutorial messages, while TutorialController.isTutorial skips the box
    /// check and disables the premium ticket.
    /// </summary>
    public void OpenGacha() {
        updateHeader("召喚");
        SetBackButton(false);
        informationManager.gameObject.SetActive(false);
        labelGuide.text = "召喚の種類を選んで下さい";
        if (!TutorialController.isTutorial && Singleton<UserData>.Instance.Fangs.Count >= Singleton<UserData>.Instance.MonsterBoxMax) {
            // The argument selects which dialog appears. For example, 100 fangs with a maximum of
            // 100 gives true and the "max" dialog, while 101 fangs gives false and the "over max"
            // dialog.
            OpenDialogLotsMaxError(Singleton<UserData>.Instance.Fangs.Count == Singleton<UserData>.Instance.MonsterBoxMax);
            return;
        }
        panelGacha.SetActive(true);
        panelGacha.GetComponent<TweenPosition>().PlayForward();
        // Looks up the premium-ticket container by its hierarchy path each time, so renaming any
        // node on that path breaks this lookup and the one in the tutorial branch below.
        panelGacha.transform.FindChild("Container/Sprite (general_window)/Container(PremiumTicket)").gameObject.GetComponent<PremiumGachaManager>().CheckPremiumTicket();
        windowBack.StartFadeIn();
        if (isTutorial) {
            clearTutorialFilter();
            StartCoroutine(dispTutorialMessage2());
        }
        if (TutorialController.isTutorial) {
            panelGacha.transform.FindChild("Container/Sprite (general_window)/Container(PremiumTicket)").gameObject.GetComponent<PremiumGachaManager>().DisablePremiumTicket();
        }
        // A non-empty configuration value puts the friend summon into maintenance. The value
        // becomes the overlay's text, and the friend button is disabled; an empty value hides the
        // overlay and re-enables the button.
        string mainte = Configure.Get("Gacha.FriendGachaMaintenance", string.Empty);
        GameObject container = panelGacha.transform.FindChild("Container/Sprite (general_window)/Button(EnterGachaFriend)/Container(Mainte)").gameObject;
        if (!string.IsNullOrEmpty(mainte)) {
            container.SetActive(true);
            // Turns the two-character sequence backslash-n from the configuration string into real
            // line breaks for the label.
            container.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = mainte.Replace("\\n", "\n");
            container.transform.parent.gameObject.GetComponent<UIButton>().isEnabled = false;
        } else {
            container.SetActive(false);
            container.transform.parent.gameObject.GetComponent<UIButton>().isEnabled = true;
        }
    }

    /// <summary>
    /// The mode argument is not used. Only the panel is hidden, and CloseGachaPlay shows it again.
    /// </summary>
    public void OpenGachaPlay(int mode) {
        // ガチャ画面は表示しない.
        panelGacha.SetActive(false);
        SoundManager.PlaySE("button_home");
    }

    /// <summary>
    /// Clearing now_gacha_play here re-arms the play buttons, which use that flag to block repeated
    /// requests. No back-key handler is pushed during the tutorial, so CloseDialogPremium also pops
    /// only outside the tutorial to keep the back-key stack balanced.
    /// </summary>
    public void OpenDialogPremium() {
        SoundManager.PlaySE("button_on");
        DialogPremium.SetActive(true);
        now_gacha_play = false;

        if (isTutorial) {
            clearTutorialFilter();
            StartCoroutine(dispTutorialMessage3());
        } else {
            AndroidBackKeyManager.Push(this.gameObject, "CloseDialogPremium");
        }
    }

    public void CloseDialogPremium() {
        SoundManager.PlaySE("button_on");
        DialogPremium.SetActive(false);

        if (isTutorial == false) {
            AndroidBackKeyManager.Pop();
        }
    }

    /// <summary>
    /// Unlike the single premium dialog, this one pushes the back-key handler even during the
    /// tutorial, and its close method always pops it.
    /// </summary>
    public void OpenDialogPremium10() {
        SoundManager.PlaySE("button_on");
        DialogPremium10.SetActive(true);
        now_gacha_play = false;
        AndroidBackKeyManager.Push(this.gameObject, "CloseDialogPremium10");
    }

    public void CloseDialogPremium10() {
        SoundManager.PlaySE("button_on");
        DialogPremium10.SetActive(false);
        AndroidBackKeyManager.Pop();
    }

    /// <summary>
    /// A normal draw costs 20 scales. With fewer than 20 scales, the method shows the
    /// not-enough-scales dialog and never opens DialogNormal.
    /// </summary>
    public void OpenDialogNormal() {
        SoundManager.PlaySE("button_on");
        if (Singleton<UserData>.Instance.Scale < 20) {
            OpenNoScaleDialog();
            return;
        }

        DialogNormal.SetActive(true);
        DialogNormal.transform.FindChild("Label(Uroko)").gameObject.GetComponent<UILabel>().text = "" + Singleton<UserData>.Instance.Scale + "枚";

        // The multi-draw count is the number of 20-scale draws the user can afford, capped at 10
        // and truncated by integer division. For example, 130 scales gives 6 draws for 120 scales,
        // 39 gives 1 (which hides the multi button), and 500 gives the cap of 10 for 200.
        int renzokuNum = Mathf.Min(10, (Singleton<UserData>.Instance.Scale / 20));
        int renzokuUroko = (renzokuNum * 20);
        if (renzokuNum >= 2) {
            labelRenzoku.text = "" + renzokuNum + "回連続";
            labelRenzokuUroko.text = "" + renzokuUroko + "枚";
            DialogNormal.transform.FindChild("Button(10)").gameObject.SetActive(true);
        }
        else {
            DialogNormal.transform.FindChild("Button(10)").gameObject.SetActive(false);
        }
        now_gacha_play = false;
        AndroidBackKeyManager.Push(this.gameObject, "CloseDialogNormal");
    }

    public void CloseDialogNormal() {
        SoundManager.PlaySE("button_on");
        DialogNormal.SetActive(false);
        AndroidBackKeyManager.Pop();
    }

    /// <summary>
    /// The two dialogs are separate objects. CloseDialogLotsMaxError hides both, so either one can
    /// be dismissed through the same method.
    /// </summary>
    public void OpenDialogLotsMaxError(bool fang_equal = false) {
        if (fang_equal) {
            DialogLotsMaxError.SetActive(true);
        }
        else {
            DialogLotsMaxOverError.SetActive(true);
        }
    }

    public void CloseDialogLotsMaxError() {
        DialogLotsMaxError.SetActive(false);
        DialogLotsMaxOverError.SetActive(false);
    }

    /// <summary>
    /// Collapses every home panel before opening the monster menu. The dungeon and event panels
    /// slide out with a reversed tween instead of being switched off at once. The info web panel
    /// also pops one back-key entry and hides the web view.
    /// </summary>
    public void OnButtonGachaToMonster() {
        if (panelDungeonSelect.activeSelf) {
            panelDungeonSelect.GetComponent<TweenPosition>().PlayReverse();
        }
        if (panelEventSelect.activeSelf) {
            panelEventSelect.GetComponent<TweenPosition>().PlayReverse();
        }
        panelTutorialSelect.SetActive(false);
        panelShop.SetActive(false);
        panelOption.SetActive(false);
        panelGacha.SetActive(false);
        panelDifficultySelect.SetActive(false);
        panelMonsterMenu.GetComponent<PanelMonster>().Hide();
        if (panelInfoWeb.activeSelf) {
            AndroidBackKeyManager.Pop();
            panelInfoWeb.SetActive(false);
            webView.Hide();
        }
        OpenMonsterMenu();
    }

    public void CloseGachaPlay() {
        panelGacha.SetActive(true);
        SoundManager.PlaySE("button_home");
        windowBack.StartFadeOut();
    }

    /// <summary>
    /// When is_back_mode is set and backToScreenNo names one of the three listed screens, the
    /// method reopens that screen and returns without any of the teardown below. Any other screen
    /// value falls through to a normal close.
    /// </summary>
    public void CloseDialog(bool goto_home = false) {

        bool is_push_monster_confirm_equip = false;
        if (is_back_mode) {
            is_back_mode = false;
            switch (backToScreenNo) {
            case SCREEN.SELECT_DUNGEON_NORMAL:
                OpenAreaSelect();
                return;
            case SCREEN.SELECT_DIFFICULTY:
                OpenDungeonSelect();
                return;
            case SCREEN.CONFIRM_EQUIP:
                OpenDungeonSelect();
                OpenBeltDialog();
                return;
            }
        }
        // Resets back navigation on every path that reaches here, so a later close does not jump
        // back again.
        is_back_mode = false;
        backToScreenNo = SCREEN.TOP;

        // Clears pushed window frames with the home background, so frame-based screens such as PvP
        // are closed along with the panels.
        if (WindowManager.HasFrame()) {
            WindowManager.ClearAllFrame(new FrameOption {
                Background = "home",
            });
        }

        // Each open sliding panel gets the same treatment: the isClose flag is set on its
        // MoveEndClose component, its tween delay is zeroed so the reverse starts immediately, and
        // the tween is played backwards.
        if (panelDungeonSelect.activeSelf) {
            panelDungeonSelect.GetComponent<MoveEndClose>().isClose = true;
            panelDungeonSelect.GetComponent<TweenPosition>().delay = 0;
            panelDungeonSelect.GetComponent<TweenPosition>().PlayReverse();
        }
        if (panelEventSelect.activeSelf) {
            panelEventSelect.GetComponent<MoveEndClose>().isClose = true;
            panelEventSelect.GetComponent<TweenPosition>().delay = 0;
            panelEventSelect.GetComponent<TweenPosition>().PlayReverse();
        }
        if (panelTutorialSelect.activeSelf) {
            panelTutorialSelect.GetComponent<MoveEndClose>().isClose = true;
            panelTutorialSelect.GetComponent<TweenPosition>().delay = 0;
            panelTutorialSelect.GetComponent<TweenPosition>().PlayReverse();
        }
        panelMonsterMenu.GetComponent<PanelMonster>().ClosePanel();
        panelBeltDialog.GetComponent<PanelBeltDialog>().ClosePanel(true);
        _monsterManager.IsCustomSoul = false;
        if (panelGacha.activeSelf) {
            panelGacha.GetComponent<MoveEndClose>().isClose = true;
            panelGacha.GetComponent<TweenPosition>().delay = 0;
            panelGacha.GetComponent<TweenPosition>().PlayReverse();
        }
        if (panelShop.activeSelf) {
            panelShop.GetComponent<MoveEndClose>().isClose = true;
            panelShop.GetComponent<TweenPosition>().delay = 0;
            panelShop.GetComponent<TweenPosition>().PlayReverse();
            // The ticket purchase list and the emerald menu belong to the shop, so they are closed
            // only when the shop panel was open.
            if (dialogBuyTicketList.gameObject.activeInHierarchy) {
                dialogBuyTicketList.OnClose();
            }
            _shopManager.CloseEmeraldMenu(false);
        }
        if (panelOption.activeSelf) {
            panelOption.GetComponent<MoveEndClose>().isClose = true;
            panelOption.GetComponent<TweenPosition>().delay = 0;
            panelOption.GetComponent<TweenPosition>().PlayReverse();
        }
        if (panelDifficultySelect.activeSelf) {
            panelDifficultySelect.GetComponent<MoveEndClose>().isClose = true;
            panelDifficultySelect.GetComponent<TweenPosition>().delay = 0;
            panelDifficultySelect.GetComponent<TweenPosition>().PlayReverse();
        }
        if (panelInfoWeb.activeSelf) {
            AndroidBackKeyManager.Pop();
            panelInfoWeb.SetActive(false);
            webView.Hide();
        }
        // Only a close that returns home refreshes all user data, resets the header and guide,
        // fades out the back window and shows the information panel.
        if (goto_home) {
            updateUserAll();
            updateHeader("ホーム");
            SetBackButton(false);
            if (!is_push_monster_confirm_equip) {
                windowBack.StartFadeOut();
            }
            informationManager.gameObject.SetActive(true);
            labelGuide.text = string.Empty;
        }
        
        // The stamina display is refreshed on every close that is not redirected by back mode.
        updateStaminaInfo(true);
    }
    
    /// <summary>
    /// Spawns a touch ripple at the first active touch, so at least one touch must be present when
    /// this is called. The screen position is converted to world space through the UI camera and
    /// then into the local space of "UI Root (2D)", which is found by name once and cached in
    /// rootObject.
    /// </summary>
    public void makeEffectTouch()
    {
        UnityEngine.Vector3 touchScreenPosition;
        UnityEngine.Vector2 touchPosition =  UnityEngine.Input.GetTouch(0).position;
        touchScreenPosition = new UnityEngine.Vector3(touchPosition.x, touchPosition.y, 0.0f);
        UnityEngine.Vector3 touchPositionWorld = UICamera.currentCamera.ScreenToWorldPoint(touchScreenPosition);
        if (rootObject == null)
        {
            rootObject = GameObject.Find("UI Root (2D)");
        }
        UnityEngine.Vector3 localEffectPosition = rootObject.transform.InverseTransformPoint(new UnityEngine.Vector3(touchPositionWorld.x, touchPositionWorld.y, 0.0f));

        GameObject retBoard = (GameObject)Instantiate (touchEffectCircle, localEffectPosition, UnityEngine.Quaternion.identity);
        // Parenting under _effectRoot changes the transform, so the local position and unit scale
        // are set again afterwards. The ripple is destroyed after one second.
        retBoard.transform.parent = _effectRoot.transform;
        retBoard.transform.localPosition = localEffectPosition;
        retBoard.transform.localScale = UnityEngine.Vector3.one;
        Destroy (retBoard, 1f);
    }

    /// <summary>
    /// Places the level-up effect at the origin of _effectRoot. Nothing here destroys it, so its
    /// lifetime is left to the prefab or other code.
    /// </summary>
    public void makeEffectLevelUp()
    {
        UnityEngine.Vector3 localEffectPosition = new UnityEngine.Vector3(0f, 0f, 0.0f);
        GameObject retBoard = (GameObject)Instantiate (effectLevelUpPrefab, localEffectPosition, UnityEngine.Quaternion.identity);
        retBoard.transform.parent = _effectRoot.transform;
        retBoard.transform.localPosition = localEffectPosition;
        retBoard.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// Shows the loading panel, then enables the scene changer and starts loading the "03_Game"
    /// scene.
    /// </summary>
    public void SetGame() {
        panelLoading.SetActive(true);
        changeScene.gameObject.SetActive(true);
        changeScene.StartLoadScene("03_Game", true);
    }

    /// <summary>
    /// Clears all window frames, then restores the tutorial's backed-up fang equipment if a backup
    /// exists, before switching the monster manager to its top menu. In the tutorial, only step
    /// numbers 5 and 6 show a message; any other step opens the menu silently.
    /// </summary>
    public void OpenMonsterMenu() {
        WindowManager.ClearAllFrame(null);

        if (FangBackupData.Instance.EquipBackuped) {
            RestoreTutorialEquipFang();
        }

        informationManager.gameObject.SetActive(false);
        _monsterManager.SetTopMenuMode();
        if (isTutorial) {
            clearTutorialFilter();
            switch (homeTutorialNo) {
            case 5:
                StartCoroutine(dispTutorialMessageDS5_2());
                break;
            case 6:
                StartCoroutine(dispTutorialMessage5());
                break;
            }
        }

        panelMonsterMenu.GetComponent<PanelMonster>().Show(MonsterMenuBeltManager.MODE.NORMAL);
        windowBack.StartFadeIn();
        panelBeltDialog.GetComponent<PanelBeltDialog>().Hide();
    }

    /// <summary>
    /// The coroutine waits until the monster manager has finished initialising before entering sell
    /// mode, because opening the menu does not complete its setup immediately.
    /// </summary>
    public void OpenMonsterMenuAndSell() {
        OpenMonsterMenu();
        StartCoroutine(OpenSellMode());
    }

    /// <summary>
    /// Same pattern as the sell entry: the coroutine waits for doneInit, then switches to power-up
    /// merge base selection.
    /// </summary>
    public void OpenMonsterMenuAndMerge() {
        OpenMonsterMenu();
        StartCoroutine(OpenMergeBaseMode());
    }

    public void OpenMonsterMenuAndExpand() {
        OpenMonsterMenu();
    }

    /// <summary>
    /// Each yield return 0 waits one frame, so the mode change runs on the first frame after
    /// doneInit becomes true.
    /// </summary>
    System.Collections.IEnumerator OpenSellMode() {
        while (! _monsterManager.doneInit) {
            yield return 0;
        }
        _monsterManager.SetSellMode();
    }

    System.Collections.IEnumerator OpenMergeBaseMode() {
        while (! _monsterManager.doneInit) {
            yield return 0;
        }
        _monsterManager.SetMergeBaseModePowerUp();
    }

    /// <summary>
    /// This method and the Push* hooks that follow only advance the tutorial. Each clears the
    /// tutorial filter and starts the message for its step, and does nothing outside the tutorial.
    /// </summary>
    public void PushMonsterMerge() {
        if (isTutorial) {
            clearTutorialFilter();
            StartCoroutine(dispTutorialMessage6());
        }
    }

    public void PushMonsterMergeSelectBase() {
        if (isTutorial) {
            clearTutorialFilter();
            StartCoroutine(dispTutorialMessage7());
        }
    }

    public void PushMonsterMergeSelectFeedsStart() {
        if (isTutorial) {
            clearTutorialFilter();
            StartCoroutine(dispTutorialMessage8());
        }
    }
    
    public void PushMonsterMergeSelectFeeds() {
        if (isTutorial) {
            clearTutorialFilter();
            StartCoroutine(dispTutorialMessage9());
        }
    }

    public void PushMonsterMergeStart() {
        if (isTutorial) {
            clearTutorialFilter();
        }
    }

    /// <summary>
    /// Always resumes the home BGM. In the tutorial it shows message 10 and closes the merge and
    /// monster panels. Otherwise it returns to the top menu after a limit-break merge, forces a
    /// full user refresh first after a jewel change, and then always checks for a special cut-in.
    /// </summary>
    public void PushMonsterMergeEnd() {
        SoundManager.PlayBGM("bgm_home");
        if (isTutorial) {
            StartCoroutine(dispTutorialMessage10());
            _monsterManager.ClosePnaelMerge();
            panelMonsterMenu.GetComponent<PanelMonster>().Hide();
        }
        else {
            if (_monsterManager.IsLimitBreakMerge) {
                _monsterManager.SetTopMenuMode();
            }
            else if (_monsterManager.IsChangeJewel) {
                UpdateUserAllForce();
                _monsterManager.SetTopMenuMode();
            }
            StartCheckSpecialCutin();
        }
    }

    /// <summary>
    /// When home_tutorial_next is 54, the DS5_4 message is shown; any other value shows DS5_3.
    /// </summary>
    public void PushMonsterEquip() {
        if (isTutorial) {
            clearTutorialFilter();
            if (home_tutorial_next == 54) {
                StartCoroutine(dispTutorialMessageDS5_4());
            }
            else {
                StartCoroutine(dispTutorialMessageDS5_3());
            }
        }
    }

    public void PushMonsterEquipFang() {
        if (isTutorial) {
            clearTutorialFilter();
            StartCoroutine(dispTutorialMessageDS5_5());
        }
    }

    public void SetMonsterFang() {
        SoundManager.PlaySE("button_home");
    }

    /// <summary>
    /// now_gacha_play blocks a second request while one is running. The flag is set only when the
    /// user has at least 20 scales, and it is cleared again by the dialog Open methods. A single
    /// normal draw is sent through execGacha with mode 0.
    /// </summary>
    public void gachaNormalPlay() {
        if (now_gacha_play) return;

        if (user.Scale >= 20) {
            DialogNormal.SetActive(false);
            now_gacha_play = true;
            execGacha(0);
        }
    }

    /// <summary>
    /// drawGacha(2) recomputes the draw count from the scale total at send time, using the same
    /// min(10, Scale / 20) rule as the dialog. Because of the 20-scale check, the count is at least
    /// 1.
    /// </summary>
    public void gachaNormalPlay10() {
        if (now_gacha_play) return;
        if (user.Scale >= 20) {
            DialogNormal.SetActive(false);
            now_gacha_play = true;
            drawGacha(2);
        }
    }

    public void gachaPremiumPlay() {
        SoundManager.PlaySE("button_on");

        // A single premium draw is allowed with at least one premium ticket, at least 5 emeralds,
        // or during the tutorial. When a ticket is held, execGacha asks the server to spend the
        // ticket instead of emeralds.
        UserData.StackItem stackItem = Singleton<UserData>.Instance.FindStackItemById(PremiumTicketId);
        if (stackItem.Num > 0 || user.Emerald >= 5 || TutorialController.isTutorial) {
            DialogPremium.SetActive(false);
            now_gacha_play = true;
            execGacha(1);

            if (isTutorial) {
                clearTutorialFilter();
            }
        }
        else {
            OpenNoEmeraldDialog();
        }
    }

    public void gachaPremiumPlay10() {
        SoundManager.PlaySE("button_on");
        // Requires 50 emeralds outside the tutorial, and drawGacha(1) requests 11 premium draws
        // for it.
        if (user.Emerald >= 50 || TutorialController.isTutorial) {
            DialogPremium10.SetActive(false);
            now_gacha_play = true;
            drawGacha(1);
        }
        else {
            OpenNoEmeraldDialog();
        }
    }

    /// <summary>
    /// The gacha code is passed through unchanged as the request kind.
    /// </summary>
    public void gachaTicketPlay(string gacha_code = "") {
        SoundManager.PlaySE("button_on");
        now_gacha_play = true;
        execTicketGacha(gacha_code);
    }

    public void gachaTicketPlayMulti(string gacha_code = "", int gacha_num = 1) {
        SoundManager.PlaySE("button_on");
        now_gacha_play = true;
        execTicketGachaMulti(gacha_code, gacha_num);
    }

    public void gachaPresentPlay(int index) {
        SoundManager.PlaySE("button_on");
        now_gacha_play = true;
        execPresentGacha(index);
    }

    /// <summary>
    /// Reads the entry at friendGachaFangsIndex, so the index must be within friendGachaFangs. Type
    /// 0 or below maps to display mode 1, and a positive type maps to 2 + type, so type 1 gives 3
    /// and type 2 gives 4. The index is then advanced, so successive calls walk through the list.
    /// </summary>
    public void gachaFriendPlay() {
        MonsterFang fang = friendGachaFangs[friendGachaFangsIndex].Fang;
        int type = friendGachaFangs[friendGachaFangsIndex].Type;
        if (type <= 0) {
            type = 1;
        }
        else {
            type = 2 + type;
        }
        makeGachaPlay(type, fang, false);
        ++HomeManager.instance.friendGachaFangsIndex;
    }                

    /// <summary>
    /// The request kind is NORMAL for mode 0 or below and PREMIUM otherwise. The tutorial overrides
    /// this with TUTORIAL, and a premium mode 1 draw while holding a ticket becomes "TICKET"
    /// followed by the ticket id. The analytics label is mode + 1, so "1" means normal and "2"
    /// means premium.
    /// </summary>
    void execGacha(int mode) {
        JObject request = new JObject();
        request["num"] = 1;
        request["kind"] = mode <= 0 ? "NORMAL" : "PREMIUM";

        if (TutorialController.isTutorial) {
            request["kind"] = "TUTORIAL";
            FiveRocksUnity.FiveRocks.TrackEvent("gacha", "tutorial", "tutorial", string.Empty);
        } else if (mode > 0) {
            FiveRocksUnity.FiveRocks.TrackEvent("gacha", "premium", (mode + 1).ToString(), string.Empty);
            if (mode == 1) {
                UserData.StackItem stackItem = Singleton<UserData>.Instance.FindStackItemById(PremiumTicketId);
                if (stackItem.Num > 0) {
                    request["kind"] = "TICKET" + PremiumTicketId;
                }
            }
        } else {
            FiveRocksUnity.FiveRocks.TrackEvent("gacha", "normal", (mode + 1).ToString(), string.Empty);
        }

        WebApiManager.Instance.Request("lot/draw", request, result => {
            // Counts are captured before the server values overwrite the local ones, so the
            // tracked changes are signed differences. For example, emeralds going from 30 to 25
            // records -5.
            int beginFangCount = user.Fangs.Count;
            int beginScale = user.Scale;
            int beginEmerald = user.Emerald;

            // Only the first fang in the response is used, matching the single-draw request.
            MonsterFang fang = JsonUtil.Deserialize<MonsterFang>(result["fangs"][0]);
            user.Scale = (int)result["scale"];
            user.Emerald = (int)result["emerald"];
            user.Fangs.Add(fang);
            // stack_item is optional in this response. It is applied only when present, which
            // covers the case where a ticket was consumed.
            if (result["stack_item"] != null) {
                user.UpdateStackItem(JsonUtil.Deserialize<UserData.StackItem>(result["stack_item"]));
            }

            if (beginFangCount != user.Fangs.Count) {
                FiveRocksHelper.Fang(user.Fangs.Count);
                FiveRocksUnity.FiveRocks.TrackEvent("fang", "gacha", fang.CardId.ToString(), string.Empty);
            }
            if (beginEmerald != user.Emerald) {
                FiveRocksHelper.Emerald(user.Emerald);
                FiveRocksUnity.FiveRocks.TrackEvent("emerald", "gacha", string.Empty, string.Empty, user.Emerald - beginEmerald);
            }
            if (beginScale != user.Scale) {
                FiveRocksHelper.Scale(user.Scale);
                FiveRocksUnity.FiveRocks.TrackEvent("scale", "gacha", string.Empty, string.Empty, user.Scale - beginScale);
            }
            makeGachaPlay(mode, fang, false);
        });
    }

    /// <summary>
    /// The ticket draw response must contain both a fangs array and a stack_item, because both are
    /// read without checking. The updated ticket count comes from stack_item.
    /// </summary>
    void execTicketGacha(string mode) {
        JObject request = new JObject();
        request["num"] = 1;
        request["kind"] = mode;
        FiveRocksUnity.FiveRocks.TrackEvent("gacha", "ticket", mode, string.Empty);

        UserData user = Singleton<UserData>.Instance;
        WebApiManager.Instance.Request("lot/draw", request, result => {
            int beginFangCount = user.Fangs.Count;
            MonsterFang fang = JsonUtil.Deserialize<MonsterFang>(result["fangs"][0]);
            user.Fangs.Add(fang);
            UserData.StackItem stackItem = JsonUtil.Deserialize<UserData.StackItem>(result["stack_item"]);
            user.UpdateStackItem(stackItem);

            if (beginFangCount != user.Fangs.Count) {
                FiveRocksHelper.Fang(user.Fangs.Count);
                FiveRocksUnity.FiveRocks.TrackEvent("fang", "gacha", fang.CardId.ToString(), string.Empty);
            }
            makeGachaTicketPlay(fang);
        });
    }

    /// <summary>
    /// Handles two response shapes. When "presents" is present, each present command updates user
    /// data itself, and the first fang of each is tracked. Otherwise, every fang in "fangs" is
    /// added to the user's list. The two shapes lead to different display methods, both with mode
    /// 2.
    /// </summary>
    void execTicketGachaMulti(string mode, int num) {
        JObject request = new JObject();
        request["num"] = num;
        request["kind"] = mode;
        FiveRocksUnity.FiveRocks.TrackEvent("gacha", "ticket", mode, num.ToString());

        UserData user = Singleton<UserData>.Instance;
        WebApiManager.Instance.Request("lot/draw", request, result => {
            if (result["presents"] != null) {
                UserData.PresentCommandResult[] presentCommands = JsonUtil.Deserialize<UserData.PresentCommandResult[]>(result["presents"]);
                foreach (UserData.PresentCommandResult presentCommand in presentCommands) {
                    presentCommand.UpdateUserData(user);
                    if (presentCommand.Fangs.Count > 0) {
                        MonsterFang fang = presentCommand.Fangs[0];
                        FiveRocksUnity.FiveRocks.TrackEvent("fang", "gacha", fang.CardId.ToString(), string.Empty);
                    }
                }
                // In the presents branch, the stack item is checked for being missing and for
                // deserialising to null before it is applied.
                if (result["stack_item"] != null) {
                    UserData.StackItem stackItem = JsonUtil.Deserialize<UserData.StackItem>(result["stack_item"]);
                    if (stackItem != null) {
                        user.UpdateStackItem(stackItem);
                    }
                }
                makeGachaPlayByPresent10(2, presentCommands);
            } else {
                foreach (JToken fangToken in result["fangs"]) {
                    MonsterFang fang = JsonUtil.Deserialize<MonsterFang>(fangToken);
                    user.Fangs.Add(fang);
                    FiveRocksUnity.FiveRocks.TrackEvent("fang", "gacha", fang.CardId.ToString(), string.Empty);
                }
                // The total fang count is reported once after the loop rather than once per fang.
                FiveRocksHelper.Fang(user.Fangs.Count);
                UserData.StackItem stackItem = JsonUtil.Deserialize<UserData.StackItem>(result["stack_item"]);
                user.UpdateStackItem(stackItem);

                makeGachaPlay10(2, result["fangs"]);
            }
        });
    }

    /// <summary>
    /// The present's id is sent, and the callback indexes Presents again with the captured index.
    /// The same index must therefore still refer to that present when the response arrives. The
    /// present is marked read locally, and the single fang is shown through the ten-draw display
    /// with mode 2.
    /// </summary>
    void execPresentGacha(int index) {
        JObject request = new JObject();
        request["id"] = Singleton<UserData>.Instance.Presents[index].Id;
        FiveRocksUnity.FiveRocks.TrackEvent("gacha", "ticket", "present", string.Empty);

        UserData user = Singleton<UserData>.Instance;
        WebApiManager.Instance.Request("presents/read_and_draw", request, result => {
            int beginFangCount = user.Fangs.Count;
            MonsterFang fang = JsonUtil.Deserialize<MonsterFang>(result["fangs"][0]);
            user.Fangs.Add(fang);
            Singleton<UserData>.Instance.Presents[index].Read = true;

            if (beginFangCount != user.Fangs.Count) {
                FiveRocksHelper.Fang(user.Fangs.Count);
                FiveRocksUnity.FiveRocks.TrackEvent("fang", "gacha", fang.CardId.ToString(), string.Empty);
            }

            makeGachaPlay10(2, result["fangs"]);
        });
    }

    /// <summary>
    /// Mode 0 is one normal draw, mode 1 is 11 premium draws, and mode 2 is min(10, Scale / 20)
    /// normal draws. Any other mode keeps the defaults of NORMAL and 1. The analytics event uses
    /// the lower-cased kind, the label mode + 1 and the draw count as its value.
    /// </summary>
    void drawGacha(int mode) {
        string kind = "NORMAL";
        int num = 1;

        switch (mode) {
        case 0:// 通常.
            kind = "NORMAL";
            num = 1;
            break;
        case 1:// プレミアム.
            kind = "PREMIUM";
            num = 11;
            break;
        case 2:// 10連.
            kind = "NORMAL";
            num = Mathf.Min(10, (Singleton<UserData>.Instance.Scale / 20));
            break;
        }
        string path = "lot/draw";
        UserData user = Singleton<UserData>.Instance;
        JObject request = new JObject();
        request["kind"] = kind;
        request["num"] = num;
        FiveRocksUnity.FiveRocks.TrackEvent("gacha", kind.ToLower(), (mode + 1).ToString(), string.Empty, num);

        // As in execGacha, scale and emerald are replaced with the server's totals and the signed
        // changes are tracked. Every returned fang is added and tracked individually, and the same
        // mode is passed on to the ten-draw display.
        WebApiManager.Instance.Request(path, request, result => {
            int beginScale = user.Scale;
            int beginEmerald = user.Emerald;
            user.Scale = (int)result["scale"];
            user.Emerald = (int)result["emerald"];
            foreach (JToken fangToken in result["fangs"]) {
                MonsterFang fang = JsonUtil.Deserialize<MonsterFang>(fangToken);
                user.Fangs.Add(fang);
                FiveRocksUnity.FiveRocks.TrackEvent("fang", "gacha", fang.CardId.ToString(), string.Empty);
            }
            FiveRocksHelper.Fang(user.Fangs.Count);
            if (beginEmerald != user.Emerald) {
                FiveRocksHelper.Emerald(user.Emerald);
                FiveRocksUnity.FiveRocks.TrackEvent("emerald", "gacha", string.Empty, string.Empty, user.Emerald - beginEmerald);
            }
            if (beginScale != user.Scale) {
                FiveRocksHelper.Scale(user.Scale);
                FiveRocksUnity.FiveRocks.TrackEvent("scale", "gacha", string.Empty, string.Empty, user.Scale - beginScale);
            }
            makeGachaPlay10(mode, result["fangs"]);
        });
    }

    public void OpenNoEmeraldDialog() {
        _noEmeraldDialog.GetComponent<GeneralDialogManager>().OnOpen();
    }

    public void OpenNoScaleDialog() {
        _noScaleDialog.GetComponent<GeneralDialogManager>().OnOpen();
    }

    /// <summary>
    /// A third, video-based button is offered only when the "NotEnoughStamina" placement is
    /// available; otherwise that label is null. Choice 0 starts emerald recovery and choice 2 shows
    /// the placement, while choice 1 does nothing.
    /// </summary>
    public void OpenNoStaminaDialog() {
        string optional = PlacementManager.IsAvailable("NotEnoughStamina") ? "動画を見てスタミナ回復" : null;
        CommonDialog.Instance.Open2(StringManager.GetString("System:NOT_ENOUGH_STAMINA_TITLE"), StringManager.GetString("System:NOT_ENOUGH_STAMINA"), delegate(int n) {
            if (n == 0) {
                RecoverStaminaDialog();
            } else if (n == 2) {
                PlacementManager.Show("NotEnoughStamina", null);
            }
        }, "はい", "いいえ", optional);
    }

    /// <summary>
    /// Recovery needs at least one emerald. The analytics event records -1 before the request is
    /// sent, and the stamina and emerald values then come from the server response.
    /// </summary>
    public void RecoverStaminaDialog() {
        UserData user = Singleton<UserData>.Instance;
        if (user.Emerald >= 1) {
            FiveRocksUnity.FiveRocks.TrackEvent("emerald", "restore_stamina", string.Empty, string.Empty, -1);
            WebApiManager.Instance.Request("shop/restore_stamina", new JObject (), delegate(JToken result) {
                DateTime lastStaminaChangedAt = DateTime.Parse((string)result["last_stamina_changed_at"]);
                user.Stamina = (int)result["stamina"];
                // Converts the server timestamp to local time by keeping its offset from the
                // server's current time. For example, if the server reports a change 10 minutes
                // before ServerNow, LastStaminaChangedAt becomes DateTime.Now minus 10 minutes.
                user.LastStaminaChangedAt = DateTime.Now - (Singleton<UserData>.Instance.ServerNow - lastStaminaChangedAt);
                user.Emerald = (int)result["emerald"];
                FiveRocksHelper.Emerald(user.Emerald);
                updateStaminaInfo(true);
                SoundManager.PlaySE("recoveryHp");
                CommonDialog.Instance.Open(StringManager.GetString("System:STAMINA_RECOVERED"), StringManager.GetString("System:STAMINA_RECOVERED"), null, "閉じる");
            });
        } else {
            OpenNoEmeraldDialog();
        }
    }
}
