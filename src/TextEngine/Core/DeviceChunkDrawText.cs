/*
 * A laid-out run of text: MeasureSize asks the font for Text's size, and Draw passes Id, Rect,
 * Color, Text and userData to the font.
 */
namespace TextEngine.Core
{
	/// <summary>
	/// Device Chunk: DrawText method
	/// </summary>
	class DeviceChunkDrawText : DeviceChunk
	{
		public TxColor Color;
		public string Text;
		public string Id;
		public bool PrevIsWord;

		public DeviceChunkDrawText ()
			: base()
		{
		}

		public override void Draw (object userData)
		{
			Font.Draw (Id, Rect, Color, Text, userData);
		}
		public override void MeasureSize ()
		{
			// Only Width and Height are set; Rect's X and Y stay as they were.
			TxSize size = Font.Measure (Text);
			Rect.Width = size.Width;
			Rect.Height = size.Height;
		}
	}
}
