using System.Collections.Generic;
using TextEngine.Core;
using UX = UnityEngine;

namespace TextEngine {
	// 23.09.2019
	//  ADDED FUNCTION TO SET DEFAULT TEXT COLOR FOR TEXTBOX ELEMENT
	//  ДОБАВЛЕНЫ ФУНКЦИИ ДЛЯ ЗАДАНИЯ ДЕФОЛТНОГО ЦВЕТА.

	/// <summary>
	/// class TxCompiler
	/// Text Engine Compiler
	/// </summary>
	public class TxCompiler : PoolableObject {
		/// <summary>
		/// Полнотекстовый ридер
		/// </summary>
		private Reader reader;
		/// <summary>
		/// DeviceChunkCollection
		/// </summary>
		private DeviceChunkCollection d;

		public TxCompiler()
			: base() {
		}
		/// <summary>
		/// Each acquired compiler gets its own device chunk collection. It is disposed on release,
		/// after which LineCount is zero.
		/// </summary>
		internal override void OnAcquire() {
			this.d = OP<DeviceChunkCollection>.Acquire();
		}

		internal override void OnRelease() {
			this.d.Dispose();
			this.d = null;
		}

		/// <summary>
		/// off for Command Line
		/// </summary>
		public int LineCount {
			get {
				if (this.d == null) {
					return 0;
				}
				return this.d.Lines.Count;
			}
		}

		public int CompiledWidth {
			get;
			private set;
		}

		public int CompiledHeight {
			get;
			private set;
		}

		/// <summary>
		/// Compile TextEngine input text
		/// </summary>
		/// <param name="source"></param>
		/// <param name="width"></param>
		public void Compile(string source, int width) {
			this.reader = new Reader();
			this.reader.SetSource(source);

			// The text chunks go back to their pools when this block ends, so they are only used
			// during the inner Compile.
			using (var textChunks = OP<TextChunkCollection>.Acquire()) {
				textChunks.Read(reader);

				Compile(textChunks.GetEnumerator(), width);
			}
		}

		internal void Compile(IEnumerator<TextChunk> source, int width, string id = null, TxFont font = null, TxColor color = default(TxColor)) {
			// Removes the lines of any earlier compile before parsing.
			d.Clear(true);

			// This is the requested width, not the measured width of the widest line.
			CompiledWidth = width;

			// 23.09.2019
			//  Added Default text color parameter
			d.Parse(source, width, id, font, color);

			UpdateHeight();
		}

		/// <summary>
		/// Height is the bottom of the last line, e.g. Y 40 plus Height 20 gives 60. This assumes
		/// lines are ordered top to bottom.
		/// </summary>
		private void UpdateHeight() {
			if (this.d.Lines.Count > 0) {
				var lastLine = this.d.Lines[this.d.Lines.Count - 1];
				this.CompiledHeight = lastLine.Y + lastLine.Height;
			} else {
				this.CompiledHeight = 0;
			}
		}

		/// <summary>Draw device chunks</summary>
		public void Draw(object userData = null) {
			// Does nothing on a released compiler.
			if (this.d != null) {
				for (int i = 0; i < this.d.Lines.Count; i++) {
					var line = this.d.Lines[i];
					for (int j = 0; j < line.Chunks.Count; j++) {
						var chunk = line.Chunks[j];
						chunk.Draw(userData);
					}
				}
			}
		}

		/// <summary>
		/// Horizontal and Vertical Offset Text
		/// </summary>
		/// <param name="dx"></param>
		/// <param name="dy"></param>
		public void Offset(int dx, int dy) {
			if (this.d != null) {
				for (int i = 0; i < this.d.Lines.Count; i++) {
					var line = this.d.Lines[i];
					for (int j = 0; j < line.Chunks.Count; j++) {
						var chunk = line.Chunks[j];
						chunk.Rect.X += dx;
						chunk.Rect.Y += dy;
					}
				}
			}
		}
	}
}
