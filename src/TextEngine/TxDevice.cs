namespace TextEngine {

	/// <summary>
	/// abstract class TxDevice
	/// Text Engine Device
	/// </summary>
	public abstract class TxDevice {
		/// <summary>
		/// Load TxFont
		/// </summary>
		/// <param name="size"></param>
		/// <param name="spacingX"></param>
		/// <param name="spacingY"></param>
		/// <returns></returns>
		public abstract TxFont LoadFont(int size, int spacingX, int spacingY);

		/// <summary>
		/// Called by TxEngine.RegisterDevice when another device replaces this one.
		/// </summary>
		public abstract void OnRelease();
	}
}
