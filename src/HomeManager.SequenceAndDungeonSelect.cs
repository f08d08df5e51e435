/*
 * Drives the home screen of a partial HomeManager: the entry sequence, the per-frame checks, the
 * menu panels, and the path from picking an area to loading the game scene. HomeSequence runs once
 * on entry and waits on several dialogs before showing the home panel and footer. Selection runs
 * OpenAreaSelect or OpenEventSelect, then OpenDungeonSelect, then GotoDungeon with the belt
 * dialog, then GotoGame, and finally the nextScene coroutine, which calls the game/start API
 * before loading "03_Game". Shared fields such as target_dungeon_id, backToScreenNo,
 * is_open_event_direct and auto_open_area_id carry state between these calls. PlayerPrefs keys
 * like "area_info_", "dungeon_info_" and "disp_story" record which stories have been shown and
 * which places have been entered.
 */
using System.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

using Newtonsoft.Json.Linq;



using PellevoLib.CS;
using Hash = ExitGames.Client.Photon.Hashtable;
using PlayerPrefs = PellevoLib.CS.PlayerPrefs;

using RogueLib;
using static RogueLib.MAP.Spawn.Enemys;

/// <summary>
/// ホーム画面の制御
/// </summary>
public partial class HomeManager : MonoSingleton<HomeManager> {


	// @lua(s=C)
	/// <summary>
	/// ホーム画面のシーケンス
	/// </summary>
	private IEnumerator HomeSequence(bool force = false) {
		// 表示待ち
		while (is_disp_tips_dialog) {
			// Polling with yield return 0 checks again on the next frame, so nothing below runs
			// while the tips dialog is still shown.
			yield return 0;
		}


		// チェンジシーンは最初隠しておく
		changeScene.gameObject.SetActive(false);

		// The full notice flow runs only when the "is_view_info" flag is set or the caller forces
		// it, and the flag is cleared at the end of this block. Otherwise only the loading screen
		// is hidden.
		if (PlayerPrefs.GetBool("is_view_info", false) || force) {
			// お知らせを表示
			CheckLoginBonusSheet();

			// ログインボーナスまで終わるのを待つ
			while (is_disp_login_bonus) {
				// The login bonus started by CheckLoginBonusSheet must finish before the news web
				// view opens on top of it.
				yield return 0;
			}

			// ニュース表示
			if (!Configure.GetBool("SkipWebView", false)) {
				// The news is skipped right after the tutorial ends, so that screen does not cover
				// the end of the tutorial.
				if (!is_tutorial_end_now) {
					OpenWebView("", "お知らせ");
				}
			}

			// If no web view was opened, this loop ends at once. Otherwise it holds the sequence
			// until the user closes the panel.
			while(panelInfoWeb.activeInHierarchy) {
				yield return 0;
			}

			// ロード画面を消す.
			loadingObject.SetActive(false);

			// The story only runs while the festa is on and the stored tutorial_no is not -1. A
			// null "ryujin_message_shown" marks a first visit, and setting it to true makes later
			// visits take the second story instead.
			if (user.IsRyujinFesta() && (int)user.Pref["tutorial_no"] != -1) {
				// ホーム遷移時のメッセージ
				if (user.Pref["ryujin_message_shown"] == null) {
					// 初めての時
					MonoSingleton<StoryManager>.instance.MakeStory("SO:H0001");
					user.Pref["ryujin_message_shown"] = true;
					user.SavePref();
					// The one-second pause gives the story time to start before the fairy-dialog
					// wait below checks whether it is active.
					yield return new WaitForSeconds(1);
				} else {
					// 二回目以降
					MonoSingleton<StoryManager>.instance.MakeStory("SO:H0002");
					yield return new WaitForSeconds(1);
				}
			}

			// フェアリーセリフ
			while (MonoSingletonByName<FairyDialogManager>.Instance.gameObject.activeInHierarchy)
			{
				// Waits for any fairy dialog, such as one opened by the story above, to close
				// before the notice flag is cleared.
				yield return 0;
			}

			// お知らせ表示フラグ解除
			PlayerPrefs.SetBool("is_view_info", false);
			// Flush makes the cleared flag persist, so the notice flow does not repeat on the next
			// entry unless force is passed.
			PlayerPrefs.Flush();
		}
		else
		{
			// ロード画面を消す
			loadingObject.SetActive(false);
		}

		// ホーム表示開始
		panelHome.SetActive(true);

		// 特殊カットイン
		is_special_cutin_play = false;
		// The flag is reset before the cutin runs, so a value left over from an earlier run cannot
		// add the 1.5 s wait further down.
		yield return StartCoroutine(CheckSpecialCutin());

		// 5rocks
		if (!is_goto_pvp && is_disp_5rock) {
			// Ads are only considered when the user is not heading to PvP, is_disp_5rock is set,
			// and at least one of the two placements is available.
			if (FiveRocksUnity.PlacementManager.IsAvailable("Home") || FiveRocksUnity.PlacementManager.IsAvailable("AfterHome")) {
				// The screen is locked while the placement is requested. The 1.5 s wait after a
				// special cutin keeps the ad from cutting into it.
				WindowManager.LockScreen();
				if (is_special_cutin_play) {
					yield return new WaitForSeconds(1.5f);
				}

				// The callbacks are nested, so "AfterHome" is requested only after "Home" reports
				// back, and the Lua hook runs last. UnlockScreen follows the Show call directly,
				// not inside these callbacks.
				FiveRocksUnity.PlacementManager.Show("Home", delegate(bool isWatched) {
					FiveRocksUnity.PlacementManager.Show("AfterHome", delegate(bool isWatched2) {
						ScriptMachine.Instance.ExecuteSafe("Hooks.OnEnterHomeScene");
					});
				});
				WindowManager.UnlockScreen();
			}
		}

		// フッターボタンの表示
		FooterButtonManager.instance.SetFooterEnable();
	}
	#region Unity Methods




	/// <summary>
	/// Runs every frame: the Lua update hook, then a version gate, stamina refresh, the fang dialog
	/// timer or touch effects, URL-scheme polling, and debug keys.
	/// </summary>
	private void Update() {
		// The Lua hook runs only when the script machine is ready and defines
		// Hooks.UpdateInHomeScene, so a missing function is skipped.
		switch (ScriptMachine.Instance.IsUpdateReady) {
		case true:
			if (ScriptMachine.Instance.HasFunction("Hooks.UpdateInHomeScene")) {
				ScriptMachine.Instance.Execute("Hooks.UpdateInHomeScene");
			}
			break;
		}

		// needVersionUp 0 means normal operation. The value 1 shows the update dialog once and
		// moves to 2. Any non-zero value returns here, so the rest of Update stops running for
		// good.
		switch (needVersionUp) {
		case 0:
			break;
		default:
			if (needVersionUp == 1) {
				needVersionUp = 2;
				NativeDialogs.Instance.ShowMessageBox("新バージョン", "新しいバージョンが公開されています。再度ダウンロードしてください。", new [] {"Download"}, false, delegate(string button) {
				Application.OpenURL("http://google.co.jp/");
				Application.Quit();
				});
			}
			return;
		}

		if (UserData.Instance.IsReady) {
			DateTime now = DateTime.Now;
			// The stamina display refreshes whenever the clock has moved since the last stored
			// time.
			if (lastUpdateStaminaInfoAt != now) {
				lastUpdateStaminaInfoAt = now;
				updateStaminaInfo(true);
			}
		}
		if (isClearMode) {
			if (getFangDialog.activeSelf == false) {
				// In clear mode the fang dialog opens once fangDialogWaitDurationTime has passed
				// since fangDialogWaitStartTime. For example, a start of 10 s and a duration of 2
				// s opens it on the first frame after 12 s. Touch effects are skipped in this
				// mode.
				if (fangDialogWaitStartTime + fangDialogWaitDurationTime < Time.time) {
					getFangDialog.SetActive(true);
				}
			}
		} else if (Input.touchCount > 0) { // 画面がタッチ中である場合
			if (Input.GetTouch(0).phase == TouchPhase.Began) {
				makeEffectTouch();
			}
		}
		if (is_check_url_scheme) {
			// Within the window, the "dragonfang" key is polled each frame and loaded once when it
			// appears. After the window ends, polling stops without loading.
			if ((checkUrlSchemeStartTime + checkUrlSchemeDurationTime) > Time.time) {
				if (UnityEngine.PlayerPrefs.HasKey("dragonfang")) {
					UrlSchemeManager.Instance.LoadPlayerPrefs();
					is_check_url_scheme = false;
				}
			} else {
				is_check_url_scheme = false;
			}
		}

		// The G, R/Y and E key handlers are passed to Configure.Condition under "devuser_a".
		Configure.Condition("devuser_a", () => {
			if (Input.GetKeyDown(KeyCode.G)) {
				Configure.Condition("Dev", () => {
					var json = new JObject();
					json["emerald"] = 50;
					MonoAutoSingleton<WebApiManager>.Instance.Request("/user/add", json, delegate (JToken res) {
						UserData.Instance.Emerald = (int)res["emerald"];
					});
				});
				this.gachaPremiumPlay10();
			}
			// 設定とスクリプトの再読み込み
			if (Input.GetKeyDown(KeyCode.R) || Input.GetKeyDown(KeyCode.Y)) {
				try {
					// Reloading the config and all.lua sits inside try/catch, so a broken file is
					// only logged and the frame continues.
					Configure.LoadFromResource("Misc/config_development");
					ScriptMachine.Instance.LoadFile("all.lua");
				} catch (Exception e) {
					Debug.Log(e);
				}
			}
			// イベントガチャ
			if (Input.GetKeyDown(KeyCode.E)) {
				this.PlayEventGachaMulti("EXCHANGE30600:10");
			}
		});

		// The U key handler is passed to Configure.Condition under "devuser_b". It forces a full
		// user refresh.
		Configure.Condition("devuser_b", () => {
			// ユーザ情報の更新
			if (Input.GetKeyDown(KeyCode.U)) {
				this.updateUserAll(true);
			}
		});
	}
	#endregion


	// @lua(s=C)
	public void OpenBeltDialog() {
		updateHeader("ファング確認");
		labelGuide.text = "このファングで出発しますか？";
		panelBeltDialog.GetComponent<PanelBeltDialog>().Show(PanelBeltDialog.SHOW_MODE.MonsterSword_DialogMode);
		// Recording CONFIRM_EQUIP as the back target makes the back action return from the fang
		// confirmation.
		backToScreenNo = SCREEN.CONFIRM_EQUIP;
	}

    /// <summary>
    /// 編成ファングをイベントで指定されたファングに変更する.
    /// </summary>
	public void MakeEventEquipFang(string equip_fang) {
        // equip_fang is a comma-separated list of ids. For example, "12,34" becomes [12,34]. A
        // non-numeric entry makes int.Parse throw before any request is sent.
        var json           = new JObject();
        json["ids"]        = new JArray(
            equip_fang
            .Split(',')
            .Select(n => int.Parse(n))
        );

        MonoAutoSingleton<WebApiManager>.Instance.Request("query/fang_info", json, delegate (JToken result) {
            int i = 0;
            // Server fangs fill equip slots 0, 1, 2 and so on, in the order returned. Each slot is
            // also written into the current equip fang set.
            foreach (var fang in result["fangs"]) {
                // The original fangs are backed up only while EquipBackuped is false. A second
                // event equip therefore keeps the first backup instead of saving the event fangs
                // over it.
                if (!FangBackupData.Instance.EquipBackuped) {
                    FangBackupData.Instance.EquipFangs[i] = UserData.Instance.EquipFangs[i];
                }
                UserData.Instance.EquipFangs[i] = JsonUtil.Deserialize<MonsterFang>(fang);
                UserData.Instance.EquipFangSets[UserData.Instance.CurrentEquipFangSet][i] = JsonUtil.Deserialize<MonsterFang>(fang);
                i++;
            }

            FangBackupData.Instance.EquipBackuped = true;

            // The belt dialog opens only inside the response callback, so it shows the fangs that
            // were just replaced.
            OpenBeltDialog();
        });
    }
    /// <summary>
    /// ゲームへ移動
    /// </summary>
    /// <param name="dungeon_no"></param>
    // @lua(s=C)
	public void GotoDungeon(int dungeon_no, bool is_confirm_fang = true) {
		// Entry point for a dungeon tap. PvP entries leave for their own scene. Otherwise the
		// method shows a story, the belt dialog or the tutorial story, or starts the game directly
		// when is_confirm_fang is false.
		SoundManager.PlaySE("button_home");

		var dungeon_data = StageDataManager.Instance.dungeonDataDict[dungeon_no];

		// Pvp
        if (dungeon_data != null && dungeon_data.description.StartsWith("PVP")) {
			// The PvP stage id is handed over through Unity's PlayerPrefs key "PVPparam" before
			// loading "05_Pvp". target_dungeon_id is not updated on this path.
			int questPvp = dungeon_data.startStageId;
			UnityEngine.PlayerPrefs.SetInt("PVPparam", questPvp);
			SoundManager.StopBGM(0);
			changeScene.gameObject.SetActive(true);
			changeScene.StartLoadScene("05_Pvp", true);
            return;
        }

		target_dungeon_id = dungeon_no;

		if (is_confirm_fang) {
			// "disp_story" holds an id whose story is waiting to be shown. The dungeon story plays
			// when the config forces it or when that id equals this dungeon.
			int last_disp_story = PlayerPrefs.GetInt("disp_story", 0);
			if (last_disp_story != target_dungeon_id) {
				if (PlayerPrefs.GetInt("dungeon_info_" + target_dungeon_id, 0) > 0) {
					last_disp_story = 0;
				}
			}
			if (Configure.GetBool("Home.AlwaysShowDungeonStory", false) || (last_disp_story>0 && last_disp_story == target_dungeon_id)) {
				PlayerPrefs.SetInt("dungeon_info_" + target_dungeon_id, 1);
				PlayerPrefs.SetInt("disp_story", 0);
				PlayerPrefs.Flush();
				// The story id is the dungeon id padded to six digits, so 42 gives "SO:D000042".
				// If MakeStory returns true, the belt dialog opens from its callback and this
				// method returns. If it returns false, the code falls through to the normal path.
				if (MonoSingleton<StoryManager>.instance.MakeStory("SO:D" + string.Format("{0:D6}", target_dungeon_id), () => { MonoSingleton<HomeManager>.instance.OpenBeltDialog(); })) {
					isDispDungeonStory = true;
					return;
				}
			}
			// Tutorial dungeons skip the belt dialog and start their story directly.
			if (dungeon_data.area.kind.StartsWith("TUTORIAL")) {
				// チュートリアルダンジョン名をタップしたときはダンジョンポップアップを出さずにゲームを開始する
				MonoSingleton<StoryManager>.instance.MakeStory("SO:D" + string.Format("{0:D6}", target_dungeon_id));
			} else {
				isDispDungeonStory = false;
				OpenBeltDialog();
			}
		} else {
			Configure.Condition("Lobi.Rec", () => {
				LobiRecManager.Instance.RecordingMode = false;
			});
			// With confirmation off, Lobi recording mode is turned off under the "Lobi.Rec"
			// condition, and the game starts without the belt dialog.
			GotoGame();
		}
	}

	/// <summary>
	/// Starts the run for target_dungeon_id. It checks and deducts stamina, records progress in
	/// PlayerPrefs, hides every home panel and starts nextScene.
	/// </summary>
	public void GotoGame() {
		SoundManager.PlaySE("button_home");
		// スタミナ減らす
		var dungeon_data = StageDataManager.Instance.dungeonDataDict[target_dungeon_id];
		int stamina = dungeon_data.stamina;
		var event_dungeon = PellevoLib.CS.Singleton<UserData>.Instance.FindEnabledEventDungeon(dungeon_data.area.areaId);
		if (event_dungeon != null) {
			// An enabled event dungeon scales the cost by StaminaRate in tenths, using integer
			// division. For example, cost 10 at rate 5 gives 5, and cost 3 at rate 5 gives 15/10 =
			// 1.
			stamina = stamina * event_dungeon.StaminaRate / 10;
		}
		if (!isTutorial) {
			// A cost above StaminaMax can never be paid, so it gets its own dialog. That check
			// comes before the check against current stamina.
			if (PellevoLib.CS.Singleton<UserData>.Instance.StaminaMax < stamina) {
				OpenNoStaminaMaxDialog();
				return;
			}
			if (PellevoLib.CS.Singleton<UserData>.Instance.StaminaNow < stamina) {
				OpenNoStaminaDialog();
				return;
			}
			user.Stamina -= stamina;
		}

		// エリアの状態を冒険中にする
		int area_no = StageDataManager.Instance.dungeonDataDict[target_dungeon_id].area.areaId;
		if (!TutorialController.isTutorial) {
			// area_info_ 2 marks the area as in adventure. The value 1 is written when the area
			// story is shown.
			PlayerPrefs.SetInt("area_info_" + area_no, 2);
		}
		// dungeon_info_ is only raised to 2, never lowered, so a dungeon that was already entered
		// keeps its state.
		if (PlayerPrefs.GetInt("dungeon_info_" + target_dungeon_id, 0) < 2) {
			PlayerPrefs.SetInt("dungeon_info_" + target_dungeon_id, 2);
		}
		PlayerPrefs.SetInt("dungeon_id", target_dungeon_id);
		PlayerPrefs.Flush();

		// ホーム画面を消す
		panelHome.SetActive(false);
		panelBanner.SetActive(false);
		panelDungeonSelect.SetActive(false);
		panelEventSelect.SetActive(false);
		panelTutorialSelect.SetActive(false);
		panelDifficultySelect.SetActive(false);
		panelShop.SetActive(false);
		panelOption.SetActive(false);
		panelGacha.SetActive(false);
		panelBeltDialog.GetComponent<PanelBeltDialog>().Hide();

		buttonPresent.transform.parent.gameObject.SetActive(false);
		buttonTutorialList.gameObject.SetActive(false);
		SoundManager.StopBGM(0);
		windowBack.StartFadeOut();

		FooterButtonManager.instance.SetFooterDisable();
		// Footer input is disabled before the coroutine, so the user cannot switch tabs during the
		// transition.
		StartCoroutine(nextScene());
	}

	/// <summary>
	/// Plays a start message and the loading screen, then asks the server to start the dungeon and
	/// loads the game scene from the response.
	/// </summary>
	private IEnumerator nextScene() {
		disableClickHome = true;

		updateHeader("");
		labelGuide.text = "";

		// 妖精話者を一旦オフ
		fairyDialog.IsOpenTutorial = false;

		// 開始メッセージの選択
		string base_msg = "Start:F000";
		// Message choice: F000 by default, F004 when voice volume is 0, and FT10 in any tutorial,
		// which overrides both.
		if (SoundManager.Instance.VolumeVoice == 0.0f) {
			base_msg = "Start:F004";
		}
		if (TutorialController.isTutorial) {
			base_msg = "Start:FT10";
			yield return new WaitForSeconds(.5f);
		}

		// 表示前に、初回チュートリアルかの判定

		if (TutorialController.isTutorial && TutorialController.tutorialNo == 0) {
			// １回目のチュートリアルではダイアログを制する
			panelLoading.transform.FindChild("Sprite(WhiteBack)").GetComponent<TweenAlpha>().delay = 0;
			// The first tutorial (number 0) skips the fairy message and shows the loading panel
			// right away, with no fade delay.
			panelLoading.SetActive(true);
			yield return new WaitForSeconds(0.5f);
		} else {
			fairyDialog.ClearMessage();
			fairyDialog.AddMessage(StringManager.GetString(base_msg));
			fairyDialog.Play();
			// Waits for the fairy script to finish before the loading panel appears.
			while (fairyDialog.IsEndScript == false) {
				yield return 0;
			}

			panelLoading.SetActive(true);
			yield return new WaitForSeconds(2.5f);

			yield return 0;
		}

		var req = new JObject();
		req["dungeon_id"] = target_dungeon_id;
		MonoAutoSingleton<WebApiManager>.Instance.Request("game/start", req, delegate (JToken res) {
			// start 時点でスタミナ情報を上書き
			var last = System.DateTime.Parse((string)res["last_stamina_changed_at"]);
			var now = System.DateTime.Parse((string)res["now"]);

			user.Stamina = (int)res["stamina"];
			// Stamina time is rebuilt from the server's elapsed time, not its clock. If the server
			// says 30 s passed since the last change, the local time is set to now minus 30 s, so
			// a device clock offset does not shift recovery.
			user.LastStaminaChangedAt = DateTime.Now - (now - last);

			// ゲーム用のデータを設定
			var param = PellevoLib.CS.Singleton<GameManagerParam>.Instance;
			param.StageDropFangs = JsonUtil.Deserialize<List<StageDropFang>>(res["drop_fangs"]);
			// A missing "dungeon_start_uuid" becomes an empty string instead of failing.
			param.DungeonStartUuid = res.GetOrDefault<string>("dungeon_start_uuid", string.Empty);
			// 保存
			DungeonInData.WriteData(target_dungeon_id);

			changeScene.gameObject.SetActive(true);
			// The scene change happens only inside the response callback, so the game never loads
			// without a successful start.
			changeScene.StartLoadScene("03_Game", true);
		});
	}


	// @lua(s=C)
	/// <summary>
	/// 編成選択に更新
	/// </summary>
	public void OpenAreaSelect() {

		// Shows the normal area list. When the monster box is full it shows the capacity error
		// instead and leaves the panel closed.
		updateUserAll(false);

		updateHeader("ノーマル選択");
        SetBackButton(false);
        informationManager.gameObject.SetActive(false);
        labelGuide.text = "探検するエリアを選択して下さい";

		// 最大数なら、プレゼントを捨てるか古いファングを捨てるか選ぶ.
		if (PellevoLib.CS.Singleton<UserData>.Instance.Fangs.Count >= PellevoLib.CS.Singleton<UserData>.Instance.MonsterBoxMax) {
			// With fangs at or above MonsterBoxMax, the capacity dialog replaces the area list.
			OpenDialogLotsMaxError(false);
			return ;
		}

		panelDungeonSelect.SetActive(true);
		panelDungeonSelect.GetComponent<TweenPosition>().PlayForward();
		panelEventSelect.SetActive(false);

		windowBack.StartFadeIn();

		if (isTutorial) {
			clearTutorialFilter();
			StartCoroutine(dispTutorialMessage11());
		}
		backToScreenNo = SCREEN.SELECT_DUNGEON_NORMAL;

		lastSelectEvent = false;

		// is_open_event_direct jumps straight on to the event list. Otherwise a pending
		// auto_open_area_id opens that area after 0.3 s, giving the slide-in time to play.
		if (is_open_event_direct) {
			OpenEventSelect();
		} else if (auto_open_area_id > 0) {
			Invoke("OpenDungeonSelectAuto", 0.3f);
		}

	}

	/// <summary>
	/// ダンジョン選択（自動）
	/// </summary>
	public void OpenDungeonSelectAuto() {
		// Clears auto_open_area_id after use, so the automatic open happens only once.
		OpenDungeonSelect(auto_open_area_id);
		auto_open_area_id = 0;
	}

	// @lua(s=C)
	public void OpenEventSelectFiveRock() {
		FiveRocksUnity.FiveRocks.TrackEvent("button", "event_select");
	}
	/// <summary>
	/// Slides the dungeon panel out and the event panel in, delayed 0.3 s. is_open_event_direct is
	/// then set to true, so a later OpenAreaSelect returns to the event list.
	/// </summary>
	public void OpenEventSelect() {

		updateUserAll(false);

		updateHeader("イベント選択");
        SetBackButton(false);
        informationManager.gameObject.SetActive(false);
        labelGuide.text = "挑戦するイベントを選択して下さい";

		panelDungeonSelect.GetComponent<MoveEndClose>().isClose = true;
		panelDungeonSelect.GetComponent<TweenPosition>().delay = 0;
		panelDungeonSelect.GetComponent<TweenPosition>().PlayReverse();
		panelEventSelect.SetActive(true);
		panelEventSelect.GetComponent<TweenPosition>().delay = 0.3f;
		panelEventSelect.GetComponent<TweenPosition>().PlayForward();

		lastSelectEvent = true;

		if (auto_open_area_id > 0) {
			Invoke("OpenDungeonSelectAuto", 0.3f);
		} else if(is_open_event_direct == false) {
			// The sound plays only on a manual switch, not on an auto-open or a direct jump.
			SoundManager.PlaySE("button_home");
		}
		is_open_event_direct = true;
	}
	public void SwitchDungeonSelectFiveRock() {
		FiveRocksUnity.FiveRocks.TrackEvent("button", "dungeon_select");
	}
	/// <summary>
	/// Reverses OpenEventSelect. It clears is_open_event_direct so the area list stays on normal
	/// dungeons.
	/// </summary>
	public void SwitchDungeonSelect() {
		updateHeader("ノーマル選択");
		SetBackButton(false);
		informationManager.gameObject.SetActive(false);
		labelGuide.text = "探検するエリアを選択して下さい";

		panelEventSelect.GetComponent<MoveEndClose>().isClose = true;
		panelEventSelect.GetComponent<TweenPosition>().delay = 0;
		panelEventSelect.GetComponent<TweenPosition>().PlayReverse();
		panelDungeonSelect.SetActive(true);
		panelDungeonSelect.GetComponent<TweenPosition>().delay = 0.3f;
		panelDungeonSelect.GetComponent<TweenPosition>().PlayForward();
		SoundManager.PlaySE("button_home");

		lastSelectEvent = false;
		is_open_event_direct = false;
	}

	/// <summary>
	/// チュートリアルボタンを押して一覧を開くとき
	/// </summary>
	public void StartTutorial0() {
		// 選択表示をしないでチュートリアル
		TutorialController.Start(0);
	}

	/// <summary>
	/// オプションを開いてチュートリアル制御
	/// </summary>
	public void OpenTutorialSelectByOption() {
		// The footer is disabled while the tutorial list from options is open. CloseTutorialOption
		// enables it again.
		FooterButtonManager.instance.SetFooterDisable();
		CloseDialog();
		OpenTutorialSelect();

		// Androidの戻るキーで閉じられるようにする
		AndroidBackKeyManager.Push(this.gameObject, "CloseTutorialOption");
	}

	/// <summary>
	/// オプションで開いたチュートリアルを戻す処理
	/// </summary>
	public void CloseTutorialOption() {
		// Returns to the options tab and pops the Android back-key entry pushed by
		// OpenTutorialSelectByOption.
		FooterButtonManager.instance.SetFooterEnable();
		OnPushButtonGotoOption();
		AndroidBackKeyManager.Pop();
	}

	/// <summary>
	/// チュートリアル一覧を表示するボタンからの時
	/// </summary>
	public void OpenTutorialSelectByButton() {
		OpenTutorialSelect();
	}

	/// <summary>
	/// Shows the tutorial list. Its back target is the normal dungeon select.
	/// </summary>
	public void OpenTutorialSelect(bool hide_back = false) {

		informationManager.gameObject.SetActive(false);
		updateHeader("ダンジョン選択");
		SetBackButton(true);
        informationManager.gameObject.SetActive(false);
        labelGuide.text = "チュートリアルを選択して下さい";

		panelTutorialSelect.SetActive(true);
		panelTutorialSelect.GetComponent<TweenPosition>().PlayForward();
		SoundManager.PlaySE("button_home");

		windowBack.StartFadeIn();

		backToScreenNo = SCREEN.SELECT_DUNGEON_NORMAL;
	}

	/// <summary>
	/// Records tutorial progress in the user pref "tutorial_no" and sends analytics events. The
	/// reported number is tutorialNo + 1.
	/// </summary>
	public void ClearTutorial() {
		// 初めてクリアしたチュートリアルなら進捗を記録する.
		if ((int)PellevoLib.CS.Singleton<UserData>.Instance.Pref["tutorial_no"] < TutorialController.tutorialNo) {
			FiveRocksUnity.FiveRocks.TrackEvent("tutorial", "end", (TutorialController.tutorialNo + 1).ToString());
			PellevoLib.CS.Singleton<UserData>.Instance.Pref["tutorial_no"] = TutorialController.tutorialNo;
			PellevoLib.CS.Singleton<UserData>.Instance.SavePref();

			// 新規ユーザならチュートリアルを終わったと記録.
			if (PlayerPrefs.GetBool("firstStarting", false)) {
				FiveRocksUnity.FiveRocks.TrackEvent("firststart", "end", (TutorialController.tutorialNo + 1).ToString());
			}
		} else {
			FiveRocksUnity.FiveRocks.TrackEvent("tutorial", "end", (TutorialController.tutorialNo + 1).ToString(), "already");

			// On a repeated clear, the firstStarting flag is cleared, so the first-start event is
			// no longer reported.
			if (PlayerPrefs.GetBool("firstStarting", false)) {
				// 新規さんはPrefをはずしておく.
				PlayerPrefs.SetBool("firstStarting", false);
				PlayerPrefs.Flush();
			}
		}
	}

	// -- ダンジョン選択

	// @lua(s=C)
	public void OpenDungeonSelect(int area_no) {
		// エリアID保持
		PlayerPrefs.SetInt("area_no", area_no);
		// The chosen area is saved at once so it survives a restart.
		PlayerPrefs.Flush();

		int last_disp_story = PlayerPrefs.GetInt("disp_story", 0);
		// A pending "disp_story" for a different area is dropped when this area was already
		// visited. This matters for values above 10000, which would otherwise force the story
		// below.
		if (last_disp_story != area_no) {
			if (PlayerPrefs.GetInt("area_info_" + area_no, 0) > 0) {
				last_disp_story = 0;
			}
		}
		if (Configure.GetBool("Home.AlwaysShowAreaStory", false) || (last_disp_story>0 && last_disp_story == area_no)||(last_disp_story>10000)) {
			PlayerPrefs.SetInt("area_info_" + area_no, 1);
			PlayerPrefs.SetInt("disp_story", 0);
			PlayerPrefs.Flush();
			// The area id is padded to six digits, so 7 gives "SO:A000007". The difficulty panel
			// opens from the story callback, or right away when no story is made.
			if(MonoSingleton<StoryManager>.instance.MakeStory("SO:A" + string.Format("{0:D6}", area_no), () => { MonoSingleton<HomeManager>.instance.OpenDungeonSelect(); })) {
				isDispDungeonStory = false;
			} else {
				OpenDungeonSelect();
			}
		} else {
			OpenDungeonSelect();
		}
	}

	/// <summary>
	/// Slides out whichever select panel is active and brings in the difficulty panel after 0.3 s.
	/// It does nothing while options are open.
	/// </summary>
	public void OpenDungeonSelect() {
		// オプション開いてるときは何もしない
		if (panelOption.activeInHierarchy) {
			return;
		}

		updateHeader("ダンジョン選択");
		SetBackButton(true);
        informationManager.gameObject.SetActive(false);
        labelGuide.text = "探検するダンジョンを選択して下さい";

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

		panelDifficultySelect.SetActive(true);
		panelDifficultySelect.GetComponent<TweenPosition>().delay = 0.3f;
		panelDifficultySelect.GetComponent<TweenPosition>().PlayForward();
		SoundManager.PlaySE("button_home");

		backToScreenNo = SCREEN.SELECT_DIFFICULTY;
	}

	/// <summary>
	/// Returns from difficulty select to the normal area list, mirroring OpenDungeonSelect.
	/// </summary>
	public void BackToAreaSelect() {

		updateHeader("ノーマル選択");
		SetBackButton(false);
		informationManager.gameObject.SetActive(false);
		labelGuide.text = "探検するエリアを選択して下さい";

		panelDifficultySelect.GetComponent<MoveEndClose>().isClose = true;
		panelDifficultySelect.GetComponent<TweenPosition>().delay = 0;
		panelDifficultySelect.GetComponent<TweenPosition>().PlayReverse();
		panelDungeonSelect.SetActive(true);
		panelDungeonSelect.GetComponent<TweenPosition>().delay = 0.3f;
		panelDungeonSelect.GetComponent<TweenPosition>().PlayForward();

		backToScreenNo = SCREEN.SELECT_DUNGEON_NORMAL;
	}
	/// <summary>
	/// Returns from difficulty select to the event list and marks events as the last selection.
	/// </summary>
	public void BackToEventSelect() {

		updateHeader("イベント選択");
		SetBackButton(false);
		informationManager.gameObject.SetActive(false);
		labelGuide.text = "挑戦するイベントを選択して下さい";

		panelDifficultySelect.GetComponent<MoveEndClose>().isClose = true;
		panelDifficultySelect.GetComponent<TweenPosition>().delay = 0;
		panelDifficultySelect.GetComponent<TweenPosition>().PlayReverse();
		panelEventSelect.SetActive(true);
		panelEventSelect.GetComponent<TweenPosition>().delay = 0.3f;
		panelEventSelect.GetComponent<TweenPosition>().PlayForward();
		backToScreenNo = SCREEN.SELECT_DUNGEON_NORMAL;
		SoundManager.PlaySE("button_home");

		lastSelectEvent = true;
	}
	/// <summary>
	/// ベルト選択を消して、難易度選択に戻す。
	/// </summary>
	public void CloseBeltDialog() {
		// Only the guide text, back target and sound are reset here. The belt panel is not hidden
		// by this method.
		labelGuide.text = "探検するダンジョンを選択して下さい";
		backToScreenNo = SCREEN.SELECT_DIFFICULTY;
		SoundManager.PlaySE("button_on");
	}

	// ガチャ選択 -------------------------------
	public void OpenShop() {

		updateHeader("ショップ");
		SetBackButton(false);
		informationManager.gameObject.SetActive(false);
		labelGuide.text = "行いたい事を選んで下さい";

		panelShop.SetActive(true);
		panelShop.GetComponent<TweenPosition>().PlayForward();
		windowBack.StartFadeIn();
		SoundManager.PlaySE("yousei_16_shop");

        // is_auto_emerald is set by GachaToShopEmerald when the shop was closed. It opens the
        // emerald menu once and is then cleared.
        if (is_auto_emerald) {
            _shopManager.OpenEmeraldMenu();
            is_auto_emerald = false;
        }
    }

	// @lua(s=C)
	public void DirectButtonGotoDungeonFiveRock() {
		FiveRocksUnity.FiveRocks.TrackEvent("button", "dungeon_direct");
	}
	public void DirectButtonGotoEventFiveRock() {
		FiveRocksUnity.FiveRocks.TrackEvent("button", "event_direct");
	}
	public void DirectButtonGotoGachaFiveRock() {
		FiveRocksUnity.FiveRocks.TrackEvent("button", "gacha_direct");
	}

	// @lua(s=C)
	/// <summary>
	/// ボタンから切り替える場合は while で待ってパネル表示をする必要ない。
	/// 左右スワイプとか戻るボタンとかからのパターンのメソッドだから。
	/// フッターは左から、ホーム、ダンジョン、ショップ、ガチャ、モンスター、その他でタグ付け。
	/// </summary>
	public void OnPushButtonGotoHome() {
		// Clearing the flag makes the dungeon tab show normal areas. OnPushButtonGotoEvent sets it
		// so OpenAreaSelect jumps to events.
		is_open_event_direct = false;
		FooterButtonManager.instance.OnChangeButton("ButtonSprite(01_Home)");
	}
	public void OnPushButtonGotoDungeon() {
		is_open_event_direct = false;
		FooterButtonManager.instance.OnChangeButton("ButtonSprite(02_Dungeon)");
	}
	public void OnPushButtonGotoEvent() {
		is_open_event_direct = true;
		FooterButtonManager.instance.OnChangeButton("ButtonSprite(02_Dungeon)");
	}
	public void OnPushButtonGotoPvp() {
		FooterButtonManager.instance.OnChangeButton("ButtonSprite(07_Pvp)");
	}
	// ガチャからダンジョンを開いたとき、前の状態が変わるわ
	public void GachaToDungeon() {
		FooterButtonManager.instance.OnChangeButton("ButtonSprite(02_Dungeon)");
	}
	// ガチャからエメラルド購入を開いたとき、前の状態が変わるわ
	public void GachaToShopEmerald() {
		// If the shop is already open, the emerald menu opens now. Otherwise the shop tab is
		// selected, and OpenShop opens the menu through is_auto_emerald.
		if (panelShop.activeSelf) {
			_shopManager.OpenEmeraldMenu();
		} else {
			FooterButtonManager.instance.OnChangeButton("ButtonSprite(04_Shop)");
			is_auto_emerald = true;
		}
	}	
	// ガチャから直接ショップを開いたとき、前の状態が変わるわ
	public void GachaToShop() {
		FooterButtonManager.instance.OnChangeButton("ButtonSprite(04_Shop)");
	}
	// ガチャからファング強化を開いたとき、前の状態ボタンを変えるが、パネルに遷移したりしないわ
	public void GachaToMonster() {
		// OnSelectingButton only changes the selected footer button and does not switch panels.
		FooterButtonManager.instance.OnSelectingButton("ButtonSprite(03_Monster)");
	}
	public void OnPushButtonGotoGacha() {
		FooterButtonManager.instance.OnChangeButton("ButtonSprite(05_Gacha)");
	}
	public void OnPushButtonGotoMonster() {
		FooterButtonManager.instance.OnChangeButton("ButtonSprite(03_Monster)");
	}
	public void OnPushButtonGotoOption() {
		FooterButtonManager.instance.OnChangeButton("ButtonSprite(06_Etc)");
	}

	/// <summary>
	/// Lua から OnActionPlayMovie アクションというやつ。
	/// </summary>
	/// <param name="filename"></param>
	/// <param name="param"></param>
	// @lua(s=C)
	public void OnActionPlayMovie(string filename, string param) {
		// Both movie actions use the same home playback call with the file and parameter
		// unchanged.
		MoviePlayerManager.Instance.PlayForHome(filename, param);
	}
	public void OnActionPlayNativePlayer(string filename, string param) {
		MoviePlayerManager.Instance.PlayForHome(filename, param);
	}

	// @lua(s=C)
	/// <summary>
	/// オプション画面を開く
	/// </summary>
	public void OpenOption() {
		updateHeader("オプション");
		SetBackButton(false);
		informationManager.gameObject.SetActive(false);
		labelGuide.text = "設定したい項目やボタンを選んで下さい";

		// The invite id is shown in upper case, and the user code is turned into a string by
		// concatenation.
		optionInviteLabel.text = UserData.Instance.InviteId.ToUpper();
		optionUserNoLabel.text = "" + UserData.Instance.UserCode;

		panelOption.SetActive(true);
		panelOption.GetComponent<TweenPosition>().PlayForward();
		windowBack.StartFadeIn();
	}

	public void OpenPvp() {
		// The box-capacity check is skipped during the tutorial. The duel-disabled notice is
		// checked before the name check, and PvP only opens with a non-empty name.
		if (!TutorialController.isTutorial && UserData.Instance.Fangs.Count >= UserData.Instance.MonsterBoxMax) {
			OpenDialogLotsMaxError(false);
		} else {
			// 名前未登録なら、先に名前変更してから入る.
			if (UserData.Instance.GetTimeTableContent("duel_disabled") == "true") {
				CommonDialog.Instance.Open("準備中", "デュエルは現在準備中です。\n開催までお待ちください。");
			} else if (string.IsNullOrEmpty(UserData.Instance.Name)) {
				OptionManager.ShowInitName();
			} else {
				WindowManager.PushFrame("Panel(31_PvP)");
			}
		}
	}
}
