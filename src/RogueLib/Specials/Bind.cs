/*
 * Binds targets. Tiles in scope flash with a wood effect, and each target not protected against
 * BIND gets its bind status updated with the special's turn value. An effect, a sound and a
 * message accompany the update.
 */
namespace RogueLib.Specials
{
    /// <summary>
    /// 束縛クラス
    /// </summary>
    [SpecialID("bind")]
    internal class Bind : Special
    {
        public Bind()
        {
        }

        /// <summary>
        /// 当たり判定が発生する場所にエフェクトを表示する
        /// </summary>
        public override void ShowEffect()
        {
            Delay = SpecialUtil.TestEffect(Scope, "23_EffectFloorFlashWood", -1.0f, "23_EffectFloorFlash");
        }

        /// <summary>
        /// ターゲットキャラクタに技を発動させる
        /// </summary>
        /// <param name="target">ターゲット</param>
        public override void EffectToCharacter(CharacterData target)
        {
            // A sleeping player is skipped before the protection check, so no effect or message
            // appears.
            if (target is PlayerClass && target.IsSleep)
            {
                return;
            }
            if (!target.IsProtected("BIND"))
            {
                string msg = StringManager.Format("P161", target.Name);
                SpecialUtil.ShowEffect(target.position, GetEffectName("21_EffectBind"), GetSoundName("bindAttack"), 0.2f, msg);
                // The bind status is updated first and the status icon refreshed after, so the
                // icon shows the new state.
                target.UpdateBind(turn);
                target.UpdateStatusIcon();
            }
        }
    }
}
