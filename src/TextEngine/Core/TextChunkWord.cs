/*
 * Reads a word chunk, meaning text up to the next whitespace or '['; an empty read returns false,
 * which stops the collection's reading.
 */
using System;
using System.Linq;

namespace TextEngine.Core
{
	/// <summary>
	/// TextSourceWord
	/// </summary>
	class TextChunkWord : TextChunk
	{
		public string Text;

		public TextChunkWord ()
			: base()
		{
		}
		public bool ReadWord (Reader reader)
		{	// Словом считается все кроме пробелов и всех тегов.
			Text = reader.ReadToWhitespaceOrChar ('[');
			if (!String.IsNullOrEmpty (Text))
				return true;
			return false;
		}
		public bool ReadWordSkipTag (Reader reader)
		{
			// Steps past the '[' that did not form a tag and puts it back at the front of Text, so
			// Text is never empty and this method always returns true.
			reader.Skip (1);
			Text = "[" + reader.ReadToWhitespaceOrChar ('[');
			if (!String.IsNullOrEmpty (Text))
				return true;
			return false;
		}
	}
}
