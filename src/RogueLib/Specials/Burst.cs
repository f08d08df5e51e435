/*
 * Adds burst points to the player. The gain is amount plus a rate percentage of the summed burst
 * costs of the equipped fangs. Every target, player or not, ends with an idle command.
 */
using PellevoLib.CS;

namespace RogueLib.Specials
{
    /// <summary>
    /// バーストポイント増加クラス
    /// </summary>
    [SpecialID("burst")]
    internal class Burst : Special
    {
        public Burst()
        {
        }

        /// <summary>
        /// ターゲットキャラクタに技を発動させる
        /// </summary>
        /// <param name="target">ターゲット</param>
        public override void EffectToCharacter(CharacterData target)
        {
            if (target.Type == CharacterType.Player)
            {
                SpecialUtil.ShowEffect(target.position, GetEffectName("40_EffectPowerup"), GetSoundName("charge"), 0.2f, StringManager.Format("P185", target.Name, amount));
                RogueLib.PLAYER.FANG[] fangs = PlayerManager.Instance.playerClass.equippedFangs;
                int costTotal = 0;
                // Empty slots and slots holding no fang add nothing to the total.
                for (int i = 0; i < fangs.Length; i++)
                {
                    if (fangs[i] != null && fangs[i].fang != null)
                    {
                        costTotal += fangs[i].burstCost;
                    }
                }
                int param_rate = param.GetOrDefault("rate", 0);
                // Integer math truncates. Costs of 30 and 25 at rate 50 give 55*50/100 = 27, plus
                // an amount of 10 gives 37. With no rate, only amount is added.
                costTotal = costTotal * param_rate / 100 + amount;
                PlayerManager.Instance.AddBurstPoint(costTotal);
            }
            // This command is queued for every target, including non-players.
            COMMAND.Helper.Add(COMMAND.ACTION.IDLE);
        }
    }
}
