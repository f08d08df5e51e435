/*
 * For a player target only, switches the map to the VIEWITEM draw mode, sets the player's
 * itemEyeRateCount to Calculation.ContinuousState and refreshes the player on the map, then queues
 * message P89 and a step calling GameManager's ShowAllEnemys.
 */
using System;

namespace RogueLib.Specials
{
    /// <summary>
    /// マップアイテム表示
    /// </summary>
    [SpecialID("view_item")]
    class ViewItem : Special
    {
        public ViewItem() { }

        public override void EffectToCharacter(CharacterData target)
        {
            if (target.Type == CharacterType.Player)
            {
                var player = target as PlayerClass;

                RogueLib.MapManager.Instance.SetDrawMapMode("VIEWITEM");
                player.itemEyeRateCount = Calculation.ContinuousState;
                RogueLib.MapManager.Instance.UpdatePlayer();

                COMMAND.Helper.Add("P89");
                // The queued step returns default(float), a delay of 0.
                COMMAND.Helper.Do(() =>
                {
                    MonoSingleton<GameManager>.instance.ShowAllEnemys();
                    return default(float);
                });
            }
        }
    }
}
