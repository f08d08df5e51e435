namespace TextEngine {

	/// <summary>
	/// struct TxRect
	/// Place of a chunk: X from the left, Y down from the top
	/// </summary>
	public struct TxRect {
		public int X;
		public int Y;
		public int Width;
		public int Height;
	}
}
