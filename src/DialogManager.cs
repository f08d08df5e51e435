/*
 * Keeps one shared stack of open dialog panels and one barrier panel, which is created on demand
 * and kept across scenes. Open puts a panel on top with a depth of at least 1000 and 10 above the
 * previous top, then moves the barrier to one below it. Close pops and hides the top panel, then
 * moves the barrier under the new top or hides it. Destroyed panels are pruned whenever Top is
 * read.
 */
using System.Collections.Generic;
using SLua;
using UnityEngine;

/// <summary>
/// モーダルダイアログの重なり。開いた順に積み、Close は最後に開いたものを返す。
/// 開いているダイアログの一番上のすぐ下にバリア（下の画面へのタッチを止めるパネル）を置く。
/// </summary>
[CustomLuaClass]
public class DialogManager
{
	/// <summary>ダイアログ同士の深度の間隔</summary>
	const int DepthStep = 10;
	/// <summary>最初のダイアログの深度</summary>
	const int BaseDepth = 1000;

	public static DialogManager S = new DialogManager();

	readonly List<UIPanel> panels = new List<UIPanel>();
	UIPanel barrier;

	/// <summary>
	/// panel を一番上に積んで深度を付け、その下にバリアを置く
	/// </summary>
	public static UIPanel Open(UIPanel panel)
	{
		var s = S;
		// Removing first means reopening a panel that is already in the stack moves it to the top
		// instead of listing it twice.
		s.panels.Remove(panel);
		var top = s.Top;
		// The first panel gets 1000 and the next gets 1010; the barrier then sits at 1009, between
		// the two.
		panel.depth = (top == null) ? BaseDepth : System.Math.Max(top.depth + DepthStep, BaseDepth);
		s.panels.Add(panel);
		SetBarrier(panel.depth - 1);
		return panel;
	}

	/// <summary>
	/// 最後に開いたダイアログを隠して外し、返す。バリアは次のダイアログの下へ、無ければ消える。
	/// </summary>
	public static UIPanel Close()
	{
		var s = S;
		var closed = s.Top;
		if (closed == null) {
			return null;
		}
		s.panels.RemoveAt(s.panels.Count - 1);
		closed.gameObject.SetActive(false);
		var top = s.Top;
		if (top == null) {
			s.Barrier.gameObject.SetActive(false);
		} else {
			SetBarrier(top.depth - 1);
		}
		return closed;
	}

	/// <summary>
	/// バリアを depth に置いて出す
	/// </summary>
	public static void SetBarrier(int depth)
	{
		var barrier = S.Barrier;
		barrier.depth = depth;
		barrier.gameObject.SetActive(true);
	}

	UIPanel Top
	{
		get {
			// 破棄されたパネルは積みから外す
			panels.RemoveAll(p => p == null);
			return panels.Count == 0 ? null : panels[panels.Count - 1];
		}
	}

	UIPanel Barrier
	{
		get {
			if (barrier == null) {
				var obj = new GameObject("DialogBarrier");
				Object.DontDestroyOnLoad(obj);
				barrier = obj.AddComponent<UIPanel>();
			}
			return barrier;
		}
	}
}
