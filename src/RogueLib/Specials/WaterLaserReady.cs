/*
 * Two water laser specials. WaterLaserReady plays a charge effect at the source with a message
 * naming the target and, for an enemy target, stores the turn count and queues a system command
 * aimed at that enemy. WaterLaser plays the charge and laser sounds, spawns a laser effect at the
 * source placed and turned to face Scope.Dir, and deals basic damage to each target.
 */
using System.Linq;
using System.Text;
using UnityEngine;
using PellevoLib.CS;

namespace RogueLib.Specials
{
    /// <summary>
    /// ウォーターレーザーモンスター
    /// </summary>
    [SpecialID("water_laser_ready")]
    class WaterLaserReady : Special
    {
        public WaterLaserReady() { }

        /// <summary>
        /// 効果をキャラクターに適用します
        /// </summary>
        /// <param name="target"></param>
        public override void EffectToCharacter(CharacterData target)
        {
            // t is null when the target is not an enemy; it is only used inside the type check
            // below.
            var t = target as EnemyClass;

            // The effect and message appear for any target type, before the enemy check.
            SpecialUtil.ShowEffect(from, "54_EffectLight", "charge", delay: 1f,
                message: string.Format(StringManager.GetString("P155"), target.Name));

            if (target is EnemyClass)
            {
                //ターン数(event_beginを呼ぶためにデータで扱う)
                t.intParam2 = turn;

                // targetNo ties the queued S10 command to this enemy.
                COMMAND.DATA data = new COMMAND.DATA(COMMAND.ACTION.SYSTEM, "S10", "{\"0\":\"S:F27800\"}", string.Empty);
                data.targetNo = t.enemyNo;

                COMMAND.Helper.Add(data);
            }
        }
    }

    /// <summary>
    /// ウォーターレーザー攻撃
    /// </summary>
    [SpecialID("water_laser")]
    class WaterLaser : Special
    {
        public WaterLaser() { }

        /// <summary>
        /// エフェクトを表示する
        /// </summary>
        public override void ShowEffect()
        {
            SoundManager.PlaySE("charge");
            SoundManager.PlaySEdeley("laser", 1.2f);

            GameEffectCreator.instance.CreateEffectOnMapRoot("59_EffectLaser",
                from.x, from.y,
                (GameObject effect) =>
                {
					POINT point = Scope.Dir.ToPos();

					// The effect is pushed half a tile toward the direction; y is negated, so a
					// direction with y = 1 moves it by -MC_WIDTH/2 locally.
					effect.transform.localPosition +=
						new Vector3(
							x: point.x * GameManager.instance.MC_WIDTH / 2f,
							y: -point.y * GameManager.instance.MC_WIDTH / 2f);
			
					// Each direction step adds 45 degrees; ToNumber 2 gives a rotation of -270
					// degrees.
					effect.transform.Rotate(0.0f, 0.0f, -180.0f - Scope.Dir.ToNumber() * 45.0f);

					// Delay is set inside the creation callback, so it changes only once the
					// effect exists.
					Delay = 1.3f;
                });
        }

        /// <summary>
        /// 効果をキャラクターに適用します
        /// </summary>
        /// <param name="target"></param>
        public override void EffectToCharacter(CharacterData target)
        {
            target.AddDamage(fromCharacter, CalcBasicDamage(target));
        }
    }
}
