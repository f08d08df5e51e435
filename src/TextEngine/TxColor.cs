/*
 * RGBA color with one byte per channel, parsed from hex strings or from a Unity Color32. Parse
 * accepts six hex digits with alpha 255, or eight where the last pair is alpha. Empty text, any
 * other length or a bad digit all give opaque white. IsZero tests for all four channels being 0,
 * which is also the value of default(TxColor).
 */
using System;
using System.Globalization;
using UX = UnityEngine;

namespace TextEngine {

	/// <summary>
	/// 23.09.2019
	/// TxColor Structure RGBA
	/// </summary>
	public struct TxColor {
		public byte R;
		public byte G;
		public byte B;
		public byte A;

		public bool IsZero {
			get {
				if (this.R == 0 && this.G == 0 && this.B == 0 && this.A == 0) {
					return true;
				}
				return false;
			}
		}

		public static TxColor RGBA(byte r, byte g, byte b, byte a = 255) {
			var c = new TxColor() { R = r, G = g, B = b, A = a };
			return c;
		}

		static bool TryParse(string r, string g, string b, ref byte rb, ref byte gb, ref byte bb) {
			// Parses the pairs in order and stops at the first failure; HexNumber with invariant
			// culture reads both "ff" and "FF" as 255.
			return byte.TryParse(r, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out rb)
				&& byte.TryParse(g, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out gb)
				&& byte.TryParse(b, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out bb);
		}

		static bool TryParse(string r, string g, string b, string a, ref byte rb, ref byte gb, ref byte bb, ref byte ab) {
			return byte.TryParse(r, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out rb) 
				&& byte.TryParse(g, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out gb) 
				&& byte.TryParse(b, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out bb)
				&& byte.TryParse(a, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out ab);
		}

		// 23.09.2019
		// From Unity3D Color to TxColor
		public static TxColor Parse(UX.Color32 color) {
			// Only r, g and b are formatted, so the Color32 alpha is dropped: (255, 128, 0, 10)
			// becomes "FF8000" and parses to 255, 128, 0 with alpha 255.
			var result = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
			return Parse(result);
		}

		/// <summary>
		/// TxColor Parse, From string to struct
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static TxColor Parse(string text) {
			if (String.IsNullOrEmpty(text)) {
				return TxColor.RGBA(255, 255, 255, 255);
			}

			// "ff8000" splits into "ff", "80" and "00", giving 255, 128, 0 with alpha 255.
			if (text.Length == 6) {
				var r = text.Substring(0, 2);
				var g = text.Substring(2, 2);
				var b = text.Substring(4, 2);

				byte rb = 0;
				byte gb = 0;
				byte bb = 0;
				if (TryParse(r, g, b, ref rb, ref gb, ref bb)) {
					return TxColor.RGBA(rb, gb, bb);
				}
			} else if (text.Length == 8) {
				var r = text.Substring(0, 2);
				var g = text.Substring(2, 2);
				var b = text.Substring(4, 2);
				var a = text.Substring(6, 2);

				byte rb = 0;
				byte gb = 0;
				byte bb = 0;
				// Alpha starts at 255 but is used only if all four pairs parse.
				byte ab = 255;
				if (TryParse(r, g, b, a, ref rb, ref gb, ref bb, ref ab)) {
					return TxColor.RGBA(rb, gb, bb, ab);
				}
			}

			// 13.09.2017
			//  !CHANGED DEFAULT COLOR FROM BLACK TO WHITE
			//  !ВЫСТАВЛЕНО ДЕФОЛТНОЕ ЧЕРНЫЙ СВЕТ ЗАМЕНЕН НА БЕЛЫЙ.
			return TxColor.RGBA(255, 255, 255, 255);
		}
	}

}
