namespace FriendGacha
{
    /// <summary>
    /// フレンドガシャのルームで送るイベントのコード
    /// </summary>
    public static class GameCommandType
    {
        /// <summary>抽選の演出の終わり。データは各ユーザーの残高</summary>
        public const byte GACHA_RESULT = 1;
        /// <summary>引いたファング1体</summary>
        public const byte FANG_DATA = 2;
        /// <summary>抽選の演出の始まり</summary>
        public const byte GACHA_START = 3;
        /// <summary>データの DeviceId のプレイヤーを退室させる</summary>
        public const byte KICK = 4;
    }
}
