using UnityEngine;

/// <summary>
/// Clears pending local notifications when this object starts.
/// </summary>
public class RecoveryStaminaNotificationClear : MonoBehaviour {
	// Use this for initialization
	void Start () {
		TTLocalNotification.Instance.Clear();
	}
}
