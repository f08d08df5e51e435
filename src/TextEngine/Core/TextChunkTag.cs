/*
 * Parses one bracketed tag. The text after '[' up to ']' is lowercased and checked, in order, as a
 * line break, a color or a two-digit font size, and Tag and Param are set to match. ReadTag
 * returns false for anything else, or when the reader is not left on ']', so the caller can reread
 * the bracket as plain text.
 */
using System;
using System.Linq;

namespace TextEngine.Core
{
	/// <summary>
	/// TextSourceTag
	/// </summary>
	class TextChunkTag : TextChunk
	{
		public string Tag = "";
		public string Param = "";

		public TextChunkTag ()
			: base()
		{
		}
		internal override void OnRelease()
		{
			base.OnRelease();
		}
		/**
		* Read a tag
		*/
		public bool ReadTag (Reader reader)
		{
			reader.Skip (1);//skip[
			string str = reader.ReadToStopChar (']', false);
			string lowerTag = str.ToLower();
			if (IsTagBR (lowerTag))
			{
				Tag = "br";
			}
			else if (IsTagColor (lowerTag))
			{
				Tag = "color";
				// Param keeps the original casing: "[FF8800]" gives Tag "color" and Param
				// "FF8800".
				Param = str;
			}
			else if (IsTagFontSize (lowerTag))
			{
				Tag = "size";
				Param = str;
			}
			else
			{
				return false;
			}
      
			// Rejects the tag when reading did not stop on the closing ']'.
			if (reader.CurrChar != ']')
			{
				return false;
			}
			
			reader.Skip (1);
			return true;
		}
		private bool IsTagBR (string tag)
		{
			if (tag != "br")
			{
				return false;
			}
			
			return true;
		}
		
		private bool IsTagColor (string tag)
		{
			// "-" is a valid color tag; otherwise exactly six lowercase hex digits are needed, so
			// "ff8800" passes and "ff880" or "gg0000" fail.
			if (tag == "-")
			{
				return true;
			}
			else
			{
				if (tag.Length != 6)
				{
					return false;
				}
				string sCheck = "0123456789abcdef";
				for (int i = 0; i < 6; i++)
				{
					if (sCheck.IndexOf(tag.Substring(i,1))==-1)
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Exactly two decimal digits: "12" passes, "5" and "120" fail.
		/// </summary>
		private bool IsTagFontSize(string tag)
		{
			if (tag.Length != 2)
			{
				return false;
			}

			string sCheck = "0123456789";
			for (int i = 0; i < 2; i++)
			{
				if (sCheck.IndexOf(tag.Substring(i, 1)) == -1)
				{
					return false;
				}
			}

			return true;
		}
	}
}
