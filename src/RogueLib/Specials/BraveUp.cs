/*
 * Strengthens the player's brave chain. Only a player target is affected: a brave chain of length
 * turn is added through the player manager, and a message shows the turn count. Other targets are
 * left unchanged.
 */
namespace RogueLib.Specials
{
    /// <summary>
    /// ブレイバー強化チェイン付与クラス
    /// </summary>
    [SpecialID("brave_up")]
    internal class BraveUp : Special
    {
        public BraveUp()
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
                PlayerManager.Instance.AddBraveChain(turn);
                // P183 receives turn as text.
                SpecialUtil.ShowEffect(target.position, GetEffectName("54_EffectLight"), GetSoundName("defenseUp"), 0.5f, StringManager.Format("P183", turn.ToString()));
            }
        }
    }
}
