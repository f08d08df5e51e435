using UnityEngine;

public class ResetNGUIAnimation : MonoBehaviour
{
	public UISpriteAnimation[] spriteAnimations = new UISpriteAnimation[1];
	
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	
	public void ResetAnimations()
	{
		// Each slot must hold an animation; the default array has one empty slot.
		for (int i = 0; i < this.spriteAnimations.Length; i++)
		{
			spriteAnimations[i].ResetToBeginning();
		}
	}
}
