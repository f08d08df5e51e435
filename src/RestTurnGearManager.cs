/*
 * Turns the gear 30 degrees per turn step with tween components, and ignores new turns while
 * is_demo is set until EndTween or Reset clears it.
 */
using UnityEngine;

public class RestTurnGearManager : MonoBehaviour {

	private bool is_demo;
	
	public RestTurnGearManager ()
	{
	}
	
	void Start () {
	}
	
	void Update () {
	
	}
	
	public void RotateGear(int turn)
	{
		if (is_demo) {
			return;
		}
		TweenRotation tween_rotation = gameObject.GetComponent<TweenRotation> ();
		tween_rotation.from.z = transform.localEulerAngles.z;
		// For turn = 2 the target is the current z plus 60, and for turn = -1 it is the current z
		// minus 30.
		tween_rotation.to.z = transform.localEulerAngles.z + turn * 30f;
		
		if (turn > 0) {
			tween_rotation.duration = 0.6f;
			TweenAlpha tween_alpha = transform.FindChild("Sprite").gameObject.GetComponent<TweenAlpha>();
			tween_alpha.ResetToBeginning();
			tween_alpha.PlayForward();
			
			TweenScale scale = gameObject.GetComponent<TweenScale>();
			scale.ResetToBeginning();
			scale.PlayForward();
		} else {
			// Zero or negative turns take this quicker path, with no alpha or scale tween.
			tween_rotation.duration = 0.2f;
			transform.localScale = Vector3.one;
		}
		tween_rotation.ResetToBeginning ();
		tween_rotation.PlayForward();
		is_demo = true;
	}
	
	public void EndTween()
	{
		is_demo = false;
	}
	
	public void Reset ()
	{
		is_demo = false;
	}
}
