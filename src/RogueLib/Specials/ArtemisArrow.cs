/*
 * Shows the artemis_arrow special as one arrow effect per straight path, all at the user's tile,
 * each rotated toward its path's end with a slash sound and started 0.2 s after the previous one.
 * Delay totals 0.2 s per path, and each target takes basic damage.
 */
using RogueLib;

namespace RogueLib.Specials
{
	[SpecialID("artemis_arrow")]
	class ArtemisArrow : Special
	{
		public override void ShowEffect()
		{
			float delay = 0;
			Scope.StraightPaths.ForEach(path =>
			{
				MonoSingleton<GameEffectCreator>.instance.Delay(
					delay,
					() =>
					{
						MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot(GetEffectName("80_EffectArtemisArrow"), from.x, from.y, effect =>
						{
							DIRECTION direction = DirectionHelper.CalcDirectionLong(path.From, path.To);
							effect.transform.Rotate(0, 0, -180f - direction.ToNumber() * 45f);
							SoundManager.PlaySE(GetSoundName("slash"));
						});
					});
				delay += 0.2f;
			});
			Delay = delay;
		}

		public override void EffectToCharacter(CharacterData target)
		{
			target.AddDamage(fromCharacter, CalcBasicDamage(target));
		}
	}
}
