/*
 * Whip special: each target gets the whip effect and slash sound at its own position, then takes
 * basic damage from the source character; ShowEffect is overridden empty, so nothing is shown
 * scope-wide.
 */
using UnityEngine;

namespace RogueLib.Specials
{
	/// <summary>
	/// 鞭攻撃
	/// </summary>
	[SpecialID("whip_attack")]
	class WhipAttack : Special
	{
		public WhipAttack() { }

		/// <summary>
		/// 副作用を表示
		/// </summary>
		public override void ShowEffect()
		{
		}

		/// <summary>
		/// 効果をキャラクターに適用します
		/// </summary>
		/// <param name="target"></param>
		public override void EffectToCharacter(CharacterData target)
		{
			SpecialUtil.ShowEffect(target.position, GetEffectName("76_EffectWhipAttack"),
                GetSoundName("slash"));

			target.AddDamage(fromCharacter, CalcBasicDamage(target));
		}
	}
}
