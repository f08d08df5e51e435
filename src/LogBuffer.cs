using System.Collections.Generic;

/// <summary>
/// The message log: lines in order, grouped in batches (one per turn's commands), at most
/// capacity lines kept.
/// </summary>
public class LogBuffer
{
	private List<string> lines = new List<string>();
	private int batchStart;
	private int capacity = 100;

	public void reset(int capacity)
	{
		this.capacity = capacity;
		lines.Clear();
		batchStart = 0;
	}

	// 次の add から新しいまとまり
	public void addNewLine()
	{
		batchStart = lines.Count;
	}

	public void add(string message, bool newBatch = true)
	{
		if (newBatch)
			addNewLine();
		lines.Add(message);
		if (lines.Count > capacity)
		{
			lines.RemoveAt(0);
			if (batchStart > 0)
				batchStart--;
		}
	}

	// 最後の count 行。acrossBatches が false なら今のまとまりの中だけ
	public string getViewLog(int count, bool acrossBatches = true)
	{
		int from = System.Math.Max(lines.Count - count, acrossBatches ? 0 : batchStart);
		return string.Join("\n", lines.GetRange(from, lines.Count - from).ToArray());
	}
}
