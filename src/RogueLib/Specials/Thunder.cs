/*
 * Deals basic calculated damage to each target that IsProtected("NONE") reports as unprotected.
 * The visual depends on the scope.
 */
using PellevoLib.CS;

namespace RogueLib.Specials
{
    // "thunder"
    [SpecialID("thunder")]
    class Thunder : Special
    {
        public Thunder()
        {
        }

        public override void ShowEffect()
        {
            // Room scope plays one multi-bolt effect on the effect root with a fixed 1.0 delay.
            // Other scopes take their delay from TestEffect.
            if (Scope.Scope == SpecialScope.ScopeType.ROOM)
            {
                effect.CreateEffectOnEffectRoot("51_EffectThunderMulti");
                SoundManager.PlaySE("thunder");
                Delay = 1.0f;
            }            
            else
            {
                Delay = SpecialUtil.TestEffect(Scope, "47_EffectThunder", panelEffect: "23_EffectFloorFlash");
                SoundManager.PlaySE("thunder");
            }
        }

        public override void EffectToCharacter(CharacterData target)
        {
            if (!target.IsProtected("NONE"))
            {
                target.AddDamage(fromCharacter, CalcBasicDamage(target));
            }            
        }
    }
}
