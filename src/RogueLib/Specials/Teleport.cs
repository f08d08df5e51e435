/*
 * Teleports the target unless it is protected against "TELEPORT". The visual and sound play first.
 * The readiness flag is then read from the stage of RogueEngine in the "03_Game" scene, or from
 * PVPEngine in any other scene. When the flag is not set, only a "P138" command with the target's
 * position and facing is queued. When it is set, the player or enemy is actually relocated.
 */
using System;
using System.Linq;
using UnityEngine;
using PellevoLib.CS;

namespace RogueLib.Specials
{
    // "teleport"
    [SpecialID("teleport")]
    class Teleport : Special
    {
        public Teleport()
        {
        }

        public override void ShowEffect()
        {
            Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", panelEffect: "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target)
        {
            if (!target.IsProtected("TELEPORT"))
            {
                // 演出
                SpecialUtil.ShowEffect(target.position, GetEffectName("69_EffectTrapTeleport"), GetSoundName("trapPitfall"), 0.1f);

                // 通信情報通知
                bool isReady = false;
                if (Application.loadedLevelName == "03_Game")
                {
                    isReady = RogueEngine.Instance.Stage.isTeleportReadyFlag;
                }
                else
                {
                    // Any scene other than "03_Game" reads the flag from the PVP engine's stage.
                    isReady = PVPEngine.Instance.Stage.isTeleportReadyFlag;
                }

                if (!isReady)
                {
                    COMMAND.DATA data = new COMMAND.DATA("P138");
                    data.FromDirection(target.position, target.direction);
                    COMMAND.Helper.Add(data);
                }
                else
                {
                    // 実処理
                    if (target is PlayerClass)
                    {
                        // プレイヤー
                        PlayerManager.Instance.positionTeleport(true);
                    }
                    else if (target is EnemyClass)
                    {
                        // エネミー
                        EnemyClass enemyClass = target as EnemyClass;
                        enemyClass.Teleport(true, false);
                        // The option check lowercases the text and looks for a substring, so
                        // "UnlockTarget" or any text containing it also clears the player's
                        // current target after an enemy teleports.
                        if(option != null && option.ToLower().Contains("unlocktarget"))
                        {
                            PlayerManager.Instance.playerClass.ResetTarget();
                        }
                    }
                }
            }
        }
    }
}
