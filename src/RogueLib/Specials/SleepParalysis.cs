/*
 * Handles two ids. Only non-player targets can be affected. An unprotected one gets its
 * sleep-paralysis status updated with the special's turn value, skips turns and refreshes its
 * icon.
 */
namespace RogueLib.Specials
{
    /// <summary>
    /// 金縛りクラス
    /// </summary>
    [SpecialID("sleep_paralysis", "sleep_paralysis2")]
    internal class SleepParalysis : Special
    {
        public SleepParalysis()
        {
        }

        public override void EffectToCharacter(CharacterData target)
        {
            if (target is PlayerClass && target.IsSleep)
            {
                return;
            }
            if (!target.IsProtected("SLEEP_PARALYSIS"))
            {
                // A player that passes the checks above is still unaffected and sees no message.
                if (target.Type != CharacterType.Player)
                {
                    string msg = StringManager.Format("P175", target.Name);
                    SpecialUtil.ShowEffect(target.position, GetEffectName("03_EffectTlapSleepGas"), GetSoundName("bindAttack"), 0.2f, msg);
                    target.UpdateSleepParalysis(turn);
                    // SkipTurn receives -1 here, where the other specials pass 0.
                    target.SkipTurn(-1);
                    target.UpdateStatusIcon();
                }
            }
        }
    }
}
