/*
 * Static helpers for game arithmetic: percentage rounding, clamped addition, dice sums, distance,
 * a packed chance counter for state effects, a UTC seconds value used as a sort key, and signed
 * reinterpretation of byte and ushort values.
 */
using System;
using UnityEngine;

using RogueLib;
using CodeStage.AntiCheat.ObscuredTypes;

namespace RogueLib {
	// 計算クラス
	/// <summary>
	/// 計算クラス
	/// </summary>
	[SLua.CustomLuaClass]
	public static class Calculation
	{
		private static readonly System.DateTime UNIX_EPOCH        = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);

		/// <summary>
		/// パーセント計算
		/// </summary>
		/// <param name="a">値</param>
		/// <param name="percent">百分率(%)</param>
		/// <returns>パーセント消化の値 </returns>
		public static int CalcPercent(int a, int percent) {
			if (a == 0 || percent == 0)
				return 0;			
			// Rounds to the nearest int, e.g. CalcPercent(7, 30) gives 2.1, which rounds to 2.
			return Mathf.RoundToInt((float)a * (float)percent / 100.0f);
		}
		public static int CalcPercent(int a, float percent) {
			if (a == 0 || percent == (float)0)
				return 0;			
			return Mathf.RoundToInt(a * percent / 100.0f);
		}

		/// <summary>
		/// 計算
		/// </summary>
		/// <param name="a">値</param>
		/// <param name="b">足す数</param>
		/// <param name="max">上限</param>
		/// <param name="min">下限</param>
		/// <returns></returns>
		public static int CalcValueMaxMin(int a, int b, int max, int min) {
			int result = a + b;
			// The upper bound is checked first, so a sum above max returns max even when min is
			// larger than max.
			if (result > max)  { result = max; }
			else if (result < min) { result = min; }
			return result;
		}

		// ダメージ計算
		/// <summary>
		/// ダメージ計算
		/// </summary>
		/// <param name="_base">ダメージ</param>
		/// <param name="_count">回数</param>
		/// <param name="_adjust">補正値</param>
		/// <returns></returns>
		public static int RollDice(int _base, int _count, int _adjust) {
			// With no die size or no rolls, the adjustment is returned unchanged.
			if (_base == 0 || _count == 0) {
				return _adjust;	
			}

			// Adds one random draw per roll to the adjustment, e.g. RollDice(6, 2, 3) returns 3
			// plus two draws.
			do {
				_adjust += RogueDataManager.Random.RangeInt(1, _base + 1);
			} while (--_count != 0);
			return _adjust;
        }

		// 2点間の距離を求める
		public static float calcDistance(int x1, int y1, int x2, int y2) {
			float lenX = x2 - x1;
			float lenY = y2 - y1;

			return Mathf.Sqrt(lenX * lenX + lenY * lenY);
		}

		// 確率の更新
		public static bool newStateRateCount(ref ObscuredInt rateCountObscuredInt) {
			// Decodes a packed counter. 127 always succeeds and 0 or 128 always fail. 255 always
			// succeeds. Values above 128 run a chance check of (value minus 128) that ends the
			// state. Values 1 to 126 count down once per call. For example 3 gives 2 and true,
			// then 1 and true, then 0 and false.
			int rateCount = (int)rateCountObscuredInt;

			// 比較で使用することを考慮して
			// 列挙体も使わないし、勝手に変更されないように定数の条件比較を行う
			// 127 = 100% 連続成功
			if (rateCount == 127) {
				return true;
			// 0, 128 = 0% 連続失敗
			} else if (rateCount == 0 || rateCount == 128) {
				return false;
			// 255 = 100%
			} else if (rateCount == 255) {
				return true;

			// 128 より大きい場合すべて確率判定
			} else if (rateCount > 128) {
				// A hit in the chance check clears the counter to 0, so every later call returns
				// false.
				bool probability = RogueDataManager.Random.Probability(rateCount - 128);
				if (probability) {
					rateCountObscuredInt = 0;
					return false;
				} else {
					return true;
				}
			}
			rateCount--;
			if (rateCount < 0) {
				rateCount = 0;
			}
			rateCountObscuredInt = rateCount;
			return (rateCount == 0) ? false : true;
		}

		// 確率計算
		// 乱数で得た値が100以下だったら次のターン 128 以上だったらこのターン発動
		// A%で発動する場合
		// 発動する：128+A
		// 発動しない：100〜1の乱数
		// 100%
		// 乱数で得た値が128以上でこのターン発動
		// 0%
		// 何があっても発動しない
		public static int RandomRate(int rate) {
			// Encodes a rate A as 128 plus A for the chance branch of newStateRateCount, e.g. 30
			// becomes 158. A rate of 0 stays 0, which always fails.
			if (rate == 0) { return 0; }
			return rate + 128;
		}
		
		/// <summary>
		/// Matches the 127 value that newStateRateCount treats as continuous success.
		/// </summary>
		public static int ContinuousState {
			get { return 127; }
		}
		
		/// <summary>
		/// 並べ替え用の時間を出します
		/// 先に登録した順番に並べ変えするのは「ああああ、あああい、ああああう」のように
		/// 同じ文字が反映するために、優先度を付けて順番を変えないようにするような判別を付けます
		/// </summary>
		/// <returns></returns>
		public static long getSortValue() {
			// Returns whole seconds since 1970 UTC. The cast truncates, so two calls within the
			// same second return equal values.
			System.DateTime time = System.DateTime.Now;
			time = time.ToUniversalTime();
			System.TimeSpan span = (time - UNIX_EPOCH);
			return (long)span.TotalSeconds;
		}

		/// <summary>
		/// Reads the byte as two's-complement signed, e.g. 200 becomes -56 and 127 stays 127.
		/// </summary>
		public static int ByteToInt(ref byte a) {
			int value = System.Convert.ToInt32(a);
			if(value > 127) {
				return value - 256;
			}
			return value;
		}

		/// <summary>
		/// Reads the ushort as two's-complement signed, e.g. 40000 becomes -25536.
		/// </summary>
		public static int UShortToInt(ref ushort a) {
			int value = System.Convert.ToInt32(a);
			if(value > 32767) {
				return value - 65536;
			}
			return value;
		}

	}
}
