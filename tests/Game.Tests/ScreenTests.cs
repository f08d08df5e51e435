/*
 * Tests for the screen helpers: stacked dialogs and their barrier, queued common dialogs, the
 * debug panel's button history, the back key stack, text wrapping in the text engine and the
 * message window, and turning the player in direction mode. Each test builds its own objects and
 * drives them by calling click and back handlers directly, then checks depths, labels, positions
 * or recorded calls.
 */
using System.Collections.Generic;
using TextEngine;
using UnityEngine;
using Xunit;

public class ScreenTests : System.IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for each test and disposes it afterwards, so BehindTheCheck.End
	/// runs after every test here.
	/// </summary>
	public void Dispose() { BehindTheCheck.End(); }

	static UIPanel NewPanel(string name)
	{
		return new GameObject(name).AddComponent<UIPanel>();
	}

	[Fact]
	public void DialogManagerClosesTheLastOpenedAndKeepsTheBarrierUnderTheTop()
	{
		var a = DialogManager.Open(NewPanel("A"));
		var b = DialogManager.Open(NewPanel("B"));
		Assert.True(b.depth > a.depth);
		Assert.Same(b, DialogManager.Close());
		Assert.False(b.gameObject.activeSelf);
		// With B closed, A is the top dialog and the barrier sits one depth under it, so its depth
		// is A.depth - 1.
		Assert.Equal(a.depth - 1, GameObject.Find("DialogBarrier").GetComponent<UIPanel>().depth);
		Assert.Same(a, DialogManager.Close());
		// Closing the last open dialog removes the barrier object altogether.
		Assert.Null(GameObject.Find("DialogBarrier"));
	}

	[Fact]
	public void CommonDialogShowsDialogsInTurnAndPassesThePressedButton()
	{
		var pressed = new List<string>();
		var dialog = CommonDialog.Instance;
		// This dialog shows first and the second waits. The callback gets the pressed button's
		// index, so pressing buttons[1] records "first:1".
		dialog.Open2("first", "?", n => pressed.Add("first:" + n), "yes", "no");
		dialog.Open("second", "!", n => pressed.Add("second:" + n));
		Assert.Equal("first", dialog.labelTitle.text);
		dialog.buttons[1].GetComponent<UIButton>().OnClick();
		Assert.Equal("second", dialog.labelTitle.text);
		// The second dialog has one button, so buttons[1] is hidden.
		Assert.False(dialog.buttons[1].gameObject.activeSelf);
		dialog.buttons[0].GetComponent<UIButton>().OnClick();
		Assert.Equal(new[] { "first:1", "second:0" }, pressed);
		Assert.False(dialog.gameObject.activeSelf);
	}

	[Fact]
	public void DebugPanelListsRecentlyPressedButtonsFirst()
	{
		var pressed = new List<string>();
		var panel = DebugPanel.Create("history test", null);
		panel.HistoryCount = 1;
		panel.AddButton("one", () => pressed.Add("one"));
		panel.AddButton("two", () => pressed.Add("two"));
		panel.transform.Find("Button:two").GetComponent<UIButton>().OnClick();
		Assert.Equal(new[] { "two" }, pressed);

		// A new panel with the same title keeps the history: "two" was pressed, so it sits above
		// "one", with a larger local y.
		var again = DebugPanel.Create("history test", null);
		again.HistoryCount = 1;
		again.AddButton("one", () => {});
		again.AddButton("two", () => {});
		var y = new Dictionary<string, float>();
		foreach (var label in again.GetComponentsInChildren<UILabel>())
			y[label.text] = label.transform.localPosition.y;
		Assert.True(y["two"] > y["one"]);
	}

	[Fact]
	public void BackKeyGoesToTheTopAndPopLeavesForcedEntries()
	{
		var calls = new List<string>();
		var a = new GameObject("backA").AddComponent<BackKeyProbe>();
		var b = new GameObject("backB").AddComponent<BackKeyProbe>();
		a.calls = b.calls = calls;
		AndroidBackKeyManager.Clear();
		AndroidBackKeyManager.PushForce(a.gameObject, "OnBack");
		AndroidBackKeyManager.Push(b.gameObject, "OnBack");
		var manager = GameObject.Find("AndroidBackKeyManager").GetComponent<AndroidBackKeyManager>();
		// The first back key goes to the top entry, B. The two Pops remove B but leave A, which
		// was pushed with PushForce, so the second back key reaches A.
		manager.OnBackKey();
		AndroidBackKeyManager.Pop();
		AndroidBackKeyManager.Pop();
		manager.OnBackKey();
		Assert.Equal(new[] { "backB", "backA" }, calls);
	}
	[Fact]
	public void TextEngineBreaksAtTagsAndWrapsAtTheWidth()
	{
		TxEngine.DefaultFontSize = 20;
		using (var compiler = TxEngine.GetCompiler())
		{
			// generic font: 10 wide a char, 20 high
			compiler.Compile("ab cd[br][ff0000]efghijkl[-]", 60);
			// With a width of 60, a line holds 6 characters. "ab cd" ends at [br], "efghijkl"
			// wraps into "efghij" and "kl", and the colour tags take no width: 3 lines, 3 × 20 =
			// 60 high.
			Assert.Equal(3, compiler.LineCount);
			Assert.Equal(60, compiler.CompiledHeight);
			compiler.Compile("ab cd", 60);
			Assert.Equal(1, compiler.LineCount);
		}
	}
	[Fact]
	public void MessageWindowWrapsAtTwentyKeepsPunctuationOffLineStartsAndShowsTheLastThreeLines()
	{
		var label = new GameObject("message label").AddComponent<UILabel>();
		var window = new GameObject("message window").AddComponent<MessageWindow>();
		window.labelObject = label.gameObject;
		// The row fills one line. "。" may not start a line, so it stays at the end of the row and
		// "次" moves down. That makes four lines, and only the last three are shown, so "一行目" drops
		// off.
		var row = new string('あ', 20);
		window.MessageText = "一行目\n" + row + "。次\n[ff0000]赤[-]";
		// The label text changes only when a frame runs.
		Host.RunFrame();
		Assert.Equal(row + "。\n次\n[ff0000]赤[-]", label.text);
	}

	[Fact]
	public void InDirectionModeADirectionButtonTurnsThePlayerWithoutMoving()
	{
		GameRunTests.EnterDungeon();
		var player = GameRunTests.Player;
		Assert.NotEqual(RogueLib.DIRECTION.EAST, player.direction);
		GameRunTests.Tap("UIController/panelButtons/SpriteButton(ChangeDirection)");
		GameRunTests.Tap("UIController/panelButtons/SpriteButton(Direction2)");
		// The wait covers both the turn and input being open again after it.
		BehindTheCheck.RunUntil(() => player.direction == RogueLib.DIRECTION.EAST && GameRunTests.InputOpen);
		Assert.Equal(RogueLib.DIRECTION.EAST, player.direction);
		// The unchanged position shows that the direction button did not move the player.
		Assert.Equal(new RogueLib.POINT(6, 6), player.position);
	}
}

public class BackKeyProbe : MonoBehaviour
{
	public List<string> calls;
	/// <summary>
	/// Called by the back key manager through the method name given to Push, and records which
	/// object got the call.
	/// </summary>
	public void OnBack() { calls.Add(name); }
}
