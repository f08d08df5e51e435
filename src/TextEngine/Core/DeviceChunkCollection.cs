using System.Collections.Generic;

namespace TextEngine.Core
{
	/// <summary>
	/// The laid-out text: lines of device chunks, top to bottom, wrapped at the width.
	/// </summary>
	class DeviceChunkCollection : PoolableObject
	{
		/// <summary>One line: its top, its height and its chunks left to right</summary>
		public class Line
		{
			public int Y;
			public int Height;
			public readonly List<DeviceChunk> Chunks = new List<DeviceChunk>();
		}

		public readonly List<Line> Lines = new List<Line>();

		private TxFont font;
		private TxColor color;
		private string id;
		private int width;
		private int x;
		private bool prevIsWord;

		public DeviceChunkCollection()
			: base()
		{
		}
		internal override void OnAcquire()
		{
		}
		internal override void OnRelease()
		{
			Clear(true);
		}

		/// <summary>
		/// Removes the lines; release also returns their chunks to the pool.
		/// </summary>
		public void Clear(bool release)
		{
			if (release)
			{
				foreach (var line in Lines)
				{
					foreach (var chunk in line.Chunks)
					{
						chunk.Dispose();
					}
				}
			}
			Lines.Clear();
		}

		/// <summary>
		/// Lays out the chunks: [br] and a line feed break the line, [rrggbb] sets the colour until
		/// [-], [nn] sets the font size. A word wider than the whole width is cut between chars.
		/// </summary>
		public void Parse(IEnumerator<TextChunk> source, int width, string id, TxFont font, TxColor color)
		{
			this.font = font ?? TxEngine.Device.LoadFont(TxEngine.DefaultFontSize, 0, 0);
			this.color = color.IsZero ? TxEngine.DefaultColor : color;
			this.id = id;
			this.width = width;
			var colors = new Stack<TxColor>();
			NewLine();

			while (source.MoveNext())
			{
				var tag = source.Current as TextChunkTag;
				if (tag == null)
				{
					AddText(((TextChunkWord)source.Current).Text);
				}
				else if (tag.Tag == "br")
				{
					NewLine();
				}
				else if (tag.Tag == "color")
				{
					if (tag.Param != "-")
					{
						colors.Push(this.color);
						this.color = TxColor.Parse(tag.Param);
					}
					else if (colors.Count > 0)
					{
						this.color = colors.Pop();
					}
				}
				else if (tag.Tag == "size")
				{
					this.font = TxEngine.Device.LoadFont(int.Parse(tag.Param), this.font.SpacingX, this.font.SpacingY);
				}
			}
		}

		private Line CurrentLine
		{
			get { return Lines[Lines.Count - 1]; }
		}

		private void NewLine()
		{
			var line = new Line();
			if (Lines.Count > 0)
			{
				line.Y = CurrentLine.Y + CurrentLine.Height + font.SpacingY;
			}
			line.Height = font.LineSpacing;
			Lines.Add(line);
			x = 0;
			prevIsWord = false;
		}

		private void AddText(string text)
		{
			if (text == "\n")
			{
				NewLine();
				return;
			}
			if (text.Trim().Length == 0)
			{
				// Spaces move on, but not at the start of a line.
				if (x > 0)
				{
					x += font.Measure(text).Width;
				}
				prevIsWord = false;
				return;
			}
			while (text.Length > 0)
			{
				int w = font.Measure(text).Width;
				if (x + w <= width)
				{
					AddChunk(text);
					return;
				}
				if (x > 0)
				{
					NewLine();
					continue;
				}
				int n = 1;
				while (n < text.Length && font.Measure(text.Substring(0, n + 1)).Width <= width)
				{
					n++;
				}
				AddChunk(text.Substring(0, n));
				text = text.Substring(n);
				if (text.Length > 0)
				{
					NewLine();
				}
			}
		}

		private void AddChunk(string text)
		{
			var chunk = OP<DeviceChunkDrawText>.Acquire();
			chunk.Font = font;
			chunk.Color = color;
			chunk.Id = id;
			chunk.Text = text;
			chunk.PrevIsWord = prevIsWord;
			chunk.MeasureSize();
			chunk.Rect.X = x;
			chunk.Rect.Y = CurrentLine.Y;
			CurrentLine.Chunks.Add(chunk);
			if (chunk.Rect.Height > CurrentLine.Height)
			{
				CurrentLine.Height = chunk.Rect.Height;
			}
			x += chunk.Rect.Width + font.SpacingX;
			prevIsWord = true;
		}
	}
}
