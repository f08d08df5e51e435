/*
 * Holds one status entry: an id, its current and unarranged values, and a name, description and
 * master record that only this class can set.
 */
using UnityEngine;
using PellevoLib.CS;

public class UserStat
{
    public int StatId;
    /// <summary>ステータスの数値</summary>
    public int Num;
    /// <summary>アレンジなしの数値</summary>
    public int OrigNum;
    /// <summary>ステータスの名前</summary>
    public string Name { get; private set; }
    /// <summary>ステータスの説明</summary>
    public string Desc { get; private set; }
    /// <summary>ステータスマスターデータ</summary>
    public Stat Template { get; private set; }
}
