/*
 * Inflicts hallucination on monsters. A non-player target not protected against HALLUCINATORY gets
 * its status updated with the special's turn value, with an effect and a message. The player is
 * never given the status: a sleeping player gets nothing, and an awake one sees only the P127
 * message.
 */
namespace RogueLib.Specials
{
    /// <summary>
    /// 幻惑クラス
    /// </summary>
    [SpecialID("hallucinatory")]
    internal class Hallucinatory : Special
    {
        public Hallucinatory()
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
            if (target is PlayerClass && target.IsSleep)
            {
                return;
            }
            // The player branch comes before the protection check, so the player's protections
            // never matter here.
            if (target is PlayerClass)
            {
                SpecialUtil.ShowMessage("P127");
            }
            else if (!target.IsProtected("HALLUCINATORY"))
            {
                string msg = StringManager.Format("P162", target.Name);
                SpecialUtil.ShowEffect(target.position, GetEffectName("25_EffectHallucinatory"), GetSoundName("trapPitfall"), 0.2f, msg);
                // The status is updated first and the icon refreshed after, so the icon shows the
                // new state.
                target.UpdateHallucinatory(turn);
                target.UpdateStatusIcon();
            }
        }
    }
}
