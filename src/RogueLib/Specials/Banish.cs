/*
 * Shows the banish special with one effect and a sound at the user's tile, a 0.5 s delay and a
 * P158 message.
 */
using RogueLib;
using UnityEngine;
using PellevoLib.CS;

namespace RogueLib.Specials
{
	[SpecialID("banish")]
	class Banish : Special
	{
		public override void ShowEffect()
		{
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("57_EffectBanish", from.x, from.y, Vector3.one, null);
			SoundManager.PlaySE("banish");
			Delay = 0.5f;
			MonoSingleton<GameManager>.instance.AddMessage(StringManager.Format("P158"));
		}
	}
}
