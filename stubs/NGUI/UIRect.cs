// Stands in for NGUI's UIRect: the base of widgets and panels, with an alpha and anchor points.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	/// <summary>
	/// Where one edge of the rectangle is anchored: a point of the target at `relative` (0 to 1)
	/// plus `absolute` pixels.
	/// </summary>
	public class AnchorPoint
	{
		public Transform target;
		public float relative = 0f;
		public int absolute = 0;

		public void Set(float relative, float absolute)
		{
			this.relative = relative;
			this.absolute = Mathf.FloorToInt(absolute + 0.5f);
		}
	}

	public AnchorPoint bottomAnchor = new AnchorPoint();

	public abstract float alpha { get; set; }

	/// <summary>
	/// Places the bottom edge at its anchor when the anchor has a target: the target's local
	/// y plus the anchor's absolute offset. Without a target the rectangle stays where it is.
	/// </summary>
	public virtual void UpdateAnchors()
	{
		if (bottomAnchor.target == null) return;
		Vector3 pos = transform.localPosition;
		pos.y = bottomAnchor.target.localPosition.y + bottomAnchor.absolute + BottomOffset();
		transform.localPosition = pos;
	}

	/// <summary>Distance from the rectangle's bottom edge up to its position.</summary>
	protected virtual float BottomOffset() { return 0f; }
}
