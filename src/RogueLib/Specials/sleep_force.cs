/*
 * Forced sleep. A successful roll with the rate parameter (default 50) applies it even through
 * SLEEP protection. A player has its ailments reset and falls asleep, and any other target enters
 * deep sleep. Both then skip a turn and refresh their icons.
 */
using PellevoLib.CS;

namespace RogueLib.Specials
{
    /// <summary>
    /// 睡眠フォースクラス
    /// </summary>
    [SpecialID("sleep_force")]
    internal class sleep_force : Special
    {
        public sleep_force()
        {
        }

        /// <summary>
        /// 当たり判定が発生する場所にエフェクトを表示する
        /// </summary>
        public override void ShowEffect()
        {
            Delay = SpecialUtil.TestEffect(Scope, "03_EffectTlapSleepGas", -1.0f, "23_EffectFloorFlash");
        }

        /// <summary>
        /// ターゲットキャラクタに技を発動させる
        /// </summary>
        /// <param name="target">ターゲット</param>
        public override void EffectToCharacter(CharacterData target)
        {
            // The roll is drawn for every target, and protection is consulted only when the roll
            // fails.
            if (RogueDataManager.Random.Probability(param.GetOrDefault("rate", 50)) ||
                !target.IsProtected("SLEEP"))
            {
                int sleepRateCount;
                string msg = StringManager.Format("P43", target.Name);
                SpecialUtil.ShowEffect(target.position, GetEffectName("03_EffectTlapSleepGas"), GetSoundName("trapRust"), 0.2f, msg);
                if (target is PlayerClass)
                {
                    // sleepRateCount is saved before the ailment reset and restored after it, so
                    // the reset cannot change it.
                    sleepRateCount = target.sleepRateCount;
                    target.ResetStatusAilmentForSleep();
                    target.sleepRateCount = sleepRateCount;
                    target.UpdateSleep(turn);
                    // The sleep pose is set inside a queued action, so it follows the effect above
                    // in command order.
                    COMMAND.Helper.Do(() =>
                    {
                        MonoSingleton<GameManager>.instance._playerManager.SetSleep(0.0f);
                        return 0.0f;
                    });
                }
                else
                {
                    // Non-player targets enter deep sleep, and no pose is queued.
                    target.UpdateDeepSleep(turn);
                }
                // SkipTurn(0) and the icon refresh apply to both kinds of target.
                target.SkipTurn(0);
                target.UpdateStatusIcon();
            }
        }
    }
}
