/*
 * Holds the home screen's button handlers, a developer-only debug menu tree, and the entry points
 * that web views and URL schemes call back into. Buttons open dialogs, leave for the external
 * community and video services through DfangUtil.OpenOutgoingLink, or push frames with
 * WindowManager. The debug menus are DebugPanel instances whose buttons usually close their own
 * panel and then build the next one. The PvP debug menus share the fields dummies, dummyId and
 * debugPvpDungeonId, so each rebuilt menu shows the latest choices. CalcAutoChangeFang picks the
 * best set of up to three owned fangs that fits the user's cost limit.
 */
using UnityEngine;
using FiveRocksUnity;
using System;
using System.Collections.Generic;
using PellevoLib.CS;
using Newtonsoft.Json.Linq;
using SLua;
using System.Linq;
using Kayac.Lobi.SDK;

public partial class HomeManager : MonoSingleton<HomeManager> {

	/// <summary>
	/// Brute-forces every triple of fang indices and keeps the highest HP+Attack+Defense total
	/// whose summed cost fits user.CostMax. It always returns exactly three entries, with null for
	/// unused slots, sorted so that nulls come last.
	/// </summary>
	System.Collections.Generic.List<MonsterFang> CalcAutoChangeFang()
	{
		int n;
		int maxn;
		int i1, i2, i3;
		int m;
		int p1, p2, p3;
		
		// Only the real fangs are counted here. The two padding entries added below sit at indices
		// maxn and maxn+1.
		maxn = Singleton<UserData>.Instance.Fangs.Count;
		
		List<FangParam> fang_params = new List<FangParam>();
		foreach (MonsterFang fang in Singleton<UserData>.Instance.Fangs)
		{
			FangParam item = new FangParam ();
			item.cost = fang.Cost;
			item.value = fang.Hp + fang.Attack + fang.Defense;
			fang_params.Add (item);
		}
		FangParam empty_fang = new FangParam ();
		empty_fang.cost = 0;
		empty_fang.value = 0;
		// The same zero-cost, zero-value entry is added twice so a combination can hold one or two
		// real fangs. The loop bounds let p2 reach index maxn and p3 reach maxn+1, while p1 always
		// stays on a real fang.
		fang_params.Add (empty_fang);
		fang_params.Add (empty_fang);

		// n is the best total found so far. Because it starts at 0 and the test is strictly
		// greater, a zero-value result leaves i1 at -1, and the first triple found wins a tie.
		n = 0;
		int cost = user.CostMax;
		i1 = -1;
		i2 = -1;
		i3 = -1;
		// Worked example: CostMax 10 and fangs with costs 4, 5, 7 and values 10, 12, 20. The
		// triple (0,1,pad) costs 9 and is worth 22, which beats every other fitting set, such as
		// (2,pad,pad) at 20.
		for (p1 = 0; p1 < maxn; ++p1)
		{
		    for (p2 = p1 + 1; p2 < maxn + 1; ++p2)
		    {
		        for (p3 = p2 + 1; p3 < maxn + 2; ++p3)
		        {
		            if (cost >= fang_params[p1].cost + fang_params[p2].cost + fang_params[p3].cost)
		            {
		                m = fang_params[p1].value + fang_params[p2].value + fang_params[p3].value;
		                if (m > n)
		                {
		                    n = m;
		                    i1 = p1;
		                    i2 = p2;
		                    i3 = p3;
		                }
		            }
		        }
		    }
		}

		List<MonsterFang> result_list = new List<MonsterFang> ();
		if (i1 >= 0)
		{
			result_list.Add (Singleton<UserData>.Instance.Fangs [i1]);
		}
		else
		{
			result_list.Add (null);
		}
		// An index of maxn or above points at a padding entry, so it becomes null rather than
		// being looked up in UserData.
		if (i2 >= 0 && i2 < maxn)
		{
			result_list.Add (Singleton<UserData>.Instance.Fangs [i2]);
		}
		else
		{
			result_list.Add (null);
		}
		if (i3 >= 0 && i3 < maxn)
		{
			result_list.Add (Singleton<UserData>.Instance.Fangs [i3]);
		}
		else
		{
			result_list.Add (null);
		}

		// A null is treated as costing 10000000 so it sorts after every real fang, and the rest
		// are in ascending cost order.
		result_list.Sort (delegate(MonsterFang a, MonsterFang b) {
			int ca = a == null ? 10000000 : a.Cost;
			int cb = b == null ? 10000000 : b.Cost;
			return ca - cb;
		});

		return result_list;
	}

	#region button
	/// <summary>
	/// When disableClickHome is set, the level dialog and the tracking event are both skipped.
	/// </summary>
	public void PushHome()
	{
		// デモでは以下の処理はやらない
		if ( disableClickHome )
		{
			return;
		}
		// Shows the house level, the current exp, and the exp still needed (NextExpTotal minus
		// Exp), each on its own line with a bracketed color tag.
		homeLevelDialog.Number.text = string.Format("[880000]{0}\n[000088]{1}\n[008800]{2}", user.HouseLevel ,user.Exp, (user.NextExpTotal-user.Exp));
		homeLevelDialog.OnOpen ();
		FiveRocks.TrackEvent("button", "house", string.Empty, string.Empty, 1); // ハウス・ボタン専用
	}
	
	public void PushTrophy()
	{
		// デモでは以下の処理はやらない
		if ( disableClickHome )
		{
			return;
		}
		trophyDialog.MaxSoul.text = string.Format("{0}", user.Trophy.Helheim.MaxSoul);
		trophyDialog.OnOpen ();
	}

	public void OpenLobiChatByButton()
	{
		// The community is opened only if the outgoing-link confirmation calls back with true.
		DfangUtil.OpenOutgoingLink((bool ok) => {
			if (ok) {
				OpenOfficialCommunity_android();
			}
		});
	}
	
	/// <summary>
	/// Opens the Lobi app through Android intents when it is installed, and otherwise falls back to
	/// the web category page. This only works on an Android player.
	/// </summary>
	void OpenOfficialCommunity_android()
	{
		using (var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (var ac = up.GetStatic<AndroidJavaObject>("currentActivity"))
		using (var pm = ac.Call<AndroidJavaObject>("getPackageManager")) {
			AndroidJavaObject in_lobi = null;
			// getLaunchIntentForPackage yields null when the package is absent, and a thrown
			// exception is treated the same way, so either leads to the browser fallback.
			try {
				in_lobi = pm.Call<AndroidJavaObject>("getLaunchIntentForPackage", "com.kayac.nakamap");
			} catch (System.Exception) {}
			if (in_lobi == null)
			{
				Application.OpenURL ("https://web.lobi.co/category/" + LobiCategoryId);
			}
			else
			{
				// The launch intent is only used to test whether the app exists, so it is released
				// and a separate VIEW intent with the app's own scheme is started.
				in_lobi.Dispose();
				using (var o = new AndroidJavaObject("android.content.Intent")) 
				using (var Uri = new AndroidJavaClass("android.net.Uri")) {
					o.Call<AndroidJavaObject>("setAction", "android.intent.action.VIEW");
					o.Call<AndroidJavaObject>("setData", Uri.CallStatic<AndroidJavaObject>("parse", "lobi://public_groups_tree?category=" + LobiCategoryId));
					ac.Call("startActivity", o);
				}
			}
		}
	}
	
	public void OpenMissionButton()
	{
		SoundManager.PlaySE("button_home");
		WindowManager.PushFrame("Quest");
	}
	
	public void OpenTips()
	{
		TipsDialog.Instance.OpenRandom( (int n) => { } );
	}
	
	public void OpenLobiMovieByButton()
	{
		// The recording UI opens only after the outgoing-link confirmation succeeds and the
		// "Lobi.Rec" configuration condition runs its callback.
		DfangUtil.OpenOutgoingLink((bool ok) => {
			if (ok) {
				Configure.Condition("Lobi.Rec", () => {
					LobiRecBridge.PresentLobiPlay();
				});
			}
		});
	}
	
	public void OpenDraFanWebView()
	{
		dialogGetEmerald.OnOpen();
	}
	
	#endregion
	
	#region debug

	/// <summary>
	/// The whole menu is built inside the "Dev" Configure.Condition callback, and the panel is kept
	/// in the debugMenu field so that buttons and the DebugMenuStage and DebugMenuScenario methods
	/// can close it.
	/// </summary>
	public void OnDebugPushed()
	{
		Configure.Condition("Dev", () => {
			debugMenu = DebugPanel.Create("デバッグメニュー", GameObject.Find("Camera"));

			// ヒストリ数
			debugMenu.HistoryCount = 5;

			debugMenu.AddButton("ステージ", DebugMenuStage);
			debugMenu.AddButton("ストーリー確認", DebugMenuScenario);

			// 5RocksダイアログをFetch
			debugMenu.AddButton("5Rock確認(Home)", () => {
				PlacementManager.Fetch("Home", true, false);
				debugMenu.Close();
			});
			debugMenu.AddButton("5Rock確認(BeforeTutorial)", () => {
				PlacementManager.Fetch("BeforeTutorial", true, false);
				debugMenu.Close();
			});

			// 既読クリア
			debugMenu.AddButton("ストーリー既読クリア", () => {

				// エリア情報の削除
				foreach (var item in StageDataManager.Instance.areaDataDict.Values)
				{
					// Removes the stored per-area info key for every area, and the story-check
					// flag below, then flushes once so the deletions persist together.
					var area_info_id = "area_info_" + item.areaId;
					if ( PellevoLib.CS.PlayerPrefs.HasKey( area_info_id ) )
					{
						PellevoLib.CS.PlayerPrefs.DeleteKey( area_info_id );
					}
				}
				
				// ストーリー確認用フラグの削除
				var disp_story_id = "disp_story";
				PellevoLib.CS.PlayerPrefs.DeleteKey( disp_story_id );

				PellevoLib.CS.PlayerPrefs.Flush();
				
				debugMenu.Close();
			});

			// スマートビート
			debugMenu.AddButton("SmartBeatチェック", () => {
				GameObject go = null;
				if (go != null) {
					go.SetActive(false);
				}
				debugMenu.Close();
			});
		
			// デュエルガチャ、WebAPI
			debugMenu.AddButton("デュエルガチャテストAPI", () => {
				MonoAutoSingleton<WebApiManager>
					.instance.Request("lot/draw", new JObject{{"kind", "DUEL"}, {"num", 1}}, (JToken res) => {
						// Applies each present in the response to the user data, then refreshes
						// the stamina display.
						var pc = JsonUtil.Deserialize<UserData.PresentCommandResult[]>(res["presents"]);
						foreach (var item in pc) {
							item.UpdateUserData(user);
						}
						updateStaminaInfo(true);
					});
				debugMenu.Close();
			});

			// デュエルガチャ、演出
			debugMenu.AddButton("デュエルガチャテスト演出", () => {
				// The argument uses the "mode:count" form that PlayEventGachaMulti parses.
				MonoSingleton<HomeManager>.Instance.PlayEventGachaMulti("DUEL:10");
				debugMenu.Close();
			});

			// 位置情報
			debugMenu.AddButton("位置情報テスト", () => {
				MonoSingleton<GeolocationTestManager>.instance.gameObject.SetActive(true);
				debugMenu.Close();
			});
			
			// 再生
			debugMenu.AddButton("動画再生テスト", () => {
				OpenUrl("dragonfang:///movie?filename=360x540x1%2Eavi&param=%7B%22isFullScreen%22%3Atrue%7D");
				debugMenu.Close();
			});

			// 開発WEB
			debugMenu.AddButton("開発Web", () => {
				OnPushButtonGotoEvent();
				OpenWebView("http://portal.example/_df_develop_web/", "お知らせ");
				debugMenu.Close();
			});

			// Tapjoy
			debugMenu.AddButton("Tapjoy", () => {
				DebugTapjoyMenu();
				debugMenu.Close();
			});

			// Tapjoyデバッグ表示ON
			debugMenu.AddButton("TapjoyデバッグモードON", () => {
				TapjoyUnity.Tapjoy.SetDebugEnabled(true);
				CommonDialog.Instance.Open2("Tapjoy", "TapjoyのデバッグモードONにしました", null, "はい", "いいえ", null);
				FiveRocks.TrackEvent("test", "debug_mode", null, null, 1);
				debugMenu.Close();

			});

			// オートプレイ
			int now_ap_mode = UnityEngine.PlayerPrefs.GetInt("dev_autoplay_mode");
			debugMenu.AddButton("オートプレイ:" + now_ap_mode, () => {
				// Cycles 0 → 1 → 2 → 0, so from 2 the next stored value is 0. The new value shows
				// the next time the menu is built.
				now_ap_mode++;
				if ( now_ap_mode > 2 ) {
					now_ap_mode = 0;
				}
				UnityEngine.PlayerPrefs.SetInt("dev_autoplay_mode", now_ap_mode);
				debugMenu.Close();
			});

			// PVPダミー選択
			debugMenu.AddButton("PVPダミー選択", () => {
				SelectPvpDummy();
				debugMenu.Close();
			});

			// PVPテスト
			debugMenu.AddButton("PVP", () => {
				DebugPvpMenu();
				debugMenu.Close();
			});

			// 画面テスト
			debugMenu.AddButton("画面テスト", () => {
				DebugFrameMenu();
				debugMenu.Close();
			});

			// サウンドテスト
			debugMenu.AddButton("サウンドテスト", () => {
				DebugSoundMenu();
				debugMenu.Close();
			});

			// ファングをクラフトしてセットしてくれるコマンド
			debugMenu.AddButton("自動ファングセット", () => {
				// Sets both the normal fangs and the duel fangs.
				SetAutoEquipFang();
                SetAutoEquipDuelFang();
				debugMenu.Close();
			});

			// スキルシートログインボーナスのチェック
			debugMenu.AddButton("新ログインボーナス", () => {
				CheckLoginBonusSheet();
				debugMenu.Close();
			});

			debugMenu.AddButton("スペシャルカットイン",() => {
				var menu1 = DebugPanel.Create("Tapjoyテスト", GameObject.Find("Camera"));

				// ヒストリ数
				menu1.HistoryCount = 3;

				foreach (var item in SpecialCutinOption.Dict.Values)
				{
					// Copies the loop value so that each button's lambda opens its own cutin
					// option.
					var opt = item;
					menu1.AddButton(opt.Title,() => {
						SpecialCutin.Open(opt);
						menu1.Close();
					});
				}
				debugMenu.Close();
			});
		});
	}
	
	#region Tapjoyテストメニュー
	/// <summary>
	/// Builds a one-button panel that shows the "OfferWall" placement.
	/// </summary>
	void DebugTapjoyMenu()
	{
		var menu = DebugPanel.Create("Tapjoyテスト", GameObject.Find("Camera"));
		
		// ヒストリ数
		menu.HistoryCount = 5;

		// オファーウォール
		menu.AddButton("オファーウォール", () => {
			PlacementManager.Show("OfferWall", null);
			menu.Close();
		});

	}
	#endregion

	// デバッグ画面メニュー
	void DebugFrameMenu()
	{
		var menu = DebugPanel.Create("画面テスト", GameObject.Find("Camera"));
		
		// ヒストリ数
		menu.HistoryCount = 5;

		// Maps each button label to a frame path passed to WindowManager.PushFrame. The query
		// strings select the debug variants.
		var list = new System.Collections.Generic.Dictionary<string, string>() {
			{ "ヒストリー画面", "/PvpHistory?debug=1" },
			{ "ヒストリー画面(ID指定)", "/PvpHistory?debug=1&query=1" },
			{ "クエスト画面", "/Quest" },
			{ "クエスト画面(デバッグ)", "/Quest?debug=1" },
		};
		foreach (var pair in list) {
			// This copy gives each button's closure its own path.
			var url = pair.Value;
			menu.AddButton("" + pair.Key, () => {
				WindowManager.PushFrame(url);
				menu.Close();
			});
		}
		
	}

	// デバッグ画面メニュー
	void SelectPvpDummy()
	{
		// The panel is created empty and filled with buttons only when the "query/pvp_dummy"
		// response arrives. Choosing one applies a "PVP.FixDummyId=" configuration line.
		var menu = DebugPanel.Create("PvP対戦相手選択", GameObject.Find("Camera"));
		
		// ヒストリ数
		menu.HistoryCount = 5;

		MonoAutoSingleton<WebApiManager>.instance.Request("query/pvp_dummy",
		                                                  null, (JToken res) => {
			foreach (JToken dummy in res["dummies"])
			{
				menu.AddButton("" + dummy["id"] + ":" + dummy["name"], () => {
					Configure.Parse("PVP.FixDummyId=" + dummy["id"]);
					menu.Close();
				});
			}
		});
	}

	// デバッグ画面メニュー
	void DebugPvpMenu()
	{
		// Caches the dummy list in the dummies field before opening the team and stage menu,
		// because that menu and DebugPvpMenu2 read it back from the field.
		MonoAutoSingleton<WebApiManager>.instance.Request("query/pvp_dummy",
		                                                  null, (JToken res) => {
			dummies = res["dummies"];
			
			DebugPvpMenu1();
		});
	}
	
	/// <summary>
	/// Rebuilt from scratch each time a team or stage is chosen, so the labels always reflect the
	/// current dummyId and debugPvpDungeonId values.
	/// </summary>
	void DebugPvpMenu1()
	{
		var menu = DebugPanel.Create("PvP", GameObject.Find("Camera"));
		for (int n = 0; n < 2; ++n)
		{
			// A for-loop variable is shared by every closure, so n2 keeps each team's own index
			// for its button.
			var n2 = n;
			// First throws if no dummy has the stored id, so dummyId must hold at least two ids
			// that appear in the response.
			var dummy = dummies.First(d => (int)d["id"] == dummyId[n2]);
			menu.AddButton("チーム" + (n+1) + ":" + dummy["name"], () => {
				DebugPvpMenu2(n2);
				menu.Close();
			});
		}
		
		var dungeon = StageDataManager.Instance.dungeonDataDict[debugPvpDungeonId];
		menu.AddButton("ステージ:" + dungeon.description, () => {
			var menu1 = DebugPanel.Create("ステージ選択", GameObject.Find("Camera"));
			foreach (var area in StageDataManager.Instance.areaDataDict)
			{
				// Only areas of kind PVP or PVP_DEBUG are offered, and picking a stage stores its
				// id and reopens this menu.
				if (area.Value.kind != "PVP" && area.Value.kind != "PVP_DEBUG") continue;
				foreach (var stage in area.Value.dungeons)
				{
					var stage1 = stage;
					menu1.AddButton("" + stage.id + ":" + stage.description, () => {
						debugPvpDungeonId = stage1.id;
						menu1.Close();
						DebugPvpMenu1();
					});
				}
			}
			menu.Close();
		});

		menu.AddButton("対戦開始", () => {
		    var param = new JObject();
		    // The server receives both chosen dummy ids and the stage id, and returns the battle
		    // history that the Pvp scene replays in Debug mode.
		    param["debug_dummy_ids"] = new JArray(dummyId);
		    param["debug_stage_id"] = debugPvpDungeonId;
		    MonoAutoSingleton<WebApiManager>.instance.Request("pvp/battle", param, (JToken res) => {
		        var param1 = PVPManagerParam.Instance;
		        param1.Mode = PVPManagerParamMode.Debug;
		        param1.History = JsonUtil.Deserialize<PvpHistory>(res["history"]);
				param1.RecordMode = PVPManagerParamRecordMode.None;
		        var cs = MonoSingleton<HomeManager>.instance.changeScene;
		        SoundManager.StopBGM(0);
		        cs.gameObject.SetActive(true);
				cs.StartLoadScene("05_Pvp", true);
		    });
			// The panel closes as soon as the request is sent, before the response arrives.
			menu.Close();
		});
		
		menu.AddButton("100戦開始", () => {
		    var param = new JObject();
		    param["debug_dummy_ids"] = new JArray(dummyId);
		    param["debug_stage_id"] = debugPvpDungeonId;
		    MonoAutoSingleton<WebApiManager>.instance.Request("pvp/battle", param, (JToken res) => {
		        var param1 = PVPManagerParam.Instance;
		        param1.Mode = PVPManagerParamMode.Debug;
		        param1.History = JsonUtil.Deserialize<PvpHistory>(res["history"]);
				param1.RecordMode = PVPManagerParamRecordMode.None;
				// Same as the single battle except that BoutsCount is set to 100 on the shared
				// PVPManagerParam instance.
				param1.BoutsCount = 100;
		        var cs = MonoSingleton<HomeManager>.instance.changeScene;
		        SoundManager.StopBGM(0);
		        cs.gameObject.SetActive(true);
				cs.StartLoadScene("05_Pvp", true);
		    });
			menu.Close();
		});
	}
	
	/// <summary>
	/// num is the team slot (0 or 1) whose dummyId entry the chosen dummy replaces, after which the
	/// PvP menu is rebuilt.
	/// </summary>
	void DebugPvpMenu2(int num)
	{
		var menu = DebugPanel.Create("チーム" + (num + 1), GameObject.Find("Camera"));
		foreach (var dummy in dummies)
		{
			// Dummies with an id above 10000 are left out of the team choices.
			if ((int)dummy["id"] > 10000) continue;
			menu.AddButton("" + dummy["id"] + ":" + dummy["name"], () => {
				dummyId[num] = (int)dummy["id"];
				menu.Close();
				DebugPvpMenu1();
			});
		}
	}

	// デバッグ画面メニュー
	void DebugMenuStage()
	{
		// The main debug menu is closed first, and only areas of kind DEBUG supply stages. Each
		// stage button jumps straight into that dungeon.
		debugMenu.Close();
		var menu = DebugPanel.Create("ステージ選択", GameObject.Find("Camera"));
		
		// ヒストリ数
		menu.HistoryCount = 5;
		
		foreach (var area in StageDataManager.Instance.areaDataDict)
		{
			if (area.Value.kind != "DEBUG") continue;
			foreach (var stage in area.Value.dungeons)
			{
				var stage1 = stage;
				menu.AddButton("" + stage.id + ":" + stage.description, () => {
					GotoDungeon(stage1.id, true);
					menu.Close();
				});
			}
		}
	}
	void DebugMenuScenario()
	{
		debugMenu.Close();
		var menu = DebugPanel.Create("ストーリー確認", GameObject.Find("Camera"));

		// ヒストリ数
		menu.HistoryCount = 5;

		// Lists every key of the Lua global table Story, and each button plays that story with the
		// "SO:" prefix.
		LuaTable LuaStory = ScriptMachine.Instance.luaState.getTable("Story");
		foreach (LuaTable.TablePair tablePair in LuaStory) {
			// A key that is not a string becomes null through the as cast.
			string key = tablePair.key as string;
			menu.AddButton(key, () => {
				StoryManager.Instance.MakeStory("SO:" + key , null);	// ストーリー再生
				menu.Close();
			});
		}	
	}

	/// <summary>
	/// The button label is each entry's Value, which is also the name played. Stop("") is passed an
	/// empty name for the stop-all button.
	/// </summary>
	void DebugSoundMenu()
	{
		var menu = DebugPanel.Create("サウンドテスト", GameObject.Find("Camera"));
		
		menu.AddButton("ボリューム調整", () => {
			menu.Close();
			DebugSoundMenu21();
		});
		menu.AddButton("停止", () => {
			SoundManager.Stop("");
		});
		var list = SoundManager.Instance.GetTestSoundListAll();
		foreach (var pair in list) {
		    var kv = pair;
			menu.AddButton("" + pair.Value, () => {
				SoundManager.Play(kv.Value, 0f);
			});
		}
	}

	/// <summary>
	/// Here the labels are the entry Keys, and selecting one opens the volume menu for that entry's
	/// Value.
	/// </summary>
	void DebugSoundMenu21()
	{
		var menu = DebugPanel.Create("サウンドテスト２", GameObject.Find("Camera"));
		
		menu.AddButton("戻る", () => {
			menu.Close();
			DebugSoundMenu();
		});
		menu.AddButton("停止", () => {
			SoundManager.Stop("");
		});
		
		var list = SoundManager.Instance.GetTestSoundListAll();
		foreach (var pair in list) {
			var kv = pair;
			menu.AddButton("" + pair.Key, () => {
				menu.Close();
				DebugSoundMenu22(kv.Value);
			});
		}
	}
	/// <summary>
	/// Each volume step changes the stored test volume and then stops and replays the sound so the
	/// new level is heard at once. "戻る" returns to the list.
	/// </summary>
	void DebugSoundMenu22(string name)
	{
		var menu = DebugPanel.Create("サウンドテスト２", GameObject.Find("Camera"));

		menu.AddButton("戻る", () => {
			menu.Close();
			DebugSoundMenu21();
		});
		menu.AddButton("" + name, () => {
			SoundManager.Stop(name);
			SoundManager.Play(name, 0f);
		});
		menu.AddButton("up 10", () => {
			SoundManager.Instance.ChangeTestSoundVolue(name, 10);
			SoundManager.Stop(name);
			SoundManager.Play(name, 0f);
		});
		menu.AddButton("up 1", () => {
			SoundManager.Instance.ChangeTestSoundVolue(name, 1);
			SoundManager.Stop(name);
			SoundManager.Play(name, 0f);
		});
		menu.AddButton("down 1", () => {
			SoundManager.Instance.ChangeTestSoundVolue(name, -1);
			SoundManager.Stop(name);
			SoundManager.Play(name, 0f);
		});
		menu.AddButton("down 10", () => {
			SoundManager.Instance.ChangeTestSoundVolue(name, -10);
			SoundManager.Stop(name);
			SoundManager.Play(name, 0f);
		});
	}

	#endregion

	#region 交換所からの通知受付用

	/// <summary>
	/// id is an area id, so it must be a key in areaDataDict or the lookup throws. The exchange
	/// page URL uses that area's exchangeId and the device id.
	/// </summary>
	public void OpenExchangeWebView(int id)
	{
		int n = StageDataManager.Instance.areaDataDict[id].exchangeId;
		OpenWebView (WebApiManager.WEBAPI_URL + "/exchange/list/" + n + "/?device_id=" + WebApiManager.DeviceId, "交換所");
	}

	// イベントガチャ処理呼び出し （励磁交換から呼ばれる）
	public void PlayEventGacha( string mode )
	{
		// The mode is copied into a local only to feed the log inside the "Dev" condition. The web
		// view is closed before the ticket gacha starts.
		var mode1 = mode;
		Configure.Condition("Dev", () => {
			Debug.Log("PlayEventGacha:" + mode1);
		});

		CloseWebView();
		gachaTicketPlay( mode );
	}
	
	// マルチイベントガチャ処理呼び出し （励磁交換から呼ばれる）
	public void PlayEventGachaMulti(string modeandnum)
	{
		var mode1 = modeandnum;
		Configure.Condition("Dev", () => {
			Debug.Log("PlayEventGachaMulti: " + mode1);
		});
		CloseWebView();

		// modeandnum の分割
		string mode = modeandnum.Substring(0, modeandnum.IndexOf(":"));
		string num = modeandnum.Substring(modeandnum.IndexOf(":") + 1);
		int gachaNum = int.Parse(num);
		
		gachaTicketPlayMulti(mode, gachaNum);
	}


	

	/// <summary>
	/// Opens the URL stored in UrlSchemeManager. If the info web panel is open, it clears the
	/// unread-info flag, pops the back-key handler, hides the panel and web view, and restarts
	/// HomeSequence before opening it.
	/// </summary>
	public void ParseUrlScheme()
	{
		// お知らせ画面から飛んでいた場合
		// 情報画面は情報をグレーにしないので、TSTの解放だけする
		if ( panelInfoWeb.activeSelf)
		{
			if ( PellevoLib.CS.PlayerPrefs.GetBool("is_view_info", false) ) {
				PellevoLib.CS.PlayerPrefs.SetBool("is_view_info", false);
				PellevoLib.CS.PlayerPrefs.Flush();
			}

			AndroidBackKeyManager.Pop();

			panelInfoWeb.SetActive(false);
			webView.Hide();
			StartCoroutine(HomeSequence(false));
		}
		OpenUrl(UrlSchemeManager.Instance.Url);
	}
	/// <summary>
	/// Does the same as ParseUrlScheme, but takes the URL from the caller instead of
	/// UrlSchemeManager.
	/// </summary>
	public void GotoUrlScheme(string url)
	{
		// お知らせ画面から飛んでいた場合
		// 情報画面は情報をグレーにしないので、TSTの解放だけする
		if ( panelInfoWeb.activeSelf)
		{
			if ( PellevoLib.CS.PlayerPrefs.GetBool("is_view_info", false) ) {
				PellevoLib.CS.PlayerPrefs.SetBool("is_view_info", false);
				PellevoLib.CS.PlayerPrefs.Flush();
			}

			AndroidBackKeyManager.Pop();

			panelInfoWeb.SetActive(false);
			webView.Hide();
			StartCoroutine(HomeSequence(false));
		}
		OpenUrl(url);
	}

	
	#endregion


}
