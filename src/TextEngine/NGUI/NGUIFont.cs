using UnityEngine;

namespace TextEngine.NGUI {

	/// <summary>
	/// NGUIFont TextEngine TxFont implementation: each chunk becomes a UILabel under the NGUITEXT
	/// passed as userData, which then shows it char by char.
	/// A half-width char is half the size wide, any other char the whole size.
	/// </summary>
	public class NGUIFont : TxFont {
		public NGUIFont(int size, int spacingX, int spacingY)
			: base(size, spacingX, spacingY) {
		}

		public override int LineSpacing { get { return this.Size; } }
		public override int WhiteSize { get { return this.Size / 2; } }

		public override TxSize Measure(string text) {
			int width = 0;
			foreach (char c in text) {
				width += (c < 0x80 || (c >= 0xff61 && c <= 0xff9f)) ? WhiteSize : Size;
			}
			return new TxSize(width, Size);
		}

		public override void Draw(string id, TxRect rect, TxColor color, string text, object userData) {
			var owner = userData as Component;
			if (owner == null) {
				return;
			}
			var obj = new GameObject(id ?? "TextChunk");
			obj.transform.parent = owner.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3(rect.X, -rect.Y, 0);

			var label = obj.AddComponent<UILabel>();
			label.fontSize = this.Size;
			label.color = new Color(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);
			label.depth = NGUITEXT.currentDepth;
			label.text = string.Empty;

			NGUITEXT.textObjectList.Add(new NGUITEXT.textLabelData {
				gameObject = obj,
				text = text,
				maxcount = text.Length,
				count = 0,
			});
		}

		/// <summary>
		/// The labels belong to their NGUITEXT, which destroys them; the font holds nothing else.
		/// </summary>
		public void OnRelease() {
		}
	}
}
