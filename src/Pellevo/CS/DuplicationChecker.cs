/*
 * Records a sequence of strings in SET mode, and in CHECK mode compares a replayed sequence
 * against it position by position. The recorded list, the mode and a 1-based call counter are
 * static and shared. The expected order is Reset, then Set calls in SET mode, then Mode = CHECK
 * and the same calls again.
 */
using System.Collections.Generic;
using System.Text;
using Pellevo.CS;
using UnityEngineExtra;
using UnityEngine;
using Debug = Pellevo.CS.Debug;

namespace Pellevo.CS
{
    /// <summary>
    /// 抽選スクリプト等に使用する重複チェッカークラスです。
    /// 抽選スクリプトを走らせた後に、1行表示で内容をコピーしていき、モードを CHECK にして同じ操作をすれば差を見ることができます。
    /// </summary>

    public class DuplicationChecker
    {
        /// <summary>
        /// モード
        /// SET : 記録モード
        /// CHECK : 記録されたデータと記録すべきデータが同一か確認するモード
        /// </summary>
        public enum MODE { SET, CHECK, }

        private static MODE mode = MODE.SET;
        /// <summary>
        /// Switching mode restarts the counter but keeps the recorded entries, so CHECK starts
        /// comparing from the first one.
        /// </summary>
        public static MODE Mode { get { return mode; } set { mode = value; idx = 0; } }

        private static int idx = 0;
        private static List<string> checks = new List<string>();

        // リセット処理
        public static void Reset()
        {
            idx = 0;
            checks.Clear();
        }

        /// <summary>
        /// 記録モードでは渡された内容を記録し、CHECK モードでは記録された内容と渡された内容を比較します。
        /// </summary>
        public static void Set(string data)
        {
            if (mode == MODE.SET)
            {
                ++idx;
                checks.Add(data);
            }
            else if (mode == MODE.CHECK)
            {
                ++idx;
                // After recording "a" and "b", a second CHECK call with "c" is compared with "b"
                // and reported. A third call has idx 3 > Count 2, so it is reported together with
                // a full Dump.
                if (checks.Count < idx)
                {
                    Pellevo.CS.Debug.Log("<color=red><b>Duplication Check Error : " + idx + "</b></color>\n[view]\n" + data);
                    Dump();
                    // LogException reports without throwing, and it is sent even outside debug
                    // builds.
                    UnityEngine.Debug.LogException(new System.Exception("error exception"));
                }
                else if (checks[idx - 1] != data)
                {
                    Pellevo.CS.Debug.Log("<color=red><b>Duplication Check Error : " + idx + "</b></color>\n[view]\n" + data + "\n[sim]\n" + checks[idx - 1]);
                    UnityEngine.Debug.LogException(new System.Exception("error exception"));
                }
            }
        }

        public static void Dump()
        {
            var builder = new StringBuilder();
            // The count shown is idx, the calls made in the current mode, not the number of
            // recorded entries.
            builder.AppendLine(string.Format("DuplicationChecker lines={0}", idx));
            foreach (var item in checks)
            {
                builder.AppendLine(item.ToString());
            }
            Pellevo.CS.Debug.Log(builder.ToString());
        }


    }

}
