// Stands in for NGUI's UIWidget: a rectangle with a colour, alpha, depth and size; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	/// <summary>The part of the widget that is shown: x, y, z, w = left, bottom, right, top (0 to 1).</summary>
	public Vector4 drawRegion = new Vector4(0f, 0f, 1f, 1f);

	/// <summary>When set, the BoxCollider on this object follows the widget's size.</summary>
	public bool autoResizeBoxCollider = false;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { SetDimensions(value, mHeight); }
	}

	public int height
	{
		get { return mHeight; }
		set { SetDimensions(mWidth, value); }
	}

	public void SetDimensions(int w, int h)
	{
		mWidth = w;
		mHeight = h;
		if (autoResizeBoxCollider) ResizeCollider();
	}

	/// <summary>Fits the BoxCollider on this object, if any, to the widget.</summary>
	public void ResizeCollider()
	{
		NGUITools.UpdateWidgetCollider(gameObject);
	}

	/// <summary>The widget's rectangle in its own space, centred on its position.</summary>
	public Bounds CalculateBounds()
	{
		return new Bounds(Vector3.zero, new Vector3(mWidth, mHeight, 0f));
	}

	/// <summary>Snaps the widget to whole pixels: its position is rounded.</summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		pos.z = Mathf.Round(pos.z);
		transform.localPosition = pos;
	}

	protected override float BottomOffset() { return mHeight * 0.5f; }
}
