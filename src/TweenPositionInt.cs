using UnityEngine;

/// <summary>
/// A position tween that keeps to whole pixels (the map scroll).
/// </summary>
public class TweenPositionInt : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f)
	{
		Vector3 v = Vector3.Lerp(from, to, f);
		transform.localPosition = new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
	}
}
