namespace RogueLib
{
    /// <summary>
    /// Members are int here, but the LOADSAVE PlayerBag and Item records store them as byte or
    /// ushort; durability, for example, is saved in a byte (0 to 255).
    /// </summary>
    public interface IItemData
    {
        /// <summary>
        /// 一意な管理番号
        /// </summary>
        int itemNo { get; set; }

        /// <summary>
        /// アイテムのエクセルID
        /// </summary>
        int excelId { get; set; }

        /// <summary>
        /// 重さと耐久。0なら壊れている
        /// </summary>
        int durability { get; set; }

        /// <summary>
        /// 攻撃力アジャスト
        /// </summary>
        int attackAdjust { get; set; }

        /// <summary>
        /// 防御力アジャスト
        /// </summary>
        int defenseAdjust { get; set; }

        /// <summary>
        /// 攻撃力％
        /// </summary>
        int attackPercent { get; set; }

        /// <summary>
        /// 防御力％
        /// </summary>
        int defensePercent { get; set; }

        /// <summary>
        /// スタック数
        /// </summary>
        int stackCount { get; set; }
        /// <summary>
        /// 取得通知
        /// </summary>
        byte isGetNotificationBit { get; set; }
        /// <summary>
        /// Bool counterpart of isGetNotificationBit. The same byte-and-bool pairing repeats for
        /// each flag below.
        /// </summary>
        bool IsGetNotification { get; set; }

        /// <summary>
        /// 拾われた履歴
        /// </summary>
        byte isPickupedBit { get; set; }
        bool IsPickuped { get; set; }

        /// <summary>
        /// 鑑定フラグ（自分の場合は辞書に登録）
        /// </summary>
        byte isJudgeBit { get; set; }
        bool IsJudge { get; set; }
        /// <summary>
        /// 呪い（使い続ける限り呪いが残る）
        /// </summary>
        byte isCurseBit { get; set; }
        bool IsCurse { get; set; }
        /// <summary>
        /// コーティング（破損しなくなる）
        /// </summary>
        byte isCoatingBit { get; set; }
        bool IsCoating { get; set; }

        /// <summary>
        /// 初期化 IItemData
        /// </summary>
        void Reset();
    }
}
