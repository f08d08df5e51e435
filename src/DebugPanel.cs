/*
 * Builds a panel object in code with a title label and a list of label buttons. Each AddButton
 * wires its click to OnButton by the label text and then lays out all buttons again. OnButton runs
 * the first button with a matching label. When HistoryCount is positive, it also moves that label
 * to the front of a static history shared by every panel with the same title, trimmed to
 * HistoryCount entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 開発用のボタン一覧パネル。ボタン（"Button:ラベル"）を押すと OnButton(ラベル) が動く。
/// HistoryCount を付けると、同じタイトルのパネルで最近押したボタンをその数だけ先頭に並べる。
/// </summary>
public class DebugPanel : MonoBehaviour {
	const int ButtonHeight = 60;

	/// <summary>タイトルごとの最近押したボタン（新しい順）</summary>
	static readonly Dictionary<string, List<string>> histories = new Dictionary<string, List<string>>();

	public Action OnClose;
	public int HistoryCount;

	string title;
	readonly List<KeyValuePair<UILabel, Action>> buttons = new List<KeyValuePair<UILabel, Action>>();

	public static DebugPanel Create(string title, GameObject parent) {
		var obj = new GameObject("DebugPanel");
		if (parent != null) {
			obj.transform.parent = parent.transform;
		}
		var panel = obj.AddComponent<DebugPanel>();
		panel.title = title;
		var label = new GameObject("Label(Title)");
		label.transform.parent = obj.transform;
		label.AddComponent<UILabel>().text = title;
		return panel;
	}

	public void AddButton(string label, Action action) {
		var obj = new GameObject("Button:" + label);
		obj.transform.parent = transform;
		var text = obj.AddComponent<UILabel>();
		text.text = label;
		obj.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => OnButton(label)));
		buttons.Add(new KeyValuePair<UILabel, Action>(text, action));
		Arrange();
	}

	/// <summary>
	/// ラベルが label のボタンを押す
	/// </summary>
	public void OnButton(string label) {
		// Buttons are matched by current label text, so with duplicate labels only the first one
		// added runs. With no match, Find returns a pair whose Key is null and nothing happens.
		var button = buttons.Find(b => b.Key.text == label);
		if (button.Key == null) {
			return;
		}
		// The history changes here but the layout does not. Arrange only runs from AddButton, so
		// the new order appears when buttons are added again, for example in a later panel with
		// the same title.
		if (HistoryCount > 0) {
			var history = History;
			history.Remove(label);
			history.Insert(0, label);
			if (history.Count > HistoryCount) {
				// With HistoryCount 3 and history [c, b, a], pressing d gives [d, c, b]; pressing
				// b instead gives [b, c, a].
				history.RemoveRange(HistoryCount, history.Count - HistoryCount);
			}
		}
		button.Value();
	}

	public void Show(bool show) {
		gameObject.SetActive(show);
	}

	public void Close() {
		// Destroy takes effect at the end of the frame, so OnClose still runs within this call.
		Destroy(gameObject);
		if (OnClose != null) {
			OnClose();
		}
	}

	List<string> History {
		get {
			List<string> history;
			if (!histories.TryGetValue(title, out history)) {
				history = new List<string>();
				histories[title] = history;
			}
			return history;
		}
	}

	/// <summary>
	/// 最近押したものを先に、残りを追加順に、上から並べる
	/// </summary>
	void Arrange() {
		var history = (HistoryCount > 0) ? History : new List<string>();
		var ordered = new List<UILabel>();
		foreach (var label in history) {
			var button = buttons.Find(b => b.Key.text == label);
			if (button.Key != null) {
				ordered.Add(button.Key);
			}
		}
		foreach (var button in buttons) {
			if (!ordered.Contains(button.Key)) {
				ordered.Add(button.Key);
			}
		}
		for (int i = 0; i < ordered.Count; i++) {
			// Button i sits at y = -(i+1)*60, so the first is at -60 and the third at -180.
			ordered[i].transform.localPosition = new Vector3(0, -(i + 1) * ButtonHeight, 0);
		}
	}
}
