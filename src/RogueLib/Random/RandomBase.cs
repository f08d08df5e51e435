using System.Collections.Generic;

namespace RogueLib.Random
{
    /// <summary>
    /// 乱数の共通部分。Seed と Counter を保存すれば同じ位置から再開できる
    /// </summary>
    public abstract class RandomBase
    {
        protected int baseSeed;
        protected int baseCounter;

        public int Seed { get { return baseSeed; } }

        public int Counter { get { return baseCounter; } }

        public abstract uint NextUInt32();

        /// <summary>
        /// min 以上 max 未満。max が min 以下なら min
        /// </summary>
        public int RangeInt(int min, int max)
        {
            if (max <= min)
                return min;
            return min + (int)(NextUInt32() % (uint)(max - min));
        }

        /// <summary>
        /// percent % の確率で true
        /// </summary>
        public bool Probability(int percent)
        {
            return RangeInt(0, 100) < percent;
        }

        /// <summary>
        /// start 番目以降の要素から一つ選ぶ
        /// </summary>
        public T Lots<T>(ref List<T> list, int start = 0)
        {
            return list[RangeInt(start, list.Count)];
        }

        /// <summary>
        /// weights の重みで番号を選ぶ。total は重みの合計
        /// </summary>
        public int ListLots(ref List<int> weights, ref int total)
        {
            int hit = RangeInt(0, total);
            for (int i = 0; i < weights.Count; i++)
            {
                hit -= weights[i];
                if (hit < 0)
                    return i;
            }
            return weights.Count - 1;
        }
    }
}
