/*
 * Wraps UnityEngine.Debug so that logging happens only in a debug build. Every public Log overload
 * checks IsEnable first, then flattens its argument into one string: arrays and lists are joined
 * by newlines or spaces, dictionaries become key = value lines, and exceptions are expanded into
 * their main properties. All overloads end in LogOut, which adds rich-text tags and picks the
 * console method by LEVEL.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

namespace Pellevo.CS
{
    /// <summary>
    /// Debug クラスのラッパークラスです。
    /// Release ビルド担った場合に、Log 等が出なくなるので、出力を慎重にすることができます。
    /// せっかく書いてもリリースの時問題になって消したり、debug かどうか確かめるのが面倒なので独自にクラス作りました。
    /// </summary>
    public static class Debug
    {

        /// <summary>
        /// フォントカラーです。
        /// </summary>
        public enum COLOR { None, White, Red, Green }

        /// <summary>
        /// ログレベルです。
        /// </summary>
        public enum LEVEL { Normal, Warning, Error, Exception }

        /// <summary>
        /// 文字スタイルです。
        /// </summary>
        public enum TYPE { None, Bold }

        /// <summary>
        /// feed の仕方を選べます。改行して行ったり、空白を入れて全て１行でログを羅列します。
        /// </summary>
        public enum FEED { Line, Space }

        /// <summary>
        /// debug ビルドかどうか調べます。
        /// </summary>
        static bool IsEnable
        {
            // isDebugBuild is true for Development builds and always in the Unity editor, so logs
            // still appear while playing in the editor.
            get { return UnityEngine.Debug.isDebugBuild; }
        }

        /// <summary>
        /// Tags nest outside-in: bold opens first and closes last, with color inside it. Bold with
        /// Red gives "&lt;b&gt;&lt;color=red&gt;text&lt;/color&gt;&lt;/b&gt;", while COLOR.None and
        /// COLOR.White add no tag.
        /// </summary>
        static void LogOut(object message, LEVEL level, COLOR color, TYPE type)
        {
            // LEVEL.Exception does not log; it throws a System.Exception carrying the message
            // text.
            if (level == LEVEL.Exception)
            {
                throw new Exception(message.ToString());
            }

            string header = string.Empty;
            string footer = string.Empty;

            if (type == TYPE.Bold){
                header += "<b>";
                footer = "</b>" + footer;
            }

            if(color == COLOR.Red){
                header+= "<color=red>";
                footer = "</color>" + footer;
            }else if (color == COLOR.Green){
                header+= "<color=green>";
                footer = "</color>" + footer;
            }

            // Error and Warning map to LogError and LogWarning; Normal goes to Log.
            if (level == LEVEL.Error)
            {
                UnityEngine.Debug.LogError(header + message.ToString() + footer);
            }else if (level == LEVEL.Warning){
                UnityEngine.Debug.LogWarning(header + message.ToString() + footer);
            }else{
                UnityEngine.Debug.Log(header + message.ToString() + footer);
            }
        }

        /// <summary>
        /// debug ビルドの場合、渡されたインスタンスを ToString して表示します。
        /// </summary>
        public static void Log(object message, LEVEL level = LEVEL.Normal, COLOR color = COLOR.White, TYPE type = TYPE.None)
        {
            // Outside a debug build nothing is formatted, so LEVEL.Exception cannot throw.
            if (!IsEnable) return;
            LogOut(message, level, color, type);
        }

        /// <summary>
        /// debug ビルドの場合、渡された配列オブジェクトを ToString して表示します。
        /// </summary>
        public static void Log<T>(T[] array, LEVEL level = LEVEL.Normal, COLOR color = COLOR.White, TYPE type = TYPE.None, FEED feed = FEED.Line)
        {
            if (!IsEnable) return;
            // A separator goes before every element except the first, so {1, 2, 3} gives "1 2 3"
            // with FEED.Space and three lines with FEED.Line. An empty array logs an empty string,
            // and each element needs to be non-null because ToString is called on it.
            var builder = new StringBuilder();
            if (array.Length > 0)
            {
                builder.Append(array[0].ToString());
            }
            for (var i=1; i < array.Length; i++)
            {
                if (feed == FEED.Line)
                {
                    builder.AppendLine();
                }
                else
                {
                    builder.Append(" ");
                }
                builder.Append(array[i].ToString());
            }
            LogOut(builder.ToString(), level, color, type);
        }

        /// <summary>
        /// debug ビルドの場合、渡された配列オブジェクトを ToString して表示します。
        /// </summary>
        public static void Log<T>(List<T> list, LEVEL level = LEVEL.Normal, COLOR color = COLOR.White, TYPE type = TYPE.None, FEED feed = FEED.Line)
        {
            if (!IsEnable) return;
            // Same joining rule as the array overload, applied by index.
            var builder = new StringBuilder();
            if (list.Count > 0)
            {
                builder.Append(list[0].ToString());
            }
            for (var i=1; i < list.Count; i++)
            {
                if (feed == FEED.Line)
                {
                    builder.AppendLine();
                }
                else
                {
                    builder.Append(" ");
                }
                
                builder.Append(list[i].ToString());
            }
            LogOut(builder.ToString(), level, color, type);
        }

        
        public static void Log<T,K>(Dictionary<T,K> dictionary, LEVEL level = LEVEL.Normal, COLOR color = COLOR.White, TYPE type = TYPE.None)
        {
            if (!IsEnable) return;
            var builder = new StringBuilder();
            foreach (var item in dictionary)
            {
                // Length is zero only before the first entry, because every formatted entry
                // contains at least " = ". This puts newlines between entries and none before the
                // first.
                if (builder.Length != 0)
                {
                    builder.AppendLine();
                }
                builder.AppendFormat("{0} = {1}", item.Key.ToString(), item.Value.ToString());
            }
            LogOut(builder.ToString(), level, color, type);
        }

        /// <summary>
        /// 渡された例外の状態を展開します。
        /// </summary>
        public static void Log(Exception e, LEVEL level = LEVEL.Normal, COLOR color = COLOR.White, TYPE type = TYPE.None)
        {
            if (!IsEnable) return;

            var builder = new System.Text.StringBuilder();
            // e.ToString() is followed by labeled properties, one per line; a null InnerException
            // or TargetSite prints as empty text after its label.
            builder.Append(e.ToString()).AppendLine()
                    .AppendFormat("InnerException : {0}", e.InnerException).AppendLine()
                    .AppendFormat("Message : {0}", e.Message).AppendLine()
                    .AppendFormat("Source : {0}", e.Source).AppendLine()
                    .AppendFormat("StackTrace : {0}", e.StackTrace).AppendLine()
                    .AppendFormat("TargetSite : {0}", e.TargetSite);

            LogOut(builder.ToString(), level, color, type);
        }

    }
}
