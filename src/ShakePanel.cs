/*
 * Jitters the object's local x and y around the position captured in Start, and shrinks the offset
 * each frame by the decay until it reaches zero.
 */
using UnityEngine;

public class ShakePanel : MonoBehaviour
{
	private Vector3 originPosition;
	private float shake_decay;
	private float shake_intensity;
	
	public ShakePanel ()
	{
	}
	
	void Start ()
	{
		originPosition = transform.localPosition;
	}

	void Update ()
	{
		if (shake_intensity > 0) {
			transform.localPosition = new Vector3 (originPosition.x + Random.insideUnitSphere.x * shake_intensity, 
			                                       originPosition.y + Random.insideUnitSphere.y * shake_intensity, 
			                                       originPosition.z);
			// The decay is applied per frame, not per second, so Shake(0.5f, 0.1f) lasts about
			// five frames.
			shake_intensity -= shake_decay;
		} else
			transform.localPosition = originPosition;
	}
	
	public void Shake (float intensity, float decay)
	{
		shake_intensity = intensity;
		shake_decay = decay;
	}
}
