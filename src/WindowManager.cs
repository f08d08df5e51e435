/*
 * Keeps a stack of UI panels ("frames") with the topmost at index 0, and slides them in and out
 * when panels are pushed and popped. Each frame's option also selects a background widget and
 * header text that are applied when the frame becomes active. Each transition holds a
 * reference-counted input blocker until its animation ends, and only then is the covered frame
 * deactivated or the removed one destroyed. Panels that implement IFrameWindow get lifecycle
 * callbacks, and push and pop also call script hooks. Static wrappers forward to the singleton
 * instance, and the extension at the end ties any observable to the screen lock.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using SLua;

[CustomLuaClass]
public class WindowManager : MonoSingleton<WindowManager>
{
	public GameObject rootWindow;
	public GameObject rootWindowCenter;
	public UIWidget[] backgrounds;
	public GameObject mainBg;
	public UIWidget ScreenBorder;

	public class FrameInfo
	{
		/// <summary>
		/// Panel shown for this stack entry; its GetComponent lookups drive the IFrameWindow
		/// callbacks.
		/// </summary>
		public GameObject Panel; // currently active panel
		public FrameOption Option;
	}
	/// <summary>
	/// Callback order for a pushed panel: OnFrameStart once, then OnFrameActivate and
	/// OnFrameDeactivate each time another frame covers or uncovers it, then OnFrameFinish when it
	/// is destroyed.
	/// </summary>
	public interface IFrameWindow
	{
		void OnFrameStart(FrameOption opt);
		void OnFrameActivate();
		void OnFrameDeactivate();
		void OnFrameFinish();
	}

	/// <summary>
	/// Filled in Start from the backgrounds array, keyed by the part of each widget name after ':'.
	/// </summary>
	Dictionary<string, UIWidget> backgroundDict = new Dictionary<string, UIWidget>();
	private Color curBackgroundColor = Color.white;

	/// <summary>
	/// Index 0 is the visible top frame; pushes insert at 0 and pops remove from 0.
	/// </summary>
	private List<FrameInfo> frameStack = new List<FrameInfo>();
	private string curBackground = null;

	private GameObject screenLocker = null;
	/// <summary>
	/// Reference count of LockScreen calls not yet matched by UnlockScreen; the locker is shown
	/// while it is above zero.
	/// </summary>
	private int screenLockCount = 0;


	public static FrameOption GetDefaultOption()
	{
		FrameOption opt = new FrameOption();
		opt.Style = TransitionStyle.Slide;
		opt.BackgroundColor = Color.white;
		return opt;
	}

	void Start()
	{
		foreach(UIWidget background in this.backgrounds){
			// For a widget named "Bg:home" the key is "home"; the name must contain ':', and a
			// second ':' would cut the key short.
			var backgroundKey = background.name.Split (':')[1];
			backgroundDict [backgroundKey] = background;
		}
	}

	/// <summary>
	/// Records an already placed panel as the stack's only frame without reparenting, starting or
	/// activating it, and does nothing when frames already exist.
	/// </summary>
	public void DoPushOldTypeFrame(GameObject panel, FrameOption opt = null)
	{
		// 旧式のフレームと共存させない
		if (frameStack.Count () > 0) {
			return;
		}

		// 後始末
		if (opt == null) {
			opt = GetDefaultOption();
		}
		opt.OldType = true;

		// Saved so DestroyFrame can reset this panel's slide tween relative to where it sits now.
		opt.BasePosition = panel.transform.localPosition;

		opt.Background = "home";

		var home = HomeManager.instance;
		if (home != null) {
			opt.HeaderTitle = home.spriteHeaderLabel.text;
			opt.HeaderDesc = home.labelGuide.text;
		}

		frameStack.Add(new FrameInfo {
			Panel = panel,
			Option = opt,
		});
	}
	public void DoPushFrame(GameObject panel, FrameOption opt)
	{
		Configure.Log("WindowManager.Log", "PushFrame " + frameStack.Count());

		// 後始末
		if (opt == null) {
			opt = GetDefaultOption();
		}

		// 現在表示中のフレーム
		FrameInfo oldFrame = null;
		if (frameStack.Count() > 0) {
			oldFrame = frameStack[0];
		}

		// フレームを作る
		panel.transform.parent = this.rootWindow.transform;
		panel.transform.localScale = Vector3.one;
		panel.transform.localPosition = Vector3.zero;

		this.ResizeBorder(panel);

		var newFrame = new FrameInfo {
			Panel = panel,
			Option = opt,
		};

		frameStack.Insert(0, newFrame);

		StartFrame (newFrame);
		ActivateFrame (newFrame);

		// Inherits the covered frame's background before Fadein applies it, so a frame with no
		// background of its own keeps the current one.
		if(newFrame.Option.Background == null && oldFrame != null){
			newFrame.Option.Background = oldFrame.Option.Background;	
		}

		// フレームを消す
		Fadein(newFrame, oldFrame).Subscribe(_=>{
			if(oldFrame != null){
				DeactivateFrame (oldFrame);
			}
		});

		ScriptMachine.Instance.ExecuteSafe ("Hooks.OnPushFrame", newFrame);
	}

	public void DoPopFrame(FrameOption opt)
	{
		Configure.Log("WindowManager.Log", "PopFrame " + frameStack.Count());
		
		// 後始末
		if (opt == null) {
			opt = GetDefaultOption();
		}

		// スタックが空なら何もしない
		if (frameStack.Count() == 0) {
			return;
		}

		var oldFrame = frameStack[0];
		frameStack.RemoveAt(0);

		// Panelに通知
		oldFrame.Panel.SendMessage ("BeforeFrameFinish", SendMessageOptions.DontRequireReceiver);

		// 新しいフレームがあるなら表示する
		FrameInfo newFrame = null;
		if (frameStack.Count() > 0) {
			newFrame = frameStack[0];
			ActivateFrame (newFrame);
		}

		// フレームを消す
		Fadeout(newFrame, oldFrame).Subscribe(_=>{
			if(oldFrame != null){
				DeactivateFrame (oldFrame);
				DestroyFrame (oldFrame);
			}
		});

		// Needed even when no frame remains, because ActivateFrame, which also updates the back
		// key, only runs for a remaining frame.
		UpdateBackKey();

		ScriptMachine.Instance.ExecuteSafe ("Hooks.OnPopFrame", oldFrame);
	}

	public void ResizeBorder(GameObject panel)
	{
		if (ScreenBorder == null) {
			return;
		}

		// Panels without a child named "Border" carrying a UIWidget are left unchanged.
		var borderTransform = panel.transform.FindChild ("Border");
		if (borderTransform == null) {
			return;
		}
		var border = borderTransform.GetComponent<UIWidget> ();
		if (border == null) {
			return;
		}

		border.transform.localPosition = ScreenBorder.transform.localPosition;
		border.width = ScreenBorder.width;
		border.height = ScreenBorder.height;
	}

	public void DoClearAllFrame(FrameOption opt)
	{
		// 後始末
		if (opt == null) {
			opt = GetDefaultOption();
		}

		bool first = true;
		// Only the top frame is animated out and deactivated after its fade; frames below it are
		// destroyed at once without a deactivate callback. The stack is emptied right away, before
		// that fade ends.
		while (frameStack.Count () > 0) {
			var frame = frameStack[0];

			// Panelに通知
			frame.Panel.SendMessage ("BeforeFrameFinish", SendMessageOptions.DontRequireReceiver);

			// フレームを消す
			if (first) {
				Fadeout(null, frame).Subscribe(_=>{
					DeactivateFrame (frame);
					DestroyFrame (frame);
				});
				first = false;
			} else {
				DestroyFrame (frame);

			}
			frameStack.RemoveAt(0);
		}
	}

	void StartFrame(FrameInfo frame)
	{
		var window = frame.Panel.GetComponent(typeof(IFrameWindow)) as IFrameWindow;
		if (window != null) {
			window.OnFrameStart (frame.Option);
		}
	}

	void ActivateFrame(FrameInfo frame)
	{
		frame.Panel.SetActive (true);
		var window = frame.Panel.GetComponent(typeof(IFrameWindow)) as IFrameWindow;
		if (window != null) {
			window.OnFrameActivate ();
		}

		// Header values left null keep whatever header is showing; TitleManager is used only when
		// no HomeManager instance exists.
		var home = HomeManager.instance;
		if (home != null) {
			if (frame.Option.HeaderTitle != null) {
				home.updateHeader (frame.Option.HeaderTitle);
			}
			if (frame.Option.HeaderDesc != null) {
				home.labelGuide.text = frame.Option.HeaderDesc;
			}
		} else {
			var title = TitleManager.Instance;
			if (title != null) {
				if (frame.Option.HeaderTitle != null) {
					title.windowTitle.text = frame.Option.HeaderTitle;
				}
			}

		}

		UpdateBackKey();
	}

	void UpdateBackKey()
	{
		// バックキーの切り替え
		var home = HomeManager.instance;
		if (home != null) {
			// The back button shows only when popping would still leave a frame, i.e. two or more
			// frames.
			if (frameStack.Count () > 1) {
				home.SetBackButton(true);
			} else {
				home.SetBackButton(false);
			}
		}
	}

	void DeactivateFrame(FrameInfo frame)
	{
		var window = frame.Panel.GetComponent(typeof(IFrameWindow)) as IFrameWindow;
		if (window != null) {
			window.OnFrameDeactivate ();
		}

		frame.Panel.SendMessage ("BeforeFrameDeactive", SendMessageOptions.DontRequireReceiver);
		frame.Panel.SetActive (false);
	}

	void DestroyFrame(FrameInfo frame)
	{
		var window = frame.Panel.GetComponent(typeof(IFrameWindow)) as IFrameWindow;
		if (window != null) {
			window.OnFrameFinish ();
		}

		// Old-type panels are kept and reset to sit 640 units right of their base, with the
		// TweenPosition rewound so a later replay slides them back to the base.
		if (frame.Option.OldType) {
			frame.Panel.transform.localPosition = frame.Option.BasePosition + new Vector3 (640f, 0f);
			var tp = frame.Panel.GetComponent<TweenPosition> ();
			tp.from = frame.Option.BasePosition + new Vector3 (640f, 0f);
			tp.to = frame.Option.BasePosition;
			tp.ResetToBeginning ();
		}

		if (frame.Option.DontDestroy == false && frame.Option.OldType == false) {
			UnityEngine.Object.Destroy (frame.Panel);
		}
	}

	UniRx.IObservable<Unit> Fadein(FrameInfo newFrame, FrameInfo oldFrame)
	{
		var time = 0.2f;

		// Applying the new frame's background here runs it in parallel with the panel slide.
		DoChangeBackground (newFrame);

		// A null new frame falls back to Slide; any style other than Slide or None throws.
		switch ((newFrame == null) ? TransitionStyle.Slide : newFrame.Option.Style) {
		case TransitionStyle.Slide:
		{
			if (newFrame != null) {
				// New panel enters from 640 units right while the old one leaves to 640 units
				// left, both over 0.2 seconds.
				newFrame.Panel.transform.localPosition = newFrame.Option.BasePosition + new Vector3 (640f, 0f);
				TweenPosition.Begin(newFrame.Panel, time, newFrame.Option.BasePosition + new Vector3 (0f, 0f));
			}
			if (oldFrame != null) {
				oldFrame.Panel.transform.localPosition = oldFrame.Option.BasePosition + new Vector3 (0f, 0f);
				TweenPosition.Begin(oldFrame.Panel, time, oldFrame.Option.BasePosition + new Vector3 (-640f, 0f));
			}

			// The screen lock is taken now and released when the delayed value arrives, blocking
			// input for the slide.
			return Observable.Return(new Unit()).Delay(TimeSpan.FromSeconds(time)).ScreenLock();
		}
		case TransitionStyle.None:
		{
			if (newFrame != null) {
				newFrame.Panel.transform.localPosition = newFrame.Option.BasePosition + new Vector3 (0f, 0f);
			}
			if (oldFrame != null) {
				oldFrame.Panel.transform.localPosition = oldFrame.Option.BasePosition + new Vector3 (0f, 0f);
			}
			return Observable.Return(new Unit()).ScreenLock();
		}
		default:
			throw new Exception();
		}
	}

	UniRx.IObservable<Unit> Fadeout(FrameInfo newFrame, FrameInfo oldFrame)
	{
		var time = 0.2f;

		DoChangeBackground (newFrame);

		// Style comes from the frame being removed, mirroring Fadein so a frame leaves the way it
		// came in.
		switch ((oldFrame == null) ? TransitionStyle.Slide : oldFrame.Option.Style) {
		case TransitionStyle.Slide:
		{
			if (newFrame != null) {
				// Reverse of Fadein: the uncovered panel returns from 640 units left while the
				// removed one slides out to the right.
				newFrame.Panel.transform.localPosition = newFrame.Option.BasePosition + new Vector3 (-640f, 0f);
				TweenPosition.Begin(newFrame.Panel, time, newFrame.Option.BasePosition + new Vector3 (0f, 0f));
			}
			if (oldFrame != null) {
				oldFrame.Panel.transform.localPosition = oldFrame.Option.BasePosition + new Vector3 (0f, 0f);
				TweenPosition.Begin(oldFrame.Panel, time, oldFrame.Option.BasePosition + new Vector3 (640f, 0f));
			}

			return Observable.Return(new Unit()).Delay(TimeSpan.FromSeconds(time)).ScreenLock();
		}
		case TransitionStyle.None:
		{
			if (newFrame != null) {
				newFrame.Panel.transform.localPosition = newFrame.Option.BasePosition + new Vector3 (0f, 0f);
			}
			if (oldFrame != null) {
				oldFrame.Panel.transform.localPosition = oldFrame.Option.BasePosition + new Vector3 (0f, 0f);
			}
			return Observable.Return(new Unit()).ScreenLock();
		}
		default:
			throw new Exception();
		}
		}

	void DoChangeBackground(FrameInfo frame)
	{
		if (frame == null) {
			return;
		}
		DoChangeBackground (frame.Option.Background, frame.Option.BackgroundColor);
	}

	/// <summary>
	/// A null background means the default mainBg. Changing backgrounds crossfades: the old widget
	/// drops to depth 0 and is hidden after 0.2 seconds while the new one, at depth 1, fades in
	/// from alpha 0 on top. Passing the current background with only a new colour tweens the colour
	/// instead.
	/// </summary>
	public void DoChangeBackground(string background, Color backgroundColor)
	{
		if (this.curBackground != background) {
			Configure.Log("WindowManager.Log", "Change from '" + this.curBackground + "' to '" + background + "'");
			// 以前のやつは消す
			if (curBackground != null) {
				if (backgroundDict.ContainsKey (curBackground)) {
					var bg = backgroundDict [curBackground];
					bg.depth = 0;
					// The old widget fades out only when mainBg replaces it; otherwise the new
					// widget covering it hides the switch.
					if (background == null) {
						TweenAlpha.Begin(bg.gameObject, 0.2f, 0f);
					}
					Observable.Return(Unit.Default).Delay(TimeSpan.FromSeconds(0.2f))
					.Subscribe(_=>{ bg.gameObject.SetActive(false); });
				}
			} else {
				Observable.Return(Unit.Default).Delay(TimeSpan.FromSeconds(0.2f))
					.Subscribe(_=>{ if (mainBg != null) { mainBg.SetActive(false); } });
			}

			this.curBackground = background;
			this.curBackgroundColor = backgroundColor;

			// 新しいやつをだす
			if (curBackground != null) {
				if (backgroundDict.ContainsKey (this.curBackground)) {
					var bg = backgroundDict [this.curBackground];
					bg.depth = 1;
					bg.gameObject.SetActive (true);
					bg.color = curBackgroundColor;
					bg.alpha = 0;
					TweenAlpha.Begin (bg.gameObject, 0.2f, 1f);
				}
			} else {
				if (mainBg != null) {
					mainBg.SetActive(true);
				}
			}

		} else if (this.curBackgroundColor != backgroundColor) {
			if (this.curBackground != null && backgroundDict.ContainsKey (this.curBackground)) {
				var bg = backgroundDict [this.curBackground];
				this.curBackgroundColor = backgroundColor;
				TweenColor.Begin (bg.gameObject, 0.2f, backgroundColor);
			}
		}
	}

	public void DoLockScreen()
	{
		// The locker is built on the first lock only, then reused and toggled active.
		if (this.screenLockCount == 0) {
			if (this.screenLocker == null) {
				this.screenLocker = new GameObject ("ScreenLocker");
				this.screenLocker.transform.parent = this.transform;
				this.screenLocker.transform.localScale = Vector3.one;
				this.screenLocker.transform.localPosition = Vector3.zero;

				var panel = this.screenLocker.AddComponent<UIPanel> ();
				// High panel depth keeps the locker drawn above the normal UI.
				panel.depth = 10000;

				var widgetContainer = new GameObject ();
				widgetContainer.transform.parent = this.screenLocker.transform;
				widgetContainer.transform.localScale = Vector3.one;
				widgetContainer.transform.localPosition = Vector3.zero;

				var widget = widgetContainer.AddComponent<UIWidget> ();

				var collider = widgetContainer.AddComponent<BoxCollider> ();
				// A 9999 by 9999 collider on an empty widget catches touches across the whole
				// screen.
				collider.size = new Vector3 (9999, 9999);

			}
			this.screenLocker.SetActive (true);
		}
		++this.screenLockCount;
	}
	public void DoUnlockScreen()
	{
		--this.screenLockCount;
		if (this.screenLockCount < 0) {
			Debug.LogWarning ("Too many unlock screen!");
		}
		// Hiding on any count at or below zero also covers surplus unlocks.
		if (this.screenLockCount <= 0 && this.screenLocker != null) {
			this.screenLocker.SetActive (false);
		}
	}

	static public void PushOldTypeFrame(GameObject panel, FrameOption opt = null)
	{
		instance.DoPushOldTypeFrame (panel, opt);
	}

	static public void PushFrame(GameObject panel, FrameOption opt = null)
	{
		instance.DoPushFrame (panel, opt);
	}

	static public void PopFrame(FrameOption opt = null)
	{
		instance.DoPopFrame (opt);
	}

	static public void ClearAllFrame(FrameOption opt = null)
	{
		instance.DoClearAllFrame (opt);
	}

	static public bool HasFrame()
	{
		return instance.frameStack.Count () > 0;
	}

	static public UniRx.IObservable<GameObject> PushFrame(string url, FrameOption opt = null)
	{
		if (opt == null) {
			opt = GetDefaultOption();
		}

		// Resolving against a fixed base URI splits the argument into path and query;
		// "shop/list?id=3" gives basename "shop/list" once the leading '/' is stripped, and the
		// query "?id=3" is parsed into urlParam.
		var uri = new Uri (new Uri ("dragonfang:///"), url);
		var basename = uri.LocalPath.Substring (1);

		opt.Name = basename;
		opt.urlParam = DfangUtil.ParseQueryString (uri.Query);

		// An AsyncSubject replays the pushed panel to subscribers that attach after loading
		// finishes.
		var subject = new AsyncSubject<GameObject> ();

		ResourceCache.Create<GameObject>(basename).ScreenLock()
			.Subscribe(panel =>
			{
				PushFrame(panel, opt);
				subject.OnNext(panel);
				subject.OnCompleted();
			});


		return subject;
	}

	static public void ShowModal(GameObject panel)
	{
		DialogManager.Open (panel.GetComponent<UIPanel> ());
	}

	static public UniRx.IObservable<GameObject> ShowModal(string url)
	{
		// The screen lock is taken as soon as this method is called; the dialog opens as the
		// loaded panel passes through Do.
		return ResourceCache.Create<GameObject>(url).ScreenLock()
			.Do(panel => DialogManager.Open(panel.GetComponent<UIPanel>()));
	}

	static public UniRx.IObservable<int> ShowModalGenericDialog(string url)
	{
		return ResourceCache.CreateAsComponent<GenericDialog>(url)
			.SelectMany((dialog, n) => {
				return dialog.Open();
			});
	}

	static public void ChangeBackground(string background)
	{
		instance.DoChangeBackground (background, Color.white);
	}

	static public void ChangeBackground(string background, Color backgroundColor)
	{
		instance.DoChangeBackground (background, backgroundColor);
	}

	static public void LockScreen()
	{
		instance.DoLockScreen ();
	}
	static public void UnlockScreen()
	{
		instance.DoUnlockScreen ();
	}
}

public static class WindowManagerUniRxExtension
{
	/// <summary>
	/// Locks immediately when the wrapper is built and unlocks on the first emitted value or an
	/// error, so each call must be paired with an observable that emits or fails, or the count
	/// stays raised.
	/// </summary>
	public static UniRx.IObservable<T> ScreenLock<T>(this UniRx.IObservable<T> ob)
	{
		WindowManager.LockScreen();
		return ob.Do(_ => WindowManager.UnlockScreen(), ex => WindowManager.UnlockScreen());
	}
}
