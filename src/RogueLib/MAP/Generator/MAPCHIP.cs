namespace RogueLib.MAP.Generator
{
	/// <summary>
	/// マップチップ
	/// </summary>
	public enum MAPCHIP : short
	{
		NONE			= 0x00000,

		/// <summary>
		/// Everything after ALL is numbered implicitly (P_LT is 4, L_RTB is 47), so inserting a
		/// member renumbers every later one.
		/// </summary>
		ALL				= 0x00001,
		L_LRTB,						//(L形ベース)
		P_LTRTLBRB,					//(後ろは部屋)

		//ベースにたいしてPの部屋へ通路を作るケース
		P_LT,
		P_RT,
		P_LB,
		P_RB,

		P_LTRT,
		P_LBRB,
		P_LTLB,
		P_RTRB,
		P_LTRB,
		P_RTLB,

		P_LTRTLB,
		P_LTLBRB,
		P_RTLBRB,
		P_LTRTRB,

		P_LT_L_R,
		P_LT_L_B,
		P_RT_L_L,
		P_RT_L_B,
		P_LB_L_T,
		P_LB_L_R,
		P_RB_L_T,
		P_RB_L_L,

		P_LT_L_RB,
		P_LB_L_RT,
		P_RB_L_LT,
		P_RT_L_LB,
		P_LTRT_L_B,
		P_LTLB_L_R,
		P_LBRB_L_T,
		P_RTRB_L_L,

		//ベースのベースからすべての部屋へ通路を作るケース
		L_T,		//1（開口部が一つだけ）
		L_L,		//1（開口部が一つだけ）
		L_B,		//1（開口部が一つだけ）
		L_R,		//1（開口部が一つだけ）
		L_RT,		//2（角度）
		L_LT,		//2（角度）
		L_LB,		//2（角度）
		L_RB,		//2（角度）
		L_TB,		//2（直線）
		L_LR,		//2（直線）
		L_LRT,		//3
		L_LTB,		//3
		L_LRB,		//3
		L_RTB,		//3
	}
}
