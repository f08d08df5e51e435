/*
 * Holds the process-wide text device, whose LoadFont supplies fonts. It starts as a built-in
 * device whose fonts measure text by character count and draw nothing. RegisterDevice swaps in a
 * real backend such as the NGUI device, releasing the previous device first. GetCompiler hands out
 * pooled compilers, and static defaults for font, font size and color are kept here as well.
 */
using UnityEngine;

namespace TextEngine {
	/// <summary>
	/// TxEngine Class
	/// TextEngine Device
	/// </summary>
	public class TxEngine {
		internal class GenericFont : TxFont {
			public GenericFont(int size, int spacingX, int spacingY)
				: base(size, spacingX, spacingY) {
			}

			public override int LineSpacing { get { return this.Size; } }
			public override int WhiteSize { get { return this.Size / 2; } }

			public override TxSize Measure(string text) {
				// Each character counts as half the font size, so 10 characters at size 20 measure
				// 100 by 20.
				return new TxSize(text.Length * WhiteSize, Size);
			}

			public override void Draw(string id, TxRect rect, TxColor color, string text, object userData) {
			}
		}

		internal class GenericDevice : TxDevice {
			public GenericDevice()
				: base() {
			}

			public override TxFont LoadFont(int size, int spacingX, int spacingY) {
				return new GenericFont(size, spacingX, spacingY);
			}

			public override void OnRelease() {
			}
		}

		internal static TxDevice Device = new GenericDevice();

		/// <summary>
		/// Register TextEngine Device
		/// </summary>
		/// <param name="device"></param>
		public static void RegisterDevice(TxDevice device) {
			if (Device != null) {
				Device.OnRelease();
			}

			Device = device;
		}

		/// <summary>
		/// static TxCompiler object
		/// </summary>
		/// <returns></returns>
		public static TxCompiler GetCompiler() {
			// The compiler comes from a pool; calling Dispose on it returns it there.
			return OP<TxCompiler>.Acquire();
		}

		// 23.09.2019
		//  Defaults Font
		public static Font DefaultFont;
		public static int DefaultFontSize;

		// 23.09.2019
		//  Default Text Color.
		public static TxColor DefaultColor;
	}
}
