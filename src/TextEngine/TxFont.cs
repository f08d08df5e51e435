namespace TextEngine {

	/// <summary>
	/// abstract class TxFont
	/// Font of a device: measures and draws text
	/// </summary>
	public abstract class TxFont {
		protected TxFont(int size, int spacingX, int spacingY) {
			this.Size = size;
			this.SpacingX = spacingX;
			this.SpacingY = spacingY;
		}

		public int Size { get; private set; }
		public int SpacingX { get; private set; }
		public int SpacingY { get; private set; }

		/// <summary>Height of an empty line</summary>
		public abstract int LineSpacing { get; }
		/// <summary>Width of one space</summary>
		public abstract int WhiteSize { get; }

		public abstract TxSize Measure(string text);

		public abstract void Draw(string id, TxRect rect, TxColor color, string text, object userData);
	}
}
