/*
 * Drives the title scene: it waits for the saved-run checker, checks for pending downloads, then
 * reloads initialization, quits, or binds resources and chooses between resuming a saved run and
 * showing the title. The title path loads an asset bundle asynchronously and runs its embedded
 * Lua, and Update then instantiates the asset and calls the script's Title.Start in phases. The
 * script steers the screen through OnCommand, and taps pass through OnTouched to
 * TitleTouchAnimation. GotoHome, GotoGame, GotoTutorial and GotoHomeWithDelete decide the next
 * step and lead to ChangeScene, which refetches player data and loads the home or game scene.
 */
using UnityEngine;
using System.Collections;
using PellevoLib.CS;
using FileManager;
using System;
using FiveRocksUnity;
using SLua;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PlayerPrefs = PellevoLib.CS.PlayerPrefs;

/// <summary>
/// Exposed to Lua through SLua; the single instance is registered in Awake and reached through
/// Instance or GetInstance.
/// </summary>
[CustomLuaClass]
public class TitleManager : MonoBehaviour
{
    private static TitleManager instance;
    
    public static TitleManager Instance { get { return TitleManager.instance; } }

	public static TitleManager GetInstance() {
		return instance;
	}

    public GameObject optionButton;
	public UIButton backButton;
	public UILabel windowTitle;
	public GameObject windowRoot;

	public GameObject nowLoading;
	public GameObject autoloadObject;

	public GameObject dialogConfirm;
	public GameObject dialogKiyaku;
	public GameObject dialogKiyakuAppPass;
    public GameObject loadingFadeOut;

    /// <summary>
    /// IsGotoHome and IsGotoGame stop the title sequence in Update once a scene change is chosen;
    /// IsBindReady turns true when LoadBind reports binding; IsPlayReady is set by a touchReady
    /// command.
    /// </summary>
    public bool IsGotoHome { get; private set; }
    public bool IsGotoGame { get; private set; }
    public bool IsBindReady { get; private set; }
    public bool IsPlayReady { get; private set; }

    public GameObject rootObject;

    /// <summary>
    /// Title sequence step: 0 instantiates the asset, 1 calls Title.Start, and 2 means finished or
    /// skipped.
    /// </summary>
    private int phase = 0;
    /// <summary>
    /// Stops the resume dialog from opening twice; once it has opened, later GotoHome calls go
    /// straight to home.
    /// </summary>
    private bool IsOpenDialogConfirm = false;

    TitleAssetResourceData titleAssets = new TitleAssetResourceData();
    private GameObject assetObject;               // インスタンス化したタイトルアセット
    /// <summary>
    /// Loads the title asset bundle; gameObject returns the asset only after loading has ended
    /// without error, otherwise null.
    /// </summary>
    public class TitleAssetResourceData {
        private GameObject assetObject;          // 本体アセットオブジェクト
        private bool isReady = false;           // ロード完了フラグ
        public GameObject gameObject {         // 使用するアセットオブジェクト
            get { return (isReady && !isError) ? assetObject : null; }
        }
        public bool IsReady { get { return isReady; } }
        /// <summary>
        /// Starts as an error, so an unfinished or failed load never exposes an asset.
        /// </summary>
        private bool isError = true;
        public void Release() {
            assetObject = null;
        }
        //-------------------------------------------------------
        // アセットの読み込みを行う
        //-------------------------------------------------------
        public void Prepare() {
            string titleName;
            // 最初の起動の場合は専用のアセットを利用する
            if ( !PlayerPrefs.GetBool("first_boot",false) ) {
                // While first_boot is unset, the first-launch asset name is read from
                // configuration; both names default to TitleAssets.
                titleName = Configure.Get("Title.assetFirst","TitleAssets");
            } else {
                titleName = Configure.Get("Title.assetNormal","TitleAssets");
            }
            // An empty configured name falls back to the default.
            if ( titleName == string.Empty ) {
                titleName = "TitleAssets";
            }
            // Loads asynchronously; isReady is set in both outcomes, so Update does not wait
            // forever, and isError tells whether the asset is usable.
            FileManager.FileLoader.LoadAsync(titleName + ".unity3d", delegate(FileManager.IFile value) {
                if ( value != null && !value.IsLoadError ) {
                    // アセットオブジェクトの取得
                    this.assetObject = FileManager.FileManager.FindAssetObject(value, typeof(GameObject), false, "TitleAssets") as GameObject;
                    // シェーダをセットする
                    for ( int index = 0 ; index < value.AssetObjects.Length ; index++ ) {
                        // Each material gets the shader of the same name found at runtime, when
                        // one exists.
                        if ( value.AssetObjects[index].GetType() == typeof(Material) ) {
                            Material material = value.AssetObjects[index] as Material;
                            // マテリアルの場合シェーダ差し替え
                            string shaderName = material.shader.name;
                            Shader setShader = Shader.Find(shaderName);
                            if ( setShader != null ) {
                                material.shader = setShader;
                            }
                        }
                    }
                    // アセット内LUAコードの実行
                    TextAsset script = FileManager.FileManager.FindAssetObject(value, typeof(TextAsset), false, "TitleAssets.lua") as TextAsset;
                    // The bundle's TitleAssets.lua, if present, runs now, so its Title functions
                    // exist before Update calls them.
                    if ( script != null ) {
                        ScriptMachine.Instance.DoExecute(script.text,"temp buffer");
                    }
                    this.isError = false;
                } else {
                    this.isError = true;
                }
                // The file is released after extraction; the objects taken from it stay referenced
                // here.
                FileManager.FileManager.ReleaseData(value);
                this.isReady = true;
            });
        }
    }

	/// <summary>
	/// Registers the singleton when the component awakes, so other components can reach it.
	/// </summary>
	void Awake() {
        instance = this;
        this.IsGotoHome = false;
        this.IsGotoGame = false;
        this.IsBindReady = false;
        this.IsPlayReady = false;
	}

    private IEnumerator Start() {
		FileManager.CacheManager.ReleaseWithoutScene(string.Empty);

        // Waits frame by frame until the saved-run checker is ready; an object with that name must
        // exist in the scene.
        while(GameObject.Find("RogueStateChecker").GetComponent<RogueStateChecker>().isReady == false)
        {
            yield return 0;
        }

        // The download check reports the remaining size back to OnTinyCheckEndDownload.
        Managers.TinyCheckDownload(OnTinyCheckEndDownload);
    }
    
	// キャッシュチェック確認後処理
    public void OnTinyCheckEndDownload(int restDownloadSize)
    {
		// A positive size means files are still to be downloaded, so the initialization scene is
		// reloaded; a negative size is an error and quits.
		if(restDownloadSize > 0)
		{
			WebApiManager.Clear();
            SoundManager.StopBGM();
			Application.LoadLevel("00_Initialize");
		}
		else if(restDownloadSize < 0 )
		{
			Debug.Log("キャッシュ必要ファイルの取得エラー");
			Application.Quit();
		}
		else
		{
			// バインド情報を消去する
			Managers.ResetBind();

			// リソースアセットのバインドを行う
			Managers.BindForResources();

			// Saved volumes default to 1 when never set.
			SoundManager.SetVolumeBGM(PlayerPrefs.GetFloat("volumeBGM", 1));
            SoundManager.SetVolumeSE(PlayerPrefs.GetFloat("volumeSE", 1));
            SoundManager.SetVolumeVOICE(PlayerPrefs.GetFloat("volumeVOICE", 1));

            // バインド情報の取得
			LoadBind loadBind = SingletonMonoBehaviour<LoadBind>.Instance;
			// Binding runs in the background; Update watches IsBinding to set IsBindReady.
			loadBind.BindAsync();

			//状態復帰あり設定で最初の起動の場合は状態復帰する
			if(PlayerPrefs.GetBool("is_auto_load", false) == false && !Configure.GetBool("Game.DisableStateLoad", false) && 
              Managers.AutoLoadFlag && GameObject.Find("RogueStateChecker").GetComponent<RogueStateChecker>().checkedFlag == true)
			{
				// Reached only when no auto-load has happened yet, configuration allows state
				// loading, the managers allow auto-load and the checker found a saved state;
				// is_auto_load is then stored as true, so while it stays set later launches take
				// the title path.
				autoloadObject.SetActive(true);
				Time.timeScale = 1.0f;
				IsGotoGame = true;
				StartCoroutine(RecoveryToGame());
				PlayerPrefs.SetBool("is_auto_load",true);
				PlayerPrefs.Flush();
			}
			else
			{
                autoloadObject.SetActive(false);
                // Only the title path loads the title asset; on the resume path IsGotoGame keeps
                // Update's sequence idle.
                titleAssets.Prepare();
			}
		}
    }

    private void Update() {
        if ( SingletonMonoBehaviour<LoadBind>.Instance.IsBinding == true ) {
            IsBindReady = true;
        }
        // The title sequence pauses once a scene change is chosen and until the asset load has
        // ended.
        if ( this.IsGotoHome || this.IsGotoGame || !titleAssets.IsReady ) {
            return;
        }

        if ( phase == 0 ) {

            //-------------------------------------------------------------
            // 初めて起動する場合ファイア意委プラグを送信する
            if(PlayerPrefs.GetBool("firstStarting", false) == true)
            {
				// Sent in phase 0, which runs once per title load because it always moves on to
				// phase 1 or 2.
				FiveRocks.TrackEvent("firststart", "title", string.Empty, string.Empty, 1);
            }
            // タイトルアセットのインスタンス化を行う
            if ( titleAssets.gameObject == null ) {
                // A failed load goes straight to phase 2, with no asset and no Title.Start call,
                // so OnTouched ignores taps.
                phase = 2;
                return;
            }
            // Instantiated under rootObject with its local transform reset.
            this.assetObject = UnityEngine.Object.Instantiate(titleAssets.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
            Transform trans = this.assetObject.transform;
            trans.parent = rootObject.transform;
            trans.localPosition = Vector3.zero;
            trans.localScale = Vector3.one;
            phase = 1;
        } else if ( phase == 1 ) {
            // アセットがロードされた後スクリプト制御関数を呼び出しを行う
            if ( ScriptMachine.Instance.HasFunction("Title.Start") ) {
                // Title.Start runs on the frame after instantiation and receives this manager's
                // object.
                ScriptMachine.Instance.Execute("Title.Start", new object[] { this.gameObject });
            }
            phase = 2;
        } 
    }
    //------------------------------------------------
    // タッチ操作
    //------------------------------------------------
    public void OnTouched() {
        if ( assetObject == null ) {
            return;
        }
        // Only direct children of the instantiated asset are checked; each active one with a
        // TitleTouchAnimation receives the tap.
        foreach( Transform objTransform in assetObject.transform ) {
            // アクティブなオブジェクトを検索し
            if ( objTransform.gameObject.activeSelf ) {
                // タッチ操作アニメーションコンポーネントがあれば開始する
                TitleTouchAnimation tappy = objTransform.gameObject.GetComponent<TitleTouchAnimation>();
                if ( tappy ) {
                    // タッチ可能状態かチェック
                    tappy.Touched();
                }

            }
        }
    }
    //------------------------------------------------
    // コマンドパーサ
    //------------------------------------------------
    public void OnCommand(string param){
        // Each JSON key is optional and defaults to false or empty, and one command can do several
        // things, e.g. {'target':'Logo','show':true,'animation':true} shows Logo and starts its
        // animation if it is not playing.
        JObject json = JsonConvert.DeserializeObject<JObject>(param);
        string part = json.GetOrDefault<string>("target",string.Empty);   
        // 動作対象オブジェクト
        if ( part != string.Empty ) {
            GameObject obj = ScriptMachine.FindChild(assetObject,part);
            if ( obj != null ) {
                // 表示状態
                bool show = json.GetOrDefault<bool>("show",false);
                if ( show ) {
                    if ( !obj.activeSelf ) {
                        obj.SetActive(true);
                    }
                    // アニメーション
                    bool anime = json.GetOrDefault<bool>("animation",false);
                    if ( anime ) {
                        // アニメーション
                        Animation animation = obj.GetComponent<Animation>();
                        if ( animation != null && !animation.isPlaying ) {
                            animation.Play();
                        }
                    }
                } else {
                    // 表示状態の場合
                    if ( obj.activeSelf ) {
                        obj.SetActive(false);
                    }
                }
            }
        }
        // バナーイベント
        bool banner = json.GetOrDefault<bool>("banner",false);
        if ( banner ) {
            // banner true shows the TitleBanner on this object.
            TitleBanner titleBanner = base.GetComponent<TitleBanner>();
            if ( titleBanner != null ) {
                titleBanner.ShowBanner();
            }
        }
        // タッチ可能
        bool touch_ready = json.GetOrDefault<bool>("touchReady",false);
        if ( touch_ready ) {
            IsPlayReady = true;
        }
        // ホーム画面へ遷移
        bool next_scene = json.GetOrDefault<bool>("nextscene",false);
        if ( next_scene ) {
            // nextscene goes through GotoHome, which still requires IsBindReady.
            this.GotoHome();
        }
    }

	/// <summary>
	/// Resume path: waits for binding before changing scene.
	/// </summary>
	IEnumerator RecoveryToGame() {
        while (this.IsBindReady == false)
        {
            yield return 0;
        }

        SoundManager.PlaySE("button_home");

        this.dialogConfirm.SetActive(false);
        StartCoroutine(ChangeScene());
    }

    IEnumerator ChangeScene() {

		// プレイヤーの情報を再取得する
		yield return WebApiManager.instance.GetAll();

        // ホームに戻ったときにバナーを更新する
        TitleBanner banner = GetComponent<TitleBanner>();
        // Marks the banner as leaving so it refreshes on return to home, then hides it.
        banner.ChangeSceneFlag = true;
        banner.HideBanner();

        // 再生開始が完了しているのであれば停止シグナル
        if ( ScriptMachine.Instance.HasFunction("Title.Stop") ) {
            // Title.Stop lets the script end its playback before the loading cover appears.
            ScriptMachine.Instance.Execute("Title.Stop", new object[] { this.gameObject });
        }
		this.nowLoading.SetActive(true);
        this.loadingFadeOut.SetActive(true);
        
		// The loading cover stays up for 0.3 seconds before the title asset is released and the
		// next scene starts loading.
		yield return new WaitForSeconds(0.3f);

        // タイトルアセットの開放
        titleAssets.Release();


        ChangeSceneSS changeScene = nowLoading.GetComponent<ChangeSceneSS>();
        // IsGotoGame picks the game scene; otherwise home loads.
        if(IsGotoGame)
        {
            changeScene.StartLoadScene("03_Game"); 
            yield break;
        } 
        else
        { 
            changeScene.StartLoadScene("02_Home");
        }

        yield return 0;
    }

	public void GotoHome() {

        // Ignored until binding is ready, and again once a move to home has started.
        if ( IsBindReady == false ) {
            return;
        }

        if (IsGotoHome)
        {
            return;
        }

		optionButton.SetActive(false);

		SoundManager.PlaySE("button_home");

        // In the Dev configuration with Tutorial.NewUser set, first_boot is reset so the terms and
        // tutorial flow runs again.
        Configure.Condition("Dev",delegate() {
            // チュートリアルテストの時はフラグを強制的に立てて置く
            if ( Configure.GetBool("Tutorial.NewUser",false) ) {
                Debug.Log("チュートリアル0に進む");
                // 最初の起動フラグを再度立てて置く
                PlayerPrefs.SetBool("first_boot",false);
                PlayerPrefs.Flush();
            }
        });

		// first_boot false means the terms have not been accepted: the script is paused and the
		// configured terms dialog opens, from which GotoTutorial continues.
		if(PlayerPrefs.GetBool("first_boot", false) == false ) {
            // 起動ウィンドウが開いていたらプレイ開始シグナルを送る
            if ( ScriptMachine.Instance.HasFunction("Title.Pause") ) {
                ScriptMachine.Instance.Execute("Title.Pause", new object[] { this.gameObject, true } );
            }
			if(Configure.GetBool("AppPass", false) == true)
			{
				dialogKiyakuAppPass.SetActive(true);
			}
			else{
				dialogKiyaku.SetActive(true);
			}
            // 利用規約同意画面に回答する前にロックが掛かるとフラグが意図しない状態となっているので強制的に消去する
            UnityEngine.PlayerPrefs.SetInt("game_play_config_speed", 1);
		} 
		else {

			// Proceeds only with at most one touch on screen.
			if(Input.touchCount <= 1) {
				
				// With a saved run and the resume dialog not yet shown, the dialog opens with
				// IsGotoGame set, leaving GotoGame or GotoHomeWithDelete to decide; otherwise home
				// loads directly.
				if(!IsOpenDialogConfirm && GameObject.Find("RogueStateChecker").GetComponent<RogueStateChecker>().checkedFlag == true)
				{
					IsOpenDialogConfirm = true;
                    // 起動ウィンドウが開いていたらプレイ開始シグナルを送る
                    if ( ScriptMachine.Instance.HasFunction("Title.Pause") ) {
                        ScriptMachine.Instance.Execute("Title.Pause", new object[] { this.gameObject, true } );
                    }
					IsGotoGame = true;
					dialogConfirm.SetActive(true);
				} 
				else{
					PlayerPrefs.SetBool("is_view_info",true);
					PlayerPrefs.Flush();
					IsGotoHome = true;
					StartCoroutine(ChangeScene());
				}
			}
		}
    }

	/// <summary>
	/// Accepting the terms stores first_boot and is_tutorial, so the next GotoHome skips the terms
	/// dialog, then the scene changes to home.
	/// </summary>
	public void GotoTutorial() {
		dialogKiyaku.SetActive(false);
		dialogKiyakuAppPass.SetActive(false);
        optionButton.SetActive(false);
		SoundManager.PlaySE("button_home");
		PlayerPrefs.SetBool("first_boot", true);
        PlayerPrefs.SetBool("is_tutorial", true);
		PlayerPrefs.Flush();
		UnityEngine.PlayerPrefs.SetInt("game_play_config_fairybutton", 1);
		IsGotoGame = false;
        IsGotoHome = true;
        StartCoroutine(ChangeScene());
	}

    /// <summary>
    /// Continue in the resume dialog; IsGotoGame is still true from GotoHome, so ChangeScene loads
    /// the game scene.
    /// </summary>
    public void GotoGame() {
        dialogConfirm.SetActive(false);
        optionButton.SetActive(false); 
        if ( IsBindReady == false ) {
            return;
        }
        PlayerPrefs.SetBool("is_auto_load",true);
        PlayerPrefs.Flush();
        SoundManager.PlaySE("button_home");
        StartCoroutine(ChangeScene());
    }

    /// <summary>
    /// Discard in the resume dialog: the saved state is deleted and reported with its dungeon id,
    /// then GotoHome runs with IsOpenDialogConfirm still set, so it goes straight home.
    /// </summary>
    public void GotoHomeWithDelete() {
        dialogConfirm.SetActive(false);
        optionButton.SetActive(false);
    
        //強制削除
        if(GameObject.Find("RogueStateChecker").GetComponent<RogueStateChecker>().checkedFlag == true)
        {
            GameObject.Find("RogueStateChecker").GetComponent<RogueStateChecker>().Delete();
		    int paramDeleteDunNo = PlayerPrefs.GetInt("dungeon_id", 0);
		    FiveRocks.TrackEvent("error", "delete_state", "" + paramDeleteDunNo, null, 0);
        }

        IsGotoGame = false;
        GotoHome();
    }

	public void OnSettingClick() {
		// Opens the settings window with the TitleMenu frame on its stack.
		windowRoot.SetActive(true);
		WindowManager.PushFrame("TitleMenu", null);
	}

	public void OnBackClick() {
		// Pops one frame and hides the window root once the stack is empty.
		if ( WindowManager.HasFrame() ) {
			WindowManager.PopFrame();
			if (!WindowManager.HasFrame()) {
				windowRoot.SetActive(false);
			}
		}
	}

	//アンドロイド対応
	void OnGUI()
	{
		if(Configure.GetBool("Patch.Android", false))
		{
			// Draws a 1x1 button each GUI pass while Patch.Android is enabled.
			GUILayout.Button(".",GUILayout.Width(1), GUILayout.Height(1));
		}
	}
}
