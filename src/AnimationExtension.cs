/*
 * Collects observers of OnFinished. On the first LateUpdate where this object has no Animation, or
 * its Animation is not playing, it sends each observer one value and then completes it. Disposing
 * a subscription before that takes the observer off the list.
 */
using System.Collections.Generic;
using UniRx;
using UnityEngine;

/// <summary>
/// 同じオブジェクトの Animation が止まったことを知らせる。
/// OnFinished を購読すると、次に Animation が再生中でないフレームで1回流して終わる。
/// </summary>
public class AnimationExtension : MonoBehaviour {

	readonly List<System.IObserver<Unit>> waiting = new List<System.IObserver<Unit>>();

	public UniRx.IObservable<Unit> OnFinished {
		get {
			return Observable.Create<Unit>(observer => {
				waiting.Add(observer);
				return Disposable.Create(() => waiting.Remove(observer));
			});
		}
	}

	void LateUpdate() {
		if (waiting.Count == 0) {
			return;
		}
		var anim = GetComponent<Animation>();
		if (anim != null && anim.isPlaying) {
			return;
		}
		// Copying and then clearing means an observer that subscribes again from inside OnNext
		// waits for a later frame instead of firing in this pass.
		var finished = waiting.ToArray();
		waiting.Clear();
		foreach (var observer in finished) {
			observer.OnNext(Unit.Default);
			observer.OnCompleted();
		}
	}
}
