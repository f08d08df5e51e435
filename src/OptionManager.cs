/*
 * Drives the options screen. The BGM, SE and voice sliders are loaded from saved preferences when
 * enabled, and each change is saved, flushed and applied to SoundManager. Other handlers play a
 * button sound and open external pages, portal web views, the transfer-code frame or the name
 * dialogs. Name changes chain static dialogs: the entry dialog leads to an input dialog, its text
 * goes to the set_name API, and on failure an error dialog reopens the input with the rejected
 * text. Deleting the cache clears files and web API state, stops BGM and reloads the initialize
 * scene.
 */
using UnityEngine;
using System;

using Newtonsoft.Json.Linq;

public class OptionManager : MonoBehaviour {
/**
 * BGM音量調整スライダー
 */
    public GameObject volumeBGMslider;
/**
 * SE音量調整スライダー
 */
	public GameObject volumeSEslider;
/**
 * VOICE音量調整スライダー
 */
	public GameObject volumeVOICEslider;

    /// <summary>
    /// Base for the help, support, guide, credit and info web views; each handler appends its own
    /// path.
    /// </summary>
    private const string url_portal = "http://portal.example";

	void OnEnable(){
		// スライダーに保存値を代入
		volumeBGMslider.GetComponent<UISlider>().value = PellevoLib.CS.PlayerPrefs.GetFloat ("volumeBGM", 1.0f);	// 音量：最大
		volumeSEslider.GetComponent<UISlider>().value = PellevoLib.CS.PlayerPrefs.GetFloat ("volumeSE", 1.0f);	// 音量：最大
		volumeVOICEslider.GetComponent<UISlider>().value = PellevoLib.CS.PlayerPrefs.GetFloat ("volumeVOICE", 1.0f);	// 音量：最大
	}

/********************************************
 * オプションメニュー
 ********************************************/

    /**
	 * BGM音量を調整する
	 */
	public void ChangeBGMVolume() {
		// Each volume handler keeps the same order: read the slider, store it under its key, flush
		// so the value is written out at once, then apply it to playback.
		float value = volumeBGMslider.GetComponent<UISlider>().value;
		PellevoLib.CS.PlayerPrefs.SetFloat ("volumeBGM", value);
        PellevoLib.CS.PlayerPrefs.Flush();
		SoundManager.SetVolumeBGM(value);
	}
    
    /**
	 * SE音量を調整する
	 */
    public void ChangeSEVolume() {
		float value = volumeSEslider.GetComponent<UISlider>().value;
		PellevoLib.CS.PlayerPrefs.SetFloat ("volumeSE", value);
        PellevoLib.CS.PlayerPrefs.Flush();
		SoundManager.SetVolumeSE(value);
	}
    /**
	 * VOICE音量を調整する
	 */
	public void ChangeVOICEVolume() {
		float value = volumeVOICEslider.GetComponent<UISlider>().value;
		PellevoLib.CS.PlayerPrefs.SetFloat ("volumeVOICE", value);
        PellevoLib.CS.PlayerPrefs.Flush();
		SoundManager.SetVolumeVOICE(value);
	}

	/**
	 * 他のアプリへ
	 */
	public void OpenMoreGame() {
		SoundManager.PlaySE("button_home");
		Application.OpenURL("http://www.studio.example/appli/game/appli_info.html");
	}

	/**
	 * 評価してください
	 */
	public void OpenReview() {
		SoundManager.PlaySE("button_home");
		// プレイヤーIDをクリップボードにコピーする
        UniClipboard.value = PellevoLib.CS.Singleton<UserData>.Instance.InviteId.ToUpper();

		// 評価ページ
        var url = Configure.Get("UpdateUrl", "https://play.google.com/store/apps/details?id=com.example.game");

		// The URL comes from Configure under UpdateUrl, with the store listing passed as the
		// default.
		Application.OpenURL(url);
	}

	/**
	 * ゲームの遊び方
	 */
	public void OpenHelp() {
		SoundManager.PlaySE("button_home");
		// ゲーム説明WebView
        MonoSingleton<HomeManager>.instance.OpenWebView(url_portal + "/help/", "ヘルプ");
	}
	/**
	 * お問い合わせ
	 */
	public void OpenSupport() {
		// The user code is appended to the support page as its id query parameter.
		SoundManager.PlaySE("button_home");
		// お問い合わせWebView
        MonoSingleton<HomeManager>.instance.OpenWebView(url_portal + "/support/?id=" + PellevoLib.CS.Singleton<UserData>.Instance.UserCode, "お問い合わせ");
	}

	/**
	 * 攻略情報
	 */
	public void OpenGuide() {
		SoundManager.PlaySE("button_home");
        // The guide web view opens only when the callback reports true; on false nothing happens.
        DfangUtil.OpenOutgoingLink(b=>
        {
            if(b)
            {
                // 攻略情報WebView
                MonoSingleton<HomeManager>.instance.OpenWebView(url_portal + "/guide/", "攻略情報");
            }
        });
	}
	/**
	 * クレジット
	 */
	public void OpenCredit() {
		SoundManager.PlaySE("button_home");
		// クレジットWebView
        MonoSingleton<HomeManager>.instance.OpenWebView(url_portal + "/credit/", "クレジット");
	}

	/**
	 * お知らせWebView
	 */
	public void OpenInfo() {
		SoundManager.PlaySE("button_home");
		// お知らせWebView
        MonoSingleton<HomeManager>.instance.OpenWebView(url_portal + "/app_info/", "お知らせ");
	}
    /**<summary>キャッシュデータ削除</summary>*/
    public void DeleteCacheData()
    {
        // Both cache file sets and the web API state are cleared before the initialize scene is
        // loaded, so the game starts again from its first scene without the cached data.
        FileManager.FileManager.DeleteCacheFile();
        FileManager.FileManager.DeleteCacheDataFile();
        WebApiManager.Clear();
        SoundManager.StopBGM(0);
        // いきなりタイトルに戻る
        Application.LoadLevel("00_Initialize");
    }

    /**<summary>引き継ぎコード発行・利用</summary>*/
    public void OpenMoving()
    {
        // The options object is pushed onto the window stack first, beneath the MovingMain frame.
        WindowManager.PushOldTypeFrame(gameObject);
        WindowManager.PushFrame("MovingMain");
    }

    /**<summary>名前設定</summary>*/
    public void OpenChangeName()
    {
        // A null or empty name counts as unset, so the initial-name prompt is shown instead of the
        // user info.
        if (string.IsNullOrEmpty(PellevoLib.CS.Singleton<UserData>.Instance.Name))
        {
            ShowInitName();
        }
        else
        {
            ShowUserInfo();
        }
    }

    /**<summary>名前表示</summary>*/
    public static void ShowUserInfo()
    {
        // Button 0 is the first button, "変更する"; only it continues to the input dialog, and closing
        // does nothing further.
        CommonDialog.Instance.Open2(StringManager.GetString("System:USER_INFO_TITLE"), StringManager.Format("System:USER_INFO", new object[] { PellevoLib.CS.Singleton<UserData>.Instance.Name }),
            n => { if (n == 0) ShowChangeName(); }, "変更する", "閉じる", null);
    }

    /**<summary>名前初期設定</summary>*/
    public static void ShowInitName()
    {
        // はい/いいえ の2択にする
        CommonDialog.Instance.Open2(StringManager.GetString("System:INIT_NAME_TITLE"), StringManager.Format("System:INIT_NAME", new object[] { PellevoLib.CS.Singleton<UserData>.Instance.Name }),
            n => { if (n == 0) ShowChangeName(); }, "はい", "いいえ", null);
    }

    /**<summary>名前変更</summary>*/
    public static void ShowChangeName(string name = null)
    {
        // A retry after an error passes the rejected text so the input is prefilled with it;
        // otherwise the current name is used.
        if (name == null)
        {
            name = PellevoLib.CS.Singleton<UserData>.Instance.Name;
        }
        DfangUtil.ShowInputDialog(StringManager.GetString("System:CHANGE_NAME_TITLE"), StringManager.GetString("System:CHANGE_NAME"), (ok, text) =>
        {
            if (ok)
            {
                var req = new JObject();
                req.Add("name", text);
                MonoAutoSingleton<WebApiManager>.instance.Request("user/set_name", req, res =>
                {
                    var result = (string)res["result"];
                    switch (result)
                    {
                        case "success":
                            // The local name changes only after the server reports success.
                            PellevoLib.CS.Singleton<UserData>.Instance.Name = text;
                            CommonDialog.Instance.Open(StringManager.GetString("System:CONFIRM"), StringManager.GetString("System:CHANGE_NAME_SUCCESS"), null, "閉じる");
                            break;
                        default:
                        {
                            // The server result picks the message key; for example, result
                            // "ng_word" looks up System:CHANGE_NAME_NG_WORD, and a key that yields
                            // null or empty falls back to CHANGE_NAME_FAILED.
                            var a = StringManager.GetString("System:CHANGE_NAME_" + result.ToUpperInvariant());
                            if (string.IsNullOrEmpty(a)) a = StringManager.GetString("System:CHANGE_NAME_FAILED");
                            // Closing the error reopens the input dialog with the rejected text,
                            // so the user can edit it and retry.
                            CommonDialog.Instance.Open(StringManager.GetString("System:ERROR"), a, n => ShowChangeName(text), "閉じる");
                            break;
                        }
                    }
                }, null);
            }
        }, name, null);
    }
}
