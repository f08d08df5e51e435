using UnityEngine;
using RogueLib;

/// <summary>
/// The player's attack effect, turned to the direction of the attack (north is unturned).
/// </summary>
public class EffectAttackManager : MonoBehaviour
{
	public void SetDirection(DIRECTION direction)
	{
		transform.localRotation = Quaternion.Euler(0f, 0f, -45f * direction.ToNumber());
	}
}
