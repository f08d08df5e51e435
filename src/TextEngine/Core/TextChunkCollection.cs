/*
 * Splits source text into an ordered list of tag and word chunks by reading a Reader until end of
 * input. At a '[' a tag is tried first; if that fails, the reader is rewound and the bracket is
 * read as literal word text. All chunks come from pools and are disposed back when the collection
 * is cleared or released.
 */
namespace TextEngine.Core
{
	class TextChunkCollection : PList<TextChunk>
	{
		public TextChunkCollection()
			: base()
		{
		}
		internal override void OnRelease()
		{
			Clear();
			base.OnRelease();
		}
		public void Clear()
		{
			foreach (TextChunk tc in list)
			{
				tc.Dispose();
			}
			list.Clear();
		}

		/**
		* Reads the source and creates the TextChunkCollection.
		*/
		public void Read(Reader reader)
		{
			Clear();
			while (!reader.IsEof)
			{
				if (reader.IsOnChar('[', false))
				{
					TextChunkTag chunk = OP<TextChunkTag>.Acquire();
					// Saves the position so a failed tag read can be undone by popCurr below.
					reader.pushCurr();
					if (chunk.ReadTag(reader))
					{
						Add(chunk);
					}
					else
					{
						chunk.Dispose();
						reader.popCurr();
						TextChunkWord wchunk = OP<TextChunkWord>.Acquire();
						if (!wchunk.ReadWordSkipTag(reader))
						{
							wchunk.Dispose();
							// Reading stops at the first empty word, leaving any remaining source
							// unread.
							return;
						}
						if (Count == 0)
						{
							Add(wchunk);
						}
						else
						{
							// A literal '[' word is appended to the previous chunk when that chunk
							// is a word, so "a[b" stays one word.
							TextChunkWord lc = this[Count - 1] as TextChunkWord;
							if (lc == null)
							{
								Add(wchunk);
							}
							else
							{
								((TextChunkWord)this[Count - 1]).Text += wchunk.Text;
							}
						}
					}
				}
				else
				{
					TextChunkWord chunk = OP<TextChunkWord>.Acquire();
					if (!chunk.ReadWord(reader))
					{
						chunk.Dispose();
						return;
					}
					Add(chunk);
				}
			}
		}
	}
}
