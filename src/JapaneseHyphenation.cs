/*
 * Splits the text on newlines, wraps each paragraph by character count, then trims the result to
 * its last maxLines lines.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// 日本語の折り返し。1行 width 文字で改行し、行頭に来てはいけない文字（、。」など）は前の行に付ける。
/// NGUI の色タグ（[ff0000] や [-]）は文字数に数えない。maxLines が正なら最後のその行数だけ残す。
/// </summary>
public class JapaneseHyphenation
{
	const string NotAtLineStart = "、。，．,.・：；？！?!」』）)］]｝}〉》ー～ぁぃぅぇぉっゃゅょゎァィゥェォッャュョヮヵヶ";
	/// <summary>
	/// Matches one NGUI colour tag at the very start of the remaining text.
	/// </summary>
	static readonly Regex Tag = new Regex(@"^\[([0-9a-fA-F]{6}|-)\]");

	public string Convert(string text, int width, int maxLines)
	{
		var lines = new List<string>();
		foreach (var paragraph in text.Split('\n')) {
			Wrap(paragraph, width, lines);
		}
		if (maxLines > 0 && lines.Count > maxLines) {
			// With 5 lines and a maxLines of 2, the first 3 lines are removed.
			lines.RemoveRange(0, lines.Count - maxLines);
		}
		return string.Join("\n", lines.ToArray());
	}

	static void Wrap(string paragraph, int width, List<string> lines)
	{
		var line = new StringBuilder();
		int count = 0;
		int i = 0;
		while (i < paragraph.Length) {
			var tag = Tag.Match(paragraph.Substring(i));
			if (tag.Success) {
				line.Append(tag.Value);
				i += tag.Length;
				continue;
			}
			var c = paragraph[i];
			// A full line breaks only before a character that may start a line, so a width of 3
			// turns "あいう。え" into "あいう。" and "え".
			if (count >= width && NotAtLineStart.IndexOf(c) < 0) {
				lines.Add(line.ToString());
				line.Length = 0;
				count = 0;
			}
			line.Append(c);
			count++;
			i++;
		}
		// The last line is always added, so an empty paragraph yields one empty line.
		lines.Add(line.ToString());
	}
}
