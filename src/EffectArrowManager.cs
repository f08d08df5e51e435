using UnityEngine;
using RogueLib;

/// <summary>
/// A shot arrow (or magic bolt): turned to its direction and flown from one map point to another.
/// </summary>
public class EffectArrowManager : MonoBehaviour
{
	public float speed = 2000f;	// 1 秒に進むピクセル
	public GameObject arrowSprite;
	public GameObject magicSprite;

	public void Fire(DIRECTION direction, float from_x, float from_y, float to_x, float to_y, bool is_magic)
	{
		if (arrowSprite != null) arrowSprite.SetActive(!is_magic);
		if (magicSprite != null) magicSprite.SetActive(is_magic);
		transform.localRotation = Quaternion.Euler(0f, 0f, -45f * direction.ToNumber());
		Vector3 from = new Vector3(from_x, from_y, 0f);
		Vector3 to = new Vector3(to_x, to_y, 0f);
		transform.localPosition = from;
		TweenPosition.Begin(gameObject, (to - from).magnitude / speed, to);
	}
}
