/*
 * Exchanges the positions of the caster and the target unless the target is protected against
 * "SWAP". A "P116" command carrying both positions is queued before any move. Which routine does
 * the exchange depends on the two character types: enemy with player, enemy with enemy, or player
 * with enemy. When the player ends up on a new tile, the trap check runs first, and the underfoot
 * event check runs only if no trap handled that tile.
 */
using System;
using PellevoLib.CS;

namespace RogueLib.Specials
{
    // "swap"

    [SpecialID("swap")]
    class Swap : Special
    {
        public Swap()
        {
        }

        public override void ShowEffect()
        {
            Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", panelEffect: "23_EffectFloorFlashWater");
        }

        public override void EffectToCharacter(CharacterData target)
        {
            if (!target.IsProtected("SWAP"))
            {
                // 入替発生通知
                COMMAND.DATA data = new COMMAND.DATA("P116");
                // The command records the move from the target's position to the caster's
                // position.
                data.FromTo(target.position, fromCharacter.position);
                COMMAND.Helper.Add(data);
                if (target.Type == CharacterType.Enemy)
                {
                    // 敵⇔プレイヤーのスワップ
                    if (fromCharacter.Type == CharacterType.Player){
                        var enemyClass = target as EnemyClass;
                        PlayerManager.Instance.SwapPlayerEnemy(enemyClass.enemyNo);
                        if (!PlayerManager.Instance.CheckUnderfootForTrap())
                        {
                            PlayerManager.Instance.CheckExecuteEvent(false);
                        }
                    }  else
                    {
                        // 敵⇔敵のスワップ
                        EnemyClass attacker = fromCharacter as EnemyClass;
                        EnemyClass defender = target as EnemyClass;
                        // The attacker's own method performs the exchange, with the defender
                        // identified by its enemyNo.
                        attacker.SwapEnemyEnemy(defender.enemyNo);
                    }
                } else
                {
                    // プレイヤー⇔敵のスワップ
                    if (fromCharacter.Type == CharacterType.Player)
                    {
                        // A player targeting a non-enemy character moves nothing, but the P116
                        // command above has already been queued.
                        return;
                    }
                    // Here the caster must be an enemy and the target is treated as the player, so
                    // the same player–enemy swap routine is used with the caster's enemyNo.
                    EnemyClass fromEnemyClass = (EnemyClass)fromCharacter;
                    PlayerManager.Instance.SwapPlayerEnemy(fromEnemyClass.enemyNo);
                    if (!PlayerManager.Instance.CheckUnderfootForTrap())
                    {
                        PlayerManager.Instance.CheckExecuteEvent(false);
                    }
                }
            }          
        }
    }
}
