// Stands in for NGUI's UIWidget: a rectangle with a colour, alpha, depth and size; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] protected Pivot mPivot = Pivot.Center;

	/// <summary>The point of the rectangle that lies at the widget's position.</summary>
	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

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

	/// <summary>The widget's rectangle in its own space, its pivot at its position.</summary>
	public Bounds CalculateBounds()
	{
		int column = (int)mPivot % 3, row = (int)mPivot / 3;
		return new Bounds(new Vector3((1 - column) * mWidth * 0.5f, (row - 1) * mHeight * 0.5f, 0f), new Vector3(mWidth, mHeight, 0f));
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
