/*
 * Runs the home screen's startup and keeps its user data in sync with the server. Start waits for
 * login, the icon managers and user data, then either waits for the tiny-check download or, in the
 * tutorial, skips it. It then binds resources and loads the Lua scripts, and opens a frame
 * requested by another scene or starts the home BGM. The download check releases Start through the
 * IsStartBind flag. After resource binding and the full data fetch, OnTinyCheckEndDownloadAfter
 * applies frame rate, volume and tutorial state and picks the home sequence or the plain screen.
 * Persistent preference flags (is_tutorial, is_tutorial_continue, is_house_change, is_view_tips,
 * is_view_info) carry state between scenes.
 */
using FileManager;
using FiveRocksUnity;
using MiniJSON;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PellevoLib.CS;
using TapjoyUnity;
using UniRx;
using UnityEngine;

/// <summary>
/// ホーム画面制御
/// </summary>
/// <remarks>
/// シーン開始時はタイニーチェックから開始。タイニーチェック時にこのシーンに戻ってくることと
/// 通常時に他のシーンから戻ってくることを回避するためにシーン開始時にタイニーチェックを行う
/// </remarks>
[SLua.CustomLuaClass]
public partial class HomeManager : MonoSingleton<HomeManager>
{
    /// <summary>
    /// 住居レベル MAX
    /// MonsterCause と共通
    /// </summary>
    private const int HOUSE_LEVEL_MAX = 14;

    #region フィールド定義
    /// <summary>プレミアムチケットの ID</summary>
    public const int PremiumTicketId = 1001;

    /// <summary>ユーザーデータ</summary>
    private UserData user = Singleton<UserData>.Instance;

    /// <summary>ホーム側が外部シーンから受け取るパラメータ</summary>
    public static SceneParam Param;

    /// <summary>
    /// 起点オブジェクト（上部）
    /// </summary>
    public GameObject anchorUITop;
    /// <summary>
    /// 起点オブジェクト（中央）
    /// </summary>
    public GameObject anchorUICenter;
    /// <summary>
    /// 起点オブジェクト（下部）
    /// </summary>
    public GameObject anchorUIBottom;

    /// <summary>
    /// ダンジョンセレクト画面
    /// </summary>
    public GameObject panelDungeonSelect;

    /// <summary>
    /// イベントセレクト画面
    /// </summary>
    public GameObject panelEventSelect;
    /// <summary>
    /// チュートリアルセレクト画面
    /// </summary>
    public GameObject panelTutorialSelect;
    /// <summary>
    /// 難易度セレクト画面
    /// </summary>
    public GameObject panelDifficultySelect;

    /// <summary>
    /// ショップ画面
    /// </summary>
    public GameObject panelShop;

    /// <summary>
    /// オプション画面
    /// </summary>
    public GameObject panelOption;

    /// <summary>
    /// ガチャ画面
    /// </summary>
    public GameObject panelGacha;

    /// <summary>
    /// ローディング画面
    /// </summary>
    public GameObject panelLoading;
    /// <summary>
    /// インフォWEB画面
    /// </summary>
    public GameObject panelInfoWeb;

    /// <summary>
    /// モンスターメニュー
    /// </summary>
    public GameObject panelMonsterMenu;
    /// <summary>
    /// ベルトダイアログ
    /// </summary>
    /// <remarks>マップチップのベルトを表示するダイアログ。</remarks>
    public GameObject panelBeltDialog;

    /// <summary>
    /// プレゼントボックス
    /// </summary>
    public GameObject panelPresentBox;

    /// <summary>
    /// ホーム
    /// </summary>
    public GameObject panelHome;

    /// <summary>
    /// ホーム（背景）
    /// </summary>
    public GameObject panelMainBG;

    /// <summary>
    /// バナー
    /// </summary>
    public GameObject panelBanner;

    /// <summary>
    /// マップ座標合わせ用
    /// </summary>
    public GameObject panelMoviePlacement;

    /// <summary>
    /// チュートリアルセレクト画面の戻るボタン
    /// </summary>
    public GameObject buttonTutorialSelectBack;

    /// <summary>背面にあるオブジェクトの制御 </summary>
    public WindowBackManager windowBack;

    /// <summary>
    /// モンスター制御
    /// </summary>
    public MonsterManager _monsterManager;
    /// <summary>
    /// ショップ制御
    /// </summary>
    public ShopManager _shopManager;

    /// <summary>
    /// スタミナ回復（通常ガチャチケット）
    /// </summary>
    public GameObject DialogNormal;
    /// <summary>
    /// スタミナ回復（プレミアムガチャチケット）
    /// </summary>
    public GameObject DialogPremium;
    /// <summary>
    /// スタミナ回復（プレミアムガチャチケット10）
    /// </summary>
    public GameObject DialogPremium10;
    /// <summary>
    /// フレンドガチャ上限超過
    /// </summary>
    public GameObject DialogLotsMaxOverError;
    /// <summary>
    /// 抽選可能世代数上限超過
    /// </summary>
    public GameObject DialogLotsMaxError;
    /// <summary>
    /// 全回復（妖精チケット）
    /// </summary>
    public GameObject DialogFairy;
    /// <summary>
    /// 家レベルアップ
    /// </summary>
    public GameObject DialogHouseGrow;
    /// <summary>
    /// アイテム所持数オーバー
    /// </summary>
    public GameObject DialogItemOver;

    ///<summary>
    ///家レベルアップ
    /// </summary>
    public UILabel labelHouseGrow;
    ///<summary>
    ///家レベルアップ
    /// </summary>
    public UILabel labelFairy;

    /// <summary>
    /// ホームから飛ばした招待ダイアログメッセージ
    /// </summary>
    public UILabel optionInviteLabel;
    /// <summary>
    ///ホーム画面のユーザーNo
    /// </summary>
    public UILabel optionUserNoLabel;

    /// <summary>
    /// タッチ時にエフェクト
    /// </summary>
    public GameObject touchEffectCircle;


    public GameObject _effectRoot;

    /// <summary>
    /// タッチ時にエフェクト
    /// </summary>
    public ParticleSystem touchEffectParticleKira;

    /// <summary>
    /// タッチ時にエフェクト
    /// </summary>
    public ParticleSystem particleAppear;

    /// <summary>
    /// ゴールドの数
    /// </summary>
    public UILabel goldNumber;
    /// <summary>
    /// ハイパーゴールドの数
    /// </summary>
    public UILabel highGoldNumber;
    /// <summary>
    /// エメラルドの数
    /// </summary>
    public UILabel emeraldNumber;
    /// <summary>
    /// エメラルドの数（エメラルド不足ダイアログ）
    /// </summary>
    public UILabel emeraldNumberDialogPremium;
    /// <summary>
    /// ガチャチケットの数
    /// </summary>
    public UILabel gachaNumber;
    /// <summary>
    /// アイスキャンディの骨
    /// </summary>
    public UISprite spriteFang;
    /// <summary>
    /// アイスキャンディーの数
    /// </summary>
    public UILabel labelFang;

    /// <summary>
    /// アイスキャンディ獲得演出
    /// </summary>
    public GameObject getFangDialog;

    /// <summary>遠距離クリアダイアログ中であることを表すフラグ</summary>
    private bool isClearMode;
    /// <summary>アイスキャンディ獲得時のダイアログ待機開始時間</summary>
    private float fangDialogWaitStartTime;
    /// <summary>アイスキャンディ獲得時のダイアログ待機時間</summary>
    private float fangDialogWaitDurationTime;

    #endregion

    /// <summary>
    /// メンテナンスモードダイアログ
    /// </summary>
    public MaintenanceDialogManager maintenanceDialogManager;

    /// <summary>
    /// 不正利用検出による凍結ダイアログ
    /// </summary>
    /// <remarks>メンテナンスモード機構をそのまま流用している</remarks>
    public AccountLockDialogManager accountLockDialogManager;

    /// <summary>家経験値</summary>
    public UIProgressBar homeExpBar;

    /// <summary>家招待</summary>
    public InviteDialogManager inviteDialogManager;

    /// <summary>
    /// シリアルコード入力
    /// </summary>
    public SerialDialogManager serialDialogManager;

    /// <summary>
    /// ヘッダーお知らせ
    /// </summary>
    public InformationManager informationManager;
    /// <summary>
    /// ネットワークでの家情報処理が終了したか
    /// </summary>
    bool endNetworkProcess = false;

    /// <summary>
    /// アップデートが必要かどうか
    /// </summary>
    /// <remarks>
    /// 0 未設定
    /// 1 必要
    /// 2 不要
    /// </remarks>
    int needVersionUp = 0;

    /// <summary>
    /// チュートリアル中
    /// </summary>
    bool isTutorial = false;

    int homeTutorialNo = 0;

    public GameObject buttonTutorialList;

    public GameObject buttonDraFan;

    public GameObject buttonMovie;

    public GameObject objComminuty;

    /// <summary>
    /// 家のオブジェクト
    /// </summary>
    public GameObject[] HouseObject = new GameObject[5];

    /// <summary>
    /// フィルタ表示用のスプライト
    /// </summary>
    public GameObject[] filterTutorial = new GameObject [8];

    /// <summary>
    /// 選択肢選択用ボタン
    /// </summary>
    public GameObject[] buttonTutorial = new GameObject[5];

    public UILabel labelHouseLv;

    public StaminaBar staminaBar;

    public GameObject dialogHomeLevelUp;

    public UILabel labelPriceLevelUp;

    public UISprite spriteHeader;

    public UILabel spriteHeaderLabel;

    public UILabel spriteHeaderLabel2;

    public UILabel labelGuide;

    public GameObject panelResultDialog;

    public UILabel labelResultHeader;

    public UILabel labelResultBody;

    /// <summary>家レベルダイアログ制御</summary>
    public HomeLevelDialogManager homeLevelDialog;

    /// <summary>トロフィーダイアログ制御</summary>
    public TrophyDialogManager trophyDialog;

    public GameObject missionLabel;

    //--------------- 役場ダンジョン選択用　-star-----------------------
    int target_dungeon_id = 0; ///<役場遷移時に開くダンジョンエリアのダンジョンID
    //--------------- 役場ダンジョン選択用　-end-----------------------
    public InfoWebView webView;

    public GameObject loadingObject;

    /// <summary>
    /// ホームに戻る場合、戻る場合にこのシーンの元の状態に戻すためのフレーム名を保持
    /// </summary>
    SCREEN backToScreenNo;

    /// <summary>バックボタンモードかどうか</summary>
    bool is_back_mode = false;

    public ChangeSceneSS changeScene;

    public GameObject objTutorial;

    public RogueLib.LoadSaveManager lsManager;

    /// <summary>直前にイベントを選択していたかどうかのフラグ</summary>
    bool lastSelectEvent = false;

    bool is_open_event_direct = false;
    int auto_open_area_id = 0;

    bool is_check_url_scheme = false;
    float checkUrlSchemeStartTime = 0f;
    float checkUrlSchemeDurationTime = 5f;

    /// <summary>
    /// Reset to false on each Start and set to true only after a frame requested through
    /// Param.frameUrl has finished being pushed.
    /// </summary>
    bool is_goto_pvp = false;

    public GameObject autoPilot;

    public GameObject objOptionSerialCodeButton;

    public UISprite[] PvpGuages;
    public UILabel PvpCpRestTime;
    public UISprite PvpPlateSprite;
    public UISprite PvpDuelButtonSprite;

    /// <summary>
    /// The throttle for updateUserAll, in seconds of Time.realtimeSinceStartup. With a last check
    /// at 100 and a duration of 60, an unforced call at 130 is skipped because 160 &gt; 130, and a
    /// call at 161 goes through. With the start value of 0, any unforced call in the first 60
    /// seconds is skipped.
    /// </summary>
    float lastCheckStartTime = 0;
    float lastCheckDurationTime = 60;

    public DungeonButtonEventManager _eventManager;
    /// <summary>
    /// Handshake between Start and the download callback. Start polls until this is true, which
    /// happens through OnTinyCheckEndDownload with nothing left to fetch or directly on the
    /// tutorial path. Start then resets it to false after the wait.
    /// </summary>
    bool IsStartBind = false;
    public bool is_disp_login_bonus = false;
    public bool is_tutorial_end_now = false;

    /// <summary>操作チュートリアルを開始させているかどうか</summary>
    public bool is_disp_tips_dialog = false;

    /// <summary>最後にスタミナ情報を更新した日時</summary>
    System.DateTime lastUpdateStaminaInfoAt;

    /// <summary>ダンジョンストーリー表示中のフラグ</summary> 
    public bool isDispDungeonStory = false;

    /// <summary>画面タップ禁止フラグ</summary>
    private bool disableClickHome = false;

    /// <summary>エメラルドスキップ演出起動フラグ（スキルによる自動ガチャ作成の時のみ）</summary>
    private bool is_auto_emerald = false;

    public UILabel labelRenzoku;
    public UILabel labelRenzokuUroko;

    GameObject rootObject;

    public GameObject effectLevelUpPrefab;
    /// <summary>
    /// パネルのルートオブジェクト
    /// </summary>
    public GameObject _panelRoot;

    /// <summary>
    /// エメラルドが足りないダイアログ
    /// </summary>
    public GameObject _noEmeraldDialog;

    /// <summary>
    /// スケールが足りないダイアログ
    /// </summary>
    public GameObject _noScaleDialog;

    /// <summary>
    /// スタミナが足りないダイアログ
    /// </summary>
    public GameObject _noStaminaDialog;

    /// <summary>
    /// スタミナが満タンでガチャチケットを回復できないダイアログ
    /// </summary>
    public GameObject _noStaminaMaxDialog;

    /// <summary>
    /// スタミナ回復ダイアログ
    /// </summary>
    public GameObject _recoverStaminaDialog;

    /// <summary>
    /// スタミナ回復ガチャダイアログ
    /// </summary>
    public GameObject _staminaRecoveryDialog;

    /// <summary>
    /// バックボタンを禁止するフラグ
    /// true: 禁止
    /// false: 許可（デフォルト）
    /// </summary>
    public bool IsButtonBack = false;

    /// <summary>ガチャ演出プレイ中かどうか</summary>
    bool now_gacha_play = false;

    /// <summary> フレンドガチャ演出プレイ中かどうか </summary>
    public bool now_friend_gacha_play = false;

    /// <summary> 「フレンド召喚を抽選中です…」演出のオブジェクト </summary>
    public GameObject friendRoom;

    /// <summary>
    /// ローカルで作成したアイスキャンディのインデックス位置
    /// </summary>
    public int friendGachaFangsIndex = 0;

    /// <summary>
    /// アイスキャンディフレンドガチャ抽選のレイアウトデータ
    /// </summary>
    public List<FriendLotResult.FangInfo> friendGachaFangs = new List<FriendLotResult.FangInfo>();

    /// <summary> ガチャ演出用のオブジェクト </summary>
    GameObject PanelGachaPlay;
    /// <summary>モンスター所持数超過ダイアログ</summary>
    public GameObject DialogMonsterDetail;
    /// <summary>
    /// 10回引き当て時の排出モンスター詳細
    /// </summary>
    public GameObject DialogGacha10Result;
    int gacha_fang_rarity = 0;

    public GameObject _mergeObj;

    ///<summary> アイスキャンディーが出現するエフェクトの再生オブジェクト </summary>
    public ParticleSystem _particleFangAppear;
    ///<summary> ガチャのエフェクトの再生オブジェクト </summary>
    public ParticleSystem _particleGachaAppear;

    /// <summary>妖精表示ダイアログ </summary>
    public FairyDialogManager fairyDialog;

    /// <summary>チップス表示ダイアログ </summary>
    public TipsDialogManager tipsDialog;

    int home_tutorial_next = 0;

    public UISprite buttonPresent;
    public UILabel labelPresent;

    public HouseManager houseManager;

    public GameObject dialogNoEquip;
    public GameObject dialogEquipCostOver;
    public GameObject DialogAcceptRec;
    public GameObject dialogUseCamera;

    public GameObject buttonBack;

    int dungeonSelectId = 0;

    bool is_open_present_1st = false;

    /// <summary> ユーザーランク演出スキップ防止 </summary>
    bool is_special_cutin_play = false;

    // 確認用ダイアログ
    public GameObject DialogTutorialConfirmFirst;
    public GameObject DialogTutorialConfirm;
    public GameObject DialogTutorialForce;
    public GameObject DialogTutorialForceFinal;

    int recovery_fang_set = 0;

    public GetEmeraldDialogManager dialogGetEmerald;
    public GeneralDialogManager dialogBuyTicketList;

    DebugPanel debugMenu;

    JToken dummies;

    /// <summary>ホーム表示シーケンスを行うかどうか</summary>
    bool is_disp_5rock = true;

    /// <summary>再生中のBGM</summary>
    string currentBgm = string.Empty;

    static int[] dummyId = new int[] { 1, 1 };

    static bool loginChecked = false;
    static int LobiCategoryId = 158775;

    static int debugPvpDungeonId = 940101;

    public GameObject friendRoomListDialog;
    public GameObject friendRoomDialog;

    /// <summary>
    /// Static accessor that returns the same singleton instance as
    /// MonoSingleton&lt;HomeManager&gt;.instance.
    /// </summary>
    public static HomeManager GetInstance()
    {
        return MonoSingleton<HomeManager>.instance;
    }

    public void OnInviteDialog()
    {
        inviteDialogManager.startDialog();
    }

    /// <summary>
    /// Acts only while isTutorial is true; closing the invite dialog outside the tutorial does
    /// nothing here. In the tutorial it stores the difficulty preference, stops the BGM and moves
    /// on to the next scene through the nextSceneDirect coroutine.
    /// </summary>
    public void OnInviteDialogClose()
    {
        if (isTutorial)
        {
            PellevoLib.CS.PlayerPrefs.SetInt("difficulty", -1);
            // Flushed before the scene change so the stored difficulty persists when the next
            // scene reads it.
            PellevoLib.CS.PlayerPrefs.Flush();

            //音声の即時再生を停止するため
            SoundManager.StopBGM(0);
            StartCoroutine(nextSceneDirect());
        }
    }

    public void OnSerialDialog()
    {
        serialDialogManager.startDialog();
    }

    /// <summary>
    /// Startup coroutine. Several steps yield until managers or flags are ready. A failed resource
    /// bind ends it early, and then the code after that point, including the Lua load, the BGM and
    /// the clearing of Param, does not run.
    /// </summary>
    IEnumerator Start()
    {
        AndroidBackKeyManager.Clear();

        // Both the scene-change camera and the loading overlay are shown first. They are hidden
        // later, either by the tips branch below or in OnTinyCheckEndDownloadAfter when the home
        // sequence is skipped.
        changeScene.gameObject.SetActive(true); //切替時にアクティブ(シーン変更用のカメラ)
        loadingObject.gameObject.SetActive(true); // シーン変更時の「NOW LOADING」用。

        // When the Home.NoViewInfo setting is on, is_view_info is forced to false and flushed, so
        // the information display is suppressed on this entry.
        if (Configure.GetBool("Home.NoViewInfo", false))
        {
            // 設定により情報を表示しない場合
            PellevoLib.CS.PlayerPrefs.SetBool("is_view_info", false);
            PellevoLib.CS.PlayerPrefs.Flush();
        }

        // Lua updates stay halted until all.lua has been reloaded and UpdateReady is called later
        // in Start.
        ScriptMachine.Instance.StopUpdate();
        // ロード予約されているものがあれば破棄する
        FileManager.CacheManager.ReleaseWithoutScene(string.Empty);

        //ロード中はBGMを止める
        SoundManager.StopBGM();
        //画面を隠す
        panelHome.SetActive(false);

        // The footer stays disabled during loading. On the skip-sequence path it is re-enabled in
        // OnTinyCheckEndDownloadAfter.
        MonoSingleton<FooterButtonManager>.instance.SetFooterDisable();
        PellevoLib.CS.PlayerPrefs.SetInt("disp_story", 0);
        PellevoLib.CS.PlayerPrefs.Flush();
        is_goto_pvp = false;

        //自動戦闘設定が未設定なら自動でメダル使用可に
        if (UnityEngine.PlayerPrefs.GetInt("game_autoplay_config") == 0)
        {
            // This uses Unity's own PlayerPrefs, not the PellevoLib wrapper. GetInt returns 0 for
            // a missing key, so a fresh install gets the fairy button enabled as well as an
            // explicit setting of 0.
            UnityEngine.PlayerPrefs.SetInt("game_play_config_fairybutton", 1);
        }

        // Login must finish before the icon managers are polled and before any user data is read.
        yield return MonoAutoSingleton<WebApiManager>.Instance.Login();
        // Polls once per frame. Start does not continue until the fang icon manager exists and
        // reports isLoad; the map chip loop below does the same.
        while (FangIconManager.Instance == null || !FangIconManager.Instance.isLoad)
        {
            yield return 0;
        }

        while (MapChipsIconManager.Instance == null || !MapChipsIconManager.Instance.isLoad)
        {
            yield return 0;
        }

        // The movie button is hidden by default. It is shown only when the Lobi.Rec condition
        // holds, and then any running capture is stopped.
        buttonMovie.SetActive(false);

        Configure.Condition("Lobi.Rec", ()=>
        {
            buttonMovie.SetActive(true);
            if(LobiRecManager.Instance != null)
            {
                LobiRecManager.Instance.StopCapturing();
            }
        });

        // A null tutorial_no means the tutorial has never been started. The start event is tracked
        // once, and the value is set to -1 and saved, so the event is not sent again.
        if (PellevoLib.CS.Singleton<UserData>.Instance.Pref["tutorial_no"] == null)
        {
            FiveRocks.TrackEvent("tutorial", "start", "1", string.Empty, 1); //チュートリアル開始
            PellevoLib.CS.Singleton<UserData>.Instance.Pref["tutorial_no"] = -1; // 未開始
            PellevoLib.CS.Singleton<UserData>.Instance.SavePref();
        }

        // Tips open only when the entry is not a house change. The loading overlays are removed at
        // once so the dialog is visible, and both view flags are cleared so the tips do not repeat
        // on the next entry.
        if (!PellevoLib.CS.PlayerPrefs.GetBool("is_house_change") && PellevoLib.CS.PlayerPrefs.GetBool("is_view_tips"))
        {
            TipsDialog.Instance.OpenRandom(n => { });
            changeScene.gameObject.SetActive(false);
            loadingObject.SetActive(false); // シーン変更時の「NOW LOADING」用。

            PellevoLib.CS.PlayerPrefs.SetBool("is_view_tips", false);
            PellevoLib.CS.PlayerPrefs.SetBool("is_view_info", false);
            PellevoLib.CS.PlayerPrefs.Flush();
        }

        // UserCode and HouseLevel, read just below, need UserData to be ready, so this waits for
        // it.
        while (PellevoLib.CS.Singleton<UserData>.Instance == null || !PellevoLib.CS.Singleton<UserData>.Instance.IsReady)
        {
            yield return 0;
        }

        // Forces a refresh that bypasses the 60-second throttle in updateUserAll.
        UpdateUserAllForce();

        MonoSingleton<CustomButtonManager>.Instance.UpdateButtons();

        PellevoLib.CS.PlayerPrefs.SetString("user_no_text", string.Empty + PellevoLib.CS.Singleton<UserData>.Instance.UserCode);
        // SmartBeat is unlocked by house level. With a limit of 5, level 5 stores 1 and level 4
        // stores 0.
        if (PellevoLib.CS.Singleton<UserData>.Instance.HouseLevel >= PellevoLib.CS.Singleton<UserData>.Instance.Settings.SmartBeatLevelLimit)
        {
            PellevoLib.CS.PlayerPrefs.SetInt("smart_beat_enable", 1); // SB機能 解禁
        }
        else
        {
            PellevoLib.CS.PlayerPrefs.SetInt("smart_beat_enable", 0); // SB機能 非解禁
        }

        PellevoLib.CS.PlayerPrefs.Flush();

        // A nonzero value is a stored dungeon number. Its stamina cost is sent to
        // user/restore_stamina, and the stored record is deleted only inside the response
        // callback.
        int dungeonNo = DungeonInData.GetData();
        if (dungeonNo != 0 && StageDataManager.Instance.dungeonDataDict != null)
        {
            UserData user = PellevoLib.CS.Singleton<UserData>.Instance;
            JObject req = new JObject();
            req["stamina"] = StageDataManager.Instance.dungeonDataDict[dungeonNo].stamina;
            req["dungeon_id"] = dungeonNo;
            MonoAutoSingleton<WebApiManager>.instance.Request("user/restore_stamina", req, (res) =>
            {
                user.Stamina = (int)res["stamina"];
                //時間差の回復計算がクライアントとずれてしまうので、ロス分を記録しておき補正
                user.LastStaminaChangedAt = DateTime.Now - (user.ServerNow - DateTime.Parse((string)res["last_stamina_changed_at"]));

                //ここまでOKなら削除
                DungeonInData.DeleteData();

            });
        }

        informationManager.SetLabelText(PellevoLib.CS.Singleton<UserData>.Instance.GetTimeTableContent("top_info"));

        IsStartBind = false;
        // The tutorial path skips the tiny check entirely and releases the wait below immediately.
        isTutorial = PellevoLib.CS.PlayerPrefs.GetBool("is_tutorial", false);

        if (isTutorial)
        {
            IsStartBind = true; /// チュートリアルに行く時は暗黙のチェックは行わない
        }
        else
        {
            // The error callback is registered before the tiny-check download starts.
            FileManager.FileManager.InitError(CallbackDownloadError);
            ///タイニーチェックを行う
            Managers.TinyCheckDownload(OnTinyCheckEndDownload);
        }

        lsManager.Delete();

        // Waits here until the tiny check succeeds or the tutorial path has set the flag.
        while (IsStartBind == false)
        {
            yield return 0;
        }

        // 画像関係の参照が切れていないか
        if (!Managers.BindForResources())
        {
            // Binding failure ends Start. Param stays set and neither the BGM nor the Lua scripts
            // start.
            Debug.Log("データエラー");
            yield break;
        }

        IsStartBind = false;

        // These callbacks chain resource binding, the full data fetch and then
        // OnTinyCheckEndDownloadAfter. Start does not wait for them, so the Lua load and the frame
        // handling below can run before that method does.
        Managers.Instance.BindForRestAsync(() =>
        {
            MonoAutoSingleton<WebApiManager>.instance.GetAll(() =>
            {
                OnTinyCheckEndDownloadAfter();
            });
        });
        // The scene type is set before all.lua loads, and UpdateReady resumes the updates halted
        // at the top of Start.
        ScriptMachine.SceneType = "Home";
        ScriptMachine.Instance.LoadFile("all.lua");
        ScriptMachine.UpdateReady();

        //起動時の位置情報取得を遅延させます
        if (!Configure.GetBool("DeferInitLocation", false))
        {
            LocationWrapper.Start();
        }

        string scsetting = Configure.Get("SerialCodeSetting", string.Empty);
        //シリアルコード 入力構成による表示非表示 設定
        if (scsetting == "hidden")
        {
            // With the "hidden" setting, the serial code button is disabled and the Tips button is
            // moved into its position so no gap is left.
            GameObject buttonSerial = Util.UIFindName("Button(04_SerialTest)");
            if (buttonSerial != null)
            {
                buttonSerial.SetActive(false);
                GameObject buttonName = Util.UIFindName("Button(15_Tips)");
                if (buttonName != null)
                {
                    var bspos = buttonSerial.transform.localPosition;
                    buttonName.transform.localPosition = new Vector3(bspos.x, bspos.y, bspos.z);
                }

            }
        }
        bool hideLoading = true;
        // Another scene can ask for a specific frame through Param. "PvpHistory" pushes the PvP
        // panel first and the history frame on top once the first push completes. Any other value
        // is pushed directly. In both cases the home BGM is not started here.
        if (Param != null && Param.frameUrl != null)
        {
            Debug.Log("Param.frameUrl=" + Param.frameUrl);
            hideLoading = false;
            if (Param.frameUrl == "PvpHistory")
            {
                WindowManager.PushFrame("Panel(31_PvP)", new FrameOption()).Subscribe((_) =>
                {
                    WindowManager.PushFrame("PvpHistory", new FrameOption()).Subscribe((_2) =>
                    {
                        is_goto_pvp = true;
                    });
                });
            }
            else
            {
                WindowManager.PushFrame(Param.frameUrl, new FrameOption()).Subscribe((_) =>
                {
                    is_goto_pvp = true;
                });
            }
        }
        else
        {
            // Volumes default to 1 when no preference is stored. OnTinyCheckEndDownloadAfter
            // applies them again on every path.
            SoundManager.SetVolumeBGM(PellevoLib.CS.PlayerPrefs.GetFloat("volumeBGM", 1f));
            SoundManager.SetVolumeSE(PellevoLib.CS.PlayerPrefs.GetFloat("volumeSE", 1f));
            SoundManager.SetVolumeVOICE(PellevoLib.CS.PlayerPrefs.GetFloat("volumeVOICE", 1f));

            PlayBgm("bgm_home");
        }

        // An optional widget named by configuration is created asynchronously and parented under
        // the main background. Its local position and scale are reset so it sits at the parent's
        // origin at unit size.
        string home_widget_name = Configure.Get("Home.HomeWidget", string.Empty);
        if (!string.IsNullOrEmpty(home_widget_name))
        {
            hideLoading = false;
            ResourceCache.Create<GameObject>(home_widget_name).Subscribe(instance => {
                instance.transform.parent = panelMainBG.transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.gameObject.SetActive(true);
            });
        }
        // Cleared so a later return to Home without parameters does not reuse this request. Frame
        // names were already read above.
        Param = null;
    }

    /// <summary>
    /// Stops location only when Start started it, matching the same configuration check.
    /// </summary>
    protected override void OnDestroy()
    {
        //起動時の位置情報取得を遅延させます
        if (!Configure.GetBool("DeferInitLocation", false))
        {
            LocationWrapper.Stop();
        }
        base.OnDestroy();
    }

    /// <summary>
    /// Requests user/update_all unless called within lastCheckDurationTime of the last request;
    /// force skips that check. The timestamp is stored before the request is sent, so calls made
    /// while a request is pending are also throttled.
    /// </summary>
    void updateUserAll(bool force = false)
    {
        if (!force && lastCheckStartTime + lastCheckDurationTime > Time.realtimeSinceStartup)
        {
            return;
        }

        lastCheckStartTime = Time.realtimeSinceStartup;

        JObject req = new JObject();

        if (user.Presents.Count > 0)
        {
            // Sends the highest known present id so the server can return newer ones. With
            // presents [3, 7] this sends 7, and with none it sends 0. Last() is the highest only
            // because the list is kept sorted below.
            req["latest_present_id"] = user.Presents.Last().Id;
        }
        else
        {
            req["latest_present_id"] = 0;
        }

        MonoAutoSingleton<WebApiManager>.Instance.Request("user/update_all", req, (result) =>
        {
            // Falls back to an empty array when the response has no custom_buttons.
            user.CustomButtons = result.GetOrDefault("custom_buttons", new JArray()).ToJArray();

            if (result["presents"] != null)
            {
                // New presents are appended and the list is re-sorted by ascending Id, which keeps
                // Last() above equal to the highest id.
                user.Presents = user.Presents.Concat(result["presents"].Deserialize<List<UserData.Present>>()).ToList();

                user.Presents.Sort((a, b) =>
                {
                    return a.Id - b.Id;
                });
            }

            if (result["stack_items"] != null)
            {
                // Stack items are replaced as a whole, keyed by StackItemId. ToDictionary throws
                // if two items share an id. The premium ticket display is then rechecked against
                // the new counts.
                user.StackItems = result["stack_items"].Deserialize<List<UserData.StackItem>>().ToDictionary(i => i.StackItemId);
                GameObject container = panelGacha.transform.FindChild("Container/Sprite (general_window)/Container(PremiumTicket)").gameObject;
                PremiumGachaManager premiumObject = container.GetComponent<PremiumGachaManager>();
                premiumObject.CheckPremiumTicket();
            }

            // The full response is applied to UserData before the version check and the button
            // refresh read it.
            user.Update(result);
            user.CheckVersion();

            MonoSingleton<CustomButtonManager>.Instance.UpdateButtons();

            // Event buttons are refreshed only when their manager is active in the hierarchy.
            if (_eventManager != null && _eventManager.gameObject.activeInHierarchy)
            {
                _eventManager.SetEventButtons(true);
            }

            // Fills the first DpNow gauge sprites and empties the rest. With 5 sprites and DpNow
            // 3, indices 0 to 2 are full and 3 to 4 are empty. A DpNow of 0 or below leaves them
            // all empty.
            UserPvp pvp = user.Pvp;
            for (int i = 0; i < PvpGuages.Length; i++)
            {
                if (i < pvp.DpNow)
                {
                    PvpGuages[i].spriteName = "header_gauge_dp";
                }
                else
                {
                    PvpGuages[i].spriteName = "header_gauge_dp_empty";
                }
            }
        });
    }

    /// <summary>
    /// Public entry point that always bypasses the throttle.
    /// </summary>
    public void UpdateUserAllForce()
    {
        updateUserAll(true);
    }

    /// <summary>
    /// タイニーチェックのダウンロード完了時の処理
    /// </summary>
    public void OnTinyCheckEndDownload(int restDownloadSize)
    {
        //タイニーチェックのダウンロード残数が0じゃなければリトライするように変更
        if (restDownloadSize > 0)
        {
            // Files were still left after the tiny check. Closing the dialog clears the Web API
            // state, stops the BGM and reloads the initialization scene to download again.
            CommonDialog.Instance.Open(StringManager.GetString("System:REDOWNLOAD"), StringManager.GetString("System:REDOWNLOAD_MESSAGE"), n =>
            {
                WebApiManager.Clear();
                SoundManager.StopBGM();
                Application.LoadLevel("00_Initialize");
            }, "閉じる");
        }
        else if (restDownloadSize < 0)
        {
            // A negative count marks a failure to fetch required cache files, and the application
            // quits.
            Debug.Log("キャッシュ必要ファイルの取得エラー");
            Application.Quit();
        }
        else
        {
            // A count of zero releases the wait in Start.
            IsStartBind = true;
        }
    }

    /// <summary>
    /// Runs once binding and the full data fetch have completed.
    /// </summary>
    void OnTinyCheckEndDownloadAfter()
    {
        // Resets the time scale to 1 in case the previous scene changed it.
        Time.timeScale = 1f;

        // The default is 30 fps. Under VBlankRendering, a target of -1 with vSyncCount 1 ties the
        // frame rate to the display refresh instead.
        Application.targetFrameRate = 30;

        //ホーム画面でVブランク同期にする
        Configure.Condition("VBlankRendering", () =>
        {
            Application.targetFrameRate = -1;
            UnityEngine.QualitySettings.vSyncCount = 1;
        });

        //ホームに来たタイミングで最低限必要そうなSEをロードしておく.
        SoundManager.Instance.PreloadAsync(Application.loadedLevelName);

        SoundManager.SetVolumeBGM(PellevoLib.CS.PlayerPrefs.GetFloat("volumeBGM", 1f));
        SoundManager.SetVolumeSE(PellevoLib.CS.PlayerPrefs.GetFloat("volumeSE", 1f));
        SoundManager.SetVolumeVOICE(PellevoLib.CS.PlayerPrefs.GetFloat("volumeVOICE", 1f));

        // The Tapjoy user id is the same user code stored in preferences during Start.
        Tapjoy.SetUserID(string.Empty + PellevoLib.CS.Singleton<UserData>.Instance.UserCode);

        is_disp_5rock = true;

        isTutorial = PellevoLib.CS.PlayerPrefs.GetBool("is_tutorial", false);
        // Keeps the flag's value before Force mode ORs in is_tutorial_continue. With is_tutorial
        // false and continue true under Force, isTutorial becomes true but this stays false.
        bool is_tutorial_first = isTutorial;
        if (Configure.GetBool("Tutorial.Force", false))
        {
            isTutorial |= PellevoLib.CS.PlayerPrefs.GetBool("is_tutorial_continue", false);
        }
        if (isTutorial)
        {
            // The confirm dialog opens only when TutorialController is not already running a
            // tutorial.
            if (!TutorialController.isTutorial)
            {
                OpenTutorialConfirm(is_tutorial_first);
            }
            // Moves the tutorial from pending to continuing. On the next entry without Force, the
            // else-if branch below runs, which suppresses the info display and the home sequence.
            // With Force, the confirm dialog is offered again.
            PellevoLib.CS.PlayerPrefs.SetBool("is_tutorial", false);
            PellevoLib.CS.PlayerPrefs.SetBool("is_tutorial_continue", true);
            PellevoLib.CS.PlayerPrefs.SetBool("is_view_info", false);
            PellevoLib.CS.PlayerPrefs.Flush();

            isTutorial = false;
            is_disp_5rock = false;
           
        }
        else if (PellevoLib.CS.PlayerPrefs.GetBool("is_tutorial_continue", false))
        {
            PellevoLib.CS.PlayerPrefs.SetBool("is_view_info", false);
            is_disp_5rock = false;
        }

        // Without the home sequence, the info bar is hidden, the footer is enabled and the loading
        // overlays are removed here. Otherwise HomeSequence takes over.
        if (!is_disp_5rock)
        {
            informationManager.gameObject.SetActive(false);
            MonoSingleton<FooterButtonManager>.instance.SetFooterEnable();
            loadingObject.SetActive(false); // シーン変更時の「NOW LOADING」用。
            changeScene.gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine(HomeSequence());
        }

        // A pending house change plays the change demo and passes false to updateStaminaInfo;
        // otherwise true is passed. The flag is cleared and flushed so the demo plays only once.
        if (PellevoLib.CS.PlayerPrefs.GetBool("is_house_change"))
        {
            houseManager.SetChangeHouseDemo(); // プレファレンスの切り替えを検知して、家の見た目を切り替える。
            updateStaminaInfo(false);

            PellevoLib.CS.PlayerPrefs.SetBool("is_house_change", false);
            PellevoLib.CS.PlayerPrefs.Flush();
        }
        else
        {
            updateStaminaInfo(true);
        }

        // The URL-scheme receiver is registered only now, after user data has been fetched.
        UrlSchemeManager.Instance.SetReciever("_HomeManager", "ParseUrlScheme");

        // In Dev builds the autopilot object is hidden unless dev_autoplay_mode is 2.
        Configure.Condition("Dev", () =>
        {
            ///1回こっきりのコールバック
            autoPilot.SetActive(false);
            int auto_mode = UnityEngine.PlayerPrefs.GetInt("dev_autoplay_mode");
            if (auto_mode == 2)
            {
                autoPilot.SetActive(true);
            }
        });
    }
}
