/*
 * Knocks targets back. Each target not protected against BLOWBACK is pushed in a straight line
 * away from the user, up to len tiles, and then takes basic damage tagged as blowback. Execute
 * reverses the target list before the base class walks it. ShowEffect picks its visuals from the
 * scope shape and range, or else from the effect parameter. The player is moved through an
 * explicit MOVEPLAYER command, followed by a trap or event check on the landing tile.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RogueLib.Specials
{
    /// <summary>
    /// 吹き飛ばしクラス
    /// </summary>
    [SpecialID("blowback")]
    internal class Blowback : Special
    {
        public Blowback()
        {
        }

        /// <summary>
        /// 技を発動させる
        /// </summary>
        /// <param name="_from">からの座標</param>
        /// <param name="targets">ターゲットの座標リスト</param>
        public override void Execute(POINT _from, List<POINT> targets, DIRECTION dir)
        {
            // The list is reversed in place, so the base class visits targets in the opposite
            // order and the caller's list changes too.
            targets.Reverse();
            base.Execute(_from, targets, dir);
        }

        /// <summary>
        /// 当たり判定が発生する場所にエフェクトを表示する
        /// </summary>
        public override void ShowEffect()
        {
            // An eight-way scope of range 1 gets the boss blow effect, two sounds and a fixed 1
            // second Delay. Range 2 gets its own effect and 0.5 seconds.
            if (Scope.Scope == SpecialScope.ScopeType.EIGHTWAY && Scope.Range == 1)
            {
                SpecialUtil.TestEffect(Scope, null, -1.0f, "23_EffectFloorFlash");
                MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("58_EffectBlowbackBoss", from.x, from.y, Vector3.one);
                SoundManager.PlaySE("plusGauge");
                SoundManager.PlaySEdeley("thunder", 0.7f);
                Delay = 1f;
            }
            else if (Scope.Scope == SpecialScope.ScopeType.EIGHTWAY && Scope.Range == 2)
            {
                MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("68_EffectDemonsBlow", from.x, from.y, Vector3.one);
                SoundManager.PlaySE("thunder");
                Delay = 0.5f;
            }
            else if (param["effect"] != null && (string)param["effect"] == "magnum")
            {
                Delay = SpecialUtil.TestEffect(Scope, "77_EffectMagnum", -1.0f, "23_EffectFloorFlash");
                SoundManager.PlaySE("banish");
            }
            else
            {
                Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1.0f, "23_EffectFloorFlash");
            }
        }
        public override void EffectToCharacter(CharacterData target)
        {
            if (!target.IsProtected("BLOWBACK"))
            {
                // P122 is queued at the target's tile before any movement, so it refers to the
                // starting position.
                COMMAND.DATA cmd = new COMMAND.DATA("P122");
                cmd.fromPosition = new POINT(target.position);
                COMMAND.Helper.Add(cmd);
                DamageInfo dmg = CalcBasicDamage(target);
                // len caps the push distance and is read without a default, so the parameter must
                // be set.
                int len = (int)param["len"];
                // The direction runs from the user's position to the target, so the push always
                // points away from the user.
                DIRECTION dir = DirectionHelper.CalcDirectionLong(from, target.position);
                // The path follows that direction for up to len tiles, and its last entry is the
                // landing tile. An empty path leaves the target in place, but it still takes
                // damage below.
                List<POINT> path = map.PathFinder.FindStraight(target.position, dir, len, false, map.StepThrowableNow());
                if (path.Count > 0)
                {
                    // Both branches clear the bind first, so a bound target is still moved.
                    if (target.Type != CharacterType.Player)
                    {
                        target.ClearBind();
                        target.MoveTo(path[path.Count - 1]);
                    }
                    else
                    {
                        target.ClearBind();
                        // The starting tile is cloned before moving, because the MOVEPLAYER
                        // command needs both the old and new positions.
                        POINT pos = (POINT)target.position.Clone();
                        // For the player, MoveTo gets false, and the move is announced instead by
                        // the MOVEPLAYER command queued below, facing from the old tile to the new
                        // one.
                        target.MoveTo(path[path.Count - 1], false);
                        COMMAND.DATA moveplayer = new COMMAND.DATA(COMMAND.ACTION.MOVEPLAYER);
                        moveplayer.FromToDirection(pos, target.position, DirectionHelper.CalcHeadToward(pos, target.position));
                        COMMAND.Helper.Add(moveplayer);
                        // A trap on the landing tile takes precedence; the tile's event runs only
                        // when no trap fires.
                        if (!PlayerManager.Instance.CheckUnderfootForTrap())
                        {
                            PlayerManager.Instance.CheckExecuteEvent();
                        }
                    }
                }
                // Damage is applied after the move and tagged blowback.
                dmg.exParam = "blowback";
                target.AddDamage(fromCharacter, dmg);
            }
        }
    }
}
