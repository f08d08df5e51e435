// Stands in for NGUI's UILabel: a widget holding its text, which the start's `show` prints.
using System.Text;
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	/// <summary>Glyph size in pixels; every character is taken to be this wide and tall.</summary>
	public int fontSize = 16;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	/// <summary>
	/// Breaks `text` into lines of at most width / fontSize characters. Returns true when all
	/// lines fit in the label's height, with `final` the wrapped text; otherwise false, with
	/// `final` the lines that fit.
	/// </summary>
	public bool Wrap(string text, out string final)
	{
		int size = Mathf.Max(1, fontSize);
		int perLine = Mathf.Max(1, width / size);
		int maxLines = Mathf.Max(1, height / size);
		StringBuilder sb = new StringBuilder();
		int lines = 1, col = 0;
		foreach (char c in text ?? "")
		{
			if (c != '\n' && col >= perLine)
			{
				if (lines == maxLines) { final = sb.ToString(); return false; }
				sb.Append('\n');
				lines++;
				col = 0;
			}
			if (c == '\n')
			{
				if (lines == maxLines) { final = sb.ToString(); return false; }
				lines++;
				col = 0;
			}
			else col++;
			sb.Append(c);
		}
		final = sb.ToString();
		return true;
	}
}
