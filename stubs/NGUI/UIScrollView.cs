// Stands in for NGUI's UIScrollView and UIDragScrollView: a panel whose view moves over the widgets under it.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public UIProgressBar verticalScrollBar;

	float mDragX, mDragY;

	/// <summary>True while a touch holds the view.</summary>
	public bool isDragging { get; private set; }

	public void Press(bool pressed) { isDragging = pressed; }

	/// <summary>
	/// Moves the view over its content: x from left (0) to right (1), y from top (0) to bottom
	/// (1). The panel's transform and clip offset move together, so the content stays put
	/// relative to the view's parent.
	/// </summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		mDragX = x;
		mDragY = y;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, false);
			Vector2 view = panel.GetViewSize();
			float cx = Mathf.Lerp(b.min.x + view.x * 0.5f, b.max.x - view.x * 0.5f, x);
			float cy = Mathf.Lerp(b.max.y - view.y * 0.5f, b.min.y + view.y * 0.5f, y);
			Vector2 d = new Vector2(cx - panel.baseClipRegion.x, cy - panel.baseClipRegion.y) - panel.clipOffset;
			panel.clipOffset += d;
			transform.localPosition -= new Vector3(d.x, d.y, 0f);
		}
		if (updateScrollbars && verticalScrollBar != null) verticalScrollBar.value = y;
	}

	/// <summary>A turn of the wheel: moves the view up by delta (of its 0-1 range), kept within the content.</summary>
	public void Scroll(float delta)
	{
		SetDragAmount(mDragX, mDragY - delta, false);
		RestrictWithinBounds(true);
	}

	/// <summary>Back to the top left of the content.</summary>
	public void ResetPosition()
	{
		SetDragAmount(0f, 0f, false);
	}

	public bool RestrictWithinBounds(bool instant)
	{
		return RestrictWithinBounds(instant, true, true);
	}

	/// <summary>Brings the view back inside its content; returns whether it moved.</summary>
	public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
	{
		float x = horizontal ? Mathf.Clamp01(mDragX) : mDragX;
		float y = vertical ? Mathf.Clamp01(mDragY) : mDragY;
		bool moved = x != mDragX || y != mDragY;
		SetDragAmount(x, y, false);
		return moved;
	}
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	/// <summary>A touch on this object holds the scroll view.</summary>
	public void OnPress(bool pressed)
	{
		if (scrollView != null) scrollView.Press(pressed);
	}
}
