using System;

namespace RogueLib.Random
{
    public static class Utility
    {
        /// <summary>
        /// Truncates the clock ticks to int, so the seed differs between calls.
        /// </summary>
        public static int NewSeed { get { return (int)DateTime.Now.Ticks; } }
    }

    /// <summary>
    /// 周期: 2^128 - 1
    /// 要  約: 教科書通りの実装
    /// メリット: 周期が十分長い
    ///           PRNG系列が十分ランダム
    /// デメリット: 最小単位がuint32固定のため、
    ///            他の型が良い可能性あり
    /// </summary>
    public sealed class RandomXS : RandomBase
    {
        private uint w;
        private uint x;
        private uint y;
        private uint z;

        /// <summary>
        /// Expands the seed into four state words. It then draws count values, so a stored seed and
        /// counter restore the same position in the sequence.
        /// </summary>
        public RandomXS(int seed, int count = 0)
        {
            baseSeed = seed;
            baseCounter = 0;
            w = (uint)seed;
            w = 1812433253U * (w ^ (w >> 30));
            x = 1812433253U * (w ^ (w >> 30)) + 1;
            y = 1812433253U * (x ^ (x >> 30)) + 2;
            z = 1812433253U * (y ^ (y >> 30)) + 3;
            while (baseCounter != count)
                NextUInt32();
        }

        /// <summary>
        ///[手順]
        ///PRNGの初期化 (seedを含む全ての値を一意に与える)
        ///x = (x ^ (x &lt;&lt; 11));
        ///x = y;
        ///y = z;
        ///z = w;
        ///w = (w ^ (w &gt;&gt; 19)) ^ x ^ (x &gt;&gt; 8);
        ///return w;
        /// </summary>
        public override uint NextUInt32()
        {
            // Counted before generating, so baseCounter equals the number of values drawn so far.
            ++baseCounter;
            var t = x ^ (x << 11);
            x = y;
            y = z;
            z = w;
            return w = (w ^ (w >> 19)) ^ t ^ (t >> 8);
        }
    }
}
