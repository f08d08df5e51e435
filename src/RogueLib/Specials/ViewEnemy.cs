/*
 * For a player target only, switches the map to the VIEWENEMY draw mode, sets the player's
 * enemyEyeRateCount to Calculation.ContinuousState and refreshes the player on the map, then
 * queues message P86 and a step that reveals all enemies.
 */
using System;

namespace RogueLib.Specials
{
    /// <summary>
    /// マップ上の敵表示
    /// </summary>
    [SpecialID("view_enemy")]
    class ViewEnemy : Special
    {
        public ViewEnemy() { }

        public override void EffectToCharacter(CharacterData target)
        {
            if (target.Type == CharacterType.Player)
            {
                var player = target as PlayerClass;

                RogueLib.MapManager.Instance.SetDrawMapMode("VIEWENEMY");
                player.enemyEyeRateCount = Calculation.ContinuousState;
                RogueLib.MapManager.Instance.UpdatePlayer();

                COMMAND.Helper.Add("P86");
                // The queued step calls GameManager's ShowAllEnemys and returns a delay of 0.
                COMMAND.Helper.Do(() =>
                {
                    MonoSingleton<GameManager>.instance.ShowAllEnemys();
                    return default(float);
                });
            }
        }
    }
}
