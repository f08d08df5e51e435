/*
 * Deals great-fire damage. A fixed great-fire effect and the napalm sound play over the scope, and
 * each target not protected against FIRE takes basic damage.
 */
namespace RogueLib.Specials
{
    /// <summary>
    /// 大火クラス
    /// </summary>
    [SpecialID("great_fire")]
    internal class GreatFire : Special
    {
        public GreatFire()
        {
        }

        /// <summary>
        /// 当たり判定が発生する場所にエフェクトを表示する
        /// </summary>
        public override void ShowEffect()
        {
            // These names are fixed and do not go through GetEffectName or GetSoundName.
            Delay = SpecialUtil.TestEffect(Scope, "17_EffectMagicFireGreat", -1.0f, "23_EffectFloorFlashFire");
            SoundManager.PlaySE("napalm");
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
