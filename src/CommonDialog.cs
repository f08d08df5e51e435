/*
 * Shows one request at a time from a first-in, first-out queue. Enqueue shows a request at once
 * only when none is current. A button press clears the current request, hides the dialog, closes
 * its panel in DialogManager, runs the callback, and then shows the next queued request. The
 * shared Instance is built in code on first use, with a title label, a message label and three
 * button labels wired to OnButton0 to OnButton2, and it survives scene loads. Requests without
 * button texts reuse whatever labels are already set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 汎用ダイアログ（タイトル・本文・ボタン1〜3個）。押したボタンの番号（左から0）をコールバックに渡す。
/// 表示中に開いたものは順に待ち、閉じたあと開いた順に出る。
/// </summary>
public class CommonDialog : MonoBehaviour {

	public UILabel labelTitle;
	public UILabel labelMessage;
	/// <summary>ボタン（そのラベル）。左から0番</summary>
	public UILabel[] buttons;

	class Request {
		public string title;
		public string message;
		public Action<int> callback;
		/// <summary>null ならラベルとボタンは今のまま</summary>
		public string[] buttonTexts;
	}

	static CommonDialog instance;
	readonly Queue<Request> requests = new Queue<Request>();
	Request current;

	/// <summary>
	/// シーンをまたいで使う共通のダイアログ
	/// </summary>
	public static CommonDialog Instance {
		get {
			if (instance == null) {
				var obj = new GameObject("CommonDialog");
				DontDestroyOnLoad(obj);
				obj.AddComponent<UIPanel>();
				instance = obj.AddComponent<CommonDialog>();
				instance.labelTitle = NewLabel(obj, "Label(Title)");
				instance.labelMessage = NewLabel(obj, "Label(Message)");
				instance.buttons = new UILabel[3];
				for (int i = 0; i < 3; i++) {
					instance.buttons[i] = NewLabel(obj, "Button" + i);
					// EventDelegate looks the method up by this string, so the OnButton0,
					// OnButton1 and OnButton2 names must keep matching "OnButton" + i.
					instance.buttons[i].gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(instance, "OnButton" + i));
				}
				// Starting inactive keeps the empty dialog hidden until ShowNext turns it on.
				obj.SetActive(false);
			}
			return instance;
		}
	}

	static UILabel NewLabel(GameObject parent, string name) {
		var obj = new GameObject(name);
		obj.transform.parent = parent.transform;
		return obj.AddComponent<UILabel>();
	}

	/// <summary>
	/// シーンに置かれた文面とボタンのまま開く
	/// </summary>
	public void Open(Action<int> callback) {
		Enqueue(new Request { callback = callback });
	}

	/// <summary>
	/// ボタン1個のダイアログ
	/// </summary>
	public void Open(string title, string message, Action<int> callback = null, string button = "閉じる") {
		Enqueue(new Request { title = title, message = message, callback = callback, buttonTexts = new[] { button } });
	}

	/// <summary>
	/// ボタン2個（button2 があれば3個）のダイアログ
	/// </summary>
	public void Open2(string title, string message, Action<int> callback, string button0, string button1, string button2 = null) {
		// A null button2 gives two texts, so Open2(t, m, cb, "Yes", "No") shows Button0 and
		// Button1 and hides Button2.
		var texts = (button2 == null) ? new[] { button0, button1 } : new[] { button0, button1, button2 };
		Enqueue(new Request { title = title, message = message, callback = callback, buttonTexts = texts });
	}

	public void OnButton0() { Push(0); }
	public void OnButton1() { Push(1); }
	public void OnButton2() { Push(2); }

	void Enqueue(Request request) {
		requests.Enqueue(request);
		if (current == null) {
			ShowNext();
		}
	}

	void ShowNext() {
		if (requests.Count == 0) {
			return;
		}
		current = requests.Dequeue();
		if (current.buttonTexts != null) {
			labelTitle.text = current.title;
			labelMessage.text = current.message;
			for (int i = 0; i < buttons.Length; i++) {
				// Buttons past the request's text count are hidden; with one text only Button0
				// shows, and it reports 0.
				var shown = i < current.buttonTexts.Length;
				buttons[i].gameObject.SetActive(shown);
				if (shown) {
					buttons[i].text = current.buttonTexts[i];
				}
			}
		}
		gameObject.SetActive(true);
		var panel = GetComponent<UIPanel>();
		if (panel != null) {
			// The panel is registered with DialogManager only when a UIPanel exists, matching the
			// guarded Close in Push.
			DialogManager.Open(panel);
		}
	}

	void Push(int button) {
		// Presses that arrive while no request is showing are ignored.
		if (current == null) {
			return;
		}
		var callback = current.callback;
		// current is cleared before the callback runs, so a callback that opens another dialog
		// gets it shown at once through Enqueue.
		current = null;
		gameObject.SetActive(false);
		if (GetComponent<UIPanel>() != null) {
			DialogManager.Close();
		}
		if (callback != null) {
			callback(button);
		}
		// If the callback already showed a new request, current is set and the queue is not
		// advanced a second time.
		if (current == null) {
			ShowNext();
		}
	}
}
