using System.Collections.Generic;

namespace TextEngine.Core
{
	/// <summary>
	/// Reads the source text char by char; pushCurr/popCurr save and restore the position.
	/// </summary>
	class Reader
	{
		private string source = string.Empty;
		private int curr;
		private readonly Stack<int> saved = new Stack<int>();

		public void SetSource(string text)
		{
			source = text ?? string.Empty;
			curr = 0;
			saved.Clear();
		}

		public bool IsEof
		{
			get { return curr >= source.Length; }
		}

		/// <summary>'\0' at the end</summary>
		public char CurrChar
		{
			get { return IsEof ? '\0' : source[curr]; }
		}

		/// <summary>
		/// True when the current char is c; skip moves past it then.
		/// </summary>
		public bool IsOnChar(char c, bool skip)
		{
			if (IsEof || CurrChar != c)
			{
				return false;
			}
			if (skip)
			{
				curr++;
			}
			return true;
		}

		public void Skip(int count)
		{
			curr = System.Math.Min(curr + count, source.Length);
		}

		public void pushCurr()
		{
			saved.Push(curr);
		}

		public void popCurr()
		{
			curr = saved.Pop();
		}

		/// <summary>
		/// Reads up to stop (not included) or the end; skip also moves past stop.
		/// </summary>
		public string ReadToStopChar(char stop, bool skip)
		{
			int start = curr;
			while (!IsEof && source[curr] != stop)
			{
				curr++;
			}
			string text = source.Substring(start, curr - start);
			if (skip && !IsEof)
			{
				curr++;
			}
			return text;
		}

		/// <summary>
		/// On whitespace, reads the run of it as one piece, a line feed alone; else reads up to
		/// whitespace or stop. Empty only at the end or on stop.
		/// </summary>
		public string ReadToWhitespaceOrChar(char stop)
		{
			int start = curr;
			if (CurrChar == '\n')
			{
				curr++;
			}
			else if (IsWhite(CurrChar))
			{
				while (IsWhite(CurrChar))
				{
					curr++;
				}
			}
			else
			{
				while (!IsEof && source[curr] != stop && source[curr] != '\n' && !IsWhite(source[curr]))
				{
					curr++;
				}
			}
			return source.Substring(start, curr - start);
		}

		private static bool IsWhite(char c)
		{
			return c == ' ' || c == '\t' || c == '\r';
		}
	}
}
