namespace TextEngine {

	/// <summary>
	/// struct TxSize
	/// Measured size of a text
	/// </summary>
	public struct TxSize {
		public int Width;
		public int Height;

		public TxSize(int width, int height) {
			this.Width = width;
			this.Height = height;
		}
	}
}
