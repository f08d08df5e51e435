/*
 * Damage multiplier paired with a flag for whether a flash is shown.
 */
namespace RogueLib
{
	public struct AmplifyDamageInfo
	{
		public float Amplifier;
		public bool ShowFlash;
	}
}
