/*
 * Shows a modal cut-in with a title, a message and a posed bust-up figure. On close it plays an
 * exit animation, can fly an effect toward a named scene object, can open a URL, and then signals
 * that it has finished. Open loads the component under a screen lock, shows it modally and calls
 * Init with the AsyncSubject it returns to the caller. OnCloseClick later completes that subject.
 * Init must run before OnCloseClick, because it sets option and onFinished.
 */
using SLua;
using UniRx;
using UnityEngine;

[CustomLuaClass]
public class SpecialCutin : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel messageLabel;
	public GameObject fairyContainer;
	public GameObject finishEffect;
	private SpecialCutinOption option;
	private AsyncSubject<Unit> onFinished;

	public SpecialCutin()
	{
	}

	public static IObservable<Unit> Open(SpecialCutinOption opt)
	{
		// An AsyncSubject hands its last value out only on completion, so a caller that subscribes
		// late still receives the finish signal.
		AsyncSubject<Unit> subject = new AsyncSubject<Unit>();
		IObservable<SpecialCutin> observable = ResourceCache.CreateAsComponent<SpecialCutin>("SpecialCutin")
			.ScreenLock();
		observable.Subscribe(delegate(SpecialCutin cutin)
		{
			WindowManager.ShowModal(cutin.gameObject);
			cutin.Init(opt, subject);
		});
		return subject;
	}

	public static IObservable<object> OpenL(SpecialCutinOption opt)
	{
		return Observable.Cast<Unit, object>(SpecialCutin.Open(opt));
	}

	public void Init(SpecialCutinOption opt, AsyncSubject<Unit> subject)
	{
		this.option = opt;
		this.onFinished = subject;
		// The cut-in stays hidden until the bust-up has loaded and its pose is active; the
		// callback re-enables it at its end.
		base.gameObject.SetActive(false);
		this.titleLabel.text = opt.Title;
		this.messageLabel.text = opt.Message;
		IObservable<GameObject> observable = ResourceCache.Create<GameObject>("Bustup0000");
		observable.Subscribe(delegate(GameObject bustup)
		{
			bustup.transform.SetParent(this.fairyContainer.transform);
			bustup.transform.localScale = Vector3.one;
			bustup.transform.localPosition = Vector3.zero;
			bustup.SetActive(true);
			GameObject outerBustup = bustup.transform.FindChild("Bustup0000").gameObject;
			outerBustup.SetActive(true);
			GameObject innerBustup = outerBustup.transform.FindChild("Bustup0000").gameObject;
			innerBustup.SetActive(true);
			// Pose picks a child by a two-digit name, so the default Pose 1 selects "01".
			GameObject pose = innerBustup.transform.FindChild(string.Format("{0:00}", this.option.Pose)).gameObject;
			pose.SetActive(true);
			base.gameObject.SetActive(true);
		});
	}

	public void OnCloseClick()
	{
		SoundManager.PlaySE("button_on");
		// The exit animation depends only on whether a move target was given.
		string text = (!string.IsNullOrEmpty(this.option.MoveTo)) ? "SpecialCutinCloseAnimation" : "SpecialCutinClose2Animation";
		base.GetComponent<Animation>().Play(text);
		base.GetComponent<AnimationExtension>().OnFinished.AsObservable().Subscribe(delegate(Unit _)
		{
			if (!string.IsNullOrEmpty(this.option.MoveTo) && HomeManager.HasInstance)
			{
				this.finishEffect.transform.SetParent(HomeManager.instance.anchorUICenter.transform);
				TweenPosition component = this.finishEffect.GetComponent<TweenPosition>();
				GameObject gameObject = GameObject.Find(this.option.MoveTo);
				if (gameObject != null)
				{
					Vector3 position = gameObject.transform.position;
					// The target's world position is converted into the local space of the
					// effect's new parent, so the tween ends over the target.
					component.to = this.finishEffect.transform.parent.worldToLocalMatrix.MultiplyPoint(position);
					this.finishEffect.SetActive(true);
					component.onFinished.Add(new EventDelegate(delegate()
					{
						SoundManager.PlaySE("buyEmerald");
						UITweener[] components = gameObject.GetComponents<UITweener>();
						foreach (UITweener uitweener in components)
						{
							uitweener.delay = 0f;
							uitweener.ResetToBeginning();
							uitweener.PlayForward();
						}
					}));
				}
			}
			if (!string.IsNullOrEmpty(this.option.NextUrl) && HomeManager.HasInstance)
			{
				HomeManager.instance.OpenUrl(this.option.NextUrl);
			}
			// Completion is signalled and the dialog closed whether or not a target was found or a
			// URL opened.
			this.onFinished.OnNext(Unit.Default);
			this.onFinished.OnCompleted();
			DialogManager.Close();
		});
	}
}
