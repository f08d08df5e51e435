/*
 * Labels for the house level-up display, which are set from outside this class.
 */
using UnityEngine;

/// <summary>
/// ハウスのレベルアップの表示（前後のレベルと、上がったスタミナ・コスト）
/// </summary>
public class LevelUpDialog : MonoBehaviour {
	public UILabel beforeLevel;
	public UILabel afterLevel;
	public UILabel stamina;
	public UILabel cost;
}
