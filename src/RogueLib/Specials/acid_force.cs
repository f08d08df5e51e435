/*
 * Forced variant of the rust effect: the same weakening or power-up removal, but a random roll can
 * bypass the protection check.
 */
using PellevoLib.CS;

namespace RogueLib.Specials
{
    /// <summary>
    /// 酸フォースクラス
    /// </summary>
    [SpecialID("acid_force")]
    internal class acid_force : Special
    {
        public acid_force()
        {
        }

        /// <summary>
        /// 当たり判定が発生する場所にエフェクトを表示する
        /// </summary>
        public override void ShowEffect()
        {
            Delay = SpecialUtil.TestEffect(Scope, GetEffectName("06_EffectTrapCleaning"), -1.0f, "23_EffectFloorFlashWater");
        }

        /// <summary>
        /// ターゲットキャラクタに技を発動させる
        /// </summary>
        /// <param name="target">ターゲット</param>
        public override void EffectToCharacter(CharacterData target)
        {
            // Applies when Probability succeeds with the rate parameter (default 50) or when none
            // of the three protections holds. The roll comes first, so it is drawn for every
            // target.
            if (RogueDataManager.Random.Probability(param.GetOrDefault("rate", 50)) || (!target.IsProtected("ACID") && !target.IsProtected("RUST") && !target.IsProtected("WEAKENDED")))
            {
                string msg = StringManager.Format("P104", target.Name);
                SpecialUtil.ShowEffect(target.position, GetEffectName("06_EffectTrapCleaning"), GetSoundName("trapPitfall"), -1.0f, msg);
                // A powered-up target loses the power-up instead of being weakened.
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
