using System.Collections.Generic;
using System.Text;

/// <summary>
/// メッセージログ。古い行から捨てて最大行数を保つ。
/// addNewLine はターンの区切り（空行）で、履歴表示にだけ出る。
/// </summary>
public class LogBuffer
{
	private readonly List<string> lines = new List<string>();
	private int maxLines = 100;

	/// <summary>
	/// ログを空にして最大行数を設定する
	/// </summary>
	public void reset(int max)
	{
		lines.Clear();
		maxLines = max;
	}

	/// <summary>
	/// 1行追加する。sameLine なら最後の行に続ける。
	/// </summary>
	public void add(string message, bool sameLine = false)
	{
		if (sameLine && lines.Count > 0) {
			lines[lines.Count - 1] += message;
			return;
		}
		lines.Add(message);
		while (lines.Count > maxLines) {
			lines.RemoveAt(0);
		}
	}

	/// <summary>
	/// ターンの区切り。続けて呼んでも区切りは1つ。
	/// </summary>
	public void addNewLine()
	{
		if (lines.Count > 0 && lines[lines.Count - 1] != string.Empty) {
			add(string.Empty);
		}
	}

	/// <summary>
	/// 新しい方から count 行を古い順に改行でつなぐ。history でなければ区切りの空行は数えない。
	/// </summary>
	public string getViewLog(int count, bool history = false)
	{
		var view = new List<string>();
		for (int i = lines.Count - 1; i >= 0 && view.Count < count; i--) {
			if (history || lines[i] != string.Empty) {
				view.Insert(0, lines[i]);
			}
		}
		return string.Join("\n", view.ToArray());
	}
}
