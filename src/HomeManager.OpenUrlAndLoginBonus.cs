/*
 * Turns in-app URLs into home-screen actions and runs several home helpers: friend-gacha dialogs
 * gated on location, BGM tracking, tutorial and review stat updates, and the login bonus dialog.
 * OpenUrl resolves the string against the dragonfang scheme, takes the host (or the path) as the
 * command, and parses the query into a dictionary. Commands it does not know go to
 * WindowManager.PushFrame. CheckLoginBonusSheet asks the server first and then builds the dialog
 * through nested ResourceCache subscriptions, so sheets and banners appear in whatever order they
 * finish loading. The is_disp_login_bonus flag stays true from the request until the dialog is
 * closed or the server reports no bonus.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UniRx;
using System.IO;
using Newtonsoft.Json.Linq;

public partial class HomeManager : MonoSingleton<HomeManager> {
	private enum SCREEN
	{
		TOP,
		SELECT_DUNGEON_NORMAL,
		SELECT_DIFFICULTY,
		CONFIRM_EQUIP
	}

	// パラメータをシーン遷移にわたって通信したいときに使う
	public class SceneParam
	{
		public string frameUrl = null;	// 遷移先のフレームURL
	}

	private class FangParam
	{
		public int value;
		public int cost;
	}

	// URLを直接叩いてきた場合に、その処理をここでやる
	public void OpenUrl(string urlStr)
	{

		// An absolute string keeps its own scheme and host. A relative string is resolved against
		// the bare dragonfang base.
		Uri uri = new Uri(new Uri("dragonfang://"), urlStr);
		Dictionary<string, string> dic = DfangUtil.ParseQueryString(uri.Query);
		var path = (!String.IsNullOrEmpty(uri.Host)) ? "/" + uri.Host : uri.AbsolutePath;

		switch(path)
		{
		case "/dungeon":
			if(dic.ContainsKey("area_id"))
			{
				// int.Parse throws on a non-numeric area_id. The id is stored before the
				// navigation call runs.
				auto_open_area_id = int.Parse(dic["area_id"]);
			}

			OnPushButtonGotoDungeon();
			break;
		case "/event":
			if(dic.ContainsKey("area_id"))
			{
				auto_open_area_id = int.Parse(dic["area_id"]);
			}

			OnPushButtonGotoEvent();
			break;
		case "/shop":
			GachaToShop();
			break;
		case "/emerald":
			GachaToShopEmerald();
			break;
		case "/gacha":
			OnPushButtonGotoGacha();
			break;
		case "/fang":
			OnPushButtonGotoMonster();
			break;
		case "/movie":
			//パラメータ有無チェック
			if(dic.ContainsKey("filename"))
			{
				// The unescaped file name is played, and the untouched urlStr is passed along with
				// it. The "/mp4player" case behaves the same way.
				MoviePlayerManager.Instance.PlayForHome(WWW.UnEscapeURL (dic["filename"]), urlStr);
			}
			break;
		case "/mp4player":
			//パラメータ有無チェック
			if(dic.ContainsKey("filename"))
			{
				MoviePlayerManager.Instance.PlayForHome(WWW.UnEscapeURL (dic["filename"]), urlStr);
			}
			break;
		case "/webview":
			if(dic.ContainsKey("url"))
			{
				if(dic.ContainsKey("name"))
				{
					OpenWebView(WWW.UnEscapeURL (dic["url"]), WWW.UnEscapeURL (dic["name"]));
				}
				else
				{
					// Without a name parameter, the web view gets a fixed default title.
					OpenWebView(WWW.UnEscapeURL (dic["url"]), "お知らせ");
				}
			}
			break;
		case "/send":
			if(dic.ContainsKey("msg"))
			{
				// Unity's SendMessage calls the method named by msg on this GameObject's
				// components.
				gameObject.SendMessage(dic["msg"]);
			}
			break;
		case "/reset":
			// Clears the web API state and stops the BGM, then reloads the initialize scene.
			WebApiManager.Clear ();
			SoundManager.StopBGM (0);
			Application.LoadLevel ("00_Initialize");
			break;
		case "/script":
			if(dic.ContainsKey("func"))
			{
				ScriptMachine.Instance.Execute(dic["func"]);
			}
			break;
		case "/dialog":
			if(dic.ContainsKey("title") && dic.ContainsKey("msg"))
			{
				// Both title and msg are needed; with either one missing, nothing opens.
				CommonDialog.Instance.Open(WWW.UnEscapeURL (dic["title"]), WWW.UnEscapeURL (dic["msg"]), null, "閉じる");
			}
			break;
		case "/duel":
			OpenPvp();
			break;
		case "/duel_ready":
			OpenPvpReady();
			break;
		case "/home":
			CloseDialog(true);
			break;
		case "/tutorial":
			if(dic.ContainsKey("id"))
			{
				// Returns to the home screen first and then starts the tutorial with the given id.
				OnPushButtonGotoHome();
				TutorialPrefabStart(int.Parse(dic["id"]));
			}
			break;
		case "/app_review":
			OpenAppReviewUrl();
			break;
		case "/presentbox":
			OpenPresentBox();
			break;
		default:
			// The whole original string, not the parsed path, is pushed as a frame.
			WindowManager.PushFrame(urlStr);
			break;
		}
	}

	// パッチファイルをダウンロードに失敗した場合はスルー
	void CallbackDownloadError(FileManager.IFile file)
	{
		// A failed download is only logged. Nothing retries it and nothing aborts.
		Debug.Log("versionダウンロードエラー");

	}

	public void ExitFriendGachaAll() {
		// Clears the whole back-key stack, because both friend dialogs close. ExitFriendGachaRoom
		// pops only one entry.
		AndroidBackKeyManager.Clear();
		friendRoomListDialog.SetActive(false);
		friendRoomDialog.SetActive (false);
	}

	public void ExitFriendGachaRoom() {
		AndroidBackKeyManager.Pop();
		friendRoomDialog.SetActive (false);
	}
	public void StartOpenFriendTop() {
		StartCoroutine (openFriendTop ());
	}
	/// <summary>
	/// Polls the location every frame for at most one second. Failed or Stopped ends the wait early
	/// and leads to the error dialog.
	/// </summary>
	IEnumerator openFriendTop() {
		var open_start_time = Time.time;
		while(open_start_time + 1.0f > Time.time) {
			if(LocationWrapper.Status == LocationServiceStatus.Failed || LocationWrapper.Status == LocationServiceStatus.Stopped) {
				Configure.Condition ("Dev", () => Debug.Log ("Location disable. " + LocationWrapper.Status));
				break;
			}
			if(LocationWrapper.Status == LocationServiceStatus.Running || LocationWrapper.Status == LocationServiceStatus.Initializing) {
				// A longitude or latitude of exactly zero counts as no fix yet.
				if(LocationWrapper.Longitude != 0 && LocationWrapper.Latitude != 0) {
					// On success, the list dialog's grandparent is opened, its back key calls
					// "OnClose", and the coroutine ends before the error path.
					friendRoomListDialog.transform.parent.parent.gameObject.SetActive (true);
					AndroidBackKeyManager.Push(friendRoomListDialog.transform.parent.parent.gameObject, "OnClose");
					yield break;
				}
			}
			yield return 0;
		}
		CommonDialog.Instance.Open2 ("位置情報取得エラー", "位置情報が取得出来ませんでした\n\nこの機能を使うには位置情報をアプリに許可する必要があります。\n設定を変更して頂き、\n再度お試し下さい。", (n2) => {
			// Button 0 opens the configured help URL through OpenUrl. Location is stopped only on
			// this failure path.
			if (n2 == 0) {
				HomeManager.Instance.OpenUrl (Configure.Get ("Gacha.FriendGachaHelp", null));
			}
		}, "ヘルプ", "閉じる");
		LocationWrapper.Stop();
	}

	void OnGUI() {
		if (Configure.GetBool ("Patch.Android", false)) {
			// Draws a 1x1 button only while the Patch.Android setting is true.
			GUILayout.Button (".", GUILayout.Width(1), GUILayout.Height(1));
		}
	}

	public void PlayBgm(string bgmName) {
		SoundManager.PlayBGM (bgmName);
		SoundManager.ResetSqueeze();
		// The name is remembered so that ResumeBgm can restart the same track later.
		currentBgm = bgmName;
	}

	public void ResumeBgm() {
		SoundManager.PlayBGM (currentBgm);
	}

	public void OnAchievement() {
		if (!Configure.GetBool ("Home.Achievement", false)) {
			return;
		}

		SoundManager.PlaySE ("button_on");
		// The trophy URL is the web API base plus a configurable path. The whole method does
		// nothing unless Home.Achievement is enabled.
		OpenWebView(WebApiManager.WEBAPI_URL + Configure.Get("Home.AchievementURL", "/info/trophies"), "称号一覧");
	}

	public void OpenBuySoundtrack() {
		SoundManager.PlaySE ("button_home");
		var url = Configure.Get("Shop.UrlBuySoundtrack", "http://portal.game.example/app_info/");
		Application.OpenURL(url);
	}

	public void OnPushButtonComm() {
		bool active = true;
		// XOR with true toggles the community object's active state.
		objComminuty.SetActive(objComminuty.activeSelf ^ active);
	}

	public void CheckLoginBonusSheet() {
		// Set before the request so the flag is already true while the reply is pending.
		is_disp_login_bonus = true;
		WebApiManager.instance.Request ("user/login_bonus", null, delegate (JToken _res)
		{
			// Every reply forces a refresh of user data, whether or not there is a bonus.
			MonoSingleton<HomeManager>.instance.UpdateUserAllForce ();
			Configure.Condition("Dev", () => Debug.Log(_res.ToString()));
			var res = PellevoLib.CS.JsonUtil.Deserialize<LoginBonusResult> (_res);
			if (res.HasBonus) {
				is_disp_login_bonus = true;
				Configure.Condition("Dev", () => {
					foreach(var v in res.LoginSheets) {
						Debug.Log (v.SheetId);
						LoginSheet ls = LoginSheet.Dict[v.SheetId];
						Debug.Log (PellevoLib.CS.JsonUtil.Serialize(ls));
						Debug.Log (PellevoLib.CS.JsonUtil.Serialize(ls.Bonuses[v.Num-1]));
					}
				});
				ResourceCache.CreateAsComponent<GenericDialog>("Home/DialogLoginBonus").Subscribe(dialog => {
					// Loading stays hidden while the dialog is open. Either button clears the flag
					// and shows it again.
					loadingObject.SetActive(false);     // ダイアログが出せる時点でローディング完了とする

					dialog.Open().Subscribe(n => {
						switch(n) {
						case 0: is_disp_login_bonus = false; loadingObject.SetActive(true) ;break;
						case 1: is_disp_login_bonus = false; loadingObject.SetActive(true) ;break;

						}
					});

					dialog.gameObject.transform.localPosition = Vector3.zero;
					dialog.gameObject.GetComponent<UIPanel>().depth = 1750;
					// The barrier sits one step below the dialog's depth of 1750, so it covers
					// everything except the dialog.
					DialogManager.SetBarrier(1749);

					// DialogLoginBonusManagerに受け渡す
					var dlbm = dialog.gameObject.GetComponent<DialogLoginBonusManager>();
					dlbm.Bonuses = res.Bonuses;
					dlbm.IsReady = false;
					dlbm.IsNextNewSheet = false;
					// With several sheets, next_reward and today_reward end up with the last
					// sheet's values. IsNextNewSheet becomes true if any sheet rolls over to a
					// different sheet.
					foreach(var v in res.LoginSheets) {
						var sheet = v;
						// BonusSheetを生成
						var sheet2 = LoginSheet.Dict[sheet.SheetId];
						string strAtlasName = "BonusSheet_" + sheet2.Id;
						// 明日の報酬取得しておいて、ウィンドウに表示
						var sheet3 = LoginSheet.Dict[sheet.NextSheet.SheetId];
						// The next sheet's bonuses are indexed with NextSheet.Num as stored, while
						// today's stamp below uses Num-1.
						var di3 = sheet3.Bonuses[sheet.NextSheet.Num].Action.GetDisplayInfo();
						dlbm.next_reward = di3.itemName;
						if (sheet.NextSheet.SheetId != sheet.SheetId) {
							dlbm.IsNextNewSheet = true;
						}

						ResourceCache.Create<GameObject>(strAtlasName).Subscribe(obj_sheet => {
							// シートを当てはめる
							int n = 0;
							obj_sheet.transform.parent = dialog.transform;
							obj_sheet.transform.localPosition = new Vector3(0, 220, 0);
							obj_sheet.transform.localScale = Vector3.one;

							// 台紙の報酬絵を生成
							GameObject rb = obj_sheet.transform.FindChild("Sprite(Plate)/Container/Sprite(Bonus)Base").gameObject;
							foreach(var bonus2 in sheet2.Bonuses) {
								GameObject rb2 = Instantiate(rb) as GameObject;
								rb2.transform.parent = rb.transform.parent;
								rb2.transform.localScale = Vector3.one;
								// The template's local x and y serve as the step sizes for a
								// five-column grid. For example, n=7 gives column 2 and row 1, so
								// the position is (2x, 1y).
								rb2.transform.localPosition = new Vector3(rb.transform.localPosition.x * (n % 5), rb.transform.localPosition.y * (n / 5), 0);
								UISprite sprR = rb2.transform.FindChild("Sprite(Reward)").gameObject.GetComponent<UISprite>();
								var di = bonus2.Action.GetDisplayInfo();
								sprR.atlas = di.atlas;
								sprR.spriteName = di.spriteName;
								UILabel lblR = rb2.transform.FindChild("Label(Reward)").gameObject.GetComponent<UILabel>();
								// A count label appears only for quantities above one.
								if(di.num > 1) {
									lblR.text = "x" + di.num;
								} else {
									lblR.text = string.Empty;
								}

								// Day Num-1 (zero-based) is today: it gets the animated seal and
								// also fills the FairyDialogManager reward panel. Earlier days get
								// the done seal, and later days get no seal.
								if(n == sheet.Num-1) {
									// 今日の担当のハンコ
									rb2.transform.FindChild("Sprite(SealAnim)").gameObject.SetActive(true);
									dlbm.today_reward = di.itemName;

									// 報酬いくつかを入手しておいて、報酬パネルに当てはめる
									UISprite sprR2 = MonoSingletonByName<FairyDialogManager>.Instance.rewardObject.transform.FindChild("Sprite(Reward)").gameObject.GetComponent<UISprite>();
									sprR2.atlas = di.atlas;
									sprR2.spriteName = di.spriteName;
									UILabel lblR2 = MonoSingletonByName<FairyDialogManager>.Instance.rewardObject.transform.FindChild("Label(Reward)").gameObject.GetComponent<UILabel>();
									if(di.num > 1) {
										lblR2.text = "x" + di.num;
									} else {
										lblR2.text = string.Empty;
									}
								} else if(n < sheet.Num-1) {
									// 受け取り済みハンコ
									rb2.transform.FindChild("Sprite(SealDone)").gameObject.SetActive(true);
								} 
								rb2.transform.FindChild("Label(Day)").gameObject.GetComponent<UILabel>().text = string.Empty + (n+1) + "日目";
								rb2.SetActive(true);
								n++;
							}
							// 台紙ができたので演出を進める
							dlbm.IsReady = true;

						});
					}
					int no2 = 0;
					foreach(var bonus in res.Bonuses) {
						// The index is copied into a local because no2 keeps changing before the
						// callbacks run. Without the copy, every banner would see the final count.
						int _bno = no2;
						ResourceCache.Load<GameObject>(bonus.AtlasName).Subscribe(atlas => {
							// ボーナス情報に当てはめる
							GameObject bd = dialog.gameObject.transform.FindChild("Container(2_DailyBonus)/Sprite(Banner)Base").gameObject;
							GameObject bd2 = Instantiate(bd) as GameObject;
							bd2.transform.parent = bd.transform.parent;
							bd2.transform.localScale = Vector3.one;
							// Banner i sits at y = -120 - 140i; for example, i=2 gives -400.
							// Placement follows the bonus order, not the load order.
							bd2.transform.localPosition = new Vector3(0, -120 + -140 * _bno, 0);
							bd2.name = "BonusBanner" + _bno;

							UISprite sprB = bd2.GetComponent<UISprite>();
							sprB.atlas = atlas.GetComponent<UIAtlas>();
							sprB.spriteName = bonus.SpriteName;
							bd2.SetActive(true);
						});

						no2++;
					}
				});
			} else {
				is_disp_login_bonus = false;
			}

		},null);
	}

	public void TutorialPrefabStart(int no)
	{
		TutorialController.Start (no);

	}

	// チュートリアル終了時にクライアント側でチュートリアル終了を通知する
	public void TutorialPrefabClear(string message_no)
	{
		var no = int.Parse (message_no);
		var param = new JObject ();
		// The numeric message becomes the value of the "=tutorial_dungeon" stat. After the server
		// replies, the special cut-in check runs unless notification_mission is set to false,
		// which defaults to true.
		param ["stats"] = new JObject{ { "=tutorial_dungeon", no } };
		WebApiManager.Instance.Request ("/quests/update_user_stat", param, (result) => {
			if(PellevoLib.CS.PlayerPrefs.GetBool("notification_mission", true)) {
				StartCheckSpecialCutin();
			}
		});
	}

	public void OpenAppReviewUrl()
	{
		var param = new JObject ();
		param ["stats"] = new JObject{ { "=review", 1 } };
		WebApiManager.Instance.Request ("/quests/update_user_stat", param, (result) => {
			// The store URL opens only after the review stat update gets a response.
			Application.OpenURL(Configure.Get("UpdateUrl", "https://play.google.com/store/apps/details?id=YOUR_APP_ID"));
		});
	}
}
