// Stands in for NGUI's UIEventTrigger: runs its delegates when a touch presses and releases its object.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();

	/// <summary>NGUI's message for a touch going down (true) and up (false) on the object.</summary>
	void OnPress(bool pressed)
	{
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(pressed ? onPress : onRelease); }
		finally { current = null; }
	}
}
