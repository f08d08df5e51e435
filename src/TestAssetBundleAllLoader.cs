/*
 * Test startup that logs in, makes sure the downloadable assets are present, binds the game data,
 * and then loads a fixed list of asset bundle files one at a time. Progress is held in status: 1
 * while downloading, 9 when files are ready, -1 on failure. Update turns 9 into the data bind (10,
 * then 11 from its callback) and 11 into the load coroutine (12), which sets 21 once every file in
 * the list has been requested and answered. The download callbacks mostly just record the state;
 * Update starts each following stage on a later frame.
 */
using FileManager;
using System.Collections;
using UnityEngine;

/// <summary>
/// テストアセットバンドル全ロードマネージャー
/// </summary>
public class TestAssetBundleAllLoader : MonoSingleton<InitializeManager>
{
    /// <summary>
    /// 状態管理
    /// </summary>
    private int status;

    /// <summary>
    /// 開始時
    /// </summary>
    private void Start()
    {
        // ダウンロード先URLをDEV環境の場合は上書きする

        Configure.Condition("Dev", () =>
        {
            // Only under the Dev condition: a Url.WebApi value saved in PlayerPrefs is parsed back
            // into the configuration as a key=value command. An empty or missing value leaves the
            // configuration as it is.
            var url_webapi = PlayerPrefs.GetString("Url.WebApi");

            if (!string.IsNullOrEmpty(url_webapi))
            {
                var command = "Url.WebApi" + '=' + url_webapi;
                Configure.Parse(command);
            }
        });

        // The enable flag is written as 1 just before it is read, so the block below runs on every
        // start and passes the stored user number, or "0" if none is stored.
        PellevoLib.CS.PlayerPrefs.SetInt("smart_beat_enable", 1);
        if (PellevoLib.CS.PlayerPrefs.GetInt("smart_beat_enable", 0) != 0)
        {
            SmartBeat.SmartBeat.setUserId(PellevoLib.CS.PlayerPrefs.GetString("user_no_text", "0"));
            SmartBeat.SmartBeat.enable();
        }

        // Caches are released before login and the download check, and again in OnCheckEndDownload
        // before a download starts.
        CacheManager.ReleaseAll();

        // All further steps start inside the login callback: it sets the version-check error
        // handler, then CheckDownload reports to OnCheckEndDownload.
        WebApiManager.Instance.Login(
            () =>
            {
                // This error handler covers the version check; OnCheckEndDownload replaces it with
                // CallbackDownloadError when files have to be downloaded.
                FileManager.FileManager.InitError(CallbackDownloadErrorCheckDownload);
                // ダウンロード済みのアセット確認を行う
                Managers.CheckDownload(OnCheckEndDownload);
            });
    }

    private void Update()
    {
        // Each stage moves status on straight away (9 to 10, 11 to 12), so its step runs a single
        // time even though Update runs every frame.
        if (this.status == 9)
        {
            this.status = 10;

            // Preload系読み込み
            StringManager.Instance.BindData();
            // The bindings are reset and built again before the rest bind, whose callback sets 11
            // to start the bundle loads.
            Managers.ResetBind();
            Managers.BindForResources();
            Managers.Instance.BindForRestAsync(() =>
            {
                this.status = 11;
            });
        }

        if (this.status == 11)
        {
            this.status = 12;

            StartCoroutine(this.AsyncTestAssetBundleAllLoad());
        }
    }

    /// <summary>
    /// ダウンロード済みのアセット確認完了
    /// </summary>
    /// <param name="restDownloadSize">セットしていないデータ量</param>
    public void OnCheckEndDownload(int restDownloadSize)
    {
        // restDownloadSize is the amount still missing. Above 0 starts a download, 0 means
        // everything is already present, and a negative value means the version information could
        // not be fetched.
        if (restDownloadSize > 0)
        { // 必要なファイルが足りない時（ダウンロードボタン表示中）
            this.status = 1;

            CacheManager.ReleaseAll();

            FileManager.FileManager.InitError(CallbackDownloadError);
            // OnDownloadEnd receives the outcome and moves status to 9 or -1.
            FileDownloader.StartDownload(this.OnDownloadEnd);
        }
        else if (restDownloadSize == 0)
        { // 必要なファイルが揃っている時
            this.status = 9;
        }
        else
        { // ダウンロードファイル情報取得失敗
            Debug.Log("versionダウンロードエラー");
            this.status = -1;
        }
    }

    /// <summary>
    /// アセットエラー時処理（バージョンファイルCheck）
    /// </summary>
    /// <param name="file"></param>
    private void CallbackDownloadErrorCheckDownload(IFile file)
    {
        Debug.Log("versionダウンロードエラー");
    }

    /// <summary>
    /// アセットエラー時処理
    /// </summary>
    /// <param name="file"></param>
    private void CallbackDownloadError(IFile file)
    {
        Debug.Log("ファイルダウンロードエラー");
    }

    /// <summary>
    /// アセットダウンロード完了
    /// </summary>
    public void OnDownloadEnd(bool result)
    {
        if (result)
        {
            // With status 9, the next Update starts the data bind.
            this.status = 9;
        }
        else
        {
            Debug.Log("ファイルダウンロードエラー");
            // Update has no step for -1, so the scene stops here.
            this.status = -1;
        }
    }

    /// <summary>
    /// テストアセットバンドル全ロード
    /// </summary>
    /// <returns></returns>
    private IEnumerator AsyncTestAssetBundleAllLoad()
    {
        // Bundle file names, passed to FileLoader in this order.
        var filename = new string[] {
            "01_bgm_home.unity3d",
            "02_bgm_dungeon1.unity3d",
            "02_bgm_dungeon1_b.unity3d",
            "03_bgm_dungeon2.unity3d",
            "03_bgm_dungeon2_b.unity3d",
            "04_bgm_dungeon3.unity3d",
            "04_bgm_dungeon3_b.unity3d",
            "05_bgm_monsterhouse_main.unity3d",
            "06_bgm_title.unity3d",
            "07_bgm_boss01.unity3d",
            "08_bgm_rare01.unity3d",
            "Effect101_StrongAttack.unity3d",
            "Effect102_HealBomb.unity3d",
            "Effect103_LobiBomb.unity3d",
            "Effect104_Lobilize.unity3d",
            "Effect105_Egg.unity3d",
            "Effect106_CatStrengthUp.unity3d",
            "Effect107_RockDokiDoki.unity3d",
            "Effect107_TracesSword.unity3d",
            "Effect108_FoxBride.unity3d",
            "Effect110_BubastisLigit.unity3d",
            "Effect112_DivaBook.unity3d",
            "Effect113_Gravity.unity3d",
            "Effect114_Ginnungagap.unity3d",
            "Effect115_IceEmbrace.unity3d",
            "Effect116_EmbraceStorm.unity3d",
            "Effect86_SkillSeal.unity3d",
            "Effect87_GraveBreaker.unity3d",
            "Enemy0001Atlas.unity3d",
            "Enemy0002Atlas.unity3d",
            "Enemy0003Atlas.unity3d",
            "Enemy0004Atlas.unity3d",
            "Enemy0005Atlas.unity3d",
            "Enemy0006Atlas.unity3d",
            "Enemy0007Atlas.unity3d",
            "Enemy0008Atlas.unity3d",
            "Enemy0009Atlas.unity3d",
            "Enemy0010Atlas.unity3d",
            "Enemy0011Atlas.unity3d",
            "Enemy0012Atlas.unity3d",
            "Enemy0013Atlas.unity3d",
            "Enemy0014Atlas.unity3d",
            "Enemy0015Atlas.unity3d",
            "Enemy0016Atlas.unity3d",
            "Enemy0017Atlas.unity3d",
            "Enemy0018Atlas.unity3d",
            "Enemy0019Atlas.unity3d",
            "Enemy0020Atlas.unity3d",
            "Enemy0021Atlas.unity3d",
            "Enemy0022Atlas.unity3d",
            "Enemy0023Atlas.unity3d",
            "Enemy0024Atlas.unity3d",
            "Enemy0025Atlas.unity3d",
            "Enemy0026Atlas.unity3d",
            "Enemy0027Atlas.unity3d",
            "Enemy0028Atlas.unity3d",
            "Enemy0029Atlas.unity3d",
            "Enemy0030Atlas.unity3d",
            "Enemy0031Atlas.unity3d",
            "Enemy0032Atlas.unity3d",
            "Enemy0033Atlas.unity3d",
            "Enemy0034Atlas.unity3d",
            "Enemy0035Atlas.unity3d",
            "Enemy0036Atlas.unity3d",
            "Enemy0037Atlas.unity3d",
            "Enemy0038Atlas.unity3d",
            "Enemy0039Atlas.unity3d",
            "Enemy0040Atlas.unity3d",
            "Enemy0041Atlas.unity3d",
            "Enemy0042Atlas.unity3d",
            "Enemy0043Atlas.unity3d",
            "Enemy0044Atlas.unity3d",
            "Enemy0045Atlas.unity3d",
            "Enemy0046Atlas.unity3d",
            "Enemy0047Atlas.unity3d",
            "Enemy0048Atlas.unity3d",
            "Enemy0049Atlas.unity3d",
            "Enemy0050Atlas.unity3d",
            "Enemy0051Atlas.unity3d",
            "Enemy0052Atlas.unity3d",
            "Enemy0053Atlas.unity3d",
            "Enemy0054Atlas.unity3d",
            "Enemy0055Atlas.unity3d",
            "Enemy0056Atlas.unity3d",
            "Enemy0057Atlas.unity3d",
            "Enemy0058Atlas.unity3d",
            "Enemy0059Atlas.unity3d",
            "Enemy0060Atlas.unity3d",
            "Enemy0061Atlas.unity3d",
            "Enemy0062Atlas.unity3d",
            "Enemy0063Atlas.unity3d",
            "Enemy0064Atlas.unity3d",
            "Enemy0065Atlas.unity3d",
            "Enemy0066Atlas.unity3d",
            "Enemy0067Atlas.unity3d",
            "Enemy0068Atlas.unity3d",
            "Enemy0069Atlas.unity3d",
            "Enemy0070Atlas.unity3d",
            "Enemy0071Atlas.unity3d",
            "Enemy0072Atlas.unity3d",
            "Enemy0073Atlas.unity3d",
            "Enemy0074Atlas.unity3d",
            "Enemy0075Atlas.unity3d",
            "Enemy0076Atlas.unity3d",
            "Enemy0077Atlas.unity3d",
            "Enemy0078Atlas.unity3d",
            "Enemy0079Atlas.unity3d",
            "Enemy0080Atlas.unity3d",
            "Enemy0081Atlas.unity3d",
            "Enemy0082Atlas.unity3d",
            "Enemy0083Atlas.unity3d",
            "Enemy0084Atlas.unity3d",
            "Enemy0085Atlas.unity3d",
            "Enemy0086Atlas.unity3d",
            "Enemy0087Atlas.unity3d",
            "Enemy0088Atlas.unity3d",
            "Enemy0089Atlas.unity3d",
            "Enemy0090Atlas.unity3d",
            "Enemy0091Atlas.unity3d",
            "Enemy0092Atlas.unity3d",
            "Enemy0093Atlas.unity3d",
            "Enemy0094Atlas.unity3d",
            "Enemy0095Atlas.unity3d",
            "Enemy0096Atlas.unity3d",
            "Enemy0097Atlas.unity3d",
            "Enemy0098Atlas.unity3d",
            "Enemy0099Atlas.unity3d",
            "Enemy0100Atlas.unity3d",
            "Enemy0101Atlas.unity3d",
            "Enemy0102Atlas.unity3d",
            "Enemy0103Atlas.unity3d",
            "Enemy0104Atlas.unity3d",
            "Enemy0105Atlas.unity3d",
            "Enemy0106Atlas.unity3d",
            "Enemy0107Atlas.unity3d",
            "Enemy0108Atlas.unity3d",
            "Enemy0109Atlas.unity3d",
            "Enemy0110Atlas.unity3d",
            "Enemy0111Atlas.unity3d",
            "Enemy0112Atlas.unity3d",
            "Enemy0113Atlas.unity3d",
            "Enemy0116Atlas.unity3d",
            "Enemy0117Atlas.unity3d",
            "Enemy0118Atlas.unity3d",
            "Enemy0119Atlas.unity3d",
            "Enemy0123Atlas.unity3d",
            "Enemy0124Atlas.unity3d",
            "Enemy0125Atlas.unity3d",
            "Enemy0126Atlas.unity3d",
            "Enemy0127Atlas.unity3d",
            "Enemy0128Atlas.unity3d",
            "Enemy0129Atlas.unity3d",
            "Enemy0130Atlas.unity3d",
            "Enemy0131Atlas.unity3d",
            "Enemy0132Atlas.unity3d",
            "Enemy0133Atlas.unity3d",
            "Enemy0134Atlas.unity3d",
            "Enemy0135Atlas.unity3d",
            "Enemy0136Atlas.unity3d",
            "Enemy0137Atlas.unity3d",
            "Enemy0138Atlas.unity3d",
            "Enemy0139Atlas.unity3d",
            "Enemy0140Atlas.unity3d",
            "Enemy0141Atlas.unity3d",
            "Enemy0142Atlas.unity3d",
            "Enemy0143Atlas.unity3d",
            "Enemy0144Atlas.unity3d",
            "Enemy0145Atlas.unity3d",
            "Enemy0146Atlas.unity3d",
            "Enemy0147Atlas.unity3d",
            "Enemy0148Atlas.unity3d",
            "Enemy0149Atlas.unity3d",
            "Enemy0150Atlas.unity3d",
            "Enemy0151Atlas.unity3d",
            "Enemy0152Atlas.unity3d",
            "Enemy0153Atlas.unity3d",
            "Enemy0154Atlas.unity3d",
            "Enemy0155Atlas.unity3d",
            "Enemy0156Atlas.unity3d",
            "Enemy0157Atlas.unity3d",
            "Enemy0158Atlas.unity3d",
            "Enemy0159Atlas.unity3d",
            "Enemy0160Atlas.unity3d",
            "Enemy0161Atlas.unity3d",
            "Enemy0162Atlas.unity3d",
            "Enemy0163Atlas.unity3d",
            "Enemy0164Atlas.unity3d",
            "Enemy0165Atlas.unity3d",
            "Enemy0166Atlas.unity3d",
            "Enemy0167Atlas.unity3d",
            "Enemy0168Atlas.unity3d",
            "Enemy0169Atlas.unity3d",
            "Enemy0170Atlas.unity3d",
            "Enemy0171Atlas.unity3d",
            "Enemy0172Atlas.unity3d",
            "Enemy0173Atlas.unity3d",
            "Enemy0174Atlas.unity3d",
            "Enemy0175Atlas.unity3d",
            "Enemy0176Atlas.unity3d",
            "Enemy0177Atlas.unity3d",
            "Enemy0178Atlas.unity3d",
            "Enemy0179Atlas.unity3d",
            "Enemy0180Atlas.unity3d",
            "Enemy0181Atlas.unity3d",
            "Enemy0182Atlas.unity3d",
            "Enemy0183Atlas.unity3d",
            "Enemy0184Atlas.unity3d",
            "Enemy0185Atlas.unity3d",
            "Enemy0186Atlas.unity3d",
            "Enemy0187Atlas.unity3d",
            "Event10100Atlas.unity3d",
            "Event10200Atlas.unity3d",
            "Event10300Atlas.unity3d",
            "Event10400Atlas.unity3d",
            "Event10500Atlas.unity3d",
            "Event10600Atlas.unity3d",
            "Event10700Atlas.unity3d",
            "Event10800Atlas.unity3d",
            "Event10900Atlas.unity3d",
            "Event11001Atlas.unity3d",
            "Event20100Atlas.unity3d",
            "Event20200Atlas.unity3d",
            "Event20300Atlas.unity3d",
            "Event20400Atlas.unity3d",
            "Event30100Atlas.unity3d",
            "FangIconPack01Atlas.unity3d",
            "IconMapChips01Atlas.unity3d",
            "MapBG1001.unity3d",
            "MapBGSnow.unity3d",
            "MapChipEvent001.unity3d",
            "MapChipEvent002.unity3d",
            "MapChipEvent003.unity3d",
            "MapChipEvent004.unity3d",
            "MapChipEvent005.unity3d",
            "MapChipEvent006.unity3d",
            "MapChipEvent007.unity3d",
            "MapChipEvent008.unity3d",
            "MapChipEvent009.unity3d",
            "MapChipFire001.unity3d",
            "MapChipFire002.unity3d",
            "MapChipNone001.unity3d",
            "MapChipNone002.unity3d",
            "MapChipTree001.unity3d",
            "MapChipTree002.unity3d",
            "MapChipWater001.unity3d",
            "MapChipWater002.unity3d",
        };

        Debug.Log("start AsyncTestAssetBundleAllLoad");

        // Files load one after another: each request's callback sets its own flag, and the loop
        // waits frame by frame for that flag before moving on.
        for (int i = 0; i < filename.Length; i++)
        {
            bool LoadedFlag = false;

            Debug.Log("filename:" + filename[i]);

            FileLoader.LoadAsync(filename[i], (IFile value) =>
            {
                // The callback ignores the returned file; it only marks this request as finished.
                LoadedFlag = true;
            });

            while (!LoadedFlag)
            {
                yield return 0;
            }

            // A full garbage collection runs after each file, before the next request.
            System.GC.Collect();
        }

        // 21 marks the end of the list; Update has no step for it.
        this.status = 21;

        Debug.Log("end AsyncTestAssetBundleAllLoad");
    }
}
