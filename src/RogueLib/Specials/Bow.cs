/*
 * Fires arrows. For each straight path in scope, an arrow effect flies from the user to the path's
 * end, and every character hit takes basic damage. Flight time grows with path length and feeds
 * Delay.
 */
using System;
using UnityEngine;

namespace RogueLib.Specials
{
    /// <summary>
    /// 射撃クラス
    /// </summary>
    [SpecialID("bow")]
    internal class Bow : Special
    {
        public Bow()
        {
        }
        /// <summary>
        /// 当たり判定が発生する場所にエフェクトを表示する
        /// </summary>
        public override void ShowEffect()
        {
            Scope.StraightPaths.ForEach(path =>
            {
                string shotname = GetEffectName("62_EffectArrow");
                // The effect parameter value "normal" swaps in the small arrow in place of the
                // configurable one.
                if ((string)param["effect"] == "normal")
                {
                    shotname = "Effect160_SmallArrow";
                }
                MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot(shotname, from.x, from.y, effect =>
                {
                    // Converts the end tile to map-root coordinates: x and y are scaled by
                    // MC_WIDTH, and y is negated.
                    Vector3 to = new Vector3(MonoSingleton<GameManager>.instance.MC_WIDTH * path.To.x, -MonoSingleton<GameManager>.instance.MC_WIDTH * path.To.y);
                    // Length is the larger of the x and y distances, so a diagonal step counts as
                    // one. From (2,3) to (5,4) that gives 3, and a flight of 0.3 seconds.
                    int len = Math.Max(Math.Abs(path.To.x - path.From.x), Math.Abs(path.To.y - path.From.y));
                    DIRECTION dir = DirectionHelper.CalcDirectionLong(path.From, path.To);
                    // The arrow is turned 45 degrees per direction number, on top of a 180 degree
                    // offset.
                    effect.transform.Rotate(0, 0, -180 - DIRECTIONExtension.ToNumber(dir) * 45);
                    TweenPosition.Begin(effect, len * 0.1f, to);
                    // Delay keeps the longest flight seen among all paths, and each arrow is
                    // destroyed when its own flight time ends.
                    Delay = Math.Max(Delay, len * 0.1f);
                    MonoSingleton<GameEffectCreator>.instance.Delay(len * 0.1f, () => UnityEngine.Object.Destroy(effect));
                    SoundManager.PlaySE(GetSoundName("slash"));
                });
            });
        }
        public override void EffectToCharacter(CharacterData target)
        {
            target.AddDamage(fromCharacter, CalcBasicDamage(target));
        }
    }
}
