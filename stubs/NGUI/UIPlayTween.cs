// Stands in for NGUI's UIPlayTween and UIPlaySound: what a click on an object plays.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	/// <summary>Whose tweens play; this object when not set.</summary>
	public GameObject tweenTarget { get; set; }
	public bool includeChildren = false;
	public bool resetOnPlay = false;

	public virtual void OnClick() { if (enabled) Play(true); }

	/// <summary>Plays every tween of the target (and its children, if asked), from its start when resetOnPlay.</summary>
	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
		foreach (UITweener tw in tweens)
		{
			tw.Play(forward);
			if (resetOnPlay) tw.ResetToBeginning();
		}
	}
}

public class UIPlaySound : MonoBehaviour
{
	/// <summary>Volume of the click sound, 0 to 1; no sound is played.</summary>
	public float volume = 1f;
}
