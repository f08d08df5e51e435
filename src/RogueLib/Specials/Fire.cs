/*
 * Deals fire damage. A room scope plays three growing spin-slash bursts half a second apart, each
 * with a slash pose and a fire sound. Other scopes use the generic tile effect. Targets protected
 * against FIRE take no damage.
 */
using UnityEngine;

namespace RogueLib.Specials
{
    /// <summary>
    /// 炎属性クラス
    /// </summary>
    [SpecialID("fire")]
    internal class Fire : Special
    {
        public Fire()
        {
        }

        /// <summary>
        /// 当たり判定が発生する場所にエフェクトを表示する
        /// </summary>
        public override void ShowEffect()
        {
            // The room bursts use scales 1, 1.5 and 2 at 0, 0.5 and 1.0 seconds. Delay is fixed at
            // 2 seconds, later than the last burst.
            if (Scope.Scope == SpecialScope.ScopeType.ROOM)
            {
                effect.CreateEffectOnMapRoot("18_EffectKaitenSlash", from.x, from.y, Vector3.one);
                MonoSingleton<GameManager>.instance._playerManager.SetSlash();
                SoundManager.PlaySE("fireBreath");
                effect.Delay(0.5f, () =>
                {
                    effect.CreateEffectOnMapRoot("18_EffectKaitenSlash", from.x, from.y, new Vector3(1.5f, 1.5f));
                    MonoSingleton<GameManager>.instance._playerManager.SetSlash();
                    SoundManager.PlaySE("fireBreath");
                });
                effect.Delay(1.0f, () =>
                {
                    effect.CreateEffectOnMapRoot("18_EffectKaitenSlash", from.x, from.y, new Vector3(2f, 2f));
                    MonoSingleton<GameManager>.instance._playerManager.SetSlash();
                    SoundManager.PlaySE("fireBreath");
                });
                Delay = 2.0f;
            }
            else
            {
                // Unlike the room case, the effect and sound names here go through GetEffectName
                // and GetSoundName, and Delay comes from TestEffect.
                Delay = SpecialUtil.TestEffect(Scope, GetEffectName("10_EffectMagicFire"), -1.0f, "23_EffectFloorFlashFire");
                SoundManager.PlaySE(GetSoundName("fireBreath"));
            }
        }

        /// <summary>
        /// ターゲットキャラクタに技を発動させる
        /// </summary>
        /// <param name="target">ターゲット</param>
        public override void EffectToCharacter(CharacterData target)
        {
            if (!target.IsProtected("FIRE"))
            {
                target.AddDamage(fromCharacter, CalcBasicDamage(target));
            }
        }
    }
}
