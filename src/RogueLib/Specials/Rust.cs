/*
 * Handles both the rust and acid ids. A target is weakened for turn turns, but one that is powered
 * up only loses the power-up. The two states cancel each other rather than stacking.
 */
namespace RogueLib.Specials
{
    /// <summary>
    /// 錆クラス
    /// </summary>
    [SpecialID("rust", "acid")]
    internal class Rust : Special
    {
        public Rust()
        {
        }

        /// <summary>
        /// 当たり判定が発生する場所にエフェクトを表示する
        /// </summary>
        public override void ShowEffect()
        {
            Delay = SpecialUtil.TestEffect(Scope, GetEffectName("06_EffectTrapCleaning"), -1.0f, "23_EffectFloorFlashWater");
        }

        public override void EffectToCharacter(CharacterData target)
        {
            // Any one of the ACID, RUST or WEAKENDED protections blocks the whole effect.
            if (!target.IsProtected("ACID") && !target.IsProtected("RUST") && !target.IsProtected("WEAKENDED"))
            {
                string msg = StringManager.Format("P104", target.Name);
                // ShowEffect receives a delay of -1.0 here, not the 0.2 used by most specials.
                SpecialUtil.ShowEffect(target.position, GetEffectName("06_EffectTrapCleaning"), GetSoundName("trapPitfall"), -1.0f, msg);
                if (target.IsPowerUp)
                {
                    target.ClearPowerUp();
                }
                else
                {
                    target.UpdateWeakened(turn);
                }
                target.UpdateStatusIcon();
            }
        }
    }
}
