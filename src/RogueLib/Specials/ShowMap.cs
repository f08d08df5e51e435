using System;
using UnityEngine;
using PellevoLib.CS;
using RogueLib.COMMAND;

namespace RogueLib.Specials
{
    /// <summary>
    /// 自殺
    /// </summary>
    [SpecialID("suicide")]
    class Suicide : Special
    {
        public Suicide() { }

        /// <summary>
        /// 自殺
        /// </summary>
        /// <param name="target"></param>
        public override void EffectToCharacter(CharacterData target)
        {
            // Only enemies are affected; the player and any other character type pass through with
            // no effect.
            if (target.Type == CharacterType.Enemy)
            {
                // Without "not_drop" the kill goes through PlayerManager.KilledEnemy, which is
                // called with killByPlayer: true; with "not_drop" set the enemy just shows its death
                // message and dies.
                if (param.GetOrDefault("not_drop", false) == false)
                {
                    var t = target as EnemyClass;
                    // Outside the "03_Game" scene an enemy with no "not_drop" parameter is not
                    // removed at all.
                    if (Application.loadedLevelName == "03_Game")
                    {
                        PlayerManager.Instance.KilledEnemy(t.enemyNo, true, killByPlayer: true);
                    }
                }
                else
                {
                    var t = target as EnemyClass;
                    t.DieMessage();
                    t.Die();
                }
            }
        }
    }

    /// <summary>
    /// 強制テレポート
    /// </summary>
    [SpecialID("forced_teleport")]
    class ForcedTeleport : Special
    {
        public ForcedTeleport() { }

        /// <summary>
        /// 副作用の表示
        /// </summary>
        public override void ShowEffect()
        {
            // The delay comes from the scope's test effect, so later steps wait for it.
            Delay = SpecialUtil.TestEffect(Scope);
        }

        /// <summary>
        /// テレポートさせる
        /// </summary>
        /// <param name="target"></param>
        public override void EffectToCharacter(CharacterData target)
        {
			// The effect and sound play at the old position, before the character moves.
			SpecialUtil.ShowEffect(target.position, GetEffectName("69_EffectTrapTeleport"),
                GetSoundName("trapPitfall"), delay: 0.1f);

            if (target is PlayerClass)
            {
                // The player is moved to a random spot and the teleport message is shown.
                PlayerManager.Instance.positionTeleport(showMessage: true);
            }
            else if (target is EnemyClass)
            {
                var t = target as EnemyClass;
                // Enemies get Teleport(true, false); ForcedEventTeleport differs only in passing
                // true as the second argument.
                t.Teleport(true, false);
            }
        }
    }

    /// <summary>
    /// 強制イベントテレポート
    /// </summary>
    [SpecialID("forced_event_teleport")]
    class ForcedEventTeleport : Special
    {
        public ForcedEventTeleport() { }

        /// <summary>
        /// 副作用の表示
        /// </summary>
        public override void ShowEffect()
        {
            Delay = SpecialUtil.TestEffect(Scope);
        }

        /// <summary>
        /// テレポートさせる
        /// </summary>
        /// <param name="target"></param>
        public override void EffectToCharacter(CharacterData target)
        {
            SpecialUtil.ShowEffect(target.position, GetEffectName("69_EffectTrapTeleport"),
                GetSoundName("trapPitfall"), delay: 0.1f);

            if (target is PlayerClass)
            {
                PlayerManager.Instance.positionTeleport(showMessage: true);
            }
            else if (target is EnemyClass)
            {
                var t = target as EnemyClass;
                // Same as ForcedTeleport except that the second Teleport argument is true.
                t.Teleport(true, true);
            }
        }
    }

    /// <summary>
    /// 指定位置テレポート
    /// </summary>
    [SpecialID("direct_teleport")]
    class DirectTeleport : Special
    {
        public DirectTeleport() { }

        /// <summary>
        /// 副作用の表示
        /// </summary>
        public override void ShowEffect()
        {
            Delay = SpecialUtil.TestEffect(Scope);
        }

        /// <summary>
        /// テレポートさせる
        /// </summary>
        /// <param name="target"></param>
        public override void EffectToCharacter(CharacterData target)
        {
            SpecialUtil.ShowEffect(target.position, GetEffectName("69_EffectTrapTeleport"),
              GetSoundName("trapPitfall"), delay: 0.1f);

            if (target is PlayerClass)
            {
                // Param "x" and "y" must exist and convert to int, or the cast throws. Enemies are
                // not moved.
                PlayerManager.Instance.positionTeleport((int)param["x"], (int)param["y"], showMessage: true);
            }
        }
    }
}
