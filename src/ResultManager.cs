/*
 * Runs the result screen shown after a dungeon. Awake walks every NGUI root, rewinds and disables
 * each tweener, caches the named UI objects and copies gold, experience, level and fang data out
 * of ResultData. The Start coroutine then loads the Lua scripts, waits for resource binding and
 * the icon managers, and plays the reveal steps one after another: gold count-up, experience
 * count-up, level gauge, clear present, fang icons, optional reward popups, then the Next button.
 * Each step starts a coroutine and polls its finish flag. SkipTouch sets those same flags and
 * writes the final values, so a running coroutine sees its flag after its next yield and exits.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SLua;
using PellevoLib.CS;
using PlacementsHelper = FiveRocksUnity.PlacementManager;

/// <summary>
/// The attribute lets SLua generate bindings so Lua scripts can reach this class.
/// </summary>
[CustomLuaClass]
public class ResultManager : SingletonMonoBehaviour<ResultManager> {
	//
	// Definefs
	//
	private const string LResultUIHeader = "00_Sprite(00_Header)";
	private const string LRresultUIMessage = "01_Sprite(Result)";
	private const string LRresultUIGold = "02_Container(Gold)";
	private const string LRresultUIExp = "03_Container(Exp)";
	private const string LRresultUIExpGauge = "03_Container(Gauge)";
	private const string LRresultUIFang = "04_Container(Fang)";
	private const string LRresultUINextButton = "Button (Next)";
	private const string LRresultUIUploadButton = "Button (Upload)";
	private const string LRresultSpriteGold = "02_Sprite(Gold)";
	private const string LRresultSpriteExp = "03_Sprite(Exp)";
	private const string LRresultSpriteFang = "04_Sprite(Fang)";
	private const string LRresultSpriteBG = "99_Sprite(BG)";
	private const string LRresultLabelMessage = "00_Label(Result)";
	private const string LRresultLabelGold = "02_Label(Gold)";
	private const string LRresultLabelExp = "03_Label(Exp)";
	private const string LRresultLabelLevel = "03_Label(HomeLv)";
	private const string LRresultScrollViewFang = "04_Sprite(ScrollView)";
	private const string LRresultDragScrollViewFang = "04_Sprite(DragScrollView)";
	private const string LRresultMonsterDetailDIalog = "Panel(35_MonsterDetailDIalog)";
	private const string LRresultListFang = "FangIconGrid";

	/// <summary>
	/// Seconds each gold or experience counter takes to run from its start value to its end value,
	/// once the sprite slide-in has finished.
	/// </summary>
	private const float countUpTime = 0.5f; // カウントアップ時間

	/// <summary>
	/// Seconds for a full 0 to 1 sweep of the level gauge; partial fills are scaled, so a fill from
	/// 0.25 to 1 takes 2 × 0.75 = 1.5 s.
	/// </summary>
	private const float levelUpTime = 2f; // レベルアップゲージ増加時間

	private const int column = 2;			// 図鑑スクロール用：横
	private const int row = 5;				// 図鑑スクロール用：縦

	[SerializeField]
	private GameObject _loadingObject;
	[SerializeField]
	private GameObject _startLoadingObject;
	[SerializeField]
	private ChangeSceneSS changeScene;
	[SerializeField]
	private GameObject levelUpObject;		//本当にLexEffectオブジェクトのプレハブ

	/// ---- UIの要素 ---- ///

	private bool finishGold;			// ゴールドの増加結果
	private bool finishExp;				// 経験値の増加結果
	private bool finishExpGauge;		// 経験値ゲージ
	private bool finishPresent;			// プレゼント
	private bool finishFang;			// 魔物牙
	private bool finishNextButton;		// 次へボタン

	/// <summary>
	/// Set when TweenUIExpGauge starts and cleared only at its normal end, together with
	/// finishExpGauge.
	/// </summary>
	private bool activeTweenUIExpGauge;	// 経験値ゲージ

	public GameObject windowAddItem;	// アイテム効果説明ウインドウ
	public UILabel labelItemGold;		// 獲得したゴールド設定
	public UILabel labelItemScale;		// 獲得したうろこ設定
	
	public GameObject DialogGacha10Result;	// 魔物牙詳細ダイアログ

	public GameObject objRecording;

	// UIを乗せているオブジェクト
	private GameObject resultUIHeader;				// ヘッダー
	private GameObject resultUIMessage;				// 結果メッセージ
	private GameObject resultUIGold;				// ゴールド増加結果
	private GameObject resultUIExp;					// 経験値増加結果
	private GameObject resultUIExpGauge;			// 経験値ゲージ
	private GameObject resultUIFang;				// 魔物牙
	private GameObject resultUINextButton;			// 次へボタン
	private GameObject resultUIUploadButton;		// アップロードボタン

	// UIを挙げるための親オブジェクト
	private GameObject resultSpriteGold;
	private GameObject resultSpriteExp;
	private GameObject resultSpriteFang;
	private GameObject resultSpriteBG;

	// 描画のための参照オブジェクト
	private GameObject resultLabelMessage;
	private GameObject resultLabelGold;
	private GameObject resultLabelExp;
	private GameObject resultLabelLevel;
	private GameObject resultScrollViewFang;
	private GameObject resultDragScrollViewFang;
	private GameObject resultMonsterDetailDIalog;
	private GameObject resultListFang;

	// プレイヤー情報
	private string resultStr;

	/// <summary>
	/// Awake sets both start values to zero, so the gold and experience counters always count up
	/// from 0 to the amounts earned.
	/// </summary>
	private int beforeGold = 0;				// 増加する前の所持金
	private int afterGold = 0;				// 増加した後の所持金
	private int beforeExp = 0;				// 増加する前の経験値
	private int afterExp = 0;				// 増加した後の経験値
	/// <summary>
	/// Running experience totals, compared with the level thresholds in HomeLevelHistory to get the
	/// gauge fractions.
	/// </summary>
	private int beforeTotalExp = 0;			// 増加する前の経験値の現在の総量
	private int afterTotalExp = 0;			// 増加した後の経験値の現在の総量
	/// <summary>
	/// Fractions of the current level, between 0 and 1 when the totals fall inside their level;
	/// both stay at 1.0 when there is no level history.
	/// </summary>
	private float beforeExpGauge = 0;		// 増加する前の経験値ゲージ
	private float afterExpGauge = 0;		// 増加した後の経験値ゲージ
	private int beforeLevel = 0;			// 増加する前の場内レベル
	private int afterLevel = 0;				// 増加した後の場内レベル

	/// <summary>
	/// When true, TweenUIPresent opens a dialog and the sequence waits until the player closes it.
	/// </summary>
	private bool dungeonClearPresent;		// ダンジョンクリアプレゼント([true]初クリア [false]初クリアでない)

	private List<MonsterFang> monsterFangs;	// 獲得した魔物牙クラスのリスト

	/// <summary>
	/// Once true, SkipTouch does nothing. TweenUIFang also sets it when the fang reveal begins.
	/// </summary>
	private bool	alreadySkip;			// スキップチェック

	/// <summary>
	/// Holds the most recent level-up popup; TweenUIExpGauge waits until it compares equal to null,
	/// as Unity objects do once destroyed, before showing the next one.
	/// </summary>
	private GameObject effectLevelUp;		// レベルアップエフェクト

	private static Action blo;

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <returns>The instance.</returns>
	public static ResultManager GetInstance() {
		// Returns the singleton instance held by the SingletonMonoBehaviour base.
		return Instance;
	}

	/// <summary>
	/// Starts the tweener.
	/// </summary>
	/// <param name="obj">Object.</param>
	private void StartTweener( GameObject obj ) {
		// Enables only tweeners that are off and does not rewind them, so each one plays from the
		// state ResetTweener left it in.
		if( obj != null ) {
			foreach( UITweener ut in obj.GetComponents<UITweener>() ) {
				if( ut.enabled == false ) {
					ut.enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// Res the start tweener.
	/// </summary>
	/// <param name="obj">Object.</param>
	private void ReStartTweener( GameObject obj ) {
		if( obj != null ) {
			foreach( UITweener ut in obj.GetComponents<UITweener>() ) {
				// Switching to forward and then rewinding puts the tween at its start value, so
				// enabling it replays the whole animation; used to pulse the level label on each
				// level gained.
				ut.PlayForward();
				ut.ResetToBeginning();
				ut.enabled = true;
			}
		}
	}
	/// <summary>
	/// Resets the tweener.
	/// </summary>
	/// <param name="obj">Object.</param>
	private void ResetTweener( GameObject obj ) {
		if( obj != null ) {
			foreach( UITweener ut in obj.GetComponents<UITweener>() ) {
				// Only running tweeners are rewound, but all of them are disabled, so nothing
				// plays until StartTweener enables it.
				if( ut.enabled == true ) {
					ut.PlayForward();
					ut.ResetToBeginning();
				}
				ut.enabled = false;
			}
		}
	}

	/// <summary>
	/// Finishs the tweener.
	/// </summary>
	/// <param name="obj">Object.</param>
	private void FinishTweener( GameObject obj ) {
		if( obj != null ) {
			foreach( UITweener ut in obj.GetComponents<UITweener>() ) {
				// In NGUI, rewinding after switching to reverse samples the tween at its end
				// value, so this snaps each tweener to its finished look and stops it.
				ut.PlayReverse();
				ut.ResetToBeginning();
				ut.enabled = false;
			}
		}
	}

	/// <summary>
	/// Sets the number label.
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="num">Number.</param>
	/// <param name="format">Format.</param>
	private void SetNumLabel( GameObject obj, int num = 0, string format = "N0" ) {
		// Writes to the UILabel components on the object itself, not on its children. With "N0",
		// 12345 becomes "12,345" under cultures that use commas; "D" prints plain digits.
		if( obj != null ) {
			foreach( UILabel ul in obj.GetComponents<UILabel>() ) {
				ul.text = num.ToString( format );
			}
		}
	}

	/// <summary>
	/// Sets the number gauge.
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="num">Number.</param>
	private void SetNumGauge( GameObject obj, float num = 1.0f ) {
		// Sets the value of every UIProgressBar on the object; callers pass fractions from 0 to 1.
		if( obj != null ) {
			foreach( UIProgressBar up in obj.GetComponents<UIProgressBar>() ) {
				up.value = num;
			}
		}
	}

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake() {
		// Visits every transform under every UIRoot, so each tweener in the whole UI is disabled
		// and rewound before Start runs, not only those on cached objects.
		foreach( var root in UIRoot.list ) {
			Util.HierarchyTraversal( root.transform, ( Transform tran ) => {
				// Resetする
				ResetTweener( tran.gameObject );
				//ヘッダー
				if( tran.name == LResultUIHeader ) {
					this.resultUIHeader = tran.gameObject;
					//メッセージ
				} else if( tran.name == LRresultUIMessage ) {
					this.resultUIMessage = tran.gameObject;

					//ゴールド
				} else if( tran.name == LRresultUIGold ) {
					this.resultUIGold = tran.gameObject;

					//経験値
				} else if( tran.name == LRresultUIExp ) {
					resultUIExp = tran.gameObject;

					//経験値ゲージ
				}else if( tran.name == LRresultUIExpGauge ) {
					resultUIExpGauge = tran.gameObject;

					//魔物の牙
				} else if( tran.name == LRresultUIFang ) {
					resultUIFang = tran.gameObject;

					//次へボタン
				} else if( tran.name == LRresultUINextButton ) {
					resultUINextButton = tran.gameObject;

					//アップロードボタン
				} else if( tran.name == LRresultUIUploadButton ) {
					resultUIUploadButton = tran.gameObject;

					//UI要素
				} else if( tran.name == LRresultSpriteGold ) {
					resultSpriteGold = tran.gameObject;

				} else if( tran.name == LRresultSpriteExp ) {
					resultSpriteExp = tran.gameObject;

				} else if( tran.name == LRresultSpriteFang ) {
					resultSpriteFang = tran.gameObject;

				} else if( tran.name == LRresultSpriteBG ) {
					resultSpriteBG = tran.gameObject;

				} else if( tran.name == LRresultLabelMessage ) {
					resultLabelMessage = tran.gameObject;

				} else if( tran.name == LRresultLabelGold ) {
					resultLabelGold = tran.gameObject;
				} else if( tran.name == LRresultLabelExp ) {
					resultLabelExp = tran.gameObject;

				} else if( tran.name == LRresultLabelLevel ) {
					resultLabelLevel = tran.gameObject;
				} else if( tran.name == LRresultDragScrollViewFang ) {
					resultDragScrollViewFang = tran.gameObject;
					
				} else if( tran.name == LRresultScrollViewFang ) {
					resultScrollViewFang = tran.gameObject;

				} else if( tran.name == LRresultMonsterDetailDIalog ) {
					resultMonsterDetailDIalog = tran.gameObject;

				} else if( tran.name == LRresultListFang ) {
					resultListFang = tran.gameObject;

				}
			} );
		}

		// 最終結果メッセージを表示
		StageDataManager.AreaData area = StageDataManager.Instance.dungeonDataDict[ResultData.Instance.DungeonId].area;
		if( area != null ) {
			resultStr = "〜 "+area.areaName+" 〜\n" + StageDataManager.Instance.dungeonDataDict[ResultData.Instance.DungeonId].description;
		}
		// ゴールド設定
		afterGold = ResultData.Instance.Gold;
		beforeGold = 0;
		// 経験値設定
		afterExp = ResultData.Instance.Exp;		
		beforeExp = 0;
		afterTotalExp = ResultData.Instance.ExpAfter;
		beforeTotalExp = ResultData.Instance.ExpBefore;
		// アイテム効果説明欄
		labelItemGold.text = "" + ResultData.Instance.ItemGold + "G";
		labelItemScale.text = "" + ResultData.Instance.Scale + "枚";
		// 経験値設定
		beforeExpGauge = afterExpGauge = 1.0f;
		beforeLevel = afterLevel = 0;
		// The first history entry is the level at the start of the run and the last is the level
		// at its end. The gauge fraction is (total − level floor) / (next threshold − level
		// floor); for example, floor 1000, next 1500 and total 1250 give 0.5.
		if( ResultData.Instance.HomeLevelHistory != null && ResultData.Instance.HomeLevelHistory.Count > 0 ) {
			ResultData.HomeLevel hlBefore = ResultData.Instance.HomeLevelHistory[0];
			beforeExpGauge = (float)( beforeTotalExp - hlBefore.ExpTotal ) / (float)( hlBefore.NextExpTotal - hlBefore.ExpTotal );
			beforeLevel = hlBefore.Level;
			ResultData.HomeLevel hlAfter = ResultData.Instance.HomeLevelHistory[ResultData.Instance.HomeLevelHistory.Count - 1];
			afterExpGauge = (float)( afterTotalExp - hlAfter.ExpTotal ) / (float)( hlAfter.NextExpTotal - hlAfter.ExpTotal );
			afterLevel = hlAfter.Level;
		}

		monsterFangs = ResultData.Instance.Fangs;
		// Before the reveal starts, the labels show zero gold, zero experience and the starting
		// level, and the gauge shows the starting fraction.
		SetNumLabel( resultLabelGold, beforeGold, "N0" );
		SetNumLabel( resultLabelExp, beforeExp, "N0" );
		SetNumGauge( resultUIExpGauge, beforeExpGauge );
		SetNumLabel( resultLabelLevel, beforeLevel ,"D" );

		dungeonClearPresent = ResultData.Instance.DungeonClearPresent;

		base.Awake();
		// WaitForSeconds uses scaled time, so the time scale is set back to normal before the
		// timed sequence in Start runs.
		Time.timeScale = 1;
	}

	// Use this for initialization
	private IEnumerator Start() {
		// Stops sounds still playing from the previous scene before the result jingle.
		SoundManager.StopSE("pinch");
		SoundManager.StopBGM(0);
		// SLuaのUpdateループ停止
		ScriptMachine.Instance.StopUpdate();
		// The scene type is set before all.lua loads, and UpdateReady comes last; Update calls the
		// Lua hook only once IsUpdateReady is true.
		ScriptMachine.SceneType = "Result";
		ScriptMachine.Instance.LoadFile( "all.lua", false );
		ScriptMachine.UpdateReady();

		// The upload button and recording indicator stay hidden until a recording is known to be
		// running.
		resultUIUploadButton.SetActive(false);
		this.objRecording.SetActive(false);

		// While a recording is running, the indicator is shown and the saved BGM, SE and voice
		// volumes are capped at 0.15, 0.3 and 0.3; saved values that are already lower are left as
		// they are.
		Configure.Condition("Lobi.Rec", () => {
			if( LobiRecManager.Instance.IsRecording ) {
				this.objRecording.SetActive(true);
				float volumeBGM = PellevoLib.CS.PlayerPrefs.GetFloat("volumeBGM", 1.0f);
				if(volumeBGM > 0.15f) {
					SoundManager.SetVolumeBGM(0.15f);
				}
				float volumeSE = PellevoLib.CS.PlayerPrefs.GetFloat("volumeSE", 1.0f);
				if(volumeSE > 0.3f) {
					SoundManager.SetVolumeSE(0.3f);
				}
				float volumeVOICE = PellevoLib.CS.PlayerPrefs.GetFloat("volumeVOICE", 1.0f);
				if(volumeVOICE > 0.3f) {
					SoundManager.SetVolumeVOICE(0.3f);
				}
			} 
		} );

		SoundManager.StopBGM(0);
		FileManager.CacheManager.ReleaseWithoutScene( string.Empty );
		// If binding fails, the coroutine ends here and none of the reveal steps below run.
		if( !Managers.BindForResources() ) {
			Debug.Log("データエラー");
			yield break;
		} else {
			bool IsStartBind = false;
			// The lambda captures the local flag, and the loop checks it once per frame until the
			// async bind calls back.
			Managers.Instance.BindForRestAsync( () => { IsStartBind = true; } );
			while( !IsStartBind ) yield return 0;
		}
		SoundManager.Instance.PreloadAsync( Application.loadedLevelName );
		// The fang and map-chip icon managers must exist and finish loading before the fang step
		// builds icons.
		while( FangIconManager.Instance == null || FangIconManager.Instance.isLoad == false) {yield return 0;}
		while( MapChipsIconManager.Instance == null || MapChipsIconManager.Instance.isLoad == false) {yield return 0;}

		SoundManager.PlaySE("clear_dungeon");

		// 入口をローディングから背景へ変更する
		_startLoadingObject.SetActive(false);

		// リザルトメッセージ
		if( !string.IsNullOrEmpty( resultStr ) ) {
			if( resultLabelMessage != null ) {
				UILabel ul = resultLabelMessage.GetComponent<UILabel>();
				ul.text = resultStr;
			}
		}

		{
			/// ---- 背景セットアップ -- ///
			StartTweener( this.resultSpriteBG );
		}
		// Gives the background tween one second before the first counter.
		yield return new WaitForSeconds( 1.0f );
		// In dev autoplay mode 2 the scene change starts at once, while this coroutine keeps
		// running the sequence.
		Configure.Condition("Dev", () => {
			int devType = UnityEngine.PlayerPrefs.GetInt("dev_autoplay_mode");
			if(devType == 2) {
				NextScene();
			}
		});

		{
			// Each block starts its step only if a skip has not already finished it, then polls
			// the flag once per frame.
			if( finishGold == false ) {
				StartCoroutine( TweenUIGold() );
				while( finishGold == false ) {
					yield return 0;
				}
			}
			// The item bonus window fades in after the gold step, whether the step ran or was
			// skipped.
			windowAddItem.GetComponent<TweenAlpha>().PlayForward();
		}
		{
			if( finishExp == false ) {
				StartCoroutine( TweenUIExp() );
				while( finishExp == false ) {
					yield return 0;
				}
			}
		}
		{
			if( finishExpGauge == false ) {
				StartCoroutine( TweenUIExpGauge() );
				// This waits on activeTweenUIExpGauge so the level popups finish before the next
				// step. A skip that makes the coroutine exit early leaves the flag set, so
				// finishExpGauge also ends the wait.
				while( activeTweenUIExpGauge && !finishExpGauge ) {
					yield return 0;
				}
			}
		}
		{
			if( finishPresent == false ) {
				StartCoroutine( TweenUIPresent() );
				while( finishPresent == false ) {
					yield return 0;
				}
			}
		}
		{
			if( finishFang == false ) {
				StartCoroutine( TweenUIFang() );
				while( finishFang == false ) {
					yield return 0;
				}
			}
		}

		// 初回撃墜ダイヤ
		if( 0 < ResultData.Instance.RewardEmerald ) {
			// The emerald popup is not waited on beyond the fixed 2.5 seconds.
			makeEmeraldReward();
			yield return new WaitForSeconds(2.5f);
		}

		// スタック可能アイテム
		GameObject disp_obj = null;
		// The stack-item and mission popups return their objects, and the sequence waits for each
		// one to deactivate before going on.
		if( 0 < ResultData.Instance.StackItemRewardNum ) {
	yield return new WaitForSeconds(1f);
			disp_obj = makeStackItemReward();
			yield return new WaitForSeconds(2.5f);
		}

		if( disp_obj != null ) {
			while( disp_obj.activeSelf ) {
				yield return 0;
			}
		}

		// ミッションクリア
		if( ResultData.Instance.AchievedMissions != null ) {
			// A mission popup appears only when the achieved mission has a positive dungeon id.
			if( 0 < ResultData.Instance.AchievedMissions.DungeonId ) {
				yield return new WaitForSeconds(0.5f);
				disp_obj = makeMissionReward();
				yield return new WaitForSeconds(2.5f);
			}
		}

		// If no mission popup was made, disp_obj still refers to the stack-item popup, which is
		// already inactive, so this wait passes at once.
		if( disp_obj != null ) {
			while( disp_obj.activeSelf ) {
				yield return 0;
			}
		}

		{
			// The Next button is the final step; when it finishes, the Next button is enabled.
			if( finishNextButton == false ) {
				StartCoroutine( TweenUINextButton() );
				while( finishNextButton == false ) {
					yield return 0;
				}
			}
		}
		yield return 0;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update() {
		if( ScriptMachine.Instance.IsUpdateReady ) {
			// Runs the Lua per-frame hook only once the script machine is ready and the function
			// exists.
			if( ScriptMachine.Instance.HasFunction( "Hooks.UpdateInResultScene" ) ) {
				ScriptMachine.Instance.Execute( "Hooks.UpdateInResultScene" );
			}
		}
		// Refreshes the drag collider each frame so it keeps matching the fang scroll widget's
		// size; the implicit bool check skips a missing or destroyed object.
		if( resultDragScrollViewFang ) {
			NGUITools.UpdateWidgetCollider( resultDragScrollViewFang );
		}
	}

	/// <summary>
	/// Plays the sound after the given delay in seconds; it must be started with StartCoroutine.
	/// </summary>
	private IEnumerator playKira( float wait ) {
		yield return new WaitForSeconds( wait );
		SoundManager.PlaySE( "appearDungeon" );
	}

	/// <summary>
	/// Nexts the scene.
	/// </summary>
	public void NextScene() {
		SoundManager.PlaySE("button_on");
		// 集客プラセメント
		PlacementsHelper.Show( ResultData.Instance.PlacementNames, ( result ) => {
			StartCoroutine( nextScene() );
		} );
	}

	/// <summary>
	/// Nexts the scene.
	/// </summary>
	private IEnumerator nextScene() {
		// Shows the loading overlay and resets the time scale before the scene changer loads the
		// home scene.
		_loadingObject.SetActive(true);
		Time.timeScale = 1;
		changeScene.gameObject.SetActive(true);
		changeScene.StartLoadScene( "02_Home", true );
		yield return 0;
	}

	/// <summary>
	/// 画面をタッチするとスキップする
	/// </summary>
	public void SkipTouch() {
		// The first tap snaps the header, message, gold, experience, fang and Next-button tweens
		// to their end and sets every step flag except the present's; running coroutines see their
		// flags after their next yield and stop. The clear-present dialog and the reward popups
		// are not affected.
		if( !alreadySkip ) {

			FinishTweener( resultUIHeader );
			FinishTweener( resultUIMessage );
			FinishTweener( resultUIGold );
			FinishTweener( resultUIExp );
			FinishTweener( resultUIFang );
			FinishTweener( resultUINextButton );

			FinishUIGold();
			FinishUIExp();
			FinishUIExpGauge();
			FinishUIFang();
			FinishUINextButton();
		}
		alreadySkip = true;
	}

	/// <summary>
	/// UIゴールドの終了
	/// </summary>
	private void FinishUIGold() {
		// Snaps the gold sprite, writes the full amount and marks the step done so TweenUIGold
		// exits.
		FinishTweener( resultSpriteGold );
		SetNumLabel( resultLabelGold, afterGold, "N0" );
		finishGold = true;
	}
	/// <summary>
	/// UIレベルの終了
	/// </summary>
	private void FinishUIExp() {
		// Same as FinishUIGold, applied to the experience sprite and counter.
		FinishTweener( resultSpriteExp );
		SetNumLabel( resultLabelExp, afterExp, "N0" );
		finishExp = true;
	}

	/// <summary>
	/// UI経験値ゲージの終了
	/// </summary>
	private void FinishUIExpGauge() {
		// Jumps the label and gauge to their final values; level popups that were already made
		// stay on screen.
		SetNumLabel( resultLabelLevel, afterLevel ,"N0" );
		SetNumGauge( resultUIExpGauge, afterExpGauge );
		finishExpGauge = true;
	}

	/// <summary>
	/// UI魔物牙の終了
	/// </summary>
	private void FinishUIFang() {
		// Builds all the fang icons at once with increasing slot indexes and starts their open
		// animation without waiting for it; an empty list shows the no-fang message instead.
		FinishTweener( resultSpriteFang );
		// 魔物牙の生成
		if( monsterFangs != null ) {
			int loc = 0;
			// 魔物牙
			if( monsterFangs.Count <= 0 ) {
				GameObject obj = Util.UIFindName( "04_Label(NoFangMessage)" );
				if( obj != null ) {
					obj.SetActive( true );
				}

			} else {
				foreach( MonsterFang fang in monsterFangs ) {
					DialogGacha10Result.GetComponent<FangGetResultManager>().MakeResultFangSprite( loc++, fang, false, false );
				}
				DialogGacha10Result.GetComponent<FangGetResultManager>().StartOpenFang();
			}
		}
		finishFang = true;
	}
	private void FinishUINextButton() {
		// Enables the Next button. If a recording is running, it stops capturing, hides the
		// indicator and shows the upload button. It runs both on a skip and at the end of
		// TweenUINextButton.
		UIButton ub = resultUINextButton.GetComponent<UIButton>();
			if( ub != null ) {
				ub.enabled = true;
				Configure.Condition("Lobi.Rec", () => {
					if( LobiRecManager.Instance.IsRecording ) {
						objRecording.SetActive(false);
						LobiRecManager.Instance.StopCapturing();
						resultUIUploadButton.SetActive(true);
					}
				});
			}
		finishNextButton = true;
	}

	/// <summary>
	/// UIのゴールド獲得数を徐々にカウントアップさせる
	/// </summary>
	/// <returns>The UIG old.</returns>
	private IEnumerator TweenUIGold() {
		SoundManager.PlaySE("resultNumber");
		StartTweener( resultSpriteGold );
		// Waits for the delay plus duration of the first tweener on the gold sprite, that is,
		// until the slide-in ends; for example, a delay of 0.2 and a duration of 0.3 wait 0.5 s.
		UITweener ut = resultSpriteGold.GetComponent<UITweener>();
		float dummyTime = ut.delay + ut.duration;
		yield return new WaitForSeconds( dummyTime );
		if( finishGold ) {
			yield break;
		}
		// The local shadows the constant of the same name, which is why the loop reaches the
		// constant through the class name.
		float countUpTime = Time.time;

		while( ( Time.time - countUpTime ) <= ResultManager.countUpTime ) {
			// The elapsed fraction is clamped to 0..1 and the result is truncated to an int; with
			// 1000 gold, 0.25 s into the 0.5 s count the label shows 500.
			float weight = Mathf.Lerp( beforeGold, afterGold, Mathf.Min( Mathf.Max( ( Time.time - countUpTime ) / ResultManager.countUpTime, 0f ), 1f ) );
			int time = (int)weight;
			SetNumLabel( resultLabelGold, time, "N0" );
			yield return 0;
			if( finishGold ) {
				yield break;
			}
		}
		// The last frame of the loop can stop short of the target, so the exact final amount is
		// written here.
		SetNumLabel( resultLabelGold, afterGold, "N0" );
		finishGold = true;
		SoundManager.StopSE("resultNumber");
	}

	/// <summary>
	/// UIレベルを徐々にカウントアップさせる
	/// </summary>
	/// <returns>The UIL evel.</returns>
	private IEnumerator TweenUIExp() {
		// Same timing and count-up as TweenUIGold, applied to the experience label.
		SoundManager.PlaySE("resultNumber");
		StartTweener( resultSpriteExp );
		UITweener ut = resultSpriteExp.GetComponent<UITweener>();
		float dummyTime = ut.delay + ut.duration;
		yield return new WaitForSeconds( dummyTime );
		if( finishExp ) {
			yield break;
		}
		float countUpTime = Time.time;

		while( ( Time.time - countUpTime ) <= ResultManager.countUpTime ) {
			float weight = Mathf.Lerp( beforeExp, afterExp, Mathf.Min( Mathf.Max( ( Time.time - countUpTime ) / ResultManager.countUpTime, 0f ), 1f ) );
			int time = (int)weight;
			SetNumLabel( resultLabelExp, time, "N0" );
			yield return 0;
			if( finishExp ) {
				yield break;
			}
		}
		SetNumLabel( resultLabelExp, afterExp, "N0" );
		finishExp = true;
		SoundManager.StopSE("resultNumber");
	}

	/// <summary>
	/// レベルアップエフェクト
	/// </summary>
	public void makeEffectLevelUp(int before_lv, int after_lv, int stamina, int cost) {
		// Places each popup under this object at its local origin with unit scale and records it
		// in effectLevelUp, replacing the previous reference. Labels read like "Lv. 4".
		Vector3 pos = new Vector3( 0, 0, 0 );
		this.effectLevelUp = Instantiate(this.levelUpObject, pos, Quaternion.identity) as GameObject;
		this.effectLevelUp.transform.parent = this.gameObject.transform;
		this.effectLevelUp.transform.localPosition = pos;
		this.effectLevelUp.transform.localScale = new Vector3(1, 1, 1);
		this.effectLevelUp.GetComponent<LevelUpDialog>().beforeLevel.text = "Lv. " + before_lv;
		this.effectLevelUp.GetComponent<LevelUpDialog>().afterLevel.text = "Lv. " + after_lv;
		this.effectLevelUp.GetComponent<LevelUpDialog>().stamina.text = "" + stamina;
		this.effectLevelUp.GetComponent<LevelUpDialog>().cost.text = "" + cost;
		SoundManager.PlaySE("playerLevelup");
	}

	/// <summary>
	/// UIレベルの経験値ゲージを徐々にカウントアップさせる
	/// </summary>
	/// <returns>The UIL evel.</returns>
	private IEnumerator TweenUIExpGauge() {
		activeTweenUIExpGauge = true;
		// The level-up path fills the gauge to 1 in 2 × (1 − start) seconds, pulses the level
		// label and shows a popup for each level, runs full 2-second sweeps for the levels in
		// between, then fills from 0 to the final fraction.
		if( afterLevel != beforeLevel ) {
			int level = beforeLevel;
			float fillTime = ResultManager.levelUpTime * (1.0f - beforeExpGauge);
			float countTime = Time.time;

			while( ( Time.time - countTime ) <= fillTime ) {
				float exp =  Mathf.Lerp( beforeExpGauge, 1.0f, Mathf.Min( Mathf.Max( ( Time.time - countTime ) / fillTime, 0f ), 1f ) );
				SetNumGauge( resultUIExpGauge, exp );
				yield return 0;
				if( finishExpGauge ) {
					yield break;
				}
			}

			// The first popup takes stamina and cost from the second history entry.
			SetNumLabel( resultLabelLevel, ++level ,"N0" );
			ReStartTweener( resultLabelLevel );
			// レベルアップビジュアル
			ResultData.HomeLevel hl = ResultData.Instance.HomeLevelHistory[1];
			makeEffectLevelUp(this.beforeLevel, level, hl.StaminaMax, hl.CostMax);

			int counter = 1;
			while( level < afterLevel ) {
				fillTime = ResultManager.levelUpTime * 1.0f;
				countTime = Time.time;

				while( ( Time.time - countTime ) <= fillTime ) {
					float exp =  Mathf.Lerp( 0, 1, Mathf.Min( Mathf.Max( ( Time.time - countTime ) / fillTime, 0f ), 1f ) );
					SetNumGauge( resultUIExpGauge, exp );
					yield return 0;
					if( finishExpGauge ) {
						yield break;
					}
				}
				int before_lv = level;
				SetNumLabel( resultLabelLevel, ++level ,"N0" );
				ReStartTweener( resultLabelLevel );

				hl = ResultData.Instance.HomeLevelHistory[counter];
				// Popups are shown one at a time; each new one waits until the previous one is
				// gone.
				while( effectLevelUp != null ) {
					yield return 0;
				}
				makeEffectLevelUp(before_lv, level, hl.StaminaMax, hl.CostMax);
				++counter;
			}

			// Example: starting at level 3 with 0.75 and ending at level 5 with 0.5 takes 0.5 s,
			// then the level 4 popup, a 2 s sweep, the level 5 popup, then 1 s to reach 0.5.
			fillTime = ResultManager.levelUpTime * afterExpGauge;
			countTime = Time.time;

			while( ( Time.time - countTime ) <= fillTime ) {
				float exp =  Mathf.Lerp( 0f, afterExpGauge, Mathf.Min( Mathf.Max( ( Time.time - countTime ) / fillTime, 0f ), 1f ) );
				SetNumGauge( resultUIExpGauge, exp );
				yield return 0;
				if( finishExpGauge ) {
					yield break;
				}
			}
		} else {
			// Without a level change, the gauge moves between the two fractions in 2 ×
			// (difference) seconds; for example, 0.2 to 0.6 takes 0.8 s.
			float fillTime = ResultManager.levelUpTime * ( afterExpGauge - beforeExpGauge );
			float countTime = Time.time;

			while( ( Time.time - countTime ) <= fillTime ) {
				float exp =  Mathf.Lerp( beforeExpGauge, afterExpGauge, Mathf.Min( Mathf.Max( ( Time.time - countTime ) / fillTime, 0f ), 1f ) );
				SetNumGauge( resultUIExpGauge, exp );
				yield return 0;
				if( finishExpGauge ) {
					yield break;
				}
			}
		}
		// Writes the exact final values and waits for the last popup to close before marking the
		// step done.
		SetNumLabel( resultLabelLevel, afterLevel,"N0" );
		SetNumGauge( resultUIExpGauge, afterExpGauge );

		while( effectLevelUp != null ) {
			yield return 0;
		}
		finishExpGauge = true;
		activeTweenUIExpGauge = false;

	}

	/// <summary>
	/// UIのプレゼントの登場
	/// </summary>
	private IEnumerator TweenUIPresent() {
		if( dungeonClearPresent ) {
			// On a first clear, the step stays open until the player closes the localized reward
			// dialog, whose callback sets the flag.
			CommonDialog.Instance.Open( StringManager.GetString( "System:CLEAR_REWARD" ), StringManager.GetString( "System:CLEAR_REWARD_MESSAGE" ), ( int n ) => {
				finishPresent = true;
			}, "閉じる" );
			yield break;
		} else {
			finishPresent = true;
		}
		yield break;
	}

	/// <summary>
	/// UIの魔物牙アイコンの生成と列挙
	/// </summary>
	private IEnumerator TweenUIFang() {
		StartTweener( resultSpriteFang );
		// Waits out the fang sprite slide-in, as the counters do.
		UITweener ut = resultSpriteFang.GetComponent<UITweener>();
		float dummyTime = ut.delay + ut.duration;
		yield return new WaitForSeconds( dummyTime );
		if( finishFang ) {
			yield break;
		}
		// From here on SkipTouch does nothing, so a tap cannot make FinishUIFang build the fang
		// icons a second time.
		alreadySkip = true;

		// 魔物牙の生成
		if( monsterFangs != null ) {
			// 魔物牙
			if( monsterFangs.Count <= 0 ) {
				GameObject obj = Util.UIFindName( "04_Label(NoFangMessage)" );
				if( obj != null ) {
					obj.SetActive( true );
				}
			}else{
				// isFinish is cleared before the icons are built. The step then waits for the open
				// animation, one more slide-in interval, and finally for the fang result manager
				// to report isFinish.
				DialogGacha10Result.GetComponent<FangGetResultManager>().isFinish = false;
				int loc2 = 0;
				foreach( MonsterFang fang in monsterFangs ) {
					DialogGacha10Result.GetComponent<FangGetResultManager>().MakeResultFangSprite( loc2++, fang, false, false );
				}
				DialogGacha10Result.GetComponent<FangGetResultManager>().StartOpenFang();
				while( DialogGacha10Result.GetComponent<FangGetResultManager>().IsFangOpenAnimation() ) {
					yield return 0;
				}

				yield return new WaitForSeconds( dummyTime );
				while( DialogGacha10Result.GetComponent<FangGetResultManager>().isFinish == false ) {
					yield return 0;
				}
			}
		}
		finishFang = true;
	}

	/// <summary>
	/// UINextButtonの表示
	/// </summary>
	private IEnumerator TweenUINextButton() {
		// Enables the button only after its slide-in tween has had time to play.
		StartTweener( resultUINextButton );
		UITweener ut = resultUINextButton.GetComponent<UITweener>();
		float dummyTime = ut.delay + ut.duration;
		yield return new WaitForSeconds( dummyTime );
		{
			FinishUINextButton();
		}
	}

	/// <summary>
	/// 初回クリア時のご褒美、撃墜数報酬
	/// </summary>
	private void makeEmeraldReward() {
		// Load the GameObject "prefab".
		GameObject prefabFirstCleared = (GameObject)Resources.Load("Result/Panel(30_FirstCleared)");
		// The popup goes under this object's grandparent; because reparenting keeps the world
		// transform, its local position and scale are reset afterwards.
		GameObject obj = (GameObject)Instantiate(prefabFirstCleared);
		obj.transform.parent = this.transform.parent.parent;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.SetActive(true);
		SoundManager.PlaySE("playerLevelup");

	}

	/// <summary>
	/// スタック型のアイテム報酬
	/// </summary>
	private GameObject makeStackItemReward() {
		// Load the GameObject "prefab".
		GameObject prefabFirstCleared = (GameObject)Resources.Load("Result/Panel(35_GetStackItem)");
		GameObject obj = (GameObject)Instantiate(prefabFirstCleared);
		obj.transform.parent = this.transform.parent.parent;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.SetActive(true);

		// Hands the item id, reward count, drop count and before/after counts to the popup, which
		// shows them.
		obj.GetComponent<GetStackItemManager>().SetStackItem(
			ResultData.Instance.StackItemId,
			ResultData.Instance.StackItemRewardNum,
			ResultData.Instance.StackItemDropNum,
			ResultData.Instance.StackItemBefore,
			ResultData.Instance.StackItemAfter
			);

		SoundManager.PlaySE("playerLevelup");
		// 次の処理が始まるまで待機させるために、objを返す
		return obj;
	}

	/// <summary>
	/// ミッションクリアの報酬
	/// </summary>
	private GameObject makeMissionReward() {
		// Load the GameObject "prefab".
		GameObject prefabFirstCleared = (GameObject)Resources.Load("Result/Panel(36_MissionCleared)");
		GameObject obj = (GameObject)Instantiate(prefabFirstCleared);
		obj.transform.parent = this.transform.parent.parent;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.SetActive(true);

		// Builds a three-line message from the dungeon description and the achieved mission's
		// text, taken from the dungeon's mission list at the mission index.
		UserData.Mission mission = ResultData.Instance.AchievedMissions;
		StageDataManager.DungeonData wdd = StageDataManager.Instance.dungeonDataDict[mission.DungeonId];
		string missionText = "" +
			wdd.description + "\n" +
				"「" + DfangUtil.MissionJsonToString( wdd.mission_jobject[mission.MissionIdx] ) + "」\n" +
				"を達成した！！";
		string missionReward = "成功報酬をプレゼント！";
		obj.GetComponent<MissionClearManager>().SetMissionInfo(missionText, missionReward);

		SoundManager.PlaySE("playerLevelup");
		// 次の処理が始まるまで待機させるために、objを返す
		return obj;
	}

	/// <summary>
	/// Lobi Uploadへ
	/// </summary>
	public void NextUpload() {
		// Plays the button sound and starts the recording upload.
		Configure.Condition("Lobi.Rec", () => {
			SoundManager.PlaySE("button_on");
			LobiRecManager.Instance.Upload();
		} );
	}

	private void OnGUI() {
		// When the Patch.Android setting is true, draws a one-pixel IMGUI button every GUI pass.
		if (Configure.GetBool ("Patch.Android", false)) {
			GUILayout.Button(".", GUILayout.Width(1), GUILayout.Height(1));
		}
	}
}
