/*
 * Each late update stretches the object along its motion and turns it to face that way, taking its
 * speed from the position change since the last frame.
 */
using UnityEngine;

public class StretchMover : MonoBehaviour {

  public float MaxStretch = 5f;
  public float MinStretch = 0.1f;
  public float StretchRate = 1f;
  public float Length = 100f;

  Vector3 prevPosition;

  void OnEnable()
  {
    // prevPosition is reset on the next frame so a stale position cannot produce a spike.
    first = true;
  }

  bool first = false;
  void LateUpdate()
  {
    if (first)
    {
      prevPosition = transform.position;
      first = false;
    }

    var position = transform.position;

    // For example, moving 2 units in 0.02 s with rate 1 and length 100 gives a stretch of 2 and a
    // width of 0.5.
    float s = Mathf.Min(1f + (position - prevPosition).magnitude / Time.deltaTime * StretchRate / Length, MaxStretch);
    float w = Mathf.Max(1f / s, MinStretch);
    transform.localScale = new Vector3(w, s, 1f);

    Vector3 normVelo = (position - prevPosition).normalized;
    // Adding 90 degrees points the stretched y axis along the direction of travel.
    float angle = (Mathf.Atan2(normVelo.y, normVelo.x) / Mathf.PI * 180f) + 90f;
    transform.eulerAngles = new Vector3(0f, 0f, angle);

    prevPosition = position;
  }
}
