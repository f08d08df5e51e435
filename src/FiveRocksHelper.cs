/*
 * Turns a resource count into a range label and stores it as a Tapjoy user cohort variable, using
 * the matching constant as the variable's index. Emerald is the only method here with a body: it
 * passes its bucket boundaries and the count to convString, which returns the label for the first
 * boundary at or above the count.
 */
using System;
using UnityEngine;
using TapjoyUnity;

/// <summary>
/// 資源属性のコードのセットに使用するHelper
/// </summary>
public static class FiveRocksHelper
{
    // 資源属性のコード
    #region "定数"
    public const int EMERALD = 1;
    public const int PLATFORM = 2;
    public const int GOLD = 3;
    public const int SCALE = 4;
    #endregion

    #region "public関数"
    /// <summary>
    /// エメラルドのCohortVariablesセット
    /// </summary>
    /// <param name="count">エメラルドの枚数</param>
    public static void Emerald(Int32 count)
    {
		// Upper bounds in ascending order; int.MaxValue closes the list so every count finds a
		// bucket.
		int[] countset = new int[]
        {
            0,
            1,
            5,
            10,
            20,
            30,
            50,
            100,
            200,
            500,
            int.MaxValue
        };
		
        Tapjoy.SetUserCohortVariable(EMERALD, convString(ref countset,ref count));
    }

    /// <summary>
    /// オレンジ欠片のCohortVariablesセット
    /// </summary>
    /// <param name="count">オレンジ欠片の枚数</param>
    public static void Fang(Int32 count)
    {
    }

    /// <summary>
    /// ゴールドのCohortVariablesセット
    /// </summary>
    /// <param name="count">ゴールドの枚数</param>
    public static void Gold(Int32 count)
    {
    }

    /// <summary>
    /// ☆のCohortVariablesセット
    /// </summary>
    /// <param name="count">☆の枚数</param>
    public static void Scale(Int32 count)
    {
    }
    #endregion

    /// <summary>
    /// countを元にlistから検索をして値のstirngを返却
    /// </summary>
    /// <param name="list">検索リスト</param>
    /// <param name="count">数量</param>
    private static string convString(ref Int32[] list, ref Int32 count)
    {
        // The scan stops at the first bound not below count and labels the range from the previous
        // bound plus one. Example: count 7 stops at 10, giving "6~10"; count 0, or any negative
        // count, stops at index 0 and returns "0"; count 600 stops at int.MaxValue, leaves end
        // empty and returns "501~".
        string start = "0";
        string end = string.Empty;
        for (int idx = 0; idx < list.Length; idx++)
        {
            if (list[idx] >= count)
            {
                if (list[idx] != Int32.MaxValue)
                {
                    end = list[idx].ToString();
                }

                if (idx > 0)
                {
                    start = (list[idx - 1] + 1).ToString();
                    return start + "~" + end;
                }
                else
                {
                    return end;
                }
            }
        }
        // Reached only when every bound is below count, which a list ending in int.MaxValue cannot
        // produce.
        return string.Empty;
    }
}
