/*
 * Powers up targets. A weakened target only loses its weakness. Any other target gains a power-up
 * for turn + 1 turns, with the rate parameter read as a percentage.
 */
using UnityEngine;
using PellevoLib.CS;

namespace RogueLib.Specials
{
    /// <summary>
    /// パワーアップクラス
    /// </summary>
    [SpecialID("powerup")]
    internal class Powerup : Special
    {
        public Powerup()
        {
        }

        /// <summary>
        /// 当たり判定が発生する場所にエフェクトを表示する
        /// </summary>
        public override void ShowEffect()
        {
            SpecialUtil.TestEffect(Scope, "54_EffectLight", -1.0f, "23_EffectFloorFlash");
        }
        public override void EffectToCharacter(CharacterData target)
        {
            int power_rate = param.GetOrDefault("rate", 0);
            // The effect and message show even when only the weakness is cleared.
            SpecialUtil.ShowEffect(target.position, GetEffectName("40_EffectPowerup"), GetSoundName("equipItem"), 0.2f, StringManager.Format("P115", target.Name));
            if (target.IsWeakened)
            {
                target.ClearWeakened();
            }
            else
            {
                // A rate of 150 becomes a factor of 1.5, and a missing rate gives 0.
                target.UpdatePowerUp(turn + 1, (float)power_rate / 100f);
            }
            target.UpdateStatusIcon();
        }
    }
}
