/*
 * Runs the boot sequence of the initialize scene. It clears caches, applies developer settings for
 * listed devices, starts the SDKs and logs in, then checks for updated files and downloads them
 * before loading the title scene. Start is a coroutine that does the setup and hands off to
 * callbacks. OnCheckEndDownload and OnDownloadEnd only set the integer status field, and Update
 * acts on that status each frame once isReady is true. Download errors go through two callbacks
 * that show dialogs and count retries on a RetryCounter object found by name. A development menu
 * can hold Start until it is closed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;
using SmartBeat;
using FiveRocksUnity;
using TapjoyUnity;
using Newtonsoft.Json.Linq;

/// <summary>
/// Kept as a singleton through MonoSingleton; its fields are wired in the scene, except the two
/// rest labels, which Start looks up under downloadMessageObject.
/// </summary>
public class InitializeManager : MonoSingleton<InitializeManager>
{
	public GameObject downloadMessageObject;
	
	public GameObject errorMessageObject;
	
	public GameObject errorExMessageObject;
	
	public GameObject errorExSuperMessageObject;
	
	public Animation logoAnimation;
	
	public UISprite backSprite;
   
	private UILabel labelRestValue;
    
	private UILabel labelRestPercent;
	
	public UILabel labelConnection;
	
	/// <summary>
	/// Gates Update. It stays false until Start has found the progress labels and run the
	/// migration, and it stays false for good if the readiness check fails, so status changes made
	/// by early callbacks wait until then.
	/// </summary>
	private bool isReady;
	
	public GameObject lobiRec;
	
	public GameObject DevelopPanel;
	
	public GameObject smartBeat;
	
	/// <summary>
	/// Set while the development menu is open; Start waits on it, and the main menu's OnClose
	/// clears it.
	/// </summary>
	private bool developMenuOpened = false;
	
	private bool piratedFlag = false;
	
	/// <summary>
	/// Seconds that more than two fingers have been held down. Update clears it for a hold shorter
	/// than 3 seconds but keeps it once it reaches 3, and status 9 reads it to choose auto-load.
	/// </summary>
	private float touchTime = 0;

    /// <summary>
    /// Download state set by the callbacks: 1 downloading, 7 finished, 9 ready to leave, 99 leave
    /// at once, -1 error, 0 idle.
    /// </summary>
    private int status = 0;
    
    /// <summary>
    /// Amount the version check reported as left when the download started; it is the denominator
    /// for the progress readout and is only set when above zero.
    /// </summary>
    private int totalDownloadSize = 0;
    
	// 開発用デバイスのリスト
	static string[] debugDevices = {
		"d722d84f593c48575e83861776f55600",
		"e475920e1084424d3aecd4423bace845",
		"5128c8a9d673ed38c5931c7c065db3a4",
		"74333adede8a78c20df1dfb14a8a3355",
		"77b91a11efcc6fe80b0ab418e2f917a8",
		"2ae41ea67f626950a878fb72924c6d11",
		"5115f90b9f2228b63064f9e84bd9cb72",
		"460ca975fc06d1b383814996d41175c8",
		"5128c8a9d673ed38c5931c7c065db3a4",
		"4c031fbcdc5477a2b7ccc5c3499e444b",
		"3eec4ad994021c696697c5bb403e7233",
		"2af77c475709b12833b5ee9e885a94bf",
		"d722d84f593c48575e83861776f55600",
		"38d24c702d76e568649185ffd7acb5ee",
		"81a6c686c39a01d54610715c221c8518",
		"b008a8ba3d97bd68b55aa176c12ee66f",
		"c6b35282fc981c0e3e2c085a4d9a958a",
		"b13f4fd66fa3ab809b1c66edd472db68",
		"8817ba55a6805cb9e8b9950cb27eac48",
		"335862f4bcc00b0a3f9774ae73e6eb12",
		"195B57FD-C948-4285-AA4D-44906F2FDAA7",
		"33B4E93F-0146-4165-AD12-989388E54C6D",
		"344ABB61-DFBA-4D64-AEA7-DC50983C370F",
		"26AC4367-BDBF-42A6-9A01-91EF9A8577EF",
		"A1557950-8F1B-4C7A-B77C-2F929AECD9E5",
		"6E107AE5-6217-44FE-B320-8AADB746CB06",

	};
	// Use this for initialization
	IEnumerator Start()
	{
		// Data, cache and bind state are dropped first, since several error and menu paths load
		// "00_Initialize" again.
		Managers.ClearAllCacheData();
		FileManager.CacheManager.ReleaseAll();
		Managers.Instance.ResetBindFlag();
		
		// ワンショットから戻ってきた場合のために削除
		OneShotData.DeleteData();
		
		// A match anywhere in the list counts, and duplicate entries are harmless. The FirstBoot
		// key makes this turn SecretMode on only on the first run, so a device that later switched
		// development mode off stays off.
		bool isDebugDevice = debugDevices.FirstOrDefault(s => s == SystemInfo.deviceUniqueIdentifier) != null;
		if (isDebugDevice) {
			if (PlayerPrefs.GetString("FirstBoot", string.Empty) == string.Empty) {
				PlayerPrefs.SetString("FirstBoot", "No");
				PlayerPrefs.SetString("SecretMode", "On");
			}
		}
		// SecretMode, whether set above or kept from an earlier run, turns the Dev configuration
		// flag on and shows the panel that holds the development menu button.
		if (PlayerPrefs.GetString("SecretMode", string.Empty) == "On") {
			Configure.Parse("Dev=true");
			DevelopPanel.SetActive(true);
		}

		Tapjoy.SetUserCohortVariable(2, Configure.Get("Platform", "unknown"));
		
		// The flag is copied out of the callback because a yield cannot sit inside an anonymous
		// method; the two-second wait leaves time to open the development menu.
		bool devMode = false;
		Configure.Condition("Dev", delegate() {
			devMode = true;
		});
		if (devMode) {
			yield return new WaitForSeconds(2f);
		}

		// Waits here while the menu is open, so a host picked there is saved before the lines
		// below read it.
		while(developMenuOpened) {
			yield return 0;
		}
		
		DevelopPanel.SetActive(false);
		// Applies a saved server address, written by SetConnection, to both the configuration and
		// WebApiManager, so a pick made in the menu counts in this same run.
		Configure.Condition("Dev", delegate() {
			var webApiUrl = PlayerPrefs.GetString("Url.WebApi");
			if (!string.IsNullOrEmpty(webApiUrl)) {
				Configure.Parse("Url.WebApi=" + webApiUrl);
				WebApiManager.WEBAPI_URL = webApiUrl;
			}
		});
		
		// In development mode the address is shown only when it is neither of the two fixed server
		// addresses.
		if (Configure.GetBool("Dev", false) && WebApiManager.WEBAPI_URL != "http://api.game-server.example" && WebApiManager.WEBAPI_URL != "http://203.0.113.16:3000") {
			
			this.labelConnection.text = "接続先: " + WebApiManager.WEBAPI_URL;
			this.labelConnection.gameObject.SetActive(true);
		}

		// Crash reporting is on when the stored switch is non-zero or in development mode, and it
		// is tagged with the saved user number, or "0" when none is saved.
		if (PellevoLib.CS.PlayerPrefs.GetInt("smart_beat_enable", 0) != 0 || Configure.GetBool("Dev", false) ) {
			smartBeat.SetActive(true);
			SmartBeat.SmartBeat.setUserId( PellevoLib.CS.PlayerPrefs.GetString("user_no_text", "0") );
			SmartBeat.SmartBeat.enable();
			Configure.Condition("Dev", delegate() {
				Debug.Log("SmartBeat enabled");
			});
		}
		
		int appId = 0;
		string appKey = "YOUR_PARTYTRACK_APP_KEY";
		Partytrack.start(appId, appKey);
		Configure.Condition("Dev", delegate() {
			Debug.Log("Partytrack enabled: " + appId);
		});
		

		// Each stored volume defaults to 1.0, full volume, when nothing has been saved.
		SoundManager.SetVolumeBGM( PellevoLib.CS.PlayerPrefs.GetFloat("volumeBGM", 1.0f) );
		SoundManager.SetVolumeSE( PellevoLib.CS.PlayerPrefs.GetFloat("volumeSE", 1.0f) );
		SoundManager.SetVolumeVOICE( PellevoLib.CS.PlayerPrefs.GetFloat("volumeVOICE", 1.0f) );

		//アプリの状態チェック
		WebApiManager.Instance.Login(
			delegate()
			{

				// Everything in this callback runs when Login calls back; the download check at
				// its end is what moves status off 0.
				Configure.Condition("Dev", delegate() {
					this.labelConnection.text += "\n開発者モード: ON\n";
					this.labelConnection.text += "DL: " + Configure.Get("Url.Download", null);
				});
				
				DeployGateSDK.Install();
				Configure.Condition("Dev", delegate() {
					Debug.Log("DeployGate enabled");
				});

				Configure.Condition("Lobi.Rec", delegate() {
					lobiRec.SetActive(true);
					Configure.Condition("Dev", delegate() {
						Debug.Log("LobiRec enabled");
					});
				});
				
				
		        // The tips and info flags are reset on every boot.
		        PellevoLib.CS.PlayerPrefs.SetBool ( "is_view_tips", false ) ;
		        PellevoLib.CS.PlayerPrefs.SetBool ( "is_view_info", false ) ;
		        PellevoLib.CS.PlayerPrefs.Flush() ;

				// TapjoyPlacements is a comma-separated list, so "a,b" fetches two placements; an
				// unset or empty value fetches none.
				var fetchList = Configure.Get("TapjoyPlacements", null);
				if (!string.IsNullOrEmpty(fetchList)) {
					string[] placementNames = fetchList.Split(',');
					foreach(var placementName in placementNames) {
						FiveRocksUnity.PlacementManager.Fetch(placementName, false, true);
					}
				}
				
				// Both branches install the version-check error callback and start the check; when
				// first_boot is unset, the first branch also sets firstStarting and sends a
				// first-start event.
				if(!PellevoLib.CS.PlayerPrefs.GetBool("first_boot", false)) {
					// 起動チェック用フラグを立てておく
					PellevoLib.CS.PlayerPrefs.SetBool("firstStarting", true);
					PellevoLib.CS.PlayerPrefs.Flush();

					Tapjoy.TrackEvent ( "firststart", "boot", string.Empty, string.Empty, 1L ) ;
					FileManager.FileManager.InitError(CallbackDownloadErrorCheckDownload);
					Managers.CheckDownload(OnCheckEndDownload);
				} else {
					// 初回以外
					FileManager.FileManager.InitError(CallbackDownloadErrorCheckDownload);
					Managers.CheckDownload(OnCheckEndDownload);
				}
			}
		);

		FileManager.CacheManager.ReleaseAll();
		// When the readiness check fails, piratedFlag is set and the coroutine ends before isReady
		// is set, so Update never acts on any status and the scene stays where it is.
		bool success = PellevoLib.CS.Pirated.checkReady();
		if (!success) {
			piratedFlag = true;
			yield break;
		}
		
		Configure.Condition("Dev", delegate() {
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		});
		
		// These labels must be found before isReady is set, because status 1 writes to them.
		this.labelRestPercent = this.downloadMessageObject.transform.FindChild("Panel/Label(Percent)").GetComponent<UILabel>();
		this.labelRestValue = this.downloadMessageObject.transform.FindChild("Panel/Label(Rest)").GetComponent<UILabel>();
		
		this.checkMigration();

		//マスタデータを読み込み切るまでは少し待たせておくことにする
		this.isReady = true;	
		
		if (FangIconManager.Instance != null) {
			DestroyImmediate(FangIconManager.Instance);
		}
	}
	
	void Update()
	{
        // More than two touches tint the background green and add to touchTime. Letting go before
        // 3 seconds restores the colour and clears the time, while a hold of 3 seconds or more
        // keeps its total: a 3.5-second hold leaves touchTime at 3.5.
        if (Input.touchCount > 2) {
            backSprite.color = new Color(0, 1, 0, 0.99f);
            this.touchTime += Time.deltaTime;
        } else if (touchTime < 3f) {
            backSprite.color = new Color(1, 1, 1, 1);
            touchTime = 0f;
        }
        
		if (this.isReady == false) {
			return;
		}
		
		
        if (this.status == 1) {
            downloadMessageObject.SetActive(true);
            // Shows the share still left: 250 remaining of 1000 gives "25%" and "(250 / 1000)".
            // totalDownloadSize is above zero whenever status is 1.
            labelRestPercent.text = Mathf.FloorToInt((float)FileManager.FileDownloader.RestDownloadSize / (float)totalDownloadSize * 100f).ToString() + "%";
            labelRestValue.text = "(" + FileManager.FileDownloader.RestDownloadSize.ToString() + " / " + totalDownloadSize.ToString() + ")";
        } else if (this.status == 7) {
            // The frame after the download ends resets the cache, and the next frame handles
            // status 9.
            Managers.ResetCache();
            this.status = 9;

        } else if (this.status == 9) {

            // A non-zero touchTime under 3 means fingers are still down, so leaving waits. A hold
            // longer than 3 seconds sets AutoLoadFlag false; otherwise it is true.
            if (( touchTime != 0 && touchTime < 3f )) {
                return;
            }
            
            Managers.AutoLoadFlag = (touchTime <= 3f);
            this.status = 0;
            downloadMessageObject.SetActive(false);
            // Strings are bound before the title scene loads.
            StringManager.Instance.BindData();
            Application.LoadLevel("01_Title");
        } else if (this.status == 99) {
            StringManager.Instance.BindData();
            Application.LoadLevel("01_Title");
        } else if (this.status == -1) {
            // Status goes back to 0 first so the dialog opens only once. After more than three
            // counted retries, the stronger dialog offers with button 1 to clear the cache and
            // reload; any other answer reruns the version check, as the plain dialog below does
            // after counting one more retry.
            status = 0;
            int counter = GameObject.Find("RetryCounter").GetComponent<RetryCounter>().Count;
            if (counter > 3) {
                errorExSuperMessageObject.GetComponent<CommonDialog>().Open(delegate(int n) {
		        	if (n == 1) {
						WebApiManager.Clear();
						SoundManager.StopBGM();
						FileManager.FileManager.DeleteCacheFile();
						Application.LoadLevel("00_Initialize");
		        	} else {
						FileManager.FileManager.InitError(CallbackDownloadErrorCheckDownload);
						Managers.CheckDownload(OnCheckEndDownload);		        		
		        	}
		        });
            } else {
		        GameObject.Find("RetryCounter").GetComponent<RetryCounter>().CountUp();
		        errorMessageObject.GetComponent<CommonDialog>().Open(delegate(int n) {
					FileManager.FileManager.InitError(CallbackDownloadErrorCheckDownload);
					Managers.CheckDownload(OnCheckEndDownload);
		        });
            }
		}
	}
	
	/// <summary>
	/// Receives the amount left to download from the version check. Above zero starts the file
	/// download with the file-error callback, so 5000 sets status 1 and totalDownloadSize 5000.
	/// Zero goes straight to status 9, and a negative value is treated as a check error.
	/// </summary>
	public void OnCheckEndDownload(int restDownloadSize) {
		if (restDownloadSize > 0) {
			this.status = 1;
			this.totalDownloadSize = restDownloadSize;
			FileManager.CacheManager.ReleaseAll();
			FileManager.FileManager.InitError(CallbackDownloadError);
			FileManager.FileDownloader.StartDownload(OnDownloadEnd);
		} else if (restDownloadSize == 0) {
			this.status = 9;
		} else {
			Debug.Log("versionダウンロードエラー");
			status = -1;
		}
	}
	
	/// <summary>
	/// A true result moves to status 7; false moves to the error status -1.
	/// </summary>
	public void OnDownloadEnd(bool result) {
		if (result) {
			this.status = 7;
		} else {
			Debug.Log("ファイルダウンロードエラー");
			status = -1;
		}
	}
	
	/// <summary>
	/// ダウンロードエラー時のコールバック
	/// </summary>
	/// <param name='file'>
	/// File.
	/// </param>
	private void CallbackDownloadErrorCheckDownload(FileManager.IFile file) {
			Debug.Log("versionダウンロードエラー");
			downloadMessageObject.SetActive(false);
	        // Each time the dialog closes, the load list is cleared and the version check runs
	        // again; this path leaves the retry counter unchanged.
	        errorMessageObject.GetComponent<CommonDialog>().Open(delegate(int n) {
				downloadMessageObject.SetActive(true);
				FileManager.FileManager.ClearLoadList();
				Managers.CheckDownload(OnCheckEndDownload);
	        });
	}
	

	
	/// <summary>
	/// ダウンロードエラー時のコールバック
	/// </summary>
	/// <param name='file'>
	/// File.
	/// </param>
	private void CallbackDownloadError(FileManager.IFile file) {
		// The file name is added when known, and the message is logged only in debug builds.
		System.Text.StringBuilder message = new System.Text.StringBuilder();
		message.Append("ファイルダウンロードエラー");
		if (file != null) {
			message.Append(":" + file.FileName);
		}
		if (Debug.isDebugBuild) {
			Debug.Log(message.ToString());
		}
		downloadMessageObject.SetActive(false);
        // The retry count picks the dialog. Starting from 0, the first three failures use the
        // plain dialog and count up to 3. The fourth opens the middle dialog, where button 1
        // counts to 4 and reloads the initialize scene; after that the strongest dialog offers a
        // cache wipe and reload. In both stronger dialogs, any answer but 1 resumes the download
        // without counting.
        int counter = GameObject.Find("RetryCounter").GetComponent<RetryCounter>().Count;
        if (counter > 3) {
            errorExSuperMessageObject.GetComponent<CommonDialog>().Open(delegate(int n) {
		        	if (n == 1) {
						WebApiManager.Clear();
						SoundManager.StopBGM();
						FileManager.FileManager.DeleteCacheFile();
						Application.LoadLevel("00_Initialize");
		        	} else {
						downloadMessageObject.SetActive(true);
						FileManager.FileManager.ClearLoadList();
						
						FileManager.FileDownloader.StartDownload(OnDownloadEnd);
		        	}
		        });
        } else if (counter > 2) {
	        errorExMessageObject.GetComponent<CommonDialog>().Open(delegate(int n) {
		        	if (n == 1) {
						WebApiManager.Clear();
						SoundManager.StopBGM();
				        GameObject.Find("RetryCounter").GetComponent<RetryCounter>().CountUp();
				        DontDestroyParentEX.DontDestroyOnNextLoad(this, SingletonMonoBehaviour<RetryCounter>.Instance);
						Application.LoadLevel("00_Initialize");
		        	} else {
						downloadMessageObject.SetActive(true);
						FileManager.FileManager.ClearLoadList();
						
						FileManager.FileDownloader.StartDownload(OnDownloadEnd);
		        	}
		        });
        } else {
	        errorMessageObject.GetComponent<CommonDialog>().Open(delegate(int n) {
			        	GameObject.Find("RetryCounter").GetComponent<RetryCounter>().CountUp();
						downloadMessageObject.SetActive(true);
						FileManager.FileManager.ClearLoadList();
						
						FileManager.FileDownloader.StartDownload(OnDownloadEnd);
					});
		}
	}
	
	/// <summary>
	/// マイグレーションの確認と修正を行います。
	/// </summary>
	private void checkMigration() {
		/*
		* migration_version 1
		* 2014/08/26追加対応
		* 	PlayerPrefs.SetInt ( "area_info_" + IngameManager.FirstAreaId + sb.toString(), 0 ) ;　値が1で保存されているとクリア後に解放しない
		* 後々の問題を解決するため一度強制的に0をセット
		* これを行うと、例えばバトル中に強制終了した場合にイベントが初期化される
		*/
		int _curVersion = PellevoLib.CS.PlayerPrefs.GetInt("migrate_version", 0);
		// Runs once: migrate_version moves from 0 to 1 and is flushed, so later boots skip this.
		if (_curVersion == 0) {
			if (PellevoLib.CS.PlayerPrefs.GetInt( "area_info_" + "20100", 0 ) > 0){
				PellevoLib.CS.PlayerPrefs.SetInt( "area_info_" + "20100", 0 ) ;
			}
			PellevoLib.CS.PlayerPrefs.SetInt("migrate_version", 1);
			PellevoLib.CS.PlayerPrefs.Flush();
		}
	}
	
	/// <summary>
	/// Opening the menu sets developMenuOpened, which holds Start in its wait loop until the main
	/// menu's OnClose clears it.
	/// </summary>
	public void OnDevelopMenuButtonPushed() {
		this.developMenuOpened = true;
		
		var mainMenu = DebugPanel.Create(
			"開発メニュー",
			GameObject.Find("Camera")
		);
		mainMenu.AddButton("接続先選択",
			() => {
				mainMenu.Show(false);
				var menu = DebugPanel.Create(
					"接続先選択",
					GameObject.Find("Camera")
				);
				// The host list comes from the Url.HostList setting or a fixed default. Each line
				// is "name,address", so the line "Local,host-a" adds a button named Local that
				// saves host-a. Lines with fewer than two fields are skipped, and extra fields are
				// ignored.
				StartCoroutine(DfangUtil.HttpRequestInCoroutine ( Configure.Get("Url.HostList", "http://www.game-server.example/host_list.txt"), (result) =>
				{					
					foreach(var line in result.Split('\n')) {
						var row = line.Split(',');
						if (row.Length < 2) {
							continue;
						}
						menu.AddButton(row[0], () => {
							SetConnection(row[1]);
							menu.Close();
						});
					}
				} ) );
				
				// Closing the host menu shows the main menu again.
				menu.OnClose = () => {
					mainMenu.Show(true);
				};
			}
		);
		mainMenu.AddButton(
			"キャッシュ削除",
			() => {
				// Clears server state, stops music, deletes both cache stores and reloads the
				// initialize scene.
				WebApiManager.Clear();
				SoundManager.StopBGM();
				FileManager.FileManager.DeleteCacheFile();
				FileManager.FileManager.DeleteCacheDataFile();
				Application.LoadLevel("00_Initialize");
			}
		);
		mainMenu.AddButton( 
			"強制チュートリアル解除", 
			() => {
				PellevoLib.CS.PlayerPrefs.SetBool ( "is_tutorial_continue", false ) ;
				PellevoLib.CS.PlayerPrefs.Flush() ;
				mainMenu.Close();
			}
		);
		mainMenu.AddButton(
		 	"開発モードOFF",
			() => {
				// Asks the server to unset the role for the stored device id. SecretMode is
				// cleared only when a reply arrives, and the current run stays in development
				// mode, hence the request to quit.
				var s = new JObject();
				s["device_id"] = PellevoLib.CS.PlayerPrefs.GetString("DeviceId");
				MonoAutoSingleton<WebApiManager>.instance.Request(
						"unset_role",
						s,
						(Newtonsoft.Json.Linq.JToken res) =>
						{
							PlayerPrefs.SetString("SecretMode", string.Empty);
							CommonDialog.Instance.Open("Dev解除", "Dev設定を解除しました。このままアプリを終了させて下さい。", null, "閉じる");
							mainMenu.gameObject.SetActive(false);
						}, null
				);
			}
		);
		mainMenu.AddButton(
			"FPS表示ON",
			() => {
				Configure.Parse("ShowFPS=true");
				var fpsManager = GameObject.Find("FPSDebugManager");
				if (fpsManager) {
					fpsManager.GetComponent<FPSDebugManager>().Enable();
				}
			}
		);
		mainMenu.AddButton(
			"PlayerPrefs全消し",
			() => {
				// Wipes both the Unity preference store and the PellevoLib one before reloading.
				PlayerPrefs.DeleteAll();
				PellevoLib.CS.PlayerPrefs.DeleteAll();
				Application.LoadLevel("00_Initialize");
			}
		);
		mainMenu.OnClose = () => {
			Debug.Log("cl");
			this.developMenuOpened = false;
		};
	}
	
	/// <summary>
	/// Only saves the address; Start reads it after the menu closes.
	/// </summary>
	private void SetConnection(string host) {
		PlayerPrefs.SetString("Url.WebApi", host);
	}
}
