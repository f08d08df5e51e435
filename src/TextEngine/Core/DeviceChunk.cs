namespace TextEngine.Core
{
	/// <summary>
	/// Device Chunk: one piece of laid-out text, drawn with its font at its rect
	/// </summary>
	abstract class DeviceChunk : PoolableObject
	{
		public TxFont Font;
		public TxRect Rect;

		protected DeviceChunk()
			: base()
		{
		}
		internal override void OnAcquire()
		{
		}
		internal override void OnRelease()
		{
			Font = null;
			Rect = default(TxRect);
		}

		public abstract void Draw(object userData);

		public abstract void MeasureSize();
	}
}
