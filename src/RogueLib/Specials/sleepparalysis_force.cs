/*
 * Forced sleep paralysis. A successful roll with the rate parameter (default 50) applies it even
 * through SLEEP_PARALYSIS protection, but only to non-player targets, which also skip turns.
 */
using PellevoLib.CS;

namespace RogueLib.Specials
{
    /// <summary>
    /// 金縛りフォースクラス
    /// </summary>
    [SpecialID("sleep_paralysis_force")]
    internal class sleepparalysis_force : Special
    {
        public sleepparalysis_force()
        {
        }

        /// <summary>
        /// ターゲットキャラクタに技を発動させる
        /// </summary>
        /// <param name="target">ターゲット</param>
        public override void EffectToCharacter(CharacterData target)
        {
            // The roll is drawn for every target, even a player that the check below then ignores.
            if (RogueDataManager.Random.Probability(param.GetOrDefault("rate", 50)) ||
                !target.IsProtected("SLEEP_PARALYSIS"))
            {
                // A player passing the condition is still unaffected and gets no message.
                if (target.Type != CharacterType.Player)
                {
                    string msg = StringManager.Format("P175", target.Name);
                    SpecialUtil.ShowEffect(target.position, GetEffectName("03_EffectTlapSleepGas"), GetSoundName("bindAttack"), 0.2f, msg);
                    target.UpdateSleepParalysis(turn);
                    // SkipTurn receives -1 here, as in the plain sleep-paralysis special.
                    target.SkipTurn(-1);
                    target.UpdateStatusIcon();
                }
            }
        }
    }
}
