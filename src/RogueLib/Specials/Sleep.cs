/*
 * Puts targets to sleep. An unprotected player falls asleep after its other ailments are reset.
 * Any other target is put into deep sleep. Both then skip a turn and refresh their status icons.
 */
namespace RogueLib.Specials
{
    /// <summary>
    /// 睡眠クラス
    /// </summary>
    [SpecialID("sleep")]
    internal class Sleep : Special
    {
        public Sleep()
        {
        }

        /// <summary>
        /// 当たり判定が発生する場所にエフェクトを表示する
        /// </summary>
        public override void ShowEffect()
        {
            Delay = SpecialUtil.TestEffect(Scope, "03_EffectTlapSleepGas", -1.0f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target)
        {
            if (!target.IsProtected("SLEEP"))
            {
                int sleepRateCount;
                string msg = StringManager.Format("P43", target.Name);
                SpecialUtil.ShowEffect(target.position, GetEffectName("03_EffectTlapSleepGas"), GetSoundName("trapRust"), 0.2f, msg);
                if (target is PlayerClass)
                {
                    // sleepRateCount is saved before the ailment reset and written back after it,
                    // so the reset cannot change it.
                    sleepRateCount = target.sleepRateCount;
                    target.ResetStatusAilmentForSleep();
                    target.sleepRateCount = sleepRateCount;
                    target.UpdateSleep(turn);
                    // The player's sleep pose is set inside a queued action, so it follows the
                    // effect above in command order.
                    COMMAND.Helper.Do(() =>
                    {
                        MonoSingleton<GameManager>.instance._playerManager.SetSleep(0.0f);
                        return 0.0f;
                    });
                }
                else
                {
                    // Non-player targets use deep sleep, and no pose is queued.
                    target.UpdateDeepSleep(turn);
                }
                // SkipTurn(0) and the icon refresh apply to both kinds of target.
                target.SkipTurn(0);
                target.UpdateStatusIcon();
            }
        }
    }
}
