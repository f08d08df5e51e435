/*
 * Pooled StringBuilder that appends characters or strings and converts implicitly to the wrapped
 * StringBuilder for reading or passing on.
 */
using System;
using System.Text;

namespace TextEngine {

	/// <summary>
	/// PStringBuilder, Pooled string builder
	/// </summary>
	class PStringBuilder : PoolableObject {
		private readonly StringBuilder sb = new StringBuilder();

		public PStringBuilder()
			: base() {
		}

		internal override void OnAcquire() {
		}

		internal override void OnRelease() {
			// Setting Length to 0 empties the text for the next user.
			this.sb.Length = 0;
		}

		public void Append(char c) {
			this.sb.Append(c);
		}

		public void Append(String s) {
			this.sb.Append(s);
		}

		public static implicit operator StringBuilder(PStringBuilder psb) {
			return psb.sb;
		}
	}
}
