/*
 * Heals targets. Targets with the HEAL_DAMAGE driver parameter are hurt by the heal amount
 * instead, after an effect command is queued. Living targets are healed, and the player gets a
 * bonus from the CUREUP fang power. For healed targets, the message, effect, sound and status
 * update run as one queued action.
 */
using UnityEngine;

namespace RogueLib.Specials
{
    /// <summary>
    /// 回復クラス
    /// </summary>
    [SpecialID("heal")]
    internal class Heal : Special
    {
        public Heal()
        {
        }

        /// <summary>
        /// 当たり判定が発生する場所にエフェクトを表示する
        /// </summary>
        public override void ShowEffect()
        {
            Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1.0f, "23_EffectFloorFlash");
        }
        public override void EffectToCharacter(CharacterData target)
        {
            if (target.IsDriverParam("HEAL_DAMAGE"))
            {
                // The visual travels inside the P152 command as a ShowEffectParam, queued at the
                // target's tile before the damage.
                COMMAND.DATA act = new COMMAND.DATA("P152");
                act.fromPosition = new POINT(target.position);
                act.obj = new ShowEffectParam()
                {
                    EffectName = "70_EffectHealDamage",
                    SoundName = "heal_damage",
                    Delay = 0.2f
                };
                COMMAND.Helper.Add(act);
                target.AddDamage(fromCharacter, CalcBasicDamageNum(target));
            }
            else if (target.hitPoint > 0)
            {
                int param_heal = CalcBasicDamageNum(target);
                if (target is PlayerClass)
                {
                    PlayerClass player = target as PlayerClass;
                    int fpval = player.m.FangPowerCheck("CUREUP");
                    if(fpval > 0)
                    {
                        // fpval is a percentage. A heal of 40 with fpval 25 adds (int)(40*25/100f)
                        // = 10, for a total of 50.
                        param_heal += (int)(param_heal * fpval / 100f);
                    }
                }
                // The message reports the value returned by AddHitPoint, not param_heal.
                int plus_hp = target.AddHitPoint(param_heal);
                // The position is cloned now, so the queued action shows the effect where the
                // target stands at this moment.
                POINT pos = (POINT)target.position.Clone();
                COMMAND.Helper.Do(() =>
                {
                    MonoSingleton<GameManager>.instance.AddMessage(StringManager.Format("P63", target.Name, plus_hp));
                    MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot(this.GetEffectName("22_EffectHpUp"), pos.x, pos.y, Vector3.one, null);
                    SoundManager.PlaySE(this.GetSoundName("recoveryHp"));
                    MonoSingleton<GameManager>.instance.UpdateStatus();
                    return 0.2f;
                });
            }
        }
    }
}
