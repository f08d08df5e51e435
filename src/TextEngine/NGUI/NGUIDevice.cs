/*
 * Device that creates NGUIFont instances on demand and caches them by size and spacing, so each
 * combination is built once and handed back on later requests.
 */
using System;
using System.Collections.Generic;
using TextEngine;

namespace TextEngine.NGUI {

	/// <summary>
	/// NGUIDevice TextEngine TxDevice implementation
	/// </summary>
	public class NGUIDevice : TxDevice {
		private readonly Dictionary<string, TxFont> fontCache = new Dictionary<string, TxFont>();

		public NGUIDevice()
			: base() {
		}

		public override TxFont LoadFont(int size, int spacingX, int spacingY) {
			// The key joins the three values: size 14 with spacing 1 and 0 gives "14-1-0".
			var key = String.Format("{0}-{1}-{2}", size, spacingX, spacingY);

			TxFont font;
			if (this.fontCache.TryGetValue(key, out font)) {
				return font;
			}

			font = new NGUIFont(size, spacingX, spacingY);
			this.fontCache[key] = font;

			return font;
		}

		/// <summary>
		/// Calls OnRelease on each cached font that is an NGUIFont.
		/// </summary>
		public override void OnRelease() {
			foreach (var pair in this.fontCache) {
				var nguiFont = pair.Value as NGUIFont;
				if (nguiFont != null) {
					nguiFont.OnRelease();
				}
			}
		}

	}
}
