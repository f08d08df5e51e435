/*
 * Runs a scripted character dialog on NGUI. Script text is parsed into [target:command:param] tag
 * commands, macros are expanded, an optional default message is appended, and the resulting
 * command list is stepped through frame by frame. Callers reset the manager, feed lines through
 * AddMessage (which also starts loading any ASSET prefabs), optionally register a default message,
 * and then call Play, which builds the command list and sets IsRunning. Each Update runs commands
 * until one shows text or starts something that must finish first. The input handlers set the
 * flags that decide when a finished message advances. Closing, by ForceClose or by disabling the
 * object, plays out the rest of the script for BGM only and destroys the created characters and
 * backgrounds.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;

using UnityEngine;
using UniRx;
using UniLinq;
using RogueLib;

/// <summary>
/// One scene instance is reached through MonoSingletonByName, and all script state lives in this
/// component's fields and its six nested data objects. LongPressTime, declared just below, is how
/// long a press must be held after OnPress before Update's turbo path treats it as a long press.
/// </summary>
public class FairyDialogManager :  MonoSingletonByName<FairyDialogManager>
{

	//==============================
	// プロパティ
	//==============================
	//! [プロパティ] ロングプレスの判定時間
	[Tooltip("ボタン押下から長押し判定する時間")]
	public float LongPressTime = 0.3f;

	/// <summary>
	/// Seconds a finished message waits before auto-skip advances it. The turbo path uses half of
	/// this value, so with 1.0 a held press moves on about every 0.5 seconds.
	/// </summary>
	[Tooltip("自動スキップする余白時間")]
	public float AutoSkipTime = 1.0f;

	//! [プロパティ] カットイン時間
	[Tooltip("カットイン速度")]
	public float TransitionTime = 0.5f;

	/// <summary>
	/// Target of a MESSAGE whose text starts with "OPEN:": the rest of the text goes to this dialog
	/// and the fairy dialog then deactivates itself.
	/// </summary>
	[Tooltip("ダイアログオブジェクト(OPEN:で開く) = アイテム拾った、tipsDialogなど")]
	public TipsDialogManager tipsDialog;

	/// <summary>
	/// Play activates this object if it is inactive, along with the speech object below.
	/// </summary>
	[Tooltip("入力用オブジェクト")]
	public GameObject inputObject;

	[Tooltip("セリフ用オブジェクト")]
	public GameObject serifObject;

	[Tooltip("報酬用オブジェクト")]
	public GameObject rewardObject;

	/// <summary>
	/// Parent of every instantiated character. Characters are found again by child name (the key's
	/// asset name), and all of them are destroyed in OnDisable.
	/// </summary>
	[Tooltip("アバター用オブジェクト")]
	public GameObject avatorContainerObject;

	/// <summary>
	/// Typewriter text renderer. Update reads its IsEnded to tell whether the current message is
	/// still revealing, and calls ViewAll to finish it at once on a tap or long press.
	/// </summary>
	[Tooltip("レンダリングテキストオブジェクト")]
	public NGUITEXT textEngineObject;

	/// <summary>
	/// Dark background behind the dialog. Play shows it according to is_fade, and an ARROW command
	/// hides it so the arrow's target stays visible.
	/// </summary>
	[Tooltip("フェード用背景オブジェクト")]
	public GameObject fadeBackObject;

	/// <summary>
	/// Full-screen sprite whose colour and alpha SetFade and TransFade animate. CloseFade makes it
	/// transparent and hides it.
	/// </summary>
	[Tooltip("フェードオブジェクト")]
	public GameObject fadeObject;

	/// <summary>
	/// Parent of instantiated backgrounds. ActiveBG shows or hides the whole container together
	/// with the chosen background.
	/// </summary>
	[Tooltip("背景画像オブジェクト")]
	public GameObject sceneBackImageObject;

	[Tooltip("吹き出し背景オブジェクト")]
	public GameObject serifBackImageObject;

	/// <summary>
	/// Speech balloon sprite that SetSerifBalloon and SetSerifBalloonEx restyle. Its parent's local
	/// position is also moved by some styles.
	/// </summary>
	[Tooltip("吹き出し背景スプライトオブジェクト")]
	public UISprite serifBackImageSprite;

	/// <summary>
	/// Hidden each time a new message starts. Update shows it again after the message completes,
	/// but only in auto-close mode.
	/// </summary>
	[Tooltip("「次へ」ボタンオブジェクト")]
	public GameObject nextCursorObject;

	/// <summary>
	/// Shown while the auto-skip toggle set by OnDrag is on.
	/// </summary>
	[Tooltip("自動送り中オブジェクト")]
	public GameObject autoSkipMarkObject;

	/// <summary>
	/// Play makes this guide visible only when turbo mode is on.
	/// </summary>
	[Tooltip("ガイドメッセージオブジェクト")]
	public UILabel labelSkipGuide;

	/// <summary>
	/// Play shows this button according to IsCloseButtonMode, and OnPressClose closes the dialog
	/// from it.
	/// </summary>
	[Tooltip("閉じるボタンオブジェクト")]
	public GameObject closeButtonObject;

	/// <summary>
	/// Placed by the ARROW command at the local x and y given in its parameter.
	/// </summary>
	[Tooltip("[チュートリアル用]矢印オブジェクト")]
	public GameObject arrowObject;

	//! [プロパティ] 初期メッセージ
	[Tooltip("初期メッセージ")]
	public string defalutMessage =string.Empty;

	/// <summary>
	/// When true, each drag toggles automatic advancing of finished messages. When false, drags do
	/// nothing.
	/// </summary>
	[NonSerialized]
	public bool IsAutoSkipMode = false;		//! [プロパティ] 自動スキップモード

	/// <summary>
	/// With touch mode off, Update never advances a finished message on a tap or press, only
	/// through auto-skip. A tap on the last message also no longer closes the dialog.
	/// </summary>
	[NonSerialized]
	public bool IsTouchMode = true;			//! [プロパティ] タッチモード(タップ on/off)

	/// <summary>
	/// Enables the long-press fast-forward in Update and the skip guide label that Play shows.
	/// </summary>
	[NonSerialized]
	public bool IsTurboMode = true;			//! [プロパティ] ターボモード

	/// <summary>
	/// Chooses ForceClose's follow-up. When false, HomeManager's end-of-story step runs. When true,
	/// nothing runs unless IsOpenTutorial is also set.
	/// </summary>
	[NonSerialized]
	public bool IsTutorial = true;			//! [プロパティ] チュートリアルかゲームか

	/// <summary>
	/// Only read when IsTutorial is true. It makes ForceClose reopen the tutorial selection on
	/// HomeManager, if one exists.
	/// </summary>
	[NonSerialized]
	public bool IsOpenTutorial = false;		//! [プロパティ] 再チュートリアルかゲームか

	/// <summary>
	/// Choice dialog. While its IsActive is true, Update runs no commands and every input handler
	/// discards the press or tap.
	/// </summary>
	[Tooltip("ダイアログオブジェクト")]
	public FairyDialogManagerSelect dialogObject;


	/// <summary>
	/// Prefabs registered by ASSET commands, keyed by the script's short key names. Update stops at
	/// its first gate while any of them is still loading.
	/// </summary>
	private FairyDialogResourceData	fairyDialogResource = new FairyDialogResourceData();	//! [変数] フェアリーダイアログリソースデータ
	/// <summary>
	/// Parse queue filled by AddMessage and emptied by PreBuildCommand.
	/// </summary>
	private FairyDialogTextData		fairyDialogText = new FairyDialogTextData();			//! [変数] フェアリーダイアログテキストデータ
	/// <summary>
	/// Macro bodies defined by MACRO commands, kept until ResetMessage.
	/// </summary>
	private FairyDialogMacroData	fairyDialogMacro = new FairyDialogMacroData();			//! [変数] フェアリーダイアログマクロデータ
	/// <summary>
	/// Which layer each character or background key is on, its order within the layer, depths and
	/// slot positions.
	/// </summary>
	private FairyDialogStageData	fairyDialogStage = new FairyDialogStageData();			//! [変数] フェアリーダイアログステージデータ
	/// <summary>
	/// Built command list plus program counter that Update and the closing helpers step through.
	/// </summary>
	private FairyDialogScriptData	fairyDialogScript = new FairyDialogScriptData();		//! [変数] フェアリーダイアログスクリプトデータ
	/// <summary>
	/// Choices collected for the selection dialog. OnButton maps a pressed button number back to a
	/// jump label.
	/// </summary>
	private FairyDialogSelectData	fairyDialogSelect = new FairyDialogSelectData();		//! [変数] フェアリーダイアログ選択肢データ

	//============================================================
	// オブジェクト
	//============================================================

										//! [ゲームオブジェクト] パネル 1
	public GameObject Panel_Back;

	/// <summary>
	/// OnEnable sets the depths of these four panels from the parent panel's depth. LOGINBONUS and
	/// ClearMessage move Panel_Back and Panel_Chara.
	/// </summary>
	public GameObject Panel_BG;			//! [ゲームオブジェクト] パネル 2

	public GameObject Panel_Chara;		//! [ゲームオブジェクト] パネル 3

	public GameObject Panel_Front;		//! [ゲームオブジェクト] パネル 4

	//============================================================
	// 変数
	//============================================================
	private bool	useDefaultMessage = false;	//! [変数] デフォルトメッセージ使用フラグ
	/// <summary>
	/// Speed value handed to the text engine for each new message. SPEED commands set it through
	/// SetMessageSpeed, and ResetMessage sets it to 3.
	/// </summary>
	private int		messageSpeed 		= 2;	//! [変数] メッセージ表示速度
	/// <summary>
	/// Line number of the command that last styled the balloon. A message on a different line
	/// resets the balloon to style 0, so a BLN tag only affects messages written on its own line.
	/// </summary>
	private int		ballonLineNo 		= 0;	//! [変数] 吹き出し行番号
	/// <summary>
	/// Replaced in OnEnable by the parent panel's depth. Every panel and character depth is
	/// computed as an offset from it.
	/// </summary>
	private int		basePanelDepth 		= 540;	//! [変数] 基準パネル深度

	/// <summary>
	/// Countdown in seconds, used only while auto-skip is on. It is set when a message finishes
	/// revealing.
	/// </summary>
	private float	pauseEndTimer 		= 0;	//! [変数] 停止時間
	/// <summary>
	/// Time.time after which a held press counts as long. OnPress sets it LongPressTime ahead, and
	/// 0 means no long press is pending.
	/// </summary>
	private float	pressStartTime 		= 0;	//! [変数] プレス開始時間
	/// <summary>
	/// Time.time when the latest tween started by a command ends, 0 when there is none.
	/// FinishEventTime only ever moves it later.
	/// </summary>
	private float	finishEventTime 	= 0;	//! [変数] 終了イベント時間
	/// <summary>
	/// Seconds left of a WAIT command, counted down with Time.deltaTime at the top of Update.
	/// </summary>
	private float	scriptWaitTime 		= 0;	//! [変数] スクリプト中のウェイト時間

	/// <summary>
	/// True from OnPress until the press is released, tapped or cancelled.
	/// </summary>
	private bool	pressFlag 		= false;		//! [変数] プレスフラグ
	/// <summary>
	/// Set when a long press completed the text, so that the release which follows is not also
	/// taken as a tap.
	/// </summary>
	private bool	pressLockFlag 	= false;		//! [変数] プレスロックフラグ
	/// <summary>
	/// One-frame tap signal set by OnRelease, OnTap or OnButton. It is cleared at the very start of
	/// the next Update, whether or not that frame gets far enough to use it.
	/// </summary>
	private bool	touchFlag 		= false;		//! [変数] タッチフラグ
	/// <summary>
	/// Toggled by OnDrag and cleared in OnEnable, so a dialog shown again does not start advancing
	/// on its own.
	/// </summary>
	private bool	autoSkipFlag	= false;		//! [変数] 自動スキップフラグ
	/// <summary>
	/// True once the current message is fully shown and waiting to be advanced. False while a newly
	/// set message is revealing.
	/// </summary>
	private bool	pauseFlag 		= false;		//! [変数] ポーズフラグ

	/// <summary>
	/// Holds Update while a tween started by a command plays. It is released when finishEventTime
	/// has passed, or cleared by Play and OnEnable.
	/// </summary>
	private bool	commandWaitFlag			= false;	//! [変数] コマンド待ちフラグ
	/// <summary>
	/// Lets the first frame after a WAIT or a tween finishes skip the completion and pause checks,
	/// so the script continues without another tap.
	/// </summary>
	private bool	commandWaitThroughFlag	= false;	//! [変数] コマンド待ち通過フラグ
	/// <summary>
	/// Holds Update while a fade coroutine runs. TransFade and CloseFade clear it.
	/// </summary>
	private bool	commandFadeWaitFlag		= false;	//! [変数] コマンドフェード待ちフラグ
	/// <summary>
	/// When false, new messages appear without the fairySerif sound. SE:SERIF toggles it and
	/// ResetMessage turns it back on.
	/// </summary>
	private bool	serifSoundFlag 		= true;		//! [変数] セリフサウンドフラグ

	/// <summary>
	/// Sound name from SE:PLAYWAIT. Update holds while SoundManager reports this sound as playing.
	/// </summary>
	private string scriptWaitSoundName  = string.Empty;			//! [変数] スクリプト中のウェイトサウンド名

	/// <summary>
	/// Blend colours passed by reference to the SpriteStudio colour overrides in SetAvatorShader.
	/// </summary>
	private Color	buf_col_dark	= new Color(0.0f, 0.0f, 0.0f, 0.6f);	//! [変数] 暗め
	private Color	buf_col_light	= new Color(1.0f, 1.0f, 1.0f, 0.3f);	//! [変数] 明るめ

	//============================================================
	// メソッド
	//============================================================

	//============================================================
	// UTILITY
	//============================================================
	//! ゲームオブジェクトのパスだけを取り出す
	public static string GetGameObjectPath(GameObject obj)
	{
		// Walks up the parent chain, putting each name in front. A child C under B under root A
		// gives "/A/B/C".
		string path = "/" + obj.name;
		while (obj.transform.parent != null){
			obj = obj.transform.parent.gameObject;
			path = "/" + obj.name + path;
		}
		return path;
	}


	//============================================================
	// METHOD
	//============================================================

	//========================================
	// 実行中フラグ
	//========================================
	public bool IsRunning
	{
		// Play sets this true, and ForceClose and OnDisable set it false. Update does nothing
		// beyond resource loading while it is false.
		get;
		private set;
	}

	//========================================
	// 閉じるボタン表示フラグ
	//========================================
	public bool IsCloseButtonMode
	{
		// Read only by Play, to show or hide the close button.
		get;
		set;
	}

	//========================================
	// 自動終了フラグ
	//========================================
	public bool IsAutoCloseMode
	{
		// In this mode Update shows the next cursor after each message and closes at the end
		// without waiting for a tap.
		get;
		set;
	}


	//! [プロパティ] 今の文字列番号
	public int NowStringNo
	{
		// Line number of the command the script returned most recently. Update compares it with
		// ballonLineNo to decide whether a message keeps the current balloon style.
		get
		{
			return fairyDialogScript.lineNo;
		}
	}


	//========================================
	// Unity API
	//========================================

	/// <summary>
	/// アップデートフレーム毎
	/// </summary>
	void Update()
	{
		//========================================
		// タッチチェック
		//========================================
		bool TouchChk = touchFlag;
		// Each frame passes a chain of gates: resource loading, running state, WAIT timer, tween
		// end, command wait, open choice dialog, fade, wait-sound, long press, message completion
		// and pause. Only a frame that clears them all ends the script or runs commands. The tap
		// flag is copied and cleared first, so a tap arriving while any gate returns early is lost
		// rather than carried to a later frame.
		touchFlag = false;

		//========================================
		// リソースデータをアップデート
		//========================================
		fairyDialogResource.Update();
		// Resource loading continues even when no script is running. A running script does not
		// move on until every registered prefab has loaded.
		if(fairyDialogResource.IsMustDownload)
			return;

		//========================================
		// 実行中でなければアップデートを止める
		//========================================
		if(IsRunning == false)
			return;

		//========================================
		// スクリプト中のウェイト処理
		//========================================
		if(scriptWaitTime > 0)
		{
			// When the wait runs out, the pause is cleared and the through flag is set. The same
			// frame then goes straight on to the next command instead of waiting for input.
			scriptWaitTime -= Time.deltaTime;
			if(scriptWaitTime > 0)
				return;

			pauseFlag = false;
			commandWaitThroughFlag = true;
		}

		//========================================
		// 終了イベントウェイト
		//========================================
		if(finishEventTime != 0 && finishEventTime < Time.time)
		{
			// Command waits end by time rather than through the tween's onFinished callback. Once
			// the latest recorded end time has passed, the wait is released and the next command
			// runs at once.
			finishEventTime = 0;
			commandWaitFlag = false;
			commandWaitThroughFlag = true;
		}

		//========================================
		// コマンド待機中
		//========================================
		if(commandWaitFlag)
			return;

		//========================================
		// ダイアログ表示中
		//========================================
		if(dialogObject.IsActive)
			return;

		//========================================
		// フェードコマンド待機中
		//========================================
		if(commandFadeWaitFlag)
			return;

		//========================================
		// スクリプト中のウエイトサウンド待ち
		//========================================
		if(scriptWaitSoundName != string.Empty)
		{
			// SetWaitSound only records the name. This gate holds until SoundManager stops
			// reporting that sound as playing, then clears the name so the check is made only
			// once.
			if(SoundManager.IsPlay(scriptWaitSoundName))
				return;
			scriptWaitSoundName = string.Empty;
		}

		//========================================
		// プレス判定
		//========================================
		bool PressChkFlag = false;
		// In turbo mode a press held past LongPressTime completes an unfinished message at once
		// and pushes the next long-press moment AutoSkipTime/2 ahead. With AutoSkipTime 1.0, a
		// held finger completes a message, waits about 0.5 seconds, then advances, and repeats
		// until released.
		if(pressFlag && IsTurboMode && pressStartTime < Time.time)
		{
			if(textEngineObject.IsEnded == false)
			{
				pressLockFlag = true;
				textEngineObject.ViewAll();
				pressStartTime = Time.time + AutoSkipTime/2.0f;
			}
			// Also set when the text had already ended. That lets the pause gate below release the
			// message during this frame.
			PressChkFlag = true;
		}

		//========================================
		// コマンド待ち通過
		//========================================
		if(commandWaitThroughFlag)
		{
			// Consumed after one frame: only the frame right after a wait ends skips the
			// completion and pause checks.
			commandWaitThroughFlag = false;
		}
		else
		{
			//========================================
			// メッセージビューエンドチェック
			//========================================
			if(textEngineObject.text != string.Empty)
			{
				// While the text is still revealing, only a tap in touch mode gets past. It
				// completes the text, and the code below then starts a fresh pause, so one tap
				// reveals the text and a second tap advances.
				if(textEngineObject.IsEnded == false)
				{
					// コマンド表示中にリサイズした場合の対応、開いた瞬間に前回の送り情報を引き継ぐ可能性がある
					if(TouchChk == true && IsTouchMode == true)
					{
						textEngineObject.ViewAll();

						pauseFlag = false;
					}
					else
					{
						return;
					}
				}
			    // In auto-close mode the next cursor, hidden when the message started, reappears
			    // once the text is complete.
			    if (IsAutoCloseMode && nextCursorObject.activeSelf == false)
                {
                    nextCursorObject.SetActive(true);
                }

				//========================================
				// ポーズ中
				//========================================
				if(pauseFlag == false)
				{
					// The frame in which a message completes never advances; it only starts the
					// pause. A long press makes the auto-skip countdown zero, otherwise the
					// countdown is AutoSkipTime.
					pauseFlag = true;
					if(PressChkFlag)
					{
						pauseEndTimer = 0.0f;
					}
					else
					{
						pauseEndTimer = AutoSkipTime;
					}
					return;
				}
			}
			// Leaving the pause needs one of two things. With auto-skip on, the countdown must run
			// out. Otherwise a long press or a tap is needed, and in non-touch mode this branch
			// always returns.
			if(pauseFlag)
			{
				if(autoSkipFlag)
				{
					pauseEndTimer -= Time.deltaTime;
					if(pauseEndTimer > 0)
						return;
				}
				else if (PressChkFlag == false && TouchChk == false || IsTouchMode == false)
				{
					return;
				}
			}
		}

		//========================================
		// エンドチェック
		//========================================
		if((true == textEngineObject.IsEnded) && (fairyDialogScript.IsEnd == true))
		{
            // The script has ended and all text is shown. Close at once in auto-close mode, or on
            // a tap in touch mode; otherwise keep returning so the last message stays up.
            if (IsAutoCloseMode || (IsTouchMode && TouchChk != false))
			{
				ForceClose();
			}
			return;
		}

		//========================================
		// スクリプト中の描画メッセージビューまで回し続ける
		//========================================
		while(fairyDialogScript.IsEnd == false)
		{
			// Runs commands until one leaves something on screen or starts a wait. Each break ends
			// this frame's work, and the gates above decide when the loop runs again. Commands
			// that only change state, such as layer, position or sound settings, fall through, so
			// several of them run in one frame.
			FairyDialogTextData.MessageData.Data param = fairyDialogScript.Get();
			if(param == null)
				break;

			if(param.command == "MESSAGE")
			{
				//========================================
				// ダイアログ表示
				//========================================
				if(param.param.StartsWith("OPEN:"))
				{
					// The text after "OPEN:" goes to the tips dialog. Deactivating this object
					// runs OnDisable, which plays out the rest of the script, so nothing after
					// this command is shown. A MESSAGE with empty text matches neither branch and
					// the loop continues.
					tipsDialog.ClearMessage();
					tipsDialog.AddMessage(param.param.Substring(5));
					tipsDialog.DispMessage();
					tipsDialog.isBackFairy = true;
					this.gameObject.SetActive(false);
					break;
				}

				//========================================
				// 通常の文字列処理
				//========================================
				else if(param.param != string.Empty)
				{
					// The balloon returns to default style 0 unless a BLN on this same line
					// already styled it. Recording the line afterwards makes later messages on
					// this line keep whatever style is now showing.
					if(serifBackImageSprite.gameObject.activeSelf == false || ballonLineNo != NowStringNo)
					{
						// 吹き出しをデフォルトで表示
						SetSerifBalloon("0");
						ballonLineNo = param.lineCount;
					}
					if(serifSoundFlag)
						SoundManager.Play("fairySerif");
					// Resetting pauseFlag and hiding the cursor gives the new text its own reveal
					// and pause. The text is prefixed with a colour tag, which the parser leaves
					// alone because it contains no colon.
					textEngineObject.Speed = messageSpeed;
					// [431C00] デフォルトカラーコード
					textEngineObject.text = "[431C00]" + param.param;
					nextCursorObject.SetActive(false);
					pauseFlag = false;
					break;
				}
			}
			else if(param.command == "BLN")
			{
				//========================================
				// ダイアログスタイル設定[BACKGROUND]
				//========================================
				SetSerifBalloon(param.param);
				ballonLineNo = param.lineCount;
			}
			else if(param.command == "MOVIE")
			{
				//========================================
				// ムービー再生
				//========================================
				MoviePlayerManager.Instance.PlayOneShot(param.param);
			}
			else if(param.command == "ARROW")
			{
				//========================================
				// 矢印表示[X,Y]
				//========================================
				string[] splitLine = param.param.Split(new char[]{','});

				// The parameter must hold two numbers, x and y, separated by a comma. Both parts
				// must parse as numbers for float.Parse, and the position is in the arrow's parent
				// space.
				arrowObject.SetActive(true);
				arrowObject.transform.localPosition = new Vector3(float.Parse(splitLine[0]), float.Parse(splitLine[1]), 0);

				// フェードは暗くしない
				fadeBackObject.SetActive(false);
			}
			else if(param.target == "MESSAGE")
			{
				//========================================
				// メッセージ用パラメータ
				//========================================
				if(param.command == "CLEAR")
				{
					// Reached by tags whose target is MESSAGE. For example [MESSAGE:SPEED:SLOW]
					// parses to target MESSAGE, command SPEED and param SLOW.
					textEngineObject.text = string.Empty;
				}
				else if(param.command == "SPEED")
				{
					SetMessageSpeed(param.param);
				}
			}
			else if(param.target == "BLN")
			{
				//========================================
				// ダイアログスタイル設定[FOREGROUND]
				//========================================
				SetSerifBalloonEx(param.command, param.param);
				ballonLineNo = param.lineCount;
			}
			else if(param.target == "POSITION")
			{
				//========================================
				// 位置設定
				//========================================
				fairyDialogStage.SetPosition(param.command, param.param);
			}
			else if(param.target == "SETPOSITION")
			{
				//========================================
				// 位置上書き
				//========================================
				fairyDialogStage.SetPositionEx(param.command, param.param);
			}
			else if(param.target == "DELETEPOSITION")
			{
				//========================================
				// 位置上書き削除
				//========================================
				fairyDialogStage.DeletePositionEx(param.command);
			}
			else if(param.target == "MOVEPOSITION")
			{
				//========================================
				// アバター動かす
				//========================================
				AvatorMoveEx(param.command, param.param);
				// AvatorMoveEx sets commandWaitFlag when it starts a tween. Stopping here lets the
				// move finish before the next command runs.
				if(commandWaitFlag)
					break;
			}
			else if(param.target == string.Empty && param.param == "LEFT")
			{
				//========================================
				// 指定レイヤーに変更
				//========================================
				fairyDialogStage.SetLayer(param.command, FairyDialogStageData.LAYER_LEFT);
			}
			else if(param.target == string.Empty && param.param == "RIGHT")
			{
				//========================================
				// 指定レイヤーに変更
				//========================================
				fairyDialogStage.SetLayer(param.command, FairyDialogStageData.LAYER_RIGHT);
			}
			else if(param.target == string.Empty && param.param == "BACK")
			{
				//========================================
				// 指定レイヤーに変更
				//========================================
				fairyDialogStage.SetLayer(param.command, FairyDialogStageData.LAYER_BG);
			}
			else if(param.target != string.Empty && param.command == "LEFT")
			{
				//========================================
				// 指定レイヤーに変更
				//========================================
				fairyDialogStage.SetLayer(param.target, FairyDialogStageData.LAYER_LEFT);
			}
			else if(param.target != string.Empty && param.command == "RIGHT")
			{
				//========================================
				// 指定レイヤーに変更
				//========================================
				fairyDialogStage.SetLayer(param.target, FairyDialogStageData.LAYER_RIGHT);
			}
			else if(param.target != string.Empty && param.command == "BACK")
			{
				//========================================
				// 指定レイヤーに変更
				//========================================
				fairyDialogStage.SetLayer(param.target, FairyDialogStageData.LAYER_BG);
			}
			else if(param.command == "UPDATE")
			{
				//========================================
				// 指定レイヤー位置情報更新
				//========================================
				int layer = fairyDialogStage.GetLayerEnum(param.param);
				// GetLayerEnum returns 0 for any name other than LEFT, RIGHT, CENTER or BG. An
				// empty or unknown parameter therefore re-lays out the left, right and centre
				// layers together, and UPDATE always places characters immediately.
				if(layer == 0)
				{
					// 一括
					ResetAvatorPosition(FairyDialogStageData.LAYER_LEFT, true);
					ResetAvatorPosition(FairyDialogStageData.LAYER_RIGHT, true);
					ResetAvatorPosition(FairyDialogStageData.LAYER_CENTER, true);
				}
				else
				{
					// 個別
					ResetAvatorPosition(layer, true);
				}
			}
			else if(param.command == "CHANGE")
			{
				//========================================
				// キャラクターの物理的入れ替え
				//========================================
				int layer = fairyDialogStage.ChangePosition(param.param);
				// ChangePosition swaps two comma-separated keys in the stage order. If re-laying
				// out the returned layer starts tweens, the command wait holds the script until
				// they finish.
				if(ResetAvatorPosition(layer, PressChkFlag))
				{
					commandWaitFlag = true;
					break;
				}
			}
			else if(param.target == "SELECT" || param.command == "TYPE")
			{
				//========================================
				// ダイアログ表示
				//========================================
				if(fairyDialogSelect.Register(param, fairyDialogScript))
				{
					// Register consumes the following MESSAGE (as header) and the SELECT commands.
					// The dialog stays open until OnButton closes it and jumps to the chosen
					// label. When Register returns false, the consumed choices are skipped and the
					// loop goes on.
					dialogObject.Open(fairyDialogSelect);
					break;
				}
			}
			else if(param.command == "CUTIN")
			{
				//========================================
				// アバターカットイン
				//========================================
				string[] splitparam = param.param.Split(new char[]{','});
				// A second value, as in L,0, first moves the character to that index within its
				// layer, so it slides into that slot.
				if(splitparam.Length > 1)
				{
					fairyDialogStage.ChangePosition(param.target, splitparam[1]);
				}

				if(SetCutIn(param.target, splitparam[0], PressChkFlag))
				{
					// When a cut-in tween starts, the whole layer is re-laid out as well and the
					// script waits. A forced step or style "C" places the character and the loop
					// simply continues.
					commandWaitFlag = true;
					ResetAvatorPosition(fairyDialogStage.GetLayer(param.target), PressChkFlag);
					break;
				}
			}
			else if(param.command == "CUTOUT")
			{
				//========================================
				// アバターカットアウト
				//========================================
				if(SetCutOut(param.target, param.param, PressChkFlag))
				{
					// After a cut-out starts, the remaining characters of the layer move to the
					// slots for one fewer character.
					commandWaitFlag = true;
					ResetAvatorPosition(param.target, PressChkFlag);
					break;
				}
			}
			else if(param.command == "OUT")
			{
				//========================================
				// アバター削除
				//========================================
				int layer = SetAvatorOut(param.target);
				// SetAvatorOut returns the layer the character was on, so the remaining ones can
				// be re-laid out. This command ends the frame's loop even when no tween starts.
				if(ResetAvatorPosition(layer, PressChkFlag))
				{
					commandWaitFlag = true;
				}
				break;
			}
			else if(param.command == "TRANSITION")
			{
				//========================================
				// アバター処理
				//========================================
				if(SetAvatorTransition(param.target, param.param, PressChkFlag))
				{
					commandWaitFlag = true;
				}
				//========================================
				// BG処理
				//========================================
				if(SetBGTransition(param.target, param.param, PressChkFlag))
				{
					commandWaitFlag = true;
				}
				if(commandWaitFlag)
					break;
			}
			else if(param.command == "ANIMATION")
			{
				//========================================
				// アバターアニメーション開始
				//========================================
				if(SetAvatorAnimation(param.target, param.param, PressChkFlag))
				{
					commandWaitFlag = true;
					break;
				}
			}
			else if(param.target == "SE")
			{
				//========================================
				// 各サウンドを呼び出し
				//========================================
				if(param.command == "SQUEEZE")
				{
					// Any SE command other than the five named ones is taken as a sound-effect
					// name and played. SetSoundEffect returns false, so it never holds the script.
					SetSoundSqueeze(param.param);
				}
				else if(param.command == "STOP")
				{
					SetSoundStop();
				}
				else if(param.command == "BGM")
				{
					SetBGM(param.param);
				}
				else if(param.command == "PLAYWAIT")
				{
					SetWaitSound(param.param);
				}
				else if(param.command == "SERIF")
				{
					SetSerifSound(param.param);
				}
				else if(SetSoundEffect(param.command, param.param))
				{
					commandWaitFlag = true;
					break;
				}
			}
			else if(param.command == "WAIT")
			{
				//========================================
				// wait command
				//========================================
				float.TryParse(param.param, out scriptWaitTime);
				// The number of seconds comes from the parameter. Text that does not parse leaves
				// the wait at 0, and the script continues in the same frame. A positive wait is
				// counted down at the top of Update.
				if(scriptWaitTime > 0)
					break;
			}
			else if(param.command == "PTN")
			{
				//========================================
				// アバター詳細パターン番号
				//========================================
				if(param.target == string.Empty)
				{
					// Without a target the pattern applies to key C1. The character is created
					// first if needed, then the numbered pattern is shown.
					SetAvator("C1");
					ActiveAvator("C1", param.param,"true");
				}
				else
				{
					SetAvator(param.target);
					ActiveAvator(param.target, param.param, "true");
				}
			}
			else if(param.command == "SHADER")
			{
				//========================================
				// アバターシェーダー
				//========================================
				SetAvatorShader(param.target, param.param);
			}
			else if(param.command == "DEPTH")
			{
				//========================================
				// アバタ深度変更
				//========================================
				fairyDialogStage.SetDepth(param.target, param.param);
				// Stores the depth for the key, then applies base + 20 + that depth to the
				// character's panel.
				SetAvatorDepth(param.target);
			}
			else if(param.target == "FADE")
			{
				//========================================
				// フェード
				//========================================
				if(param.command == "CLOSE")
				{
					// CLOSE ends a fade at once. Any other FADE command starts one, and the break
					// together with commandFadeWaitFlag holds the script until it finishes.
					CloseFade();
				}
				else
				{
					SetFade(param.command, param.param);
					break;
				}
			}
			else if(param.command == "OFF")
			{
				//========================================
				// 表示中のアバターをアクティブオフ
				//========================================
				int layer = fairyDialogStage.GetLayer(param.target);
				// Characters and backgrounds are told apart by their stage layer: a key placed
				// with BACK is treated as a background.
				if(layer == FairyDialogStageData.LAYER_BG)
					ActiveBG(param.target, "false");
				else
					ActiveAvator(param.target, string.Empty, "false");
			}
			else if(param.command == "ON" || param.command == "1")
			{
				//========================================
				// 表示中のアバターをアクティブオン
				//========================================
				int layer = fairyDialogStage.GetLayer(param.target);
				// Turning a background on first destroys any existing instance and creates a new
				// one from its prefab, then activates it.
				if(layer == FairyDialogStageData.LAYER_BG)
				{
					SetBG(param.target);
					ActiveBG(param.target, "true");
				}
				else
				{
					ActiveAvator(param.target, string.Empty, "true");
				}
			}
			else if(param.command == "REWARD")
			{
				//========================================
				// 報酬オブジェクト
				//========================================
				rewardObject.SetActive(param.param == "ON");
			}
			else if(param.command == "LOGINBONUS" )
			{
				//========================================
				// ログインボーナス座標オブジェクト
				//========================================
				if(param.param == "ON")
				{
					// ログインボーナス時
					Panel_Back.transform.localPosition = new Vector3(0, -640, 0);
					// ON moves the back and character panels down and moves the speech and reward
					// objects into the login-bonus layout. Any other value restores the layout
					// that ClearMessage also sets.
					Panel_Chara.transform.localPosition = new Vector3(0, -320, 0);

					serifObject.transform.localPosition	= new Vector3(0, -140, 0);
					rewardObject.transform.localPosition	= new Vector3(110, -350, 0);
				}
				else
				{
					// 出撃前
					Panel_Back.transform.localPosition = Vector3.zero;
					Panel_Chara.transform.localPosition = Vector3.zero;

					serifObject.transform.localPosition = new Vector3(0, 240, 0);
					rewardObject.transform.localPosition = new Vector3(110, 20, 0);
				}
			}
		}
	}

	/// <summary>
	/// 有効になった時
	/// オブジェクトが有効になると呼び出される
	/// </summary>
	void OnEnable()
	{
		//========================================
		// 有効になったタイミングで、把握しているタッチデータを全て解除する
		//========================================
		pressFlag = false;
		// Held input, auto-skip and command waits are all dropped whenever the object is enabled,
		// so a press or wait from an earlier showing cannot carry over.
		pressLockFlag = false;
		touchFlag = false;

		//========================================
		// オートスキップすると戻したときに勝手に決定になるから、切っておく
		//========================================
		autoSkipFlag = false;

		//========================================
		// コマンドウェイト関連
		//========================================
		commandWaitFlag = false;
		commandWaitThroughFlag = false;

		//========================================
		// 親FairyDialogのパネル階層を取得する
		//========================================
		UIPanel parentPanel = transform.parent.GetComponent<UIPanel>();
		// Panel depths are offsets from the parent panel. With a parent depth of 540, the back
		// panel gets 541, BG 543, the character panel 545 and the front panel 577. Characters get
		// 561 from SetAvator, or 571 after SetAvatorDepth with the default depth 11. Without a
		// parent panel, the depths keep their earlier values.
		if(parentPanel == null)
		{
			UnityEngine.Debug.Log("FairyDialogManager Parent UIPanel Not Found !");
			return;
		}

		//========================================
		// 取得したデプス値を、元にして下位のパネルの深度を作る
		//========================================
		basePanelDepth = parentPanel.depth;

		// 背景パネル
		Panel_Back.GetComponent<UIPanel>().depth = basePanelDepth + 1;
		// バックパネル
		Panel_BG.GetComponent<UIPanel>().depth = basePanelDepth + 3;
		// キャラクターパネル
		Panel_Chara.GetComponent<UIPanel>().depth = basePanelDepth + 5;
		// Frontパネル
		Panel_Front.GetComponent<UIPanel>().depth = basePanelDepth + 37;
	}

	/// <summary>
	/// 無効になった時
	/// オブジェクトが無効になると呼び出される
	/// </summary>
	void OnDisable()
	{
		//========================================
		// まだ進んでいたスクリプトを回し続ける
		//========================================
		CloseingScrpit();

		//========================================
		// フェードを閉じる
		//========================================
		CloseFade();

		//========================================
		// キャッシュ登録
		//========================================
		GameObject fairyPrefab = fairyDialogResource.GetFairyAssetBundleData();
		// Runs on every deactivation, including the ones caused by ForceClose and by an OPEN:
		// message. After the script has been played out and the fade cleared, the loaded C1 prefab
		// is stored in the shared cache, so the next registration of C1 can reuse it without
		// loading.
		if(fairyPrefab != null)
		{
			Managers.SetCacheData("FairyDialogManager.Bustup0000", fairyPrefab);
		}

		//========================================
		// 破棄処理
		//========================================
		try
		{
			// Destroy takes effect at the end of the frame, so the child list can be walked while
			// destroying. The character and background containers are then empty for the next
			// Play.
			foreach(Transform child in avatorContainerObject.transform)
			{
				Destroy(child.gameObject);
			}
		}
		catch
		{}

		//========================================
		// 破棄処理
		//========================================
		try
		{
			foreach(Transform child in sceneBackImageObject.transform)
			{
				Destroy(child.gameObject);
			}
		}
		catch
		{}


		//========================================
		// 実行中フラグ削除
		//========================================
		IsRunning = false;
	}

	/// <summary>
	/// Runs the remaining commands without showing them and applies only SE:BGM, so the music ends
	/// up as the script would have left it. It then lifts any audio squeeze, and the script is left
	/// at its end.
	/// </summary>
	void CloseingScrpit()
	{
		//========================================
		// まだ進んでいたスクリプトを回し続ける
		//========================================
		while(fairyDialogScript.IsEnd == false)
		{
			FairyDialogTextData.MessageData.Data param = fairyDialogScript.Get();
			if(param == null)
				break;

			//========================================
			// 各サウンドを呼び出し
			//========================================
			if(param.target == "SE")
			{
				if(param.command == "BGM")
				{
					SetBGM(param.param);
				}
			}
		}

		//========================================
		// オーディオスクイズ解除
		//========================================
		SetSoundSqueeze("OFF");
	}







	//============================================================
	// Avator Control
	//============================================================
	//========================================
	// アバター設定
	//========================================
	public void SetAvator(string keyName)
	{
		//================================
		// 作成済みかチェック
		//================================
		string assetName = fairyDialogResource.AssetName(keyName);
		// Creates the character for a key only once. It returns early if a child with the key's
		// asset name already exists, if the key is not on the LEFT or RIGHT layer, or if its
		// prefab has not finished loading.
		if(avatorContainerObject.transform.childCount > 0)
		{
			Transform avatorObject = avatorContainerObject.transform.FindChild(assetName);
			if(avatorObject != null)
				return;
		}
		//========================================
		// レイヤ指定がない場合 return
		//========================================
		int layer = fairyDialogStage.GetLayer(keyName);
		if(layer != FairyDialogStageData.LAYER_LEFT && layer != FairyDialogStageData.LAYER_RIGHT)
		{
			return;
		}

		//================================
		// キャッシュデータ登録済みかチェック
		//================================
		GameObject bodyPrefab = fairyDialogResource.Get(keyName);
		if(bodyPrefab == null)
		{
			return;
		}

		//================================
		// アバターを追加する
		//================================
		GameObject newAvatorObject =  Instantiate(bodyPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		if(newAvatorObject == null)
			return;

		// 表示パネル管理
		if(newAvatorObject.GetComponent<UIPanel>() == null)
		{
			// Each character gets its own panel at base + 21, which sorts it above the character
			// panel and below the front panel.
			UIPanel panel = newAvatorObject.AddComponent<UIPanel>();
			panel.depth = basePanelDepth + 21;
		}
		else
		{
			UIPanel panel =newAvatorObject.GetComponent<UIPanel>();
			panel.depth = basePanelDepth + 21;
		}

		//========================================
		// 位置設定
		//========================================
		FairyDialogStageData.Position pos = fairyDialogStage.GetPosition(keyName);
		newAvatorObject.name = assetName;
		newAvatorObject.transform.parent = avatorContainerObject.transform;
		// Stored slot positions are left-side coordinates. The RIGHT layer negates x and turns the
		// character 180 degrees around Y, so a slot at (-200, 0) appears at (200, 0) facing the
		// other way.
		if(layer == FairyDialogStageData.LAYER_LEFT)
		{
			newAvatorObject.transform.localPosition = new Vector3(pos.x, pos.y);
			newAvatorObject.transform.localRotation = Quaternion.identity;
		}
		else if(layer == FairyDialogStageData.LAYER_RIGHT)
		{
			newAvatorObject.transform.localPosition = new Vector3(-pos.x, pos.y);
			newAvatorObject.transform.localRotation = Quaternion.Euler(0,-180,0);
		}
		newAvatorObject.transform.localScale = Vector3.one;

		//========================================
		// リセット
		//========================================
		BustupParam[] bps = newAvatorObject.GetComponents<BustupParam>();
		// ResetParam is called on every BustupParam and BustupParamTexture component of the new
		// instance. ActiveAvator does the same when it reveals a hidden character.
		foreach (var bp in bps)
		{
			bp.ResetParam();
		}
		BustupParamTexture[] bpTs = newAvatorObject.GetComponents<BustupParamTexture>();
		foreach (var bp in bpTs)
		{
			bp.ResetParam();
		}
	}

	//========================================
	// アバターアクティブコマンド
	//========================================
	public void ActiveAvator(string keyName, string param, string truefalse)
	{
		//================================
		// 作成済みかチェック
		//================================
		if(avatorContainerObject.transform.childCount == 0)
		{
			return;
		}
		// Shows, hides or switches the pattern of an existing character. A numeric param picks a
		// child by its two-digit name, an empty param just shows the whole character, and "0" or
		// other text hides it. Keys containing SS are SpriteStudio characters; for them the param
		// is an animation name, or "hide".
		string assetName = fairyDialogResource.AssetName(keyName);
		Transform avatorObject =  avatorContainerObject.transform.FindChild(assetName);
		if(avatorObject == null)
		{
			return;
		}

		//================================
		// オフの場合は全部オフ
		//================================
		bool activeFlag = truefalse.ToLower() == "true";

		//================================
		// 表示状態が変わる前に位置データの更新するか
		//================================
		int numParam;
		if(int.TryParse(param, out numParam) == false)
			numParam = 0;

		// For non-SS keys, param "abc" or "0" gives numParam 0 with non-empty text, so the call
		// hides the character even when truefalse is "true". Param "3" keeps it visible and
		// selects the child named "03".
		if(numParam == 0 && param != string.Empty)
			activeFlag = false;

		// A non-SS character that goes from hidden to shown has its bust-up parameters reset after
		// the switch.
		bool changePositionFlag = false;
		if(activeFlag && avatorObject.gameObject.activeSelf == false && keyName.Contains("SS") == false)
			changePositionFlag = true;

		//================================
		// 一時保存用
		//================================
		int keyActiveCount = 0;

		//================================
		// SSのみ表示オフは消す
		//================================
		if(keyName.Contains("SS"))
		{
			bool flag = false;
			if(avatorObject != null)
			{
				if(param == "hide")
				{
					// "hide" shrinks a SpriteStudio character to zero scale instead of
					// deactivating it. Any other param restores full scale and plays the animation
					// with that name.
					avatorObject.localScale = Vector3.zero;
				}
				else
				{
					avatorObject.localScale = Vector3.one;
					//================================
					// SSの場合 アニメーション再生
					//================================
					Transform child = avatorObject.FindChild("Animation_Poses_Control/Animation_Poses");
					if(child != null)
					{
						int paramIndex = child.gameObject.GetComponent<Script_SpriteStudio_PartsRoot>().AnimationGetIndexNo(param);
						child.gameObject.GetComponent<Script_SpriteStudio_PartsRoot>().AnimationPlay(paramIndex);
					}
				}
				if(avatorObject.gameObject.activeSelf == false)
				{
					avatorObject.gameObject.SetActive(true);
					keyActiveCount++;
				}
				flag = true;
			}
			if(flag == false && avatorObject.gameObject.activeSelf)
			{
				avatorObject.gameObject.SetActive(false);
				keyActiveCount--;
			}
		}
		//================================
		// 表示数値が0以上
		//================================
		else if(activeFlag == true && param == string.Empty)
		{
			if(avatorObject.gameObject.activeSelf == false)
			{
				avatorObject.gameObject.SetActive(true);
				keyActiveCount++;
			}
		}
		else if(activeFlag == true)
		{
			//================================
			// 10以上の値は正常な値としてあつかう
			//================================
			string paramString = string.Format("{0:D2}", numParam);
			//================================
			// キーチェック
			//================================
			int tryNo = 1;
			// numParam is written with two digits, so 3 looks for "03" and 12 for "12". Two
			// layouts are supported. If any grandchild carries the asset name, patterns are its
			// children, three levels down. Otherwise patterns are grandchildren of the character.
			foreach (Transform childA in avatorObject)
			{
				foreach (Transform childB in childA)
				{
					if(childB.name == assetName)
					{
						tryNo = 2;
						break;
					}
				}
			}

			if(tryNo == 2)
			{
				foreach (Transform childA in avatorObject)
				{
					foreach (Transform childB in childA)
					{
						foreach (Transform childC in childB)
						{
							//================================
							// ターゲットを見つけて表示する
							//================================
							if(childC.name == paramString)
							{
								if(childC.gameObject.activeSelf == false)
								{
									childC.gameObject.SetActive(true);
									keyActiveCount++;
								}
							}
							//================================
							// その他は非表示にする
							//================================
							else  if(childC.gameObject.activeSelf)
							{
								childC.gameObject.SetActive(false);
								keyActiveCount--;
							}
						}
						//================================
						// ターゲットを見つけて表示する
						//================================
						if(childB.name == assetName)
						{
							if(childB.gameObject.activeSelf == false)
							{
								childB.gameObject.SetActive(true);
								keyActiveCount++;
							}
						}
						//================================
						// エフェクトは別で管理できるように
						//================================
						else if(childB.name == "Effect")
						{
							continue;
						}
						//================================
						// その他は非表示にする
						//================================
						else if(childB.gameObject.activeSelf)
						{
							childB.gameObject.SetActive(false);
							keyActiveCount--;
						}
					}
					//================================
					// ターゲットを見つけて表示する
					//================================
					if(childA.name == assetName)
					{
						if(childA.gameObject.activeSelf == false)
						{
							childA.gameObject.SetActive(true);
							keyActiveCount++;
						}
					}
					//================================
					// その他は非表示にする
					//================================
					else  if(childA.gameObject.activeSelf)
					{
						childA.gameObject.SetActive(false);
						keyActiveCount--;
					}
				}
			}
			else
			{
				foreach (Transform childA in avatorObject)
				{
					foreach (Transform childB in childA)
					{
						//================================
						// ターゲットを見つけて表示する
						//================================
						if(childB.name == paramString)
						{
							if(childB.gameObject.activeSelf == false)
							{
								childB.gameObject.SetActive(true);
								keyActiveCount++;
							}
						}
						//================================
						// その他は非表示にする
						//================================
						else  if(childB.gameObject.activeSelf)
						{
							childB.gameObject.SetActive(false);
							keyActiveCount--;
						}
					}
					//================================
					// ターゲットを見つけて表示する
					//================================
					if(childA.name == assetName)
					{
						if(childA.gameObject.activeSelf == false)
						{
							childA.gameObject.SetActive(true);
							keyActiveCount++;
						}
					}
					//================================
					// エフェクトは別で管理できるように
					//================================
					else if(childA.name == "Effect")
					{
						continue;
					}
					//================================
					// その他は非表示にする
					//================================
					else if(childA.gameObject.activeSelf)
					{
						childA.gameObject.SetActive(false);
						keyActiveCount--;
					}
				}
			}
			//================================
			// 初回表示用
			//================================
			if(avatorObject.gameObject.activeSelf == false)
			{
				// keyActiveCount is the number of objects switched on minus those switched off.
				// Only a positive total plays the ShowUp effect at the end, so swapping one
				// pattern for another (one on, one off) plays nothing.
				avatorObject.gameObject.SetActive(true);
				keyActiveCount++;
			}
		}
		//================================
		// 表示数値が0の場合は非表示
		//================================
		else
		{
			if(avatorObject.gameObject.activeSelf)
			{
				avatorObject.gameObject.SetActive(false);
				keyActiveCount--;
			}
		}
		//================================
		// スクリプト表示で表示されたキャラクターは縦を揃える
		//================================
		if(changePositionFlag)
		{
			BustupParam[] bps = avatorObject.GetComponents<BustupParam>();
			foreach (var bp in bps)
			{
				bp.ResetParam();
			}
			BustupParamTexture[] bpTs = avatorObject.GetComponents<BustupParamTexture>();
			foreach (var bp in bpTs)
			{
				bp.ResetParam();
			}
		}
		//================================
		// SetActiveイベント
		//================================
		{
			// If the ScriptMachine has a function named after the object plus ".SetActive", it
			// receives the object and the new state on every call, even when nothing changed.
			string function = avatorObject.gameObject.name + ".SetActive";
			if(ScriptMachine.Instance.HasFunction(function))
			{
				ScriptMachine.Instance.Execute(function, avatorObject.gameObject, activeFlag);
			}
		}

		//================================
		// 深度調整
		//================================
		SetAvatorDepth(keyName);

		//================================
		// 表示演出
		//================================
		if(keyActiveCount > 0)
			SetAvatorTransition(keyName, "ShowUp", true);
	}

	//========================================
	// アバターカットインコマンド
	//========================================
	public bool SetCutIn(string keyName, string param, bool forceNextFlag)
	{
		//================================
		// 作成済みかチェック
		//================================
		if(avatorContainerObject.transform.childCount==0)
		{
			return false;
		}
		// Slides a LEFT or RIGHT character into its slot from off-screen. It returns true when it
		// sets up a tween, which tells Update to hold the script. Style "C" and a forced step
		// place the character at once and return false.
		string assetName = fairyDialogResource.AssetName(keyName);
		Transform avatorObject =  avatorContainerObject.transform.FindChild(assetName);
		if(avatorObject == null)
		{
			return false;
		}
		int layer = fairyDialogStage.GetLayer(keyName);
		if(layer != FairyDialogStageData.LAYER_LEFT && layer != FairyDialogStageData.LAYER_RIGHT)
		{
			return false;
		}
		//================================
		// カットイン時の位置設定
		//================================
		FairyDialogStageData.Position pos = fairyDialogStage.GetPosition(keyName);
		// The slot x is negated for the RIGHT layer, as in SetAvator.
		float posX = pos.x;
		if(layer == FairyDialogStageData.LAYER_RIGHT)
			posX *= -1;

		//================================
		// カットイン実行
		//================================
		TweenPosition tween = avatorObject.GetComponent<TweenPosition>();
		// "C" also stops and removes any tween still on the character, so that tween cannot move
		// it away again.
		if(param == "C")
		{
			//================================
			// 即時表示
			//================================
			avatorObject.localPosition = new Vector3(posX, pos.y);
			//================================
			// Tween停止
			//================================
			if(tween != null)
			{
				tween.ResetToBeginning();
				Destroy(tween);
			}
			commandWaitFlag = false;
			return false;
		}
		//================================
		// 指定時間をジャンプ
		//================================
		if(forceNextFlag)
		{
			//================================
			// 即時表示
			//================================
			avatorObject.localPosition = new Vector3(posX, pos.y);
			return false;
		}
		// The TweenPosition is added once and then reused by later cut-ins, cut-outs, moves and
		// re-layouts of the same character.
		if(tween == null)
		{
			tween = avatorObject.gameObject.AddComponent<TweenPosition>();
		}

		//================================
		// トランジションにかかる時間
		//================================
		tween.duration = TransitionTime;
		//================================
		// トランジションイベント
		//================================
		EventDelegate.Set(tween.onFinished, OnFinishTransition);
		//================================
		// カットインタイプ設定
		//================================
		switch(param)
		{
		//================================
		// Left
		//================================
		case "L":
			// The start point is 1.5 screen widths or heights away, so it lies off-screen whatever
			// the slot. With Screen.width 1080, an L cut-in starts at x -1620. The end time goes
			// to FinishEventTime, which Update watches to release the command wait.
			avatorObject.localPosition = new Vector3(-(Screen.width*1.5f), 0);
			tween.from = new Vector3(avatorObject.localPosition.x, avatorObject.localPosition.y, avatorObject.localPosition.z);
			tween.to = new Vector3(posX, pos.y);
			tween.ResetToBeginning();
			tween.PlayForward();
			FinishEventTime(Time.time + tween.duration);
			break;
		//================================
		// Right
		//================================
		case "R":
			avatorObject.localPosition = new Vector3((Screen.width*1.5f), 0);
			tween.from = new Vector3(avatorObject.localPosition.x, avatorObject.localPosition.y, avatorObject.localPosition.z);
			tween.to = new Vector3(posX, pos.y);
			tween.ResetToBeginning();
			tween.PlayForward();
			FinishEventTime(Time.time + tween.duration);
			break;
		//================================
		// Top
		//================================
		case "T":
			avatorObject.localPosition = new Vector3(pos.x, (Screen.height*1.5f));
			tween.from = new Vector3(avatorObject.localPosition.x, avatorObject.localPosition.y, avatorObject.localPosition.z);
			tween.to = new Vector3(posX, pos.y);
			tween.ResetToBeginning();
			tween.PlayForward();
			FinishEventTime(Time.time + tween.duration);
			break;
		//================================
		// Bottom
		//================================
		case "B":
			avatorObject.localPosition = new Vector3(pos.x, -(Screen.height*1.5f));
			tween.from = new Vector3(avatorObject.localPosition.x, avatorObject.localPosition.y, avatorObject.localPosition.z);
			tween.to = new Vector3(posX, pos.y);
			tween.ResetToBeginning();
			tween.PlayForward();
			FinishEventTime(Time.time + tween.duration);
			break;
		}
		return true;
	}

	//========================================
	// アバターカットアウトコマンド
	//========================================
	public bool SetCutOut(string keyName, string param, bool forceNextFlag)
	{
		//================================
		// 作成済みかチェック
		//================================
		if(avatorContainerObject.transform.childCount==0)
		{
			return false;
		}
		// Counterpart of SetCutIn: slides the character off-screen towards L, R, T or B from where
		// it stands, keeping the other coordinate. It neither destroys the character nor removes
		// its layer entry. A forced step jumps straight to the off-screen point and returns false.
		string assetName = fairyDialogResource.AssetName(keyName);
		Transform avatorObject =  avatorContainerObject.transform.FindChild(assetName);
		if(avatorObject == null)
		{
			return false;
		}

		//================================
		// カットアウト実行
		//================================
		TweenPosition tween = avatorObject.GetComponent<TweenPosition>();
		//================================
		// 指定時間をジャンプ
		//================================
		if(forceNextFlag)
		{
			//================================
			// 即時表示
			//================================
			switch(param)
			{
			case "L": avatorObject.localPosition = new Vector3(-(Screen.width*1.5f), avatorObject.localPosition.y); break;
			case "R": avatorObject.localPosition = new Vector3((Screen.width*1.5f), avatorObject.localPosition.y); break;
			case "T": avatorObject.localPosition = new Vector3(avatorObject.localPosition.x, (Screen.height*1.5f)); break;
			case "B": avatorObject.localPosition = new Vector3(avatorObject.localPosition.x, -(Screen.height*1.5f)); break;
			}
			return false;
		}
		if(tween == null)
		{
			tween = avatorObject.gameObject.AddComponent<TweenPosition>();
		}

		//================================
		// トランジションにかかる時間
		//================================
		tween.duration = TransitionTime;
		//================================
		// トランジションイベント
		//================================
		EventDelegate.Set(tween.onFinished, OnFinishTransition);
		//================================
		// カットインタイプ設定
		//================================
		switch(param)
		{
		//================================
		// Left
		//================================
		case "L":
			tween.from = new Vector3(avatorObject.localPosition.x, avatorObject.localPosition.y, avatorObject.localPosition.z);
			tween.to = new Vector3(-(Screen.width*1.5f), avatorObject.localPosition.y);
			tween.ResetToBeginning();
			tween.PlayForward();
			FinishEventTime(Time.time + tween.duration);
			break;
		//================================
		// Right
		//================================
		case "R":
			tween.from = new Vector3(avatorObject.localPosition.x, avatorObject.localPosition.y, avatorObject.localPosition.z);
			tween.to = new Vector3((Screen.width*1.5f), avatorObject.localPosition.y);
			tween.ResetToBeginning();
			tween.PlayForward();
			FinishEventTime(Time.time + tween.duration);
			break;
		//================================
		// Top
		//================================
		case "T":
			tween.from = new Vector3(avatorObject.localPosition.x, avatorObject.localPosition.y, avatorObject.localPosition.z);
			tween.to = new Vector3(avatorObject.localPosition.x, (Screen.height*1.5f));
			tween.ResetToBeginning();
			tween.PlayForward();
			FinishEventTime(Time.time + tween.duration);
			break;
		//================================
		// Bottom
		//================================
		case "B":
			tween.from = new Vector3(avatorObject.localPosition.x, avatorObject.localPosition.y, avatorObject.localPosition.z);
			tween.to = new Vector3(avatorObject.localPosition.x, -(Screen.height*1.5f));
			tween.ResetToBeginning();
			tween.PlayForward();
			FinishEventTime(Time.time + tween.duration);
			break;
		}
		return true;
	}

	/// <summary>
	/// Moves a LEFT or RIGHT character to the x,y in param and records the same pair as its
	/// position override, so later layouts keep it there until DELETEPOSITION removes it. Unlike
	/// the other movers, it sets commandWaitFlag itself and has no immediate path.
	/// </summary>
	public void AvatorMoveEx(string keyName, string param)
	{
		string[] splitline = param.Split(new char[]{','});

		float x = 0;
		float y = 0;
		// Anything other than exactly two comma-separated parts moves the character to (0, 0), and
		// parts that do not parse also become 0.
		if(splitline.Length == 2)
		{
			float.TryParse(splitline[0], out x);
			float.TryParse(splitline[1], out y);
		}

		string assetName = fairyDialogResource.AssetName(keyName);
		Transform avatorObject =  avatorContainerObject.transform.FindChild(assetName);
		if(avatorObject == null)
		{
			return;
		}

		TweenPosition tween = avatorObject.GetComponent<TweenPosition>();
		if(tween == null)
		{
			tween = avatorObject.gameObject.AddComponent<TweenPosition>();
		}

		//================================
		// トランジションにかかる時間
		//================================
		tween.duration = TransitionTime;

		//================================
		// トランジションイベント
		//================================
		EventDelegate.Set(tween.onFinished, OnFinishTransition);

		//================================
		// 固定位置で動かす
		//================================
		int layer = fairyDialogStage.GetLayer(keyName);
		// Only LEFT and RIGHT characters move. For other keys the method ends here without
		// starting the tween or setting a wait.
		if(layer != FairyDialogStageData.LAYER_LEFT && layer != FairyDialogStageData.LAYER_RIGHT)
		{
			return;
		}
		//================================
		// カットインタイプ設定
		//================================
		tween.from = new Vector3(avatorObject.localPosition.x, avatorObject.localPosition.y, avatorObject.localPosition.z);
		// The target is used as given and is not mirrored for the RIGHT layer, unlike slot
		// positions.
		tween.to = new Vector3(x, y);
		tween.ResetToBeginning();
		tween.PlayForward();
		FinishEventTime(Time.time + tween.duration);
		commandWaitFlag = true;
		fairyDialogStage.SetPositionEx(keyName, param);
	}

	//========================================
	// アバター削除コマンド
	//========================================
	public int SetAvatorOut(string keyName)
	{
		// The layer is read before the entry is removed, so the caller learns which layer lost a
		// character; GetLayer would return 0 afterwards.
		int layer = fairyDialogStage.GetLayer(keyName);
		//================================
		// 作成済みかチェック
		//================================
		if(avatorContainerObject.transform.childCount == 0)
		{
			return layer;
		}
		string assetName = fairyDialogResource.AssetName(keyName);
		Transform avatorObject =  avatorContainerObject.transform.FindChild(assetName);
		if(avatorObject == null)
		{
			return layer;
		}

		//================================
		// アバター削除
		//================================
		Destroy(avatorObject.gameObject);

		//================================
		// Stage配置データ削除
		//================================
		fairyDialogStage.RemoveLayer(keyName);
		return layer;
	}

	//========================================
	// アバター再配置処理
	//========================================
	public bool ResetAvatorPosition(int layer, bool forceNextFlag)
	{
		// Lays out every character on a layer in the slots for that layer's current count.
		Dictionary<string, FairyDialogStageData.Position> posList;
		posList = fairyDialogStage.GetPositions(layer);

		//================================
		// 移動実行
		//================================
		return ResetAvatorPosition(posList, layer, forceNextFlag);
	}

	/// <summary>
	/// Lays out the layer's other characters as if keyName had already left, using the slot row for
	/// one fewer character. Used while a character cuts out.
	/// </summary>
	public bool ResetAvatorPosition(string keyName, bool forceNextFlag)
	{
		int layer = fairyDialogStage.GetLayer(keyName);
		Dictionary<string, FairyDialogStageData.Position> posList;
		posList = fairyDialogStage.GetPositionsOffTarget(keyName);

		//================================
		// 移動実行
		//================================
		return ResetAvatorPosition(posList, layer, forceNextFlag);
	}

	/// <summary>
	/// Moves each listed character to its slot. The move is immediate when forced, otherwise a
	/// tween lasting TransitionTime / 1.5, about 0.33 seconds with the default 0.5. Keys without a
	/// created character are skipped. Returns true if at least one tween started, which callers
	/// turn into a command wait.
	/// </summary>
	bool ResetAvatorPosition(Dictionary<string, FairyDialogStageData.Position> posList, int layer, bool forceNextFlag)
	{
		//================================
		// トランジションが始まったかどうか
		//================================
		bool result = false;

		foreach(var data in posList)
		{
			//================================
			// アバター自体を検索
			//================================
			string assetName = fairyDialogResource.AssetName(data.Key);
			Transform avatorObject =  avatorContainerObject.transform.FindChild(assetName);
			if(avatorObject == null)
			{
				continue;
			}

			//================================
			// X軸の符号を入れ替える
			//================================
			float posX = data.Value.x;
			// Stored slots are left-side coordinates, so the RIGHT layer mirrors x.
			if(layer == FairyDialogStageData.LAYER_RIGHT)
				posX *= -1;

			//================================
			// 即時更新
			//================================
			if(forceNextFlag)
			{
				avatorObject.localPosition = new Vector3(posX, data.Value.y);
				continue;
			}

			TweenPosition tween = avatorObject.GetComponent<TweenPosition>();
			if(tween == null)
			{
				tween = avatorObject.gameObject.AddComponent<TweenPosition>();
			}

			//================================
			// トランジションにかかる時間
			//================================
			tween.duration = TransitionTime / 1.5f;

			//================================
			// トランジションイベント
			//================================
			EventDelegate.Set(tween.onFinished, OnFinishTransition);

			//================================
			// トランジションタイプ設定
			//================================
			tween.from = new Vector3(avatorObject.localPosition.x, avatorObject.localPosition.y, avatorObject.localPosition.z);
			//================================
			// トランジションタイプ設定
			//================================
			tween.to = new Vector3(posX, data.Value.y);
			tween.ResetToBeginning();
			tween.PlayForward();
			FinishEventTime(Time.time + tween.duration);
			result = true;
		}

		return result;
	}

	//================================
	// シェーダー設定
	//================================
	public void SetAvatorShader(string keyName, string param)
	{
		//================================
		// 作成済みかチェック
		//================================
		if(avatorContainerObject.transform.childCount == 0)
		{
			return;
		}
		// Applies a shader-style param to a character. SpriteStudio characters, whose asset names
		// contain SS, get a whole-body colour blend instead. BACK/1 mixes in the dark colour,
		// LIGHT/1 adds the light colour, and anything else, BACK/0 included, turns blending off.
		string assetName = fairyDialogResource.AssetName(keyName);
		Transform avatorObject =  avatorContainerObject.transform.FindChild(assetName);
		if(avatorObject == null)
		{
			return;
		}

		//================================
		// スプライトスタジオ間違ってないよね？
		//================================
		if(string.IsNullOrEmpty(assetName) == false && assetName.Contains("SS"))
		{
			Transform set = avatorContainerObject.transform.FindChild(assetName);
			if(set == null)
			{
				return;
			}
			Transform child = set.FindChild("Animation_Poses_Control/Animation_Poses");
			if(child != null)
			{
				Script_SpriteStudio_PartsRoot.ColorBlendOverwrite col = child.gameObject.GetComponent<Script_SpriteStudio_PartsRoot>().DataGetColorBlendOverwrite();
				if(param == "BACK/1")
				{
					col.SetOverall(Library_SpriteStudio.KindColorOperation.MIX, ref buf_col_dark);
				}
				else if(param == "BACK/0")
				{
					col.SetOverall(Library_SpriteStudio.KindColorOperation.NON, ref buf_col_dark);
				}
				else if(param == "LIGHT/1")
				{
					col.SetOverall(Library_SpriteStudio.KindColorOperation.ADD, ref buf_col_light);
				}
				else
				{
					col.SetOverall(Library_SpriteStudio.KindColorOperation.NON, ref buf_col_dark);
				}
			}
			return;
		}

		//================================
		// シェーダー切り替え
		//================================
		BustupParam[] bps = avatorObject.GetComponents<BustupParam>();
		// Other characters pass the param on to each of their BustupParam and BustupParamTexture
		// components.
		foreach (var bp in bps)
		{
			bp.SetParam(param);
		}
		BustupParamTexture[] bpTs = avatorObject.GetComponents<BustupParamTexture>();
		foreach (var bp in bpTs)
		{
			bp.SetParam(param);
		}

		//================================
		// 再レンダリング
		//================================
		UIWidget[] widgets = avatorObject.GetComponentsInChildren<UIWidget>();
		foreach(var widget in widgets)
		{
			// Setting each widget's depth to -1 and back leaves the final depth unchanged, but
			// NGUI receives two depth changes and redraws the widgets.
			int d = widget.depth;
			widget.depth = -1;
			widget.depth = d;
		}
	}

	//================================
	// 深度調整
	//================================
	public void SetAvatorDepth(string keyName)
	{
		//================================
		// 作成済みかチェック
		//================================
		string assetName = fairyDialogResource.AssetName(keyName);
		// The panel depth is base + 20 + the stage depth. With base 540, a key placed by SetLayer
		// (depth 11) gets 571, and a key unknown to the stage gets 560. Characters without their
		// own UIPanel are left as they are.
		Transform avatorObject =  avatorContainerObject.transform.FindChild(assetName);
		if(avatorObject == null)
		{
			return;
		}

		//================================
		// 基準Depth + 20 + 深度データ
		//================================
		int depth = basePanelDepth + 20 + fairyDialogStage.GetDepth(keyName);

		//================================
		// 深度書き込み
		//================================
		UIPanel panel = avatorObject.GetComponent<UIPanel>();
		if(panel != null)
		{
			panel.depth = depth;
		}
	}

	public bool SetAvatorAnimation(string keyName, string param, bool forceNextFlag)
	{
		return false;
	}

	//========================================
	// アバター切り替え
	//========================================
	public bool SetAvatorTransition(string keyName, string param, bool forceNextFlag)
	{
		// Loads the prefab Resources/FairyDialog/<param> and copies its UITweener components, type
		// and public field values, onto the character's direct child named like the asset. It
		// returns false on every path, so callers never wait for the effect.
		string path = "FairyDialog/" + param;
		GameObject particlePrefab = Resources.Load(path) as GameObject;
		if(particlePrefab == null)
		{
			return false;
		}

		//================================
		// 作成済みかチェック
		//================================
		string assetName = fairyDialogResource.AssetName(keyName);
		Transform avatorObject =  avatorContainerObject.transform.FindChild(assetName);
		if(avatorObject == null)
		{
			return false;
		}

		//================================
		// キーチェック
		//================================
		int tryNo = 1;
		foreach (Transform childA in avatorObject)
		{
			foreach (Transform childB in childA)
			{
				if(childB.name == assetName)
				{
					tryNo = 2;
					break;
				}
			}
		}
		// Only characters with the three-level layout described in ActiveAvator receive the
		// effect.
		if(tryNo != 2)
		{
			return false;
		}

		//================================
		// 新たにインスタンシェイト処理に対応
		//================================
		foreach (Transform childA in avatorObject)
		{
			//================================
			// ターゲットを見つけて差し込む
			//================================
			if(childA.name == assetName)
			{
				//================================
				// 差し込み実行
				//================================
				UITweener[] list = particlePrefab.GetComponents<UITweener>();
				for(int i=0;i<list.Length;i++)
				{
					var type = list[i].GetType();
					var newComponent = childA.gameObject.AddComponent(type);
					// Reflection copies every public field value from the prefab's tweener onto
					// the new component of the same type; properties are not copied.
					var fields = type.GetFields();
					foreach (var filed in fields)
					{
						filed.SetValue(newComponent, filed.GetValue(list[i]));
					}
				}
			}
		}
		return false;
	}

	//========================================
	// BG設定
	//========================================
	public void SetBG(string keyName)
	{
		//================================
		// 作成済みかチェック
		//================================
		string assetName = fairyDialogResource.AssetName(keyName);
		// Rebuilds a background. An existing child with the same asset name is destroyed, and a
		// new instance of the loaded prefab is placed at the container's origin. Nothing is added
		// if the prefab has not loaded yet.
		if(sceneBackImageObject.transform.childCount > 0)
		{
			Transform backObject = sceneBackImageObject.transform.FindChild(assetName);
			if(backObject != null)
				Destroy(backObject.gameObject);
		}

		//================================
		// キャッシュデータ登録済みかチェック
		//================================
		GameObject bodyPrefab = fairyDialogResource.Get(keyName);
		if(bodyPrefab == null)
		{
			return;
		}

		//================================
		// BGを追加する
		//================================
		GameObject newBackObject =  Instantiate(bodyPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		if(newBackObject == null)
			return;
		newBackObject.name = assetName;
		newBackObject.transform.parent = sceneBackImageObject.transform;
		newBackObject.transform.localPosition = Vector3.zero;
		newBackObject.transform.localRotation = Quaternion.identity;
		newBackObject.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Shows or hides a background together with its container, so hiding any one background hides
	/// the whole background layer. Like ActiveAvator, it then calls an optional ScriptMachine
	/// function named after the object plus ".SetActive".
	/// </summary>
	public void ActiveBG(string keyName, string truefalse)
	{
		//================================
		// 作成済みかチェック
		//================================
		if(sceneBackImageObject.transform.childCount == 0)
		{
			return;
		}
		string assetName = fairyDialogResource.AssetName(keyName);
		Transform backObject =  sceneBackImageObject.transform.FindChild(assetName);
		if(backObject == null)
		{
			return;
		}

		//========================================
		// アクティブ設定
		//========================================
		bool flag = truefalse.ToLower() == "true";
		if(flag)
		{
			if(backObject.gameObject.activeSelf == false)
				backObject.gameObject.SetActive(true);
			if(sceneBackImageObject.activeSelf == false)
				sceneBackImageObject.SetActive(true);
		}
		else
		{
			if(backObject.gameObject.activeSelf)
				backObject.gameObject.SetActive(false);
			if(sceneBackImageObject.activeSelf)
				sceneBackImageObject.SetActive(false);
		}

		//================================
		// SetActiveイベント
		//================================
		{
			string function = backObject.gameObject.name + ".SetActive";
			if(ScriptMachine.Instance.HasFunction(function))
			{
				ScriptMachine.Instance.Execute(function, backObject.gameObject, flag);
			}
		}
	}

	public bool SetBGTransition(string keyName, string param, bool forceNextFlag)
	{
		return false;
	}

	//================================
	// セリフバルーン有効
	//================================
	public void SetSerifBalloon(string param)
	{
		//================================
		// パラメータ
		//================================
		int iParam;
		// Numbered styles: 0 and 1 are plain, 5 and 6 use the fairy tint, 10 and 11 the system
		// tint and are mirrored around Y. Styles 1, 6 and 11 raise the sprite by 100 and turn it
		// 180 degrees about Z, while style 5 raises the balloon's parent by 110. Non-numeric text
		// means style 0, and any other number leaves the balloon unchanged.
		if(int.TryParse(param, out iParam) == false)
			iParam = 0;

		//========================================
		// 表示位置設定
		//========================================
		switch(iParam)
		{
		//======================
		// 通常　下配置
		//======================
		case 0:
			serifBackImageSprite.transform.parent.localPosition = Vector3.zero;
			serifBackImageSprite.color = new Color(1.0f, 1.0f, 1.0f);
			serifBackImageSprite.transform.localPosition = Vector3.zero;
			serifBackImageSprite.transform.localRotation = Quaternion.Euler(0,0,0);
			serifBackImageSprite.gameObject.SetActive(true);
			break;
		//======================
		// 通常　上配置
		//======================
		case 1:
			serifBackImageSprite.transform.parent.localPosition = Vector3.zero;
			serifBackImageSprite.color = new Color(1.0f, 1.0f, 1.0f);
			serifBackImageSprite.transform.localPosition = new Vector3(0, 100, 0);
			serifBackImageSprite.transform.localRotation = Quaternion.Euler(0,0,180);
			serifBackImageSprite.gameObject.SetActive(true);
			break;
		//======================
		// フェアリー　下配置
		//======================
		case 5:
			serifBackImageSprite.transform.parent.localPosition = new Vector3(0, 110, 0);
			serifBackImageSprite.color = new Color(0.5725490196f, 0.3137254902f, 1.0f);
			serifBackImageSprite.transform.localPosition = Vector3.zero;
			serifBackImageSprite.transform.localRotation = Quaternion.Euler(0,0,0);
			serifBackImageSprite.gameObject.SetActive(true);
			break;
		//======================
		// フェアリー　上配置
		//======================
		case 6:
			serifBackImageSprite.transform.parent.localPosition = Vector3.zero;
			serifBackImageSprite.color = new Color(0.5725490196f, 0.3137254902f, 1.0f);
			serifBackImageSprite.transform.localPosition = new Vector3(0, 100, 0);
			serifBackImageSprite.transform.localRotation = Quaternion.Euler(0,0,180);
			serifBackImageSprite.gameObject.SetActive(true);
			break;
		//======================
		// システム　下配置
		//======================
		case 10:
			serifBackImageSprite.transform.parent.localPosition = Vector3.zero;
			serifBackImageSprite.color = new Color(1.0f, 1.0f, 0.5f);
			serifBackImageSprite.transform.localPosition = Vector3.zero;
			serifBackImageSprite.transform.localRotation = Quaternion.Euler(0,180,0);
			serifBackImageSprite.gameObject.SetActive(true);
			break;
		//======================
		// システム　上配置
		//======================
		case 11:
			serifBackImageSprite.transform.parent.localPosition = Vector3.zero;
			serifBackImageSprite.color = new Color(1.0f, 1.0f, 0.5f);
			serifBackImageSprite.transform.localPosition = new Vector3(0, 100, 0);
			serifBackImageSprite.transform.localRotation = Quaternion.Euler(0,180,180);
			serifBackImageSprite.gameObject.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Styles the balloon from slash-separated flags. RIGHT mirrors it around Y, ENEMY and GUEST
	/// pick tints, UP alone raises the parent by 110, and REVERSE raises the sprite by 100 and
	/// flips it about Z, with or without UP. Unknown flags are ignored. For example RIGHT/UP/ENEMY
	/// gives the ENEMY tint, mirrored, with the parent raised by 110.
	/// </summary>
	public void SetSerifBalloonEx(string command, string param)
	{
		//================================
		// 止めるよ
		//================================
		if(command == "CLEAR")
		{
			serifBackImageSprite.gameObject.SetActive(false);
			return;
		}
		//================================
		// パラメータ
		//================================
		int iParam = 0;
		int balloonLine = 0;
		float direction = 0;

		bool reversFlag = false;
		bool upFlag = false;
		// デコード
		foreach(string key in command.Split(new char[]{'/'}))
		{
			switch(key)
			{
			case "RIGHT":
				direction = 180;
				break;
			case "UP":
				upFlag = true;
				break;
			case "REVERSE":
				reversFlag = true;
				break;
			case "ENEMY":
				balloonLine = 1;
				break;
			case "GUEST":
				balloonLine = 2;
				break;
			}
		}
		if(int.TryParse(param, out iParam) == false)
			iParam = 0;

		//========================================
		// 表示位置設定
		//========================================
		if(upFlag == false)
		{
			//======================
			// 通常下配置
			//======================
			if(reversFlag == false)
			{
				serifBackImageSprite.transform.parent.localPosition = Vector3.zero;

				if(balloonLine == 2)
				{
					serifBackImageSprite.color = new Color(1.0f, 1.0f, 0.5019607843f);
				}
				else if(balloonLine == 1)
				{
					serifBackImageSprite.color = new Color(0.5725490196f, 0.3137254902f, 1.0f);
				}
				else
				{
					serifBackImageSprite.color = new Color(1.0f, 1.0f, 1.0f);
				}

				serifBackImageSprite.transform.localPosition = Vector3.zero;
				serifBackImageSprite.transform.localRotation = Quaternion.Euler(0, direction, 0);
				serifBackImageSprite.gameObject.SetActive(true);
			}
			else
			{
				serifBackImageSprite.transform.parent.localPosition = Vector3.zero;
				if(balloonLine == 2)
				{
					serifBackImageSprite.color = new Color(1.0f, 1.0f, 0.5019607843f);
				}
				else if(balloonLine == 1)
				{
					serifBackImageSprite.color = new Color(0.5725490196f, 0.3137254902f, 1.0f);
				}
				else
				{
					serifBackImageSprite.color = new Color(1.0f, 1.0f, 1.0f);
				}

				serifBackImageSprite.transform.localPosition = new Vector3(0, 100, 0);
				serifBackImageSprite.transform.localRotation = Quaternion.Euler(0, direction, 180);
				serifBackImageSprite.gameObject.SetActive(true);
			}
		}
		else
		{
			//======================
			// 通常上配置
			//======================
			if(reversFlag == false)
			{
				serifBackImageSprite.transform.parent.localPosition = new Vector3(0, 110, 0);

				if(balloonLine == 2)
				{
					serifBackImageSprite.color = new Color(1.0f, 1.0f, 0.5019607843f);
				}
				else if(balloonLine == 1)
				{
					serifBackImageSprite.color = new Color(0.5725490196f, 0.3137254902f, 1.0f);
				}
				else
				{
					serifBackImageSprite.color = new Color(1.0f, 1.0f, 1.0f);
				}

				serifBackImageSprite.transform.localPosition = Vector3.zero;
				serifBackImageSprite.transform.localRotation = Quaternion.Euler(0, direction, 0);
				serifBackImageSprite.gameObject.SetActive(true);
			}
			else
			{
				serifBackImageSprite.transform.parent.localPosition = Vector3.zero;

				if(balloonLine == 2)
				{
					serifBackImageSprite.color = new Color(1.0f, 1.0f, 0.5019607843f);
				}
				else if(balloonLine == 1)
				{
					serifBackImageSprite.color = new Color(0.5725490196f, 0.3137254902f, 1.0f);
				}
				else
				{
					serifBackImageSprite.color = new Color(1.0f, 1.0f, 1.0f);
				}

				serifBackImageSprite.transform.localPosition = new Vector3(0, 100, 0);
				serifBackImageSprite.transform.localRotation = Quaternion.Euler(0, direction, 180);
				serifBackImageSprite.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Called by ForceClose. The next message shows the balloon again through SetSerifBalloon.
	/// </summary>
	public void CloseSerifBalloon()
	{
		serifBackImageSprite.gameObject.SetActive(false);
	}


	//========================================
	// フェードコマンド
	//========================================
	public void CloseFade()
	{
		// Resets the fade sprite to transparent black, hides it and releases the fade wait, so
		// Update can run commands again.
		fadeObject.GetComponent<UISprite>().color = new Color(0,0,0,0);
		fadeObject.SetActive(false);
		commandFadeWaitFlag = false;
	}

	/// <summary>
	/// Starts a full-screen fade. color is "r,g,b" with components from 0 to 1, and any other shape
	/// gives black. param is "from,to,seconds", and any other shape gives 0 to 1 over one second.
	/// For example color 1,1,1 with param 1,0,0.5 starts fully white and clears over half a second.
	/// Parts that do not parse become 0.
	/// </summary>
	public void SetFade(string color, string param)
	{
		commandFadeWaitFlag = true;

		//================================
		// 色指定がなかったら黒に
		//================================
		Color fadeColor = new Color();
		string[] list = color.Split(new char[]{','});
		if(list.Length == 3)
		{
			float num;
			float.TryParse(list[0], out num);
			fadeColor.r = num;
			float.TryParse(list[1], out num);
			fadeColor.g = num;
			float.TryParse(list[2], out num);
			fadeColor.b = num;
		}
		//================================
		// 時間指定
		//================================
		float fromAlpha = 0;
		float toAlpha = 1;
		float interval = 1;

		list = param.Split(new char[]{','});
		if(list.Length == 3)
		{
			float num;
			float.TryParse(list[0], out num);
			fromAlpha = num;
			float.TryParse(list[1], out num);
			toAlpha = num;
			float.TryParse(list[2], out num);
			interval = num;
		}
		fadeColor.a = fromAlpha;
		//================================
		// 1枚画像を使ったフェード
		//================================
		fadeObject.GetComponent<UISprite>().color = fadeColor;
		fadeObject.SetActive(true);
		// commandFadeWaitFlag, set at the top, stays on until the coroutine finishes or CloseFade
		// runs. Update runs no commands in between.
		StartCoroutine(TransFade(fromAlpha, toAlpha, interval));
	}

    private IEnumerator TransFade(float fromAlpha, float toAlpha, float interval)
	{
		float time = 0;
		Color col;
		// The alpha is lerped by elapsed time over interval and then set exactly to toAlpha.
		// The coroutine stops if this object is disabled.
		while(time <= interval)
		{
			col  = fadeObject.GetComponent<UISprite>().color;
			// With from 1, to 0, an interval of 0.5 and 0.25 seconds elapsed, the alpha is 0.5.
			col.a = Mathf.Lerp(fromAlpha, toAlpha, time/interval);
			fadeObject.GetComponent<UISprite>().color = col;
			time += Time.deltaTime;
			yield return 0;
		}

		col = fadeObject.GetComponent<UISprite>().color;
		col.a = toAlpha;
		fadeObject.GetComponent<UISprite>().color = col;
		// A fade that ends fully transparent also hides the fade object through CloseFade. One
		// that ends opaque stays up until FADE:CLOSE, ForceClose or OnDisable clears it.
		if(col.a == 0)
			CloseFade();

		commandFadeWaitFlag = false;
	}

	//========================================
	// サウンドエフェクトコマンド
	//========================================
	public bool SetSoundEffect(string command, string param)
	{
		// The command name itself is the sound name. Returning false means Update never waits for
		// it.
		SoundManager.Play(command);
		return false;
	}

	/// <summary>
	/// サウンドスクイズ設定
	/// </summary>
	public void SetSoundSqueeze(string param)
	{
		// OFF resets the squeeze, ON applies SoundManager's default squeeze, and a number is
		// passed as the amount. Any other text is ignored.
		if(param == "OFF")
		{
			SoundManager.ResetSqueeze();
		}
		else
		if(param == "ON")
		{
			SoundManager.Squeeze();
		}
		else
		{
			float num;
			if(float.TryParse(param, out num))
			{
				//================================
				// ブラックアウト度は固定
				//================================
				SoundManager.Squeeze(num);
			}
		}
	}

	/// <summary>
	/// サウンドBGM再生
	/// </summary>
	public void SetBGM(string param)
	{
		// ゲームの時のみ有効
		if(Application.loadedLevelName == "03_Game")
		{
			// In the 03_Game scene the name is also stored as bgmAfterContinue. StateSaveCloseing
			// stores it the same way but does not play it.
			RogueEngine.Instance.SystemData.bgmAfterContinue = param;
		}

		SoundManager.Play(param);
	}

	/// <summary>
	/// サウンドストップ
	/// スクリプト表示中で声だけ止めたいとき用
	/// </summary>
	public void SetSoundStop()
	{
        SoundManager.StopVOICE(0);
	}

	/// <summary>
	/// 終了時にサウンドが終わっているか確認
	/// </summary>
	public void SetWaitSound(string param)
	{
		// Only records the name. Update's wait-sound gate then holds the script while SoundManager
		// reports that sound as playing.
		scriptWaitSoundName = param;
	}

	/// <summary>
	/// セリフサウンドフラグ
	/// </summary>
	public void SetSerifSound(string param)
	{
		//================================
		// セリフサウンド再生
		//================================
		if(param == "ON")
		{
			// Values other than ON and OFF leave the flag unchanged.
			serifSoundFlag = true;
		}
		//================================
		// セリフサウンド非再生
		//================================
		else if(param == "OFF")
		{
			serifSoundFlag = false;
		}
	}

	/// <summary>
	/// メッセージスピード設定
	/// </summary>
	public void SetMessageSpeed(string param)
	{
		// Maps SLOW to 6, HIGH to 1 and FLASH to 0. Any other text, including empty text, gives 2,
		// which is also the field's initial value; the 3 set by ResetMessage cannot be chosen
		// here.
		if(param == "SLOW")
		{
			messageSpeed = 6;
		}
		else if(param == "HIGH")
		{
			messageSpeed = 1;
		}
		else if(param == "FLASH")
		{
			messageSpeed = 0;
		}
		else
		{
			messageSpeed = 2;
		}
	}

	//========================================
	// ユーザーアクション
	//========================================
	public void OnPress()
	{
		// Starts a possible long press, which Update treats as long once Time.time passes
		// pressStartTime. Each new press starts unlocked. While the choice dialog is open, presses
		// are discarded.
		pressLockFlag = false;

		if(dialogObject.IsActive)
		{
			pressFlag = false;
			touchFlag = false;
			return;
		}

		pressStartTime = Time.time + LongPressTime;
		pressFlag = true;
		touchFlag = false;
	}

	/// <summary>
	/// A release becomes a one-frame tap only if this press was not already used to complete text
	/// by long press. In either case the press state is cleared.
	/// </summary>
	public void OnRelease()
	{
		if(dialogObject.IsActive)
		{
			CancelInput();
			return;
		}

		pressStartTime = 0;

		if(pressLockFlag)
		{
			CancelInput();
			return;
		}

		if(pressFlag)
		{
			CancelInput();
			touchFlag = true;
		}
	}

	/// <summary>
	/// Follows the same rules as OnRelease. Whichever of the two arrives first turns the press into
	/// a tap; the second finds pressFlag cleared and does nothing.
	/// </summary>
	public void OnTap()
	{
		if(dialogObject.IsActive)
		{
			CancelInput();
			return;
		}

		pressStartTime = 0;

		if(pressLockFlag)
		{
			CancelInput();
			return;
		}

		if(pressFlag)
		{
			CancelInput();
			touchFlag = true;
		}
	}

	/// <summary>
	/// Each drag in auto-skip mode flips automatic advancing and its marker. It also cancels the
	/// press so the drag is not read as a tap.
	/// </summary>
	public void OnDrag()
	{
		if(dialogObject.IsActive)
		{
			CancelInput();
			return;
		}

		//================================
		// オート動作モード
		//================================
		if(IsAutoSkipMode)
		{
			CancelInput();
			autoSkipFlag = (autoSkipFlag==true?false:true);
			autoSkipMarkObject.SetActive(autoSkipFlag);
		}
	}

	/// <summary>
	/// Closes straight away wherever the script is, unless the choice dialog is open.
	/// </summary>
	public void OnPressClose()
	{
		if(dialogObject.IsActive)
		{
			CancelInput();
			return;
		}

		CancelInput();
		ForceClose();
	}

	/// <summary>
	/// Registered as the onFinished callback of every tween but does nothing. Completion is tracked
	/// through finishEventTime instead.
	/// </summary>
	public void OnFinishTransition()
	{
	}

	//========================================
	// ボタンイベント
	//========================================
	public void OnButton(int buttonNo)
	{
		// Closes the choice dialog and moves the program counter to the LABEL whose name is the
		// chosen entry's key. It then sets the tap flag so the next Update can continue from the
		// label without another touch. An unknown label leaves the counter just after the choice
		// commands.
		CancelInput();
		dialogObject.Close();
		fairyDialogScript.Jump(fairyDialogSelect.GetLabel(buttonNo));
		touchFlag = true;
	}

	private void CancelInput()
	{
		pressStartTime = 0;
		pressFlag = false;
		touchFlag = false;
	}

	/// <summary>
	/// Keeps the latest end time, so overlapping tweens release the wait only when the last one
	/// ends. For example, 10.5 followed by 10.33 leaves 10.5.
	/// </summary>
	void FinishEventTime(float time)
	{
		if(finishEventTime < time)
		{
			finishEventTime = time;
		}
	}

	/// <summary>
	/// Same test Update uses to decide the script is over: all text shown and no commands left.
	/// </summary>
	public bool IsEndScript
	{
		get
		{
			if((true == textEngineObject.IsEnded) && (fairyDialogScript.IsEnd == true))
			{
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Closes from any state. Deactivating an active object runs OnDisable, which repeats the drain
	/// and CloseFade with nothing left to do. IsRunning is cleared before the HomeManager
	/// follow-ups run.
	/// </summary>
	public void ForceClose()
	{
		CloseSerifBalloon();
		CloseingScrpit();
		CloseFade();
		this.gameObject.SetActive(false);
		transform.parent.gameObject.SetActive(false);
		IsRunning = false;

		// チュートリアルじゃないなら、シナリオ時専用処理をおこなう
		if(!IsTutorial)
		{
			if( MonoSingleton<HomeManager>.HasInstance )
			{
				// フェアリー終了ストーリーへ
				HomeManager.instance.SetFairyEndStory();
			}
		}
		// チュートリアルの場合
		else
		{
			if(IsOpenTutorial )
			{
				// ホームがあればチュートリアル選択を開く
				if( MonoSingleton<HomeManager>.HasInstance )
				{
					HomeManager.instance.OpenTutorialSelect(true);
				}
			}
		}
	}

	/// <summary>
	/// Runs out the rest of the script without showing or playing anything. In the 03_Game scene it
	/// records the last SE:BGM name as bgmAfterContinue. Unlike CloseingScrpit, it leaves the audio
	/// squeeze and the current music as they are.
	/// </summary>
	public void StateSaveCloseing()
	{
		//================================
		// まだ進んでいたスクリプトを回し続ける
		//================================
		while(fairyDialogScript.IsEnd == false)
		{
			FairyDialogTextData.MessageData.Data param = fairyDialogScript.Get();
			if(param == null)
				break;

			//================================
			// 各サウンドを呼び出し
			//================================
			if(param.target == "SE")
			{
				// ゲームの時のみ有効
				if(param.command == "BGM" && Application.loadedLevelName == "03_Game")
				{
					RogueEngine.Instance.SystemData.bgmAfterContinue = param.param;
				}
			}
		}
	}

	//========================================
	// モード設定
	//========================================
	public void SetMode(bool is_auto_close, bool is_close_button, bool is_touch, bool is_turbo, bool is_auto_skip)
	{
		// Only stores the flags. Play reads IsTurboMode and IsCloseButtonMode when it starts, so
		// they must be set before Play.
		IsAutoCloseMode = is_auto_close;
		IsCloseButtonMode = is_close_button;
		IsTouchMode = is_touch;
		IsTurboMode = is_turbo;
		IsAutoSkipMode = is_auto_skip;
	}

	//========================================
	// リセット
	//========================================
	public void ResetMessage()
	{
		// Full reset before loading a new script: text, macros, stage layout and registered
		// prefabs are cleared, the line sound is turned back on and pending waits are dropped.
		// Call it before AddMessage, because clearing resources afterwards would discard the ASSET
		// registrations.
		ClearMessage();
		fairyDialogMacro.Clear();
		fairyDialogStage.Clear();
		fairyDialogResource.Clear();

		serifSoundFlag = true;
		useDefaultMessage = true;

		// Starts at speed 3 until a SPEED command changes it.
		messageSpeed = 3;

		scriptWaitTime = 0;
		scriptWaitSoundName = string.Empty;
	}

	//========================================
	// メッセージの削除
	//========================================
	public void ClearMessage()
	{
		// Clears the parsed lines and the shown text and restores the normal layout that
		// LOGINBONUS may have moved. Stage data, macros and resources are kept.
		fairyDialogText.Clear();
		textEngineObject.text = string.Empty;
		useDefaultMessage = true;

		Panel_Back.transform.localPosition = Vector3.zero;
		Panel_Chara.transform.localPosition = Vector3.zero;

		serifObject.transform.localPosition = new Vector3(0, 240, 0);

		if(rewardObject != null)
		{
			rewardObject.transform.localPosition	= new Vector3(110, 20, 0);
			rewardObject.SetActive(false);
		}
	}

	//========================================
	// デフォルトメッセージの登録
	//========================================
	public void SetDefaltParam(string message)
	{
		// PreBuildCommand adds this text after the script. It is left out if any message segment
		// of the script is exactly [NOUSEDEFAULT], and it is also skipped when an END stops the
		// script first.
		defalutMessage = message;
	}

	//========================================
	// ラインナンバー付きメッセージ追加
	//========================================
	public void AddMessage(string message)
	{
		// Prepares a line before parsing: tabs are removed, and every line break and every literal
		// backslash-n pair becomes [br]. CRLF is replaced before the single characters, so it
		// yields one [br] rather than two. For example a, tab, b, backslash, n, c becomes ab[br]c.
		string line = message
				.Replace("\t", string.Empty)
				.Replace("\r\n", "[br]")
				.Replace("\n", "[br]")
				.Replace("\r", "[br]")
				.Replace("\\n", "[br]")
				;

		//================================
		// コメント行はそのまま飛ばして改行だけ
		//================================
		if(message.StartsWith("//"))
		{
			// A comment line still advances the line counter, so line numbers keep matching the
			// source lines. The test looks at the raw text, so a line with a tab before // is
			// parsed as text.
			fairyDialogText.NextLine();
			return;
		}

		//================================
		// メッセージ追加
		//================================
		FairyDialogTextData.MessageData messageData = fairyDialogText.Add(line);
		PreLoadAsset(messageData);
	}

	//========================================
	// メッセージ追加
	//========================================
	public void AddMessage(int lineCount, string message)
	{
		// Used for the default message. Comment lines are dropped here without advancing the line
		// counter.
		string line = message
				.Replace("\t", string.Empty)
				.Replace("\r\n", "[br]")
				.Replace("\n", "[br]")
				.Replace("\r", "[br]")
				.Replace("\\n", "[br]")
				;
		//================================
		// コメント行はそのまま飛ばす
		//================================
		if(message.StartsWith("//"))
		{
			return;
		}

		//================================
		// メッセージ追加
		//================================
		FairyDialogTextData.MessageData messageData = fairyDialogText.Add(line);
		PreLoadAsset(messageData);
	}

	//========================================
	// 事前アセット読み込み
	//======================================
	private void PreLoadAsset(FairyDialogTextData.MessageData messageData)
	{
		// ASSET tags, written [key:ASSET:assetName], register the key's prefab and start loading
		// it as soon as the line is added, so loading overlaps the rest of setup. PreBuildCommand
		// later drops these commands.
		for(int i=0;i<messageData.data.Count;i++)
		{
			if(messageData.data[i].command == "ASSET")
			{
				fairyDialogResource.Add(messageData.data[i].target, messageData.data[i].param);
			}
		}
	}

	//========================================
	// モード指定付きプレイ
	//========================================
	public void Play(bool is_auto_close, bool is_close_button, bool is_touch, bool is_turbo=true, bool is_auto_skip=false, bool is_fade=true)
	{
		SetMode( is_auto_close,  is_close_button,  is_touch,  is_turbo,  is_auto_skip);
		Play(is_fade);
	}

	//========================================
	// プレイ
	//========================================
	public void Play(bool is_fade=true)
	{
		//================================
		// スクリプトが空で演出しても意味ない
		//================================
		if(fairyDialogText.IsEnpty)
		{
			// An empty parse queue means nothing was added, so the dialog closes at once instead
			// of opening.
			ForceClose();
			return;
		}

		//================================
		// オブジェクト起動
		//================================
		if(inputObject.activeSelf == false)
			inputObject.SetActive(true);
		if(serifObject.activeSelf == false)
			serifObject.SetActive(true);
		// is_fade decides whether the dark background shows behind the dialog. An ARROW command
		// can hide it later.
		fadeBackObject.SetActive(is_fade);
		labelSkipGuide.gameObject.SetActive(IsTurboMode);
		closeButtonObject.SetActive(IsCloseButtonMode);

		//================================
		// ビルド
		//================================
		PreBuildCommand();
		// Tween, command-wait and pause state from an earlier run are dropped after the build, so
		// the new script does not inherit them.
		finishEventTime = 0;
		commandWaitFlag = false;
		pauseFlag = false;

		//========================================
		// 実行中フラグ追加
		//========================================
		IsRunning = true;
		// The parent is activated as well, because ForceClose deactivates both.
		this.gameObject.SetActive(true);
		transform.parent.gameObject.SetActive(true);
	}

	/// <summary>
	/// Turns the parse queue into the script's command list. Empty and ASSET commands are dropped,
	/// MACRO definitions are stored, MACRO uses are expanded in place, and the default message is
	/// added at the end unless suppressed. Afterwards the parse queue is empty.
	/// </summary>
	void PreBuildCommand()
	{
		//================================
		// 余分な空白や改行は削除しつつ、コマンド分析
		//================================
		bool useDefaultflag = true;
		fairyDialogScript.Clear();
		List<FairyDialogTextData.MessageData.Data> buildData = new List<FairyDialogTextData.MessageData.Data>();

		while(fairyDialogText.IsEnpty == false)
		{
			FairyDialogTextData.MessageData.Data command = fairyDialogText.GetCommand();
			if(command == null)
			{
				continue;
			}
			if(command.command == string.Empty || command.command == "ASSET")
			{
				continue;
			}
			//========================================
			// マクロ解析
			//========================================
			if(command.command == "MACRO")
			{
				// A definition is written [NAME:MACRO:body], with the body listing bracketless
				// tags separated by commas. A use is [MACRO:NAME], which parses to command MACRO
				// with the name as param. For example [FAIRY:MACRO:C1:LEFT,C1:PTN:2] defines FAIRY
				// as [C1:LEFT][C1:PTN:2]. Definitions are processed in order, so a use must come
				// after its definition, and a use of an undefined name is dropped.
				if(command.target != string.Empty && command.param != string.Empty)
				{
					fairyDialogMacro.Add(command.target, command.param);
				}
				else if(fairyDialogMacro.IsMacro(command.param))
				{
					FairyDialogTextData.MessageData messageData = fairyDialogMacro.Get(command.param);
					for(int i=0;i<messageData.data.Count;i++)
					{
						if(messageData.data[i].command == string.Empty)
							continue;

						// Get returns copies, so stamping the using line's number here leaves the
						// stored macro unchanged. The expanded commands then count as being on the
						// using line for balloon styling.
						messageData.data[i].lineCount = command.lineCount;
						buildData.Add(messageData.data[i]);
					}
				}
			}
			else
			{
				//========================================
				// デフォルトメッセージ解析
				//========================================
				if(command.command == "MESSAGE" && command.param == "[NOUSEDEFAULT]")
				{
					useDefaultflag = false;
				}
				else
				{
					buildData.Add(command);
				}
			}
		}
		fairyDialogText.Clear();

		//================================
		// デフォルトメッセージを後ろに付加
		//================================
		if(useDefaultflag && useDefaultMessage && defalutMessage != string.Empty)
		{
			// The default message is parsed as its own short queue, and its commands are added
			// after everything else, so it shows once the script's own text is done.
			AddMessage(0, defalutMessage);
			while(fairyDialogText.IsEnpty == false)
			{
				FairyDialogTextData.MessageData.Data command = fairyDialogText.GetCommand();
				if(command.command == string.Empty || command.command == "ASSET")
				{
					continue;
				}
				buildData.Add(command);
			}
		}
		fairyDialogText.Clear();
		//================================
		// スクリプトにコマンドを登録
		//================================
		fairyDialogScript.Add(buildData);
	}

	//============================================================
	// CLASS DECLARATION
	//============================================================
	//========================================
	// リソースデータクラス
	//========================================
	public class FairyDialogResourceData
	{
		/// <summary>
		/// Load state of one prefab. IsReady turns true when the load callback delivers the object.
		/// </summary>
		public class CacheData
		{
			public CacheData()
				: this(string.Empty)
			{
			}
			public CacheData(string assetName)
			{
				this.assetName = assetName;
				this.gameObject = null;
				this.IsReady = false;
				this.IsError = false;
			}

			public string assetName;
			public bool IsReady{get;set;}
			public bool IsError{get;set;}
			public GameObject gameObject;
		}

		/// <summary>
		/// Key of the prefab now loading. When it is non-empty a load is in progress, and Update
		/// starts no other.
		/// </summary>
		public string downloadName = string.Empty;
		/// <summary>
		/// True while some registered key is not ready. The manager's Update returns early while it
		/// is set.
		/// </summary>
		public bool IsMustDownload { get; private set; }
		/// <summary>
		/// Keyed by the script's short key, such as C1. Each entry holds the asset name to load
		/// and, once ready, the prefab.
		/// </summary>
		public Dictionary<string, CacheData> resourceData = new Dictionary<string, CacheData>();

		public FairyDialogResourceData()
		{
			this.Clear();
		}

		public void Clear()
		{
			downloadName = string.Empty;
			IsMustDownload = false;
			// Drops the prefab references, then empties the dictionary and clears any pending
			// download state.
			string[] removeKeys = new string[resourceData.Keys.Count];
			resourceData.Keys.CopyTo(removeKeys, 0);
			for(int i=0;i<removeKeys.Length;i++)
			{
				if(resourceData[removeKeys[i]].gameObject != null)
					resourceData[removeKeys[i]].gameObject = null;
			}
			resourceData.Clear();
		}
		/// <summary>
		/// Registers a key once; a repeated key keeps its first asset name. For C1, a prefab cached
		/// by an earlier OnDisable is reused and marked ready, so no load starts. That entry gets
		/// the asset name Bustup0000, whatever assetName says.
		/// </summary>
		public void Add(string keyName, string assetName)
		{
			//================================
			// 既にあれば登録しない
			//================================
			if(resourceData.ContainsKey(keyName))
			{
				return;
			}

			//================================
			// キャッシュ
			//================================
			if(keyName == "C1")
			{
				var bundle = Managers.GetCacheData("FairyDialogManager.Bustup0000") as GameObject;
				if(bundle != null)
				{
					var cache = new CacheData("Bustup0000");
					cache.gameObject = bundle;
					cache.IsError = false;
					cache.IsReady = true;
					resourceData.Add("C1", cache);
					return;
				}
			}

			//================================
			// ないときだけ登録
			//================================
			resourceData.Add(keyName, new CacheData(assetName));
			// Each new key triggers an immediate Update, so loading starts during AddMessage
			// rather than on the next frame.
			IsMustDownload = true;
			Update();
		}

		/// <summary>
		/// Returns null for keys never registered by an ASSET command. Callers use the result as
		/// the child name to look up.
		/// </summary>
		public string AssetName(string keyName)
		{
			if(resourceData.ContainsKey(keyName) == false)
				return null;
			return resourceData[keyName].assetName;
		}
		/// <summary>
		/// Returns null until the load has finished, so creating characters or backgrounds before
		/// then silently does nothing.
		/// </summary>
		public GameObject Get(string keyName)
		{
			//================================
			// データの有無
			//================================
			if(resourceData.ContainsKey(keyName) == false)
				return null;

			//================================
			// 準備出来ていなかったら処理しない
			//================================
			if(resourceData[keyName].IsReady == false || resourceData[keyName].IsError)
				return null;
			return resourceData[keyName].gameObject;
		}

		/// <summary>
		/// Loads one prefab at a time. A call with no load in progress counts the ready keys,
		/// starts loading the first key that is not ready, and stops scanning. IsMustDownload
		/// clears only on a scan that finds every key ready. With three keys of which two are
		/// ready, a call starts the third and counts 2 of 3; after its callback, the next call
		/// counts 3 of 3 and clears the flag.
		/// </summary>
		public void Update()
		{
			//================================
			// download中はＲＥＴＵＲＮ
			//================================
			if(string.IsNullOrEmpty(downloadName) == false)
				return;

			//================================
			// 未ロードのものがあったらダウンロード
			//================================
			if(IsMustDownload)
			{
				string[] keytmp = new string[resourceData.Keys.Count];
				resourceData.Keys.CopyTo(keytmp, 0);
				//================================
				//  数の確認
				//================================
				int readyCount = 0;
				for(int i=0;i<keytmp.Length;i++)
				{
					if(resourceData[keytmp[i]].IsReady)
					{
						readyCount++;
						continue;
					}
					// 現在の画像のバンドルの取得
					this.downloadName = keytmp[i];
					// The callback looks its entry up through downloadName. That field still names
					// this key when the callback runs, because no second load starts until the
					// callback clears it.
					ResourceCache.Load<GameObject>(resourceData[downloadName].assetName).Subscribe(
						obj =>{
							resourceData[downloadName].gameObject = obj;
							resourceData[downloadName].IsReady = true;
							downloadName = string.Empty;
						});
					break;
				}

				//================================
				//  数が一致していたらダウンロード完了
				//================================
				if(readyCount == resourceData.Count)
				{
					IsMustDownload = false;
				}
			}
		}

		/// <summary>
		/// Only C1's prefab goes to the shared cache, and only once it has loaded.
		/// </summary>
		public GameObject GetFairyAssetBundleData()
		{
			//================================
			// すでに別のデータが登録されている場合はCachedataに登録させない
			//================================
			if(resourceData.ContainsKey("C1"))
			{
				return Get("C1");
			}
			return null;
		}
	}

	//========================================
	// マクロデータクラス
	//========================================
	public class FairyDialogMacroData
	{
		/// <summary>
		/// Maps a macro name to its parsed command list. A redefinition replaces the old list.
		/// </summary>
		public Dictionary<string, FairyDialogTextData.MessageData> macroData = new Dictionary<string, FairyDialogTextData.MessageData>();
		private FairyDialogTextData fairyDialogText = new FairyDialogTextData();			//! [変数] フェアリーダイアログテキストデータ

		public FairyDialogMacroData()
		{
			this.Clear();
		}

		public void Clear()
		{
			macroData.Clear();
		}

		public void Add(string keyName, string message)
		{
			fairyDialogText.Clear();
			// The comma-separated body becomes bracketed tags and is parsed with line number 0:
			// C1:LEFT,SE:BGM:title becomes [C1:LEFT][SE:BGM:title]. Every comma splits tags, so no
			// parameter inside a macro can contain a comma.
			FairyDialogTextData.MessageData messageData = fairyDialogText.Parse(0, "[" + message.Replace(",", "][") + "]");
			if(macroData.ContainsKey(keyName))
			{
				macroData[keyName] = messageData;
				return;
			}
			macroData.Add(keyName, messageData);
		}
		public bool IsMacro(string keyName)
		{
			if(macroData.ContainsKey(keyName))
				return true;
			return false;
		}
		/// <summary>
		/// Returns a deep copy. The dictionary indexer throws KeyNotFoundException for unknown
		/// names, so callers check IsMacro first.
		/// </summary>
		public FairyDialogTextData.MessageData Get(string keyName)
		{
			return new FairyDialogTextData.MessageData(macroData[keyName].data);
		}
	}

	//========================================
	// テキストデータクラス
	//========================================
	public class FairyDialogTextData
	{
		private static string COMMAND_MESSAGE = "MESSAGE";

		/// <summary>
		/// Line number given to the next line added through Add(string). Comment lines also advance
		/// it, through NextLine.
		/// </summary>
		private int lineCount = 0;
		/// <summary>
		/// One entry per added line, each holding that line's commands in order.
		/// </summary>
		private Queue<MessageData> messageQueue = new Queue<MessageData>();
		/// <summary>
		/// Matches [target:rest], where target contains no ] or colon and rest runs to the next ].
		/// Bracketed text without a colon, such as [br] or a colour code, does not match and stays
		/// part of the message text.
		/// </summary>
		private Regex regex = new Regex("\\[([^\\]:]*):([^\\]]*)\\]");

		public FairyDialogTextData()
		{
			this.Clear();
		}

		//================================
		// 空チェック
		//================================
		public bool IsEnpty
		{
			get
			{
				return (messageQueue.Count == 0);
			}
		}

		public void Clear()
		{
			messageQueue.Clear();
			lineCount = 0;
		}

		public void NextLine()
		{
			lineCount++;
		}

		//================================
		// 行番号を進めつつ追加
		//================================
		public MessageData Add(string message)
		{
			MessageData messageData = Add(lineCount, message);
			NextLine();
			return messageData;
		}
		public MessageData Add(int lineCount, string message)
		{
			MessageData messageData = Parse(lineCount, message);
			messageQueue.Enqueue(messageData);
			return messageData;
		}

		//================================
		// [対象:コマンド:パラメータ] の解析
		//================================
		public MessageData Parse(int lineCount, string message)
		{
			// Splits a line into commands in the order they appear. Text before a tag and text
			// after the last tag become MESSAGE commands, so Hi[WAIT:1]there gives MESSAGE Hi,
			// WAIT 1 and MESSAGE there.
			MessageData messageData = new MessageData();
			MatchCollection matches = regex.Matches(message);
			foreach(Match match in matches)
			{
				string whole = match.Groups[0].ToString();
				// message shrinks as matches are consumed. Each match is searched for in what
				// remains, so identical tags repeated on one line are taken one at a time.
				if(message.StartsWith(whole))
				{
					message = message.Substring(whole.Length);
				}
				else
				{
					//================================
					// コマンド前の文字列はメッセージ
					//================================
					int index = message.IndexOf(whole);
					messageData.data.Add(new MessageData.Data(lineCount, string.Empty, COMMAND_MESSAGE, message.Substring(0, index)));
					message = message.Substring(index + whole.Length);
				}

				// What follows the first colon decides the shape. [SE:BGM:title] gives target SE,
				// command BGM, param title. Further colons are joined back into the param, so
				// [A:B:c:d] gives param c:d.
				string target = match.Groups[1].ToString();
				string[] splitLine = match.Groups[2].ToString().Split(new char[]{':'});
				if(splitLine.Length == 2)
				{
					messageData.data.Add(new MessageData.Data(lineCount, target, splitLine[0], splitLine[1]));
				}
				else if(splitLine.Length > 2)
				{
					string param = splitLine[1];
					for(int i=2;i<splitLine.Length;i++)
					{
						param += ":" + splitLine[i];
					}
					messageData.data.Add(new MessageData.Data(lineCount, target, splitLine[0], param));
				}
				else if(target.Length == 2 || target.StartsWith("BG"))
				{
					// With a single value, a two-letter target or one starting with BG makes that
					// value the command: [C1:LEFT] gives target C1, command LEFT. Any other target
					// becomes a command with the value as param: [WAIT:1.5] gives command WAIT,
					// param 1.5, and [CHARA:LEFT] gives command CHARA, param LEFT. Update's layer
					// commands accept both shapes.
					messageData.data.Add(new MessageData.Data(lineCount, target, splitLine[0], string.Empty));
				}
				else
				{
					messageData.data.Add(new MessageData.Data(lineCount, string.Empty, target, splitLine[0]));
				}
			}

			//================================
			// 残りはメッセージ
			//================================
			if(message != string.Empty)
			{
				messageData.data.Add(new MessageData.Data(lineCount, string.Empty, COMMAND_MESSAGE, message));
			}
			return messageData;
		}

		//================================
		// 先頭のコマンドを取り出す
		//================================
		public MessageData.Data GetCommand()
		{
			// Returns the first command of the oldest line that still has commands, and removes
			// it. Lines whose commands are used up, or that never had any, are discarded. Returns
			// null when only empty lines remained.
			if(IsEnpty)
				return null;

			MessageData messageData = null;
			while(messageQueue.Count != 0)
			{
				messageData = messageQueue.Peek();
				if(messageData.data.Count == 0)
				{
					messageQueue.Dequeue();
				}
				else
				{
					break;
				}
			}
			if(messageQueue.Count == 0)
				return null;

			MessageData.Data command = messageData.data[0];
			if(messageData.data.Count <= 1)
			{
				messageQueue.Dequeue();
			}
			else
			{
				messageData.data.RemoveAt(0);
			}
			return command;
		}

		//========================================
		// メッセージデータクラス
		//========================================
		public class MessageData
		{
			public List<Data> data = new List<Data>();

			public MessageData()
			{
			}
			/// <summary>
			/// Copy constructor used by macros. Each Data is copied, so changes to the copy's
			/// commands do not reach the source.
			/// </summary>
			public MessageData(List<Data> d)
			{
				for(int i=0;i<d.Count;i++)
				{
					data.Add(new Data(d[i]));
				}
			}

			//========================================
			// コマンドデータクラス
			//========================================
			public class Data
			{
				/// <summary>
				/// Number of the source line, used for balloon styling and NowStringNo.
				/// </summary>
				public int lineCount;
				public string target;
				public string command;
				public string param;

				public Data()
					: this(0, string.Empty, string.Empty, string.Empty)
				{
				}
				public Data(Data d)
					: this(d.lineCount, d.target, d.command, d.param)
				{
				}
				public Data(int lineCount, string command)
					: this(lineCount, string.Empty, command, string.Empty)
				{
				}
				public Data(int lineCount, string command, string param)
					: this(lineCount, string.Empty, command, param)
				{
				}
				public Data(int lineCount, string target, string command, string param)
				{
					this.lineCount = lineCount;
					this.target = target;
					this.command = command;
					this.param = param;
				}

				public override string ToString()
				{
					return string.Format("l:{0} t:{1} c:{2} p:{3}", lineCount, target, command, param);
				}
			}
		}
	}

	//========================================
	// ステージデータクラス
	//========================================
	public class FairyDialogStageData
	{
		//========================================
		// ステージデータクラス
		//========================================
		public class Data
		{
			public Data()
				: this(0, 0)
			{
			}
			public Data(int layer)
				: this(layer, 0)
			{
			}
			public Data(int layer, int depth)
			{
				this.layer = layer;
				this.depth = depth;
			}

			public int layer;
			public int depth;
		}

		//========================================
		// ステージ位置データクラス
		//========================================
		public class Position
		{
			public Position()
				: this(0,0)
			{
			}
			public Position(float x, float y)
			{
				this.x = x;
				this.y = y;
			}
			public float x;
			public float y;
			public override string ToString()
			{
				return "x:" + x + " y:" + y;
			}
		}

		//================================
		// Dictionaryクラスの実装
		//================================
		public class LinkedHashMap
		{

			//================================
			// Dictionary型，双方向リンクリスト
			//================================
			private readonly Dictionary<string, LinkedListNode<KeyValuePair<string, Data>>> dict =
				new Dictionary<string, LinkedListNode<KeyValuePair<string, Data>>>();
			/// <summary>
			/// Insertion-ordered map. The dictionary finds a node by key and the linked list keeps
			/// the order, which slot assignment depends on: a character's slot is its position
			/// among the keys of its layer.
			/// </summary>
			private readonly LinkedList<KeyValuePair<string, Data>> list =
				new LinkedList<KeyValuePair<string, Data>>();

			//================================
			// 存在チェック
			//================================
			public bool ContainsKey(string key)
			{
				return dict.ContainsKey(key);
			}

			//================================
			// Add
			//================================
			public void Add(string key, Data value)
			{
				DoAdd(key, value);
			}
			private void DoAdd(string key, Data value)
			{
				var kvp = new KeyValuePair<string, Data>(key, value);
				var node = new LinkedListNode<KeyValuePair<string, Data>>(kvp);
				// Dictionary.Add rejects a duplicate key, so callers check ContainsKey first.
				dict.Add(key, node);
				list.AddLast(node);
			}

			//================================
			// Remove
			//================================
			public bool Remove(string key)
			{
				LinkedListNode<KeyValuePair<string, Data>> node;
				if(dict.TryGetValue(key, out node) == false)
					return false;

				DoRemove(node);
				return true;
			}
			private void DoRemove(LinkedListNode<KeyValuePair<string, Data>> node)
			{
				dict.Remove(node.Value.Key);
				list.Remove(node);
			}

			//================================
			// Try
			//================================
			public bool TryGetValue(string key, out Data value)
			{
				LinkedListNode<KeyValuePair<string, Data>> node;
				if(dict.TryGetValue(key, out node))
				{
					value = node.Value.Value;
					return true;
				}

				value = null;
				return false;
			}
			private bool TryGetNode(string key, Data value, out LinkedListNode<KeyValuePair<string, Data>> node)
			{
				LinkedListNode<KeyValuePair<string, Data>> n;
				if(dict.TryGetValue(key, out n))
				{
					// Data does not override Equals, so this compares references: the pair matches
					// only with the very same Data object.
					if(EqualityComparer<Data>.Default.Equals(value, n.Value.Value))
					{
						node = n;
						return true;
					}
				}

				node = null;
				return false;
			}

			//================================
			// 要素同士の入れ替え
			//================================
			public Data this[string key]
			{
				get
				{
					return dict[key].Value.Value;
				}
				// Assigning to an existing key puts a new node in the old one's place, so the
				// order is kept. A new key is added at the end.
				set
				{
					LinkedListNode<KeyValuePair<string, Data>> node;
					if(dict.TryGetValue(key, out node) == false)
					{
						DoAdd(key, value);
						return;
					}

					DoSet(node, key, value);
				}
			}
			private void DoSet(LinkedListNode<KeyValuePair<string, Data>> node, string key, Data value)
			{
				var kvp = new KeyValuePair<string, Data>(key, value);
				var newNode = new LinkedListNode<KeyValuePair<string, Data>>(kvp);
				dict[key] = newNode;
				list.AddAfter(node, newNode);
				list.Remove(node);
			}

			/// <summary>
			/// Keys and Values return array snapshots in insertion order.
			/// </summary>
			public ICollection<string> Keys
			{
				get{return list.Select(p => p.Key).ToArray();}
			}
			public ICollection<Data> Values
			{
				get{return list.Select(p => p.Value).ToArray();}
			}

			public void Clear()
			{
				dict.Clear();
				list.Clear();
			}

			public int Count
			{
				get{return dict.Count;}
			}

			/// <summary>
			/// foreach in the stage code uses this enumerator, so every walk follows insertion
			/// order.
			/// </summary>
			public IEnumerator<KeyValuePair<string, Data>> GetEnumerator()
			{
				return list.GetEnumerator();
			}

			public void Add(KeyValuePair<string, Data> item)
			{
				Add(item.Key, item.Value);
			}

			public bool Contains(KeyValuePair<string, Data> item)
			{
				LinkedListNode<KeyValuePair<string, Data>> node;
				return TryGetNode(item.Key, item.Value, out node);
			}

			public void CopyTo(KeyValuePair<string, Data>[] array, int arrayIndex)
			{
				list.CopyTo(array, arrayIndex);
			}

			public bool Remove(KeyValuePair<string, Data> item)
			{
				LinkedListNode<KeyValuePair<string, Data>> node;
				if(TryGetNode(item.Key, item.Value, out node) == false)
					return false;

				DoRemove(node);
				return true;
			}
		}

		/// <summary>
		/// Every character and background key with its layer and depth, in the order that decides
		/// slot indexes. Both ChangePosition overloads replace the whole map.
		/// </summary>
		public LinkedHashMap			layerData = new LinkedHashMap();
		/// <summary>
		/// Fixed positions per key from SETPOSITION or MOVEPOSITION. GetPosition prefers them over
		/// slot positions.
		/// </summary>
		public Dictionary<string, Position>	directPositonData = new Dictionary<string, Position>();
		/// <summary>
		/// Row n lists the slot positions used when n+1 characters share a layer. Filled by
		/// POSITION commands.
		/// </summary>
		public List<List<Position>>		bamiruPosition = new List<List<Position>>();

		/// <summary>
		/// Layer 0 means no layer, and GetLayer returns it for unknown keys.
		/// </summary>
		public static int LAYER_LEFT = 1;
		public static int LAYER_RIGHT = 2;
		public static int LAYER_CENTER = 3;
		public static int LAYER_BG = 4;

		/// <summary>
		/// Unknown names, including empty ones, give 0, which UPDATE treats as all layers.
		/// </summary>
		public int GetLayerEnum(string name)
		{
			if(name == "LEFT")
			{
				return FairyDialogStageData.LAYER_LEFT;
			}
			else if(name == "RIGHT")
			{
				return FairyDialogStageData.LAYER_RIGHT;
			}
			else if(name == "CENTER")
			{
				return FairyDialogStageData.LAYER_CENTER;
			}
			else if(name == "BG")
			{
				return FairyDialogStageData.LAYER_BG;
			}
			return 0;
		}


		public void Clear()
		{
			layerData.Clear();
			directPositonData.Clear();
			bamiruPosition.Clear();
		}

		/// <summary>
		/// An existing key keeps its place in the order and its depth, and only its layer changes.
		/// A new key is added at the end with depth 11, or 0 for a background.
		/// </summary>
		public void SetLayer(string keyName, int layer)
		{
			if(layerData.ContainsKey(keyName))
			{
				layerData[keyName].layer = layer;
				return;
			}
			if(layer == FairyDialogStageData.LAYER_BG)
			{
				layerData.Add(keyName, new FairyDialogStageData.Data(layer));
			}
			else
			{
				layerData.Add(keyName, new FairyDialogStageData.Data(layer, 11));
			}
		}
		public void RemoveLayer(string keyName)
		{
			if(layerData.ContainsKey(keyName))
				layerData.Remove(keyName);
		}
		/// <summary>
		/// Text that is not a number gives depth 11. An unknown key is added to the LEFT layer with
		/// that depth.
		/// </summary>
		public void SetDepth(string keyName, string depth)
		{
			int num;
			if(int.TryParse(depth, out num) == false)
				num = 11;

			if(layerData.ContainsKey(keyName))
			{
				layerData[keyName].depth = num;
				return;
			}
			layerData.Add(keyName, new FairyDialogStageData.Data(FairyDialogStageData.LAYER_LEFT, num));
		}

		public int GetLayer(string keyName)
		{
			if(layerData.ContainsKey(keyName))
				return layerData[keyName].layer;

			return 0;
		}

		public int GetDepth(string keyName)
		{
			if(layerData.ContainsKey(keyName))
				return layerData[keyName].depth;
			return 0;

		}

		/// <summary>
		/// Stores the slot row for command characters from param x1,y1,x2,y2 and so on; a missing
		/// final y and any part that does not parse become 0. Missing lower rows are filled from
		/// the start of this list. On an empty table, command 3 with six numbers sets row 0 to the
		/// first slot, row 1 to the first two and row 2 to all three.
		/// </summary>
		public void SetPosition(string command, string param)
		{
			//========================================
			// 表示可能キャラ数
			//========================================
			int numKey;
			if(int.TryParse(command, out numKey) == false)
				numKey = 0;

			//========================================
			// 追加データ作成
			//========================================
			List<Position> addPositionRow = new List<Position>();
			string[] list = param.Split(new char[]{','});
			for(int i=0; i<list.Length; i++)
			{
				Position pos = new Position();

				float num;
				if(float.TryParse(list[i], out num) == false)
					num = 0;
				pos.x = num;

				// Advancing i here pairs each x with the value after it as its y.
				i++;

				if(i<list.Length)
				{
					if(float.TryParse(list[i], out num) == false)
						num = 0;
				}
				else
				{
					num = 0;
				}
				pos.y = num;
				addPositionRow.Add(pos);
			}

			//========================================
			// 初期化も兼ねて表示数分の行数を作成
			//========================================
			for(int i=0; i<numKey; i++)
			{
				if(bamiruPosition.Count < i)
				{
					List<Position> positionRow = new List<Position>();
					for(int j=0; j<i; j++)
					{
						positionRow.Add(addPositionRow[j]);
					}
					bamiruPosition.Add(positionRow);
				}
			}

			//========================================
			// 新たな値をポジションデータに登録
			//========================================
			if(bamiruPosition.Count < numKey)
			{
				bamiruPosition.Add(addPositionRow);
			}
			else
			{
				// An existing row for this count is replaced.
				bamiruPosition[numKey-1] = addPositionRow;
			}
		}
		/// <summary>
		/// Only an exact x,y pair is stored, and anything else leaves the override as it was. A new
		/// pair replaces the key's old override.
		/// </summary>
		public void SetPositionEx(string command, string param)
		{
			string[] list = param.Split(new char[]{','});
			if(list.Length == 2)
			{
				float num;
				Position pos = new Position();
				if(float.TryParse(list[0], out num) == false)
					num = 0;
				pos.x = num;
				if(float.TryParse(list[1], out num) == false)
					num = 0;
				pos.y = num;
				//========================================
				// 新たな値をポジションデータに登録
				//========================================
				if(directPositonData.ContainsKey(command))
					directPositonData.Remove(command);
				directPositonData.Add(command, pos);
			}
		}
		public void DeletePositionEx(string command)
		{
			if(directPositonData.ContainsKey(command))
				directPositonData.Remove(command);
		}

		//========================================
		// 一つだけ取り出す
		//========================================
		public Position GetPosition(string keyName)
		{
			//================================
			// Ex指定は直接上書き
			//================================
			if(directPositonData.ContainsKey(keyName))
			{
				// Finds the slot for one key. The override wins if there is one; keys not on stage
				// give (0, 0). Otherwise the slot comes from the row for the layer's current
				// count, at the key's index within its layer. With C1, C2 and C3 on LEFT in that
				// order, C2 reads row 2, index 1. Missing row data gives (0, 0) and a log message.
				return directPositonData[keyName];
			}
			else if(layerData.ContainsKey(keyName) == false)
			{
				return new Position();
			}

			//========================================
			// 該当はむずかしいｗ
			//========================================
			int bamiruIndex = GetBamiruIndex(keyName);
			int layerIndex = 0;
			foreach(var pair in layerData)
			{
				if(pair.Key == keyName)
				{
					try
					{
						//========================================
						// 不具合対応のためにtry catchで囲う
						//========================================
						if(bamiruPosition[bamiruIndex].Count < layerIndex)
						{
							return new Position();
						}
						return bamiruPosition[bamiruIndex][layerIndex];
					}
					catch
					{
						UnityEngine.Debug.Log("positionデータ不足");
						return new Position();
					}
				}
				if(pair.Value.layer == layerData[keyName].layer)
				{
					layerIndex++;
				}
			}
			return new Position();
		}

		/// <summary>
		/// Maps each key on a layer to its slot in the row for the layer's current count. Keys
		/// whose slot data is missing are logged and left out.
		/// </summary>
		public Dictionary<string, Position> GetPositions(int layer)
		{
			Dictionary<string, Position> posList = new Dictionary<string, Position>();

			int bamiruIndex = GetBamiruIndex(layer);
			int layerIndex = 0;
			foreach(var pair in layerData)
			{
				if(pair.Value.layer == layer)
				{
					try
					{
						//========================================
						// 不具合対応のためにtry catchで囲う
						//========================================
						posList.Add(pair.Key, bamiruPosition[bamiruIndex][layerIndex]);
						layerIndex++;
					}
					catch
					{
						UnityEngine.Debug.Log("positionデータ不足");
					}
				}
			}
			return posList;
		}

		/// <summary>
		/// Slots for the layer's other keys, taken from the row for one fewer character, with
		/// indexes counted without keyName; missing slots are left out. With C1, C2 and C3 on LEFT
		/// and keyName C2, row 1 is used, C1 gets index 0 and C3 index 1.
		/// </summary>
		public Dictionary<string, Position> GetPositionsOffTarget(string keyName)
		{
			int layer = GetLayer(keyName);
			int bamiruIndex = GetBamiruIndex(layer);
			if(bamiruIndex > 0)
				bamiruIndex--;
			Dictionary<string, Position> posList = new Dictionary<string, Position>();
			int layerIndex = 0;
			foreach(var pair in layerData)
			{
				if(pair.Value.layer == layer && pair.Key != keyName)
				{
					if(bamiruIndex < bamiruPosition.Count && layerIndex < bamiruPosition[bamiruIndex].Count)
						posList.Add(pair.Key, bamiruPosition[bamiruIndex][layerIndex]);
					layerIndex++;
				}
			}
			return posList;
		}

		//========================================
		// キーネームの位置で登録
		//========================================
		public int ChangePosition(string keyName)
		{
			//========================================
			//[param1],[param2]
			//========================================
			string[] spritline = keyName.Split(new char[]{','});

			// Swaps two keys, given as a,b, in the stage order. Each keeps its own layer and
			// depth, so two characters on the same layer trade slots. The param needs both names
			// separated by a comma. Returns a's layer, or CENTER when either key is unknown.
			if(layerData.ContainsKey(spritline[0]) == false)
				return FairyDialogStageData.LAYER_CENTER;
			FairyDialogStageData.Data p1 = layerData[spritline[0]];

			if(layerData.ContainsKey(spritline[1]) == false)
				return FairyDialogStageData.LAYER_CENTER;
			FairyDialogStageData.Data p2 = layerData[spritline[1]];

			//========================================
			// 位置を入れ替える
			//========================================
			LinkedHashMap dicTmp = new LinkedHashMap();
			// For A,B with the order A, X, B, the new order is B, X, A.
			foreach(var pair in layerData)
			{
				if(pair.Key != spritline[0] && pair.Key != spritline[1])
				{
					dicTmp.Add(pair.Key, pair.Value);
					continue;
				}
				if(pair.Key == spritline[0])
				{
					dicTmp.Add(spritline[1], p2);
				}
				else
				{
					dicTmp.Add(spritline[0], p1);
				}
			}
			layerData = dicTmp;
			return GetLayer(spritline[0]);
		}

		/// <summary>
		/// Moves keyName to the given index among the keys of its layer; the others keep their
		/// relative order. Text that does not parse means index 0, and an index at or past the
		/// layer's count puts the key at the end of the map. With C1, C2 and C3 on LEFT, moving C3
		/// to 0 gives C3, C1, C2.
		/// </summary>
		public void ChangePosition(string keyName, string param)
		{
			int toIndex;
			if(int.TryParse(param, out toIndex) == false)
				toIndex = 0;

			//========================================
			// キーネームの位置を確認
			//========================================
			if(layerData.ContainsKey(keyName) == false)
				return;
			FairyDialogStageData.Data target = layerData[keyName];

			int currentIndex = 0;
			LinkedHashMap dicTmp = new LinkedHashMap();
			//========================================
			// 書き換え
			//========================================
			foreach(var pair in layerData)
			{
				if(pair.Value.layer == target.layer)
				{
					if(currentIndex == toIndex)
					{
						dicTmp.Add(keyName, target);
					}
					if(pair.Key != keyName)
					{
						dicTmp.Add(pair.Key, pair.Value);
					}
					currentIndex++;
				}
				else
				{
					dicTmp.Add(pair.Key, pair.Value);
				}
			}
			if(dicTmp.ContainsKey(keyName) == false)
				dicTmp.Add(keyName, target);
			layerData = dicTmp;
		}

		/// <summary>
		/// Row index for the key's layer: the number of keys on that layer minus one, never below
		/// 0. The key must be on stage, because its layer is read through the indexer.
		/// </summary>
		private int GetBamiruIndex(string keyName)
		{
			int count = -1;
			foreach(var obj in layerData)
			{
				if(obj.Value.layer == layerData[keyName].layer)
					count++;
			}
			if(count == -1)
				count = 0;
			return count;
		}
		/// <summary>
		/// Same count for a layer number. One character uses row 0 and three use row 2; an empty
		/// layer also gives 0.
		/// </summary>
		private int GetBamiruIndex(int layer)
		{
			int count = -1;
			foreach(var obj in layerData)
			{
				if(obj.Value.layer == layer)
					count++;
			}
			if(count == -1)
				count = 0;
			return count;
		}

		/// <summary>
		/// Debug text listing each row number followed by its slots.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			for(int i=0; i<bamiruPosition.Count; i++)
			{
				sb.AppendFormat("{0} ", i);
				for(int j=0; j<bamiruPosition[i].Count; j++)
				{
					sb.AppendFormat("{0} ", bamiruPosition[i][j].ToString());
				}
				sb.AppendLine();
			}

			return sb.ToString();
		}
	}


	//========================================
	// シナリオスクリプトクラス
	//========================================
	public class FairyDialogScriptData
	{
		/// <summary>
		/// Index of the next command to run. JUMP, END and OnButton move it.
		/// </summary>
		public int programCounter = 0;
		/// <summary>
		/// Line number of the command fetched last, exposed as NowStringNo.
		/// </summary>
		public int lineNo = 0;
		public List<FairyDialogTextData.MessageData.Data> scriptList = new List<FairyDialogTextData.MessageData.Data>();

		public bool IsEnd
		{
			get
			{
				return (scriptList.Count <= programCounter);
			}
		}
		/// <summary>
		/// Peeks at the raw next entry without skipping labels or following JUMP, unlike Get.
		/// FairyDialogSelectData uses it to look ahead.
		/// </summary>
		public FairyDialogTextData.MessageData.Data Next
		{
			get
			{
				if(programCounter < scriptList.Count)
					return scriptList[programCounter];

				return null;
			}
		}

		public void Clear()
		{
			scriptList.Clear();
			programCounter = 0;
			lineNo = 0;
		}

		public void Add(FairyDialogTextData.MessageData.Data data)
		{
			scriptList.Add(data);
		}
		public void Add(List<FairyDialogTextData.MessageData.Data> data)
		{
			scriptList.AddRange(data);
		}

		/// <summary>
		/// Fetches the next command to run. LABEL and empty commands are skipped, and JUMP moves
		/// the counter and carries on. END moves the counter to the end and returns null, so the
		/// caller's loop stops and IsEnd turns true.
		/// </summary>
		public FairyDialogTextData.MessageData.Data Get()
		{
			//================================
			// プログラムカウンターが溜まるまで繰り返すかも
			//================================
			while(this.IsEnd == false)
			{
				FairyDialogTextData.MessageData.Data command = scriptList[programCounter];
				programCounter++;

				if(command == null)
					continue;

				// 行番号を保存しておく
				lineNo = command.lineCount;

				//================================
				// スクリプト終了
				//================================
				if(command.command == "END")
				{
					programCounter = scriptList.Count;
					return null;
				}

				//================================
				// ラベルと空コマンドは飛ばす
				//================================
				if(command.command == "LABEL" || command.command == string.Empty)
				{
					continue;
				}
				//================================
				// 指定ラベルまでスキップ
				//================================
				else if(command.command == "JUMP")
				{
					// Jump lands on the LABEL itself, which the next pass skips. An unknown label
					// leaves the counter just after the JUMP.
					Jump(command.param);
				}
				//================================
				// コマンドを取得
				//================================
				else
				{
					return command;
				}
			}
			return null;
		}

		//================================
		// ラベルにジャンプ
		//================================
		public void Jump(string param)
		{
			// Searches from the start, so when labels repeat the first one wins. The counter is
			// left unchanged when no label matches.
			for(int i=0;i<scriptList.Count; i++)
			{
				if(scriptList[i] == null)
					continue;

				if(scriptList[i].command == "LABEL" && scriptList[i].param == param)
				{
					programCounter = i;
					return;
				}
			}
		}
	}

	public class FairyDialogSelectData
	{
		/// <summary>
		/// Taken from the TYPE command's param, and 1 when that is not a number.
		/// </summary>
		private int type;
		/// <summary>
		/// Text of the MESSAGE right after the TYPE command. It keeps its previous value when no
		/// message follows.
		/// </summary>
		private string header;
		/// <summary>
		/// Maps each choice key, which is the jump label, to its choice text.
		/// </summary>
		private Dictionary<string, string> data = new Dictionary<string, string>();

		/// <summary>
		/// Reads a choice block: [SELECT:TYPE:n], an optional message used as the header, then one
		/// or more [SELECT:label,text] commands. Returns true when at least one choice was read and
		/// another command follows. If the script ends right after the choices, it returns false
		/// and no dialog opens.
		/// </summary>
		public bool Register(FairyDialogTextData.MessageData.Data param, FairyDialogScriptData script)
		{
			//========================================
			// 新しくはじめるときは初期化
			//========================================
			if(int.TryParse(param.param, out type) == false)
				type = 1;
			data.Clear();

			//========================================
			// 先にメッセージがあったらヘッダーに反映する
			//========================================
			if(script.Next != null && script.Next.command == "MESSAGE")
			{
				// script.Get also advances past the message, so it is not shown again as ordinary
				// text.
				FairyDialogTextData.MessageData.Data message = script.Get();
				header = message.param;
			}

			//========================================
			// 選択肢データがなくなるまで
			//========================================
			while(true)
			{
				FairyDialogTextData.MessageData.Data select = script.Next;
				if(select == null)
					return false;

				if(select.command != "SELECT")
				{
					//選択肢が入っていないので空
					if(data.Count > 0)
					{
						return true;
					}
					return false;
				}

				//======================
				// 選択ラインを分解
				//======================
				script.Get();
				// The first field is the jump label, and the rest, commas included, is the button
				// text: yes_end,Yes, please gives label yes_end and text "Yes, please". Each label
				// in a block must be distinct, since Dictionary.Add rejects a repeated key.
				string[] splitLine = select.param.Split(new char[]{','});
				string label = splitLine[1];
				for(int i=2;i<splitLine.Length;i++)
				{
					label += "," + splitLine[i];
				}
				// 選択肢を登録
				data.Add(splitLine[0], label);
			}
		}

		//========================================
		// 選情報チェッカ
		//========================================
		public bool IsHeader	{	get{return (header != string.Empty);} }
		public string GetHeader()	{	return header;	}
		/// <summary>
		/// idx counts choices in the order the dictionary enumerates its keys. GetText and GetLabel
		/// use the same order, so button n's text and label stay paired.
		/// </summary>
		public bool IsData(int idx)		{	return idx < data.Count;	}
		public string GetText(int idx)		{	string[] key = new string[data.Keys.Count];data.Keys.CopyTo(key, 0);	return data[key[idx]];	}
		public string GetLabel(int idx)		{	string[] key = new string[data.Keys.Count];data.Keys.CopyTo(key, 0);	return key[idx];	}
	}
}
