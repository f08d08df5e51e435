/*
 * Pushes the target up to len cells, 3 by default, in the rotated direction of the attacker's
 * facing, then clears the target's bind.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;


namespace RogueLib.Specials
{
    [SpecialID("step_back")]
    class StepBack : Special
    {
        public StepBack()
        {
        }
        public override void EffectToCharacter(CharacterData target)
        {
            var len = param.GetOrDefault("len", 3);

            DIRECTION dir = fromCharacter.direction.Rotate(4);

            var list = map.PathFinder.FindStraight(target.position, dir, len, false
                , map.StepThrowableNow()
                );
            if (list.Count > 0)
            {
                // The target moves to the last cell of the path, and an empty path leaves it in
                // place.
                target.MoveTo(list[list.Count - 1]);
            }
            target.ClearBind();

            // For the player, an underfoot event runs only when no trap is triggered at the new
            // cell.
            if (target.Type == CharacterType.Player)
            {
                if (!PlayerManager.Instance.CheckUnderfootForTrap())
                {
                    PlayerManager.Instance.CheckExecuteEvent();
                }
            }
        }
    }
}
