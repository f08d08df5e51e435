/*
 * Shows a prefab dialog through DialogManager and reports the pressed button once through an
 * AsyncSubject, which emits only when it completes.
 */
using UniRx;
using UnityEngine;

/// <summary>
/// プレハブで作ったダイアログ。Open で出し、押したボタンの番号（OnButton0 が 0）を1回流して閉じ、破棄する。
/// </summary>
public class GenericDialog : MonoBehaviour {

	AsyncSubject<int> result;

	public UniRx.IObservable<int> Open() {
		result = new AsyncSubject<int>();
		gameObject.SetActive(true);
		DialogManager.Open(GetComponent<UIPanel>() ?? gameObject.AddComponent<UIPanel>());
		return result;
	}

	public void OnButton0() { Close(0); }
	public void OnButton1() { Close(1); }
	public void OnButton2() { Close(2); }

	void Close(int button) {
		// A press that comes after the dialog has closed is ignored.
		if (result == null) {
			return;
		}
		var closed = result;
		result = null;
		DialogManager.Close();
		Destroy(gameObject);
		// Subscribers get the index after the dialog is closed and its destruction is requested.
		closed.OnNext(button);
		closed.OnCompleted();
	}
}
